using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Asks before the year-end closing of the staff (all active ones, or those given who are still
	/// missing) and runs it on OK. Creating it opens the closing of the year (jab).
	/// </summary>
	public class JahresabschlussDialog : FenvitoBaseDialog
	{
		public Jahresabschluss jab;
		private readonly IList personalIDs;
		private readonly IList leiharbeiterIDs;
		private readonly Button buOk = new Button();
		private readonly Button buAbbrechen = new Button();

		public JahresabschlussDialog(User user, int jahr, IList personalIDs, IList leiharbeiterIDs)
		{
			this.personalIDs = personalIDs;
			this.leiharbeiterIDs = leiharbeiterIDs;
			jab = new Jahresabschluss(user, jahr);
			Text = Sprachtools.Translate("Jahresabschluss {0}", jahr);
			Label lb = new Label();
			lb.Text = Sprachtools.Translate("Soll der Jahresabschluss für {0} durchgeführt werden?", jahr);
			lb.SetBounds(12, 12, 360, 40);
			buOk.Text = Sprachtools.Translate("OK");
			buOk.SetBounds(200, 60, 80, 24);
			buOk.Click += delegate { Durchführen(); DialogResult = DialogResult.OK; };
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.SetBounds(290, 60, 80, 24);
			Controls.AddRange(new Control[] { lb, buOk, buAbbrechen });
			AcceptButton = buOk;
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(384, 96);
		}

		/// <summary>Closes the year for the staff given, else for all the closing loaded.</summary>
		private void Durchführen()
		{
			if (personalIDs == null)
				foreach (Personal p in jab.personalliste)
					jab.JahresabschlussDurchführen(p);
			else
				foreach (object id in personalIDs)
					jab.JahresabschlussDurchführen(new Personal(Convert.ToInt32(id)));
			if (leiharbeiterIDs == null)
				foreach (Leiharbeiter l in jab.leiharbeiterliste)
					jab.JahresabschlussDurchführen(l);
			else
				foreach (object id in leiharbeiterIDs)
					jab.JahresabschlussDurchführen(new Leiharbeiter(Convert.ToInt32(id)));
		}
	}
}
