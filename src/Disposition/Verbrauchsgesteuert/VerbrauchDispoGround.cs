/*
 * A Windows Forms control that asks for a number of months, an article range and a category, then
 * lists each article variant with its quantity per period. Init must run after construction,
 * because it binds the pickers to the current user and creates the VerbrauchDispo that holds the
 * filter values. Anzeige validates and copies the inputs through DatenAusDialog_Anzeige, rebuilds
 * the columns and calls Fill_ListView. Fill_ListView groups the query rows per variant into
 * hilfsartikellist. The virtual list view then asks QueryItem for each row by index, and a
 * selection stores that row's object in SelekArtObj.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Fenvito;
using Fenvito.Globalization;

using BelegeModul.Spezial;

using WindowsControlLibrary;
using Benutzerverwaltung;

namespace Disposition.Verbrauchsgesteuert {
	/// <summary>
	/// Summary description for VerbrauchDispoGround.
	/// </summary>
	public class VerbrauchDispoGround : System.Windows.Forms.UserControl {
		#region Felder
		/// <summary>
		/// The virtual list holds no items itself; every row is built on demand by
		/// lvAnzeigeBedarf_QueryItem from hilfsartikellist.
		/// </summary>
		private BelegeModul.Spezial.VirtualListView lvAnzeigeBedarf;
		private System.Windows.Forms.GroupBox gbAnzeigeoptionen;
		private ArtikelModul.ArtikelPicker ucArtikelvon;
		private ArtikelModul.ArtikelPicker ucArtikelbis;
		private WindowsControlLibrary.KategorienPicker ucKategorie;
		private WindowsControlLibrary.FenvitoLabel laArtikelbis;
		private WindowsControlLibrary.FenvitoLabel laArtikelvon;
		private WindowsControlLibrary.FenvitoLabel laKategorie;
		private WindowsControlLibrary.FenvitoLabel laAnzPeriode;
		private WindowsControlLibrary.IntegerTextBox tbAnzPeriode;
		private System.Windows.Forms.ColumnHeader chArtnr;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ColumnHeader chEinheit;
		private System.Windows.Forms.ColumnHeader chGesamtsumme;

		private System.ComponentModel.Container components = null;
		private VerbrauchDispo verbrdispo1;
		private User user;
		private DB_Connection dbConn;

		/// <summary>
		/// A snapshot of the four designer columns taken in the constructor, re-added before the
		/// period columns on each Anzeige.
		/// </summary>
		private ArrayList columnheaderlist;
		private ArrayList hilfsartikellist; // Hilfsliste, wird verwendet zum Befüllen des listviews
		private ArtikelObjekte selekArtObj;
		private WindowsControlLibrary.FenvitoLabel laMonat;
		private WindowsControlLibrary.FenvitoEinrichtung meine_fenvitoEinrichtung;
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Returns the object of the last selected row; it is null until a row is selected and is
		/// not reset when the list is refilled.
		/// </summary>
		public ArtikelObjekte SelekArtObj {
			get {
				return this.selekArtObj;
			}
		}
		#endregion

		public VerbrauchDispoGround() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Without a current user the constructor stops here, so columnheaderlist,
			// hilfsartikellist and the settings object stay null.
			if (User.Current == null)
				return;

			// hier kommt der Initialisierungscode für meine Instanzvariablen hin
			columnheaderlist = new ArrayList();
			foreach (ColumnHeader header in this.lvAnzeigeBedarf.Columns) {
				columnheaderlist.Add(header);
			}
			hilfsartikellist = new ArrayList();

			meine_fenvitoEinrichtung = FenvitoEinrichtung.GetEinrichtung();
		}

		/// <summary>
		/// DatenAusDialog_Anzeige returns false without a message until this has created
		/// verbrdispo1.
		/// </summary>
		public void Init() {
			this.user = User.Current;
			this.dbConn = this.user.Datenbankverbindung;
			this.ucArtikelvon.User = User.Current;
			this.ucArtikelbis.User = User.Current;
			this.ucKategorie.User = User.Current;
			this.ucKategorie.KategorienTyp = WindowsControlLibrary.KategorienTyp.WarenKategorien;
			this.verbrdispo1 = new VerbrauchDispo();
		    this.tbAnzPeriode.Focus();
			this.tbAnzPeriode.Select();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponentendesigner generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lvAnzeigeBedarf = new BelegeModul.Spezial.VirtualListView();
			this.chArtnr = new System.Windows.Forms.ColumnHeader();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chGesamtsumme = new System.Windows.Forms.ColumnHeader();
			this.chEinheit = new System.Windows.Forms.ColumnHeader();
			this.gbAnzeigeoptionen = new System.Windows.Forms.GroupBox();
			this.laMonat = new WindowsControlLibrary.FenvitoLabel();
			this.tbAnzPeriode = new WindowsControlLibrary.IntegerTextBox();
			this.laAnzPeriode = new WindowsControlLibrary.FenvitoLabel();
			this.laKategorie = new WindowsControlLibrary.FenvitoLabel();
			this.laArtikelvon = new WindowsControlLibrary.FenvitoLabel();
			this.laArtikelbis = new WindowsControlLibrary.FenvitoLabel();
			this.ucKategorie = new WindowsControlLibrary.KategorienPicker();
			this.ucArtikelbis = new ArtikelModul.ArtikelPicker();
			this.ucArtikelvon = new ArtikelModul.ArtikelPicker();
			this.gbAnzeigeoptionen.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvAnzeigeBedarf
			// 
			this.lvAnzeigeBedarf.AllowColumnReorder = true;
			this.lvAnzeigeBedarf.AllowSorting = true;
			this.lvAnzeigeBedarf.Anchor = ((System.Windows.Forms.AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.lvAnzeigeBedarf.BackColor = System.Drawing.SystemColors.Window;
			this.lvAnzeigeBedarf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.chArtnr,
																							  this.chBez,
																							  this.chGesamtsumme,
																							  this.chEinheit});
			this.lvAnzeigeBedarf.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAnzeigeBedarf.FullRowSelect = true;
			this.lvAnzeigeBedarf.GridLines = true;
			this.lvAnzeigeBedarf.HideSelection = false;
			this.lvAnzeigeBedarf.ItemCount = 0;
			this.lvAnzeigeBedarf.Location = new System.Drawing.Point(8, 96);
			this.lvAnzeigeBedarf.MultiSelect = false;
			this.lvAnzeigeBedarf.Name = "lvAnzeigeBedarf";
			this.lvAnzeigeBedarf.Protected = false;
			this.lvAnzeigeBedarf.Scrolled = false;
			this.lvAnzeigeBedarf.Size = new System.Drawing.Size(824, 312);
			this.lvAnzeigeBedarf.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvAnzeigeBedarf.TabIndex = 6;
			this.lvAnzeigeBedarf.View = System.Windows.Forms.View.Details;
			this.lvAnzeigeBedarf.QueryItem += new BelegeModul.Spezial.QueryItemHandler(this.lvAnzeigeBedarf_QueryItem);
			this.lvAnzeigeBedarf.SelectedIndexChanged += new System.EventHandler(this.lvAnzeigeBedarf_SelectedIndexChanged);
			// 
			// chArtnr
			// 
			this.chArtnr.Text = "Art. Nr.";
			this.chArtnr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 90;
			// 
			// chGesamtsumme
			// 
			this.chGesamtsumme.Text = "Summe";
			this.chGesamtsumme.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chEinheit
			// 
			this.chEinheit.Text = "Einheit";
			this.chEinheit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// gbAnzeigeoptionen
			// 
			this.gbAnzeigeoptionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.gbAnzeigeoptionen.Controls.Add(this.laMonat);
			this.gbAnzeigeoptionen.Controls.Add(this.tbAnzPeriode);
			this.gbAnzeigeoptionen.Controls.Add(this.laAnzPeriode);
			this.gbAnzeigeoptionen.Controls.Add(this.laKategorie);
			this.gbAnzeigeoptionen.Controls.Add(this.laArtikelvon);
			this.gbAnzeigeoptionen.Controls.Add(this.laArtikelbis);
			this.gbAnzeigeoptionen.Controls.Add(this.ucKategorie);
			this.gbAnzeigeoptionen.Controls.Add(this.ucArtikelbis);
			this.gbAnzeigeoptionen.Controls.Add(this.ucArtikelvon);
			this.gbAnzeigeoptionen.Location = new System.Drawing.Point(8, 0);
			this.gbAnzeigeoptionen.Name = "gbAnzeigeoptionen";
			this.gbAnzeigeoptionen.Size = new System.Drawing.Size(824, 88);
			this.gbAnzeigeoptionen.TabIndex = 7;
			this.gbAnzeigeoptionen.TabStop = false;
			this.gbAnzeigeoptionen.Text = "Auswahloption";
			// 
			// laMonat
			// 
			this.laMonat.Location = new System.Drawing.Point(160, 24);
			this.laMonat.Name = "laMonat";
			this.laMonat.Size = new System.Drawing.Size(56, 23);
			this.laMonat.TabIndex = 9;
			this.laMonat.Text = "Monat(e)";
			// 
			// tbAnzPeriode
			// 
			this.tbAnzPeriode.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzPeriode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzPeriode.Format = null;
			this.tbAnzPeriode.Location = new System.Drawing.Point(72, 24);
			this.tbAnzPeriode.MaxLength = 3;
			this.tbAnzPeriode.MaxValue = 120;
			this.tbAnzPeriode.MinValue = 0;
			this.tbAnzPeriode.Name = "tbAnzPeriode";
			this.tbAnzPeriode.Protected = false;
			this.tbAnzPeriode.Size = new System.Drawing.Size(80, 20);
			this.tbAnzPeriode.TabForwardHandling = true;
			this.tbAnzPeriode.TabIndex = 8;
			this.tbAnzPeriode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// laAnzPeriode
			// 
			this.laAnzPeriode.Location = new System.Drawing.Point(8, 24);
			this.laAnzPeriode.Name = "laAnzPeriode";
			this.laAnzPeriode.Size = new System.Drawing.Size(64, 23);
			this.laAnzPeriode.TabIndex = 7;
			this.laAnzPeriode.Text = "Periode";
			// 
			// laKategorie
			// 
			this.laKategorie.Location = new System.Drawing.Point(408, 56);
			this.laKategorie.Name = "laKategorie";
			this.laKategorie.Size = new System.Drawing.Size(64, 23);
			this.laKategorie.TabIndex = 5;
			this.laKategorie.Text = "Kategorie";
			// 
			// laArtikelvon
			// 
			this.laArtikelvon.Location = new System.Drawing.Point(8, 56);
			this.laArtikelvon.Name = "laArtikelvon";
			this.laArtikelvon.Size = new System.Drawing.Size(64, 23);
			this.laArtikelvon.TabIndex = 4;
			this.laArtikelvon.Text = "Artikel von";
			// 
			// laArtikelbis
			// 
			this.laArtikelbis.Location = new System.Drawing.Point(192, 56);
			this.laArtikelbis.Name = "laArtikelbis";
			this.laArtikelbis.Size = new System.Drawing.Size(64, 23);
			this.laArtikelbis.TabIndex = 3;
			this.laArtikelbis.Text = "Artikel bis";
			// 
			// ucKategorie
			// 
			this.ucKategorie.Location = new System.Drawing.Point(472, 56);
			this.ucKategorie.Name = "ucKategorie";
			this.ucKategorie.Protected = false;
			this.ucKategorie.Size = new System.Drawing.Size(284, 20);
			this.ucKategorie.TabIndex = 2;
			this.ucKategorie.User = null;
			// 
			// ucArtikelbis
			// 
			this.ucArtikelbis.AllowEmpty = true;
			this.ucArtikelbis.Artikel = null;
			this.ucArtikelbis.ArtikelNummer = "";
			this.ucArtikelbis.ArtikelValidieren = true;
			this.ucArtikelbis.BezeichnungVisible = false;
			this.ucArtikelbis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucArtikelbis.Location = new System.Drawing.Point(256, 56);
			this.ucArtikelbis.Name = "ucArtikelbis";
			this.ucArtikelbis.Nummer = "";
			this.ucArtikelbis.Protected = false;
			this.ucArtikelbis.Size = new System.Drawing.Size(104, 21);
			this.ucArtikelbis.TabIndex = 1;
			// 
			// ucArtikelvon
			// 
			this.ucArtikelvon.AllowEmpty = true;
			this.ucArtikelvon.Artikel = null;
			this.ucArtikelvon.ArtikelNummer = "";
			this.ucArtikelvon.ArtikelValidieren = true;
			this.ucArtikelvon.BezeichnungVisible = false;
			this.ucArtikelvon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucArtikelvon.Location = new System.Drawing.Point(72, 56);
			this.ucArtikelvon.Name = "ucArtikelvon";
			this.ucArtikelvon.Nummer = "";
			this.ucArtikelvon.Protected = false;
			this.ucArtikelvon.Size = new System.Drawing.Size(104, 21);
			this.ucArtikelvon.TabIndex = 0;
			// 
			// VerbrauchDispoGround
			// 
			this.Controls.Add(this.lvAnzeigeBedarf);
			this.Controls.Add(this.gbAnzeigeoptionen);
			this.Name = "VerbrauchDispoGround";
			this.Size = new System.Drawing.Size(840, 416);
			this.gbAnzeigeoptionen.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Eigene Methoden
		/// <summary>
		/// Übernimmt die Eingaben des Dialogs nach der Prüfung
		/// </summary>
		public bool DatenAusDialog_Anzeige() {
			// Control-Inhalte überprüfen
			if (!FenvitoDialogHelper.ValidateAllControls(this)) {
				return false;
			}
			if (this.verbrdispo1 != null) {
				this.tbAnzPeriode.Focus();
				// A period count of 0 counts as an empty field; the text box's own range is 0 to
				// 120.
				if(this.tbAnzPeriode.Value == 0) {
					MessageBox.Show(Sprachtools.Translate("Bitte das Feld 'Periode' ausfüllen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbAnzPeriode.Focus();
					this.tbAnzPeriode.Select();
					return false;
				}
				if( this.tbAnzPeriode.Value > 120) {
					MessageBox.Show(Sprachtools.Translate("Die Anzahl der Perioden darf nicht grösser als 120 sein!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.tbAnzPeriode.Focus();
					this.tbAnzPeriode.Select();
					return false;
				}
				// Compares the raw picker texts with the culture-aware string CompareTo, so "B100"
				// as 'von' and "A200" as 'bis' is rejected.
				if (this.ucArtikelvon.Text.CompareTo(this.ucArtikelbis.Text) == 1) {
					MessageBox.Show(Sprachtools.Translate("'Artikel von' darf nicht größer als 'Artikel bis' sein!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				this.verbrdispo1.AnzPeriode = this.tbAnzPeriode.Value;
				//Aktueller Artikel bei "von"-Feld
				if (ucArtikelvon.Artikel != null) {
					verbrdispo1.Artikelvon = ucArtikelvon.Artikel.Artikelnummer;
				} else {
					verbrdispo1.Artikelvon = ucArtikelvon.Text;
				}

				//Aktueller Artikel bei "bis"-Feld
				if (ucArtikelbis.Artikel != null) {
					verbrdispo1.Artikelbis = ucArtikelbis.Artikel.Artikelnummer;
				} else {
					verbrdispo1.Artikelbis = ucArtikelbis.Text;
				}
				// A selected category whose ID equals the numeric value of the category type is
				// handled like no selection, and both set ArtikelGruppe to null.
				if (ucKategorie.Kategorie != null && ucKategorie.KategorienID != (int)this.ucKategorie.KategorienTyp) {
					this.verbrdispo1.ArtikelGruppe = this.ucKategorie.Kategorie;
				} else {
					this.verbrdispo1.ArtikelGruppe = null;
				}
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>
		/// Anzeige aktualisieren
		/// </summary>
		public void Anzeige() {
			if (DatenAusDialog_Anzeige()) {
				// Re-adding the stored headers first keeps their indexes at 0 to 3, so the period
				// columns follow chEinheit; with 3 periods they are columns 4 to 6, "Per. 1" to
				// "Per. 3".
				this.lvAnzeigeBedarf.Columns.Clear();
				foreach (ColumnHeader header in columnheaderlist) {
					this.lvAnzeigeBedarf.Columns.Add(header);
				}
				ColumnHeader tempheader;
				for (int i = 0; i < this.verbrdispo1.AnzPeriode; i++) {
					tempheader = new ColumnHeader();
					tempheader.Text = Sprachtools.Translate("Per. {0}", i + 1);
					this.lvAnzeigeBedarf.Columns.Add(tempheader);
				}
				this.Fill_ListView();
			}
		}

		public void Fill_ListView() {
			// Keyed by VariantenID, so several reader rows for one variant are merged into one
			// ArtikelObjekte.
			Hashtable artHashTable = new Hashtable();
			this.hilfsartikellist.Clear();

			using(IDataReaderEx artikelreader = dbConn.getResultReaderEx(this.verbrdispo1.GetQueryString()))
			{
				while (artikelreader.Read()) {
					ArtikelObjekte tempArtObj = (ArtikelObjekte)artHashTable[artikelreader.GetInt32("VariantenID")];
					if (tempArtObj == null) {
						tempArtObj = new ArtikelObjekte();
						// One slot per period; the reader's Periode is used as a zero-based index,
						// so Periode 0 lands in "Per. 1".
						tempArtObj.PeriodenMengenObjekt = new decimal[verbrdispo1.AnzPeriode];
						tempArtObj.ArtID = artikelreader.GetInt32("VariantenID");
						tempArtObj.NummerObjekt = artikelreader.GetString("aArtikelnummer");
						tempArtObj.BezObjekt = artikelreader.GetString("aBez");
						tempArtObj.EinheitObjekt = artikelreader.GetString("aVKEinheit");
						artHashTable[artikelreader.GetInt32("VariantenID")] = tempArtObj;
					}
					int i = artikelreader.GetInt32("Periode");
					// Rows whose period lies beyond the requested count are skipped; rows with the
					// same variant and period are summed.
					if (artikelreader.GetInt32("Periode") < tempArtObj.PeriodenMengenObjekt.Length)
						tempArtObj.PeriodenMengenObjekt[i] += artikelreader.GetDecimal("MengePeriode");
				}

				// Row order follows the Hashtable's enumeration, not the order of the query
				// result.
				foreach (ArtikelObjekte aR in artHashTable.Values) {
					this.hilfsartikellist.Add(aR);
				}
				// The virtual list requests exactly this many rows from QueryItem, and Refresh
				// redraws the visible ones.
				this.lvAnzeigeBedarf.ItemCount = this.hilfsartikellist.Count;
				this.lvAnzeigeBedarf.Refresh();
			}
		}

		#endregion

		#region Event-Handling
		private void lvAnzeigeBedarf_QueryItem(int idx, out ListViewItem item) {

			// Creates one empty subitem per current column, so the index-based assignments below
			// stay in range for every period column.
			item = new ListViewItem(new string[this.lvAnzeigeBedarf.Columns.Count]);
			ArtikelObjekte tempArtObj = (ArtikelObjekte)this.hilfsartikellist[idx];
			item.SubItems[chArtnr.Index].Text = tempArtObj.NummerObjekt;
			item.SubItems[chBez.Index].Text = tempArtObj.BezObjekt;
			item.SubItems[chGesamtsumme.Index].Text = Format.NKSMinAnzeige(tempArtObj.SummenObjekt);
			item.SubItems[chEinheit.Index].Text = tempArtObj.EinheitObjekt;
			item.Tag = tempArtObj;
			// Period i goes to the column right after chEinheit plus i, matching the order in
			// which Anzeige added the period headers.
			for (int i = 0; i < verbrdispo1.AnzPeriode; i++) {
				item.SubItems[i + chEinheit.Index + 1].Text = Format.NKSMinAnzeige(tempArtObj.PeriodenMengenObjekt[i]);
			}
		}

		private void lvAnzeigeBedarf_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Only the first selected index is used; an empty selection leaves selekArtObj
			// unchanged.
			if (this.lvAnzeigeBedarf.SelectedIndices.Count > 0) {
				int index = this.lvAnzeigeBedarf.SelectedIndices[0];
				this.selekArtObj = (ArtikelObjekte)this.hilfsartikellist[index];
			}
		}
		#endregion

	} // END


}
