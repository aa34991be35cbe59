using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;


namespace evveVan.Engine
{
    /// <summary>
    /// <p>Formats search results in a variety of output formats, including HTML, XML, RTF, text with $$Hit$$ markers, and 
    /// others. The SearchReportJob class allows you to generate and view reports for the results of a search. The report 
    /// output includes the file contents with search hits highlighted.</p>
    /// </summary>
    /// <remarks>
    /// <p>To generate reports you need first to create a SearchJob object to retrieve the search results you want to have 
    /// in the report. The SearchReportJob class works with the Results property of the SearchJob object, which stores 
    /// information about a search operation. The Results property is a SearchResults object. To format the search results, 
    /// you pass the SearchResults object to the SearchReportJob object's Results property.</p>
    /// <p>If you want to include some files that were not retrieved as results, you just add these files to a
    /// SearchResults object, instead of doing a new search to find them.</p>
    /// <p>Naming Style: Search report job classes are named xx<b>SRJob</b>.</p>
    /// <p>All methods and properties are declared with "public" access so they can be freely called by any program. 
    /// However, we recommend that you use only the documented properties and methods, since these define the 
    /// complete programming interface. Any inner workings of these classes that may be visible to you are subject to 
    /// change without notice in future versions of this product.</p>
    /// </remarks>
    public partial class SearchReportJob : DisposableObject
    {
        private string outputFile;

        /// <summary>
        /// <p>If the contents of this field are non-blank, search results are written to the named file.</p>
        /// <p>The default value for this property is OutputFile="" </p>
        /// </summary>
        /// <remarks>If the OutputToString field is true, the results are stored in the OutputString 
        /// field.</remarks>
        public string OutputFile
        {
            get { return outputFile; }
            set { outputFile = value; }
        }

        private string beforeHit;

        /// <summary>
        /// <p>Specifies the text to be added before the word where the search term was found. Supports any HTML code.</p>
        /// <p>The default value for this property is BeforeHit = "" </p>
        /// </summary>
        /// <remarks>In rich-text, HTML and XML formats, this string can contain any standard codes, such as 
        /// &lt;font size="6" color="green"&gt;. When HTML or XML output is used, all open tags in the BeforeHit field are 
        /// automatically closed before each AfterHit field. You can store a reference to HTML- and XML-encoded program 
        /// variable in the BeforeHit field.</remarks>
        public string BeforeHit
        {
            get { return beforeHit; }
            set { beforeHit = value; }
        }

        private string afterHit;

        /// <summary>
        /// <p>Specifies the text to be added after the word where the search term was found. Supports any HTML code.</p>
        /// <p>The default value for this property is AfterHit = "" </p>
        /// </summary>
        public string AfterHit
        {
            get { return afterHit; }
            set { afterHit = value; }
        }

        private string header;

        /// <summary>
        /// <p>Specifies the text to be added to the header or top of the output file. By default, 
        /// only HTML-formatted reports have a header and footer.</p>
        /// <p>The default value for this property is Header="<i>standard html 
        /// header</i>"</p>
        /// </summary>
        public string Header
        {
            get { return header; }
            set { header = value; }
        }

        private string footer;

        /// <summary>
        /// <p>Specifies the text to be added to the end of the output file.</p>
        /// <p>The default value for this property is Footer="<i>Standard HTML 
        /// footer</i>" </p>
        /// </summary>
        public string Footer
        {
            get { return footer; }
            set { footer = value; }
        }

        private string fileHeader;

        /// <summary>
        /// <p>Specifies the text to be added to the header of each file output into the report.</p>
        /// <p>The default value for this property is FileHeader =</p>
        /// </summary>
        /// <remarks><i>the text &lt;hr size="1" noshade color="000"&gt;&lt;p&gt; </i></remarks>
        public string FileHeader
        {
            get { return fileHeader; }
            set { fileHeader = value; }
        }

        private string fileFooter;

        /// <summary>
        /// <p>Specifies the text to be added to the footer, or end, of each file output into the report.</p>
        /// <p>The default value for this property is FileFooter = "" </p>
        /// </summary>
        public string FileFooter
        {
            get { return fileFooter; }
            set { fileFooter = value; }
        }

        private string contextHeader;

        /// <summary>
        /// <p>Specifies the text to be added to the header of each section of context within a file output into the report.</p>
        /// <p>The default value for this property is ContextHeader = "" </p>
        /// </summary>
        public string ContextHeader
        {
            get { return contextHeader; }
            set { contextHeader = value; }
        }

        private string contextFooter;

        /// <summary>
        /// <p>Specifies the text to be added to the end of each context within a file output into the report.</p>
        /// <p>The default value for this property is ContextFooter = "" </p>
        /// </summary>
        public string ContextFooter
        {
            get { return contextFooter; }
            set { contextFooter = value; }
        }

        private string contextSeparator;

        /// <summary>
        /// <p>Specifies the test to be added to each report between files and contexts.</p>
        /// <p>The default value for this property is ContextSeparator = "---- " </p>
        /// </summary>
        public string ContextSeparator
        {
            get { return contextSeparator; }
            set { contextSeparator = value; }
        }

        private int maxWordsToRead;

        /// <summary>
        /// Specifies the maximum number of words to read from any file when looking for search hits.
        /// </summary>
        public int MaxWordsToRead
        {
            get { return maxWordsToRead; }
            set { maxWordsToRead = value; }
        }


        private int maxContextBlocks;

        /// <summary>
        /// Specifies the maximum number of separate context blocks to output for each file being reported.
        /// </summary>
        public int MaxContextBlocks
        {
            get { return maxContextBlocks; }
            set { maxContextBlocks = value; }
        }

        private int wordsOfContext;

        /// <summary>
        /// Specifies the amount of context, in words, to include on either side of a hit when reporting 
        /// hits by word.
        /// </summary>
        public int WordsOfContext
        {
            get { return wordsOfContext; }
            set { wordsOfContext = value; }
        }

        private int wordsOfContextExact;

        /// <summary>
        /// Specifies the amount of context, in words, to include on either side of a hit when reporting 
        /// hits by exact word.
        /// </summary>
        public int WordsOfContextExact
        {
            get { return wordsOfContextExact; }
            set { wordsOfContextExact = value; }
        }

        private int paragraphsOfContext;

        /// <summary>
        /// Specifies the amount of context, in paragraphs, to include on either side of a hit when reporting 
        /// hits by paragraph.
        /// </summary>
        public int ParagraphsOfContext
        {
            get { return paragraphsOfContext; }
            set { paragraphsOfContext = value; }
        }

        private OutputFormats outputFormat;

        /// <summary>
        /// Specifies the format to be used for reporting results.
        /// </summary>
        public OutputFormats OutputFormat
        {
            get { return outputFormat; }
            set { outputFormat = value; }
        }


        /// <summary>
        /// Zero means no limit. The cap applies only to OutputString, never to OutputFile.
        /// </summary>
        private int outputStringMaxSize;

        /// <summary>
        /// The maximum size of a string to accumulate in OutputString. The limit does not apply to output to OutputFile. A value of
        /// zero means no limit.
        /// </summary>
        public int OutputStringMaxSize
        {
            get { return outputStringMaxSize; }
            set { outputStringMaxSize = value; }
        }

        private int timeoutSeconds;

        /// <summary>
        /// The number of seconds to allow for completing the report. Zero means no limit.
        /// </summary>
        public int TimeoutSeconds
        {
            get { return timeoutSeconds; }
            set { timeoutSeconds = value; }
        }

        /// <summary>
        /// Collection of flags that control various aspects of the behavior of search reporting.
        /// </summary>
        public ReportFlags Flags;


        private bool outputToString;

        /// <summary>
        /// Determines whether to output to OutputFile or to OutputString. If TRUE, results will be stored in OutputString
        /// </summary>
        public bool OutputToString
        {
            // Marshals the bool as one byte for native callers.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return outputToString; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { outputToString = value; }
        }

        private string outputString;

        /// <summary>
        /// When OutputToString is true, results output to a string are stored here
        /// </summary>
        public string OutputString
        {
            get { return outputString; }
            set { outputString = value; }
        }

        private JobErrorInfo errors;

        /// <summary>
        /// Used with global search reporting to get information about file access or file reading errors.
        /// </summary>
        public JobErrorInfo Errors
        {
            get { return errors; }
            set { errors = value; }
        }

        /// <summary>
        /// <p>Prepares all hits in all files for report, suitable for highlighting them in a subsequent report. If for 
        /// example you did an exact phrase search for "John Kennedy" and had this method select all hits, then your report 
        /// would show each occurrence of John Kennedy, but not occurrences of other people named John or other famous
        /// Kennedys. This enables creating search and replace patterns around hits.</p>
        /// </summary>
        public unsafe void SelectAll()
        {
            // The field is copied to a local and checked for null. With no native report job, each
            // selection method does nothing.
            DSearchReportJob* job = m_job;
            if (job != null)
            {
                Module1.SelectAllItems(job);
            }
        }

        /// <summary>
        /// Clears all selected flags for all hits.
        /// </summary>
        public unsafe void ClearSelections()
        {
            DSearchReportJob* job = m_job;
            if (job != null)
            {
                Module1.ClearSelectedItems(job);
            }
        }

        /// <summary>
        /// Allows selecting a range of hits to be output, not all hits.
        /// </summary>
        /// <param name="iFirstItem">The first hit to select.</param>
        /// <param name="iLastItem">The last hit to select.</param>
        public unsafe void SelectItems(int iFirstItem, int iLastItem)
        {
            // The range is passed through unchanged. Bounds are not checked here.
            DSearchReportJob* job = m_job;
            if (job != null)
            {
                Module1.SelectItems(job, iFirstItem, iLastItem);
            }
        }


        /// <summary>
        /// dib runs first for an explicit Dispose. The finally makes sure the base class still
        /// disposes if dib throws. On the finalizer path only the base runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    freeJob();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Native report job and results pointers. m_pObjParentResults keeps the managed
        /// SearchResults reachable while m_pResults is in use.
        /// </summary>
        protected unsafe DSearchReportJob* m_job;
        protected unsafe DSearchResults* m_pResults;
        protected SearchResults m_pObjParentResults;
    }
}
