/*
 * Builds and runs a native index job from the settings held in this object. The constructor
 * creates empty collections, so callers can add folders, filters, fields and indexes to merge
 * without null checks. Execute creates a new native job on each call, copies every flag, size,
 * path and collection into it, attaches the status handler, a new progress info object and the
 * optional data source, and passes the job to ExecuteJob, which takes ownership of it. OnJobRun
 * stores the job when the run starts and adds the data source's error when it ends. The
 * IsThreadDone methods report whether a background run has finished.
 */
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace evveVan.Engine
{
    public partial class IndexJob
    {
        /// <summary>
        /// A job with no action set, and empty collections to add to.
        /// </summary>
        public unsafe IndexJob() : base(null)
        {
            m_storedFields = new StringCollection();
            m_enumerableFields = new StringCollection();
            m_foldersToIndex = new StringCollection();
            m_excludeFilters = new StringCollection();
            m_includeFilters = new StringCollection();
            m_indexesToMerge = new StringCollection();
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otIndexJob);
        }

        /// <summary>
        /// Runs the index job: its actions on IndexPath, then merge and verify.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Execute()
        {
            // A new native job is made on every Execute; if a run is already going, ExecuteJob
            // frees it and returns false.
            CApiIndexJobForNet* job = Module1.NewIndexJobForNet();
            DIndexJob* ix = (DIndexJob*)job;
            Module1.SetActionCreate(ix, m_actionCreate ? 1 : 0);
            Module1.SetActionAdd(ix, m_actionAdd ? 1 : 0);
            Module1.SetActionRemoveListed(ix, m_actionRemoveListed ? 1 : 0);
            Module1.SetActionRemoveDeleted(ix, m_actionRemoveDeleted ? 1 : 0);
            Module1.SetActionCompress(ix, m_actionCompress ? 1 : 0);
            Module1.SetCreateCaseSensitive(ix, m_createCaseSensitive ? 1 : 0);
            Module1.SetCreateAccentSensitive(ix, m_createAccentSensitive ? 1 : 0);
            Module1.SetCreateRelativePaths(ix, m_createRelativePaths ? 1 : 0);
            Module1.SetIndexingFlags(ix, (int)m_indexingFlags);
            Module1.SetStartingDocId(ix, m_startingDocId);
            ix->job.maxMemToUseMB = m_maxMemToUseMB;
            ix->job.autoCommitIntervalMB = m_autoCommitIntervalMB;
            // Merge and verify are fields of the wrapper job itself, not of the DIndexJob part.
            job->actionMerge = m_actionMerge ? 1 : 0;
            job->actionVerify = m_actionVerify ? 1 : 0;
            Module1.PutStringProperty(&ix->indexPath, m_indexPath);
            Module1.PutStringProperty(&ix->tempFileDir, m_tempFileDir);
            Module1.PutStringProperty(&ix->toRemoveListName, m_toRemoveListName);
            Module1.PutStringProperty(&ix->toAddFileListName, m_toAddFileListName);
            Module1.StringSetPropertyAdd(&ix->foldersToIndex, m_foldersToIndex);
            Module1.StringSetPropertyAdd(&ix->includeFilters, m_includeFilters);
            Module1.StringSetPropertyAdd(&ix->excludeFilters, m_excludeFilters);
            Module1.StringSetPropertyAdd(&ix->storedFields, m_storedFields);
            Module1.StringSetPropertyAdd(&ix->enumerableFields, m_enumerableFields);
            Module1.StringSetPropertyAdd(&job->indexesToMerge, m_indexesToMerge);
            // The status handler and the progress info are attached at fixed byte offsets within
            // the wrapper job.
            Module1.InitIndexStatusHandlerRoot((IndexStatusHandlerRoot*)((byte*)job + 4712), m_statusHandler);
            // A fresh IndexProgressInfo is made for every run.
            Module1.InitIndexProgressInfoRoot((IndexProgressInfoRoot*)((byte*)job + 4720), new IndexProgressInfo());
            // The data source is attached only when one was given; otherwise the job is driven by
            // the folders and lists set above.
            if (m_dataSourceToIndex != null)
                Module1.SetNetDataSource(job, m_dataSourceToIndex);
            // ExecuteJob returns false when the job failed or when this job is already executing.
            return ExecuteJob((DJobBase*)job);
        }

        /// <summary>
        /// The job run takes becomes indexJob; when the run has ended, the errors of the data
        /// source join the job's errors.
        /// </summary>
        private protected override unsafe void OnJobRun(DJobBase* job, bool ended)
        {
            // The string starts empty so it can be destroyed on every path, including when no
            // error is fetched.
            DString error = default(DString);
            if (!ended)
                indexJob = (CApiIndexJobForNet*)job;
            else if (Module1.GetIndexJobDataSourceError((CApiIndexJobForNet*)job, &error))
                reportError(error.Value);
            Module1.StringDestroy(&error);
        }

        /// <summary>
        /// Returns true when the index thread has completed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsThreadDone()
        {
            // True when the index thread has completed.
            return IsThreadDoneImp();
        }

        /// <summary>
        /// Indicates if the index thread has finished, waiting up to millisecondsToWait for it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsThreadDoneWait(int millisecondsToWait)
        {
            // A wait of 0 only checks the state; when the run has finished, the async call is
            // ended and cleared, and true is returned.
            return IsThreadDoneWaitImp(millisecondsToWait);
        }
    }
}
