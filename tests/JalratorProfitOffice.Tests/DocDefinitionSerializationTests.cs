/*
 * Checks that SerializationHelper.DeserializeFromBytes rebuilds a document definition from two
 * kinds of bytes: DataContractSerializer output and the helper's own SerializeToBytes output. Each
 * test builds a fresh graph with Definition() and round-trips it. The assertions read values
 * through the Fields, ChildRanges and SiblingDataSources lists, which correspond to the SafeArray
 * properties set here. Two more tests check that a foreign type is refused and that exceptions
 * survive the round trip.
 */
using System.IO;
using System.Runtime.Serialization;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.DocGen.Data;
using Xunit;

public class DocDefinitionSerializationTests
{
    /// <summary>
    /// Builds a three-level graph: a main range whose data source has a view with one DateTime
    /// field, plus one empty child range and one sibling data source. Each call returns a new
    /// graph, so the test that adds to a child array cannot affect the others.
    /// </summary>
    private static CDocDefinition Definition()
    {
        var fields = new CSafeArray();
        fields.Add(new CViewField { FieldId = "F1", Description = "Datum", FieldType = ProfitLannetixDataType.DateTime });
        var source = new CDocDefDataSource { Description = "Orders", SourceViewId = "S1", View = new CViewDescription { SystemId = "SYS", ViewId = "V1", FieldsSafeArray = fields } };
        var children = new CSafeArray();
        // The child gets an empty array rather than null, so the read-back can be checked for a
        // count of 0.
        children.Add(new CDocDefRange { Description = "Regels", ChildRangesSafeArray = new CSafeArray() });
        var siblings = new CSafeArray();
        siblings.Add(new CDocDefDataSource { Description = "Klant", View = new CViewDescription { ViewId = "V2" } });

        return new CDocDefinition
        {
            Id = "D1",
            Description = "Factuur",
            LanguageId = 1043,
            Range = new CDocDefRange { Description = "Hoofd", DataSource = source, ChildRangesSafeArray = children, SiblingDataSourcesSafeArray = siblings }
        };
    }

    [Fact]
    public void DataContractGraphIsReadBackBySerializationHelper()
    {
        byte[] data;
        using (var stream = new MemoryStream())
        {
            // Writes with the data contract format rather than the helper's own, so the helper's
            // reader is checked against bytes it did not produce.
            new DataContractSerializer(typeof(CDocDefinition)).WriteObject(stream, Definition());
            data = stream.ToArray();
        }

        var definition = SerializationHelper.DeserializeFromBytes<CDocDefinition>(data);

        Assert.Equal("Factuur", definition.Description);
        Assert.Equal(1043, definition.LanguageId);
        // The data source's Id is expected to come from its view's ViewId (V1), not from
        // SourceViewId (S1).
        Assert.Equal("V1", definition.Range.DataSource.Id);
        // Fields is expected to be filled from FieldsSafeArray, with the enum value unchanged.
        Assert.Equal(ProfitLannetixDataType.DateTime, definition.Range.DataSource.View.Fields[0].FieldType);
        Assert.Equal("Regels", definition.Range.ChildRanges[0].Description);
        // An empty nested array must read back as an empty collection; if it came back null, Count
        // would throw.
        Assert.Equal(0, definition.Range.ChildRanges[0].ChildRanges.Count);
        Assert.Equal("V2", Assert.Single(definition.Range.SiblingDataSources).Id);
    }

    [Fact]
    public void BinaryFormattedGraphIsReadBackToo()
    {
        var definition = SerializationHelper.DeserializeFromBytes<CDocDefinition>(SerializationHelper.SerializeToBytes(Definition()));

        Assert.Equal("Datum", definition.Range.DataSource.View.Fields[0].Description);
        Assert.Equal("Klant", definition.Range.SiblingDataSources[0].Description);
    }

    [Fact]
    public void BinaryDataHoldingATypeOutsideTheDefinitionIsRefused()
    {
        var definition = Definition();
        // StringBuilder is not one of the definition's types, and one such item inside a child
        // array must make the whole read fail.
        definition.Range.ChildRangesSafeArray.Add(new System.Text.StringBuilder("Regels"));

        Assert.Throws<SerializationException>(() => SerializationHelper.DeserializeFromBytes<CDocDefinition>(SerializationHelper.SerializeToBytes(definition)));
    }

    [Fact]
    public void BinaryFormattedExceptionIsReadBackWithItsInnerExceptionAndData()
    {
        var sent = new System.InvalidOperationException("Geen rechten", new System.ArgumentException("Dossier"));
        sent.Data["Dossier"] = "D1";

        // Although the caller asks only for the base Exception type, the helper must restore the
        // derived InvalidOperationException together with its inner exception and Data entries.
        var exception = SerializationHelper.DeserializeFromBytes<System.Exception>(SerializationHelper.SerializeToBytes(sent));

        Assert.IsType<System.InvalidOperationException>(exception);
        Assert.Equal("Dossier", exception.InnerException.Message);
        Assert.Equal("D1", exception.Data["Dossier"]);
    }
}
