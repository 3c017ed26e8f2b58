using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Chooses the positions of a technology whose resource costs are taken again from the
	/// resources (all ticked at first). OK refreshes the costs of the ticked positions' operations
	/// that take their values from the master operation, saves those being edited, and lists in
	/// TechPosResWrappers the positions with resources no longer active.
	/// </summary>
	public class KostenSynchronisationDialog : FenvitoDialog
	{
		private readonly CheckedListBox clbPositionen = new CheckedListBox();
		private readonly List<TechnologiePosition> positionen = new List<TechnologiePosition>();
		private readonly ArrayList techPosResWrappers = new ArrayList();

		public KostenSynchronisationDialog(Technologie technologie)
		{
			Text = Sprachtools.Translate("Synchronisation der Ressourcenkosten");
			ClientSize = new System.Drawing.Size(420, 300);
			clbPositionen.CheckOnClick = true;
			clbPositionen.SetBounds(6, 6, 408, 250);
			clbPositionen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.Add(clbPositionen);
			foreach (TechnologiePosition tp in technologie.Positioncollection)
			{
				positionen.Add(tp);
				clbPositionen.Items.Add(tp.PositionsNummer + " " + (tp.Arbeitsgang == null ? "" : tp.Arbeitsgang.Bezeichnung), true);
			}
			buOK.Click += delegate { Synchronisieren(); };
		}

		/// <summary>The positions (TechnologiePositionRessourcenWrapper) whose operations hold resources no longer active.</summary>
		public ArrayList TechPosResWrappers
		{
			get { return techPosResWrappers; }
		}

		private void Synchronisieren()
		{
			techPosResWrappers.Clear();
			for (int i = 0; i < positionen.Count; i++)
			{
				TechnologiePosition tp = positionen[i];
				if (!clbPositionen.GetItemChecked(i) || tp.Arbeitsgang == null || !tp.Arbeitsgang.WerteAusStamm)
					continue;
				ArrayList inaktive = tp.Arbeitsgang.UpdateKostenEigenleistungRessourcen();
				if (tp.Arbeitsgang.Editiermodus)
					tp.Arbeitsgang.Save();
				if (inaktive.Count > 0)
					techPosResWrappers.Add(new TechnologiePositionRessourcenWrapper(inaktive, tp));
			}
		}
	}
}
