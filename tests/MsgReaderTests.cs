/*
 * Tests MsgReader.MsgReader on .msg files built by the shared MakeMsg helper. The helper fixes the
 * subject, plain and HTML bodies, sender and sent time, and lets each test add recipients or
 * attachments. Each test loads a file with LoadFile and then reads fields, recipients by index or
 * saved attachment names.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class MsgReaderTests : TempFolder
	{
		/// <summary>
		/// The head text is placed inside the html tag's attributes, which lets the Word test add a
		/// namespace declaration.
		/// </summary>
		static string Html(string head = "") =>
			"<html " + head + "><head></head><body><p>Hello</p></body></html>";

		[Fact]
		public void LoadFileGivesTheMessageFields()
		{
			string file = MakeMsg("fields.msg", Html());
			var reader = new MsgReader.MsgReader();
			reader.LoadFile(file);

			Assert.Equal("Budget", reader.Subject);
			Assert.Equal("Plain body", reader.Body);
			Assert.Contains("<p>Hello</p>", reader.HTMLBody);
			Assert.Equal("Ann Sender", reader.Sender());
			Assert.Equal("ann@example.com", reader.SenderAddress());
			// SentOn is expected as the local-time ToString of the UTC send time, so the compared
			// text follows the machine's time zone and culture.
			Assert.Equal(Sent.ToLocalTime().ToString(), reader.SentOn);
		}

		[Fact]
		public void RecipientsGiveTypeNameAndEmail()
		{
			// An address without "@" is read twice, with Windows messages pumped between, and the
			// last value read is kept.
			string file = MakeMsg("recipients.msg", Html(), senderAddress: "/O=ACME/CN=ANN", fill: e =>
			{
				e.Recipients.AddTo("to@example.com", "Tom To");
				e.Recipients.AddCc("cc@example.com", "Cecil Cc");
				e.Recipients.AddBcc("bcc@example.com", "Bea Bcc");
			});
			var reader = new MsgReader.MsgReader();
			reader.LoadFile(file);

			// A sender address without @ comes back exactly as given.
			Assert.Equal("/O=ACME/CN=ANN", reader.SenderAddress());
			Assert.Equal(3, reader.RecipientCount);
			// Recipient types read back as To, CC and BCC, in the order they were added.
			Assert.Equal(new[] { "To", "Tom To", "to@example.com" }, new[] { reader.RecipientType(0), reader.RecipientName(0), reader.RecipientEmail(0) });
			Assert.Equal(new[] { "CC", "Cecil Cc", "cc@example.com" }, new[] { reader.RecipientType(1), reader.RecipientName(1), reader.RecipientEmail(1) });
			Assert.Equal(new[] { "BCC", "Bea Bcc", "bcc@example.com" }, new[] { reader.RecipientType(2), reader.RecipientName(2), reader.RecipientEmail(2) });
			// An index past the last recipient, or a negative one, gives an empty string rather
			// than an exception.
			Assert.Equal(new[] { "", "", "" }, new[] { reader.RecipientType(3), reader.RecipientName(-1), reader.RecipientEmail(3) });
		}

		[Fact]
		public void AttachmentsAreSavedUnderNumberedNames()
		{
			// Two small byte payloads that are compared back byte for byte after saving.
			byte[] text = { 104, 105 }, picture = { 1, 2, 3, 0, 255 };
			string file = MakeMsg("attachments.msg", Html(), e =>
			{
				e.Attachments.Add(new MemoryStream(text), "notes.txt");
				e.Attachments.Add(new MemoryStream(picture), "pic.png", isInline: true, contentId: "pic1");
			});

			var reader = new MsgReader.MsgReader();
			reader.LoadFile(file);
			Assert.Equal(2, reader.AttachmentCount);
			// Without TempGuid the names are six digits, an underscore and the original name, and
			// the files land directly in the system temp path. The test deletes them itself
			// because they are outside root.
			Assert.Matches(@"^\d{6}_notes\.txt$", reader.AttachmentFile(0));
			Assert.Equal(text, File.ReadAllBytes(Path.Combine(Path.GetTempPath(), reader.AttachmentFile(0))));
			// An index past the last attachment gives an empty string.
			Assert.Equal("", reader.AttachmentFile(2));
			File.Delete(Path.Combine(Path.GetTempPath(), reader.AttachmentFile(0)));
			File.Delete(Path.Combine(Path.GetTempPath(), reader.AttachmentFile(1)));

			var inFolder = new MsgReader.MsgReader();
			// Setting TempGuid to root's folder name, which sits in the temp path, makes the files
			// land in root, numbered from 000001 in attachment order.
			inFolder.TempGuid = Path.GetFileName(root);
			inFolder.LoadFile(file);
			Assert.Equal(new[] { "000001_notes.txt", "000002_pic.png" }, new[] { inFolder.AttachmentFile(0), inFolder.AttachmentFile(1) });
			Assert.Equal(picture, File.ReadAllBytes(Path.Combine(root, "000002_pic.png")));
		}

		[Fact]
		public void WordHtmlIsKeptWhenAllowed()
		{
			string html = Html("xmlns:w=\"urn:schemas-microsoft-com:office:word\"");
			string file = MakeMsg("word.msg", html);
			var reader = new MsgReader.MsgReader();
			// With AllowWordHTML set, the HTML body is expected to keep the Word namespace.
			reader.AllowWordHTML = true;
			reader.LoadFile(file);

			Assert.Contains("urn:schemas-microsoft-com:office:word", reader.HTMLBody);
		}
	}
}
