/*
 * Fills a native conversion job from this object's fields, runs it, and copies the detected type,
 * the output string and the errors back into managed fields. Execute calls makeJob first and then
 * works only through m_convertJob, setting input, hits, options, strings, hit-by-word sets and
 * output settings before running. freeJob releases the members of that block at fixed byte
 * offsets, then deletes the block and clears the field.
 */
namespace evveVan.Engine
{
    public partial class FileConverter
    {
        public FileConverter()
        {
            // Each new converter is recorded by ApiObjectCounter under its own type.
            ApiObjectCounter.OnCreate(ApiObjectCounter.ApiObjectType.otFileConverter);
        }

        /// <summary>
        /// Converts the input to the output format; false when the conversion failed (see Errors).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Execute()
        {
            makeJob();
            DFileConvertJob* job = m_convertJob;
            // The job pointer is reused as the output part, so the output calls below write into
            // the same native block as the job settings.
            DOutputBase* output = (DOutputBase*)job;
            Module1.PrepareOutputJob(output);
            Module1.SetConvertJobInput(job, m_InputFile, m_InputText, m_InputBytes, m_InputStream, m_InputTypeId);
            Module1.SetConvertJobDocId(job, m_InputDocId);
            // Pinning a null m_Hits gives a null pointer, so SetHits then receives a null pointer
            // and a count of 0.
            fixed (int* hits = m_Hits)
                Module1.SetHits(job, hits, m_Hits != null ? m_Hits.Length : 0);
            Module1.SetFileConvertOption(job, (int)m_Flags);
            Module1.SetConvertJobExtractionOptions(job, m_ExtractionOptions);
            // Each of these calls receives both the job's own string member and the matching field
            // of m_job.
            Module1.SetStringProperty(&job->m_sAlphabetLocation, m_AlphabetLocation, &job->m_job.alphabetLocation);
            Module1.SetStringProperty(&job->m_sIndexRetrievedFrom, m_IndexRetrievedFrom, &job->m_job.indexRetrievedFrom);
            Module1.SetStringProperty(&job->m_sBaseHRef, m_BaseHRef, &job->m_job.baseHRef);
            Module1.SetStringProperty(&job->m_sDocTypeTag, m_DocTypeTag, &job->m_job.docTypeTag);
            Module1.SetStringProperty(&job->m_sHtmlHead, m_HtmlHead, &job->m_job.htmlHead);
            Module1.SetStringProperty(&job->m_sInputFields, m_InputFields, &job->m_job.inputFields);
            Module1.StringSetPropertyAdd(&job->m_hitsByWord, m_HitsByWord);
            // The field points at the string set's slot only when m_HitsByWord is non-null;
            // otherwise it is 0.
            job->m_job.hitsByWord = m_HitsByWord != null ? job->m_hitsByWord.Set.PSlot : 0;
            job->m_job.timeoutSeconds = m_TimeoutSeconds;
            Module1.SetOutputFormat(output, (int)m_OutputFormat);
            Module1.SetOutputStrings(output, m_OutputFile, m_BeforeHit, m_AfterHit, m_Header, m_Footer);
            Module1.SetOutputTo(output, m_bOutputToString, m_OutputStringMaxSize);
            // A nonzero result means failure, which becomes the false returned at the end.
            int failed = Module1.ExecuteConvertJob(job);
            // The detected type is read whether or not the run succeeded.
            m_DetectedTypeId = Module1.GetConvertJobTypeId(job);
            if (m_bOutputToString)
                m_OutputString = Module1.TakeOutputString(output);
            // A fresh JobErrorInfo is made on each run, so messages from an earlier Execute do not
            // carry over.
            m_Errors = new JobErrorInfo();
            m_Errors.Copy(Module1.GetJobErrorInfo((DJobBase*)job));
            return failed == 0;
        }

        /// <summary>
        /// Frees the native conversion job and what it owns.
        /// </summary>
        private unsafe void freeJob()
        {
            // Returns at once when no job exists, so repeated calls do nothing.
            if (m_convertJob == null)
                return;
            byte* job = (byte*)m_convertJob;
            Module1.StringDestroy((DString*)(job + 1080));
            Module1.StringDestroy((DString*)(job + 1104));
            Module1.StringDestroy((DString*)(job + 1128));
            Module1.FreeMemoryStream((MemoryInputStreamPtr*)(job + 1152));
            // Offsets 1160, 1184, 1208 and 1232 are visited, so this loop destroys four strings.
            for (int off = 1160; off < 1256; off += 24)
                Module1.StringDestroy((DString*)(job + off));
            Module1.StringSetClear((DStringSet*)(job + 1256));
            Module1.DestroyIntArray((IntArray*)(job + 3112));
            Module1.FreeOutputStrings((DOutputBase*)job);
            Module1.FreeExtractionStrings((DExtractionOptions*)(job + 792));
            Module1.dtsErrorInfo_destruct((dtsErrorInfo*)(job + 8));
            // The block is deleted only after the members inside it have been released.
            Module1.delete(job);
            // Clearing the field makes the next freeJob call return early.
            m_convertJob = null;
        }
    }
}
