using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags used to control a Search Report Job object.</p>
    /// </summary>
    [Flags]
    public enum ReportFlags : int
    {
        /// <summary>
        /// Report context unit bits. Per the notes below, paragraph is the default unit and
        /// dtsReportByWord switches to words.
        /// </summary>
        dtsReportByParagraph = 1,
        /// <summary>
        /// Causes context to be retrieved by word instead of the default by paragraph
        /// </summary>
        dtsReportByWord = 2,
        /// <summary>
        /// Causes context of both search hits and dtsFoundInFile hits. When retrieving by paragraph,
        /// this retrieves entire paragraphs containing only the dtsFoundInFile hits. Normally, 
        /// dtsFoundInFile hits are only retrieved in context with search hits.
        /// </summary>
        dtsReportIncludeAll = 4,
        /// <summary>
        /// Causes the entire file to be retrieved, with search hits highlighted
        /// </summary>
        dtsReportWholeFile = 8,
        /// <summary>
        /// Causes context to be retrieved by exact word, which shows, for example, \"Rod\" instead of \"Rodney\"
        /// It also makes words followed by "ing" in most cases show the root word plus "ing" -- for example,
        /// a search for "stemming" calculates the root word "stem", and shows "stem-ing" (using the default hyphen 
        /// mode of visible_append)
        /// </summary>
        dtsReportByWordExact = 16,
        /// <summary>
        /// If context or hit-highlighting has already been retrieved (for example, a search result item was added with
        /// ExpandHits to expand all search hits beforehand), retrieve it from the cache instead of re-retrieving it.
        /// </summary>
        dtsReportGetFromCache = 32,
        /// <summary>
        /// Cause expanded search hits (from a dtsReportWholeFile report) to be cached in the search results item.
        /// dtsReportGetFromCache can then be used to retrieve from the cache instead of from the original file.
        /// </summary>
        dtsReportStoreInResults = 64,
        /// <summary>
        /// Causes sequential hits in the same file to be reported as a single context. This combines hits for the same 
        /// phrase, or for a list of words that are within context, that occur within two words or two paragraphs of each
        /// other, depending on whether the report is by word or by paragraph.
        /// </summary>
        dtsReportLimitContiguousContext = 128,
        /// <summary>
        /// Instructs the report to include the first words from the file. Requires dtsReportWholeFile.
        /// </summary>
        dtsReportIncludeFileStart = 256
    }
}
