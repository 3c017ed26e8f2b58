using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Moves all assignments of an order (or offer line) together: the earliest is given a new
	/// start (local), the others keep their distance to it; OK saves them.
	/// </summary>
	public class LeitstandEFverschiebenDialog : FenvitoDialog
	{
		private readonly IList<LEFzuordnung> liste;
		private readonly DateTime ersterStartUTC = DateTime.MaxValue;
		private readonly DateTimePicker dtStart;

		public LeitstandEFverschiebenDialog(IList<LEFzuordnung> liste)
		{
			this.liste = liste;
			foreach (LEFzuordnung z in liste)
				if (z.StartZeitUTC < ersterStartUTC)
					ersterStartUTC = z.StartZeitUTC;
			Text = Sprachtools.Translate("Verschieben");
			int y = 12;
			dtStart = LeitstandEFDialogHilfe.Zeile(this, ref y, "neuer Beginn", LeitstandEFDialogHilfe.Zeitfeld(ersterStartUTC.ToLocalTime()));
			LeitstandEFDialogHilfe.Abschließen(this, y);
		}

		/// <summary>The new start of the earliest assignment (local).</summary>
		public DateTime NeuerStart { get { return dtStart.Value; } set { dtStart.Value = value; } }

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				TimeSpan verschiebung = dtStart.Value.ToUniversalTime() - ersterStartUTC;
				foreach (LEFzuordnung z in liste)
				{
					z.SetStartZeitUTC(z.StartZeitUTC + verschiebung, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
					z.Save();
				}
			}
			base.OnClosing(e);
		}
	}
}
