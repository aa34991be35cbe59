using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>An interface that allows calling methods during search operations.</p>
    /// <p>Objects can be created from user-defined classes to receive events during a search operation.</p>
    /// </summary>
    public interface ISearchStatusHandler
    {
        /// <summary>
        /// A callback for each hit (not for each file-with-hits). For more information see 
        /// the <see cref="evveVan.Engine.SearchResultsItem">SearchResultsItem</see> object in the evveVan Programmer's Guide.
        /// </summary>
        /// <param name="item">A SearchResultsItem object describing the hit.</param>
        void OnFound(SearchResultsItem item);

        /// <summary>
        /// A callback made as each index is searched.
        /// </summary>
        /// <param name="index">A string giving the full path and filename of the index being searched.</param>
        void OnSearchingIndex(String index);

        /// <summary>
        /// A callback made as each file is searched.
        /// </summary>
        /// <param name="filename">A string containing the full path and filename of a file being searched.</param>
        void OnSearchingFile(String filename);

        /// <summary>
        /// Causes the thread to abort.
        /// </summary>
        AbortValue CheckForAbort();
    }

    /// <summary>
    /// Extends ISearchStatusHandler. Implementers must also provide every member of the base
    /// interface.
    /// </summary>
    public interface ISearchStatusHandler2 : ISearchStatusHandler
    {
        /// <summary>
        /// An alternative to OnSearchingIndex, giving information about the completed percentage of the search
        /// and also allowing all indexes to be searched, not just indexes that were marked as stemmed
        /// </summary>
        /// <param name="info">SearchProgressInfo object</param>
        void OnProgressUpdate(SearchProgressInfo info);
    }
}
