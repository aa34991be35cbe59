/*
 * Indexes documents given through a DataSource subclass with IndexJob, then searches the index to
 * check what it stored. Docs hands out one document per action and records the id the engine
 * assigns each, so results can be matched to inputs. Per-document errors are expected to be
 * skipped and reported. An exception from the source, or a stream that cannot be read, fails the
 * whole job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using evveVan.Engine;
using Xunit;

namespace Tests
{
	public class DataSourceTests : TempFolder
	{
		// A data source over a list of documents, each set up by an action; records the DocId the
		// engine gives each document.
		class Docs : DataSource
		{
			readonly Action<DataSource>[] items;
			int next;
			public List<int> Ids = new List<int>();

			public Docs(params Action<DataSource>[] items)
			{
				this.items = items;
			}

			public override bool GetNextDoc()
			{
				// By the time the next document is asked for, the previous one has its DocId, so
				// it is recorded here. The final call, which returns false, records the last one.
				if (next > 0)
					Ids.Add(DocId);
				if (next == items.Length)
					return false;
				// Every property is reset before the action runs, so nothing set for one document
				// carries over to the next.
				DocText = DocFields = DocError = DocDisplayName = null;
				DocBytes = null;
				DocStream = null;
				HaveDocBytes = WasDocError = false;
				DocModifiedDate = DocCreatedDate = null;
				items[next++](this);
				return true;
			}

			public override bool Rewind()
			{
				// Starts again from the first action and drops the recorded ids so a second pass
				// records afresh.
				next = 0;
				Ids.Clear();
				return true;
			}
		}

		// A stream that fails when it is read.
		class Unreadable : MemoryStream
		{
			public override int Read(byte[] buffer, int offset, int count)
			{
				throw new IOException("The stream is unreadable");
			}
		}

		static bool Index(string index, DataSource source, out JobErrorInfo errors)
		{
			// Creates the index and adds the documents in one run, storing only Author for return
			// with results. The errors are read before the job is disposed.
			using (var job = new IndexJob { IndexPath = index, ActionCreate = true, ActionAdd = true, DataSourceToIndex = source })
			{
				job.StoredFields.Add("Author");
				bool ok = job.Execute();
				errors = job.Errors;
				return ok;
			}
		}

		static string[] Messages(JobErrorInfo errors)
		{
			return Enumerable.Range(0, errors.Count).Select(errors.Message).ToArray();
		}

		// The items a search of the index finds.
		static SearchResultsItem[] Found(string index, string request)
		{
			using (var job = Search(request, index))
			{
				Assert.True(job.Execute());
				var items = new List<SearchResultsItem>();
				// GetNthDoc returns false past the last result, which ends the loop.
				for (int i = 0; job.Results.GetNthDoc(i); i++)
					items.Add(job.Results.CurrentItem);
				return items.ToArray();
			}
		}

		[Fact]
		public void DocumentsAsTextBytesAndStreamAreIndexedAndFound()
		{
			string index = Path.Combine(root, "ix");
			var modified = new DateTime(2020, 5, 6, 7, 8, 9);
			string file = Path.Combine(root, "four.txt");
			File.WriteAllText(file, "epsilon");
			var source = new Docs(
				d => { d.DocName = "mem://one"; d.DocText = "alpha beta"; d.DocFields = "Author=Ann Smith\tDept=sales"; d.DocModifiedDate = modified; },
				d => { d.DocName = ""; },
				d => { d.DocName = "mem://two"; d.HaveDocBytes = true; d.DocBytes = Encoding.UTF8.GetBytes("gamma"); },
				d => { d.DocName = "mem://three"; d.DocStream = new MemoryStream(Encoding.UTF8.GetBytes("delta alpha")); d.DocDisplayName = "Three"; },
				d => { d.DocName = file; d.DocIsFile = true; d.DocTypeId = 3; });
			JobErrorInfo errors;
			Assert.True(Index(index, source, out errors));
			Assert.Equal(0, errors.Count);
			// Five documents but four distinct positive ids: the item with an empty name is not
			// expected to get one of its own.
			Assert.Equal(4, source.Ids.Distinct().Count(id => id > 0));

			Assert.Equal(new[] { "mem://one", "mem://three" }, Found(index, "alpha").Select(i => i.Filename));
			Assert.Equal(new[] { "mem://two" }, Found(index, "gamma").Select(i => i.Filename));
			// DocFields holds tab-separated name=value pairs. sales and smith come from different
			// fields, yet one document matches both.
			SearchResultsItem one = Found(index, "sales smith").Single();
			// Both fields are searched; only the StoredFields one is stored.
			Assert.Equal(new object[] { "mem://one", modified, "Ann Smith", null, source.Ids[0] },
				new object[] { one.Filename, one.ModifiedDate, one.UserFields["Author"], one.UserFields["Dept"], one.DocId });
			Assert.Equal("Three", Found(index, "delta").Single().DisplayName);
			SearchResultsItem four = Found(index, "epsilon").Single();
			// A document read from disk keeps its path as name and the type id it was given.
			Assert.Equal(new object[] { file, (TypeId)3 }, new object[] { four.Filename, four.TypeId });
		}

		[Fact]
		public void DocumentErrorsAreSkippedAndReportedAndAThrowEndsTheJob()
		{
			string index = Path.Combine(root, "ix");
			var source = new Docs(
				d => { d.DocName = "mem://one"; d.DocText = "one"; },
				d => { d.DocName = "mem://two"; d.WasDocError = true; d.DocError = "Unable to read two"; },
				d => { d.DocName = Path.Combine(root, "missing.txt"); d.DocIsFile = true; },
				d => { d.DocName = "mem://three"; d.DocText = "three"; });
			JobErrorInfo errors;
			Assert.True(Index(index, source, out errors));
			Assert.Contains(Messages(errors), m => m.Contains("Unable to read two"));
			Assert.Contains(Messages(errors), m => m.Contains("missing.txt"));
			// The failed document and the missing file are skipped and reported, so only one and
			// three are listed and the job still succeeds.
			Assert.Equal("mem://one\nmem://three\n", List(index, ListIndexFlags.dtsListIndexFiles));

			var failing = new Docs(
				d => { d.DocName = "mem://four"; d.DocText = "four"; },
				d => { throw new InvalidOperationException("The source is gone"); });
			// An exception thrown by GetNextDoc makes the job fail with the data source exception
			// code.
			Assert.False(Index(Path.Combine(root, "other"), failing, out errors));
			Assert.Contains(Messages(errors), m => m.Contains("The source is gone"));
			Assert.Contains(Enumerable.Range(0, errors.Count).Select(errors.Code), c => c == (int)ErrorCodes.dtsErDataSourceException);

			// A stream that throws when read also fails the job, and the stream's message is
			// reported.
			Assert.False(Index(Path.Combine(root, "third"), new Docs(d => { d.DocName = "mem://five"; d.DocStream = new Unreadable(); }), out errors));
			Assert.Contains(Messages(errors), m => m.Contains("The stream is unreadable"));
		}
	}
}
