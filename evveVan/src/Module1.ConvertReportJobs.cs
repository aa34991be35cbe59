// Module1: the native side of conversion and report jobs: the output strings of DOutputBase and
// its output-to-string capture, conversion input and extraction options, and the engine runs.
// Addresses live in 4-byte slots, as in the rest of Module1.
internal partial class Module1
{
    /// <summary>
    /// Sets property to s.
    /// </summary>
    internal static unsafe void PutStringProperty(DStringProperty* property, string s)
    {
        fixed (char* w = s)
            SetStringPropertyText(property, w);
    }

    /// <summary>
    /// Sets property to s and points the engine's slot at its text (0 for null).
    /// </summary>
    internal static unsafe void SetStringProperty(DStringProperty* property, string s, int* slot)
    {
        PutStringProperty(property, s);
        *slot = s == null ? 0 : property->Str.ValueSlot;
    }

    // ---- Output jobs (DOutputBase).

    internal static unsafe void SetOutputStrings(DOutputBase* output, string outputFile, string beforeHit, string afterHit, string header, string footer)
    {
        dtsOutputInfo* info = &output->m_outputInfo;
        SetStringProperty(&output->m_outputFile, outputFile, &info->outputFile);
        SetStringProperty(&output->m_beforeHit, beforeHit, &info->beforeHit);
        SetStringProperty(&output->m_afterHit, afterHit, &info->afterHit);
        SetStringProperty(&output->m_header, header, &info->header);
        SetStringProperty(&output->m_footer, footer, &info->footer);
    }

    /// <summary>
    /// Output to a string of at most maxLen bytes (0: no limit), or else to the output file.
    /// </summary>
    internal static unsafe void SetOutputTo(DOutputBase* output, bool toString, int maxLen)
    {
        if (toString)
        {
            SetOutputToString(output, maxLen);
            return;
        }
        output->m_outputTo = 0;
        UpdateOutputInfo(output);
    }

    /// <summary>
    /// The output the engine made to a string, kept in the job's string at +124; null when the
    /// engine made none.
    /// </summary>
    internal static unsafe string TakeOutputString(DOutputBase* output)
    {
        void* hString = (void*)output->m_outputInfo.outputString;
        output->m_outputInfo.outputString = 0;
        StringAssignFromHandle(&output->m_outputString, hString, 1);
        return hString != null ? ToNetString(&output->m_outputString) : null;
    }

    internal static unsafe void FreeOutputStrings(DOutputBase* output)
    {
        StringDestroy(&output->m_outputString);
        StringDestroy((DString*)&output->m_outputFile);
        StringDestroy((DString*)&output->m_beforeHit);
        StringDestroy((DString*)&output->m_afterHit);
        StringDestroy((DString*)&output->m_header);
        StringDestroy((DString*)&output->m_footer);
    }

    // ---- File conversion jobs.

    /// <summary>
    /// The input of a conversion: text if given, else bytes, else the stream's bytes, else the
    /// file; memory input goes to the engine through the job's memory stream at +1152.
    /// </summary>
    internal static unsafe void SetConvertJobInput(DFileConvertJob* job, string file, string text, byte[] bytes, System.IO.Stream stream, int typeId)
    {
        SetStringProperty(&job->m_sInputFile, file, &job->m_job.inputFile);
        FreeMemoryStream(&job->m_input);
        if (text == null && (bytes == null || bytes.Length == 0) && stream != null)
        {
            System.IO.MemoryStream copy = new System.IO.MemoryStream();
            stream.CopyTo(copy);
            bytes = copy.ToArray();
        }
        sbyte* name = (sbyte*)job->m_job.inputFile;
        if (text != null)
        {
            fixed (byte* p = System.Text.Encoding.UTF8.GetBytes(text + "\0"))
                SetInputText(job, (sbyte*)p, name, typeId);
        }
        else if (bytes != null && bytes.Length > 0)
        {
            fixed (byte* p = bytes)
                SetConvertJobInputBytes(job, (sbyte*)p, bytes.Length, name, typeId);
        }
        DMemoryInputStream* mem = (DMemoryInputStream*)*(int*)&job->m_input;
        job->m_job.inputBytes = mem != null ? *(int*)((byte*)mem + 1872) : 0;
        job->m_job.inputBytesLength = mem != null ? *(int*)((byte*)mem + 1884) : 0;
        SetConvertJobType(job, typeId);
    }

    /// <summary>
    /// Copies the extraction options into the job's own DExtractionOptions at +792, whose strings
    /// live as long as the job; null clears them.
    /// </summary>
    internal static unsafe void SetConvertJobExtractionOptions(DFileConvertJob* job, evveVan.Engine.ExtractionOptions o)
    {
        if (o == null)
        {
            *(int*)((byte*)job + 776) = 0;
            return;
        }
        DExtractionOptions* opts = (DExtractionOptions*)((byte*)job + 792);
        dtsExtractionOptions* e = &opts->m_extractionOptions;
        e->structSize = 52;
        SetExtractionOptionsFlags(opts, (int)o.Flags);
        SetStringProperty(&opts->m_outputLocation, o.OutputLocation, &e->outputLocation);
        SetStringProperty(&opts->m_outputReference, o.OutputReference, &e->outputReference);
        SetStringProperty(&opts->m_outputFileListName, o.OutputFileListName, &e->outputFileListName);
        SetStringProperty(&opts->m_filenamePrefix, o.FilenamePrefix, &e->filenamePrefix);
        SetStringProperty(&opts->m_unnamedAttachmentLinkText, o.UnnamedAttachmentLinkText, &e->unnamedAttachmentLinkText);
        SetStringProperty(&opts->m_allowedExtensions, o.AllowedExtensions, &e->allowedExtensions);
        SetStringProperty(&opts->m_defaultExtension, o.DefaultExtension, &e->defaultExtension);
        SetConvertJobExtractionOptions(job, opts);
    }

    internal static unsafe void FreeExtractionStrings(DExtractionOptions* opts)
    {
        for (int off = 0; off < 168; off += 24)
            StringDestroy((DString*)((byte*)opts + off));
    }

    /// <summary>
    /// Runs the conversion; the engine's error code (0 when it succeeded).
    /// </summary>
    internal static unsafe int ExecuteConvertJob(DFileConvertJob* job)
    {
        short result = 0;
        dtssConvertFile2(&job->m_job, &result);
        SetJobDone((DJobBase*)job, result);
        return result;
    }

    // ---- Report jobs.

    internal static unsafe void SetReportStrings(DSearchReportJob* job, string fileHeader, string fileFooter, string contextHeader, string contextFooter, string contextSeparator)
    {
        dtsSearchReportJob* r = &job->m_job;
        SetStringProperty(&job->m_fileHeader, fileHeader, &r->fileHeader);
        SetStringProperty(&job->m_fileFooter, fileFooter, &r->fileFooter);
        SetStringProperty(&job->m_contextHeader, contextHeader, &r->contextHeader);
        SetStringProperty(&job->m_contextFooter, contextFooter, &r->contextFooter);
        SetStringProperty(&job->m_contextSeparator, contextSeparator, &r->contextSeparator);
    }

    /// <summary>
    /// Reports on the results with the selections of the job's bit vector at +856; the engine's
    /// error code (0 when it succeeded).
    /// </summary>
    internal static unsafe int ExecuteReportJob(DSearchReportJob* job, DSearchResults* results)
    {
        dtsSearchReportJob* r = &job->m_job;
        r->selection = *(int*)((byte*)job + 856);
        r->selectionCount = *(int*)((byte*)job + 860);
        r->result = 0;
        MakeReport((dtsSearchResults*)results, r);
        SetJobDone((DJobBase*)job, r->result);
        return r->result;
    }
}
