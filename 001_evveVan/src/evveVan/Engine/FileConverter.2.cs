namespace evveVan.Engine
{
    public partial class FileConverter
    {
        /// <summary>
        /// Frees the native conversion job and what it owns.
        /// </summary>
        private unsafe void freeJob()
        {
            if (m_convertJob == null)
                return;
            byte* job = (byte*)m_convertJob;
            Module1.azc((DString*)(job + 1080));
            Module1.azc((DString*)(job + 1104));
            Module1.azc((DString*)(job + 1128));
            Module1.aux((ae*)(job + 1152));
            Module1.DestroyIntArray((k*)(job + 3112));
            Module1.delete(job);
            m_convertJob = null;
        }
    }
}
