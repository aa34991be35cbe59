/*
 * Tests the index engine's IndexJob and ListIndexJob on small text folders written into the test's
 * temp folder. Each test builds or updates an index, runs it, and checks the outcome through
 * ListIndexJob output collected by Files or List. The nested Status handler records every progress
 * step and the name of each file reported. It can also be told to cancel through CheckForAbort or
 * to run an action at each file, which is how the cancel and threading tests stop or hold a job
 * partway through. Failures are checked through the job's Errors collection: code, message and
 * first argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using evveVan.Engine;
using Xunit;

namespace Tests
{
	public class IndexJobTests : TempFolder
	{
		/// <summary>
		/// Returns the bare file names an index holds, sorted so assertions don't depend on the
		/// engine's order; RemoveEmptyEntries drops the empty piece after the final newline of the
		/// listing.
		/// </summary>
		static string[] Files(string index)
		{
			return List(index, ListIndexFlags.dtsListIndexFiles).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(Path.GetFileName).OrderBy(f => f).ToArray();
		}

		// Records progress; answers CheckForAbort with Abort once a file has been read, and runs
		// OnFile (if set) at each file.
		class Status : IIndexStatusHandler
		{
			/// <summary>
			/// File names in the order they were reported at step 7, the only step that is treated
			/// as carrying a file.
			/// </summary>
			public List<string> Files = new List<string>();
			public List<IndexingStep> Steps = new List<IndexingStep>();
			/// <summary>
			/// The answer CheckForAbort gives once at least one file has been reported.
			/// </summary>
			public AbortValue Abort = AbortValue.Continue;
			public Action OnFile;
			public void OnProgressUpdate(IndexProgressInfo info)
			{
				Steps.Add(info.Step);
				if (info.Step == (IndexingStep)7)
				{
					Files.Add(info.File.Name);
					if (OnFile != null)
						OnFile();
				}
			}
			public AbortValue CheckForAbort()
			{
				// Before the first file is reported the answer is Continue whatever Abort holds,
				// so a Cancel set up front still lets one file through; the cancel test expects
				// exactly c.txt.
				return Files.Count > 0 ? Abort : AbortValue.Continue;
			}
		}

		/// <summary>
		/// The include filter drops c.log and the exclude filter b* drops b.txt, leaving only
		/// a.txt; with CreateCaseSensitive the listed words keep Alpha's capital.
		/// </summary>
		[Fact]
		public void CreateAddsTheFilesOfTheFoldersWithTheirWords()
		{
			string docs = Folder("docs", "a.txt", "Alpha beta", "b.txt", "Gamma", "c.log", "delta");
			string index = Path.Combine(root, "ix");
			using (var job = Create(index, docs))
			{
				job.IncludeFilters.Add("*.txt");
				job.ExcludeFilters.Add("b*");
				job.CreateCaseSensitive = true;
				Assert.True(job.Execute());
				Assert.Equal(0, job.Errors.Count);
			}
			Assert.Equal(new[] { "a.txt" }, Files(index));
			Assert.Equal("Alpha\nbeta\n", List(index, ListIndexFlags.dtsListIndexWords));
		}

		/// <summary>
		/// The index starts with a, b and c. Then a is rewritten, d is added, c is deleted from
		/// disk and b is named in the remove list, while e comes in by merge. The expected words
		/// are five, four, one and uno, so two and three leave with their files.
		/// </summary>
		[Fact]
		public void UpdateAddsRemovesCompressesVerifiesAndMerges()
		{
			string docs = Folder("docs", "a.txt", "one", "b.txt", "two", "c.txt", "three");
			string index = Path.Combine(root, "ix"), other = Path.Combine(root, "other");
			using (var job = Create(index, docs))
				Assert.True(job.Execute());
			using (var job = Create(other, Folder("more", "e.txt", "five")))
				Assert.True(job.Execute());

			File.WriteAllText(Path.Combine(docs, "a.txt"), "uno one");
			File.WriteAllText(Path.Combine(docs, "d.txt"), "four");
			File.Delete(Path.Combine(docs, "c.txt"));
			string removeList = Path.Combine(root, "remove.lst");
			// The remove list holds one full path per line.
			File.WriteAllText(removeList, Path.Combine(docs, "b.txt") + "\n");
			// No ActionCreate here, so the job updates the existing index rather than building a
			// new one.
			using (var job = new IndexJob { IndexPath = index, ActionAdd = true, ActionRemoveListed = true, ToRemoveListName = removeList,
				ActionRemoveDeleted = true, ActionCompress = true, ActionVerify = true, ActionMerge = true })
			{
				// Single files are given instead of folders, so only a.txt and d.txt are read
				// again.
				job.FoldersToIndex.Add(Path.Combine(docs, "a.txt"));
				job.FoldersToIndex.Add(Path.Combine(docs, "d.txt"));
				job.IndexesToMerge.Add(other);
				Assert.True(job.Execute());
			}
			Assert.Equal(new[] { "a.txt", "d.txt", "e.txt" }, Files(index));
			Assert.Equal("five\nfour\none\nuno\n", List(index, ListIndexFlags.dtsListIndexWords));
		}

		[Fact]
		public void ProgressReachesTheHandlerAndItsAnswerStopsTheJob()
		{
			string index = Path.Combine(root, "ix"), other = Path.Combine(root, "other");
			using (var job = Create(other, Folder("fifth", "e.txt", "five")))
				Assert.True(job.Execute());
			var status = new Status();
			using (var job = Create(index, Folder("docs", "a.txt", "one", "b.txt", "two")))
			{
				job.ActionMerge = true;
				job.IndexesToMerge.Add(other);
				job.ActionVerify = true;
				job.StatusHandler = status;
				Assert.True(job.Execute());
			}
			// Files merged from the other index are not reported at step 7, so only a.txt and
			// b.txt appear.
			Assert.Equal(new[] { "a.txt", "b.txt" }, status.Files);
			Assert.Contains(IndexingStep.ixStepMergingIndexes, status.Steps);
			Assert.Contains(IndexingStep.ixStepVerifyingIndex, status.Steps);

			// Both stop after the first file: CancelImmediately (from another thread) saves
			// nothing, Cancel keeps the file read.
			string more = Folder("more", "c.txt", "three", "d.txt", "four");
			foreach (var cancel in new[] { AbortValue.CancelImmediately, AbortValue.Cancel })
			{
				status = new Status();
				using (var job = new IndexJob { IndexPath = index, ActionAdd = true, StatusHandler = status })
				{
					job.FoldersToIndex.Add(more);
					// Cancel reaches the job through CheckForAbort. CancelImmediately instead has
					// AbortThreadImmediate called on a separate thread, which is joined before the
					// handler returns.
					if (cancel == AbortValue.Cancel)
						status.Abort = AbortValue.Cancel;
					else
						status.OnFile = () => { var t = new Thread(job.AbortThreadImmediate); t.Start(); t.Join(); };
					// Either way Execute returns false and the first error is the interrupted
					// code.
					Assert.False(job.Execute());
					Assert.Equal((int)ErrorCodes.dtsErIxInterrupted, job.Errors.Code(0));
				}
				Assert.Equal(new[] { "c.txt" }, status.Files);
			}
			// The index holds a.txt and b.txt from the first job, e.txt from the merge, and c.txt
			// kept by the Cancel pass; d.txt was never read.
			Assert.Equal(new[] { "a.txt", "b.txt", "c.txt", "e.txt" }, Files(index));
		}

		[Fact]
		public void ListIndexListsWordsFilesAndFieldsToAStringOrAFile()
		{
			string docs = Folder("docs", "a.txt", "alpha alps beta", "b.txt", "alpha");
			string index = Path.Combine(root, "ix");
			using (var job = Create(index, docs))
				Assert.True(job.Execute());
			// Both alpha and alps match al*. Each line gives the word, its count and its document
			// count, and alpha occurs once in each of two files, so it lists as 2 2.
			Assert.Equal("alpha 2 2\nalps 1 1\n", List(index, ListIndexFlags.dtsListIndexWords | ListIndexFlags.dtsListIndexIncludeCount | ListIndexFlags.dtsListIndexIncludeDocCount, "al*"));
			// With OutputStringMaxSize 8 the expected output is only alpha\n, 6 characters; adding
			// alps\n would make 11.
			Assert.Equal("alpha\n", List(index, ListIndexFlags.dtsListIndexWords, null, 8));

			string output = Path.Combine(root, "files.txt");
			// With OutputFile set, the listing goes to that file as full paths, one per line.
			using (var job = new ListIndexJob { IndexPath = index, ListIndexFlags = ListIndexFlags.dtsListIndexFiles, OutputFile = output })
				Assert.True(job.Execute());
			Assert.Equal(new[] { Path.Combine(docs, "a.txt"), Path.Combine(docs, "b.txt") }, File.ReadAllLines(output));
		}

		[Fact]
		public void AJobThatCannotRunFailsAndSaysWhy()
		{
			string docs = Folder("docs", "a.txt", "one");
			string index = Path.Combine(root, "ix");
			string missing = Path.Combine(root, "missing");

			// The index folder does not exist and ActionCreate is off, so the job can't open an
			// index and the message names its path.
			using (var job = new IndexJob { IndexPath = index, ActionAdd = true })
			{
				job.FoldersToIndex.Add(docs);
				Assert.False(job.Execute());
				Assert.Equal((int)ErrorCodes.dtsErAccIndex, job.Errors.Code(0));
				Assert.Contains(index, job.Errors.Message(0));
			}
			// Creating from a missing folder fails with file-not-found, and the folder is the
			// error's first argument.
			using (var job = Create(index, missing))
			{
				Assert.False(job.Execute());
				Assert.Equal((int)ErrorCodes.dtsErFileNotFound, job.Errors.Code(0));
				Assert.Equal(missing, job.Errors.Arg1(0));
			}
			using (var job = new IndexJob { IndexPath = index, ActionRemoveListed = true, ToRemoveListName = missing })
			{
				Assert.False(job.Execute());
				Assert.Equal((int)ErrorCodes.dtsErAccFile, job.Errors.Code(0));
				Assert.Contains(missing, job.Errors.Message(0));
			}
			using (var job = new ListIndexJob { IndexPath = missing, ListIndexFlags = ListIndexFlags.dtsListIndexWords, OutputToString = true })
			{
				Assert.False(job.Execute());
				Assert.Equal((int)ErrorCodes.dtsErAccIndex, job.Errors.Code(0));
			}
		}

		[Fact]
		public void ExecuteInThreadIsPolledToTheEndAndTheJobRunsOnceAtATime()
		{
			string index = Path.Combine(root, "ix");
			var status = new Status();
			var reading = new ManualResetEvent(false);
			var release = new ManualResetEvent(false);
			// OnFile signals that reading has begun and then blocks until release is set, holding
			// the worker inside the first file while the test checks its state.
			status.OnFile = () => { reading.Set(); release.WaitOne(); };
			using (var job = Create(index, Folder("docs", "a.txt", "one")))
			{
				job.StatusHandler = status;
				job.ExecuteInThread();
				// The 30-second waits keep a broken run from hanging the test.
				Assert.True(reading.WaitOne(30000));
				Assert.False(job.IsThreadDone());
				// A second Execute while the thread runs fails, and its error is appended as the
				// last entry.
				Assert.False(job.Execute());
				Assert.Equal("The job is already running", job.Errors.Message(job.Errors.Count - 1));
				// Released a moment later, while IsThreadDoneWait waits.
				new Thread(() => { Thread.Sleep(200); release.Set(); }).Start();
				Assert.True(job.IsThreadDoneWait(30000));
				Assert.True(job.IsThreadDone());
			}
			Assert.Equal(new[] { "a.txt" }, Files(index));
		}
	}
}
