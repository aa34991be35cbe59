using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Lists all words and/or fields in one or more indexes.</p>
    /// <p>This object does the work of word-list building, allowing you to retrieve individual words, 
    /// word counts, field names from an index, and sort the word and field names in any order.</p>
    /// <p>All methods and properties are declared with "public" access so they can be freely called by any program. 
    /// However, we recommend that you use only the documented properties and methods, since these define the 
    /// complete programming interface. Any inner workings of these classes that may be visible to you are subject to 
    /// change without notice in future versions of this product.</p>
    /// </summary>
    /// <remarks>
    /// <p>After you have used the PopulateFrom method to build a list of all words in an index, you can call the 
    /// GetNthWord method to retrieve individual words in order by their subscript, starting with 0. Subscript values beyond 
    /// the end of the list generate blank results. The Count property tells you how many words or fields are in the list.</p>
    /// <p>The PopulateFrom method can also return field names, or both words and field names.</p>
    /// <p>PopulateFrom returns the Count, which is the number of unique words, unique fields, or both, in 
    /// the list created by the search. WordListBuilder sets and maintains these counters, or you can modify them 
    /// as needed to track other statistics in your program.</p>
    /// </remarks>
    public partial class WordListBuilder : DisposableObject
    {
        private int count;

        /// <summary>
        /// The number of entries available to be retrieved.
        /// </summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        private ErrorCodes lastError;

        /// <summary>
        /// The last error code that occurred.
        /// </summary>
        public ErrorCodes LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        private WordListBuilderFlags flags;

        /// <summary>
        /// Used for list-sorting tasks 
        /// </summary>
        /// <remarks>
        /// <p>You can set the words-only, fields-only, or both-words-and-fields flags before each call to the PopulateFrom 
        /// method (or the ListFields method, which is a synonym). Currently, you can use this property to set the case- and 
        /// accent-sensitivity flags, but these are ignored since the list-builder process is always case- and 
        /// accent-sensitive.</p>
        /// </remarks>
        public WordListBuilderFlags Flags
        {
            get { return flags; }
            set { flags = value; }
        }

        protected int m_nthWordNum;
        protected int m_nthWordDocCount;
        protected bool m_fOpen;

        protected unsafe dtsWordListBuilder* m_builder;

        /// <summary>
        /// Used for subscripted access to the GetNthWord method
        /// </summary>
        protected string m_nthWord;

        /// <summary>
        /// Used when GetNthWordField called with subscript
        /// </summary>
        protected string m_nthWordField;

        protected int m_nthWordCount;
        protected WordListBuilderFlags m_lastFlags;

        protected SearchFilter m_searchFilter;

        private void onDeleted()
        {
            ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otTypeFirst);
        }

        /// <summary>
        /// <p>Closes the index currently being listed, which frees up any temporary work areas allocated by 
        /// the list-builder.</p>
        /// </summary>
        /// <remarks>
        /// <p>Normally, CloseIndex is called automatically after a list-building process is complete. If you want to delay this 
        /// until you are done working with a list or lists, call CloseIndex when you're finished with the list. This prevents 
        /// the list-builder from needing to reconstruct the index data the next time you list the index.</p>
        /// </remarks>
        public unsafe void CloseIndex()
        {
            // The first int of the native builder is its handle, and the byte at offset 4 mirrors
            // the open state. Both are cleared here. m_fOpen is cleared even when it was already
            // false, so repeat calls make no native call.
            if (m_fOpen)
            {
                dtsWordListBuilder* builder = m_builder;
                Module1.dtsWLB_CloseIndex((void*)*(int*)builder);
                *(sbyte*)((byte*)builder + 4) = 0;
            }
            m_fOpen = false;
        }

        /// <summary>
        /// Creates random index access to word- and field-lists, so that you can retrieve words and fields 
        /// from the list in any order using pre- and post-increment operators. 
        /// </summary>
        /// <param name="whichWord">An integer subscript specifying the entry to be returned</param>
        /// <returns>A string containing the entry</returns>
        /// <remarks>Any access to indexes above the listed count return a blank string. This method is useful for 
        /// client/server applications, or cases where you want to present the user with words or fields in pages, and for 
        /// testing whether a field exists or has a specific name.</remarks>
        public string GetNthWord(int whichWord)
        {
            // gotoWord refreshes all the cached nth-word fields. Every GetNth* call goes through
            // it, so each getter reflects only its own subscript.
            gotoWord(whichWord);
            return m_nthWord;
        }

        /// <summary>
        /// For the nth word, returns the number of occurrences in the full index. 
        /// </summary>
        /// <param name="whichWord">Specifies the Nth word whose count will be looked up</param>
        /// <returns>An integer containing the number of occurrences.</returns>
        public int GetNthWordCount(int whichWord)
        {
            gotoWord(whichWord);
            return m_nthWordCount;
        }

        /// <summary>
        /// For the nth word, returns the number of documents in which it occurs in the full index.
        /// </summary>
        /// <param name="whichWord">Specifies the Nth word whose document-count will be looked up</param>
        /// <returns>An integer containing the number of documents.</returns>
        public int GetNthWordDocCount(int whichWord)
        {
            gotoWord(whichWord);
            return m_nthWordDocCount;
        }

        /// <summary>
        /// Creates random index access to word lists, so that you can retrieve if the list is sorted by field name. 
        /// </summary>
        /// <param name="whichWord">Subscript to a field name</param>
        /// <returns>The Nth field name or a blank string.</returns>
        public string GetNthWordField(int whichWord)
        {
            gotoWord(whichWord);
            return m_nthWordField;
        }

        /// <summary>
        /// Lists the fields in the index, in the order they were added, with no other words in the index.
        /// </summary>
        /// <returns>The total number of fields in the index.</returns>
        public unsafe int ListFields()
        {
            // beforeList pushes changed flags before listing. The count returned is the value left
            // by afterList.
            beforeList();
            Module1.dtsWLB_ListFields((void*)*(int*)m_builder, -1);
            afterList();
            return count;
        }

        /// <summary>
        /// Used to provide a search filter to a WordListBuilder job.
        /// </summary>
        /// <param name="newFilter">A SearchFilter object.</param>
        public void SetFilter(SearchFilter newFilter)
        {
            m_searchFilter = newFilter;
            applySearchFilter();
        }

        /// <summary>
        /// <p>Sorts the items in the word-and-field list using the specified flags.</p>
        /// </summary>
        /// <param name="flags">Use this property to tell the list-builder how to sort the list of words or field names.</param>
        /// <remarks>After a call to the Clear method, the word and/or field list in the list-builder is always 
        /// sorted by field and alphabetically within each field. A call to the PopulateFrom method, 
        /// which populates the list-builder, removes any sorting and the list can be sorted in any order using the Sort 
        /// method.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Sort(SortFlags flags)
        {
            // The SortFlags value is passed to the native sort as its plain int.
            return Module1.dtsWLB_Sort((void*)*(int*)m_builder, (int)flags);
        }

        protected unsafe void beforeList()
        {
            // Flags are sent to the native builder only when they differ from the last ones sent.
            // Setting the same Flags again costs no native call.
            WordListBuilderFlags localFlags = this.flags;
            if (m_lastFlags != localFlags)
            {
                Module1.dtsWLB_SetFlags((void*)*(int*)m_builder, (int)localFlags);
                m_lastFlags = this.flags;
            }
        }

        /// <summary>
        /// The field is nulled before the native free. A repeated dispose sees null and skips the
        /// free and delete.
        /// </summary>
        protected override unsafe void DisposeUnmanagedItems()
        {
            dtsWordListBuilder* builder = m_builder;
            if (builder != null)
            {
                m_builder = null;
                Module1.dtsWLB_Free((void*)*(int*)builder);
                Module1.delete(builder);
            }
        }

        /// <summary>
        /// The filter is applied only when the managed filter, its native implementation and that
        /// implementation's handle are all non-null. Otherwise the builder keeps whatever filter it
        /// had before.
        /// </summary>
        protected unsafe void applySearchFilter()
        {
            SearchFilter filter = m_searchFilter;
            if (filter != null)
            {
                dtsSearchFilter* filterImpl = filter.getImplementation();
                if (filterImpl != null)
                {
                    void* filterHandle = (void*)*(int*)filterImpl;
                    if (filterHandle != null)
                    {
                        Module1.dtsWLB_SetSearchFilter((void*)*(int*)m_builder, filterHandle);
                    }
                }
            }
        }

        /// <summary>
        /// An explicit Dispose decrements the otTypeFirst object count, and the finally still runs
        /// base disposal. The finalizer path skips the count.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otTypeFirst);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
