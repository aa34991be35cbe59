
namespace evveVan.Engine
{
    /// <summary>
    /// Cache of open indexes shared by search jobs.
    /// </summary>
    public partial class IndexCache : DisposableObject
    {
        #region Members
        protected int m_maxCount;
        protected int m_autoReopenTime;
        protected int m_autoCloseTime;
        protected int m_inUseCount;
        protected int m_openIndexCount;
        protected unsafe dtsIndexCache* pCache;
        #endregion

        #region destructor/cleanup
        protected override unsafe void DisposeUnmanagedItems()
        {
            dtsIndexCache* cache = pCache;
            if (cache != null)
            {
                // 1u is passed as the delete flag to the native destructor; the pointer is cleared
                // afterward so it is freed only once.
                Module1.DeleteIndexCache(cache, 1u);
                pCache = null;
            }
        }

        /// <summary>
        /// main cleanup code
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Frees the cache on an explicit Dispose; the base call then finds the flag
                    // already set and skips a second run.
                    DisposeUnmanagedItems();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            { //finalization
                base.Dispose(false);
            }
        }
        #endregion destructor/cleanup

        #region Properties
        /// <summary>
        /// Maximum number of indexes in the cache.
        /// </summary>
        public int MaxCount
        {
            get { return m_maxCount; }
        }
        /// <summary>
        /// Time after which cached indexes are reopened.
        /// </summary>
        public int AutoReopenTime
        {
            get { return m_autoReopenTime; }
            set
            {
                m_autoReopenTime = value;
                // The new value is pushed to the native cache immediately, not deferred until a
                // later job.
                updateOptions();
            }
        }
        /// <summary>
        /// Time after which unused cached indexes are closed.
        /// </summary>
        public int AutoCloseTime
        {
            get { return m_autoCloseTime; }
            set
            {
                m_autoCloseTime = value;
                updateOptions();
            }
        }
        /// <summary>
        /// Number of indexes currently open in the cache.
        /// </summary>
        public int OpenIndexCount
        {
            get
            {
                // Refreshes from the native cache on every read, so two reads can differ.
                updateStatus();
                return m_openIndexCount;
            }
        }
        /// <summary>
        /// Number of cached indexes currently in use.
        /// </summary>
        public int InUseCount
        {
            get
            {
                updateStatus();
                return m_inUseCount;
            }
        }
        #endregion

        /// <summary>
        /// For internal use by evveVan
        /// </summary>
        public unsafe dtsIndexCache* getImplementation()
        {
            // Returns the owned pointer; it is null after disposal and must not be freed by the
            // caller.
            return pCache;
        }
    }
}
