using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags used to control a conversion operation.</p></summary>
    [Flags]
    public enum ConvertFlags : int
    {
        /// <summary>
        /// Indicates the input is HTML.
        /// </summary>
        dtsConvertInputIsHtml = 1,
        /// <summary>
        /// Skips content in a hidden section of a Microsoft Office document
        /// </summary>
        dtsConvertSkipHiddenHits = 2,
        /// <summary>
        /// Skip single-line and multi-line javascript comments.
        /// </summary>
        dtsConvertRemoveScripts = 4,
        /// <summary>
        /// Indicates the input is absolutely not HTML.
        /// </summary>
        dtsConvertInputIsNotHtml = 8,
        /// <summary>
        /// Single bits, combinable. Numbering skips 16.
        /// </summary>
        dtsConvertExtractOnly = 32,
        /// <summary>
        /// Converts XML to XML.
        /// </summary>
        dtsConvertXmlToXml = 64,
        dtsConvertJustDetectType = 128,
        /// <summary>
        /// Uses &lt;span&gt; codes with styles for formatting instead of &lt;b&gt; and &lt;u&gt; codes.
        /// </summary>
        dtsConvertUseStyles = 256,
        /// <summary>
        /// Values jump to 8192 and above. Each is still a single bit.
        /// </summary>
        dtsConvertGetFromCache = 8192,
        dtsConvertInlineContainer = 16384,
        dtsConvertAutoUpdateSearch = 131072,
        dtsConvertIncludeBOM = 262144,
        dtsConvertMultiHighlight = 524288
    }
}
