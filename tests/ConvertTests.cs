using System;
using System.IO;
using evveVan.Engine;
using MsgKit;
using Xunit;

namespace Tests
{
	public class ConvertTests
	{
		static string TempFile(string name, string text)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_" + name);
			File.WriteAllText(path, text);
			return path;
		}

		// Indexes the files (name, text, ...) in a new folder and searches the index for request.
		static SearchJob Search(string request, params string[] files)
		{
			string dir = Path.Combine(Path.GetTempPath(), "convert-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			for (int i = 0; i < files.Length; i += 2)
				File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
			using (var index = new IndexJob { IndexPath = Path.Combine(dir, "index"), ActionCreate = true, ActionAdd = true })
			{
				index.FoldersToIndex.Add(dir);
				Assert.True(index.Execute());
			}
			var search = new SearchJob { Request = request };
			search.IndexesToSearch.Add(Path.Combine(dir, "index"));
			Assert.True(search.Execute());
			return search;
		}

		[Fact]
		public void FileConverterMakesHtmlOfRtfWithHitsMarked()
		{
			string rtf = TempFile("memo.rtf", @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\b Alpha\b0  beta <gamma>\par delta beta}");
			using (var conv = new FileConverter())
			{
				conv.InputFile = rtf;
				conv.OutputFormat = OutputFormats.itHTML;
				conv.OutputToString = true;
				conv.Hits = new[] { 1, 4 };
				conv.BeforeHit = "<b>";
				conv.AfterHit = "</b>";
				Assert.True(conv.Execute());
				Assert.Contains("Alpha <b>beta</b> &lt;gamma&gt;<br>\ndelta <b>beta</b>", conv.OutputString);
				Assert.DoesNotContain("fonttbl", conv.OutputString);
				Assert.Contains("<!-- field: Filename --><span>" + rtf, conv.OutputString);
				Assert.Equal(0, conv.Errors.Count);
			}
			File.Delete(rtf);
		}

		[Fact]
		public void FileConverterTakesMemoryInputAndWritesAFile()
		{
			string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
			using (var conv = new FileConverter())
			{
				conv.InputStream = new MemoryStream(new byte[] { 0x6f, 0x6e, 0x65, 0x20, 0x74, 0x77, 0x6f });
				conv.OutputFormat = OutputFormats.itUTF8;
				conv.OutputFile = output;
				conv.Hits = new[] { 1 };
				conv.BeforeHit = "[";
				conv.AfterHit = "]";
				conv.Header = "H:";
				Assert.True(conv.Execute());
				Assert.Null(conv.OutputString);
			}
			Assert.Equal("H:one [two]", File.ReadAllText(output));
			File.Delete(output);
		}

		[Fact]
		public void FileConverterErrors()
		{
			using (var conv = new FileConverter())
			{
				conv.InputFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
				conv.OutputToString = true;
				Assert.False(conv.Execute());
				Assert.Equal(1, conv.Errors.Count);
				Assert.Equal((int)ErrorCodes.dtsErAccFile, conv.Errors.Code(0));
				Assert.Contains(conv.InputFile, conv.Errors.Message(0));

				// Output beyond OutputStringMaxSize is cut.
				conv.InputText = "one two three four five six";
				conv.OutputFormat = OutputFormats.itUTF8;
				conv.OutputStringMaxSize = 9;
				conv.Hits = new[] { 2 };
				conv.BeforeHit = "<<";
				conv.AfterHit = ">>";
				Assert.True(conv.Execute());
				Assert.Equal("one two ", conv.OutputString);
			}
		}

		// A .msg made with MsgKit in the temp folder, its path given with backslashes as a Windows
		// caller gives it.
		static string MakeMsg(string name, Action<Email> fill)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_" + name);
			using (var email = new Email(new Sender("ann@example.com", "Ann Sender"), "Budget"))
			{
				email.BodyText = "Plain body";
				fill(email);
				email.Save(path);
			}
			return path.Replace('/', '\\');
		}

		[Fact]
		public void FileConverterTakesASearchResultWithItsHits()
		{
			using (var search = Search("pear", "a.txt", "apple pear plum pear"))
			using (var conv = new FileConverter())
			{
				conv.SetInputItem(search.Results, 0);
				Assert.Equal(new[] { 1, 3 }, conv.Hits);
				conv.OutputFormat = OutputFormats.itHTML;
				conv.OutputToString = true;
				conv.BeforeHit = "<em>";
				conv.AfterHit = "</em>";
				Assert.True(conv.Execute());
				Assert.Contains("apple <em>pear</em> plum <em>pear</em>", conv.OutputString);
				Directory.Delete(Path.GetDirectoryName(conv.InputFile), true);
			}
		}

		[Fact]
		public void SearchReportJobReportsHitsInContext()
		{
			using (var search = Search("fox", "a.txt", "the quick brown fox jumps over the lazy dog and the fox sleeps", "b.txt", "a fox"))
			using (var report = search.Results.NewSearchReportJob())
			{
				report.SelectAll();
				report.WordsOfContext = 1;
				report.FileHeader = "== ";
				report.FileFooter = "\n";
				report.ContextSeparator = " ... ";
				report.BeforeHit = "[";
				report.AfterHit = "]";
				report.OutputFormat = OutputFormats.itUTF8;
				report.OutputToString = true;
				Assert.True(report.Execute());
				Assert.Equal("== brown [fox] jumps ... the [fox] sleeps\n== a [fox]\n", report.OutputString);
				Assert.Equal(0, report.Errors.Count);

				// Items out of range are not selected.
				report.ClearSelections();
				report.SelectItems(1, 5);
				Assert.True(report.Execute());
				Assert.Equal("== a [fox]\n", report.OutputString);
				search.Results.GetNthDoc(0);
				Directory.Delete(Path.GetDirectoryName(search.Results.DocName), true);
			}
		}

		[Fact]
		public void MakePdfHighlightFileListsTheCurrentItemsHits()
		{
			using (var search = Search("plum", "fruit.txt", "plum, apple; plum"))
			{
				Assert.True(search.Results.GetNthDoc(0));
				search.Results.MakePdfHighlightFile();
				string highlight = Path.Combine(Path.GetTempPath(), "fruit.txt.hl");
				Assert.Equal(search.Results.DocName + "\n0\t0\t4\n2\t13\t4\n", File.ReadAllText(highlight));
				File.Delete(highlight);
				Directory.Delete(Path.GetDirectoryName(search.Results.DocName), true);
			}
		}

		const string Rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Budget \b approved\b0\par <img src=""cid:pic1"">}";

		[Fact]
		public void MsgReaderBuildsHtmlFromAnRtfBody()
		{
			string file = MakeMsg("rtf.msg", e =>
			{
				e.BodyRtf = Rtf;
				e.Attachments.Add(new MemoryStream(new byte[] { 1, 2, 3 }), "pic.png", isInline: true, contentId: "pic1");
			});
			string msgName = file.Substring(file.LastIndexOf('\\') + 1);
			var reader = new MsgReader.MsgReader();
			reader.TempGuid = Guid.NewGuid().ToString("N");
			reader.IncludeHeader = true;
			reader.LoadFile(file);

			string html = reader.HTMLBody;
			Assert.Contains("Budget approved<br>\n&lt;img src=&quot;file:", html);
			Assert.Contains("/" + reader.TempGuid + "/000001_pic.png&quot;&gt;", html);
			Assert.DoesNotContain("<!-- field: Filename -->", html);
			Assert.Contains("<!-- field: Subject --><span style=\"font-size: 8pt; font-family: Tahoma; \">Budget", html);
			string folder = Path.Combine(Path.GetTempPath(), reader.TempGuid);
			Assert.Equal(Rtf, File.ReadAllText(Path.Combine(folder, "000002_" + msgName + ".rtf")));
			Assert.Contains("&lt;img src=&quot;000001_pic.png&quot;&gt;", File.ReadAllText(Path.Combine(folder, "000003_" + msgName + ".html")));
			Directory.Delete(folder, true);
			File.Delete(file.Replace('\\', '/'));
		}

		[Fact]
		public void MsgReaderReplacesWordHtmlAndLeavesPlainTextWithoutHtml()
		{
			string word = MakeMsg("word.msg", e =>
			{
				e.BodyHtml = "<html xmlns:w=\"urn:schemas-microsoft-com:office:word\"><body><p>Hello</p></body></html>";
				e.BodyRtf = Rtf;
			});
			var reader = new MsgReader.MsgReader();
			reader.LoadFile(word);
			Assert.DoesNotContain("office:word", reader.HTMLBody);
			Assert.Contains("Budget approved", reader.HTMLBody);

			// No HTML and no RTF body: the converter has no input and gives no HTML.
			string plain = MakeMsg("plain.msg", e => { });
			reader.IncludeHeader = true;
			reader.LoadFile(plain);
			Assert.Equal("Plain body", reader.Body);
			Assert.Equal("", reader.HTMLBody);
			File.Delete(word.Replace('\\', '/'));
			File.Delete(plain.Replace('\\', '/'));
		}
	}
}
