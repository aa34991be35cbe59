// Stands in for the iwantedue.OutlookStorage library (its Recipient class and RecipientType):
// a recipient read by the NuGet package MsgReader.
using MsgReader.Outlook;

namespace iwantedue.OutlookStorage
{
	public enum RecipientType
	{
		To,
		Cc,
		Bcc
	}

	public class Recipient
	{
		public RecipientType Type { get; }
		public string DisplayName { get; }
		public string Email { get; }

		internal Recipient(Storage.Recipient r)
		{
			Type = r.Type == MsgReader.Outlook.RecipientType.To ? RecipientType.To
				: r.Type == MsgReader.Outlook.RecipientType.Cc ? RecipientType.Cc : RecipientType.Bcc;
			DisplayName = r.DisplayName;
			Email = r.Email;
		}
	}
}
