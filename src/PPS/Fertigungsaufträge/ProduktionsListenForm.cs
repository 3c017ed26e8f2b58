using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelegeModul;
using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The production list (menu "Produktionslisten", MainWindow.HilfeUndPost.cs; as a dialog, the order
	/// window's "Übernehmen"). No part of the first commit holds it: it lists the production
	/// proposals VerfügtArtikelFinder finds from open orders and stock levels, for the chosen demand
	/// rule, and in dialog mode hands the chosen one back as a Produktionsvorschlag (its
	/// technology, quantity and document assignments).
	/// </summary>
	public class ProduktionsListenForm : FenvitoBaseForm
	{
		private ComboBox cbAlgorithmus;
		private Button buAktualisieren;
		private ListView lvVorschläge;
		private Button buÜbernehmen;
		private PPS.Planung.Technologien.Technologie technologie;
		private bool angebot;
		private Produktionsvorschlag produktionsvorschlag;

		public ProduktionsListenForm() : base(LizenzTyp.PPS, "")
		{
			InitializeComponent();
		}

		/// <summary>The proposal taken over in dialog mode; null until one is confirmed.</summary>
		public Produktionsvorschlag ProduktionsvorschlagPPS
		{
			get { return produktionsvorschlag; }
		}

		/// <summary>
		/// Opens the list to take one proposal over into an order: only proposals for the given
		/// master technology are listed (null: any), and for an offer the offers' demand.
		/// </summary>
		public void SetDialogModus(PPS.Planung.Technologien.Technologie technologie, bool angebot)
		{
			this.technologie = technologie;
			this.angebot = angebot;
			this.buÜbernehmen.Visible = true;
		}

		private void InitializeComponent()
		{
			this.cbAlgorithmus = new ComboBox();
			this.buAktualisieren = new Button();
			this.lvVorschläge = new ListView();
			this.buÜbernehmen = new Button();
			this.SuspendLayout();
			this.cbAlgorithmus.Dock = DockStyle.Top;
			this.cbAlgorithmus.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbAlgorithmus.Items.AddRange(PPSArtikelBedarfsAlgorithmus.GetValues());
			this.cbAlgorithmus.SelectedItem = PPSArtikelBedarfsAlgorithmus.NullBestand;
			this.buAktualisieren.Dock = DockStyle.Top;
			this.buAktualisieren.Text = Sprachtools.Translate("Aktualisieren");
			this.buAktualisieren.Click += new EventHandler(this.buAktualisieren_Click);
			this.lvVorschläge.Dock = DockStyle.Fill;
			this.lvVorschläge.View = View.Details;
			this.lvVorschläge.FullRowSelect = true;
			this.lvVorschläge.MultiSelect = false;
			this.lvVorschläge.Columns.Add(Sprachtools.Translate("Artikelnummer"), 150);
			this.lvVorschläge.Columns.Add(Sprachtools.Translate("Bezeichnung"), 250);
			this.lvVorschläge.Columns.Add(Sprachtools.Translate("Produktionsmenge"), 120);
			this.buÜbernehmen.Dock = DockStyle.Bottom;
			this.buÜbernehmen.Text = Sprachtools.Translate("Übernehmen");
			this.buÜbernehmen.Visible = false;
			this.buÜbernehmen.Click += new EventHandler(this.buÜbernehmen_Click);
			this.Controls.Add(this.lvVorschläge);
			this.Controls.Add(this.buAktualisieren);
			this.Controls.Add(this.cbAlgorithmus);
			this.Controls.Add(this.buÜbernehmen);
			this.Text = Sprachtools.Translate("Produktionsliste");
			this.ResumeLayout(false);
		}

		/// <summary>Finds the proposals anew and lists those of the technology, if one is set.</summary>
		private void buAktualisieren_Click(object sender, EventArgs e)
		{
			lvVorschläge.Items.Clear();
			List<ProduktionsvorschlagPPS> vorschläge = new VerfügtArtikelFinder().VerfügteMengenFindenFürPPS((PPSArtikelBedarfsAlgorithmus)cbAlgorithmus.SelectedItem,
				null, null, null, null, null, null, null, angebot ? VerfügtArtikelFinder.ANGEBOTE_ANZEIGEN : 0, false, null);
			foreach (ProduktionsvorschlagPPS vorschlag in vorschläge)
			{
				if (technologie != null && vorschlag.Artikel.TechnologieID != technologie.ID)
					continue;
				ListViewItem item = new ListViewItem(new string[] { vorschlag.Artikelnummer, vorschlag.Bez1, Convert.ToString(vorschlag.ProduktionMenge) });
				item.Tag = vorschlag;
				lvVorschläge.Items.Add(item);
			}
		}

		private void buÜbernehmen_Click(object sender, EventArgs e)
		{
			if (lvVorschläge.SelectedItems.Count == 0)
				return;
			produktionsvorschlag = Produktionsvorschlag((ProduktionsvorschlagPPS)lvVorschläge.SelectedItems[0].Tag);
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The proposal to produce: the article's technology and the proposed quantity, with one
		/// document assignment per order behind the demand (none: one for stock, without document).
		/// </summary>
		private static Produktionsvorschlag Produktionsvorschlag(ProduktionsvorschlagPPS vorschlag)
		{
			WertEinheit null0 = new WertEinheit(0m, vorschlag.ProduktionMenge.AktEinheit);
			Produktionsvorschlag pv = null;
			foreach (ArtikelBestandsbedingung bed in vorschlag.Aufträge)
			{
				if (pv == null)
					pv = new Produktionsvorschlag(bed, bed.ProduktionMenge, null0, bed.BestellungArtikelPositionenID);
				else
					pv.AddBelegZuordungForProduktionsvorschlag(bed, bed.ProduktionMenge, null0, bed.BestellungArtikelPositionenID);
			}
			if (pv == null)
				pv = new Produktionsvorschlag(new ArtikelBestandsbedingung(0, 0, "", vorschlag.ArtikelID, vorschlag.ProduktionMenge, null, null, 0, 0, BelegTyp.Undefiniert, 0), vorschlag.ProduktionMenge, null0, 0);
			pv.ProduzierendeMenge = vorschlag.ProduktionMenge;
			return pv;
		}
	}
}
