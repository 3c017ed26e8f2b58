using System;
using System.ComponentModel;
using WindowsControlLibrary;

namespace LieferantenkatalogModul
{
	/// <summary>Picks an item of a supplier's catalogue by its order number; the description shows its name.</summary>
	public class LieferantenartikelPicker : BasePicker
	{
		/// <summary>The number is typed; there is no search to open.</summary>
		public LieferantenartikelPicker() : base(true)
		{
			buSuchen.Visible = false;
		}

		/// <summary>The supplier whose catalogue is offered (null: every supplier's); a number typed is looked up in it anew.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LieferantenModul.Lieferant Lieferant
		{
			get { return lieferant; }
			set
			{
				lieferant = value;
				if (tbNummer.Text.Trim() != "")
					PickerValidating();
			}
		}

		private LieferantenModul.Lieferant lieferant;

		/// <summary>The chosen item, null when none is chosen.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Lieferantenartikel Lieferantenartikel { get; set; }

		/// <summary>The catalogue item with the order number typed; none when the number is empty or no item has it.</summary>
		protected override void PickerValidating()
		{
			Lieferantenartikel = null;
			tbBezeichnung.Text = "";
			using (DataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
				"SELECT LieferantenArtikelstammID, aBezeichnung1 FROM lieferantenartikelstamm WHERE aBestellnummer=@nr AND aBestellnummer<>'' AND (@lief IS NULL OR LieferantID=@lief)",
				new Parameter("nr", tbNummer.Text.Trim()), new Parameter("lief", Lieferant == null ? null : (object)Lieferant.ID)))
			{
				if (rd.Read())
				{
					Lieferantenartikel = new Lieferantenartikel(rd.GetInt32("LieferantenArtikelstammID"));
					tbBezeichnung.Text = rd.GetString("aBezeichnung1");
				}
			}
			OnAuswahlGeändert();
		}
	}
}
