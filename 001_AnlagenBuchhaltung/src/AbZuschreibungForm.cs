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
	/// reason). OK stores it.
	/// </summary>
	public class AbZuschreibungForm : FenvitoBaseDialog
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
		private Button buOK;
		private Button buAbbrechen;

		public AbZuschreibungForm(Anlagengut anlagengut, AbZuschreibung abZuschreibung)
		{
			this.anlagengut = anlagengut;
			this.abZuschreibung = abZuschreibung;
			InitializeComponent();
			foreach (AbZuschreibungsArt art in AbZuschreibungsArt.GetValues())
				cobArt.Items.Add(art);
			cobArt.SelectedItem = abZuschreibung.AbZuschrArt ?? AbZuschreibungsArt.Außerplanmäßig;
			dateDatum.FenvitoValue = abZuschreibung.dateAbZuschr;
			tbBetrag.Value = abZuschreibung.AbZuschrBetrag;
			tbSatz.Value = abZuschreibung.AbZuschrSatz;
			tbGrund.Text = abZuschreibung.AbZuschrGrund;
		}

		/// <summary>Takes the entries over into the record and stores it.</summary>
		public void Übernehmen()
		{
			if (dateDatum.FenvitoValue == null)
				throw new ApplicationException(Sprachtools.Translate("Bitte ein Datum eingeben"));
			abZuschreibung.AbZuschrArt = (AbZuschreibungsArt)cobArt.SelectedItem;
			abZuschreibung.dateAbZuschr = dateDatum.FenvitoValue;
			abZuschreibung.AbZuschrBetrag = tbBetrag.Value;
			abZuschreibung.AbZuschrSatz = tbSatz.Value;
			abZuschreibung.AbZuschrGrund = tbGrund.Text;
			abZuschreibung.Save();
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			try
			{
				Übernehmen();
				DialogResult = DialogResult.OK;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
			}
		}

		private Label Beschriftung(string text, int zeile)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(text);
			l.Location = new System.Drawing.Point(8, 12 + zeile * 28);
			l.Size = new System.Drawing.Size(130, 20);
			Controls.Add(l);
			return l;
		}

		private T Feld<T>(T c, int zeile) where T : Control
		{
			c.Location = new System.Drawing.Point(144, 10 + zeile * 28);
			c.Size = new System.Drawing.Size(260, 20);
			Controls.Add(c);
			return c;
		}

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
			buOK = new Button();
			buOK.Text = Sprachtools.Translate("OK");
			buOK.Location = new System.Drawing.Point(248, 158);
			buOK.Click += new EventHandler(buOK_Click);
			buAbbrechen = new Button();
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.Location = new System.Drawing.Point(328, 158);
			buAbbrechen.DialogResult = DialogResult.Cancel;
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(416, 192);
			Name = "AbZuschreibungForm";
			Text = Sprachtools.Translate("Ab- und Zuschreibung");
			ResumeLayout(false);
		}
	}
}
