/*
 * Builds small indexes with the shared Index helper and tests SearchJob, SearchResults,
 * SearchFilter, WordListBuilder and IndexCache on them. The nested Status handler records the
 * indexes searched, the items found and every progress report. It can also veto one item by name,
 * answer CheckForAbort with a set value, or run an action at each item found, which is how the
 * cancel and veto cases are driven. Names walks the results with GetNthDoc, which selects the
 * current document and returns false past the last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using evveVan.Engine;
using Xunit;

namespace Tests
{
	public class SearchTests : TempFolder
	{
		static string[] Names(SearchResults results)
		{
			var names = new List<string>();
			// DocName reads the document that the last successful GetNthDoc selected.
			for (int i = 0; results.GetNthDoc(i); i++)
				names.Add(Path.GetFileName(results.DocName));
			return names.ToArray();
		}

		// Records what the search reports; vetoes items named Veto, answers CheckForAbort with
		// Abort, and runs AtFound (if set) at each item found.
		class Status : ISearchStatusHandler2
		{
			public List<string> Indexes = new List<string>(), Found = new List<string>();
			public List<SearchProgressInfo> Progress = new List<SearchProgressInfo>();
			public string Veto;
			public AbortValue Abort = AbortValue.Continue;
			public Action AtFound;
			public void OnFound(SearchResultsItem item)
			{
				Found.Add(Path.GetFileName(item.Filename));
				// Veto is compared with the bare name; when Veto is null no name matches and
				// nothing is vetoed.
				item.VetoThisItem = Path.GetFileName(item.Filename) == Veto;
				AtFound?.Invoke();
			}
			public void OnSearchingIndex(string index) { Indexes.Add(index); }
			public void OnSearchingFile(string filename) { }
			public AbortValue CheckForAbort() { return Abort; }
			public void OnProgressUpdate(SearchProgressInfo info) { Progress.Add(info); }
		}

		[Fact]
		public void SearchFindsTheDocumentsWithEveryWordInEachIndex()
		{
			string one = Index("one", "a.txt", "apple banana apple", "b.txt", "apple cherry", "c.txt", "bananas");
			string two = Index("two", "d.txt", "Banana bread and apple pie");
			var status = new Status();
			using (var job = Search("apple ban*", one, two))
			{
				job.MaxFilesToRetrieve = 1;
				job.StatusHandler = status;
				job.ExecuteInThread();
				Assert.True(job.IsThreadDoneWait(10000));
				Assert.True(job.IsThreadDone());
				Assert.Equal(0, job.Errors.Count);
				Assert.Equal(new[] { one, two }, status.Indexes);
				Assert.Equal(new[] { "a.txt", "d.txt" }, status.Found);
				Assert.Equal(new[] { "a.txt" }, Names(job.Results));
				Assert.Equal(2, job.FileCount);
				Assert.Equal(5, job.HitCount);
				SearchProgressInfo last = status.Progress.Last();
				Assert.Equal(MessageCode.dtsnSearchFound, last.UpdateType);
				// The last report is a found event from index two carrying the running totals of 2
				// files and 5 hits.
				Assert.Equal(new object[] { two, "d.txt", 2u, 5u }, new object[] { last.IndexPath, Path.GetFileName(last.File.Name), last.TotalFileCount, last.TotalHitCount });
			}
			using (var job = new SearchJob { Request = "apple", StatusHandler = status = new Status() })
			{
				// Searching an unindexed folder directly; the last progress report counts its
				// three files as FilesToSearch.
				job.FoldersToSearch.Add(Path.Combine(root, "one-docs"));
				Assert.True(job.Execute());
				Assert.Equal(3u, status.Progress.Last().FilesToSearch);
			}
		}

		[Fact]
		public void ResultsDescribeEachDocumentFound()
		{
			// KIWI matches kiwi regardless of case. In a.txt the words are numbered from 0, so the
			// hits are at positions 2 and 5 out of 6 words, and the first line becomes the title.
			string index = Index("ix", "a.txt", "First line\nkiwi and more kiwi", "b.txt", "no fruit here", "c.txt", "<html>kiwi</html>");
			using (var job = Search("KIWI", index))
			{
				Assert.True(job.Execute());
				SearchResults results = job.Results;
				Assert.Equal(2, results.Count);
				Assert.Equal(3, results.TotalHitCount);
				Assert.Equal("KIWI", results.Request);
				Assert.True(results.GetNthDoc(0));
				Assert.Equal(new object[] { "a.txt", 2, new[] { 2, 5 } }, new object[] { Path.GetFileName(results.DocName), results.DocHitCount, results.DocHits });
				SearchResultsItem item = results.CurrentItem;
				string file = Path.Combine(root, "ix-docs", "a.txt");
				Assert.Equal(file, item.Filename);
				Assert.Equal(new object[] { "a.txt", "First line", (int)new FileInfo(file).Length, index, 0, 6, 2, 100, (TypeId)1 },
					new object[] { item.ShortName, item.Title, item.Size, item.IndexRetrievedFrom, item.WhichIndex, item.WordCount, item.Score, item.ScorePercent, item.TypeId });
				// Location may end with a separator, so it is trimmed before comparing.
				Assert.Equal(Path.GetDirectoryName(file), item.Location.TrimEnd('/', '\\'));
				Assert.Equal(new[] { 2, 5 }, item.Hits);
				// The modified date is allowed to differ from the file's write time by up to two
				// seconds.
				Assert.True(Math.Abs((item.ModifiedDate - File.GetLastWriteTime(file)).TotalSeconds) < 2);
				Assert.Contains(file, results.DocDetails.Split('\t'));
				Assert.False(results.GetNthDoc(2));
				Assert.True(results.GetNthDoc(1));
				// c.txt, with one hit against a.txt's two, is expected at 50 percent.
				Assert.Equal(new object[] { "c.txt", 50, (TypeId)3 }, new object[] { results.CurrentItem.ShortName, results.CurrentItem.ScorePercent, results.CurrentItem.TypeId });
				Assert.Equal(2, results.Count);
				Assert.True(results.GetNthDoc(0));
				Assert.Equal("a.txt", results.CurrentItem.ShortName);
				results.Empty();
				// After Empty the current item's fields are cleared and Count drops to 0.
				Assert.Null(results.CurrentItem.ShortName);
				Assert.Equal(0, results.Count);
			}
		}

		[Fact]
		public void FiltersSelectDocumentsAndLimitSearches()
		{
			// The four documents are filter items 1 to 4.
			string index = Index("ix", "a.txt", "plum", "b.txt", "plum pear", "c.txt", "plum", "d.txt", "pear");
			string file = Path.Combine(root, "filter.txt");
			using (var all = new SearchFilter())
			using (var some = new SearchFilter())
			using (var read = new SearchFilter())
			{
				Assert.Equal(0, all.AddIndex(index));
				// Adding the same index again gives the same slot 0, and IndexCount stays 1.
				Assert.Equal(0, all.AddIndex(index));
				all.SelectAll(0);
				Assert.Equal(new[] { 1, 2, 3, 4 }, all.GetItems(0));
				some.AddIndex(index);
				// Selecting items 2 to 3 and taking them out of all leaves 1 and 4; Or then
				// restores all four.
				some.SelectItems(0, 2, 3, true);
				all.AndNot(some);
				Assert.Equal(new[] { 1, 4 }, all.GetItems(0));
				all.Or(some);
				some.SelectAll(0);
				Assert.True(all.Equals(some));
				some.SelectNone(0);
				all.And(some);
				Assert.Empty(all.GetItems(0));
				Assert.Equal(1, all.IndexCount);

				some.SelectItems(0, 1, 2, true);
				Assert.True(some.Write(file));
				Assert.True(read.Read(file));
				Assert.True(read.Equals(some));
				// Reading a file that does not exist returns false.
				Assert.False(read.Read(Path.Combine(root, "none.txt")));
				using (var job = Search("plum", index))
				{
					job.SetFilter(some);
					job.WantResultsAsFilter = true;
					Assert.True(job.Execute());
					// plum is in a, b and c, but the filter holding items 1 and 2 limits the
					// results to a and b.
					Assert.Equal(new[] { "a.txt", "b.txt" }, Names(job.Results));
					Assert.Equal(new[] { 1, 2 }, job.ResultsAsFilter.GetItems(0));
					// The filter returned by ResultsAsFilter is disposed by the test.
					job.ResultsAsFilter.Dispose();
				}
			}
		}

		[Fact]
		public void WordListsListTheWordsOfAnIndex()
		{
			string index = Index("ix", "a.txt", "fig grape grape", "b.txt", "lime grape", "c.txt", "fig");
			using (var words = new WordListBuilder())
			using (var filter = new SearchFilter())
			{
				Assert.False(words.OpenIndex(Path.Combine(root, "none")));
				Assert.Equal(ErrorCodes.dtsErAccIndex, words.LastError);
				Assert.True(words.OpenIndex(index));
				// fig occurs once in each of a and c, grape three times over a and b, and lime
				// once.
				Assert.Equal(3, words.ListWords("", 0));
				Assert.Equal(new object[] { "fig", 2, 2, "" }, new object[] { words.GetNthWord(0), words.GetNthWordCount(0), words.GetNthWordDocCount(0), words.GetNthWordField(0) });
				Assert.Equal("", words.GetNthWord(3));
				// Sorting by count, descending, gives grape (3), fig (2), lime (1).
				Assert.True(words.Sort(SortFlags.dtsSortByCount | SortFlags.dtsSortDescending));
				Assert.Equal(new[] { "grape", "fig", "lime" }, Enumerable.Range(0, words.Count).Select(words.GetNthWord));
				Assert.Equal(2, words.ListWords("g", 0));
				Assert.Equal("grape", words.GetNthWord(0));
				Assert.Equal(2, words.ListMatchingWords("*i*", 0, 0, 0));
				Assert.Equal(new[] { "fig", "lime" }, new[] { words.GetNthWord(0), words.GetNthWord(1) });
				filter.AddIndex(index);
				filter.SelectItems(0, 2, 3, true);
				// With only items 2 and 3 (b and c) selected, grape is counted once, from b.
				words.SetFilter(filter);
				words.ListWords("", 0);
				Assert.Equal(new[] { "fig", "grape", "lime" }, Enumerable.Range(0, words.Count).Select(words.GetNthWord));
				Assert.Equal(1, words.GetNthWordCount(1));
				Assert.Equal(0, words.ListFields());
				words.CloseIndex();
				// After CloseIndex, listing finds nothing and reports the access-index error.
				Assert.Equal(0, words.ListWords("", 0));
				Assert.Equal(ErrorCodes.dtsErAccIndex, words.LastError);
			}
		}

		[Fact]
		public void AnIndexCacheKeepsSearchedIndexesOpen()
		{
			string one = Index("one", "a.txt", "melon");
			string two = Index("two", "b.txt", "melon");
			// The cache holds at most one open index; after each search one stays open and none is
			// in use.
			using (var cache = new IndexCache(1))
			{
				Assert.Equal(0, cache.OpenIndexCount);
				foreach (string index in new[] { one, two })
				{
					using (var job = Search("melon", index))
					{
						job.SetIndexCache(cache);
						Assert.True(job.Execute());
						Assert.Equal(1, job.FileCount);
					}
					Assert.Equal(new[] { 1, 0 }, new[] { cache.OpenIndexCount, cache.InUseCount });
				}
				// two, updated within the same second, is opened again.
				Index("two", "c.txt", "melon");
				using (var job = Search("melon", two))
				{
					job.SetIndexCache(cache);
					Assert.True(job.Execute());
					// A FileCount of 2 shows the rebuilt index is read, with b.txt and c.txt, not
					// the cached copy.
					Assert.Equal(2, job.FileCount);
				}
			}
		}

		[Fact]
		public void FailedCancelledAndVetoedSearches()
		{
			string index = Index("ix", "a.txt", "pear", "b.txt", "pear", "c.txt", "pear", "d.txt", "pear");
			using (var job = Search("pear", Path.Combine(root, "none")))
			{
				Assert.False(job.Execute());
				Assert.Equal((int)ErrorCodes.dtsErAccIndex, job.Errors.Code(0));
				Assert.Equal(0, job.Results.Count);
			}
			using (var job = Search(" ", index))
			{
				Assert.False(job.Execute());
				Assert.Equal((int)ErrorCodes.dtsErSearchRequestEmpty, job.Errors.Code(0));
			}
			using (var job = Search("pear", index))
			{
				// A handler that answers Cancel from the start still lets Execute return true, but
				// records the interrupted error and keeps no results.
				job.StatusHandler = new Status { Abort = AbortValue.Cancel };
				Assert.True(job.Execute());
				Assert.Equal((int)ErrorCodes.dtsErIxInterrupted, job.Errors.Code(0));
				Assert.Equal(0, job.Results.Count);
			}
			// AbortThread (a Cancel) stops the search before the next index and keeps what was found.
			using (var job = Search("pear", index, Index("two", "e.txt", "pear")))
			{
				var status = new Status();
				status.AtFound = job.AbortThread;
				job.StatusHandler = status;
				Assert.True(job.Execute());
				Assert.Equal(new[] { index }, status.Indexes);
				Assert.Equal(4, job.Results.Count);
			}
			using (var job = Search("pear", index))
			{
				var status = new Status { Veto = "b.txt" };
				job.StatusHandler = status;
				// b.txt is reported and vetoed, so it does not count toward AutoStopLimit. The
				// search stops after a.txt and c.txt and never reports d.txt.
				job.AutoStopLimit = 2;
				Assert.True(job.Execute());
				Assert.Equal(new[] { "a.txt", "b.txt", "c.txt" }, status.Found);
				Assert.Equal(new[] { "a.txt", "c.txt" }, Names(job.Results));
				Assert.Equal(2, job.FileCount);
			}
		}
	}
}
