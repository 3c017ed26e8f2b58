/*
 * Picks a cost area in one of two ways: by ID set from code, or by a number typed into the box and
 * looked up on validation. Both paths go through Laden, which fills the ID, number and name from
 * kostenbereich.
 */
using System;
using System.ComponentModel;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>Picks a cost area (table kostenbereich) by its number.</summary>
	public class KostenbereichPicker : BasePicker
	{
		private int kostenbereichID;

		public KostenbereichPicker() : base(true)
		{
		}

		/// <summary>No cost area is a valid choice.</summary>
		public bool AllowEmpty { get; set; }

		/// <summary>An unknown number is refused.</summary>
		public bool KostenbereichValidieren { get; set; }

		/// <summary>The figure shown with the cost area.</summary>
		public string Kennzahl { get; set; }

		/// <summary>
		/// Setting the number only changes the text. The ID follows at the next validation.
		/// </summary>
		public string Nummer
		{
			get { return tbNummer.Text; }
			set { tbNummer.Text = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return kostenbereichID; }
			set
			{
				// The old choice is cleared first, so an invalid or unknown ID leaves the picker
				// empty. Listeners are notified in every case.
				kostenbereichID = 0;
				tbNummer.Text = "";
				tbBezeichnung.Text = "";
				if (DatensatzToolkit.IsValidID(value))
					Laden("KostenbereichID=@v", value);
				OnAuswahlGeändert();
			}
		}

		private void Laden(string bedingung, object wert)
		{
			using (IDataReaderEx rd = User.Datenbankverbindung.getResultReaderEx("SELECT KostenbereichID, Nummer, aBezeichnung FROM kostenbereich WHERE " + bedingung,
				new Parameter("v", wert)))
				if (rd.Read())
				{
					kostenbereichID = rd.GetInt32("KostenbereichID");
					tbNummer.Text = rd["Nummer"].ToString();
					tbBezeichnung.Text = rd["aBezeichnung"] as string;
				}
				else if (KostenbereichValidieren)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Kostenbereich {0} ist nicht vorhanden.", wert));
		}

		protected override void PickerValidating()
		{
			// A typed number is looked up afresh each time. An empty box with AllowEmpty off and
			// validation on throws before listeners are notified.
			kostenbereichID = 0;
			tbBezeichnung.Text = "";
			if (tbNummer.Text != "")
				Laden("Nummer=@v", tbNummer.Text);
			else if (!AllowEmpty && KostenbereichValidieren)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Bitte geben Sie einen Kostenbereich an."));
			OnAuswahlGeändert();
		}
	}
}
