/*
 * Checks that ObjectHashBuilder hashes a data-contract object by its DataMember properties only,
 * nested arrays with null items included. It also checks that a type without DataContract is
 * refused.
 */
using System;
using System.Runtime.Serialization;
using Jalrator.Profit.Office;
using Xunit;

public class ObjectHashBuilderTests
{
    [DataContract]
    public class ViewDto
    {
        [DataMember] public string ViewId { get; set; }
        [DataMember] public bool IsInMemoryView { get; set; }
        [DataMember] public FieldDto[] Fields { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so changing it must not change the hash.
        /// </summary>
        public string NotAMember { get; set; }
    }

    [DataContract]
    public class FieldDto
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public int DataType { get; set; }
    }

    private static ViewDto View(string fieldId, string notAMember)
    {
        return new ViewDto
        {
            ViewId = "V1",
            IsInMemoryView = true,
            Fields = new[] { new FieldDto { Id = fieldId, DataType = 8 }, null },
            NotAMember = notAMember
        };
    }

    [Fact]
    public void HashFollowsDataMembersOnly()
    {
        var hash = ObjectHashBuilder.GetHash(View("F1", "x"));

        // The hash has 16 elements; the next view differs only in NotAMember and gives the same
        // hash.
        Assert.Equal(16, hash.Length);
        Assert.Equal(hash, ObjectHashBuilder.GetHash(View("F1", "y")));
        // Changing a nested field id changes the hash.
        Assert.NotEqual(hash, ObjectHashBuilder.GetHash(View("F2", "x")));
    }

    [Fact]
    public void TypeWithoutDataContractIsRejected()
    {
        var ex = Assert.Throws<Exception>(() => ObjectHashBuilder.GetHash(new Version(1, 0)));

        Assert.Equal("Type has no DataContract attribute: System.Version", ex.Message);
    }
}
