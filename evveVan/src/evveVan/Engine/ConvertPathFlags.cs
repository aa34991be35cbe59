using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags used to control the behavior of the ConvertPath function.</p></summary>
    [Flags]
    public enum ConvertPathFlags : int
    {
        /// <summary>
        /// Returns the virtual path.
        /// </summary>
        None = 0,
        /// <summary>
        /// Converts a local path to a virtual path.
        /// </summary>
        dtsCpMakeVirtual = 1,
        /// <summary>
        /// Converts a virtual path to a local path.
        /// </summary>
        dtsCpMakeLocal = 2,
        /// <summary>
        /// Converts a local path to a UNC path.
        /// </summary>
        dtsCpMakeUNC = 8,
        /// <summary>
        /// Causes IIS virtual server mappings to be refreshed from the server.
        /// </summary>
        dtsCpRefreshMappings = 16,
        /// <summary>
        /// Writes to the registry the virtual server to file mappings read from the host.
        /// </summary>
        dtsCpStoreInRegistry = 32,
        /// <summary>
        /// Reads from the registry the virtual server to file system mappings.
        /// </summary>
        dtsCpReadFromRegistry = 64
    }
}
