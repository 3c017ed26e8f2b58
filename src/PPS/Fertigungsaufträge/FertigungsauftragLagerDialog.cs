/*
 * Shows the stock of a production order position's article and suggests how to split its requested
 * quantity between producing and withdrawing from stock. The constructor stores the position and
 * calls Initialisieren, which sums all stock variants, converts the totals to the article's PPS
 * unit, and fills the read-only and editable fields. The caller reads the user's choice through
 * Produzieren and Lagerentnahme. Unless the dialog is cancelled, OnClosing keeps it open while the
 * two values fall short of the requested quantity or the withdrawal exceeds available stock.
 */
namespace PPS.Fertigungsaufträge
{
	using System;
	using ArtikelModul;
	using PPS.Fertigungsaufträge;
	using Planung;
	using WindowsControlLibrary;
	using Fenvito.Globalization;

	/// <summary>
	/// Zusammenfassung für FertigungsauftragLagerDialog.
	/// </summary>
	public class FertigungsauftragLagerDialog :  WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbLager;
		private WindowsControlLibrary.FenvitoLabel laLagerbestand;
		private WindowsControlLibrary.FenvitoLabel laAngefordert;
		private WindowsControlLibrary.FenvitoLabel laProduzieren;
		private WindowsControlLibrary.EinheitenControl ucProduzieren;
		private WindowsControlLibrary.EinheitenControl ucAngefordert;
		private WindowsControlLibrary.EinheitenControl ucLagerbestand;
		private WindowsControlLibrary.EinheitenControl ucVerfuegt;
		private WindowsControlLibrary.FenvitoLabel laVerfügt;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private WindowsControlLibrary.EinheitenControl ucVerfuegbar;
		private WindowsControlLibrary.FenvitoLabel laVerfuegbar;
		private WindowsControlLibrary.EinheitenControl ucLagerentnahme;
		private WindowsControlLibrary.FenvitoLabel laLagerentnahme;
		/// <summary>
		/// Set once in the constructor and used both by Initialisieren and by the closing checks.
		/// </summary>
		private FertigungsauftragPosition fap;


		/// <summary>
		/// Returns the edited field value, which may differ from the suggestion made in
		/// Initialisieren.
		/// </summary>
		public WertEinheit Produzieren
		{
			get { return ucProduzieren.WertEinheit; }
		}

		public WertEinheit Lagerentnahme
		{
			get { return ucLagerentnahme.WertEinheit; }
		}

		public FertigungsauftragLagerDialog(FertigungsauftragPosition fap)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			this.fap = fap;

			this.Text = Sprachtools.Translate("Lagerbestand für {0}", fap.Bezeichnung);
			gbLager.Text = Sprachtools.Translate("Lagerbestand für {0}", fap.Bezeichnung);

			Initialisieren();
		}

		protected void Initialisieren()
		{
			decimal bestand = 0.0M;
			decimal verfügt = 0.0M;
			Einheit ppsEinheit = Einheiten.GetStandardEinheit(EinheitKategorie.Menge);

			// Stock and reserved quantities are summed over every stock variant of the article.
			foreach(LagerVariante lv in fap.WaWiArtikel.LagerVarianten)
			{
				bestand += lv.Bestand;
				verfügt += lv.Verfügt;
			}

			// Both totals pass through VkEinheitZuPpsEinheit, and ppsEinheit is then replaced by
			// the article's PPSEinheit, so the displayed values carry that unit.
			bestand = fap.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestand);
			verfügt = fap.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(verfügt);
			ppsEinheit = fap.WaWiArtikel.BasisArtikel.PPSEinheit;

			decimal verfügbar = bestand - verfügt; // verfuegbar
			// Both sides are scaled by unit factors, then divided back into the order unit.
			// Example: a requested 10 at factor 1000 with 4000 available at factor 1 gives 10000 -
			// 4000 = 6000, and 6000 / 1000 = 6. The result goes negative when stock exceeds
			// demand.
			decimal zuProduzieren = (fap.SollMenge.Wert * fap.SollMenge.AktEinheit.Faktor) - (verfügbar * ppsEinheit.Faktor); // zu produzieren 
			zuProduzieren = zuProduzieren / fap.SollMenge.AktEinheit.Faktor;
			
			ucLagerbestand.WertEinheit = new WertEinheit(bestand, ppsEinheit);
			ucVerfuegbar.WertEinheit = new WertEinheit(verfügbar, ppsEinheit);
			ucVerfuegt.WertEinheit = new WertEinheit(verfügt, ppsEinheit);
			ucAngefordert.WertEinheit = fap.SollMenge;
			// Clamped at zero so surplus stock never produces a negative production suggestion.
			ucProduzieren.WertEinheit = new WertEinheit(Math.Max(0.0M, zuProduzieren), fap.SollMenge.AktEinheit);
			// Available stock is converted into the order unit and capped at the requested
			// quantity; in the example above this gives min(4, 10) = 4, which together with 6 to
			// produce covers the 10 requested.
			ucLagerentnahme.WertEinheit = new WertEinheit(
				Math.Min((verfügbar * ppsEinheit.Faktor / fap.SollMenge.AktEinheit.Faktor), fap.SollMenge.Wert),
				fap.SollMenge.AktEinheit);

			ucProduzieren.MinValue = 0.0M;
			ucLagerentnahme.MinValue = 0.0M;
			// The withdrawal limit is the available stock in the PPS unit; OnClosing checks it
			// again against the read-only available field.
			ucLagerentnahme.MaxWertEinheit = new WertEinheit(verfügbar, ppsEinheit);
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbLager = new System.Windows.Forms.GroupBox();
			this.ucVerfuegbar = new WindowsControlLibrary.EinheitenControl();
			this.laVerfuegbar = new WindowsControlLibrary.FenvitoLabel();
			this.ucVerfuegt = new WindowsControlLibrary.EinheitenControl();
			this.laVerfügt = new WindowsControlLibrary.FenvitoLabel();
			this.ucProduzieren = new WindowsControlLibrary.EinheitenControl();
			this.ucAngefordert = new WindowsControlLibrary.EinheitenControl();
			this.ucLagerbestand = new WindowsControlLibrary.EinheitenControl();
			this.laProduzieren = new WindowsControlLibrary.FenvitoLabel();
			this.laAngefordert = new WindowsControlLibrary.FenvitoLabel();
			this.laLagerbestand = new WindowsControlLibrary.FenvitoLabel();
			this.ucLagerentnahme = new WindowsControlLibrary.EinheitenControl();
			this.laLagerentnahme = new WindowsControlLibrary.FenvitoLabel();
			this.gbLager.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbLager
			// 
			this.gbLager.Controls.Add(this.ucLagerentnahme);
			this.gbLager.Controls.Add(this.laLagerentnahme);
			this.gbLager.Controls.Add(this.ucVerfuegbar);
			this.gbLager.Controls.Add(this.laVerfuegbar);
			this.gbLager.Controls.Add(this.ucVerfuegt);
			this.gbLager.Controls.Add(this.laVerfügt);
			this.gbLager.Controls.Add(this.ucProduzieren);
			this.gbLager.Controls.Add(this.ucAngefordert);
			this.gbLager.Controls.Add(this.ucLagerbestand);
			this.gbLager.Controls.Add(this.laProduzieren);
			this.gbLager.Controls.Add(this.laAngefordert);
			this.gbLager.Controls.Add(this.laLagerbestand);
			this.gbLager.Location = new System.Drawing.Point(0, 0);
			this.gbLager.Name = "gbLager";
			this.gbLager.Size = new System.Drawing.Size(616, 152);
			this.gbLager.TabIndex = 2;
			this.gbLager.TabStop = false;
			// 
			// ucVerfuegbar
			// 
			this.ucVerfuegbar.EinheitenListe = null;
			this.ucVerfuegbar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucVerfuegbar.Location = new System.Drawing.Point(480, 24);
			this.ucVerfuegbar.Name = "ucVerfuegbar";
			this.ucVerfuegbar.Protected = true;
			this.ucVerfuegbar.Size = new System.Drawing.Size(128, 22);
			this.ucVerfuegbar.TabIndex = 16;
			// 
			// laVerfuegbar
			// 
			this.laVerfuegbar.Location = new System.Drawing.Point(320, 24);
			this.laVerfuegbar.Name = "laVerfuegbar";
			this.laVerfuegbar.Size = new System.Drawing.Size(152, 32);
			this.laVerfuegbar.TabIndex = 15;
			this.laVerfuegbar.Text = "verfügbarer Bestand:";
			// 
			// ucVerfuegt
			// 
			this.ucVerfuegt.EinheitenListe = null;
			this.ucVerfuegt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucVerfuegt.Location = new System.Drawing.Point(480, 56);
			this.ucVerfuegt.Name = "ucVerfuegt";
			this.ucVerfuegt.Protected = true;
			this.ucVerfuegt.Size = new System.Drawing.Size(128, 22);
			this.ucVerfuegt.TabIndex = 14;
			// 
			// laVerfügt
			// 
			this.laVerfügt.Location = new System.Drawing.Point(320, 56);
			this.laVerfügt.Name = "laVerfügt";
			this.laVerfügt.Size = new System.Drawing.Size(152, 32);
			this.laVerfügt.TabIndex = 13;
			this.laVerfügt.Text = "verfügter Bestand:";
			// 
			// ucProduzieren
			// 
			this.ucProduzieren.EinheitenListe = null;
			this.ucProduzieren.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucProduzieren.Location = new System.Drawing.Point(168, 104);
			this.ucProduzieren.Name = "ucProduzieren";
			this.ucProduzieren.Protected = false;
			this.ucProduzieren.Size = new System.Drawing.Size(128, 22);
			this.ucProduzieren.TabIndex = 10;
			// 
			// ucAngefordert
			// 
			this.ucAngefordert.EinheitenListe = null;
			this.ucAngefordert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucAngefordert.Location = new System.Drawing.Point(168, 56);
			this.ucAngefordert.Name = "ucAngefordert";
			this.ucAngefordert.Protected = true;
			this.ucAngefordert.Size = new System.Drawing.Size(128, 22);
			this.ucAngefordert.TabIndex = 8;
			// 
			// ucLagerbestand
			// 
			this.ucLagerbestand.EinheitenListe = null;
			this.ucLagerbestand.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucLagerbestand.Location = new System.Drawing.Point(168, 24);
			this.ucLagerbestand.Name = "ucLagerbestand";
			this.ucLagerbestand.Protected = true;
			this.ucLagerbestand.Size = new System.Drawing.Size(128, 22);
			this.ucLagerbestand.TabIndex = 7;
			// 
			// laProduzieren
			// 
			this.laProduzieren.Location = new System.Drawing.Point(8, 104);
			this.laProduzieren.Name = "laProduzieren";
			this.laProduzieren.Size = new System.Drawing.Size(152, 23);
			this.laProduzieren.TabIndex = 6;
			this.laProduzieren.Text = "Zu Produzieren:";
			// 
			// laAngefordert
			// 
			this.laAngefordert.Location = new System.Drawing.Point(8, 56);
			this.laAngefordert.Name = "laAngefordert";
			this.laAngefordert.Size = new System.Drawing.Size(152, 23);
			this.laAngefordert.TabIndex = 2;
			this.laAngefordert.Text = "Angeforderte Menge:";
			// 
			// laLagerbestand
			// 
			this.laLagerbestand.Location = new System.Drawing.Point(8, 24);
			this.laLagerbestand.Name = "laLagerbestand";
			this.laLagerbestand.Size = new System.Drawing.Size(152, 23);
			this.laLagerbestand.TabIndex = 0;
			this.laLagerbestand.Text = "aktueller Lagerbestand:";
			// 
			// ucLagerentnahme
			// 
			this.ucLagerentnahme.EinheitenListe = null;
			this.ucLagerentnahme.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucLagerentnahme.Location = new System.Drawing.Point(480, 104);
			this.ucLagerentnahme.Name = "ucLagerentnahme";
			this.ucLagerentnahme.Protected = false;
			this.ucLagerentnahme.Size = new System.Drawing.Size(128, 22);
			this.ucLagerentnahme.TabIndex = 18;
			// 
			// laLagerentnahme
			// 
			this.laLagerentnahme.Location = new System.Drawing.Point(320, 104);
			this.laLagerentnahme.Name = "laLagerentnahme";
			this.laLagerentnahme.Size = new System.Drawing.Size(152, 23);
			this.laLagerentnahme.TabIndex = 17;
			this.laLagerentnahme.Text = "Lagerentnahme:";
			// 
			// FertigungsauftragLagerDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(618, 191);
			this.Controls.Add(this.gbLager);
			this.Name = "FertigungsauftragLagerDialog";
			this.Controls.SetChildIndex(this.gbLager, 0);
			this.gbLager.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Both checks run independently, so the user may see two messages; either one sets
		/// e.Cancel and keeps the dialog open.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
				return;

			// Uses the WertEinheit + and < operators to compare the user's production plus
			// withdrawal against the requested quantity.
			if(ucProduzieren.WertEinheit + ucLagerentnahme.WertEinheit < fap.SollMenge)
			{
				System.Windows.Forms.MessageBox.Show(
					Sprachtools.Translate("Für den Auftrag müssen mindestens {0} bereitgestellt werden.", fap.SollMenge.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)),
					Sprachtools.Translate("Hinweis"),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
				e.Cancel = true;
			}

			if(ucLagerentnahme.WertEinheit > ucVerfuegbar.WertEinheit)
			{
				System.Windows.Forms.MessageBox.Show(
					Sprachtools.Translate("Es können nur maximal {0} aus dem Lager entnommen werden!", ucVerfuegbar.WertEinheit.ToString("n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)),
					Sprachtools.Translate("Hinweis"),
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information);
				e.Cancel = true;
			}


		}
	}
}
