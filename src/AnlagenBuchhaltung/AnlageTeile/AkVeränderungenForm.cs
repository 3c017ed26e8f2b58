/*
 * Edits one AnlageTeil as a cost change: the constructor copies its fields into the controls, and
 * Übernehmen, called by the base dialog's OK, demands a date, writes the fields back and saves the
 * record straight away. Storing does not depend on whether the asset is new.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AnlageTeile
{
	/// <summary>
	/// Enters one change of an asset's acquisition cost (subsequent cost, addition, grant, cost
	/// reduction, partial disposal) with its date, amounts and document number. OK stores it.
	/// </summary>
	public class AkVeränderungenForm : AnlagenEingabeDialog
	{
		private readonly AnlageTeil veränderung;

		private Label laArt;
		private FenvitoComboBox cobArt;
		private Label laBezeichnung;
		private FenvitoTextBox tbBezeichnung;
		private Label laDatum;
		private FenvitoDatePicker dateDatum;
		private Label laBetrag;
		private DecimalTextBox tbBetrag;
		private Label laANK;
		private DecimalTextBox tbANK;
		private Label laPreisnachlass;
		private DecimalTextBox tbPreisnachlass;
		private Label laBelegNr;
		private FenvitoTextBox tbBelegNr;

		public AkVeränderungenForm(AnlageTeil veränderung)
		{
			this.veränderung = veränderung;
			InitializeComponent();
			// The component type is not a cost change, so it is not offered.
			foreach (AkVeränderung art in AkVeränderung.GetValuesNew())
				cobArt.Items.Add(art);
			// An unset kind or Bestandteil starts on Zugang; OK then stores whichever kind is
			// selected, so a Bestandteil opened here is overwritten.
			cobArt.SelectedItem = veränderung.AkVeränderung == null || veränderung.AkVeränderung == AkVeränderung.Bestandteil
				? AkVeränderung.Zugang : veränderung.AkVeränderung;
			tbBezeichnung.Text = veränderung.Bezeichnung;
			dateDatum.FenvitoValue = veränderung.DateKaufdatum;
			tbBetrag.Value = veränderung.Einkaufspreis;
			tbANK.Value = veränderung.Anschaffungsnebenkosten;
			tbPreisnachlass.Value = veränderung.Preisnachlass;
			tbBelegNr.Text = veränderung.BelegNr;
		}

		/// <summary>Takes the entries over into the cost change and stores it.</summary>
		public override void Übernehmen()
		{
			// The date is the only entry checked; throwing before any assignment leaves the record
			// unchanged when the dialog stays open.
			if (dateDatum.FenvitoValue == null)
				throw new ApplicationException(Sprachtools.Translate("Bitte ein Datum eingeben"));
			veränderung.AkVeränderung = (AkVeränderung)cobArt.SelectedItem;
			veränderung.Bezeichnung = tbBezeichnung.Text;
			veränderung.DateKaufdatum = dateDatum.FenvitoValue;
			veränderung.Einkaufspreis = tbBetrag.Value;
			veränderung.Anschaffungsnebenkosten = tbANK.Value;
			veränderung.Preisnachlass = tbPreisnachlass.Value;
			veränderung.BelegNr = tbBelegNr.Text;
			veränderung.Save();
		}

		/// <summary>
		/// Seven rows, 0 to 6; Abschluss(7) places the buttons at y = 18 + 7 * 28 = 214 and sets
		/// the client height to 214 + 34 = 248.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			laArt = Beschriftung("Art", 0);
			cobArt = Feld(new FenvitoComboBox(), 0);
			cobArt.DropDownStyle = ComboBoxStyle.DropDownList;
			laBezeichnung = Beschriftung("Bezeichnung", 1);
			tbBezeichnung = Feld(new FenvitoTextBox(), 1);
			laDatum = Beschriftung("Datum", 2);
			dateDatum = Feld(new FenvitoDatePicker(), 2);
			laBetrag = Beschriftung("Betrag", 3);
			tbBetrag = Feld(new DecimalTextBox(), 3);
			laANK = Beschriftung("Nebenkosten", 4);
			tbANK = Feld(new DecimalTextBox(), 4);
			laPreisnachlass = Beschriftung("Preisnachlass", 5);
			tbPreisnachlass = Feld(new DecimalTextBox(), 5);
			laBelegNr = Beschriftung("Beleg-Nr.", 6);
			tbBelegNr = Feld(new FenvitoTextBox(), 6);
			Abschluss(7, "AkVeränderungenForm", "Veränderung der Anschaffungskosten");
			ResumeLayout(false);
		}
	}
}
