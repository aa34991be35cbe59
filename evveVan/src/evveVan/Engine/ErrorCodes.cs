namespace evveVan.Engine
{
    /// <summary>
    /// <p>Indicates the success or failure of an operation. These error codes apply to error codes
    /// returned from read-only methods. Search reporting jobs and index jobs can return additional
    /// error codes.
    /// </p>
    /// </summary>
    public enum ErrorCodes : int
    {
        /// <summary>
        /// Zero means success. Every other value is a failure or an informational code.
        /// </summary>
        dtsErOK = 0,
        dtsErAccIndex = 1,
        /// <summary>
        /// Indicates the index has run out of disk space. To resume indexing:
        /// 1) Call UpdateStatus
        /// 2) Catch this error code, asking the user to clear disk space and OK to continue indexing
        /// 3) If the user agrees to continue indexing, call DoContinue. This will make the indexing job active again.
        /// 4) Call Execute to continue indexing.
        /// </summary>
        dtsAskDiskFullOverride = 2,
        /// <summary>
        /// Indicates the system was unable to open a temporary file for indexing.
        /// </summary>
        dtsErOpenTemp = 3,
        /// <summary>
        /// The index job was unable to retrieve any files to index, due to the specified
        /// inclusion/exclusion conditions.
        /// </summary>
        dtsInfNoFilesToIndex = 4,
        dtsErIxWrongVersion = 5,
        dtsErIxInterrupted = 6,
        dtsErAccDirectory = 7,
        dtsErWorkDirFail = 8,
        dtsErAccFile = 9,
        dtsErFileCorrupt = 10,
        dtsErIndexFull = 11,
        dtsErPdfLzwNotLicensed = 12,
        dtsErTimeout = 13,
        dtsErCreateFailed = 14,
        dtsErCommitFailed = 15,
        dtsErFileNotFound = 16,
        dtsErFileEncrypted = 17,
        dtsErApiError = 18,
        dtsErDataSourceException = 19,
        dtsErBlankFilename = 20,
        dtsErFileEmpty = 21,
        dtsErInvalidHandle = 22,
        dtsErConflictingDocIdRanges = 23,
        /// <summary>
        /// Codes from 112 on are fixed native error numbers with gaps between them. Renumbering
        /// would break the mapping.
        /// </summary>
        dtsErLowMemory = 112,
        dtsErBadRequest = 116,
        dtsErSearchRequestEmpty = 117,
        dtsErSearchLimitReached = 120,
        dtsErNoFilesRetrieved = 122,
        dtsErRequestTooLong = 135,
        dtsErMaxWords = 137,
        dtsErWrFile = 143,
        dtsErDiskFull = 159,
        dtsErIxCorrupt = 162,
        dtsErAccessDenied = 177,
        dtsErConnectFailed = 201,
        dtsErAccCachedDoc = 202,
        dtsErIndexingError = 203,
        dtsErOutOfMemory = 204,
        dtsErUnknownException = 205
    }
}
