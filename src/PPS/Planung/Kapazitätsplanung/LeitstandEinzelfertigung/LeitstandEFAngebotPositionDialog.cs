/*
 * Shows an offer's lines in a list box with the first line preselected. It hands back the chosen
 * line by looking up the selected index in the same list that filled the box.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>Chooses the line of an offer to plan.</summary>
	public class LeitstandEFAngebotPositionDialog : FenvitoDialog
	{
		private readonly ListBox lbPositionen = new ListBox();
		private readonly List<BelegeModul.BasisArtikelPosition> positionen;

		public LeitstandEFAngebotPositionDialog(string beleg, List<BelegeModul.BasisArtikelPosition> positionen)
		{
			this.positionen = positionen;
			Text = Sprachtools.Translate("Position wählen") + " " + beleg;
			lbPositionen.Location = new System.Drawing.Point(12, 12);
			lbPositionen.Size = new System.Drawing.Size(306, 160);
			foreach (BelegeModul.BasisArtikelPosition p in positionen)
				lbPositionen.Items.Add(p);
			if (lbPositionen.Items.Count > 0)
				lbPositionen.SelectedIndex = 0;
			Controls.Add(lbPositionen);
			LeitstandEFDialogHilfe.Abschließen(this, 180);
		}

		/// <summary>The chosen line (null: none).</summary>
		public BelegeModul.BasisArtikelPosition BelegPosition
		{
			// The box holds the lines in the list's order, so its index points straight into
			// positionen. An empty list leaves the index at -1, which gives null.
			get { return lbPositionen.SelectedIndex < 0 ? null : positionen[lbPositionen.SelectedIndex]; }
		}
	}
}
