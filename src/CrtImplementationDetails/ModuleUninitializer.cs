using DrvBaseLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace CrtImplementationDetails {
    /// <summary>
    /// Represents a class that contains a collection of methods used to close resources before a module is unloaded.
    /// </summary>
    /// <remarks>Methods should only be added to the stack by using the AddHandler(EventHandler) method.</remarks>
    internal class ModuleUninitializer : Stack {

        /// <summary>
        /// Used as a lock around the singleton.
        /// </summary>
        private static object @lock = new object();

        /// <summary>
        /// The _ModuleUninitializer instance.
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        /// <summary>
        /// Adds an event handler to the top of the stack.
        /// </summary>
        /// <param name="handler">A method that takes no parameters to execute when the module is unloaded. Typically this is a method used to dispose of a singleton.</param>
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler) {
            // Monitor.Enter sets this only once the lock is held, so the finally never exits a
            // lock that was not taken.
            bool lockTaken = false;
            // Marks the try as a constrained execution region, so its finally is prepared in
            // advance and still runs under thread abort or out-of-memory.
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the handler ahead of time so running it during unload needs no JIT
                // compilation.
                RuntimeHelpers.PrepareDelegate(handler);
                // Stack order means handlers run newest first at unload.
                this.Push(handler);
            } finally {
                if (lockTaken)
                    Monitor.Exit(@lock);
            }
        }

        /// <summary>
        /// Initializes the <see cref="ModuleUninitializer"/> class.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer() { }

        /// <summary>
        /// Prevents a default instance of the <see cref="ModuleUninitializer"/> class from being created.
        /// </summary>
        [SecuritySafeCritical]
        private ModuleUninitializer() : base() {
            // One handler serves both events. DomainUnload never fires in the default domain, so
            // ProcessExit covers that case.
            EventHandler methodHandler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += methodHandler;
            AppDomain.CurrentDomain.ProcessExit += methodHandler;
        }

        /// <summary>
        /// Called when the <see cref="AppDomain.DomainUnload"/> or <see cref="AppDomain.ProcessExit"/> events fire.
        /// </summary>
        /// <param name="source">The event source.</param>
        /// <param name="arguments">The <see cref="EventArgs"/> instance containing the event data.</param>
        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments) {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                // Handlers are not popped, so a second event runs them all again. An exception in
                // one skips the rest, and the lock is still released.
                foreach (EventHandler x in this)
                    x(source, arguments);
            } finally {
                if (lockTaken)
                    Monitor.Exit(ModuleUninitializer.@lock);
            }
        }
    }
}
