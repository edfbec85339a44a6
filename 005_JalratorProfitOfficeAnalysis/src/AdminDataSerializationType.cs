namespace Jalrator.Profit.Office.Analysis
{
    /// <summary>
    /// Which part of the metadata the admin sheet writes.
    /// </summary>
    internal enum AdminDataSerializationType
    {
        MetaData,
        Categories
    }
}
