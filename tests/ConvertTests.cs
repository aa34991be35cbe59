using System;
using System.IO;
using evveVan.Engine;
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
	}
}
