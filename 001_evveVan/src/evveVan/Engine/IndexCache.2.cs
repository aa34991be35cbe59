namespace evveVan.Engine
{
    public partial class IndexCache
    {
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
            dtsIndexCacheStatus status = default;
            Module1.GetIndexCacheStatus(pCache, &status);
            m_openIndexCount = status.openIndexCount;
            m_inUseCount = status.inUseCount;
        }
    }
}
