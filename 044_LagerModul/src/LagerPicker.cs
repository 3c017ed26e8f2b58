using System.ComponentModel;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>
	/// Picks a storage place (table lagerplatz) by its number.
	/// </summary>
	public class LagerPicker : BasePicker
	{
		private LagerPlatz lagerplatz;

		/// <summary>The combo box beside the picker that shows the picked place's store.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FenvitoComboBox LagerplatzCombo { get; set; }

		/// <summary>The search offers the places of the stocktaking.</summary>
		public bool LagerAuswahlAusInventur { get; set; }

		/// <summary>The picked place, or null.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LagerPlatz Lagerplatz
		{
			get { return lagerplatz; }
			set
			{
				lagerplatz = value;
				tbNummer.Text = value == null ? "" : value.Nummer;
				tbBezeichnung.Text = value == null ? "" : value.Bezeichnung;
			}
		}
	}
}
