using System;
using System.Windows.Forms;
using Fenvito.Mailing;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// The e-mail editor opened from a mail link: recipient from the header, and the record (and
	/// contact person) the mail belongs to.
	/// </summary>
	public class EMail : Form
	{
		/// <summary>Whether a sent mail is filed as a contact of the record (1, 2: the dialog's preset).</summary>
		public static int EmailDialogKontaktOption;

		private MailMessage header;
		private readonly TextBox tbEmpfänger;

		public EMail()
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("E-Mail");
			tbEmpfänger = new TextBox();
			tbEmpfänger.Dock = DockStyle.Top;
			Controls.Add(tbEmpfänger);
		}

		public void SetEMailHeader(MailMessage msg)
		{
			header = msg;
			tbEmpfänger.Text = new EMailAdresse(msg.EmpfängerName, msg.EmpfängerMail).ToString();
		}

		public MailMessage EMailHeader { get { return header; } }

		public IDatensatz Datensatz { get; set; }

		public TeilnehmerTyp TeilnehmerTyp { get; set; }

		public int AnspID { get; set; }
	}
}
