using System.Runtime.InteropServices;

namespace evveVan.Engine
{
    public partial class WordListBuilder
    {
        public unsafe WordListBuilder()
        {
            m_builder = Module1.WordListBuilderConstruct((dtsWordListBuilder*)Module1.@new(8u));
            m_nthWordNum = -1;
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otWordListBuilder);
        }

        /// <summary>
        /// Opens the index to list; false (and LastError) if it cannot be opened.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool OpenIndex(string indexPath)
        {
            sbyte* path = Module1.NativeString(indexPath);
            int result = Module1.WordListBuilderOpenIndex(m_builder, path);
            Module1.FreeMemory(path);
            m_fOpen = result == 0;
            lastError = (ErrorCodes)result;
            return m_fOpen;
        }

        /// <summary>
        /// Lists up to range words of the index, from cursorWord on (all words for "" and 0); the
        /// Count.
        /// </summary>
        public unsafe int ListWords(string cursorWord, int range)
        {
            beforeList();
            sbyte* word = Module1.NativeString(cursorWord);
            Module1.WordListBuilderListWords(m_builder, word, range);
            Module1.FreeMemory(word);
            afterList();
            return count;
        }

        /// <summary>
        /// Lists up to maxWords words of the index that match toMatch (* and ? wildcards); the Count.
        /// </summary>
        public unsafe int ListMatchingWords(string toMatch, int maxWords, SearchFlags searchFlags, int fuzziness)
        {
            beforeList();
            sbyte* match = Module1.NativeString(toMatch);
            Module1.WordListBuilderListMatchingWords(m_builder, match, maxWords, (int)searchFlags, fuzziness);
            Module1.FreeMemory(match);
            afterList();
            return count;
        }

        /// <summary>
        /// Lists up to maxWords values of a field that match toMatch ("" for all); the Count.
        /// </summary>
        public unsafe int ListFieldValues(string field, string toMatch, int maxWords)
        {
            beforeList();
            sbyte* name = Module1.NativeString(field);
            sbyte* match = Module1.NativeString(toMatch);
            Module1.WordListBuilderListFieldValues(m_builder, name, match, maxWords);
            Module1.FreeMemory(name);
            Module1.FreeMemory(match);
            afterList();
            return count;
        }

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
