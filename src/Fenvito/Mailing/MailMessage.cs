using System;

namespace Fenvito.Mailing
{
	/// <summary>
	/// The header of an e-mail or fax sent from a document: recipient and fax number, and the
	/// record the recipient belongs to.
	/// </summary>
	public class MailMessage
	{
		public string EmpfängerName { get; set; }
		public string EmpfängerMail { get; set; }
		public int EmpfID { get; set; }
		public int TeilnehmerIndex { get; set; }
		public string Fax { get; set; }
		public string AbsenderName { get; set; }
		public string AbsenderMail { get; set; }
		public string Betreff { get; set; }
		/// <summary>The name the attached document is sent under.</summary>
		public string Anhang { get; set; }
	}
}
