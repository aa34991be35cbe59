namespace evveVan.Engine
{
    /// <summary>
    /// Kind of a status message the engine sends during a job (IndexProgressInfo.UpdateType, SearchProgressInfo.UpdateType).
    /// </summary>
    public enum MessageCode : int
    {
        dtsnIndexMergeJobProgress = 1,
        dtsnIndexVerifyProgress = 2,
        dtsnIndexProgress = 3,
        dtsnSearchFound = 20,
        dtsnSearchingIndex = 21,
        dtsnSearchingFile = 22,
        dtsnSearchProgress = 23
    };
}
