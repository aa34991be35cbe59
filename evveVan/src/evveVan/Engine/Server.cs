/*
 * Exposes read-only version numbers. On explicit disposal it reports its deletion to
 * ApiObjectCounter.
 */
using System;
using evveVan.Engine;

namespace evveVan.Engine
{
    public partial class Server : IDisposable
    {
        #region Members
        private int m_majorVersion;
        private int m_minorVersion;
        private int m_build;
        #endregion
        #region destructor/cleanup
        /// <summary>
        /// main cleanup code
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit path notifies the counter; Dispose(false) does nothing.
            if (disposing)
            {
                ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otServer);
            }
        }

        /// <summary>
        /// Release the server object.
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize follows Dispose(true) so that a finalizer, if one exists, does not
            // run after cleanup has already happened.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion destructor/cleanup
        #region Properties
        public int MajorVersion { get { return m_majorVersion; } }
        public int MinorVersion { get { return m_minorVersion; } }
        public int Build { get { return m_build; } }
        #endregion
    }
}
