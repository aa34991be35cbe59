/*
 * Wraps a native index cache: the constructor allocates an 8-byte struct, gives it an engine
 * handle sized by maxCount and flags it as owning that handle. updateOptions pushes the reopen and
 * close times to the engine; updateStatus pulls the open and in-use counts back. Both return early
 * when pCache is null.
 */
namespace evveVan.Engine
{
    public partial class IndexCache
    {
        /// <summary>
        /// A cache that keeps up to maxCount indexes open for the searches given it with
        /// SearchJob.SetIndexCache.
        /// </summary>
        public unsafe IndexCache(int maxCount)
        {
            dtsIndexCache* cache = (dtsIndexCache*)Module1.@new(8u);
            Module1.InitIndexCache(cache);
            // The handle returned by the engine allocation is narrowed to int.
            cache->Handle = (int)Module1.dtsIndexCache_Alloc(maxCount, 0);
            cache->Owns = 1;
            pCache = cache;
            m_maxCount = maxCount;
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otIndexCache);
        }

        private unsafe void updateOptions()
        {
            if (pCache == null)
                return;
            dtsIndexCacheOptions options;
            options.autoReopenTime = m_autoReopenTime;
            options.autoCloseTime = m_autoCloseTime;
            Module1.SetIndexCacheOptions(pCache, &options);
        }

        private unsafe void updateStatus()
        {
            if (pCache == null)
                return;
            // The status struct is zeroed before the engine fills it.
            dtsIndexCacheStatus status = default;
            Module1.GetIndexCacheStatus(pCache, &status);
            m_openIndexCount = status.openIndexCount;
            m_inUseCount = status.inUseCount;
        }
    }
}
