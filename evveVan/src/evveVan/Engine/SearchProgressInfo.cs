using System;

namespace evveVan.Engine
{
    /// <summary>
    /// Information about a search in progress.
    /// </summary>
    public class SearchProgressInfo
    {
        /// <summary>
        /// Type of update.
        /// </summary>
        public MessageCode UpdateType;
        /// <summary>
        /// Path of the index being searched.
        /// </summary>
        public string IndexPath;
        /// <summary>
        /// File being searched.
        /// </summary>
        public SearchFileInfo File;
        /// <summary>
        /// Number of files to search.
        /// </summary>
        public uint FilesToSearch;
        /// <summary>
        /// Number of files searched.
        /// </summary>
        public uint FilesSearched;
        /// <summary>
        /// Total number of hits on files found.
        /// </summary>
        public uint TotalHitCount;
        /// <summary>
        /// Total number of files found.
        /// </summary>
        public uint TotalFileCount;
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchProgressInfo()
        {
            // File is created up front, so progress handlers can fill it in without a null check.
            File = new SearchFileInfo();
        }
    }
}
