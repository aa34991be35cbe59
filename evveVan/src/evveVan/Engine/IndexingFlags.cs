using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags used in the IndexJob component of a search job.</p>
    /// </summary>
    [Flags]
    public enum IndexingFlags : int
    {
        /// <summary>
        /// Single bits, combinable with "|". The numbers are passed to native code unchanged.
        /// </summary>
        dtsAlwaysAdd = 1,
        dtsCheckDiskSpace = 2,
        dtsIndexCreateCaseSensitive = 4,
        dtsIndexCreateAccentSensitive = 8,
        dtsIndexCreateRelativePaths = 16,
        dtsIndexResumeUpdate = 32,
        dtsIndexCacheText = 64,
        dtsIndexCacheOriginalFile = 128,
        dtsIndexCreateVersion6 = 256,
        dtsIndexCacheTextWithoutFields = 512,
        dtsIndexKeepExistingDocIds = 1024
    }
}
