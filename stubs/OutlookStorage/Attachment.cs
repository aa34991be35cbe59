// Stands in for the iwantedue.OutlookStorage library (its Attachment class): an attached file
// read by the NuGet package MsgReader.
using MsgReader.Outlook;

namespace iwantedue.OutlookStorage
{
	public class Attachment
	{
		public string Filename { get; }
		public byte[] Data { get; }
		public string ContentId { get; }

		internal Attachment(Storage.Attachment a)
		{
			Filename = a.FileName;
			Data = a.Data;
			ContentId = a.ContentId;
		}
	}
}
