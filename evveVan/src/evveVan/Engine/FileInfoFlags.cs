using System;

namespace evveVan.Engine
{
    /// <summary>
    /// <p>Flags that can be returned by ErrorState and ConvertToString.</p>
    /// </summary>
    [Flags]
    public enum FileInfoFlags : int
    {
        /// <summary>
        /// The document is not suspect by any criteria.
        /// </summary>
        fiDocumentOK = 0x0000,
        /// <summary>
        /// The document was entirely encrypted and did not yield any text.
        /// </summary>
        fiEncrypted = 0x0001,
        /// <summary>
        /// The document was empty within its container (nzip file, OST file, etc)
        /// </summary>
        fiEmpty = 0x0002,
        /// <summary>
        /// The document is really a container that videns is trying to dispatch into.  For example,
        /// OST and ZIP files are returned in this way.
        /// NOTE: ConvertToString never has to deal with fiContainer, but FilterToFile::ProcessFile
        /// will once in a while.  Containers are automatically dispatched into with the normal
        /// GetNextContainerDocs/ReadNextContainerDoc calls.
        /// </summary>
        fiContainer = 0x0004,
        /// <summary>
        /// Single bits, so a result can carry several at once. fiDocumentOK (0) means none are set.
        /// </summary>
        fiBinary = 0x0008,
        /// <summary>
        /// The document was corrupt and could not be fully read.  There may be text present.
        /// </summary>
        fiCorrupt = 0x0010,
        /// <summary>
        /// The document was partially encrypted.  There may be useful information here.
        /// </summary>
        fiPartiallyEncrypted = 0x0020,
        /// <summary>
        /// The document was partially corrupt.  There may be useful information here.
        /// </summary>
        fiPartiallyCorrupt = 0x0040,
        fiOutOfMemory = 0x0080,
        /// <summary>
        /// The document was unable to open for some reason.
        /// </summary>
        fiOpenFailed = 0x0100,
        /// <summary>
        /// 0x0200 and 0x0400 continue the single-bit sequence.
        /// </summary>
        fiFilteredBinary = 0x0200,
        fiImageOnly = 0x0400
    }
}
