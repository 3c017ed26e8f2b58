/*
 * Edits an EigenleistungRessourcen object in place. The type list filters the resource picker, and
 * OK checks the entry and writes the form values back. A new assignment is checked against the
 * Eigenleistung, takes its costs from the resource and is saved. Only after that save does it join
 * the Eigenleistung's resource list.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Assigns a resource to the in-house part of an operation (table EigenleistungRessZUO): the
	/// resource, whether it sets up and/or processes, how many of a pool, whether scheduling
	/// regards it, and its short text. A new assignment takes the resource's master costs.
	/// </summary>
	public class AGRessourcenDialog : FenvitoDialog
	{
		private readonly EigenleistungRessourcen elr;
		private readonly Arbeitsgang arbeitsgang;
		/// <summary>
		/// Editing an existing assignment (neu false) locks the type and resource. It keeps the
		/// stored role flags and skips the cost copy and the add to the Eigenleistung.
		/// </summary>
		private readonly bool neu;
		private readonly FenvitoComboBox cobTyp = new FenvitoComboBox();
		private readonly PPS.RessourcenPicker ucRessource = new PPS.RessourcenPicker();
		private readonly CheckBox cbEinrichter = new CheckBox();
		private readonly CheckBox cbBearbeiter = new CheckBox();
		private readonly CheckBox cbTerminieren = new CheckBox();
		private readonly NumericUpDown nudAnzahl = new NumericUpDown();
		private readonly FenvitoTextBox tbKurztext = new FenvitoTextBox();

		public AGRessourcenDialog(EigenleistungRessourcen elr, Arbeitsgang arbeitsgang, bool neu)
		{
			this.elr = elr;
			this.arbeitsgang = arbeitsgang;
			this.neu = neu;
			Text = Sprachtools.Translate(neu ? "Ressource hinzufügen" : "Ressource bearbeiten");
			ClientSize = new System.Drawing.Size(380, 230);
			cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			cobTyp.Items.AddRange(new object[] { StrukturTyp.Maschine, StrukturTyp.Arbeitskraft, StrukturTyp.Werkzeug,
				StrukturTyp.ArbeitskraftGruppe, StrukturTyp.PersonalPool, StrukturTyp.MaschinenPool });
			Strukturen.TypNamenAnzeigen(cobTyp);
			cobTyp.SetBounds(110, 12, 250, 21);
			// Setting cobTyp.SelectedItem below fires this handler, so the picker already has the
			// matching type when the existing resource is assigned to it.
			cobTyp.SelectedIndexChanged += delegate { ucRessource.Typ = (StrukturTyp)cobTyp.SelectedItem; };
			ucRessource.SetBounds(110, 40, 250, 21);
			cbEinrichter.Text = Sprachtools.Translate("Einrichter");
			cbEinrichter.SetBounds(110, 68, 120, 20);
			cbBearbeiter.Text = Sprachtools.Translate("Bearbeiter");
			cbBearbeiter.SetBounds(240, 68, 120, 20);
			cbTerminieren.Text = Sprachtools.Translate("Beim Terminieren berücksichtigen");
			cbTerminieren.SetBounds(110, 92, 250, 20);
			nudAnzahl.Minimum = 1;
			nudAnzahl.Maximum = 9999;
			nudAnzahl.SetBounds(110, 118, 80, 21);
			tbKurztext.SetBounds(110, 146, 250, 21);
			// With DialogResult None, a failed OK keeps the dialog open. buOK_Click sets OK only
			// after a successful save.
			buOK.DialogResult = DialogResult.None;
			buOK.Click += buOK_Click;
			Controls.AddRange(new Control[] { Beschriftung("Typ", 12), cobTyp, Beschriftung("Ressource", 40), ucRessource,
				cbEinrichter, cbBearbeiter, cbTerminieren, Beschriftung("Anzahl", 118), nudAnzahl, Beschriftung("Kurztext", 146), tbKurztext });

			if (elr.Ressource != null)
			{
				cobTyp.SelectedItem = elr.Ressource.StrukturTyp;
				ucRessource.Ressource = elr.Ressource;
			}
			else
				cobTyp.SelectedIndex = 0;
			cobTyp.Enabled = neu;
			ucRessource.Protected = !neu;
			// A new assignment starts as both setup and processing resource, whatever the passed
			// object holds.
			cbEinrichter.Checked = neu || elr.Einrichter;
			cbBearbeiter.Checked = neu || elr.Bearbeiter;
			cbTerminieren.Checked = elr.BeimTerminierenBerücksichtigen;
			// nudAnzahl.Minimum is 1, and NumericUpDown throws on a lower Value, so a stored count
			// of 0 is shown as 1.
			nudAnzahl.Value = Math.Max(1, elr.AnzahlRessourcen);
			tbKurztext.Text = elr.KurzText;
		}

		private static Label Beschriftung(string text, int y)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(text);
			l.SetBounds(12, y + 3, 95, 16);
			return l;
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (ucRessource.Ressource == null)
					throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie eine Ressource."));
				if (neu)
				{
					elr.Ressource = ucRessource.Ressource;
					// A rejected resource throws here, before any costs are copied or anything is
					// saved.
					arbeitsgang.Eigenleistung.ValidateRessourcen(elr, true);
					// The four cost rates are copied from the resource's master cost object once,
					// when the assignment is created.
					elr.KostenTSminLohn = elr.Ressource.Kostenobjekt.KostenTSLohn;
					elr.KostenTSminMasch = elr.Ressource.Kostenobjekt.KostenTSMasch;
					elr.KostenTAmin = elr.Ressource.Kostenobjekt.KostenTA;
					elr.KostenFix = elr.Ressource.Kostenobjekt.KostenFix;
				}
				elr.Einrichter = cbEinrichter.Checked;
				elr.Bearbeiter = cbBearbeiter.Checked;
				elr.BeimTerminierenBerücksichtigen = cbTerminieren.Checked;
				elr.AnzahlRessourcen = (int)nudAnzahl.Value;
				elr.KurzText = tbKurztext.Text;
				elr.Save();
				// The assignment is added only after Save succeeded, so a failed save leaves the
				// Eigenleistung's list unchanged.
				if (neu)
					arbeitsgang.Eigenleistung.AddEigenleistungRessource(elr);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				// Every failure, including the missing resource, ends here. The message is shown
				// and the dialog stays open for a correction.
				MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
	}
}
