using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags that specify which document fields should be submitted to the
    /// search function.</p>
    /// </summary>
    /// <seealso cref="evveVan.Engine.DocumentFieldsInfo"/>
    [Flags]
    public enum FieldFlags : int
    {
        dtsoFfSkipFilenameField = 1,
        dtsoFfSkipDocumentProperties = 2,
        dtsoFfHtmlShowLinks = 4,
        dtsoFfHtmlShowImgSrc = 8,
        dtsoFfHtmlShowComments = 16,
        dtsoFfHtmlShowScripts = 32,
        dtsoFfHtmlShowStylesheets = 64,
        dtsoFfHtmlShowMetatags = 128,
        dtsoFfHtmlShowNoframesContent = 256,
        /// <summary>
        /// Union of the seven HTML "show" bits: 4+8+16+32+64+128+256 = 508.
        /// </summary>
        dtsoFfHtmlShowHiddenContent = (dtsoFfHtmlShowLinks | dtsoFfHtmlShowImgSrc | dtsoFfHtmlShowComments | dtsoFfHtmlShowScripts | dtsoFfHtmlShowStylesheets | dtsoFfHtmlShowMetatags | dtsoFfHtmlShowNoframesContent),
        dtsoFfHtmlNoHeaderFields = 512,
        dtsoFfOfficeSkipHiddenContent = 1024,
        dtsoFfXmlHideFieldNames = 2048,
        /// <summary>
        /// Single bits continue from here up to 33554432 (bit 25).
        /// </summary>
        dtsoFfShowNtfsProperties = 4096,
        /// <summary>
        /// Discard all attribute names and values when converting XML. By default,
        /// attributes are included in the converted output.
        /// </summary>

        dtsoFfXmlSkipAttributes = 8192,
        dtsoFfSkipFilenameFieldPath = 16384,
        dtsoFfPdfSkipAttachments = 32768,
        /// <summary>
        /// Indicates whether the ConvertToString method should return the
        /// HTML input control value that are gathered while converting from raw HTML files
        /// </summary>
        dtsoFfHtmlSkipInputValues = 65536,
        dtsoFfHtmlSkipImageAlt = 131072,
        dtsoFfIncludeFileTypeField = 262144,
        dtsoFfIncludeFileTypeIdField = 524288,
        dtsoFfSkipDataSourceFields = 1048576,
        /// <summary>
        /// Skip indexing and filtering all email headers, if present.
        /// </summary>
        dtsoFfSkipEmailHeaders = 2097152,
        dtsoFfIndexArchiveFileLists = 4194304,
        /// <summary>
        /// Tells whether or not to include Caption when displaying the Document Information in the search result.
        /// </summary>
        dtsoFfIncludeDocumentPropertiesCaption = 8388608,
        /// <summary>
        /// Tells whether or not to include GPS properties when displaying the Document Information in the search result.
        /// </summary>
        dtsoFfShowImageProperties = 16777216,
        dtsoFfSkipEmailProperties = 33554432
    }
}
