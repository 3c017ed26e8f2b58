namespace Fenvito.Mailing
{
	/// <summary>
	/// The header of an e-mail a report is sent with (recipient, subject, text). The parts that
	/// are built hand none yet (they pass null).
	/// </summary>
	public class MailMessage
	{
	}
}
