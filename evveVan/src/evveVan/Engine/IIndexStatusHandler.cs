namespace evveVan.Engine
{
    /// <summary>
    /// <p>An interface that allows calling a method OnProgressUpdate during data filtering and indexing.</p>
    /// </summary>
    public interface IIndexStatusHandler
    {
        /// <summary>
        /// Called repeatedly during indexing with the current progress.
        /// </summary>
        void OnProgressUpdate(IndexProgressInfo info);
        /// <summary>
        /// Polled during indexing. A non-Continue value stops the job.
        /// </summary>
        AbortValue CheckForAbort();
    }
}
