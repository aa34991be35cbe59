namespace evveVan.Engine
{
    public partial class WordListBuilder
    {
        /// <summary>
        /// Loads word i of the list (word, counts and field) unless it is the one already loaded;
        /// past the end they are blank.
        /// </summary>
        private unsafe void gotoWord(int i)
        {
            if (i == m_nthWordNum)
                return;
            m_nthWord = "";
            m_nthWordField = "";
            m_nthWordCount = 0;
            m_nthWordDocCount = 0;
            if (i >= 0 && i < count && m_builder != null)
            {
                const int size = 1024;
                sbyte* buf = (sbyte*)Module1.AllocateMemory(size);
                int wordCount, docCount;
                buf[0] = 0;
                Module1.WordListBuilderGetWord(m_builder, i, buf, size, &wordCount, &docCount);
                m_nthWord = Module1.ToNetString(buf);
                m_nthWordCount = wordCount;
                m_nthWordDocCount = docCount;
                buf[0] = 0;
                Module1.WordListBuilderGetField(m_builder, i, buf, size);
                m_nthWordField = Module1.ToNetString(buf);
                Module1.FreeMemory(buf);
            }
            m_nthWordNum = i;
        }

        /// <summary>
        /// Reads the count and error of the last listing; the loaded word is no longer current.
        /// </summary>
        private unsafe void afterList()
        {
            count = Module1.WordListBuilderGetCount(m_builder);
            lastError = (ErrorCodes)Module1.WordListBuilderGetLastError(m_builder);
            m_nthWordNum = -1;
        }
    }
}
