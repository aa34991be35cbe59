using System;
using System.IO;
using evveVan.Engine;

// Uses evveVan.Engine as a .NET caller of the engine does: the engine's version, then (with a
// folder on the command line) an index of that folder, with its progress, and the index's words;
// then (with words after the index path) the documents that hold them, with their hit counts.
static class Program
{
	// Prints each file as it is indexed.
	class Progress : IIndexStatusHandler
	{
		public void OnProgressUpdate(IndexProgressInfo info)
		{
			if (!string.IsNullOrEmpty(info.File.Fullname) && info.File.WordCount > 0)
				Console.WriteLine("  " + info.File.Fullname + ": " + info.File.WordCount + " words (" + info.PercentDone + "%)");
		}

		public AbortValue CheckForAbort()
		{
			return AbortValue.Continue;
		}
	}

	static int Main(string[] args)
	{
		using (var server = new Server())
		{
			Console.WriteLine("evveVan engine " + server.MajorVersion + "." + server.MinorVersion + " build " + server.Build);
		}
		if (args.Length == 0)
			return 0;

		string index = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "evveVan-example-index");
		Console.WriteLine("Indexing " + args[0] + " into " + index);
		using (var job = new IndexJob { IndexPath = index, ActionCreate = true, ActionAdd = true, StatusHandler = new Progress() })
		{
			job.FoldersToIndex.Add(Path.GetFullPath(args[0]));
			if (!job.Execute())
			{
				for (int i = 0; i < job.Errors.Count; i++)
					Console.WriteLine("Error " + job.Errors.Code(i) + ": " + job.Errors.Message(i));
				return 1;
			}
		}
		using (var list = new ListIndexJob { IndexPath = index, ListIndexFlags = ListIndexFlags.dtsListIndexWords | ListIndexFlags.dtsListIndexIncludeCount, OutputToString = true })
		{
			if (!list.Execute())
				return 1;
			Console.WriteLine("Words (word, count):");
			Console.Write(list.OutputString);
		}
		if (args.Length < 3)
			return 0;
		using (var search = new SearchJob { Request = string.Join(" ", args, 2, args.Length - 2) })
		{
			search.IndexesToSearch.Add(index);
			if (!search.Execute())
				return 1;
			Console.WriteLine("Documents with " + search.Request + ":");
			for (int i = 0; search.Results.GetNthDoc(i); i++)
				Console.WriteLine("  " + search.Results.DocName + ": " + search.Results.DocHitCount + " hits");
		}
		return 0;
	}
}
