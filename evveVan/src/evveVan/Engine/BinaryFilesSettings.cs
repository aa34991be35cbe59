namespace evveVan.Engine
{
    /// <summary>
    /// <p>Specifies strategies for dealing with binary files.</p>
    /// </summary>
    public enum BinaryFilesSettings : int
    {
        /// <summary>
        /// Sequential choices 1 to 5, not flags. Only one applies at a time.
        /// </summary>
        dtsoFilterBinary = 1,
        dtsoIndexBinary = 2,
        dtsoIndexSkipBinary = 3,
        dtsoFilterBinaryUnicode = 4,
        dtsoIndexBinaryNoContent = 5
    }
}
