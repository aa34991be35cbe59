/*
 * Copies progress data from native status structures into a managed IndexProgressInfo. The first
 * CopyInfo fills the per-file details and the job-wide counters from an indexing progress record.
 * The other two handle verify and merge jobs; they set only the step, the message code and the
 * percentage, so every other member keeps whatever it held before.
 */
using System;
using evveVan.Engine;

class InternalIndexJobUtil
{
    /// <summary>
    /// Indexing step in which the per-file percentage is reported in percentDone2.
    /// </summary>
    private const int FileProgressStep = 7;

    /// <summary>
    /// Converts native strings with Converters.MakeNetString and casts native counts and codes to
    /// the managed unsigned and enum types. Per-file fields are written only when info.File is not
    /// null, while the job-wide fields are written every time.
    /// </summary>
    public static unsafe void CopyInfo(evveVan.Engine.IndexProgressInfo info, dtsIndexProgressInfo* source, sbyte* userFields)
	{
        evveVan.Engine.IndexFileInfo file = info.File;
		if (null != file)
		{
            file.BytesRead = source->bytesRead;
            file.DisplayName = Converters.MakeNetString(source->displayName);
            file.DocId = source->docId;
            file.Fullname = Converters.MakeNetString(source->fullname);
            file.Location = Converters.MakeNetString(source->location);
            file.Name = Converters.MakeNetString(source->name);
            file.OpenFailMessage = Converters.MakeNetString(source->openFailMsg);

            // In step 7 the per-file percentage comes from percentDone2, and in any other step
            // from percentDone. For example, step 7 with percentDone 40 and percentDone2 85 gives
            // the file 85 and the job 40.
            if (source->step == FileProgressStep)
            {
                file.PercentDone = source->percentDone2;
            }
            else
            {
                file.PercentDone = source->percentDone;
            }
                
			file.Size = source->size;
			file.Type = Converters.MakeNetString(source->type);
			file.TypeId = (evveVan.Engine.TypeId)source->typeId;
			file.WordCount = source->wordsInFile;
            file.Flags = (evveVan.Engine.FileInfoFlags) source->fileFlags;
			// Blank native user-field text is stored as an empty string rather than converted.
			if (!Module1.strIsBlank(userFields))
			    file.UserFields = Converters.MakeNetString(userFields);
			else
				file.UserFields = "";
		}
        info.BinaryCount = (uint) source->binaryCount;
        info.BytesReadKB = (uint) source->bytesReadKB;
        info.BytesToIndexKB = (uint) source->bytesToIndexKB;
        info.BytesToIndex64 = (ulong) source->bytesToIndex64;
        info.DocBytesReadKB = (uint) source->docBytesReadKB;
        info.DocBytesRead64 = (ulong) source->docBytesRead64;
        info.DocsInIndex = (uint) source->docsInIndex;
        // The native protected counts feed the managed EncryptedCount and PartiallyEncryptedCount
        // members.
        info.EncryptedCount = (uint) source->protectedCount;
        info.PartiallyEncryptedCount = (uint) source->partiallyProtectedCount;
        info.PartiallyCorruptCount = (uint) source->partiallyCorruptCount;
        info.IndexPath = Converters.MakeNetString(source->indexPath);
        info.IndexPercentFull = source->indexPercentFull;
        info.OpenFailures = (uint) source->openFailCount;
        info.PercentDone = source->percentDone;
        info.Step = (evveVan.Engine.IndexingStep)source->step;
        info.UpdateType = (evveVan.Engine.MessageCode)source->updateType;
        info.WordsInIndex = (uint)source->wordsInIndex;
        info.BytesReadKB = (uint)source->bytesReadKB;
        info.BytesRead64 = (ulong)source->bytesRead64;
        info.FilesToIndex = (uint) source->filesToIndex;
        info.FilesRead = (uint) source->filesRead;
        info.DocsRead = (uint) source->docsRead;
        info.FilesToCheck = (uint) source->filesToCheck;
        info.FilesChecked = (uint) source->filesChecked;
        info.ElapsedSeconds = (uint) source->elapsedSeconds;
        info.EstRemainingSeconds = (uint) source->estRemainingSeconds;
        info.CurrMergePercent = (uint) source->currMergePercent;
    }

    public static unsafe void CopyInfo(evveVan.Engine.IndexProgressInfo info, dtsVerifyStatusInfo* source)
	{
        // A verify record carries only a percentage, so the step and message code are fixed here
        // to mark the update as verification progress.
        info.Step = evveVan.Engine.IndexingStep.ixStepVerifyingIndex;
        info.UpdateType = evveVan.Engine.MessageCode.dtsnIndexVerifyProgress;
        info.PercentDone = source->percentDone;
	}

    public static unsafe void CopyInfo(evveVan.Engine.IndexProgressInfo info, dtsMergeStatusInfo* source)
	{
        // A merge record carries only a percentage, so the step and message code are fixed here to
        // mark the update as merge progress.
        info.Step = evveVan.Engine.IndexingStep.ixStepMergingIndexes;
        info.UpdateType = evveVan.Engine.MessageCode.dtsnIndexMergeJobProgress;
        info.PercentDone = source->percentDone;
    }
}
