using System;

namespace evveVan.Engine
{
    /// <summary>
    /// Class containing the data for a single returned document within a 
    /// <see cref="SearchResults">SearchResults</see> object..
    /// </summary>
    public class SearchResultsItem
    {
        /// <summary>
        /// Filename or URL.
        /// </summary>
        public string Filename;
        /// <summary>
        /// Filename or URL (without directory prefix).
        /// </summary>
        public string DisplayName; 
        /// <summary>
        /// Title of a document
        /// </summary>
        public string Title;
        /// <summary>
        /// Location string that identifies an item retrieved by custom item code in an IndexItem list.
        /// </summary>
        public string Location;
        /// <summary>
        /// Short filename (file name without extension).
        /// </summary>
        public string ShortName;
        /// <summary>
        /// Number of hits found in an item
        /// </summary>
        public int HitCount;
        /// <summary>
        /// Array of offsets in words that matched the request.
        /// </summary>
        public int[] Hits;
        /// <summary>
        /// Total number of words in a document
        /// </summary>
        public int WordCount;
        /// <summary>
        /// Number of bytes
        /// </summary>
        public int Size;
        /// <summary>
        /// Score of highest matching element in this item
        /// </summary>
        public int Score;
        /// <summary>
        /// Document ID
        /// </summary>
        public int DocId;
        /// <summary>
        /// Order of the index in which this result was found
        /// </summary>
        public int WhichIndex;
        /// <summary>
        /// Filetype as a numeric identifier
        /// </summary>
        public TypeId TypeId;
        /// <summary>
        /// The method by which a result was indexed
        /// </summary>
        public int IndexedBy;
        /// <summary>
        /// Indicates which index within a list of indexes contains the specified document.
        /// </summary>
        public string IndexRetrievedFrom;
        /// <summary>
        /// Synopsis for a particular document
        /// </summary>
        public string Synopsis;
        /// <summary>
        /// Array of hit details for each hit in this document.
        /// See <see cref="Index.RetrieveItem">Index.RetrieveItem</see> for additional details.
        /// </summary>
        public string[] HitDetails;
        /// <summary>
        /// Hits by word in document.
        /// </summary>
        public string[] HitsByWord; 
        /// <summary>
        /// User fields
        /// </summary>
        public System.Collections.Specialized.StringDictionary UserFields;
        /// <summary>
        /// Score as a percentage
        /// </summary>
        public int ScorePercent;
        /// <summary>
        /// Count of a document's matching phrases.
        /// </summary>
        public int PhraseCount;
        /// <summary>
        /// Modified date
        /// </summary>
        public System.DateTime ModifiedDate;
        /// <summary>
        /// Created date
        /// </summary>
        public System.DateTime CreatedDate;

        /// <summary>
        /// When the VetoByCustomFilenameFiltering event is being raised, indicates to the Engine
        /// that this document item should be vetoed.
        /// </summary>
        public bool VetoThisItem;
    }
}
