using System.Runtime.InteropServices;

namespace evveVan.Engine
{
    public partial class SearchFilter
    {
        /// <summary>
        /// An empty filter: add the indexes it covers with AddIndex.
        /// </summary>
        public unsafe SearchFilter()
        {
            m_searchFilter = Module1.InitSearchFilter((dtsSearchFilter*)Module1.@new(4u));
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchFilter);
        }

        /// <summary>
        /// Takes over a native filter (the results of a search as a filter).
        /// </summary>
        internal unsafe SearchFilter(dtsSearchFilter* filter)
        {
            m_searchFilter = filter;
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchFilter);
        }

        /// <summary>
        /// Adds an index to the filter, with no documents selected; its number in the filter (the
        /// whichIndex of the other methods). An index already there keeps its number.
        /// </summary>
        public unsafe int AddIndex(string indexPath)
        {
            sbyte* path = Module1.NativeString(indexPath);
            int which = Module1.AddFilterIndex(m_searchFilter, path);
            Module1.FreeMemory(path);
            return which;
        }

        /// <summary>
        /// Writes the filter to a file; false if it could not be written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Write(string filename)
        {
            sbyte* name = Module1.NativeString(filename);
            int result = Module1.SearchFilterWrite(m_searchFilter, name);
            Module1.FreeMemory(name);
            return result == 0;
        }

        /// <summary>
        /// Replaces the filter with one read from a file written by Write; false if it could not be
        /// read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Read(string filename)
        {
            sbyte* name = Module1.NativeString(filename);
            int result = Module1.SearchFilterRead(m_searchFilter, name);
            Module1.FreeMemory(name);
            return result == 0;
        }
    }
}
