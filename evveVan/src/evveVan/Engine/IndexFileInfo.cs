/*
 * Holds details about one file being indexed as plain public fields with no logic of their own.
 * Callers set and read these fields directly.
 */
using System;

namespace evveVan.Engine
{
    /// <summary>
    /// Information about a file being indexed.
    /// </summary>
    public class IndexFileInfo
    {
        public string Name;
        public string Location;
        public string Type;
        public string OpenFailMessage;
        public int Size;
        public int BytesRead;
        public int WordCount;
        public int PercentDone;
        public TypeId TypeId;
        public int DocId;
        public string DisplayName;
        public string Fullname;
        public FileInfoFlags Flags;
        public string UserFields;

        /// <summary>
        /// Leaves every field at its default: strings are null, numbers are zero, and the TypeId
        /// and Flags enums hold their default values.
        /// </summary>
        public IndexFileInfo()
        {
        }
    }
}
