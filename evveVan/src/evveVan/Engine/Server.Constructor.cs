/*
 * The Server constructor makes sure the API is loaded, then stores the engine's major version,
 * minor version and build.
 */
namespace evveVan.Engine
{
    public partial class Server
    {
        /// <summary>
        /// Reads the engine's version.
        /// </summary>
        public unsafe Server()
        {
            // Runs before the first native call.
            ApiInitializer.Loaded();
            dtsVersionInfo info = default;
            Module1.dtssVersionEx(&info);
            m_majorVersion = info.majorVersion;
            m_minorVersion = info.minorVersion;
            m_build = info.build;
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otServer);
        }
    }
}
