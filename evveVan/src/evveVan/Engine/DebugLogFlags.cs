using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Constants for logging error and debugging information while the Configured Components, as 
    /// deployed in web environments or manually, are indexing and 
    /// searching. Values can be combined with the "|" operator.</p>
    /// </summary>
    [Flags]
    public enum DebugLogFlags : int
    {
        /// <summary>
        /// Combinable bits. dtsCrashLog sits apart at 4096 (bit 12).
        /// </summary>
        dtsLogTime = 1,
        dtsLogCommit = 2,
        dtsLogAppend = 4,
        dtsCrashLog = 4096
    }
}
