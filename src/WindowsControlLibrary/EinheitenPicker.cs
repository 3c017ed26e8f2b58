namespace WindowsControlLibrary
{
	/// <summary>
	/// Picks a unit of measure by its number (table einheit); FesteSuche limits it to one kind of
	/// unit.
	/// </summary>
	public class EinheitenPicker : BasePicker
	{
		private Einheit einheit;
		private EinheitKategorie kategorie;

		/// <summary>The picked unit, or null.</summary>
		public Einheit Einheit
		{
			get { return einheit; }
			set
			{
				einheit = value;
				tbNummer.Text = value == null ? "" : value.ID.ToString();
				tbBezeichnung.Text = value == null ? "" : value.Kurzzeichen;
			}
		}

		/// <summary>Limits the picker to units of the given kind (fest) or lifts the limit.</summary>
		public void FesteSuche(bool fest, EinheitKategorie kategorie)
		{
			this.kategorie = fest ? kategorie : null;
		}

		protected override void PickerValidating()
		{
			int id;
			Einheit e = int.TryParse(tbNummer.Text.Trim(), out id) ? Einheiten.GetEinheitByID(id) : null;
			if (e == null || (kategorie != null && e.Kategorie != null && e.Kategorie.ID != kategorie.ID))
				throw new System.ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Einheit wurde nicht gefunden!"));
			Einheit = e;
			OnAuswahlGeändert();
		}
	}
}
