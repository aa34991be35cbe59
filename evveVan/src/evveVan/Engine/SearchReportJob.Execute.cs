/*
 * Produces a report on search results through one native report job. SetResults stores both the
 * managed results and their native pointer, and it builds the native job on the first call only.
 * That job is sized from the first results, and Execute works on it, so SetResults must come
 * before Execute. Execute pushes all output, context and flag settings into the job, runs it, and
 * copies out the output string and errors. freeJob tears the native block down and clears both
 * result references.
 */
namespace evveVan.Engine
{
    public partial class SearchReportJob
    {
        public SearchReportJob()
        {
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otSearchReportJob);
        }

        /// <summary>
        /// Reports on the results r.
        /// </summary>
        public unsafe void SetResults(SearchResults r)
        {
            // Holding the managed results keeps them reachable for as long as m_pResults is in
            // use.
            m_pObjParentResults = r;
            m_pResults = r.getImplementation();
            // A later SetResults swaps the results but keeps this job and its bit vector as first
            // sized.
            if (m_job == null)
            {
                m_job = (DSearchReportJob*)Module1.InitJobBase((DJobBase*)Module1.@new(864u), 0, 864u);
                byte* b = (byte*)m_job;
                m_job->m_job.structSize = 152;
                m_job->m_job.errorInfo = (int)(b + 8);
                // The bit vector gets one entry per result item; for example, 25 items give 25. It
                // gets 1 when the results have no native implementation.
                Module1.InitBitVector((DBitVector*)(b + 856), m_pResults != null ? m_pResults->iItemCount : 1);
            }
        }

        /// <summary>
        /// Writes the report of the selected items to OutputFile or OutputString; false when it
        /// failed (see Errors).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Execute()
        {
            DSearchReportJob* job = m_job;
            DOutputBase* output = (DOutputBase*)job;
            Module1.PrepareOutputJob(output);
            Module1.SetOutputFormat(output, (int)outputFormat);
            Module1.SetOutputStrings(output, outputFile, beforeHit, afterHit, header, footer);
            Module1.SetReportStrings(job, fileHeader, fileFooter, contextHeader, contextFooter, contextSeparator);
            // Paragraph context wins; otherwise exact words; otherwise plain words. For example,
            // paragraphsOfContext 0 with wordsOfContextExact 5 calls SetContextWords(job, 5, 1).
            if (paragraphsOfContext > 0)
                Module1.SetContextParagraphs(job, paragraphsOfContext);
            else if (wordsOfContextExact > 0)
                Module1.SetContextWords(job, wordsOfContextExact, 1);
            else
                Module1.SetContextWords(job, wordsOfContext, 0);
            // Flags are ORed in, so bits already set in the native setting stay set.
            Module1.SetReportJobSetting(job, Module1.GetReportJobSetting(job) | (int)Flags);
            Module1.SetReportJobFirstValue(job, maxContextBlocks);
            Module1.SetReportJobSecondValue(job, maxWordsToRead);
            job->m_job.timeoutSeconds = timeoutSeconds;
            Module1.SetOutputTo(output, outputToString, outputStringMaxSize);
            Module1.PrepareSearchReport(job);
            int failed = Module1.ExecuteReportJob(job, m_pResults);
            // The output string is collected only when output went to a string.
            if (outputToString)
                outputString = Module1.TakeOutputString(output);
            // A fresh copy each run, so Errors never holds entries from an earlier Execute.
            errors = new JobErrorInfo();
            errors.Copy(Module1.GetJobErrorInfo((DJobBase*)job));
            return failed == 0;
        }

        /// <summary>
        /// Releases the native job and the results it reports on.
        /// </summary>
        private unsafe void freeJob()
        {
            // Frees the parts at the same offsets that SetResults set up. The loop runs five
            // times, at offsets 544, 568, 592, 616 and 640.
            if (m_job != null)
            {
                byte* b = (byte*)m_job;
                Module1.FreeBitVector((DBitVector*)(b + 856));
                Module1.FreeOutputStrings((DOutputBase*)b);
                for (int off = 544; off < 664; off += 24)
                    Module1.StringDestroy((DString*)(b + off));
                Module1.dtsErrorInfo_destruct((dtsErrorInfo*)(b + 8));
                Module1.delete(m_job);
                // Nulling m_job makes a second freeJob skip the native release.
                m_job = null;
            }
            // These run even when no native job existed, and the object counter is decremented
            // either way.
            m_pResults = null;
            m_pObjParentResults = null;
            ApiObjectCounter.OnDelete(ApiObjectCounter.ApiObjectType.otSearchReportJob);
        }
    }
}
