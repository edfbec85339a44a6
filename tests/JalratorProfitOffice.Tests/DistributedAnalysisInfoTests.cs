/*
 * Checks that DistributedAnalysisInfo serialises to Base64 and rebuilds each field from it, and
 * that data with another leading version number is refused.
 */
using System;
using System.IO;
using Jalrator.Profit.Office;
using Jalrator.Profit.Office.Analysis;
using Xunit;

public class DistributedAnalysisInfoTests
{
    [Fact]
    public void Base64DataRebuildsTheInfo()
    {
        // The arguments in order are startup mode, environment, system, analysis id, document
        // token, unattended flag and generated flag, matching the asserts below.
        var info = new DistributedAnalysisInfo(AnalysisStartupMode.Edit, "ENV1", "SYS", "A1", null, false, true)
        {
            HandlerData = "handler",
            MemberFilterData = new byte[] { 1, 2, 3 }
        };

        var copy = new DistributedAnalysisInfo(info.GetDataBase64());

        Assert.Equal(AnalysisStartupMode.Edit, copy.StartupMode);
        Assert.Equal("ENV1", copy.EnvironmentId);
        Assert.Equal("SYS", copy.SystemId);
        Assert.Equal("A1", copy.AnalysisId);
        Assert.Null(copy.DocumentToken);
        Assert.False(copy.IsUnattended);
        Assert.True(copy.IsGenerated);
        // InMemoryViewMetaData was never set and stays null after the round trip.
        Assert.Null(copy.InMemoryViewMetaData);
        Assert.Equal("handler", copy.HandlerData);
        Assert.Equal(new byte[] { 1, 2, 3 }, copy.MemberFilterData);
    }

    [Fact]
    public void OtherVersionIsRejected()
    {
        // The data begins with the version as a 4-byte int; only that int is given here, set to 2.
        var data = Convert.ToBase64String(BitConverter.GetBytes(2));

        var ex = Assert.Throws<Exception>(() => new DistributedAnalysisInfo(data));

        Assert.Equal("Unsupported version: 2", ex.Message);
    }
}
