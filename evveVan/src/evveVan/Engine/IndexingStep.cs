namespace evveVan.Engine
{
    /// <summary>
    /// Step an index job is in (IndexProgressInfo.Step); 7 is the per-file step (internalIndexJobUtil.cs).
    /// </summary>
    public enum IndexingStep : int
    {
        ixStepMergingIndexes = 8,
        ixStepVerifyingIndex = 9
    };
}
