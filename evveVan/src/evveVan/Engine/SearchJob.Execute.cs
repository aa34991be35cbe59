/*
 * Runs a search by building a fresh native search job on each Execute. Execute copies every
 * managed setting into the native job, runs it through ExecuteJob, and then replaces Results,
 * ResultsAsFilter, FileCount and HitCount. The job never shares a caller's SearchFilter: SetFilter
 * keeps a private native copy, and freeFilter releases it both on replacement and on dispose.
 * m_resultsReady is false for the whole run and becomes true once the new results are in place,
 * whether or not the search succeeded.
 */
using System.Collections.Specialized;

namespace evveVan.Engine
{
    public partial class SearchJob
    {
        /// <summary>
        /// Every string setting starts as "" and all four collections exist, so Execute always has
        /// defined values to copy. A job that sets nothing still retrieves at most 10 files.
        /// </summary>
        public unsafe SearchJob() : base(null)
        {
            IndexesToSearch = new StringCollection();
            IncludeFilters = new StringCollection();
            ExcludeFilters = new StringCollection();
            FoldersToSearch = new StringCollection();
            request = "";
            booleanConditions = "";
            fileConditions = "";
            fieldWeights = "";
            maxFilesToRetrieve = 10;
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchJob);
        }

        /// <summary>
        /// Runs the search: Results, HitCount and FileCount (and ResultsAsFilter, when
        /// WantResultsAsFilter is set). A search that fails has empty Results; one cancelled with
        /// AbortValue.Cancel, or stopped by TimeoutSeconds, keeps what it found.
        /// </summary>
        public override unsafe bool Execute()
        {
            // Stays false until Execute has replaced all of its outputs.
            m_resultsReady = false;
            NetSearchJob* job = Module1.NewNetSearchJob();
            DSearchJob* searchJob = (DSearchJob*)job;
            // Each string setting goes into its matching native string field.
            Module1.dtassPutStr((DString*)&searchJob->request, request);
            Module1.dtassPutStr((DString*)&searchJob->booleanConditions, booleanConditions);
            Module1.dtassPutStr((DString*)&searchJob->fileConditions, fileConditions);
            Module1.dtassPutStr((DString*)&searchJob->fieldWeights, fieldWeights);
            // Each collection's entries are added to the matching native string set.
            Module1.StringSetPropertyAdd(&searchJob->indexesToSearch, IndexesToSearch);
            Module1.StringSetPropertyAdd(&searchJob->foldersToSearch, FoldersToSearch);
            Module1.StringSetPropertyAdd(&searchJob->includeFilters, IncludeFilters);
            Module1.StringSetPropertyAdd(&searchJob->excludeFilters, ExcludeFilters);
            Module1.SetFuzziness(searchJob, fuzziness);
            Module1.SetSearchFlags(searchJob, (int)searchFlags);
            Module1.SetMaxFiles(searchJob, maxFilesToRetrieve);
            // The native setter takes a short, so autoStopLimit is narrowed here.
            Module1.SetAutoStopLimit(searchJob, (short)autoStopLimit);
            Module1.SetTimeoutSeconds(searchJob, timeoutSeconds);
            Module1.SetWantResultsAsFilter(searchJob, wantResultsAsFilter ? 1 : 0);
            Module1.SetUnindexedSearchFlags(searchJob, (int)unindexedSearchFlags);
            // The job passes the handle of its own copy from SetFilter, so later changes to the
            // caller's filter do not reach this search.
            if (m_searchFilter != null)
                Module1.SetSearchFilterHandle(searchJob, Module1.GetFilterHandle(m_searchFilter));
            if (m_pIndexCache != null)
                Module1.SetIndexCacheHandle(searchJob, Module1.GetIndexCacheHandle(m_pIndexCache));
            // Both status roots get the same handler. The second gets null when the handler does
            // not implement ISearchStatusHandler2, because the as cast yields null.
            Module1.AssignSearchStatusHandlerRoot((SearchStatusHandlerRoot*)&job->StatusHandlerRoot, statusHandler);
            Module1.AssignSearchStatusHandler2Root((SearchStatusHandler2Root*)&job->StatusHandler2Root, statusHandler as ISearchStatusHandler2);
            bool ok = ExecuteJob((DJobBase*)job);
            // Results and counts are reset before ok is checked. A failed search therefore leaves
            // empty Results and zero counts, not the values of an earlier run.
            results = new SearchResults();
            resultsAsFilter = null;
            fileCount = 0;
            hitCount = 0;
            if (ok)
            {
                results.setImplementation(Module1.TakeSearchResults(searchJob));
                // This is non-null only when the native job produced a filter. The internal
                // constructor takes over the pointer, so the new SearchFilter owns it.
                dtsSearchFilter* filter = Module1.DetachSearchFilter(searchJob);
                if (filter != null)
                    resultsAsFilter = new SearchFilter(filter);
                fileCount = job->FileCount;
                hitCount = job->HitCount;
            }
            m_resultsReady = true;
            return ok;
        }

        /// <summary>
        /// Limits the search to the documents that newFilter selects (in the indexes it names);
        /// the job keeps its own copy. null removes the filter.
        /// </summary>
        public unsafe void SetFilter(SearchFilter newFilter)
        {
            // The previous copy is freed first. If newFilter is null or has no native filter, the
            // job is left with none.
            freeFilter();
            if (newFilter != null && newFilter.getImplementation() != null)
                m_searchFilter = Module1.SearchFilterCopyConstruct((dtsSearchFilter*)Module1.@new(4u), newFilter.getImplementation());
        }

        /// <summary>
        /// The job's own filter copy is released before the base class releases its unmanaged
        /// items.
        /// </summary>
        protected override void DisposeUnmanagedItems()
        {
            freeFilter();
            base.DisposeUnmanagedItems();
        }
    }
}
