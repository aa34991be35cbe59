using System;

namespace evveVan.Engine
{
    public abstract partial class NetJobBase
    {
        /// <summary>
        /// Frees the native job of the last run.
        /// </summary>
        private unsafe void freeJob()
        {
            lock (this)
            {
                if (pJob != null)
                {
                    DJobBase* job = pJob;
                    pJob = null;
                    Module1.delete((void*)job);
                }
            }
        }

        /// <summary>
        /// Waits up to ms milliseconds (0: no wait) for a run started by ExecuteInThreadImp; true
        /// when no run is pending.
        /// </summary>
        protected bool IsThreadDoneWaitImp(int ms)
        {
            IAsyncResult run = asrExecutingResult;
            if (run == null)
                return true;
            if (!run.IsCompleted && !run.AsyncWaitHandle.WaitOne(ms))
                return false;
            executingDelegate.EndInvoke(run);
            asrExecutingResult = null;
            bDone = true;
            return true;
        }

        /// <summary>
        /// Starts Execute on a thread of the pool.
        /// </summary>
        protected void ExecuteInThreadImp()
        {
            bDone = false;
            executingDelegate = new ExecuteDelegate(Execute);
            asrExecutingResult = executingDelegate.BeginInvoke(null, null);
        }

        /// <summary>
        /// Records v in the running job, for the engine to read at its next status callback.
        /// </summary>
        protected unsafe void AbortThread(AbortValue v)
        {
            lock (this)
            {
                if (pJob != null)
                    pJob->Abort = (int)v;
            }
        }

        /// <summary>
        /// Runs a native job (the engine run of each job type comes with that job).
        /// </summary>
        protected unsafe bool ExecuteJob(DJobBase* job)
        {
            throw new NotImplementedException("ExecuteJob: the native run of a job is not part of this build yet");
        }
    }
}
