namespace evveVan.Engine
{
    public partial class SearchReportJob
    {
        /// <summary>
        /// Reports on the results r.
        /// </summary>
        public unsafe void SetResults(SearchResults r)
        {
            m_pObjParentResults = r;
            m_pResults = r.getImplementation();
            if (m_job == null)
            {
                m_job = (DSearchReportJob*)Module1.@new(864u);
                byte* b = (byte*)m_job;
                for (int i = 0; i < 864; i++)
                    b[i] = 0;
                *(int*)(b + 4) = 1126240820;
                *(int*)(b + 744) = (int)(b + 400);
                Module1.InitBitVector((DBitVector*)(b + 856), m_pResults != null ? m_pResults->iItemCount : 1);
            }
        }

        /// <summary>
        /// Releases the native job and the results it reports on.
        /// </summary>
        private unsafe void dib()
        {
            if (m_job != null)
            {
                Module1.FreeBitVector((DBitVector*)((byte*)m_job + 856));
                Module1.delete((void*)m_job);
                m_job = null;
            }
            m_pResults = null;
            m_pObjParentResults = null;
            ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otSearchReportJob);
        }
    }
}
