using System;
using System.Runtime.InteropServices;

namespace evveVan.Engine
{
    /// <summary>
    /// Converts a document to another output format,
    /// optionally marking hits from a search.
    /// </summary>
    public partial class FileConverter : DisposableObject
    {
        #region Members
        // Options
        private bool m_bOutputToString;
        /// <summary>
        /// All option fields below are plain storage; they take effect only when the job runs.
        /// </summary>
        private ConvertFlags m_Flags;
        private int m_InputDocId;
        private int m_InputTypeId;
        private OutputFormats m_OutputFormat;
        /// <summary>
        /// 0 is the initial value; it matters only when OutputToString is true.
        /// </summary>
        private int m_OutputStringMaxSize = 0;
        /// <summary>
        /// 0 means no timeout.
        /// </summary>
        private int m_TimeoutSeconds = 0;
        private string m_AlphabetLocation;
        private string m_AfterHit;
        private string m_BaseHRef;
        private string m_BeforeHit;
        private string m_DocTypeTag;
        private string m_Footer;
        private string m_Header;
        private string m_HtmlHead;
        private string m_IndexRetrievedFrom;
        /// <summary>
        /// Tab-separated name and value pairs; a trailing tab is required before another field can
        /// be added.
        /// </summary>
        private string m_InputFields = null;
        private string m_InputFile;
        private string m_InputText;
        // Results
        private byte[] m_InputBytes;
        private System.IO.Stream m_InputStream;
        /// <summary>
        /// Filled from the search results by SetInputItem; callers may replace it afterward to
        /// highlight other positions.
        /// </summary>
        private int[] m_Hits = null;
        private string[] m_HitsByWord = null;
        private string m_OutputFile;
        private string m_OutputString;
        /// <summary>
        /// Null until a job sets it; callers must check for null before reading errors.
        /// </summary>
        private JobErrorInfo m_Errors = null;
        private TypeId m_DetectedTypeId;

        private ExtractionOptions m_ExtractionOptions;

        /// <summary>
        /// Native conversion job, created lazily by makeJob and freed only in
        /// DisposeUnmanagedItems.
        /// </summary>
        unsafe private DFileConvertJob* m_convertJob;
        #endregion

        #region destructor/cleanup
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // References are dropped only on explicit disposal; the finalizer path leaves
                    // them for the GC.
                    m_Errors = null;
                    m_Hits = null;
                    ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otFileConverter);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            { //finalization
                base.Dispose(false);
            }
        }
        #endregion destructor/cleanup
        /// <summary>
        /// Specify a SearchResults item for the source document for conversion.
        /// </summary>
        /// <param name="results">SearchResults object.</param>
        /// <param name="whichItem">Which item out of the
        /// search results to use (0..Count-1).</param>
        unsafe public void SetInputItem(SearchResults results, int whichItem)
        {
            // A null or empty results object is silently ignored, leaving all input fields
            // unchanged.
            if (results == null)
            {
                return;
            }
            DSearchResults* pSR = results.getImplementation();
            if (pSR == null)
            {
                return;
            }
            // The native job must exist before the input item can be set on it.
            makeJob();
            Module1.dtsFileConvertJob_setInputItem(m_convertJob, pSR, whichItem);
            // A copy of the native job struct, so the reads below see the state right after
            // setInputItem.
            DFileConvertJob cj = *m_convertJob;
            m_InputFile = cj.m_sInputFile.GetString();
            m_AlphabetLocation = cj.m_sAlphabetLocation.GetString();
            m_IndexRetrievedFrom = cj.m_sIndexRetrievedFrom.GetString();
            m_InputDocId = cj.m_iInputDocID;
            m_InputTypeId = cj.m_iInputTypeId;
            // Moves the results to this item so DocHits below returns hits for the same document;
            // this changes the caller's current document.
            results.GetNthDoc(whichItem);
            m_Hits = results.DocHits;
        }

        /// <summary>
        /// Output to a string?
        /// </summary>
        public bool OutputToString
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_bOutputToString; }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_bOutputToString = value; } }
        /// <summary>
        /// Bitwise combination of ConvertFlags enum values that
        /// control file conversion.
        /// </summary>

        public ConvertFlags Flags { get { return m_Flags; } set { m_Flags = value; } }
        /// <summary>
        /// The document's unique ID within the index,
        /// or -1 if there is no document ID to use.
        /// </summary>

        public int InputDocId { get { return m_InputDocId; } set { m_InputDocId = value; } }
        /// <summary>
        /// The data type ID for the input file
        /// (see evveVan.Engine.TypeId enum).
        /// <para>Currently any TypeId that ends in "TR" is supported.</para>
        /// <para>When doing email extraction (DirectiveEmailTr),
        /// if all text is extracted from email and attachments,
        /// this property will be set to DirectivesTr.</para>
        /// </summary>

        public int InputTypeId { get { return m_InputTypeId; } set { m_InputTypeId = value; } }
        /// <summary>
        /// Output file format (see evveVan.Engine.OutputFormats enum).
        /// </summary>

        public OutputFormats OutputFormat { get { return m_OutputFormat; } set { m_OutputFormat = value; } }
        /// <summary>
        /// Maximum size in bytes of output string.
        /// This will only be used if OutputToString
        /// property is true.
        /// </summary>
        public int OutputStringMaxSize
        {
            // Size limit in bytes; only used when OutputToString is true.
            get { return m_OutputStringMaxSize; }
            set { m_OutputStringMaxSize = value; } }
        /// <summary>
        /// Seconds until the job aborts
        /// (0 indicates no timeout)
        /// </summary>

        public int TimeoutSeconds { get { return m_TimeoutSeconds; } set { m_TimeoutSeconds = value; } }
        /// <summary>
        /// File containing a tokenizing locale. If none is specified
        /// an ANSI default will be used.
        /// </summary>

        public string AlphabetLocation { get { return m_AlphabetLocation; } set { m_AlphabetLocation = value; } }
        /// <summary>
        /// Marker to put after a hit when highlighting hits, if dtsoAddHitMarkers is specified.
        /// </summary>

        public string AfterHit { get { return m_AfterHit; } set { m_AfterHit = value; } }
        /// <summary>
        /// Base HREF to use when converting HTML input to HTML output. If blank,
        /// the input file name will be used.
        /// </summary>

        public string BaseHRef { get { return m_BaseHRef; } set { m_BaseHRef = value; } }
        /// <summary>
        /// Marker to put before a hit when highlighting hits, if dtsoAddHitMarkers is specified.
        /// </summary>
        public string BeforeHit { get { return m_BeforeHit; } set { m_BeforeHit = value; } }
        /// <summary>
        /// Document type tag to use when converting HTML input to HTML output. If
        /// blank, default is &lt;!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 TRANSITIONAL//EN".
        /// </summary>
        public string DocTypeTag { get { return m_DocTypeTag; } set { m_DocTypeTag = value; } }
        /// <summary>
        /// The text specified will be placed at the bottom of every HTML page created. If dtsoMarkHits is
        /// specified, this text will be placed at the bottom of every page in addition to the links displayed.
        /// </summary>
        public string Footer { get { return m_Footer; } set { m_Footer = value; } }
        /// <summary>
        /// The text specified will be placed at the top of every HTML page created.
        /// </summary>
        public string Header { get { return m_Header; } set { m_Header = value; } }
        /// <summary>
        /// Html head to use when converting HTML input to HTML output. If blank,
        /// &lt;link rel="stylesheet" href="evvevanstyles.css" type="text/css"&gt; will be
        /// used.
        /// The user is responsible for insuring that every page references the
        /// style sheet in a manner appropriate to the HTML directory structure and
        /// deployment.
        /// </summary>
        public string HtmlHead { get { return m_HtmlHead; } set { m_HtmlHead = value; } }
        /// <summary>
        /// URL (if any) Indexed From
        /// </summary>
        public string IndexRetrievedFrom { get { return m_IndexRetrievedFrom; } set { m_IndexRetrievedFrom = value; } }
        /// <summary>
        /// Tab-separated field and value pairs.
        /// To add a new field, terminate with a tab.
        /// </summary>
        public string InputFields { get { return m_InputFields; } set { m_InputFields = value; } }
        /// <summary>
        /// Source file to be converted.
        /// If the dtsoMapInputFileToMemory flag is set,
        /// then the input file will be mapped into memory
        /// and InputBytes will be set.
        /// </summary>
        public string InputFile { get { return m_InputFile; } set { m_InputFile = value; } }
        /// <summary>
        /// If not null, input will be taken from this
        /// string instead of from the input file or data.
        /// </summary>
        public string InputText { get { return m_InputText; } set { m_InputText = value; } }
        /// <summary>
        /// Input may be specified as an array of bytes in memory.
        /// </summary>
        public Byte[] InputBytes { get { return m_InputBytes; } set { m_InputBytes = value; } }
        /// <summary>
        /// Input may also be specified as a stream.
        /// This will be used if InputBytes is empty.
        /// </summary>
        public System.IO.Stream InputStream { get { return m_InputStream; } set { m_InputStream = value; } }
        /// <summary>
        /// An array containing positions of Hits.
        /// This array in this object is set when
        /// SetInputItem is called,
        /// but it may be changed afterward.
        /// </summary>
        public int[] Hits { get { return m_Hits; } set { m_Hits = value; } }
        /// <summary>
        /// Used via SetInputItem when highlighting
        /// hits with dtsoAddHitMarkers.
        /// </summary>
        public string[] HitsByWord { get { return m_HitsByWord; } set { m_HitsByWord = value; } }
        /// <summary>
        /// If OutputToString flag is set, this file will not be written.
        /// </summary>
        public string OutputFile { get { return m_OutputFile; } set { m_OutputFile = value; } }
        /// <summary>
        /// If this property is not null, conversion output will be written
        /// to this string after job execution completes.
        /// To use this, set OutputToString property to TRUE.
        /// </summary>
        public string OutputString { get { return m_OutputString; } set { m_OutputString = value; } }
        /// <summary>
        /// Copy of job error information. On successful execution, this
        /// will be empty.
        /// </summary>
        public JobErrorInfo Errors { get { return m_Errors; } set { m_Errors = value; } }
        /// <summary>
        /// Data type detected for input, if
        /// the dtsoAutoRecognize flag was used.
        /// The return value will be a TypeId value from
        /// the evveVan.Engine.TypeId enum.
        /// </summary>
        public TypeId DetectedTypeId { get { return m_DetectedTypeId; } set { m_DetectedTypeId = value; } }
        /// <summary>
        /// Get or set ExtractionOptions
        /// </summary>
        public ExtractionOptions ExtractionOptions { get { return m_ExtractionOptions; } set { m_ExtractionOptions = value; } }

        /// <summary>
        /// Idempotent: the native job is created once and then reused for every later call.
        /// </summary>
        unsafe void makeJob()
        {
            if (m_convertJob != null)
                return;
            // The result is not checked for null, so a failed allocation leaves m_convertJob null
            // and later native calls get a null job.
            m_convertJob = Module1.dtsFileConvertJob_new();
        }
        protected override void DisposeUnmanagedItems()
        {
            // Runs once, and also during finalization, so the native job is freed even if Dispose
            // is never called.
            freeJob();
        }
    }
}
