using System;
using evveVan.Engine;

namespace evveVan.Engine
{
    /// <summary>
    /// Options to control email extraction and conversion of
    /// other kinds of containers such as .ZIP to multiple
    /// files in a directory.
    /// <para><b>Example</b></para>
    /// <code>
    /// ExtractionOptions xrOptions = new ExtractionOptions();
    /// xrOptions.Flags = ExtractionOptionsFlags.dtsoConvertHtmlToText | ExtractionOptionsFlags.dtsoMakeFileNames;
    /// xrOptions.OutputLocation = @"c:\temp\";
    /// xrOptions.OutputReference = @"file:///c:\temp\";
    /// xrOptions.OutputFileListName = @"c:\temp\listFile.txt";
    /// </code>
    /// </summary>
    public class ExtractionOptions
    {
        #region Members
        /// <summary>
        /// Starts at dtsoNone, so no extraction behavior is enabled until flags are set.
        /// </summary>
        private ExtractionOptionsFlags m_flags;
        /// <summary>
        /// Directory path; the example ends it with a backslash, so names appear to be appended
        /// directly without adding a separator.
        /// </summary>
        private string m_OutputLocation;
        private string m_OutputReference;
        /// <summary>
        /// When set, each extracted attachment path is written to this file as output is produced.
        /// </summary>
        private string m_OutputFileListName;
        /// <summary>
        /// Prepended to every attachment output file name, which helps keep names from colliding
        /// across messages.
        /// </summary>
        private string m_FilenamePrefix;
        /// <summary>
        /// Used as link text only when an attachment has no name of its own.
        /// </summary>
        private string m_UnnamedAttachmentLinkText;
        /// <summary>
        /// Entries are separated by semicolons; attachments whose extension is not listed are
        /// skipped.
        /// </summary>
        private string m_AllowedExtensions;
        /// <summary>
        /// A value without a leading dot gets one added, so "txt" and ".txt" behave the same.
        /// </summary>
        private string m_DefaultExtension;
        #endregion
        #region constructor/destructor
        /// <summary>
        /// Constructor for ExtractionOptions object.
        /// </summary>
        public ExtractionOptions()
        {
            m_flags = ExtractionOptionsFlags.dtsoNone;
        }
        #endregion constructor/destructor
        #region Properties
        /// <summary>
        /// Bitwise combination of ExtractionOptionsFlags enum values that
        /// control operation of email extraction and other file conversions.
        /// </summary>
        public ExtractionOptionsFlags Flags
        {
            get { return m_flags; }
            set { m_flags = value; }
        }
        /// <summary>
        /// Destination directory for extracted attachments and a copy of the main document.
        /// </summary>
        public string OutputLocation
        {
            get { return m_OutputLocation; }
            set { m_OutputLocation = value; }
        }
        /// <summary>
        /// This is the prefix for converted links. For example, if main output file is
        /// c:\output\converted.htm, then specifying a reference prefix of
        /// file:///c:\output\ would result in substituting full a
        /// file:/// path in place of links to email attachments
        /// in the converted file. If blank, then no link substitution
        /// is done where links are found to email attachments. 
        /// </summary>
        public string OutputReference
        {
            get { return m_OutputReference; }
            set { m_OutputReference = value; }
        }
        /// <summary>
        /// If this property is set to point to an output file name,
        /// then evveVan will copy the paths of the extracted attachments
        /// to this file while writing the output.
        /// </summary>
        public string OutputFileListName
        {
            get { return m_OutputFileListName; }
            set { m_OutputFileListName = value; }
        }
        /// <summary>
        /// Prefix to be added to output file names of message attachments.
        /// </summary>
        public string FilenamePrefix
        {
            get { return m_FilenamePrefix; }
            set { m_FilenamePrefix = value; }
        }
        /// <summary>
        /// Text that will be generated to link to an unnamed
        /// email attachment.
        /// </summary>
        public string UnnamedAttachmentLinkText
        {
            get { return m_UnnamedAttachmentLinkText; }
            set { m_UnnamedAttachmentLinkText = value; }
        }
        /// <summary>
        /// Optional semi-colon delimited list of file extensions
        /// specifying which email attachments should be extracted.
        /// Use this to avoid clutter with unneeded file types.
        /// </summary>
        public string AllowedExtensions
        {
            get { return m_AllowedExtensions; }
            set { m_AllowedExtensions = value; }
        }
        /// <summary>
        /// Default extension for unrecognized or unnamed attachments.
        /// This will be used when there is no extension known for
        /// an attachment. If specified without a leading dot, then
        /// a dot will be added.
        /// </summary>
        public string DefaultExtension
        {
            get { return m_DefaultExtension; }
            set { m_DefaultExtension = value; }
        }
        #endregion Properties
    }
}
