using System.Runtime.InteropServices;
using evveVan.Engine;

namespace evveVan.Engine
{
    /// <summary>
    /// Search results object.
    /// </summary>
    public partial class SearchResults : DisposableObject
    {
        #region Members
        /// <summary>
        /// Owned native results; replaced and freed through setImplementation, Empty and
        /// deleteResults.
        /// </summary>
        protected unsafe DSearchResults* m_results;
        /// <summary>
        /// Cached managed copy of the current item; cleared whenever the current document changes
        /// so it is rebuilt on next access.
        /// </summary>
        protected SearchResultsItem m_currentItem;
        #endregion
        #region destructor/cleanup
        /// <summary>
        /// main cleanup code
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The counter update sits in try so the base release still runs if it throws.
                    ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otSearchResults);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            { //finalization
                base.Dispose(false);                
            }
        }
        #endregion destructor/cleanup
        #region methods
        /// <summary>
        /// Export a PDF highlight file from the current hit document,
        /// applying the current file-viewing options set by the most
        /// recently executed SearchJob.
        /// </summary>
        public unsafe void MakePdfHighlightFile()
        {
            // Uses whichever document is current, so GetNthDoc must be called first to choose the
            // document.
            DSearchResults* pr = m_results;
            Module1.dtsSR_MakePdfHighlightFile(pr->getHandle(), pr->iCurrentDoc, null, null);
        }
        /// <summary>
        /// Retrieve search results.
        /// </summary>
        /// <returns>
        /// New SearchReportJob object.
        /// </returns>
        public SearchReportJob NewSearchReportJob()
        {
            SearchReportJob job = new SearchReportJob();
            job.SetResults(this);
            return job;
        }
        /// <summary>
        /// Move to the Nth document from a given search.
        /// </summary>
        /// <param name="iDoc">
        /// Which document (0..Count-1).
        /// </param>
        /// <returns>
        /// TRUE if OK, FALSE if continue flag wasn't set
        /// and document couldn't be retrieved.
        /// </returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool GetNthDoc(int iDoc)
        {
            DSearchResults* pr = m_results;
			// The cache is cleared before seeking, so even a failed seek leaves no stale item for
			// the old document.
			if( iDoc != pr->iCurrentDoc )
				m_currentItem = null; // flush saved info
			// A negative native return means the seek failed; any zero or positive value counts as
			// success.
			return (Module1.SearchResultsAt(pr, iDoc) >= 0);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Document details.
        /// After GetNthDoc is called, this will contain
        /// document details. The format depends on specific
        /// output formatting in effect based on the
        /// most recently executed SearchJob.
        ///<para>Default output includes the following, each
        /// delimited by tab characters (\t):</para>
        ///<para>document number</para>
        ///<para>filename</para>
        ///<para>document title</para>
        ///<para>document size (bytes)</para>
        ///<para>number of hits</para>
        ///<para>* dtsr_Hits</para>
        ///<para>file name last modified (MM/DD/YYYY HH:MM:SS)</para>
        ///<para>file name created (MM/DD/YYYY HH:MM:SS)</para>
        ///<para>fulltext retrieved from:</para>
        ///<para>(document synopsis.)</para>
        ///<para>* dtsr_hitStrings</para>
        ///<para>* item.nItemUserFieldCount</para>
        ///<para>* item.pUserFieldNames</para>
        ///<para>* item.pUserFields</para>
        ///<para>* pCurrItemRetrievedFrom</para>
        ///<para>As indicated, document details will also contain</para>
        ///<para>tab-delimited dump of dtsr_hitStrings</para>
        ///<para>tab-delimited list of user-defined fields pairs (name~value) </para>
        ///<para>contents of files or databases in which the document appears</para>
        /// </summary>
        public unsafe string DocDetails
        {
            get
            {
                DSearchResults* pr = m_results;
                // The display text is rebuilt from the current document on every read, so the
                // result follows the latest GetNthDoc.
                Module1.dtsSR_makeCurrItemDisplay(pr);
                return Module1.ToNetString(&pr->sDocDetails);
            }
        }
        /// <summary>
        /// Total number of document hits.
        /// </summary>
        public unsafe int TotalHitCount
        {
            get
            {
                dtsSearchResults* pr = (dtsSearchResults*)m_results;
                // Seeking to document 0 fills in the totals but also moves the current document,
                // so reading this resets the GetNthDoc position.
                Module1.SearchResultsAt((DSearchResults*)pr, 0);
                m_currentItem = null;
                return pr->iTotalHits;
            }
        }
        /// <summary>
        /// Search request that generated these results.
        /// </summary>
        public unsafe string Request
        {
            get
            {
                return Module1.ToNetString(&m_results->sRequest);
            }
        }
		/// <summary>
		/// Hit positions for current document.
		/// </summary>
        public unsafe int[] DocHits
        {
            get
            {
                DSearchResults* rex = m_results;
                // With no current document (-1) a null pointer is passed; that is only valid when
                // iDocHits is 0, giving an empty array.
                int* ptr = (rex->iCurrentDoc <= -1) ? null : rex->getHits();
                return Converters.MakeNetArray(ptr, rex->iDocHits);
            }
        }
		/// <summary>
		/// Number of hit positions for this document.
		/// </summary>
        public unsafe int DocHitCount
		{
			get
			{
                return m_results->iDocHits;
			}
		}
		/// <summary>
		/// Document file name.
		/// </summary>
        public unsafe string DocName
		{
			get
			{
                return Module1.ToNetString(&m_results->sCurrDocFile);
			}
		}
        /// <summary>
        /// Number of search results items returned in search.
        /// </summary>
        public unsafe int Count
        {
            get
            {
                dtsSearchResults* pr = (dtsSearchResults*)m_results;
                // Same side effect as TotalHitCount: reading Count moves the current document to
                // 0.
                Module1.SearchResultsAt((DSearchResults*)pr, 0);
                m_currentItem = null;
                return pr->iItemCount;
            }
        }
        /// <summary>
        /// Details about current search results item.
        /// </summary>
        public unsafe SearchResultsItem CurrentItem
        {
            get {
					// Built lazily from native memory once per document, then served from the
					// cache until the document changes.
					if( m_currentItem == null )
                    m_currentItem = Converters.MakeResultsItem(&m_results->currItem);
                return m_currentItem;
            }
        }
        /// <summary>
        /// For internal use by evveVan
        /// </summary>
        /// <returns> please
        /// do not use
        /// </returns>
        public unsafe DSearchResults* getImplementation()
		{
            return m_results;
		}
        /// <summary>
        /// For internal use by evveVan
        /// </summary>
        /// <returns> please
        /// do not use
        /// </returns>
        public unsafe void setImplementation(DSearchResults* res)
		{
			// The previous native results are freed before the new pointer is adopted, so this
			// object owns res from here on.
			deleteResults();
			m_results = res;
			m_currentItem = null;
		}
        /// <summary>
        /// Empty out the results to reload with
        /// a new search.
        /// </summary>
        // internal use only
        public unsafe void Empty()
        {
            DSearchResults* sr = null;
            // 636 bytes is the native allocation size for one DSearchResults; it must match the
            // native struct.
            DSearchResults* mem = (DSearchResults*)Module1.@new(636u);
			if( mem != null )
			{
				try
				{
					// If construction throws, the raw block is freed here since no owner holds it
					// yet.
					sr = Module1.DSearchResults_construct(mem, 256, 0);
				}
				catch
				{
					Module1.delete(mem);
					throw;
				}
			}
			// The old results are freed only after the new ones are built, so a failed
			// construction leaves the old results in place.
			deleteResults();
			m_results = sr;
			m_currentItem = null;
		}
        #endregion
        #region helper functions
        private unsafe void deleteResults()
        {
            DSearchResults* sr;
            sr = m_results;
            if (sr != null)
            {
                // The field is cleared before the native calls so a re-entrant or later call
                // cannot free the same pointer twice.
                m_results = null;
                if (sr != null)
                {
                    // Job data is freed first, then the block itself; the reverse order would read
                    // freed memory.
                    Module1.dtsSR_deletejobData(sr);
                    Module1.delete(sr);
                }
            }
        }
        #endregion
    }
}
