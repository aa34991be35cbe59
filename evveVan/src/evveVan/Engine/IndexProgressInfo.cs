/*
 * Holds a snapshot of indexing-job progress as public fields. Its only behaviour is that the
 * constructor creates the nested File object, which carries details for a single file.
 */
using System;

namespace evveVan.Engine
{
    /// <summary>
    /// Progress of an indexing job.
    /// </summary>
    public class IndexProgressInfo
    {
        public MessageCode UpdateType;
        public IndexingStep Step;
        public string IndexPath;
        public int PercentDone;
        public uint DocBytesReadKB;
        public uint BytesToIndexKB;
        public uint BytesReadKB;
        public ulong DocBytesRead64;
        public ulong BytesToIndex64;
        public ulong BytesRead64;
        public int IndexPercentFull;
        public uint BinaryCount;
        public uint OpenFailures;
        public uint EncryptedCount;
        public uint WordsInIndex;
        public uint DocsInIndex;
        public IndexFileInfo File;
        public uint FilesToIndex;
        public uint FilesRead;
        public uint DocsRead;
        public uint FilesToCheck;
        public uint FilesChecked;
        public uint ElapsedSeconds;
        public uint EstRemainingSeconds;
        public uint CurrMergePercent;
        public uint PartiallyEncryptedCount;
        public uint PartiallyCorruptCount;

        public IndexProgressInfo()
        {
            // File is created here so it is never null on a new object, and callers can fill its
            // fields without allocating one. IndexPath, the only other reference field, stays null
            // until it is assigned.
            File = new IndexFileInfo();
        }
    }
}
