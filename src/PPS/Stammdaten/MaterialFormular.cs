using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Stammdaten
{
	/// <summary>
	/// The materials' window, opened by the main menu and, to pick one, by the MaterialPicker. No
	/// part of the first commit holds it: it searches the articles (variants) by number or name
	/// and, when opened to pick, hands the chosen one back as a Material on OK.
	/// </summary>
	public class MaterialFormular : FenvitoBaseForm
	{
		private readonly ArtikelModul.Suche.SuchePPSinWaWi suchePPSinWaWi;
		private readonly bool auswahl;
		private TextBox tbSuche;
		private Button buSuchen;
		private ListView lvMaterial;
		private Button buOK;
		private Material gewähltesMaterial;

		/// <param name="suchePPSinWaWi">The search mode the caller opens it in.</param>
		/// <param name="text">The number the search starts from.</param>
		/// <param name="auswahl">Opened to pick a material (OK hands it back).</param>
		public MaterialFormular(ArtikelModul.Suche.SuchePPSinWaWi suchePPSinWaWi, string text, bool auswahl) : base(LizenzTyp.PPS, "")
		{
			this.suchePPSinWaWi = suchePPSinWaWi;
			this.auswahl = auswahl;
			InitializeComponent();
			tbSuche.Text = text;
			Suchen();
		}

		/// <summary>Opened to pick a material.</summary>
		public MaterialFormular(ArtikelModul.Suche.SuchePPSinWaWi suchePPSinWaWi, string text) : this(suchePPSinWaWi, text, true)
		{
		}

		/// <summary>The material the user picked; null until one is confirmed.</summary>
		public Material GewähltesMaterial
		{
			get { return gewähltesMaterial; }
		}

		private void InitializeComponent()
		{
			this.tbSuche = new TextBox();
			this.buSuchen = new Button();
			this.lvMaterial = new ListView();
			this.buOK = new Button();
			this.SuspendLayout();
			this.tbSuche.Dock = DockStyle.Top;
			this.buSuchen.Dock = DockStyle.Top;
			this.buSuchen.Text = Sprachtools.Translate("Suchen");
			this.buSuchen.Click += new EventHandler(this.buSuchen_Click);
			this.lvMaterial.Dock = DockStyle.Fill;
			this.lvMaterial.View = View.Details;
			this.lvMaterial.FullRowSelect = true;
			this.lvMaterial.MultiSelect = false;
			this.lvMaterial.Columns.Add(Sprachtools.Translate("Artikelnummer"), 150);
			this.lvMaterial.Columns.Add(Sprachtools.Translate("Bezeichnung"), 300);
			this.lvMaterial.DoubleClick += new EventHandler(this.buOK_Click);
			this.buOK.Dock = DockStyle.Bottom;
			this.buOK.Text = Sprachtools.Translate("OK");
			this.buOK.Visible = auswahl;
			this.buOK.Click += new EventHandler(this.buOK_Click);
			this.Controls.Add(this.lvMaterial);
			this.Controls.Add(this.buSuchen);
			this.Controls.Add(this.tbSuche);
			this.Controls.Add(this.buOK);
			this.Text = Sprachtools.Translate("Material");
			this.ResumeLayout(false);
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			Suchen();
		}

		/// <summary>Lists the variants whose number or name begins with the search text.</summary>
		private void Suchen()
		{
			lvMaterial.Items.Clear();
			using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT VariantenID, aArtikelNummer, aBez FROM varianten WHERE aArtikelNummer LIKE @s OR aBez LIKE @s ORDER BY aArtikelNummer",
				new Parameter("s", tbSuche.Text + "%")))
			{
				while (dr.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { dr.GetString("aArtikelNummer"), dr.GetString("aBez") });
					item.Tag = dr.GetInt32("VariantenID");
					lvMaterial.Items.Add(item);
				}
			}
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			if (!auswahl || lvMaterial.SelectedItems.Count == 0)
				return;
			gewähltesMaterial = new Material((int)lvMaterial.SelectedItems[0].Tag);
			DialogResult = DialogResult.OK;
		}
	}
}
