/*
 * Overwrites supplier catalogue items with master data: the user picks either every catalogue item
 * or a subset filtered by supplier, category and single item. Each matched item gets its purchase
 * price and purchase-factor reference from its linked article. Starten asks for confirmation, then
 * PreiseÜbernehmen runs the SQL built by ArtikelQuery, updates row by row through the shared
 * dbConn and writes a before/after line to tbLog. Speichern then writes that log to a file the
 * user picks, and the Log Speichern button can call it again at any time. The radio buttons decide
 * whether ArtikelQuery uses the pickers, and also enable or disable the filter group to match.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Fenvito
{
	/// <summary>
	/// Maintenance form that overwrites purchase price and purchase-unit factor of supplier
	/// catalogue items with the item master values, logging each row to the log box and then to a
	/// text file.
	/// </summary>
	public class Stamm2Katalog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Taken from the current user's session when the form is created; the query and every
		/// update in PreiseÜbernehmen go through this one connection.
		/// </summary>
		private WindowsControlLibrary.DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
		/// <summary>
		/// Number format for prices, e.g. "n" plus 2 decimals gives "n2", so 12.5 prints as 12.50
		/// in the current culture.
		/// </summary>
		string format = "n" + WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS;
		private WindowsControlLibrary.FenvitoToolBar tbMK;
		private System.Windows.Forms.ToolBarButton buÜbernehmen;
		private System.Windows.Forms.ToolBarButton buBeenden;
		private System.Windows.Forms.GroupBox gbSuche;
		private System.Windows.Forms.Label laKategorie;
		private System.Windows.Forms.Label laLieferant;
		private WindowsControlLibrary.KategorienPicker ucKategorie;
		private System.Windows.Forms.TextBox tbLog;
		private WindowsControlLibrary.FenvitoTabControl tcLog;
		private System.Windows.Forms.TabPage tabLog;
		private System.Windows.Forms.ImageList imageList1;
		private LieferantenModul.LieferantenPicker ucLieferant;
		private LieferantenkatalogModul.LieferantenartikelPicker ucArtikel;
		private System.Windows.Forms.Label laArtikel;
		private System.Windows.Forms.ToolBarButton buSpeichern;
		private WindowsControlLibrary.FenvitoRadioButton rbAuswahl;
		private WindowsControlLibrary.FenvitoRadioButton rbAlle;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Stamm2Katalog));
			this.tbMK = new WindowsControlLibrary.FenvitoToolBar();
			this.buÜbernehmen = new System.Windows.Forms.ToolBarButton();
			this.buBeenden = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.laArtikel = new System.Windows.Forms.Label();
			this.laLieferant = new System.Windows.Forms.Label();
			this.ucArtikel = new LieferantenkatalogModul.LieferantenartikelPicker();
			this.ucLieferant = new LieferantenModul.LieferantenPicker();
			this.laKategorie = new System.Windows.Forms.Label();
			this.ucKategorie = new WindowsControlLibrary.KategorienPicker();
			this.tbLog = new System.Windows.Forms.TextBox();
			this.tcLog = new WindowsControlLibrary.FenvitoTabControl();
			this.tabLog = new System.Windows.Forms.TabPage();
			this.rbAlle = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbAuswahl = new WindowsControlLibrary.FenvitoRadioButton();
			this.buSpeichern = new System.Windows.Forms.ToolBarButton();
			this.gbSuche.SuspendLayout();
			this.tcLog.SuspendLayout();
			this.tabLog.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbMK
			// 
			this.tbMK.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbMK.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.buÜbernehmen,
            this.buSpeichern,
            this.buBeenden});
			this.tbMK.DropDownArrows = true;
			this.tbMK.ImageList = this.imageList1;
			this.tbMK.Location = new System.Drawing.Point(0, 0);
			this.tbMK.Name = "tbMK";
			this.tbMK.ShowToolTips = true;
			this.tbMK.Size = new System.Drawing.Size(513, 44);
			this.tbMK.TabIndex = 1;
			this.tbMK.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbMK_ButtonClick);
			// 
			// buÜbernehmen
			// 
			this.buÜbernehmen.ImageIndex = 2;
			this.buÜbernehmen.Name = "buÜbernehmen";
			this.buÜbernehmen.Text = "Starten";
			// 
			// buBeenden
			// 
			this.buBeenden.ImageIndex = 0;
			this.buBeenden.Name = "buBeenden";
			this.buBeenden.Text = "Beenden";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "exit.gif");
			this.imageList1.Images.SetKeyName(1, "speichern.ico");
			this.imageList1.Images.SetKeyName(2, "abschliessen.gif");
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.laArtikel);
			this.gbSuche.Controls.Add(this.laLieferant);
			this.gbSuche.Controls.Add(this.ucArtikel);
			this.gbSuche.Controls.Add(this.ucLieferant);
			this.gbSuche.Controls.Add(this.laKategorie);
			this.gbSuche.Controls.Add(this.ucKategorie);
			this.gbSuche.Location = new System.Drawing.Point(11, 85);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(474, 129);
			this.gbSuche.TabIndex = 2;
			this.gbSuche.TabStop = false;
			// 
			// laArtikel
			// 
			this.laArtikel.AutoSize = true;
			this.laArtikel.Location = new System.Drawing.Point(11, 66);
			this.laArtikel.Name = "laArtikel";
			this.laArtikel.Size = new System.Drawing.Size(82, 15);
			this.laArtikel.TabIndex = 29;
			this.laArtikel.Text = "Katalogartikel";
			// 
			// laLieferant
			// 
			this.laLieferant.AutoSize = true;
			this.laLieferant.Location = new System.Drawing.Point(11, 35);
			this.laLieferant.Name = "laLieferant";
			this.laLieferant.Size = new System.Drawing.Size(55, 15);
			this.laLieferant.TabIndex = 16;
			this.laLieferant.Text = "Lieferant";
			// 
			// ucArtikel
			// 
			this.ucArtikel.Lieferant = null;
			this.ucArtikel.Lieferantenartikel = null;
			this.ucArtikel.Location = new System.Drawing.Point(105, 60);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(336, 24);
			this.ucArtikel.TabIndex = 30;
			// 
			// ucLieferant
			// 
			this.ucLieferant.Location = new System.Drawing.Point(105, 30);
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new System.Drawing.Size(336, 23);
			this.ucLieferant.TabIndex = 29;
			// 
			// laKategorie
			// 
			this.laKategorie.AutoSize = true;
			this.laKategorie.Location = new System.Drawing.Point(11, 96);
			this.laKategorie.Name = "laKategorie";
			this.laKategorie.Size = new System.Drawing.Size(60, 15);
			this.laKategorie.TabIndex = 22;
			this.laKategorie.Text = "Kategorie";
			// 
			// ucKategorie
			// 
			this.ucKategorie.Location = new System.Drawing.Point(105, 92);
			this.ucKategorie.Name = "ucKategorie";
			this.ucKategorie.Size = new System.Drawing.Size(336, 23);
			this.ucKategorie.TabIndex = 20;
			// 
			// tbLog
			// 
			this.tbLog.BackColor = System.Drawing.SystemColors.Window;
			this.tbLog.Location = new System.Drawing.Point(0, 5);
			this.tbLog.Multiline = true;
			this.tbLog.Name = "tbLog";
			this.tbLog.ReadOnly = true;
			this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbLog.Size = new System.Drawing.Size(478, 379);
			this.tbLog.TabIndex = 27;
			// 
			// tcLog
			// 
			this.tcLog.ControlGuid = new System.Guid("5e5fadfa-9b4e-488b-ad54-43db1bed1733");
			this.tcLog.Controls.Add(this.tabLog);
			this.tcLog.Location = new System.Drawing.Point(11, 222);
			this.tcLog.Name = "tcLog";
			this.tcLog.SelectedIndex = 0;
			this.tcLog.Size = new System.Drawing.Size(488, 417);
			this.tcLog.TabIndex = 28;
			// 
			// tabLog
			// 
			this.tabLog.Controls.Add(this.tbLog);
			this.tabLog.Location = new System.Drawing.Point(4, 24);
			this.tabLog.Name = "tabLog";
			this.tabLog.Padding = new System.Windows.Forms.Padding(3);
			this.tabLog.Size = new System.Drawing.Size(480, 389);
			this.tabLog.TabIndex = 0;
			this.tabLog.Text = "Log";
			this.tabLog.UseVisualStyleBackColor = true;
			// 
			// rbAlle
			// 
			this.rbAlle.AutoSize = true;
			this.rbAlle.Location = new System.Drawing.Point(22, 55);
			this.rbAlle.Name = "rbAlle";
			this.rbAlle.Size = new System.Drawing.Size(45, 19);
			this.rbAlle.TabIndex = 29;
			this.rbAlle.TabStop = true;
			this.rbAlle.Text = "Alle";
			this.rbAlle.UseVisualStyleBackColor = true;
			this.rbAlle.CheckedChanged += new System.EventHandler(this.rbAlle_CheckedChanged);
			// 
			// rbAuswahl
			// 
			this.rbAuswahl.AutoSize = true;
			this.rbAuswahl.Location = new System.Drawing.Point(22, 85);
			this.rbAuswahl.Name = "rbAuswahl";
			this.rbAuswahl.Size = new System.Drawing.Size(72, 19);
			this.rbAuswahl.TabIndex = 30;
			this.rbAuswahl.TabStop = true;
			this.rbAuswahl.Text = "Auswahl";
			this.rbAuswahl.UseVisualStyleBackColor = true;
			this.rbAuswahl.CheckedChanged += new System.EventHandler(this.rbAuswahl_CheckedChanged);
			// 
			// buSpeichern
			// 
			this.buSpeichern.ImageIndex = 1;
			this.buSpeichern.Name = "buSpeichern";
			this.buSpeichern.Text = "Log Speichern";
			// 
			// Stamm2Katalog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(513, 648);
			this.Controls.Add(this.rbAuswahl);
			this.Controls.Add(this.rbAlle);
			this.Controls.Add(this.tcLog);
			this.Controls.Add(this.gbSuche);
			this.Controls.Add(this.tbMK);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Stamm2Katalog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Korrektur Kalkulation - Stammdaten zu Lieferantenkatalog";
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.tcLog.ResumeLayout(false);
			this.tabLog.ResumeLayout(false);
			this.tabLog.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		/// <summary>
		/// Disposes the component container, which owns imageList1; the child controls are released
		/// by base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		public Stamm2Katalog()
		{
			// Must run first, because the pickers and radio buttons set below are only created
			// here.
			InitializeComponent();

			this.ucKategorie.KategorienTyp = WindowsControlLibrary.KategorienTyp.WarenKategorien;
			// Checking this raises rbAlle_CheckedChanged, which disables gbSuche, so the form
			// opens with the filters greyed out and "Alle" in effect.
			this.rbAlle.Checked = true;
			// the article is one of the chosen supplier's catalogue
			this.ucLieferant.AuswahlGeändert += delegate { this.ucArtikel.Lieferant = this.ucLieferant.Lieferant; };
		}

		/// <summary>
		/// Builds the SQL for PreiseÜbernehmen, which reads the returned columns by name
		/// (VariantenID, LieferantenartikelstammID, aBestellnummer, fpPreis, fpEKMenge, aEKEinheit
		/// and the factor), so both branches must keep those names.
		/// </summary>
		private string ArtikelQuery()
		{
			string sql;

			// "Alle" ignores every picker and takes each catalogue item with a variant and a
			// purchase factor.
			if (this.rbAlle.Checked)
			{
				sql = "SELECT " +
									"las.Lieferantenartikelstammid, " +
									"las.aBestellnummer, " +
									"las.fpPreis, " +
									"las.VariantenID, " +
									"ekf.fpEKMenge, " +
									"ekf.aEKEinheit, " +
									"ekf.fpFaktorEkZuVk " +
							"FROM Lieferantenartikelstamm las, " +
									"einkauffaktor ekf " +
							"WHERE 1=1 " +
									"AND las.VariantenID!='NULL' " +
									"AND las.EKFaktorID = ekf.EKFaktorID " +
						"ORDER BY las.aBestellnummer";
				return sql;
			}

			// The category join is only added when a category other than ID 1 is picked, and the
			// WHERE filter below uses the same test, so the two must stay in step; otherwise kat
			// is referenced without being joined.
			string tkw = "";
			if (this.ucKategorie.Kategorie != null && this.ucKategorie.KategorienID != 1)
			{
				tkw = "LEFT JOIN " +
								"lieferantenartikelkategorienzuordnung lkz " +
								"ON " +
								"lkz.Lieferantenartikelstammid=las.Lieferantenartikelstammid " +
																"LEFT JOIN " +
																"kategorien kat " +
																"on " +
																"(kat.kategorienID=lkz.kategorienID and kat.kategorienid=" + this.ucKategorie.KategorienID + ") ";
			}
			// The comma join with einkauffaktor is completed in the WHERE clause; items without a
			// matching EKFaktorID are left out.
			sql = "SELECT " +
							"las.Lieferantenartikelstammid, " +
							"las.aBestellnummer, " +
							"las.fpPreis, " +
							"k.kundenID, " +
							"las.VariantenID, " +
							"ekf.fpEKMenge, " +
							"ekf.aEKEinheit, " +
							"ekf.fpFaktorEKzuVK " +
					"FROM (Lieferantenartikelstamm las, " +
						  "einkauffaktor ekf) " + tkw +
							"LEFT JOIN kunden k ON k.KundenID=las.LieferantID " +
					"WHERE 1=1 " +
							"AND las.VariantenID!='NULL' " +
							"AND ekf.EKFaktorID = las.EKFaktorID";
			// IDs are concatenated into the SQL text, so they must stay numeric values from the
			// pickers.
			if (this.ucLieferant.Lieferant != null)
			{
				// The supplier is matched through the kunden join on LieferantID. Example:
				// supplier 17 and category 5 picked, no item, gives "... and k.kundenID=17 and
				// kat.kategorienid=5 ORDER BY las.aBestellnummer".
				sql = sql + " and k.kundenID=" + this.ucLieferant.LieferantID + " ";
			}
			if (this.ucKategorie.Kategorie != null && this.ucKategorie.KategorienID != 1)
			{
				sql = sql + " and kat.kategorienid=" + this.ucKategorie.KategorienID + " ";
			}
			if (this.ucArtikel.Lieferantenartikel != null)
			{
				// A picked item narrows the result to at most one row, still combined with any
				// supplier and category filters above.
				sql = sql + " and las.Lieferantenartikelstammid=" + this.ucArtikel.Lieferantenartikel.ID + " ";
			}
			sql = sql + " ORDER BY las.aBestellnummer";
			return sql;
		}

		private void PreiseÜbernehmen()
		{
			this.tbLog.Clear();
			// The reader rows are read before the update for each row is written, so the log shows
			// the old values next to the new ones.
			using (WindowsControlLibrary.IDataReaderEx Lese = this.dbConn.getResultReaderEx(this.ArtikelQuery()))
			{
				// The row count is shown before any row is read or updated.
				this.tbLog.AppendText(Lese.Rows.ToString() + " Katalogartikel gefunden\r\n");
				this.tbLog.AppendText("Nr.   |  EKP     PreisPro     Faktor   -->   Datensatz neu aus Stamm\r\n");
				this.tbLog.AppendText("----------------------------------------------------------------\r\n");
				// Each row is updated as it is read; there is no transaction, so an exception
				// midway leaves the earlier rows already changed.
				while (Lese.Read())
				{
					//Stammdaten des Artikels laden
					ArtikelModul.Artikel Stammdaten = ArtikelModul.Artikel.Load(Lese.GetInt32("VariantenID"));
					// The purchase factor is looked up from quantity, factor and unit of the base
					// article, and the found ID replaces the item's EKFaktorID.
					dbConn.UpdateValues("lieferantenartikelstamm",
													"LieferantenartikelstammID=" + Lese.GetInt32("LieferantenartikelstammID"),
													new WindowsControlLibrary.Parameter("fpPreis", Stammdaten.EKP),
													new WindowsControlLibrary.Parameter("EKFaktorID", WindowsControlLibrary.DB_Connection.NullsafeInt(ArtikelModul.EinkaufFaktor.GetEinkaufFaktorID(Stammdaten.BasisArtikel.EKMenge, Stammdaten.BasisArtikel.FaktorEkZuVK, Stammdaten.BasisArtikel.EKEinheit))));
					// Old values come from the reader row and new ones from the loaded article, so
					// each line pairs the catalogue state before the update with what was written.
					this.tbLog.AppendText(Lese.GetString("aBestellnummer") + "   |   " + Lese.GetDecimal("fpPreis").ToString(format) + "€   " + Lese.GetDecimal("fpEKMenge").ToString(format) + Lese.GetString("aEKEinheit") + "   " + Lese.GetDecimal("fpFaktorEKzuVK") + " -->  " + Stammdaten.EKP.ToString(format) + "€   " + Stammdaten.BasisArtikel.EKMenge + Stammdaten.BasisArtikel.EKEinheit + "   " + Stammdaten.BasisArtikel.FaktorEkZuVK.ToString(format) + "\r\n");
				}
			}
			this.tbLog.AppendText("...Vorgang abgeschlossen");
			// The save dialog is offered automatically after every run; cancelling it leaves the
			// log only in the text box.
			this.Speichern();
		}

		public void Speichern()
		{
			// Public and independent of a run: it writes whatever tbLog holds at the moment, even
			// an empty log.
			SaveFileDialog dlg = new SaveFileDialog();
			// Timestamped default name, e.g. "Korrektur-31012024-143005.txt" (day, month, year,
			// then time).
			dlg.FileName = "Korrektur-" + System.DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".txt";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Overwrites an existing file and writes in the system ANSI code page, not UTF-8.
				using (System.IO.StreamWriter Datei = new System.IO.StreamWriter(dlg.FileName, false, Encoding.Default))
				{
					Datei.WriteLine(this.tbLog.Text);
				}
				this.tbLog.AppendText("\r\nLogfile gespeichert unter: " + dlg.FileName);
			}
		}

		/// <summary>
		/// Each button is tested separately; a click matches at most one of them.
		/// </summary>
		private void tbMK_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == this.buÜbernehmen)
			{
				// Answering No leaves the catalogue and the log unchanged.
				if (MessageBox.Show("Sollen wirklich alle ausgewählten Katalogartikel mit den Stammdaten abgeglichen werden", "Übernehmen?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.PreiseÜbernehmen();
				}
			}
			if (e.Button == this.buBeenden)
			{
				this.Close();
			}
			if (e.Button == this.buSpeichern)
			{
				this.Speichern();
			}
		}

		/// <summary>
		/// Both radio handlers share the rule: the filter group is enabled only while "Auswahl" is
		/// checked.
		/// </summary>
		private void rbAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbAuswahl.Checked)
			{
				this.gbSuche.Enabled = true;
			}
			else
			{
				this.gbSuche.Enabled = false;
			}
		}

		/// <summary>
		/// When the user switches between the two radio buttons, both handlers run, because
		/// checking one unchecks the other; either way gbSuche ends up enabled only while "Auswahl"
		/// is checked.
		/// </summary>
		private void rbAuswahl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbAuswahl.Checked)
			{
				this.gbSuche.Enabled = true;
			}
			else
			{
				this.gbSuche.Enabled = false;
			}
		}
	}
}
