using System.Collections.Generic;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Chooses the positions of a technology whose operations are synchronised with their master
	/// operations (all ticked at first); TechPosIDs holds the IDs of the ticked positions.
	/// </summary>
	public class KomplettSynchronisationDialog : FenvitoDialog
	{
		private readonly CheckedListBox clbPositionen = new CheckedListBox();
		private readonly List<TechnologiePosition> positionen = new List<TechnologiePosition>();

		public KomplettSynchronisationDialog(Technologie technologie)
		{
			Text = Sprachtools.Translate("Synchronisation der Arbeitsgänge");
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
		}

		/// <summary>The IDs of the ticked positions.</summary>
		public int[] TechPosIDs
		{
			get
			{
				List<int> ids = new List<int>();
				for (int i = 0; i < positionen.Count; i++)
					if (clbPositionen.GetItemChecked(i))
						ids.Add(positionen[i].ID);
				return ids.ToArray();
			}
		}
	}
}
