/*
 * Edits one AnlageTeil as a component of an asset: the constructor copies name, supplier, document
 * number, purchase and sale data into the controls, and Übernehmen, called by the base dialog's
 * OK, writes them back, marks the record as Bestandteil and saves it at once.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using LieferantenModul;

namespace AnlagenBuchhaltung.AnlageTeile
{
	/// <summary>
	/// Enters one component of an asset (name, supplier, purchase and sale data). OK stores it.
	/// </summary>
	public class BestandTeileForm : AnlagenEingabeDialog
	{
		private readonly AnlageTeil teil;

		private Label laBezeichnung;
		private FenvitoTextBox tbBezeichnung;
		private Label laLieferant;
		private LieferantPicker ucLieferant;
		private Label laBelegNr;
		private FenvitoTextBox tbBelegNr;
		private Label laKaufdatum;
		private FenvitoDatePicker dateKaufdatum;
		private Label laEinkaufspreis;
		private DecimalTextBox tbEinkaufspreis;
		private Label laANK;
		private DecimalTextBox tbANK;
		private Label laPreisnachlass;
		private DecimalTextBox tbPreisnachlass;
		private Label laVerkaufsdatum;
		private FenvitoDatePicker dateVerkaufsdatum;
		private Label laVerkaufspreis;
		private DecimalTextBox tbVerkaufspreis;

		public BestandTeileForm(AnlageTeil teil)
		{
			this.teil = teil;
			InitializeComponent();
			tbBezeichnung.Text = teil.Bezeichnung;
			ucLieferant.Lieferant = teil.Lieferant;
			tbBelegNr.Text = teil.BelegNr;
			dateKaufdatum.FenvitoValue = teil.DateKaufdatum;
			tbEinkaufspreis.Value = teil.Einkaufspreis;
			tbANK.Value = teil.Anschaffungsnebenkosten;
			tbPreisnachlass.Value = teil.Preisnachlass;
			dateVerkaufsdatum.FenvitoValue = teil.DateVerkaufsdatum;
			tbVerkaufspreis.Value = teil.Verkaufspreis;
		}

		/// <summary>Takes the entries over into the component and stores it.</summary>
		public override void Übernehmen()
		{
			// The kind is set to Bestandteil on every OK, whatever the record held before, and no
			// entry is checked before Save.
			teil.AkVeränderung = AkVeränderung.Bestandteil;
			teil.Bezeichnung = tbBezeichnung.Text;
			teil.Lieferant = ucLieferant.Lieferant;
			teil.BelegNr = tbBelegNr.Text;
			teil.DateKaufdatum = dateKaufdatum.FenvitoValue;
			teil.Einkaufspreis = tbEinkaufspreis.Value;
			teil.Anschaffungsnebenkosten = tbANK.Value;
			teil.Preisnachlass = tbPreisnachlass.Value;
			teil.DateVerkaufsdatum = dateVerkaufsdatum.FenvitoValue;
			teil.Verkaufspreis = tbVerkaufspreis.Value;
			teil.Save();
		}

		/// <summary>
		/// The sale date is set to allow an empty value; with nine rows, Abschluss(9) puts the
		/// buttons at y = 18 + 9 * 28 = 270 and the client height at 304.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			laBezeichnung = Beschriftung("Bezeichnung", 0);
			tbBezeichnung = Feld(new FenvitoTextBox(), 0);
			laLieferant = Beschriftung("Lieferant", 1);
			ucLieferant = Feld(new LieferantPicker(), 1);
			laBelegNr = Beschriftung("Beleg-Nr.", 2);
			tbBelegNr = Feld(new FenvitoTextBox(), 2);
			laKaufdatum = Beschriftung("Kaufdatum", 3);
			dateKaufdatum = Feld(new FenvitoDatePicker(), 3);
			laEinkaufspreis = Beschriftung("Einkaufspreis", 4);
			tbEinkaufspreis = Feld(new DecimalTextBox(), 4);
			laANK = Beschriftung("Anschaffungsnebenkosten", 5);
			tbANK = Feld(new DecimalTextBox(), 5);
			laPreisnachlass = Beschriftung("Preisnachlass", 6);
			tbPreisnachlass = Feld(new DecimalTextBox(), 6);
			laVerkaufsdatum = Beschriftung("Verkaufsdatum", 7);
			dateVerkaufsdatum = Feld(new FenvitoDatePicker(), 7);
			dateVerkaufsdatum.AllowEmpty = true;
			laVerkaufspreis = Beschriftung("Verkaufspreis", 8);
			tbVerkaufspreis = Feld(new DecimalTextBox(), 8);
			Abschluss(9, "BestandTeileForm", "Bestandteil");
			ResumeLayout(false);
		}
	}
}
