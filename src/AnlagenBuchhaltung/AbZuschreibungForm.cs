/*
 * Edits one write-down record for an asset: the constructor copies the record's fields into the
 * controls, and the base dialog's OK calls Übernehmen, which requires a date, writes every field
 * back and saves the record unless the owning asset is still new. An ApplicationException thrown
 * here is shown by the base dialog as an input error and leaves the dialog open.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.AbZuschreibungen;

namespace AnlagenBuchhaltung
{
	/// <summary>
	/// Enters one write-down, write-up, sale or scrapping of an asset (kind, date, amount, rate,
	/// reason). OK stores it; a new asset's write-down is stored when the asset is saved.
	/// </summary>
	public class AbZuschreibungForm : AnlagenEingabeDialog
	{
		private readonly Anlagengut anlagengut;
		private readonly AbZuschreibung abZuschreibung;

		private Label laArt;
		private FenvitoComboBox cobArt;
		private Label laDatum;
		private FenvitoDatePicker dateDatum;
		private Label laBetrag;
		private DecimalTextBox tbBetrag;
		private Label laSatz;
		private DecimalTextBox tbSatz;
		private Label laGrund;
		private FenvitoTextBox tbGrund;

		public AbZuschreibungForm(Anlagengut anlagengut, AbZuschreibung abZuschreibung)
		{
			this.anlagengut = anlagengut;
			this.abZuschreibung = abZuschreibung;
			// The controls must exist before the kinds are listed and the values are set.
			InitializeComponent();
			foreach (AbZuschreibungsArt art in AbZuschreibungsArt.GetValues())
				cobArt.Items.Add(art);
			// A record without a kind starts on Außerplanmäßig.
			cobArt.SelectedItem = abZuschreibung.AbZuschrArt ?? AbZuschreibungsArt.Außerplanmäßig;
			dateDatum.FenvitoValue = abZuschreibung.dateAbZuschr;
			tbBetrag.Value = abZuschreibung.AbZuschrBetrag;
			tbSatz.Value = abZuschreibung.AbZuschrSatz;
			tbGrund.Text = abZuschreibung.AbZuschrGrund;
		}

		/// <summary>Takes the entries over into the record and stores it (once the asset is stored).</summary>
		public override void Übernehmen()
		{
			if (dateDatum.FenvitoValue == null)
				throw new ApplicationException(Sprachtools.Translate("Bitte ein Datum eingeben"));
			abZuschreibung.AbZuschrArt = (AbZuschreibungsArt)cobArt.SelectedItem;
			abZuschreibung.dateAbZuschr = dateDatum.FenvitoValue;
			abZuschreibung.AbZuschrBetrag = tbBetrag.Value;
			abZuschreibung.AbZuschrSatz = tbSatz.Value;
			abZuschreibung.AbZuschrGrund = tbGrund.Text;
			// A new asset is not stored yet, so Save is skipped and the filled record stays in
			// memory with the asset.
			if (!anlagengut.IsNew)
				abZuschreibung.Save();
		}

		/// <summary>
		/// Rows 0 to 4 hold the fields; Abschluss(5) puts OK and Cancel below them, at y = 18 + 5 *
		/// 28 = 158.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			laArt = Beschriftung("Art", 0);
			cobArt = Feld(new FenvitoComboBox(), 0);
			cobArt.DropDownStyle = ComboBoxStyle.DropDownList;
			laDatum = Beschriftung("Datum", 1);
			dateDatum = Feld(new FenvitoDatePicker(), 1);
			laBetrag = Beschriftung("Betrag", 2);
			tbBetrag = Feld(new DecimalTextBox(), 2);
			laSatz = Beschriftung("Prozentsatz", 3);
			tbSatz = Feld(new DecimalTextBox(), 3);
			laGrund = Beschriftung("Grund", 4);
			tbGrund = Feld(new FenvitoTextBox(), 4);
			Abschluss(5, "AbZuschreibungForm", "Ab- und Zuschreibung");
			ResumeLayout(false);
		}
	}
}
