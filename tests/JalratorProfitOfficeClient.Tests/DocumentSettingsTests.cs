/*
 * Covers reading, rejecting and clearing the signed POCProps link through DocumentSettings, using
 * an in-memory DocumentPropertyCollection. It also covers set, replace and remove through
 * OfficeDocumentPropertiesVsto. Each property string is built by hand and signed with the hash
 * DocumentSettings itself computes, so a change to any signed field shows up as a rejected load.
 */
using System.Reflection;
using Jalrator.Profit.Office.Addin.Client;
using Microsoft.Office.Core;
using Xunit;

public class DocumentSettingsTests
{
    // The Profit link as Profit writes it into the POCProps document property, signed with its hash.
    private static string PropertyString(string subjectText)
    {
        var signed = new DocumentSettings
        {
            Version = 1, EnvironmentId = "ENV1", SubjectId = 0x2A, SubjectTypeId = 7, BasicContactId = 100,
            SubjectDescription = "Offer", SubjectText = "Text", SubjectReference = "REF", FileName = "Offer",
            DateTimeString = "H45000.5", ProfitUser = "user", FileId = "F1", DocumentToken = "tok",
        };
        // GetHash is non-public, so it is called by reflection on settings whose SubjectText is
        // "Text". Passing any other subjectText yields a string whose hash no longer matches its
        // fields.
        string hash = (string)typeof(DocumentSettings).GetMethod("GetHash", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(signed, null);
        // Each field is a type letter plus a value, joined by '@'. D values are hexadecimal, so
        // D2A reads as 42 and D64 as 100, as the next test asserts.
        return "D1@IENV1@D2A@D7@D0@D64@D0@IOffer@I" + subjectText + "@D0@D0@D0@IREF@IOffer@H45000.5@L@Iuser@D0@IF1@Itok~-~*@I" + hash;
    }

    [Fact]
    public void Load_reads_the_signed_profit_link_from_the_document_properties()
    {
        var properties = new DocumentPropertyCollection();
        properties.Add("POCProps", false, MsoDocProperties.msoPropertyTypeString, PropertyString("Text"), null);

        DocumentSettings settings = DocumentSettings.Load(properties);

        Assert.Equal("ENV1", settings.EnvironmentId);
        Assert.Equal(42, settings.SubjectId);
        Assert.Equal(100, settings.BasicContactId);
        Assert.Equal("tok", settings.DocumentToken);
        Assert.Equal(new System.DateTime(2023, 3, 15, 12, 0, 0), settings.DateTime);
        Assert.Contains(settings.GetProfitFields(), f => f.Id == "S_Bc");
    }

    [Fact]
    public void Load_rejects_a_link_whose_signature_does_not_match()
    {
        var properties = new DocumentPropertyCollection();
        properties.Add("POCProps", false, MsoDocProperties.msoPropertyTypeString, PropertyString("Changed"), null);

        // A mismatched signature makes Load return null rather than throw.
        Assert.Null(DocumentSettings.Load(properties));
    }

    [Fact]
    public void ClearProperties_removes_the_profit_link()
    {
        var properties = new DocumentPropertyCollection();
        properties.Add("POCProps", false, MsoDocProperties.msoPropertyTypeString, PropertyString("Text"), null);
        properties.Add("Other", false, MsoDocProperties.msoPropertyTypeString, "x", null);

        DocumentSettings.ClearProperties(properties);

        // Only the link property is removed. The collection is indexed from 1, so properties[1] is
        // the one left.
        Assert.Equal(1, properties.Count);
        Assert.Equal("Other", properties[1].Name);
    }
}

public class OfficeDocumentPropertiesVstoTests
{
    [Fact]
    public void Properties_are_set_read_and_removed_through_the_late_bound_collection()
    {
        var collection = new DocumentPropertyCollection();
        using (var properties = new Jalrator.Profit.Office.Client.OfficeDocumentPropertiesVsto(collection))
        {
            // The second set replaces the value in place, so the collection still holds one
            // property.
            properties["POCProps"] = "one";
            properties["POCProps"] = "two";

            Assert.Equal("two", properties["POCProps"]);
            Assert.Equal(1, collection.Count);
            Assert.True(properties.RemoveProperty("POCProps"));
            Assert.Equal(0, collection.Count);
        }
    }
}
