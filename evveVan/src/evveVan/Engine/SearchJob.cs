using System.Collections.Specialized;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace evveVan.Engine
{
    /// <summary>
    /// <p><b>Searches one or more indexes, using a request and modifiers that you specify.</b></p>
    /// <p>The SearchJob class provides a programming interface for evveVan&#174; searching, with options for searching 
    /// multiple indexes, adding search filters, getting back search results, and searching in separate threads. </p>
    /// <p>All methods and properties are declared with "public" access so they can be freely called by any program. 
    /// However, we recommend that you use only the documented properties and methods, since these define the 
    /// complete programming interface. Any inner workings of these classes that may be visible to you are subject to 
    /// change without notice in future versions of this product.</p>
    /// </summary>
    /// <remarks>
    /// <p>When searching multiple indexes, it's most efficient to specify two or more indexes in a single search. The 
    /// SearchJob class does some extra work in doing this but it is still more efficient than performing separate 
    /// searches in each index and combining the results in your program. </p>
    /// <p>When performing a search that will take several seconds, set the TimeoutSeconds property so that the search 
    /// will terminate and return what it has at that time.</p><p>In a Web site or other situation where users have a wide 
    /// range of privileges, you may need to have your program store a SearchFilter object that describes what documents 
    /// a user is allowed to search, hide the underlying data containers from the user so that the user can't just type 
    /// the evveVan commands for an unrestricted search, and construct the SearchJob request by combining user input with 
    /// other filtering information that you know to be true at all times.</p>
    /// </remarks>
    public partial class SearchJob : NetJobBase
    {
        /// <summary>
        /// The list of indexes being searched. This property is in the form of a string-collection object.
        /// To add another index to be searched, get the collection object and use the Add method.
        /// </summary>
        public StringCollection IndexesToSearch;

        /// <summary>
        /// An optional list of file-inclusion filters. Each filter in the list is an 
        /// include directive such as "+*.doc". If left empty, all files will be included 
        /// by default.
        /// </summary>
        public StringCollection IncludeFilters;

        /// <summary>
        /// An optional list of file-inclusion filters. Each filter in the list is an 
        /// exclude directive such as "-*.doc". If left empty, no files will be excluded 
        /// by default.
        /// </summary>
        public StringCollection ExcludeFilters;

        /// <summary>
        /// The list of folders being searched. This property is in the form of a string-collection object.
        /// To add another folder to be searched, get the collection object and use the Add method.
        /// </summary>
        public StringCollection FoldersToSearch;


        private string request;

        /// <summary>
        /// <p>The search request text.</p>
        /// <p>The default value for this property is Request = "" </p>
        /// </summary>
        /// <remarks>The search request specifies the words or phrases to find. This string may contain boolean 
        /// expressions made up of words and phrases enclosed in double quotes, for example: "cats" or "cats dogs and 
        /// pets" or "cats dogs" "pets" or (cats and dogs) or pets, or any of the proximity keywords Allword, Allpre,
        /// Alpred, Anyword, Anypre, and Anypred. </remarks>
        public string Request
        {
            get { return request; }
            set { request = value; }
        }

        private string booleanConditions;

        /// <summary>
        /// <p>A string that modifies the search request.</p>
        /// <p>The default value for this property is BooleanConditions = "" </p>
        /// </summary>
        /// <remarks>An optional string of modifiers that can contain any combination of the modifiers listed 
        /// below:<p>atleast:n, where n is the number of search terms from the request that must be 
        /// present in any document to be retrieved.</p><p>notpresent field1 field2 ...: a list of document fields (with 
        /// a single space between field names), one of which must be <b>not</b> present in the document to be retrieved.</p>
        /// <p>present field1 field2 ...: a list of document fields (with a single space between field names), one of which 
        /// must be present in the document to be retrieved.</p></remarks>
        public string BooleanConditions
        {
            get { return booleanConditions; }
            set { booleanConditions = value; }
        }

        private string fileConditions;

        /// <summary>
        /// <p>An optional string that specifies how search results should be sorted.</p>
        /// <p>The default value for this property is FileConditions = "" </p>
        /// </summary>
        /// <remarks>This string can contain any combination of the file conditions listed below:<p>-s Sorts by filename 
        /// in ascending or descending order, depending on the sign used. For example, FileConditions = "-s" sorts in 
        /// ascending order, while FileConditions = "+s" sorts in descending order.</p><p>-r Sorts by most recent in 
        /// ascending or descending order, depending on the sign used. For example, FileConditions = "-r" sorts in 
        /// ascending order, while FileConditions = "+r" sorts in descending order.</p><p>-x Retrieves the files 
        /// containing the highest relevance hit.</p><p>- le Retrieves the specified number of files starting with the 
        /// least relevant hit.</p><p>-p Positional relevance scoring. Retrieves the specified number of files starting 
        /// with the highest relevance hit, and then sorts them by earliest occurrence of any search term (can't be used 
        /// with the -c command).</p><p>-c Sorts the search results by size, where n is either +? or -?, and the ? is a 
        /// number followed by the code k, for kilobytes, m, for megabytes, or g, for gigabytes. The sign (+n or -n) tells 
        /// the search engine to search for files that are larger than (+) or smaller than (-) the size listed. For 
        /// example, FileConditions = "-c 5k" retrieves the first 5k documents matching the search criteria for files 
        /// smaller than 5k, while FileConditions = "+c 5g" retrieves the last 5k documents matching the search criteria for 
        /// files larger than 5g.</p><p>The sorting parameters (-s, -r, and -c and its options), may be combined in any 
        /// order without being separated by a space. For example, FileConditions = "-s +r +c5k" sorts first by the highest 
        /// relevance, and then, for each relevance value, by descending file date and descending size of files over 5k. 
        /// All retrieved items are guaranteed to have the highest relevance. For example, "-s +r" sorts by highest 
        /// relevance, and then ascending filename.</p></remarks>
        public string FileConditions
        {
            get { return fileConditions; }
            set { fileConditions = value; }
        }

        private string fieldWeights;

        /// <summary>
        /// <p>Contains a list of 32 values that specify the weight to be applied for hits occurring in each defined field (bit).</p>
        /// <p>The default value for this property is FieldWeights = "" </p>
        /// </summary>
        /// <remarks>Values may be positive or negative, separated by spaces, and may contain the "." character 
        /// for decimal values.</remarks>
        public string FieldWeights
        {
            get { return fieldWeights; }
            set { fieldWeights = value; }
        }

        private int autoStopLimit;

        /// <summary>
        /// Specifies the number of hits to retrieve before stopping the search.
        /// </summary>
        public int AutoStopLimit
        {
            get { return autoStopLimit; }
            set { autoStopLimit = value; }
        }

        private int fuzziness;

        /// <summary>
        /// <p>Specifies a relevancy percentage within which fuzzy word matches will be considered to be just as good 
        /// as the search words.</p>
        /// <p>The default value for this property is Fuzziness = 0 </p>
        /// </summary>
        /// <remarks>Fuzziness is used only if the corresponding fuzzy search syntax is enabled in Web 
        /// administration.</remarks>
        public int Fuzziness
        {
            get { return fuzziness; }
            set { fuzziness = value; }
        }

        private int maxFilesToRetrieve;

        /// <summary>
        /// <p>The maximum number of files to retrieve. Specifying 0 causes no files to be retrieved. </p>
        /// <p>The default value for this property is MaxFilesToRetrieve = 10 </p>
        /// </summary>
        public int MaxFilesToRetrieve
        {
            get { return maxFilesToRetrieve; }
            set { maxFilesToRetrieve = value; }
        }

        private SearchFlags searchFlags;
        /// <summary>
        /// Collection of flags that control various aspects of this search.
        /// </summary>
        public SearchFlags SearchFlags
        {
            get { return searchFlags; }
            set { searchFlags = value; }
        }


        private UnindexedSearchFlags unindexedSearchFlags;

        /// <summary>
        /// Used to customize search behavior when searching folders and documents that are not indexed.
        /// </summary>
        public UnindexedSearchFlags UnindexedSearchFlags
        {
            get { return unindexedSearchFlags; }
            set { unindexedSearchFlags = value; }
        }

        /// <summary>
        /// Zero disables the limit. Any positive value ends the search after that many seconds,
        /// with whatever results have been found so far.
        /// </summary>
        private int timeoutSeconds;

        /// <summary>
        /// The number of seconds to allow for searching. Zero means no limit.
        /// </summary>
        public int TimeoutSeconds
        {
            get { return timeoutSeconds; }
            set { timeoutSeconds = value; }
        }


        private int hitCount;

        /// <summary>
        /// The total number of occurrences of search terms in all the documents scanned during the search. 
        /// </summary>
        public int HitCount
        {
            get { return hitCount; }
            set { hitCount = value; }
        }

        private int fileCount;

        /// <summary>
        /// The number of documents containing search terms, including those that were not retrieved because 
        /// the MaxFilesToRetrieve or AutoStopLimit setting was reached.
        /// </summary>
        public int FileCount
        {
            get { return fileCount; }
            set { fileCount = value; }
        }

        private SearchResults results;

        /// <summary>
        /// An object containing information about the search results. For more information see 
        /// the <see cref="evveVan.Engine.SearchResults">SearchResults</see> object in the evveVan Programmer's Reference.
        /// </summary>
        public SearchResults Results
        {
            get { return results; }
            set { results = value; }
        }

        private SearchFilter resultsAsFilter;

        /// <summary>
        /// A search filter object that reflects the results of the current search. This object be used to provide 
        /// a filter specification for a subsequent search. For more information see the SearchFilter object in the 
        /// evveVan Programmer's Reference.
        /// </summary>
        public SearchFilter ResultsAsFilter
        {
            get { return resultsAsFilter; }
            set { resultsAsFilter = value; }
        }


        private ISearchStatusHandler statusHandler;
        /// <summary>
        /// Assign a StatusHandler object to have the SearchJob object use custom code to
        /// function as a search status handler
        /// </summary>
        public ISearchStatusHandler StatusHandler
        {
            get { return statusHandler; }
            set { statusHandler = value; }
        }

        /// <summary>
        /// Read when the search runs. Set it before starting the search so that ResultsAsFilter
        /// gets filled.
        /// </summary>
        private bool wantResultsAsFilter;

        /// <summary>
        /// <p>If this is set to true, the search results will be stored as a SearchFilter object which can be used 
        /// instead of the search parameters to repeat the search.</p>
        /// <p>The default value for this property is false. </p>
        /// </summary>
        public bool WantResultsAsFilter
        {
            // Marshals the bool as a single byte for native callers.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return wantResultsAsFilter; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { wantResultsAsFilter = value; }
        }


        /// <summary>
        /// Called only from Dispose(true). Each call also decrements the live SearchJob count, so
        /// it must run exactly once per object.
        /// </summary>
        private unsafe void releaseReferences()
        {
            IndexesToSearch = null;
            IncludeFilters = null;
            ExcludeFilters = null;
            FoldersToSearch = null;
            // Pairs with the count taken when the object was created. A second call would
            // decrement it again.
            ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otSearchJob);
            // These lines only drop the pointer to the native cache and do not free it. The
            // IndexCache object it came from keeps ownership of it.
            m_pIndexCache = null;
            m_pObjIndexCache = null;
        }

        /// <summary>
        /// Returns true when the search thread has completed.
        /// </summary>
        /// <returns>True if the thread completed, false if it did not.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsThreadDone()
        {
            // True only when the thread has finished and m_resultsReady is set. A thread that has
            // ended before its results are marked ready still reports false.
            return (IsThreadDoneImp() && m_resultsReady ? 1 : 0) != 0;
        }

        /// <summary>
        /// Creates an IndexCache for this search, which specifies the indexes to be searched. 
        /// </summary>
        /// <param name="aCache">The IndexCache object that you have already created.</param>
        public unsafe void SetIndexCache(IndexCache aCache)
        {
            // Keeping the managed IndexCache in a field keeps it reachable while m_pIndexCache
            // points into its implementation. If aCache is null, this line stores null and the
            // next line throws, leaving m_pIndexCache unchanged.
            m_pObjIndexCache = aCache;
            m_pIndexCache = aCache.getImplementation();
        }

        /// <summary>
        /// Starts the search thread.
        /// </summary>
        public void ExecuteInThread()
        {
            ExecuteInThreadImp();
        }

        /// <summary>
        /// Indicates if the search thread has finished.
        /// </summary>
        /// <param name="millisecondsToWait">The number of milliseconds to wait to allow the search request to complete.</param>
        /// <returns>True if the thread completes, false if it does not.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsThreadDoneWait(int millisecondsToWait)
        {
            // Like IsThreadDone, but waits up to millisecondsToWait for the thread first. It still
            // returns false if results are not marked ready by then.
            return (IsThreadDoneWaitImp(millisecondsToWait) && m_resultsReady ? 1 : 0) != 0;
        }

        /// <summary>
        /// Cancels the search thread.
        /// </summary>
        public void AbortThread()
        {
            // Uses Cancel (-1) rather than CancelImmediately (-2).
            AbortThread(AbortValue.Cancel);
        }

        protected override void DisposeManagedItems()
        {
        }


        /// <summary>
        /// The first 4 bytes of the native filter hold its handle. The handle is zeroed before
        /// dtsSF_Free so the same handle is never passed twice. The native object is then deleted
        /// and the field nulled, so a second call finds null and does nothing.
        /// </summary>
        protected unsafe void freeFilter()
        {
            dtsSearchFilter* filter = m_searchFilter;
            if (filter != null)
            {
                uint handle = *(uint*)filter;
                if (handle != 0)
                {
                    *(uint*)filter = 0;
                    Module1.dtsSF_Free((void*)handle);
                }
                Module1.delete(filter);
                m_searchFilter = null;
            }
        }

        /// <summary>
        /// Lets corrupted-state exceptions raised by native code during disposal reach this
        /// method's exception handling.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // Managed references are released only on an explicit Dispose. The finally makes sure
            // base.Dispose(true) still runs if releasing them throws.
            if (A_0)
            {
                try
                {
                    releaseReferences();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path only the base class runs. Managed fields may already be
                // finalized, so they are not touched here.
                base.Dispose(false);
            }
        }

        protected IndexCache m_pObjIndexCache;
        protected unsafe dtsSearchFilter* m_searchFilter;
        protected unsafe dtsIndexCache* m_pIndexCache;
        /// <summary>
        /// m_fNeedResults and m_resultsReady gate the IsThreadDone methods. A job counts as done
        /// only once results are ready.
        /// </summary>
        protected bool m_fNeedResults;
        protected bool m_resultsReady;
    }
}
