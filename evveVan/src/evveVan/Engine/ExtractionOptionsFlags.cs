using System;
using System.Runtime.InteropServices;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags specifying extraction options for Outside In operations (conversion and indexing).</p>
    /// </summary>
    [Flags]
    public enum ExtractionOptionsFlags : int
    {
        /// <summary>
        /// No extraction options.
        /// </summary>
        dtsoNone = 0,
        /// <summary>
        /// Pass this flag to cause the extraction of images.
        /// </summary>
        dtsExoExtractImages = 1,
        /// <summary>
        /// Pass this flag to cause the extraction of attachments.
        /// </summary>
        dtsExoExtractAttachments = 2,
        /// <summary>
        /// Cause attachments to be dropped and only text to be extracted when
        /// dispatching to Microsoft Word.  Note that ConvertFlags::dtsoFfDoNotConvert
        /// also skips conversion, but still extracts the text of attachments.
        /// </summary>
        dtsExoDoNotConvertAttachments = 4,
        /// <summary>
        /// Limit files that will be converted with Outside In and AutoConvert to those with
        /// extensions in VFilters.ini -- useful for PST file attachments, since attachment
        /// titles are often incorrect.
        /// </summary>
        dtsExoLimitExtensions = 8,
        /// <summary>
        /// Single bits, combinable with the other extraction options.
        /// </summary>
        dtsExoMarkAsInternetZone = 16
    }
}
