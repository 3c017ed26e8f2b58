using System;
using System.ComponentModel;
using Benutzerverwaltung;
using StücklistenModul;
using WindowsControlLibrary;

namespace ArtikelModul
{
	/// <summary>
	/// Picks a bill of materials (table stuecklisten) by its number.
	/// </summary>
	public class StücklistenPicker : BasePicker
	{
		private Stückliste stückliste;

		/// <summary>A number with no list behind it is refused when the field is left.</summary>
		public bool StklstValidieren { get; set; }

		/// <summary>The picked list, or null.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Stückliste Stückliste
		{
			get { return stückliste; }
			set
			{
				stückliste = value;
				tbNummer.Text = value == null ? "" : value.SL_Nummer;
				tbBezeichnung.Text = value == null ? "" : value.SL_Bezeichnung;
			}
		}

		protected override void PickerValidating()
		{
			string nummer = tbNummer.Text.Trim();
			if (stückliste != null && stückliste.SL_Nummer == nummer)
				return;
			int id = 0;
			if (nummer != "")
				using (IDataReaderEx rd = User.Datenbankverbindung.getResultReaderEx("SELECT StuecklistenID FROM stuecklisten WHERE aNummer=@nr", new Parameter("nr", nummer)))
					if (rd.Read())
						id = rd.GetInt32("StuecklistenID");
			if (id == 0 && StklstValidieren && nummer != "")
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Stückliste nicht gefunden"));
			Stückliste = id == 0 ? null : new Stückliste(User.Datenbankverbindung, id);
			OnAuswahlGeändert();
		}
	}
}
