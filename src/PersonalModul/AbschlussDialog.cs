using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Base of the month-end and year-end dialogs: asks before the closing of the staff (all active
	/// ones the closing loaded, or those given who are still missing) and runs it on OK.
	/// </summary>
	public abstract class AbschlussDialog : FenvitoBaseDialog
	{
		private readonly IList personalIDs;
		private readonly IList leiharbeiterIDs;
		private readonly Button buOk = new Button();
		private readonly Button buAbbrechen = new Button();

		protected AbschlussDialog(string titel, string frage, IList personalIDs, IList leiharbeiterIDs)
		{
			this.personalIDs = personalIDs;
			this.leiharbeiterIDs = leiharbeiterIDs;
			Text = titel;
			Label lb = new Label();
			lb.Text = frage;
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

		/// <summary>The staff and temporary workers the closing loaded.</summary>
		protected abstract IList Personalliste { get; }
		protected abstract IList Leiharbeiterliste { get; }

		/// <summary>Closes the period for one person.</summary>
		protected abstract void Abschließen(Personal p);
		protected abstract void Abschließen(Leiharbeiter l);

		/// <summary>Closes the period for the staff given, else for all the closing loaded.</summary>
		private void Durchführen()
		{
			if (personalIDs == null)
				foreach (Personal p in Personalliste)
					Abschließen(p);
			else
				foreach (object id in personalIDs)
					Abschließen(new Personal(Convert.ToInt32(id)));
			if (leiharbeiterIDs == null)
				foreach (Leiharbeiter l in Leiharbeiterliste)
					Abschließen(l);
			else
				foreach (object id in leiharbeiterIDs)
					Abschließen(new Leiharbeiter(Convert.ToInt32(id)));
		}
	}
}
