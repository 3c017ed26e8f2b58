using System.ComponentModel;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LieferantenModul
{
	/// <summary>
	/// Picks a supplier (table kunden, eTyp 2) by its number; LieferantID is -1 while none is picked.
	/// </summary>
	public class LieferantenPicker : BasePicker, ILieferantenPicker
	{
		private int lieferantID = -1;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LieferantenTyp Typ { get; set; }

		/// <summary>The picker sits in the graduated prices and discounts of an article.</summary>
		public bool InStaffelpreiseRabatte { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LieferantID
		{
			get { return lieferantID; }
			set
			{
				lieferantID = value;
				tbNummer.Text = "";
				tbBezeichnung.Text = "";
				if (value == -1)
					return;
				using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT Nummer, aFirm1 FROM kunden WHERE KundenID=@id AND eTyp=2", new Parameter("id", value)))
				{
					if (rd.Read())
					{
						tbNummer.Text = rd.GetInt32("Nummer").ToString();
						tbBezeichnung.Text = rd.GetString("aFirm1");
					}
				}
			}
		}

		/// <summary>The picked supplier, null when none is picked; setting it picks that supplier.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Lieferant Lieferant
		{
			get { return lieferantID <= 0 ? null : Lieferant.GetLieferant(lieferantID); }
			set { LieferantID = value == null ? -1 : value.ID; }
		}

		/// <summary>The picked supplier's company name.</summary>
		public string Bezeichnung { get { return tbBezeichnung.Text; } }

		protected override void PickerValidating()
		{
			using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT KundenID, aFirm1 FROM kunden WHERE Nummer=@nr AND eTyp=2", new Parameter("nr", tbNummer.Text == "" ? null : tbNummer.Text)))
			{
				if (rd.Read())
				{
					lieferantID = rd.GetInt32("KundenID");
					tbBezeichnung.Text = rd.GetString("aFirm1");
				}
				else
				{
					lieferantID = -1;
					tbBezeichnung.Text = "";
				}
			}
			OnAuswahlGeändert();
		}
	}
}
