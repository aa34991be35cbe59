using System;

namespace evveVan.Engine
{
    /// <summary>
    /// Information about an index.
    /// </summary>
    /// <seealso cref="Index.GetIndexInfo">Index.GetIndexInfo</seealso>
    public class IndexInfo
    {
        /// <summary>
        /// Number of documents in index.
        /// </summary>
        public uint DocCount;
        /// <summary>
        /// Word count in index (unique words only).
        /// </summary>
        public ulong WordCount;
        /// <summary>
        /// Fragmentation percentage.
        /// </summary>
        public uint Fragmentation;
        /// <summary>
        /// Number of deleted documents.
        /// </summary>
        public uint ObsoleteCount;
        /// <summary>
        /// Date when the index was created.
        /// </summary>
        public DateTime CreatedDate;
        /// <summary>
        /// Date when the index was last updated.
        /// </summary>
        public DateTime UpdatedDate;
        /// <summary>
        /// Date when the index was last compressed.
        /// </summary>
        public DateTime CompressedDate;
        /// <summary>
        /// Index size in bytes.
        /// </summary>
        public ulong IndexSize;
        /// <summary>
        /// Index percent full.
        /// </summary>
        public uint PercentFull;
        /// <summary>
        /// Indexing Flags.
        /// </summary>
        public IndexingFlags Flags;
        /// <summary>
        /// Structure Version.
        /// </summary>
        public uint StructureVersion;
        /// <summary>
        /// Last used DOC id.
        /// </summary>
        public uint LastDocId;
        /// <summary>
        /// Starting DOC id.
        /// </summary>
        public uint StartingDocId;
    }
}
