namespace evveVan.Engine
{
    /// <summary>
    /// <p>Specified strategies for dealing with hyphens.</p>
    /// </summary>
    public enum HyphenSettings : int
    {
        /// <summary>
        /// Discrete choices 1 to 4, not flags.
        /// </summary>
        dtsoHyphenAsIgnore = 1,
        dtsoHyphenAsHyphen = 2,
        dtsoHyphenAsSpace = 3,
        dtsoHyphenAll = 4
    }
}
