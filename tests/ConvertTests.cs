/*
 * Tests FileConverter on RTF, memory, plain-text, search-result and HTML input, along with the
 * search report job, the PDF highlight file and MsgReader. All of them run on files and indexes
 * built in the temporary folder. Hit positions are word numbers counted from 0 in the document's
 * text. The tests check where the markers land in the output and what files are written.
 */
using System.IO;
using evveVan.Engine;
using Xunit;

namespace Tests
{
	public class ConvertTests : TempFolder
	{
		// Searches an index of the files (name, text, ...) for request.
		SearchJob Found(string request, params string[] files)
		{
			// Builds the index from name and text pairs and searches it. The job is returned
			// undisposed, so the caller disposes it.
			var search = Search(request, Index("index", files));
			Assert.True(search.Execute());
			return search;
		}

		[Fact]
		public void FileConverterMakesHtmlOfRtfWithHitsMarked()
		{
			string rtf = Path.Combine(Folder("in", "memo.rtf", @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0\b Alpha\b0  beta <gamma>\par delta beta caf\'e9 \u8364?5}"), "memo.rtf");
			using (var conv = new FileConverter())
			{
				conv.InputFile = rtf;
				conv.OutputFormat = OutputFormats.itHTML;
				conv.OutputToString = true;
				// Words are Alpha 0, beta 1, gamma 2, delta 3 and beta 4, so hits 1 and 4 wrap
				// both betas.
				conv.Hits = new[] { 1, 4 };
				conv.BeforeHit = "<b>";
				conv.AfterHit = "</b>";
				Assert.True(conv.Execute());
				// Markup characters in the text are escaped, the paragraph mark becomes a line
				// break, and RTF character escapes come out as their characters. The font table is
				// not output as text.
				Assert.Contains("Alpha <b>beta</b> &lt;gamma&gt;<br>\ndelta <b>beta</b> caf\u00e9 \u20ac5", conv.OutputString);
				Assert.DoesNotContain("fonttbl", conv.OutputString);
				Assert.Contains("<!-- field: Filename --><span>" + rtf, conv.OutputString);
				Assert.Equal(0, conv.Errors.Count);
			}
		}

		[Fact]
		public void FileConverterTakesMemoryInputAndWritesAFile()
		{
			string output = Path.Combine(root, "out.txt");
			using (var conv = new FileConverter())
			{
				// The stream is read as the input text. Hit 1 marks its second word, and the
				// header goes before the text.
				conv.InputStream = new MemoryStream(new byte[] { 0x6f, 0x6e, 0x65, 0x20, 0x74, 0x77, 0x6f });
				conv.OutputFormat = OutputFormats.itUTF8;
				conv.OutputFile = output;
				conv.Hits = new[] { 1 };
				conv.BeforeHit = "[";
				conv.AfterHit = "]";
				conv.Header = "H:";
				Assert.True(conv.Execute());
				// When the output goes to OutputFile, OutputString stays null.
				Assert.Null(conv.OutputString);
			}
			Assert.Equal("H:one [two]", File.ReadAllText(output));
		}

		[Fact]
		public void FileConverterErrors()
		{
			using (var conv = new FileConverter())
			{
				// A missing input file makes Execute fail with one access error whose message
				// names the path.
				conv.InputFile = Path.Combine(root, "missing.txt");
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
				// With a limit of 9, the output is expected to end before the third word, the one
				// hit 2 would mark.
				Assert.Equal("one two ", conv.OutputString);
			}
		}

		[Fact]
		public void FileConverterTakesASearchResultWithItsHits()
		{
			using (var search = Found("pear", "a.txt", "pear", "b.txt", "apple pear plum pear"))
			using (var conv = new FileConverter())
			{
				// Item 1 is b.txt, so the converter takes its file from the index's -docs folder
				// together with its hits. Those hits are words 1 and 3, where pear stands.
				conv.SetInputItem(search.Results, 1);
				Assert.Equal(Path.Combine(root, "index-docs", "b.txt"), conv.InputFile);
				Assert.Equal(new[] { 1, 3 }, conv.Hits);
				conv.OutputFormat = OutputFormats.itHTML;
				conv.OutputToString = true;
				conv.BeforeHit = "<em>";
				conv.AfterHit = "</em>";
				Assert.True(conv.Execute());
				Assert.Contains("apple <em>pear</em> plum <em>pear</em>", conv.OutputString);
			}
		}

		[Fact]
		public void FileConverterReadsHtmlAsItsText()
		{
			using (var search = Found("walrus", "page.html", "<html><head><style>p { }</style></head><body><p>The <b>walrus</b> &amp; the carpenter</p></body></html>"))
			using (var conv = new FileConverter())
			{
				conv.SetInputItem(search.Results, 0);
				// Only body text counts as words, with style and tags skipped, so walrus is word
				// 1.
				Assert.Equal(new[] { 1 }, conv.Hits);
				conv.OutputFormat = OutputFormats.itHTML;
				conv.OutputToString = true;
				conv.BeforeHit = "<em>";
				conv.AfterHit = "</em>";
				conv.DocTypeTag = "<!DOCTYPE html>";
				conv.HtmlHead = "<title>T</title>";
				conv.BaseHRef = "http://host/";
				// Tab-separated name and value pairs, each shown as a field line in the output.
				conv.InputFields = "Author\tAnn\t";
				Assert.True(conv.Execute());
				// The doctype, base and head text are placed at the start of the page.
				Assert.StartsWith("<!DOCTYPE html>\n<html><head><base href=\"http://host/\"><title>T</title></head>", conv.OutputString);
				Assert.Contains("<!-- field: Author --><span>Ann<", conv.OutputString);
				Assert.Contains("The <em>walrus</em> &amp; the carpenter", conv.OutputString);

				// With Hits cleared, HitsByWord marks every occurrence of the word regardless of
				// case.
				conv.Hits = null;
				conv.HitsByWord = new[] { "the" };
				Assert.True(conv.Execute());
				Assert.Contains("<em>The</em> walrus &amp; <em>the</em> carpenter", conv.OutputString);
			}
		}

		[Fact]
		public void SearchReportJobReportsHitsInContext()
		{
			using (var search = Found("fox", "a.txt", "the quick brown fox jumps over the lazy dog and the fox sleeps", "b.txt", "a fox"))
			using (var report = search.Results.NewSearchReportJob())
			{
				report.SelectAll();
				// One word of context on each side. The first file's two hits are joined by the
				// separator, and each file gets the header and footer.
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
			}
		}

		[Fact]
		public void MakePdfHighlightFileListsTheCurrentItemsHits()
		{
			// The file goes to the temp folder under the document's name, made unique here.
			string name = "z" + Path.GetFileName(root) + ".txt";
			using (var search = Found("plum", "apple.txt", "plum", name, "plum, apple; plum"))
			{
				Assert.True(search.Results.GetNthDoc(1));
				search.Results.MakePdfHighlightFile();
				string highlight = Path.Combine(Path.GetTempPath(), name + ".hl");
				// After the document name, each line matches a plum in "plum, apple; plum": word 0
				// at offset 0, then word 2 at offset 13, each 4 characters long.
				Assert.Equal(search.Results.DocName + "\n0\t0\t4\n2\t13\t4\n", File.ReadAllText(highlight));
				File.Delete(highlight);
			}
		}

		/// <summary>
		/// The body's text holds an img tag that refers by content id to the inline attachment
		/// pic1.
		/// </summary>
		const string Rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Budget \b approved\b0\par <img src=""cid:pic1"">}";

		[Fact]
		public void MsgReaderBuildsHtmlFromAnRtfBody()
		{
			string file = MakeMsg("rtf.msg", null, e =>
			{
				e.BodyRtf = Rtf;
				e.Attachments.Add(new MemoryStream(new byte[] { 1, 2, 3 }), "pic.png", isInline: true, contentId: "pic1");
			});
			var reader = new MsgReader.MsgReader();
			// The root folder's name is used so the extracted files are expected directly in root.
			reader.TempGuid = Path.GetFileName(root);
			reader.IncludeHeader = true;
			reader.LoadFile(file);

			string html = reader.HTMLBody;
			// The cid reference becomes the saved attachment's file path, still as escaped text.
			// The number prefixes give the save order: attachment 1, RTF 2, HTML 3.
			Assert.Contains("Budget approved<br>\n&lt;img src=&quot;file:", html);
			Assert.Contains("/" + reader.TempGuid + "/000001_pic.png&quot;&gt;", html);
			Assert.DoesNotContain("<!-- field: Filename -->", html);
			// IncludeHeader adds the Subject field but no Filename field.
			Assert.Contains("<!-- field: Subject --><span style=\"font-size: 8pt; font-family: Tahoma; \">Budget", html);
			Assert.Equal(Rtf, File.ReadAllText(Path.Combine(root, "000002_rtf.msg.rtf")));
			Assert.Contains("&lt;img src=&quot;000001_pic.png&quot;&gt;", File.ReadAllText(Path.Combine(root, "000003_rtf.msg.html")));
		}

		[Fact]
		public void MsgReaderReplacesWordHtmlAndLeavesPlainTextWithoutHtml()
		{
			string word = MakeMsg("word.msg", "<html xmlns:w=\"urn:schemas-microsoft-com:office:word\"><body><p>Hello</p></body></html>", e => e.BodyRtf = Rtf);
			var reader = new MsgReader.MsgReader();
			reader.TempGuid = Path.GetFileName(root);
			reader.LoadFile(word);
			// HTML written by Word is dropped, and the page is built from the RTF body instead.
			Assert.DoesNotContain("office:word", reader.HTMLBody);
			Assert.Contains("Budget approved", reader.HTMLBody);

			// No HTML and no RTF body: the converter has no input and gives no HTML.
			string plain = MakeMsg("plain.msg", null);
			reader.IncludeHeader = true;
			reader.LoadFile(plain);
			Assert.Equal("Plain body", reader.Body);
			Assert.Equal("", reader.HTMLBody);
		}
	}
}
