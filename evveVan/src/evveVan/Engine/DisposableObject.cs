using System;

namespace evveVan.Engine
{
    /// <summary>
    /// Base class for objects that hold managed and unmanaged
    /// resources. Each kind of resource is released only once.
    /// </summary>
    public partial class DisposableObject : IDisposable
    {
        #region Members
        private bool m_bDisposedManaged;
        private bool m_bDisposedUnmanaged;
        #endregion
        #region constructor/destructor
        /// <summary>
        /// Both flags start false so each release hook can run exactly once over the object's
        /// lifetime.
        /// </summary>
        public DisposableObject()
        {
            m_bDisposedManaged = false;
            m_bDisposedUnmanaged = false;
        }

        /// <summary>
        /// The finalizer passes false so only unmanaged items are freed; managed objects may
        /// already be finalized at that point.
        /// </summary>
        ~DisposableObject()
        {
            Dispose(false);
        }
        #endregion constructor/destructor
        #region destructor/cleanup
        /// <summary>
        /// Override to release managed items.
        /// </summary>
        protected virtual void DisposeManagedItems()
        {
        }

        /// <summary>
        /// Override to release unmanaged items.
        /// </summary>
        protected virtual void DisposeUnmanagedItems()
        {
        }

        private void CallDisposeManagedItems()
        {
            if (!m_bDisposedManaged)
            {
                // The flag is set before the override runs, so an exception or re-entrant Dispose
                // inside the override cannot cause a second release.
                m_bDisposedManaged = true;
                DisposeManagedItems();
            }
        }

        private void CallDisposeUnmanagedItems()
        {
            if (!m_bDisposedUnmanaged)
            {
                // Set first for the same reason: a throw from DisposeUnmanagedItems still marks
                // the unmanaged side as released.
                m_bDisposedUnmanaged = true;
                DisposeUnmanagedItems();
            }
        }

        /// <summary>
        /// main cleanup code
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Managed items go first because they may still use the unmanaged resources
                // released next.
                CallDisposeManagedItems();
                CallDisposeUnmanagedItems();
            }
            else
            { //finalization
                // Finalization must not touch other managed objects, so only the unmanaged release
                // runs here.
                CallDisposeUnmanagedItems();
            }
        }

        /// <summary>
        /// Release managed and unmanaged items.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Everything is already released, so the finalizer would only repeat no-op work.
            GC.SuppressFinalize(this);
        }
        #endregion destructor/cleanup
    }
}
