/*
 * Bit flags for listing index contents. Each member is a distinct power of two, so values can be
 * combined with the | operator.
 */
using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags that can be used with IndexJob::ListIndex and others</p>
    /// </summary>
    [Flags]
    public enum ListIndexFlags : int
    {
        dtsListIndexWords = 1,
        dtsListIndexFiles = 2,
        dtsListIndexFields = 4,
        dtsListIndexIncludeCount = 8,
        dtsListIndexReturnString = 16,
        dtsListIndexIncludeField = 256,
        dtsListTabDelimit = 512,
        dtsListIndexIncludeDocId = 1024,
        dtsListIndexIncludeDocCount = 2048,
        dtsListIndexIncludeDocInfoAsXml = 4096,
        dtsListIndexSkipNoiseWords = 8192,
        /// <summary>
        /// Sits at bit 30 (0x40000000), far above every other flag, so it never overlaps them.
        /// </summary>
        dtsListIndexReserved1 = 0x40000000
    };
}
