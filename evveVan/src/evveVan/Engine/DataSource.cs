using System;
using System.Runtime.InteropServices;
using evveVan.Engine;

namespace evveVan.Engine
{
    /// <summary>
    /// An abstract class controlling access to custom data sources so
    /// as to allow evveVan indexing jobs to index them. To create a
    /// custom data source, derive from this class and then hoist
    /// in the following operations:
    /// <para>GetNextDoc</para>
    /// <para>Rewind</para>
    /// <para>You must also set the DocName member if indexed documents
    /// are to be identified with a path or URL. Otherwise, you can
    /// create a unique name using any logical addressing scheme that
    /// your custom data source code can resolve. By making the DocName
    /// member unique, you can prevent a warning of "possible duplicate
    /// document".</para>
    /// </summary>
    /// <remarks>
    /// Before each document is indexed, evveVan mounts it as a
    /// System.IO.Stream, which is available to the data source
    /// via the DocStream property.
    /// In addition, the following properties of the data source object
    /// will be fetched from the data source object after evveVan
    /// calls GetNextDoc.
    /// 
    /// Required of every data source:
    /// string DocName // file name or unique logical name
    /// 
    /// Optional for every data source:
    /// bool DocIsFile // TRUE=document is a file; FALSE=a logical document, such as
    /// //                     a database BLOB, accessed any by logical scheme
    /// string DocDisplayName // name displayed in search results for document
    /// DateTime DocModifiedDate // standard date value defaults to 1/1/0001
    /// DateTime DocCreatedDate // standard date value defaults to 1/1/0001
    /// string DocText // text for this document; can be left blank if DocStream is valid
    /// string DocFields // name=value pairs for named metadata fields associated
    /// //                      with this data source content, separated by tabs;
    /// //                      fields must have been previously defined in the index
    /// //                      by calls to AddFieldDef
    /// string DocError // error description or blank if none
    /// int DocWordCount // 'word' count for doc if this is known in advance, otherwise 0
    /// bool WasDocError // returns error status
    /// int DocId // fetched after document is indexed; blank if index update also blank
    /// int DocTypeId // returns the tyep of this similar to the dtsSearchTypeId enum
    ///
    ///
    /// Optional fields for data sources:
    /// bool HaveDocBytes // true if DocBytes is valid and can be copied immediately
    /// byte[] DocBytes // copy for immediate read access if HaveDocBytes is set and
    /// //                         data source does not request a C# thread switch
    /// Stream DocStream // pseudo-stream mounted on stream seekable to document'd text
    /// </remarks>
    public abstract class DataSource
    {
        #region Members
        /// <summary>
        /// The engine reads these fields after each GetNextDoc; derived classes must fill them
        /// before returning true.
        /// </summary>
        private string docName;
        private bool docFile;
        private string docDisplayName;
        /// <summary>
        /// Stored boxed as ValueType; left unset (null) means the document has no date, which
        /// differs from a DateTime default.
        /// </summary>
        private System.ValueType docModifiedDate, docCreatedDate;
        private string docText;
        private string docFields;
        private int docId;
        /// <summary>
        /// 0 means unknown; a known count lets the engine skip a second read used to detect empty
        /// or duplicate files.
        /// </summary>
        private int docWordCount;
        private int docTypeId;
        /// <summary>
        /// When true, the document is skipped and the error kept; DocError holds the reason.
        /// </summary>
        private bool docError;
        private string errorExplanation;
        /// <summary>
        /// Must be seekable and hold the text to index, not the raw file, at the point GetNextDoc
        /// returns true.
        /// </summary>
        private System.IO.Stream docStream;
        /// <summary>
        /// When true, DocBytes can be copied at once instead of reading through DocStream.
        /// </summary>
        private bool docHaveDocBytes;
        private byte[] docBytes;
        #endregion

        #region constructor/destructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataSource()
        {
        }
        #endregion constructor/destructor

        #region callbacks
        /// <summary>
        /// Return true when a document is ready; false ends the sequence. Marshaled as a one-byte
        /// bool for the native caller.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public abstract bool GetNextDoc();
        /// <summary>
        /// Resets the source so the next GetNextDoc starts again from the first document.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public abstract bool Rewind();
        #endregion callbacks

        #region Properties

        /// <summary>
        /// Document name. A file is also acceptable here.
        /// If left blank, evveVan will call GetNextDoc
        /// repeatedly until a name is found or
        /// GetNextDoc returns FALSE;
        /// </summary>
        public string DocName
        {
            // A blank name makes the engine call GetNextDoc again, so give every document a unique
            // name.
            get { return docName; }
            set { docName = value; }
        }
        /// <summary>
        /// Set this to TRUE if the document is a file.
        /// </summary>
        public bool DocIsFile
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return docFile; }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { docFile = value; }
        }
        /// <summary>
        /// Document display name.
        /// </summary>
        public string DocDisplayName
        {
            get { return docDisplayName; }
            set { docDisplayName = value; }
        }
        /// <summary>
        /// Document modified date. If not set, document will have no modified date.
        /// </summary>
        public System.ValueType DocModifiedDate
        {
            get { return docModifiedDate; }
            set { docModifiedDate = value; }
        }
        /// <summary>
        /// Created date. If not set, document will have no created date.
        /// </summary>
        public System.ValueType DocCreatedDate
        {
            get { return docCreatedDate; }
            set { docCreatedDate = value; }
        }
        /// <summary>
        /// Document text. If blank, DocStream will be
        /// read to get the text. Text can be omitted if indexed
        /// as a file, or if using one of the filters that
        /// return extracted text rather than plain ANSI,
        /// such as .HTM (ZIP has one not using DocStream).
        /// </summary>
        public string DocText
        {
            get { return docText; }
            set { docText = value; }
        }
        /// <summary>
        /// Tab-delimited list of name=value pairs for metadata/fields
        /// associated with this document. Indexed fields are defined
        /// with AddFieldDef, and each one must be previously defined in
        /// the index before attempting to index a document with
        /// fields. 
        /// </summary>
        public string DocFields
        {
            get { return docFields; }
            set { docFields = value; }
        }
        /// <summary>
        /// The unique ID of this document as it was indexed.
        /// Fetched after document is indexed; blank if index
        /// update is also blank.
        /// </summary>
        public int DocId
        {
            // Written back by the engine after indexing; any value set before indexing is not used
            // as input.
            get { return docId; }
            set { docId = value; }
        }
        /// <summary>
        /// If the word count for this document is known, set
        /// this value. Otherwise, it will be determined when
        /// the document is indexed. If the count is set to
        /// the known value, the file will not be read twice
        /// to check for empty or duplicate files.
        /// </summary>
        public int DocWordCount
        {
            get { return docWordCount; }
            set { docWordCount = value; }
        }
        /// <summary>
        /// One of the dtsSearch data type IDs.
        /// </summary>
        public int DocTypeId
        {
            // Values follow the engine's TypeId numbering.
            get { return docTypeId; }
            set { docTypeId = value; }
        }
        /// <summary>
        /// This can be set to report a read error. Error condition will be
        /// retained and indexing of the document will be skipped.
        /// </summary>
        public bool WasDocError
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return docError; }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { docError = value; }
        }
        /// <summary>
        /// Error detail if WasDocError is true.
        /// </summary>
        public string DocError
        {
            get { return errorExplanation; }
            set { errorExplanation = value; }
        }
        /// <summary>
        /// Stream mounted for indexing. This holds the document's content at the
        /// point where GetNextDoc returns TRUE. Please note: This must be a
        /// seekable stream containing the text, not the file being indexed.
        /// </summary>
        public System.IO.Stream DocStream
        {
            get { return docStream; }
            set { docStream = value; }
        }
        /// <summary>
        /// Flag indicating whether DocBytes has a value that can be copied
        /// and avoid another thread switch. If this is true and
        /// UsesThreadSwitch is true, DocBytes can be copied in the callback.
        /// </summary>
        public bool HaveDocBytes
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return docHaveDocBytes; }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { docHaveDocBytes = value; }
        }
        /// <summary>
        /// Contains the document text if HaveDocBytes is set.
        /// </summary>
        public Byte[] DocBytes
        {
            get { return docBytes; }
            set { docBytes = value; }
        }
        #endregion Properties
    }
}
