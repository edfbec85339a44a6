/*
 * Writes chunks out of order into a new chunk file, reopens it by its id and reads it back in
 * fixed-size pieces. Each test gets a temp folder that the constructor creates and Dispose
 * deletes.
 */
using System;
using System.IO;
using Jalrator.Profit.Office;
using Xunit;

public class ChunkFileTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public ChunkFileTests()
    {
        Directory.CreateDirectory(_folder);
    }

    public void Dispose()
    {
        Directory.Delete(_folder, true);
    }

    [Fact]
    public void ChunksWrittenAtOffsetsAreReadBackAfterReopen()
    {
        string id;
        using (var chunkFile = ChunkFile.Create(_folder))
        {
            id = chunkFile.Id;
            // The later chunk is written first, at offset 3, so a write must land at its own
            // offset; Size is 6 after both writes.
            chunkFile.Write(3, new byte[] { 4, 5, 6 });
            chunkFile.Write(0, new byte[] { 1, 2, 3 });
            Assert.Equal(6, chunkFile.Size);
        }

        // The id parses as a UniqueTimestamp and maps to the file's path through GetFilePath.
        Assert.True(UniqueTimestamp.TryParse(id, out _));
        Assert.True(File.Exists(ChunkFile.GetFilePath(_folder, id)));

        using (var chunkFile = ChunkFile.Open(_folder, id))
        {
            // Read returns true while bytes remain after the piece. Reading 4 of 6 bytes leaves
            // more; the read at 4 gets the last 2 and returns false.
            Assert.True(chunkFile.Read(0, 4, out var first));
            Assert.False(chunkFile.Read(4, 4, out var rest));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, first);
            Assert.Equal(new byte[] { 5, 6 }, rest);
            // Reading at the end offset throws instead of returning an empty piece.
            Assert.StartsWith("Nothing left to read at offset 6", Assert.Throws<Exception>(() => chunkFile.Read(6, 4, out _)).Message);
            // Set before disposal, so the file is deleted when the using block ends.
            chunkFile.DeleteOnDispose = true;
        }

        Assert.False(File.Exists(ChunkFile.GetFilePath(_folder, id)));
    }
}
