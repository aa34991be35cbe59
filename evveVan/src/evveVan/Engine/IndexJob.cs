using System;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices; 

namespace evveVan.Engine
{
    /// <summary>
    /// Runs an indexing job. Caller needs to create a 
    /// <see cref="IndexJob">IndexJob</see> object and set the needed properties.
    /// </summary>
    /// <example>
    /// See examples under the <see cref="Index.CreateJob">Index.CreateJob method.</see>
    /// </example>
    public partial class IndexJob : NetJobBase
    {
        /// <summary>
        /// Releases references to objects.
        /// </summary>
        private void NetFinalize()
        {
            // release reference so GC can delete.
            m_dataSourceToIndex = null;
                
            // count this finalize
            ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otIndexJob);
        }

        #region Properties
        /// <summary>
        /// Add documents to the index.
        /// </summary>
        public bool ActionAdd
        {
            get
            {
                return m_actionAdd;
            }
            set
            {
                m_actionAdd = value;
            }
        }

        /// <summary>
        /// Compress index.
        /// </summary>
        public bool ActionCompress
        {
            get
            {
                return m_actionCompress;
            }
            set
            {
                m_actionCompress = value;
            }
        }

        /// <summary>
        /// Create index in "IndexPath."
        /// </summary>
        public bool ActionCreate
        {
            get
            {
                return m_actionCreate;
            }
            set
            {
                m_actionCreate = value;
            }
        }

        /// <summary>
        /// Remove deleted documents flagged for removal.
        /// </summary>
        public bool ActionRemoveDeleted
        {
            get
            {
                return m_actionRemoveDeleted;
            }
            set
            {
                m_actionRemoveDeleted = value;
            }
        }

        /// <summary>
        /// Remove documents listed in ToRemoveListName.
        /// </summary>
        public bool ActionRemoveListed
        {
            get
            {
                return m_actionRemoveListed;
            }
            set
            {
                m_actionRemoveListed = value;
            }
        }

        /// <summary>
        /// Verify index.
        /// </summary>
        public bool ActionVerify
        {
            get
            {
                return m_actionVerify;
            }
            set
            {
                m_actionVerify = value;
            }
        }

        /// <summary>
        /// Merge indexes.
        /// </summary>
        public bool ActionMerge
        {
            get
            {
                return m_actionMerge;
            }
            set
            {
                m_actionMerge = value;
            }
        }

        /// <summary>
        /// Create accent-sensitive index. This adds no overhead to indexing time, but
        /// may have a slight amount of overhead at search time.
        /// </summary>
        public bool CreateAccentSensitive
        {
            get
            {
                return m_createAccentSensitive;
            }
            set
            {
                m_createAccentSensitive = value;
            }
        }

        /// <summary>
        /// Create case-sensitive index.
        /// </summary>
        public bool CreateCaseSensitive
        {
            get
            {
                return m_createCaseSensitive;
            }
            set
            {
                m_createCaseSensitive = value;
            }
        }

        /// <summary>
        /// When creating an index, this flag indicates whether to store file names
        /// using relative paths. If this flag is set, the index can be
        /// moved around in the file system, as long as the paths in its FoldersToIndex
        /// property are adjusted (see documentation of CreateIndex class),
        /// or the index is accessed using indexpath: items (see "Special Items"),
        /// either in a file search or in managed properties (for software integrating
        /// the Engine API via a third-party API like Microsoft SharePoint).
        /// </summary>
        public bool CreateRelativePaths
        {
            get
            {
                return m_createRelativePaths;
            }
            set
            {
                m_createRelativePaths = value;
            }
        }

        /// <summary>
        /// Datasource to be indexed which should have had the source files chosen.
        /// </summary>
        public DataSource DataSourceToIndex
        {
            get
            {
                return m_dataSourceToIndex;
            }
            set
            {
                // The job keeps this reference until disposal so the data source stays alive while
                // the native job reads from it.
                m_dataSourceToIndex = value;
            }
        }

        /// <summary>
        /// Path to index to create, or index to which to add documents, or index
        /// to remove documents from, or index to compress.
        /// </summary>
        public string IndexPath
        {
            get
            {
                return m_indexPath;
            }
            set
            {
                m_indexPath = value;
            }
        }

        /// <summary>
        /// lASS that implements the IIndexStatusHandler interface, for receiving
        /// indexing status messages. This is usually the main window of the application
        /// which needs to display indexing status information. Like the main window, it should
        /// inherit IIndexStatusHandler. The status message handler is an interface
        /// class to allow redirection of status messages, for example SOAP applications can
        /// implement a status handler by capturing messages internally and returning them to the
        /// the requestor via SOAP.
        /// </summary>
        public IIndexStatusHandler StatusHandler
        {
            get
            {
                return m_statusHandler;
            }
            set
            {
                m_statusHandler = value;
            }
        }

        /// <summary>
        /// Case-sensitive StringCollection of fields to store. These fields, both standard fields and 
        /// fields defined in a <see cref="DataSource">DataSource</see>, will be stored 
        /// in the index, and returned with search results. Stored fields should be kept as small as
        /// possible while containing all needed metadata. There is no explicit limit on how many
        /// stored field items can be stored per document, but searches will be very slow and index 
        /// space will be wasted if these fields are frequently used to store very large amounts of
        /// text per document. If this StringCollection is empty, then a default list of stored 
        /// fields will be used.
        /// </summary>
        public System.Collections.Specialized.StringCollection StoredFields
        {
            get
            {
                return m_storedFields;
            }
            set
            {
                m_storedFields = value;
            }
        }

        /// <summary>
        /// Case-sensitive StringCollection of enumerable fields. Enumerable fields should be used
        /// whenever there is a semi-structured attribute that needs to enumerated; for example, such an 
        /// attribute could include 'Department,' 'Supplier,' 'Origin,' 'Color,' 'Location,' and so on. 
        /// If the size of the index is a concern, consider marking non-enumerable fields as NoFlags.
        /// </summary>
        public System.Collections.Specialized.StringCollection EnumerableFields
        {
            get
            {
                return m_enumerableFields;
            }
            set
            {
                m_enumerableFields = value;
            }
        }

        /// <summary>
        /// Collection of folders and files to index. The first item in the collection
        /// should be the starting folder, and the other items are subfolders
        /// or files. Note that if CreateRelativePaths has been specified, then an index cannot be
        /// accessed after the location of the starting folder changes (that is, all subfolders and
        /// subfiles need to be in the same relative positions as when the index was created).
        /// </summary>
        public System.Collections.Specialized.StringCollection FoldersToIndex
        {
            get
            {
                return m_foldersToIndex;
            }
            set
            {
                m_foldersToIndex = value;
            }
        }

        /// <summary>
        /// StringCollection of exclude filters.
        /// </summary>
        public System.Collections.Specialized.StringCollection ExcludeFilters
        {
            get
            {
                return m_excludeFilters;
            }
            set
            {
                m_excludeFilters = value;
            }
        }

        /// <summary>
        /// StringCollection of include filters.
        /// </summary>
        public System.Collections.Specialized.StringCollection IncludeFilters
        {
            get
            {
                return m_includeFilters;
            }
            set
            {
                m_includeFilters = value;
            }
        }

        /// <summary>
        /// Before removals are processed, if a list of items to remove has been specified, this field can specify
        /// the name of a text file that will be populated at the beginning of processing. The specified file will
        /// contain a list of the documents targeted for removal from the index.
        /// </summary>
        public string ToRemoveListName
        {
            get
            {
                return m_toRemoveListName;
            }
            set
            {
                m_toRemoveListName = value;
            }
        }

        /// <summary>
        /// Before adds are processed, if a list of files to add has been specified, this field can specify
        /// the name of a text file that will be populated at the beginning of processing. The specified file will
        /// contain a list of the documents targeted for addition to the index.
        /// </summary>
        public string ToAddFileListName
        {
            get
            {
                return m_toAddFileListName;
            }
            set
            {
                m_toAddFileListName = value;
            }
        }

        /// <summary>
        /// Set this in a job to tell evveVan Engine to consume no more than this amount
        /// of memory in MB. This limit is a soft limit in that additional memory can be
        /// allocated by the threads that work with the actual input documents for conversion
        /// processes such as filters (PDF, Word and so on). But any memory
        /// that is allocated by a thread is released when the thread finishes. This value also
        /// affects other aspects of Engine memory management.
        /// </summary>
        public int MaxMemToUseMB
        {
            get
            {
                return m_maxMemToUseMB;
            }
            set
            {
                m_maxMemToUseMB = value;
            }
        }

        /// <summary>
        /// Indexing Flags
        /// </summary>
        public IndexingFlags IndexingFlags
        {
            get
            {
                return m_indexingFlags;
            }
            set
            {
                m_indexingFlags = value;
            }
        }


        /// <summary>
        /// By default, changes to the index are not written to disk until the Index
        /// object is closed. But if this data member specifies a value, the Engine will
        /// automatically commit changes to disk after every specified number of
        /// megabytes of input document text.
        /// </summary>
        public int AutoCommitIntervalMB
        {
            get
            {
                return m_autoCommitIntervalMB;
            }
            set
            {
                m_autoCommitIntervalMB = value;
            }
        }

        /// <summary>
        /// Overrides the location of temporary files normally stored along with the index.
        /// </summary>
        public string TempFileDir
        {
            get
            {
                return m_tempFileDir;
            }
            set
            {
                m_tempFileDir = value;
            }
        }

        /// <summary>
        /// Starting docID. Causes the first document to be indexed with this id number.
        /// </summary>
        public int StartingDocId
        {
            get
            {
                return m_startingDocId;
            }
            set
            {
                m_startingDocId = value;
            }
        }

        /// <summary>
        /// StringCollection of indexes to merge.
        /// </summary>
        public System.Collections.Specialized.StringCollection IndexesToMerge
        {
            get
            {
                return m_indexesToMerge;
            }
            set
            {
                m_indexesToMerge = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Executes a job in a thread. Called after data members of IndexJob are filled in.
        /// Use <see cref="IsThreadDone">IsThreadDone</see>, 
        /// <see cref="IsThreadDoneWait">IsThreadDoneWait</see>, or 
        /// <see cref="ThreadWait">ThreadWait</see> to poll for thread completion.
        /// </summary>
        public void ExecuteInThread()
        {
            // Returns once the thread is started; the job's result is only known after
            // IsThreadDone reports completion.
            this.ExecuteInThreadImp(); 
        }

        /// <summary>
        /// Abort a currently running indexing job thread. Allows the thread to finish its unit of work.
        /// </summary>
        public void AbortThread()
        {
            // Cancel lets the engine finish its current unit of work, unlike AbortThreadImmediate.
            this.AbortThread(AbortValue.Cancel);

        }

        /// <summary>
        /// Abort a job thread as soon as possible. After calling this member function, call the IsThreadDone property
        /// to wait for the thread to finish. You will also need to delete your IndexJob object.
        /// </summary>
        public void AbortThreadImmediate()
        {
            this.AbortThread(AbortValue.CancelImmediately);
        }

        #endregion

        #region Destruction
        /// <summary>
        /// Releases unmanaged resources.
        /// </summary>
        unsafe protected override void DisposeUnmanagedItems()
        {
            // The lock keeps the native job pointer from being cleared while another thread holds
            // this object's monitor, such as a running job thread reading it.
            Monitor.Enter(this);
            // The pointer is only cleared here, not freed; the base class owns the release of the
            // native job.
            this.indexJob = null;
            Monitor.Exit(this);

            // Call base class implementation.
            base.DisposeUnmanagedItems();

        }         
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {

            // Only an explicit Dispose runs NetFinalize; the finalizer path skips it so managed
            // references are not touched during finalization and the object counter is not
            // decremented twice.
            if (A_0)
            {
                try
                {
                    NetFinalize();
                }
                finally
                {
                    // The base disposal sits in finally so native cleanup still runs even if
                    // NetFinalize throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
        #region CLASS_MEMBER_VARIABLES

        /// <summary>
        /// Maintain a reference to the index data source
        /// </summary>
        /// <seealso cref="DataSource">DataSource</seealso>
        /// <seealso cref="DataSource.AddIndex">DataSource.AddIndex</seealso>
        private DataSource m_dataSourceToIndex = null;

        /// <summary>
        /// All actions default to false, so a job with no action set has nothing to do.
        /// </summary>
        private bool m_actionAdd = false;
        private bool m_actionCompress = false;
        private bool m_actionCreate = false;
        private bool m_actionRemoveDeleted = false;
        private bool m_actionRemoveListed = false;
        private bool m_actionVerify = false;
        private bool m_actionMerge = false;
        private bool m_createAccentSensitive = false;
        private bool m_createCaseSensitive = false;
        private bool m_createRelativePaths = false;
        private string m_indexPath;
        private IIndexStatusHandler m_statusHandler = null;
        private System.Collections.Specialized.StringCollection m_storedFields; 
        private System.Collections.Specialized.StringCollection m_enumerableFields;
        private System.Collections.Specialized.StringCollection m_foldersToIndex;
        private System.Collections.Specialized.StringCollection m_excludeFilters; 
        private System.Collections.Specialized.StringCollection m_includeFilters;  
        /// <summary>
        /// Raw native job pointer, set elsewhere and nulled under lock in DisposeUnmanagedItems; it
        /// must not be used after disposal.
        /// </summary>
        protected unsafe CApiIndexJobForNet* indexJob;
        private string m_toRemoveListName;
        private string m_toAddFileListName;
        /// <summary>
        /// Zero is the field default and leaves the memory limit to the engine.
        /// </summary>
        private int m_maxMemToUseMB;
        private IndexingFlags m_indexingFlags;
        /// <summary>
        /// Zero is the field default, meaning changes are committed only when the index is closed.
        /// </summary>
        private int m_autoCommitIntervalMB;
        private string m_tempFileDir;
        /// <summary>
        /// An int here although IndexInfo reports doc ids as uint.
        /// </summary>
        private int m_startingDocId;
        private System.Collections.Specialized.StringCollection m_indexesToMerge;
        #endregion
    }
}
