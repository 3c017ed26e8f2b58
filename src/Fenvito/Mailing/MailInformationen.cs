namespace Fenvito.Mailing
{
	/// <summary>Name and address of one entry of a mail-address list.</summary>
	public class MailInformationen
	{
		public string name;
		public string eMail;
	}
}
