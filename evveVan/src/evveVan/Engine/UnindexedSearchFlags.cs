namespace evveVan.Engine
{
    /// <summary>
    /// Flags for searching folders that are not indexed (SearchJob.UnindexedSearchFlags).
    /// </summary>
    [System.Flags]
    public enum UnindexedSearchFlags : int
    {
    };
}
