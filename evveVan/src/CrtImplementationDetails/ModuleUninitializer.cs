using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Collections;
using System.Threading;

namespace CrtImplementationDetails
{
    /// <summary>
    /// unloads multithreaded native app domains
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        /// <summary>
        /// A single static lock guards both registration and the unload pass, across all instances.
        /// </summary>
        private static object @lock;

        /// <summary>
        /// singleton instance which is assigned to every multithreaded native app domain created by CRT
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer;

        /// <summary>
        /// The static constructor creates the singleton, and through it subscribes to DomainUnload
        /// and ProcessExit once per app domain.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        /// <summary>
        /// adds a new registered handler to this stack for DomainUnload and ProcessExit
        /// thread safe: exclusive locking of this instance
        /// used for all AppDomain created by CRT in a multithreaded native application
        /// </summary>
        /// <param name="handler">handler which is driven on DomainUnload or ProcessExit</param>
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // Monitor.Enter sets flag only once the lock is actually taken. The finally then
            // releases only a lock that is held.
            bool flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref flag);
                // Prepares the handler ahead of time so it can run inside a constrained region
                // during unload.
                RuntimeHelpers.PrepareDelegate((handler));
                // Stack storage means handlers run last-registered first.
                Push(handler);
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        /// <summary>
        /// the default constructor registers SingletonDomainUnload to DomainUnload and ProcessExit
        /// </summary>
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // The same delegate serves both DomainUnload and ProcessExit.
            EventHandler singletonDomainUnloadDelegate = SingletonDomainUnload;
            AppDomain.CurrentDomain.DomainUnload += singletonDomainUnloadDelegate;
            AppDomain.CurrentDomain.ProcessExit += singletonDomainUnloadDelegate;
        }

        /// <summary>
        /// drives the stack and calls handler for each entry
        /// </summary>
        [
            PrePrepareMethod,
            SecurityCritical
        ]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref flag);
                // Runs under the lock. Monitor is re-entrant, so a handler could call AddHandler
                // on the same thread, but changing the stack during this enumeration throws
                // InvalidOperationException.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
    }
}
