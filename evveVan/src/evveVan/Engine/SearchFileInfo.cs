using System;

namespace evveVan.Engine
{
    /// <summary>
    /// Information on a file being searched.
    /// </summary>
    /// <seealso cref="Index.SearchProgressCallback">Index.SearchProgressCallback</seealso>
    public class SearchFileInfo
    {
        /// <summary>
        /// Full Path to the file.
        /// </summary>
        public string Name;
        /// <summary>
        /// Type of file.
        /// </summary>
        public string Type;
        /// <summary>
        /// An error message ocurred while trying to open the file.
        /// </summary>
        public string OpenFailMessage;
        /// <summary>
        /// Size of the file.
        /// </summary>
        public long Size;
        /// <summary>
        /// Number of words in the file.
        /// </summary>
        public int WordCount;
        /// <summary>
        /// Identifier of file type.
        /// </summary>
        public TypeId TypeId;
        /// <summary>
        /// Flags describing the file.
        /// </summary>
        public FileInfoFlags Flags;
    }
}
