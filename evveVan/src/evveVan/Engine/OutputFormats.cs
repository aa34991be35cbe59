namespace evveVan.Engine
{
    /// <summary>
    /// <p>Specifies output formats for search reports.</p>
    /// </summary>
    public enum OutputFormats : int
    {
        /// <summary>
        /// Discrete codes, not flags, so they must not be combined. Each value is passed to native
        /// code as is.
        /// </summary>
        itHTML = 226,
        itAnsi = 202,
        itRTF = 212,
        itUTF8 = 238,
        itXML = 234,
        itUnformattedHTML = 256,
        it_ContentAsXml = 108
    }
}
