/*
 * A modal dialog that edits one transit trade report record. The constructor lays out eleven label
 * and field rows through Zeile, fills the fields from the record, and places OK and Cancel below
 * the last row. When the dialog closes with OK, OnClosing validates the fields, writes them back
 * into the same record object and saves it. A rejected value or an ArgumentException from the save
 * keeps the dialog open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using BuchungModul;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Edits one AWV report record of a transit trade: the goods bought and sold (text and chapter
	/// of the goods list), due date, countries, purchase and sale price, what became of the goods,
	/// and further details. OK stores the record.
	/// </summary>
	public class TransithandelEditFormular : FenvitoBaseDialog
	{
		/// <summary>
		/// The record passed in is changed in place and saved on OK, so the caller sees the new
		/// values even without reloading it.
		/// </summary>
		private readonly Meldedatensatz mdts;
		private readonly FenvitoTextBox tbBezeichnungE = new FenvitoTextBox();
		private readonly DecimalTextBox tbKapitelNrE = new DecimalTextBox();
		private readonly FenvitoTextBox tbLand1 = new FenvitoTextBox();
		private readonly DecimalTextBox tbBetrag = new DecimalTextBox();
		private readonly DateTimePicker dateFällig = new DateTimePicker();
		private readonly FenvitoTextBox tbBezeichnungV = new FenvitoTextBox();
		private readonly DecimalTextBox tbKapitelNrV = new DecimalTextBox();
		private readonly FenvitoTextBox tbLand2 = new FenvitoTextBox();
		private readonly DecimalTextBox tbVerkaufspreis = new DecimalTextBox();
		private readonly ComboBox cobStatus = new ComboBox();
		private readonly FenvitoTextBox tbAngaben = new FenvitoTextBox();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();
		/// <summary>
		/// Counts the rows laid out so far; after the constructor's eleven Zeile calls it is 11 and
		/// sets where the buttons go and how tall the dialog is.
		/// </summary>
		private int zeile;

		public TransithandelEditFormular(User user, Meldedatensatz mdts)
		{
			this.mdts = mdts;
			Text = Sprachtools.Translate("Transithandel");
			// With format "0" both chapter fields show whole numbers.
			tbKapitelNrE.Format = tbKapitelNrV.Format = "0";
			cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			// The item order matters: the indexes 0 to 3 are mapped to the record's three flags on
			// loading and on saving.
			cobStatus.Items.AddRange(new object[] { Sprachtools.Translate("Verkauf an Fremde"), Sprachtools.Translate("Verkauf an Ansässige"),
				Sprachtools.Translate("Lager Inland"), Sprachtools.Translate("Lager Ausland") });
			Zeile("Ware (Einkauf)", tbBezeichnungE);
			Zeile("Kapitel-Nr. (Einkauf)", tbKapitelNrE);
			Zeile("Einkaufsland", tbLand1);
			Zeile("Einkaufspreis", tbBetrag);
			Zeile("Fällig", dateFällig);
			Zeile("Ware (Verkauf)", tbBezeichnungV);
			Zeile("Kapitel-Nr. (Verkauf)", tbKapitelNrV);
			Zeile("Verkaufsland", tbLand2);
			Zeile("Verkaufspreis", tbVerkaufspreis);
			Zeile("Status", cobStatus);
			Zeile("Angaben", tbAngaben);

			tbBezeichnungE.Text = mdts.BezeichnungE;
			tbKapitelNrE.Value = mdts.KapitelNrE;
			tbLand1.Text = mdts.Land1;
			tbBetrag.Value = mdts.Betrag;
			// With no due date the picker keeps its own starting value, and OK then stores that
			// date.
			if (mdts.Fällig != null)
				dateFällig.Value = mdts.Fällig.Date;
			tbBezeichnungV.Text = mdts.BezeichnungV;
			tbKapitelNrV.Value = mdts.KapitelNrV;
			tbLand2.Text = mdts.Land2;
			tbVerkaufspreis.Value = mdts.Verkaufspreis;
			// The first flag that is set wins; with no flag set the index is 2 ("Lager Inland"),
			// so that status is stored as all three flags false.
			cobStatus.SelectedIndex = mdts.VerkaufAnFremde ? 0 : mdts.VerkaufAnAnsaessige ? 1 : mdts.LagerAusland ? 3 : 2;
			tbAngaben.Text = mdts.Angaben;

			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			// With zeile at 11 the buttons sit at y = 10 + 330 = 340, and the client height is 45
			// + 330 = 375.
			buOK.SetBounds(130, 10 + 30 * zeile, 90, 25);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.SetBounds(230, 10 + 30 * zeile, 90, 25);
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(330, 45 + 30 * zeile);
		}

		/// <summary>
		/// Each call puts one row 30 pixels below the previous one, so the order of the calls is
		/// the order on screen.
		/// </summary>
		private void Zeile(string text, Control c)
		{
			Label la = new Label();
			la.Text = Sprachtools.Translate(text);
			la.SetBounds(8, 10 + 30 * zeile, 150, 21);
			c.SetBounds(160, 10 + 30 * zeile, 160, 21);
			Controls.Add(la);
			Controls.Add(c);
			zeile++;
		}

		/// <summary>OK stores the record; a rejected value keeps the dialog open.</summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			// If a field rejects its input, closing is cancelled and nothing is written to the
			// record.
			if (DialogResult == DialogResult.OK && !ValidateAllControls(this))
				e.Cancel = true;
			else if (DialogResult == DialogResult.OK)
			{
				try
				{
					mdts.BezeichnungE = tbBezeichnungE.Text;
					mdts.KapitelNrE = (int)tbKapitelNrE.Value;
					mdts.Land1 = tbLand1.Text;
					mdts.Betrag = tbBetrag.Value;
					// Only the date part is kept, without the time of day.
					mdts.Fällig = new FenvitoDate(dateFällig.Value.Date);
					mdts.BezeichnungV = tbBezeichnungV.Text;
					mdts.KapitelNrV = (int)tbKapitelNrV.Value;
					mdts.Land2 = tbLand2.Text;
					mdts.Verkaufspreis = tbVerkaufspreis.Value;
					mdts.VerkaufAnFremde = cobStatus.SelectedIndex == 0;
					mdts.VerkaufAnAnsaessige = cobStatus.SelectedIndex == 1;
					// Index 2 leaves all three flags false, which is how loading reads it back.
					mdts.LagerAusland = cobStatus.SelectedIndex == 3;
					mdts.Angaben = tbAngaben.Text;
					mdts.Save();
				}
				catch (ArgumentException ex)
				{
					FenvitoEvents.Notification(ex);
					e.Cancel = true;
				}
			}
			// The base handler runs on every path, including after a cancel.
			base.OnClosing(e);
		}
	}
}
