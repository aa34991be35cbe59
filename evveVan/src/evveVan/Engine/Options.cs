using System;
using System.Runtime.InteropServices; 

namespace evveVan.Engine
{
    /// <summary>
    /// Engine options
    /// </summary>
    public partial class Options : System.IDisposable
    {
        /// <summary>
        /// Counts the release of this object.
        /// </summary>
        private void NetFinalize()
        {
            // Pairs with the count taken when the object was created, so the live-object totals
            // stay balanced.
            ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otOptions);
        }

        /// <summary>
        /// Controls stripping of HTML/XML markups from incoming documents, and expansion of local and remote URL links,
        /// before the documents are indexed.
        /// </summary>
        public TextFlags TextFlags
        {
            // Options only stores values; nothing in this class checks ranges, such as the
            // MaxWordLength limits described above.
            get
            {
                return m_textFlags;
            }
            set
            {
                m_textFlags = value;
            }
        }

        /// <summary>
        /// Minimum text size to use in a <see cref="UnicodeSubFilter">UnicodeSubFilter.</see>
        /// </summary>
        public int UnicodeFilterMinTextSize
        {
            get
            {
                return m_unicodeFilterMinTextSize;
            }
            set
            {
                m_unicodeFilterMinTextSize = value;
            }
        }

        /// <summary>
        /// Text word overlap amount to use in selecting a working <see cref="UnicodeSubFilter">UnicodeSubFilter.</see>
        /// </summary>
        public int UnicodeFilterWordOverlapAmount
        {
            get
            {
                return m_unicodeFilterWordOverlapAmount;
            }
            set
            {
                m_unicodeFilterWordOverlapAmount = value;
            }
        }

        /// <summary>
        /// In selecting a working <see cref="UnicodeSubFilter">UnicodeSubFilter,</see> only consider attributes specified in this flag word.
        /// </summary>
        public UnicodeFilterFlags UnicodeFilterFlags
        {
            get
            {
                return m_unicodeFilterFlags;
            }
            set
            {
                m_unicodeFilterFlags = value;
            }
        }

        /// <summary>
        /// Block size to use for determining working <see cref="UnicodeSubFilter">UnicodeSubFilter.</see>
        /// </summary>
        public int UnicodeFilterBlockSize
        {
            get
            {
                return m_unicodeFilterBlockSize;
            }
            set
            {
                m_unicodeFilterBlockSize = value;
            }
        }

        /// <summary>
        /// Define language ranges to determine alphabet for non-Unicode documents.
        /// </summary>
        public string UnicodeFilterRanges
        {
            get
            {
                return m_unicodeFilterRanges;
            }
            set
            {
                m_unicodeFilterRanges = value;
            }
        }

        /// <summary>
        /// Defines extended alphabet for an index.
        /// </summary>
        public string AlphabetFile
        {
            get
            {
                return m_alphabetFile;
            }
            set
            {
                m_alphabetFile = value;
            }
        }

        /// <summary>
        /// Defines digit-matching character for an index.
        /// </summary>
        public string MatchDigitChar
        {
            get
            {
                return m_matchDigitChar;
            }
            set
            {
                m_matchDigitChar = value;
            }
        }

        /// <summary>
        /// Defines word frequency character.
        /// </summary>
        public string WeightChar
        {
            get
            {
                return m_weightChar;
            }
            set
            {
                m_weightChar = value;
            }
        }

        /// <summary>
        /// Defines synonym character.
        /// </summary>
        public string SynonymChar
        {
            get
            {
                return m_synonymChar;
            }
            set
            {
                m_synonymChar = value;
            }
        }

        /// <summary>
        /// Defines stemming character.
        /// </summary>
        public string StemmingChar
        {
            get
            {
                return m_stemmingChar;
            }
            set
            {
                m_stemmingChar = value;
            }
        }

        /// <summary>
        /// Defines phonic character.
        /// </summary>
        public string PhonicChar
        {
            get
            {
                return m_phonicChar;
            }
            set
            {
                m_phonicChar = value;
            }
        }

        /// <summary>
        /// Defines fuzzy-match character.
        /// </summary>
        public string FuzzyChar
        {
            get
            {
                return m_fuzzyChar;
            }
            set
            {
                m_fuzzyChar = value;
            }
        }

        /// <summary>
        /// Defines macro character.
        /// </summary>
        public string MacroChar
        {
            get
            {
                return m_macroChar;
            }
            set
            {
                m_macroChar = value;
            }
        }

        /// <summary>
        /// Character to use as a delimiter when storing stored field items.
        /// </summary>
        public string StoredFieldDelimiterChar
        {
            get
            {
                return m_storedFieldDelimiterChar;
            }
            set
            {
                m_storedFieldDelimiterChar = value;
            }
        }

        /// <summary>
        /// Instructs the Engine to clear subdocument background word positions at certain location,
        /// preventing formations from spanning the cleared boundaries.
        /// </summary>
        public FieldFlags FieldFlags
        {
            get
            {
                return m_fieldFlags;
            }
            set
            {
                m_fieldFlags = value;
            }
        }

        /// <summary>
        /// Check time stamp on files when searching. This option tells the search engine to auto-update
        /// documents where the date/time stamp on the file is more recent than the date on the index.
        /// This option takes longer because it checks the date/time of every file in the index.
        /// </summary>
        public bool UpdateFiles
        {
            get
            {
                return m_updateFiles;
            }
            set
            {
                m_updateFiles = value;
            }
        }

        /// <summary>
        /// Allows caller to change the names of text field definition files (.FLD).
        /// </summary>
        public string TextFieldsFile
        {
            get
            {
                return m_textFieldsFile;
            }
            set
            {
                m_textFieldsFile = value;
            }
        }

        /// <summary>
        /// Allows caller to change the names of file type definition files (.TYP).
        /// </summary>
        public string FileTypeTableFile
        {
            get
            {
                return m_fileTypeTableFile;
            }
            set
            {
                m_fileTypeTableFile = value;
            }
        }

        /// <summary>
        /// Character string of default operator characters. By default, evveVan uses "&, |, !" to specify
        /// "and," "or," and "not," respectively. This string can contain more than three Boolean (default)
        /// operator characters, and the user can choose any three characters.
        /// </summary>
        public string BooleanConnectors
        {
            get
            {
                return m_booleanConnectors;
            }
            set
            {
                m_booleanConnectors = value;
            }
        }

        /// <summary>
        /// Specifies the directory path to store private temporary index files.
        /// </summary>
        public string PrivateDir
        {
            get
            {
                return m_privateDir;
            }
            set
            {
                m_privateDir = value;
            }
        }

        /// <summary>
        /// Specifies the home directory where the Engine looks for files such as the filetype.tab file, the spr directories,
        /// the conversion libraries (FilterPdf.dll, and so on) and other var files needed for Engine configuration.
        /// Should usually end with a path delimiter. If no home directory is specified, the conversion code will look for
        /// these files in the same directory as the Engine assemblies (evveVanEngine.dll, evveVanEngineDotNet4.dll, evveVanEngineCpp.dll).
        /// </summary>
        public string HomeDir
        {
            get
            {
                return m_homeDir;
            }
            set
            {
                m_homeDir = value;
            }
        }

        /// <summary>
        /// Head file for default thesaurus.
        /// </summary>
        public string UserThesaurusFile
        {
            get
            {
                return m_userThesaurusFile;
            }
            set
            {
                m_userThesaurusFile = value;
            }
        }

        /// <summary>
        /// Head file for segmentation rules.
        /// </summary>
        public string SegmentationRulesFile
        {
            get
            {
                return m_segmentationRulesFile;
            }
            set
            {
                m_segmentationRulesFile = value;
            }
        }

        /// <summary>
        /// Default is 64 bytes. Specifies the longest word length (number of bytes in UTF-8) allowed in an
        /// index. In UTF-8, European characters are one, two, or three bytes depending on the character;
        /// languages with a large number of characters will be three bytes per character, but may be
        /// reduced to one or two bytes per character if the data is compressed. You may allow longer
        /// words, but the limit is 510 when the index is compressed. If the index is not compressed, the
        /// maximum allowed value is 2047. If you change this value, use Index::Compress in the API or
        /// IndexJob.ActionCompress in the .NET API to re-store the index so that the new limit will apply.
        /// When determining the maximum word size, it is helpful to remember that English words longer
        /// than 31 characters will usually result from errors such as typing extraneous characters to
        /// give emphasis. We recommend leaving the value at 64 for most cases.
        /// </summary>
        public int MaxWordLength
        {
            // Per the summary, 510 applies when the index is compressed and 2047 when it is not;
            // changes take effect only after the index is compressed again.
            get
            {
                return m_maxWordLength;
            }
            set
            {
                m_maxWordLength = value;
            }
        }

        /// <summary>
        /// Specifies a character string of HTML tags to ignore during the markup removal process. For example,
        /// if "&lt;B&gt;" is specified, words contained in boldface HTML tags will be indexed as text.
        /// Tags specified with this property are ignored; other tags are removed during processing.
        /// </summary>
        public string XmlIgnoreTags
        {
            get
            {
                return m_xmlIgnoreTags;
            }
            set
            {
                m_xmlIgnoreTags = value;
            }
        }

        /// <summary>
        /// Specifies the average title length used to implement document terms weighting
        /// during ranked searches (measured in words). The default value is 100.
        /// </summary>
        public int TitleSize
        {
            // Measured in words, not bytes or characters.
            get
            {
                return m_titleSize;
            }
            set
            {
                m_titleSize = value;
            }
        }

        /// <summary>
        /// Specifies a maximum size limit for the storage of individual stored fields. When stored fields are
        /// retrieved in a search, the maximum data per field will be the lesser of the TextFlags limit and the
        /// MaxStoredFieldSize limit.
        /// </summary>
        public int MaxStoredFieldSize
        {
            // The retrieved size per field is the smaller of this value and the TextFlags limit.
            get
            {
                return m_maxStoredFieldSize;
            }
            set
            {
                m_maxStoredFieldSize = value;
            }
        }

        /// <summary>
        /// As subdocuments are identified, this value represents the maximum permissible hierarchical levels or
        /// nesting within a single document.
        /// </summary>
        public int MaxFieldNesting
        {
            get
            {
                return m_maxFieldNesting;
            }
            set
            {
                m_maxFieldNesting = value;
            }
        }
        

        /// <summary>
        /// Specifies the maximum number of words to retrieve. The default value is 256. The limit can be removed
        /// by calling NoWordsLimitSet.
        /// </summary>
        public int MaxWordsToRetrieve
        {
            // Per the summary, 256 is the default, and NoWordsLimitSet removes the limit.
            get
            {
                return m_maxWordsToRetrieve;
            }
            set
            {
                m_maxWordsToRetrieve = value;
            }
        }


        /// <summary>
        /// Specifies the active noise word file.
        /// </summary>
        public string NoiseWordFile
        {
            get
            {
                return m_noiseWordFile;
            }
            set
            {
                m_noiseWordFile = value;
            }
        }

        /// <summary>
        /// Specifies the name of the stemmer vttrie file.
        /// </summary>
        public string StemmingRulesFile
        {
            get
            {
                return m_stemmingRulesFile;
            }
            set
            {
                m_stemmingRulesFile = value;
            }
        }

        /// <summary>
        /// Specifies UTF-8 characters to treat as text in binary files.
        /// </summary>
        public string BinaryFilterTextChars
        {
            get
            {
                return m_binaryFilterTextChars;
            }
            set
            {
                m_binaryFilterTextChars = value;
            }
        }

        /// <summary>
        /// Set to true to index numbers. Set to false to ignore numbers.
        /// </summary>
        public bool IndexNumbers
        {
            get
            {
                return m_indexNumbers;
            }
            set
            {
                m_indexNumbers = value;
            }
        }

        /// <summary>
        /// Settings to control indexing hyphenated words.
        /// </summary>
        public HyphenSettings Hyphens
        {
            get
            {
                return m_hyphens;
            }
            set
            {
                m_hyphens = value;
            }        
        }

        /// <summary>
        /// Settings controlling which binary (that is, non-converted) files to index.
        /// </summary>
        public BinaryFilesSettings BinaryFiles
        {
            get
            {
                return m_binaryFiles;
            }
            set
            {
                m_binaryFiles = value;
            }
        }

        /// <summary>
        /// Dispose pattern
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The counter is decremented only on an explicit Dispose; Options holds no native
            // resources, so the finalizer path has nothing to release.
            if (A_0)
            {
                // count this finalize
                NetFinalize();
            }
        }


        /// <summary>
        /// Releases the resources used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose no finalization is needed, so suppressing it avoids a
            // second pass through Dispose(false).
            System.GC.SuppressFinalize (this);
        }


        /// <summary>
        /// TextFlags
        /// </summary>
        private TextFlags m_textFlags; 
        /// <summary>
        /// See docs on UnicodeSubFilter and UnicodeSubFilter
        /// </summary>
        private int m_unicodeFilterMinTextSize; 

        /// <summary>
        /// See docs on UnicodeSubFilter and UnicodeSubFilter
        /// </summary>
        private int m_unicodeFilterWordOverlapAmount; 
        /// <summary>
        /// See docs on UnicodeSubFilter and UnicodeSubFilter
        /// </summary>
        private UnicodeFilterFlags m_unicodeFilterFlags; 
        /// <summary>
        /// See docs on UnicodeSubFilter and UnicodeSubFilter
        /// </summary>
        private int m_unicodeFilterBlockSize; 
        /// <summary>
        /// See docs on UnicodeSubFilter and UnicodeSubFilter
        /// </summary>
        private string m_unicodeFilterRanges; 
        /// <summary>
        /// Extended alphabet file to use
        /// </summary>
        private string m_alphabetFile; 
        /// <summary>
        /// See APi doc
        /// </summary>
        private string m_matchDigitChar; 
        /// <summary>
        /// Optional weight character
        /// </summary>
        private string m_weightChar;
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_synonymChar; 
        /// <summary>
        /// See API Doc
        /// </summary>
        private string m_stemmingChar; 
        /// <summary>
        /// See API DOc
        /// </summary>
        private string m_phonicChar; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_fuzzyChar; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_macroChar; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_storedFieldDelimiterChar; 
        /// <summary>
        /// See API doc
        /// </summary>
        private FieldFlags m_fieldFlags; 
        /// <summary>
        /// See API doc
        /// </summary>
        private bool m_updateFiles; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_textFieldsFile; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_fileTypeTableFile; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_booleanConnectors; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_privateDir; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_homeDir; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_userThesaurusFile; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_segmentationRulesFile; 
        /// <summary>
        /// See API doc
        /// </summary>
        private int m_maxWordLength; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_xmlIgnoreTags; 
        /// <summary>
        /// See API doc
        /// </summary>
        private int m_titleSize; 
        /// <summary>
        /// See API doc
        /// </summary>
        private int m_maxStoredFieldSize; 
        /// <summary>
        /// See API doc
        /// </summary>
        private int m_maxFieldNesting; 
        /// <summary>
        /// See API doc
        /// </summary>
        private int m_maxWordsToRetrieve; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_noiseWordFile; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_stemmingRulesFile; 
        /// <summary>
        /// See API doc
        /// </summary>
        private string m_binaryFilterTextChars;
        /// <summary>
        /// See API doc
        /// </summary>
        private bool m_indexNumbers; 
        /// <summary>
        /// See API doc
        /// </summary>
        private HyphenSettings m_hyphens; 
        /// <summary>
        /// See API doc
        /// </summary>
        private BinaryFilesSettings m_binaryFiles; 
    }
}
