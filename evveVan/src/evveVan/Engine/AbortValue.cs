namespace evveVan.Engine
{
    /// <summary>
    /// <p>Constants used to abort a search or indexing thread.</p></summary>
    public enum AbortValue : int
    {
        /// <summary>
        /// These values pass to native code as ints and must keep their numbers. Continue is zero,
        /// and the cancel values are negative.
        /// </summary>
        Continue = 0,
        Cancel = -1,
        CancelImmediately = -2
    };
}
