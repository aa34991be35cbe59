/*
 * Provides the base for jobs that own native resources: a job, an options block and an error-info
 * buffer. The constructor allocates the error-info buffer through Module1, and reportError sends
 * messages into that buffer. DisposeUnmanagedItems releases each resource and sets its pointer to
 * null. DisposableObject makes sure this cleanup runs once, whether through Dispose or the
 * finalizer. SetExecuting uses a lock so that a job that is already executing cannot be marked as
 * executing a second time.
 */
using System;
using System.Runtime.InteropServices;

namespace evveVan.Engine
{
    /// <summary>
    /// Base class for evveVan jobs.
    /// </summary>
    public abstract partial class NetJobBase : DisposableObject
    {
        #region Members
        private JobErrorInfo m_errors;
        /// <summary>
        /// Only the pointer passed to the constructor is stored here; the characters it points to
        /// are not copied.
        /// </summary>
        private unsafe sbyte* name;
        private unsafe DJobBase* pJob;
        private unsafe DOptions* pOptions;
        private bool bExecuting;
        private bool bDone;
        private unsafe dtsErrorInfo* pErrorInfo;
        private IAsyncResult asrExecutingResult;
        private NetJobBase.ExecuteDelegate executingDelegate;
        #endregion

        /// <summary>
        /// Delegate used to run a job.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ExecuteDelegate();

        #region constructor/destructor
        /// <summary>
        /// Initialize a job with the given name.
        /// </summary>
        public unsafe NetJobBase(sbyte* aName)
        {
            bExecuting = false;
            name = aName;
            m_errors = new JobErrorInfo();
            pJob = null;
            pOptions = null;
            dtsErrorInfo* info = null;
            dtsErrorInfo* mem = (dtsErrorInfo*)Module1.@new(84u);
            // If the allocation returns null, info stays null. In that case reportError and
            // cleanup skip the error buffer.
            if (mem != null)
            {
                // If construction throws, the raw block is deleted before the exception is
                // rethrown, so a failed constructor does not keep the allocation.
                try
                {
                    info = Module1.dtsErrorInfo_construct(mem, 100, 8192);
                }
                catch
                {
                    Module1.delete(mem);
                    throw;
                }
            }
            pErrorInfo = info;
        }
        #endregion constructor/destructor

        #region destructor/cleanup
        protected override unsafe void DisposeUnmanagedItems()
        {
            freeJob();
            // Each pointer is set to null after it is released, so a repeated call finds nothing
            // to free.
            if (pOptions != null)
            {
                DOptions* options = pOptions;
                Module1.DestroyOptions(options);
                Module1.delete(options);
                pOptions = null;
            }
            if (pErrorInfo != null)
            {
                dtsErrorInfo* info = pErrorInfo;
                Module1.dtsErrorInfo_destruct(info);
                Module1.delete(info);
                pErrorInfo = null;
            }
        }

        /// <summary>
        /// main cleanup code
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both branches pass the flag through to the base class. The base releases unmanaged
            // items in either case and managed items only when disposing is true.
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            { //finalization
                base.Dispose(false);
            }
        }
        #endregion destructor/cleanup

        #region methods
        /// <summary>
        /// Run the job.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public abstract bool Execute();

        /// <summary>
        /// Returns false only when asked to set true while a run is already marked. Clearing the
        /// flag always succeeds. For example, if two threads each pass true, the first gets true
        /// and the second gets false until someone passes false.
        /// </summary>
        private bool SetExecuting(bool v)
        {
            bool ok = true;
            lock (this)
            {
                if (v && bExecuting)
                {
                    ok = false;
                }
                else
                {
                    bExecuting = v;
                }
            }
            return ok;
        }

        /// <summary>
        /// Add an error message to the job's error information.
        /// </summary>
        protected unsafe void reportError(sbyte* s)
        {
            dtsErrorInfo* info = pErrorInfo;
            if (info != null)
            {
                // Passes -1 as the code and null for both arguments. If the buffer was never
                // allocated, or has already been released, the message is dropped.
                Module1.dtsEI_handleMessage(info, -1, s, null, null);
            }
        }

        /// <summary>
        /// Check whether the job thread is done, without waiting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool IsThreadDoneImp()
        {
            // Delegates to IsThreadDoneWaitImp with a zero argument.
            return IsThreadDoneWaitImp(0);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Errors encountered by the job.
        /// </summary>
        public JobErrorInfo Errors
        {
            // Starts as the empty JobErrorInfo made in the constructor, but the setter can replace
            // it with any value, including null.
            get { return m_errors; }
            set { m_errors = value; }
        }
        #endregion
    }
}
