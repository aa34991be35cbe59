/*
 * Loads one .msg file through MsgReader.MsgReader and prints its subject, sender, sent time,
 * recipients, attachment paths and HTML body.
 */
using System;
using System.IO;

// Reads the .msg file named on the command line as a caller of MsgReader.MsgReader does.
static class Program
{
	static int Main(string[] args)
	{
		// Exactly one argument is required; any other count prints usage and returns 1.
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: ReadMsg.exe <file.msg>");
			return 1;
		}
		var reader = new MsgReader.MsgReader();
		// Set before LoadFile. The printed attachment paths are built from this value under the
		// temp folder, as 32 hex digits with no hyphens.
		reader.TempGuid = Guid.NewGuid().ToString("N");
		reader.LoadFile(args[0]);

		Console.WriteLine("Subject: " + reader.Subject);
		Console.WriteLine("From: " + reader.Sender() + " <" + reader.SenderAddress() + ">");
		Console.WriteLine("Sent: " + reader.SentOn);
		for (long i = 0; i < reader.RecipientCount; i++)
			Console.WriteLine(reader.RecipientType(i) + ": " + reader.RecipientName(i) + " <" + reader.RecipientEmail(i) + ">");
		for (long i = 0; i < reader.AttachmentCount; i++)
			Console.WriteLine("Saved: " + Path.Combine(Path.GetTempPath(), reader.TempGuid, reader.AttachmentFile(i)));
		Console.WriteLine("HTML body:");
		Console.WriteLine(reader.HTMLBody);
		return 0;
	}
}
