using System;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge.Kalkulation
{
	/// <summary>
	/// Asks for the cost rates of a resource the operation doesn't list, naming the resource and the
	/// operation: setup rate (per minute, as NachKalkulation applies it), processing rate (per minute,
	/// wage rate for a worker, machine rate otherwise) and fixed cost, preset from the resource's master data.
	/// </summary>
	public class Kostenquellenwahl : Form
	{
		private readonly NumericUpDown nudTA = Feld();
		private readonly NumericUpDown nudTS = Feld();
		private readonly NumericUpDown nudFix = Feld();

		public Kostenquellenwahl(PPS.Planung.Technologien.TechnologiePosition techPos, PPS.IRessourcenInterface iri)
		{
			Text = Sprachtools.Translate("Kostenquelle wählen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.AutoSize = true;
			tlp.ColumnCount = 2;
			Zeile(tlp, "Ressource", Wert(iri.Nummer + " " + iri.Bezeichnung));
			Zeile(tlp, "Arbeitsgang", Wert(techPos.Arbeitsgang.Nummer + " " + techPos.Arbeitsgang.Bezeichnung));
			Zeile(tlp, "Rüstkosten (pro Minute)", nudTA);
			Zeile(tlp, "Bearbeitungskosten (pro Minute)", nudTS);
			Zeile(tlp, "Fixkosten", nudFix);
			Button ok = new Button();
			ok.Text = Sprachtools.Translate("OK");
			ok.DialogResult = DialogResult.OK;
			tlp.Controls.Add(ok);
			AcceptButton = ok;
			Controls.Add(tlp);
			// The window as large as its rows, so no field lies beyond its edge.
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			if (iri.Kostenobjekt != null)
			{
				nudTA.Value = iri.Kostenobjekt.KostenTA;
				nudTS.Value = iri is PPS.Ressourcen.Arbeitskraft ? iri.Kostenobjekt.KostenTSLohn : iri.Kostenobjekt.KostenTSMasch;
				nudFix.Value = iri.Kostenobjekt.KostenFix;
			}
		}

		/// <summary>Setup rate per minute.</summary>
		public decimal KostenTA { get { return nudTA.Value; } }

		/// <summary>Processing rate per minute.</summary>
		public decimal KostenTS { get { return nudTS.Value; } }

		/// <summary>Fixed cost.</summary>
		public decimal KostenFix { get { return nudFix.Value; } }

		private static NumericUpDown Feld()
		{
			NumericUpDown nud = new NumericUpDown();
			// Rates per minute are kept with four decimals (0,2175 € a minute is 13,05 € an hour).
			nud.DecimalPlaces = 4;
			nud.Maximum = decimal.MaxValue;
			return nud;
		}

		private static Label Wert(string text)
		{
			Label lb = new Label();
			lb.Text = text;
			lb.AutoSize = true;
			return lb;
		}

		private static void Zeile(TableLayoutPanel tlp, string text, Control feld)
		{
			Label lb = new Label();
			lb.Text = Sprachtools.Translate(text);
			lb.AutoSize = true;
			tlp.Controls.Add(lb);
			tlp.Controls.Add(feld);
		}
	}
}
