using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Asks before the month-end closing of the staff (all active ones, or those given who are still
	/// missing) and runs it on OK. Creating it opens the closing of the month (mon).
	/// </summary>
	public class MonatsabschlussDialog : FenvitoBaseDialog
	{
		public Monatsabschluss mon;
		private readonly IList personalIDs;
		private readonly IList leiharbeiterIDs;
		private readonly Button buOk = new Button();
		private readonly Button buAbbrechen = new Button();

		public MonatsabschlussDialog(User user, int jahr, int monat, IList personalIDs, IList leiharbeiterIDs)
		{
			this.personalIDs = personalIDs;
			this.leiharbeiterIDs = leiharbeiterIDs;
			mon = new Monatsabschluss(user, jahr, monat);
			Text = Sprachtools.Translate("Monatsabschluss {0}/{1}", monat, jahr);
			Label lb = new Label();
			lb.Text = Sprachtools.Translate("Soll der Monatsabschluss für {0}/{1} durchgeführt werden?", monat, jahr);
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

		/// <summary>Closes the month for the staff given, else for all the closing loaded.</summary>
		private void Durchführen()
		{
			if (personalIDs == null)
				foreach (Personal p in mon.personalliste)
					mon.MonatsabschlussDurchführen(p);
			else
				foreach (object id in personalIDs)
					mon.MonatsabschlussDurchführen(new Personal(Convert.ToInt32(id)));
			if (leiharbeiterIDs == null)
				foreach (Leiharbeiter l in mon.leiharbeiterliste)
					mon.MonatsabschlussDurchführen(l);
			else
				foreach (object id in leiharbeiterIDs)
					mon.MonatsabschlussDurchführen(new Leiharbeiter(Convert.ToInt32(id)));
		}
	}
}
