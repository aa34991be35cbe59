// Stands in for the iwantedue.OutlookStorage library (its Message class): reads a .msg file
// through the NuGet package MsgReader. The constructor reads everything at once, so the caller
// may dispose the stream and delete the file right after.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MsgReader.Outlook;

namespace iwantedue.OutlookStorage
{
	public class Message : IDisposable
	{
		public string Subject { get; }
		public string BodyText { get; }
		public string BodyRTF { get; }
		public string BodyHTML { get; }
		public string From { get; }
		public string FromAddress { get; }
		public DateTime? ReceivedOrSentTime { get; }
		public List<Recipient> Recipients { get; } = new List<Recipient>();
		public List<Attachment> Attachments { get; } = new List<Attachment>();

		public Message(Stream storageStream)
		{
			using (var msg = new Storage.Message(storageStream, FileAccess.Read, true))
			{
				Subject = msg.Subject;
				BodyText = msg.GetMapiProperty("1000") as string; // PR_BODY as held, not re-wrapped
				BodyRTF = msg.BodyRtf;
				BodyHTML = msg.BodyHtml;
				From = msg.Sender?.DisplayName;
				FromAddress = msg.GetMapiProperty("0C1F") as string ?? msg.Sender?.Email; // PR_SENDER_EMAIL_ADDRESS as held
				ReceivedOrSentTime = (msg.SentOn ?? msg.ReceivedOn)?.LocalDateTime;
				foreach (Storage.Recipient r in msg.Recipients)
					Recipients.Add(new Recipient(r));
				// Attached files only; an attached message is no file to save.
				foreach (Storage.Attachment a in msg.Attachments.OfType<Storage.Attachment>())
					Attachments.Add(new Attachment(a));
			}
		}

		// Nothing is held open: the constructor has read everything.
		public void Dispose()
		{
		}
	}
}
