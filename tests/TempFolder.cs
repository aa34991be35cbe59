using System;
using System.IO;
using evveVan.Engine;
using MsgKit;
using Xunit;

namespace Tests
{
	// A test class's own temp folder, deleted after each test, and the helpers that write documents,
	// indexes and messages into it.
	public abstract class TempFolder : IDisposable
	{
		protected readonly string root;

		protected TempFolder()
		{
			root = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		// A folder of small text files: name, text, name, text ...
		protected string Folder(string name, params string[] files)
		{
			string dir = Path.Combine(root, name);
			Directory.CreateDirectory(dir);
			for (int i = 0; i < files.Length; i += 2)
				File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
			return dir;
		}

		protected static IndexJob Create(string index, params string[] folders)
		{
			var job = new IndexJob { IndexPath = index, ActionCreate = true, ActionAdd = true };
			job.FoldersToIndex.AddRange(folders);
			return job;
		}

		// An index (root/name) of a folder of small text files (root/name-docs).
		protected string Index(string name, params string[] files)
		{
			string index = Path.Combine(root, name);
			using (var job = Create(index, Folder(name + "-docs", files)))
				Assert.True(job.Execute());
			return index;
		}

		protected static SearchJob Search(string request, params string[] indexes)
		{
			var job = new SearchJob { Request = request };
			job.IndexesToSearch.AddRange(indexes);
			return job;
		}

		protected static string List(string index, ListIndexFlags flags, string toMatch = null, int max = 0)
		{
			using (var job = new ListIndexJob { IndexPath = index, ListIndexFlags = flags, ToMatch = toMatch, OutputToString = true, OutputStringMaxSize = max })
			{
				Assert.True(job.Execute());
				return job.OutputString;
			}
		}

		protected static readonly DateTime Sent = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);

		// A .msg made with MsgKit in root/msg, its path given with backslashes as a Windows caller
		// gives it.
		protected string MakeMsg(string name, string html, Action<Email> fill = null, string senderAddress = "ann@example.com")
		{
			string path = Path.Combine(root, "msg", name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (var email = new Email(new Sender(senderAddress, "Ann Sender"), "Budget"))
			{
				email.BodyText = "Plain body";
				email.BodyHtml = html;
				email.SentOn = Sent;
				fill?.Invoke(email);
				email.Save(path);
			}
			return path.Replace('/', '\\');
		}
	}
}
