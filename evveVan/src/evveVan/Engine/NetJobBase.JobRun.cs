using System;

namespace evveVan.Engine
{
    public abstract partial class NetJobBase
    {
        /// <summary>
        /// Runs the native job's destructor and frees it (the job of the last run).
        /// </summary>
        private unsafe void freeJob()
        {
            lock (this)
            {
                if (pJob != null)
                {
                    DJobBase* job = pJob;
                    pJob = null;
                    Module1.DeleteJob(job);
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
        /// Called when a run takes job (under the lock that makes it the job's), and again when the
        /// run has ended, before the errors are copied to Errors.
        /// </summary>
        private protected virtual unsafe void OnJobRun(DJobBase* job, bool ended)
        {
        }

        /// <summary>
        /// Runs a native job, which this job then owns; Errors get the job's messages and those of
        /// reportError. False when the job failed, or when a run of this job is already going (the
        /// new native job is then freed).
        /// </summary>
        protected unsafe bool ExecuteJob(DJobBase* job)
        {
            if (!SetExecuting(true))
            {
                Module1.DeleteJob(job);
                fixed (byte* s = System.Text.Encoding.UTF8.GetBytes("The job is already running\0"))
                    reportError((sbyte*)s);
                m_errors.Copy(pErrorInfo);
                return false;
            }
            try
            {
                freeJob();
                lock (this)
                {
                    pJob = job;
                    OnJobRun(job, false);
                }
                Module1.ClearErrorInfo(pErrorInfo);
                Module1.RunJob(job);
                dtsErrorInfo* info = Module1.GetErrorInfo(job);
                for (int i = 0; i < Module1.GetErrorInfoCount(info); i++)
                    Module1.dtsEI_handleMessage(pErrorInfo, Module1.dtsEI_getMessageCode(info, i), Module1.dtsEI_getMessage(info, i),
                        Module1.dtsEI_getMessageArg1(info, i), Module1.dtsEI_getMessageArg2(info, i));
                OnJobRun(job, true);
                m_errors.Copy(pErrorInfo);
                bDone = true;
                return Module1.JobBaseValue(job) == 0;
            }
            finally
            {
                SetExecuting(false);
            }
        }
    }
}
