/*
 * Lists calculation definitions from the Kalkulation table, each with the number of quantity tiers
 * it has in KalkMengenStaffel. The search text, the search-kind combo box and the "current only"
 * check box all lead to SucheBeginnen and then AbfrageBeginnen. AbfrageBeginnen joins a fixed
 * SELECT, a filter from SucheToolkit.GetSuchString and a GROUP BY clause, then refills the list
 * view with one row per calculation, tagged with its KalkulationsID. Setting AktTechnologie limits
 * the list to that technology, shows the factor columns and starts a search.
 * FürAuswahlaktuellSetzen also leaves out one calculation id.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS.Data;
using Fenvito.Globalization;
using Benutzerverwaltung;

namespace PPS
{
	namespace Planung.Technologien.Kalkulation
	{
		/// <summary>
		/// Summary description for KalkulationSuchPanel.
		/// </summary>
		public class KalkulationSuchPanel : SuchPanel
		{
			/// <summary>
			/// These strings serve as the combo-box entries and as the switch cases in
			/// AbfrageBeginnen. Nummer is also used as a database column name when filtering and
			/// reading rows.
			/// </summary>
			private const string AlleFelder = "Alle Felder";
			private const string Bezeichnung = "Bezeichnung";
			private const string Nummer = "Nummer";

			private System.Windows.Forms.GroupBox gbSuche;
			public WindowsControlLibrary.FenvitoComboBox cobSuchArt;
			public WindowsControlLibrary.FenvitoTextBox tbSuche;
			private WindowsControlLibrary.FenvitoLabel laSuche;
		
			private System.ComponentModel.IContainer components;
			private System.Windows.Forms.Button buErweitern;
			private System.Windows.Forms.ImageList imageList1;
			private System.Windows.Forms.ColumnHeader columnHeader1;
			private System.Windows.Forms.ColumnHeader columnHeader2;
			private System.Windows.Forms.ColumnHeader columnHeader3;
			private System.Windows.Forms.ColumnHeader columnHeader4;
			private System.Windows.Forms.ColumnHeader columnHeader5;
			private System.Windows.Forms.ColumnHeader columnHeader6;
			private System.Windows.Forms.ColumnHeader chNr;
			private System.Windows.Forms.ColumnHeader chBezeichnung;
			private WindowsControlLibrary.FenvitoListView lvKalkulation;
			private System.Windows.Forms.ColumnHeader chFaktorPers;
			private System.Windows.Forms.ColumnHeader chFaktorMat;
			private System.Windows.Forms.ColumnHeader chFremdFaktor;
			private System.Windows.Forms.ColumnHeader chRessFaktor;
			private System.Windows.Forms.ColumnHeader chAnz;
			private System.Windows.Forms.ColumnHeader chAktuell;
			private WindowsControlLibrary.FenvitoCheckBox cbAktKalk;
			private WindowsControlLibrary.FenvitoLabel lbDS;
			private System.Windows.Forms.GroupBox gbKalkDefs;

			/// <summary>
			/// Holds the filter part of the most recent query, rebuilt on each call to
			/// AbfrageBeginnen.
			/// </summary>
			string query;
			private Technologie aktTechnologie;
			private bool ausblenden = false;
			private System.Windows.Forms.ColumnHeader chStaffelnummer;
			/// <summary>
			/// Id that the queries leave out. AbfrageBeginnen uses it only while ausblenden is
			/// true, but GetAktuelleKalkulationID always uses it, where it is 0 unless
			/// FürAuswahlaktuellSetzen has set it.
			/// </summary>
			private int kalkIDAusblenden;

			#region Konstruktoren, Destruktor

			//Constructor
			public KalkulationSuchPanel():base()
			{
				// This call is required by the Windows Form Designer.
				InitializeComponent();			

				cobSuchArt.Items.Clear();			 
				cbAktKalk.Visible=false;
				cobSuchArt.Items.Add(AlleFelder);
				cobSuchArt.Items.Add(Bezeichnung);
				cobSuchArt.Items.Add(Nummer);						
				// Setting SelectedIndex raises SelectedIndexChanged, which calls SucheBeginnen.
				// User is assigned only after this, at the end of the constructor.
				cobSuchArt.SelectedIndex=0;

				// There are nine types, in the order the designer adds the columns: number, name,
				// four numeric factors, an integer tier count, then the current flag and tier
				// number as text.
				lvKalkulation.SetColumnTypes(new FenvitoColumnTypes[]{FenvitoColumnTypes.Default, FenvitoColumnTypes.Default, FenvitoColumnTypes.Numeric, FenvitoColumnTypes.Numeric, FenvitoColumnTypes.Numeric, FenvitoColumnTypes.Numeric, FenvitoColumnTypes.Integer, FenvitoColumnTypes.Default, FenvitoColumnTypes.Default});
				User = Benutzerverwaltung.User.Current;
			}

			#endregion

			#region Eigenschaften

			public Technologie AktTechnologie
			{
				get
				{
					return aktTechnologie;
				}
				set
				{
					aktTechnologie = value;
					if (value != null)
					{
						cbAktKalk.Visible=true;
						// Setting Checked raises CheckedChanged, which runs the search again;
						// if it is already checked, the search is started directly.
						if (cbAktKalk.Checked)
							SucheBeginnen();
						else
							cbAktKalk.Checked=true;
						// A width of -1 sizes each factor column to its content. Width 0 in the
						// else branch hides them when no technology is set.
						chAktuell.Width=-1;
						chFaktorMat.Width=-1;
						chRessFaktor.Width=-1;
						chFaktorPers.Width=-1;
						chFremdFaktor.Width=-1;
					}
					else
					{
						chAktuell.Width=0;
						chFaktorMat.Width=0;
						chRessFaktor.Width=0;
						chFaktorPers.Width=0;
						chFremdFaktor.Width=0;
					}		
				}
			}

			public FenvitoListView KalkulationListView
			{
				get
				{
					return lvKalkulation;
				}
			}

			public override FenvitoListView ActiveListView
			{
				get
				{
					return lvKalkulation;
				}
			}
			#endregion
		
			#region Eventhandler

			public void EnableErweitern(bool bEnable)
			{
				this.buErweitern.Enabled = bEnable;
				buErweitern.Visible = bEnable;
			}

			#endregion

			#region Hilfsroutinen

			public override void SucheBeginnen()
			{
				// No query runs until a user is set. This is why early events from the constructor
				// do nothing.
				if (user != null)
					AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
			}

			public int GetAktuelleKalkulationID()
			{
				// Returns 0 when there is no technology or no matching current row. Only the first
				// row read is used.
				if ( AktTechnologie == null )
					return 0;

				string sqlString = "SELECT kalkulationsid FROM kalkulation WHERE TechnologieID = " + AktTechnologie.ID + " AND baktuell=1 AND KalkulationsID != " + kalkIDAusblenden;
				IDataReaderEx reader = dbConn.getResultReaderEx(sqlString);
				using (reader)
				{

					if (reader.Read())
					{
						return reader.GetInt32("kalkulationsid");
					}
				}
				return 0;
			}

			public void VorauswahlSetzen( string nummer )
			{
				if ( nummer != null )
				{
					tbSuche.Text = nummer;
				}
				else
					tbSuche.Text=Sprachtools.Translate("");
			}

			private void AbfrageBeginnen( string search, string Art )
			{
				string sqlString = "";
				string orderString = "";
				IDataReaderEx reader;
				ListViewItem item;

				// Without a technology, only non-default calculations with no technology are
				// listed. Both branches end in " AND ", so the filter added later completes the
				// WHERE clause.
				if (this.aktTechnologie == null)
				{
					sqlString += "SELECT COUNT(ks.KalkMengenStaffelID) AS anzahl, k.* ";
					sqlString += "FROM Kalkulation k ";
					sqlString += "LEFT JOIN KalkMengenStaffel ks ON k.KalkulationsID = ks.KalkulationsID ";
					sqlString += "WHERE k.bDefault = 0 AND k.technologieID is null AND ";
					orderString+= " GROUP BY k.KalkulationsID";
				}
				else
				{
					sqlString += "SELECT COUNT(ks.KalkMengenStaffelID) AS anzahl, k.* ";
					sqlString += "FROM Kalkulation k ";
					sqlString += "LEFT JOIN KalkMengenStaffel ks ON k.KalkulationsID = ks.KalkulationsID ";
					sqlString += "WHERE k.TechnologieID = " + this.aktTechnologie.ID + " AND ";
					// The current-only and exclusion conditions apply only when a technology is
					// set.
					if (cbAktKalk.Checked)
						sqlString += " k.bAktuell = 1 AND ";
					if (ausblenden)
						sqlString += " k.KalkulationsID != " + this.kalkIDAusblenden + " AND ";

					orderString+= " GROUP BY k.KalkulationsID";
				}

				this.query="";

				// An empty search box is replaced by "*", so GetSuchString always gets a non-empty
				// term.
				if(search=="")
				{
					search = "*";
				}

				switch(Art)
				{
					case(AlleFelder):
						this.query+=SucheToolkit.GetSuchString( new string[] {Nummer, "aBezeichnung"}, search );
						// Each search kind also sets the sort column: the name column for
						// Bezeichnung, otherwise the number column.
						lvKalkulation.SortBy(chNr.Index, true);
						break;
					case(Bezeichnung):
						this.query+=SucheToolkit.GetSuchString( new string[] {"aBezeichnung"}, search );
						lvKalkulation.SortBy(chBezeichnung.Index, true);
						break;
					case(Nummer):
						this.query+=SucheToolkit.GetSuchString( new string[] { Nummer }, search );
						lvKalkulation.SortBy(chNr.Index, true);
						break;
					default :						
						break;
				}
				this.lvKalkulation.Items.Clear();
				using (reader = dbConn.getResultReaderEx(sqlString+query+orderString))
				{
					while(reader.Read())
					{
						// The item is created with one sub-item per column, so the chX.Index
						// values below can address any column directly.
						item=new ListViewItem(new string[this.lvKalkulation.Columns.Count]);						
						item.SubItems[chNr.Index].Text = reader.GetString(Nummer);							
						item.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");	
						item.SubItems[chFaktorMat.Index].Text = reader.GetDecimal("fpMaterialFaktor").ToString();
						item.SubItems[chFaktorPers.Index].Text = reader.GetDecimal("fpPersonalFaktor").ToString();
						item.SubItems[chFremdFaktor.Index].Text = reader.GetDecimal("fpFremdFaktor").ToString();
						item.SubItems[chRessFaktor.Index].Text = reader.GetDecimal("fpMaschinenFaktor").ToString();
						item.SubItems[chAnz.Index].Text = reader.GetInt32("anzahl").ToString();
						item.SubItems[chAktuell.Index].Text = reader.GetBoolean("baktuell") ? "Ja" : "Nein";
						item.SubItems[chStaffelnummer.Index].Text = reader.GetString("Staffelnummer");
						// The tag holds the KalkulationsID, which UpdateListView(k) uses to find
						// this row again.
						item.Tag = reader.GetInt32("KalkulationsID");					
						this.lvKalkulation.Items.Add(item);
					}	
				}
				// Shows the number of rows found in lbDS.
				DisplayResultStatus(this.lbDS, this.lvKalkulation.Items.Count);
			}

			/// <summary>
			/// Prepares the panel for picking a calculation other than kalkID. Unchecking raises
			/// CheckedChanged and a new search only if the box was checked. Otherwise the list
			/// stays as it is until the next search.
			/// </summary>
			public void FürAuswahlaktuellSetzen(int kalkID)
			{
				cbAktKalk.Visible=true;
				ausblenden = true;
				kalkIDAusblenden = kalkID;
				cbAktKalk.Checked=false;
			}

			public void UpdateListView(PPS.Planung.Technologien.Kalkulation.Kalkulation k)
			{
				if (k == null)
					return;

				// Updates the single row whose tag matches k.ID in place, without querying the
				// database. It does nothing if the row is not listed.
				ListViewItem li = lvKalkulation.FindByTag(k.ID);
				if (li != null)
				{
					li.SubItems[chNr.Index].Text = k.Nummer.ToString();
					li.SubItems[chBezeichnung.Index].Text = k.Bezeichnung;
					// Factors are shown with the n4 format, four decimals. A search shows them
					// with the default decimal ToString instead.
					li.SubItems[chFaktorMat.Index].Text = k.FaktorMaterial.ToString("n4");
					li.SubItems[chFaktorPers.Index].Text = k.FaktorPersonal.ToString("n4");
					li.SubItems[chFremdFaktor.Index].Text = k.FaktorFremdleistung.ToString("n4");
					li.SubItems[chRessFaktor.Index].Text = k.FaktorRessourcen.ToString("n4");
					// The tier count here comes from the in-memory collection, not from a COUNT
					// query. The Staffelnummer cell is left unchanged.
					li.SubItems[chAnz.Index].Text = k.KalkulationCollection.Count.ToString();
					li.SubItems[chAktuell.Index].Text = k.Status ? "Ja" : "Nein";
					li.Tag = k.ID;
				}
			}

			/// <summary>
			/// Refreshes the whole list by running the current search again.
			/// </summary>
			public void UpdateListView()
			{
				SucheBeginnen();
			}

			public override void SuchfeldFokussieren()
			{
				this.tbSuche.Focus();
				// Select after Focus makes the text box the active control.
				this.tbSuche.Select();
			}

			public override void Listenwechsel( )
			{
				lvKalkulation.Focus();
			}

			#endregion

			#region Interne Prozeduren

			/// <summary>
			/// Passes the button itself to OnErweitern.
			/// </summary>
			public override void Erweitern()
			{
				OnErweitern(this.buErweitern);
			}			

			#endregion

			#region Eventhandler

			/// <summary>
			/// Typing does not query the database here; it is handed to OnBenutzereingabe, and only
			/// once a user is set.
			/// </summary>
			private void tbSuche_TextChanged(object sender, System.EventArgs e)
			{
				if (user != null)
					OnBenutzereingabe(sender, e);	
			}

			private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				SucheBeginnen();
			}

			#endregion

			#region Dispose

			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				// Only managed components are disposed when disposing is true. The base class is
				// always called.
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			#endregion

			#region Designer-generated code
		
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalkulationSuchPanel));
				this.gbSuche = new System.Windows.Forms.GroupBox();
				this.lbDS = new WindowsControlLibrary.FenvitoLabel();
				this.cbAktKalk = new WindowsControlLibrary.FenvitoCheckBox();
				this.buErweitern = new System.Windows.Forms.Button();
				this.imageList1 = new System.Windows.Forms.ImageList(this.components);
				this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
				this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
				this.laSuche = new WindowsControlLibrary.FenvitoLabel();
				this.gbKalkDefs = new System.Windows.Forms.GroupBox();
				this.lvKalkulation = new WindowsControlLibrary.FenvitoListView();
				this.chNr = new System.Windows.Forms.ColumnHeader();
				this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
				this.chRessFaktor = new System.Windows.Forms.ColumnHeader();
				this.chFaktorPers = new System.Windows.Forms.ColumnHeader();
				this.chFremdFaktor = new System.Windows.Forms.ColumnHeader();
				this.chFaktorMat = new System.Windows.Forms.ColumnHeader();
				this.chAnz = new System.Windows.Forms.ColumnHeader();
				this.chAktuell = new System.Windows.Forms.ColumnHeader();
				this.chStaffelnummer = new System.Windows.Forms.ColumnHeader();
				this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
				this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
				this.gbSuche.SuspendLayout();
				this.gbKalkDefs.SuspendLayout();
				this.SuspendLayout();
				// 
				// gbSuche
				// 
				this.gbSuche.Controls.Add(this.lbDS);
				this.gbSuche.Controls.Add(this.cbAktKalk);
				this.gbSuche.Controls.Add(this.buErweitern);
				this.gbSuche.Controls.Add(this.cobSuchArt);
				this.gbSuche.Controls.Add(this.tbSuche);
				this.gbSuche.Controls.Add(this.laSuche);
				this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
				this.gbSuche.Location = new System.Drawing.Point(0, 0);
				this.gbSuche.Name = "gbSuche";
				this.gbSuche.Size = new System.Drawing.Size(656, 104);
				this.gbSuche.TabIndex = 0;
				this.gbSuche.TabStop = false;
				this.gbSuche.Text = "Suche";
				// 
				// lbDS
				// 
				this.lbDS.Location = new System.Drawing.Point(8, 79);
				this.lbDS.Name = "lbDS";
				this.lbDS.Size = new System.Drawing.Size(117, 17);
				this.lbDS.TabIndex = 4;
				this.lbDS.Text = "";
				this.lbDS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// cbAktKalk
				// 
				this.cbAktKalk.Location = new System.Drawing.Point(11, 53);
				this.cbAktKalk.Name = "cbAktKalk";
				this.cbAktKalk.Size = new System.Drawing.Size(205, 23);
				this.cbAktKalk.TabIndex = 3;
				this.cbAktKalk.Text = "akt. Kalkulation anzeigen";
				this.cbAktKalk.CheckedChanged += new System.EventHandler(this.cbAktKalk_CheckedChanged);
				// 
				// buErweitern
				// 
				this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
				this.buErweitern.ImageIndex = 0;
				this.buErweitern.ImageList = this.imageList1;
				this.buErweitern.Location = new System.Drawing.Point(216, 53);
				this.buErweitern.Name = "buErweitern";
				this.buErweitern.Size = new System.Drawing.Size(96, 23);
				this.buErweitern.TabIndex = 2;
				this.buErweitern.Text = "Erweitert  ";
				this.buErweitern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
				// 
				// imageList1
				// 
				this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
				this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
				this.imageList1.Images.SetKeyName(0, "");
				this.imageList1.Images.SetKeyName(1, "");
				// 
				// cobSuchArt
				// 
				this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cobSuchArt.Location = new System.Drawing.Point(216, 24);
				this.cobSuchArt.Name = "cobSuchArt";
				this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
				this.cobSuchArt.TabIndex = 1;
				this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
				// 
				// tbSuche
				// 
				this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
				this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
				this.tbSuche.Location = new System.Drawing.Point(80, 24);
				this.tbSuche.Name = "tbSuche";
				this.tbSuche.Size = new System.Drawing.Size(136, 21);
				this.tbSuche.TabIndex = 0;
				this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
				// 
				// laSuche
				// 
				this.laSuche.Location = new System.Drawing.Point(8, 24);
				this.laSuche.Name = "laSuche";
				this.laSuche.Size = new System.Drawing.Size(72, 14);
				this.laSuche.TabIndex = 0;
				this.laSuche.Text = "Suchbegriffe";
				this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// gbKalkDefs
				// 
				this.gbKalkDefs.Controls.Add(this.lvKalkulation);
				this.gbKalkDefs.Dock = System.Windows.Forms.DockStyle.Fill;
				this.gbKalkDefs.Location = new System.Drawing.Point(0, 104);
				this.gbKalkDefs.Name = "gbKalkDefs";
				this.gbKalkDefs.Size = new System.Drawing.Size(656, 512);
				this.gbKalkDefs.TabIndex = 8;
				this.gbKalkDefs.TabStop = false;
				this.gbKalkDefs.Text = "Kalkulationsdefinitionen";
				// 
				// lvKalkulation
				// 
				this.lvKalkulation.AllowColumnReorder = true;
				this.lvKalkulation.BackColor = System.Drawing.SystemColors.Window;
				this.lvKalkulation.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.chNr,
																								 this.chBezeichnung,
																								 this.chRessFaktor,
																								 this.chFaktorPers,
																								 this.chFremdFaktor,
																								 this.chFaktorMat,
																								 this.chAnz,
																								 this.chAktuell,
																								 this.chStaffelnummer});
				this.lvKalkulation.Dock = System.Windows.Forms.DockStyle.Fill;
				this.lvKalkulation.ForeColor = System.Drawing.SystemColors.ControlText;
				this.lvKalkulation.FullRowSelect = true;
				this.lvKalkulation.GridLines = true;
				this.lvKalkulation.HideSelection = false;
				this.lvKalkulation.Location = new System.Drawing.Point(3, 17);
				this.lvKalkulation.Name = "lvKalkulation";
				this.lvKalkulation.Protected = false;
				this.lvKalkulation.Size = new System.Drawing.Size(650, 492);
				this.lvKalkulation.TabIndex = 1;
				this.lvKalkulation.UseCompatibleStateImageBehavior = false;
				this.lvKalkulation.View = System.Windows.Forms.View.Details;
				// 
				// chNr
				// 
				this.chNr.Text = "Nr.";
				this.chNr.Width = 40;
				// 
				// chBezeichnung
				// 
				this.chBezeichnung.Text = "Bezeichnung";
				this.chBezeichnung.Width = 150;
				// 
				// chRessFaktor
				// 
				this.chRessFaktor.Text = "Maschinenfaktor";
				this.chRessFaktor.Width = 108;
				// 
				// chFaktorPers
				// 
				this.chFaktorPers.Text = "Lohnfaktor";
				this.chFaktorPers.Width = 80;
				// 
				// chFremdFaktor
				// 
				this.chFremdFaktor.Text = "FL Faktor";
				this.chFremdFaktor.Width = 80;
				// 
				// chFaktorMat
				// 
				this.chFaktorMat.Text = "Materialfaktor";
				this.chFaktorMat.Width = 126;
				// 
				// chAnz
				// 
				this.chAnz.Text = "Staffelanzahl";
				this.chAnz.Width = 100;
				// 
				// chAktuell
				// 
				this.chAktuell.Text = "Aktuell";
				// 
				// chStaffelnummer
				// 
				this.chStaffelnummer.Text = "Staffelnummer";
				// 
				// columnHeader1
				// 
				this.columnHeader1.Text = "Typ";
				this.columnHeader1.Width = 85;
				// 
				// columnHeader2
				// 
				this.columnHeader2.Text = "Nummer";
				// 
				// columnHeader3
				// 
				this.columnHeader3.Text = "Lief./Kunde";
				this.columnHeader3.Width = 70;
				// 
				// columnHeader4
				// 
				this.columnHeader4.Text = "Name";
				this.columnHeader4.Width = 100;
				// 
				// columnHeader5
				// 
				this.columnHeader5.Text = "Wert";
				this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.columnHeader5.Width = 80;
				// 
				// columnHeader6
				// 
				this.columnHeader6.Text = "Datum";
				this.columnHeader6.Width = 75;
				// 
				// KalkulationSuchPanel
				// 
				this.Controls.Add(this.gbKalkDefs);
				this.Controls.Add(this.gbSuche);
				this.Name = "KalkulationSuchPanel";
				this.Size = new System.Drawing.Size(656, 616);
				this.gbSuche.ResumeLayout(false);
				this.gbSuche.PerformLayout();
				this.gbKalkDefs.ResumeLayout(false);
				this.ResumeLayout(false);

			}
			#endregion

			#region Button-Eventhandler

			/// <summary>
			/// Clicking the button goes through Erweitern, the same path callers of the override
			/// use.
			/// </summary>
			private void buErweitern_Click(object sender, System.EventArgs e)
			{
				Erweitern();
			}

			#endregion

			#region Checkbox-Eventhandler

			/// <summary>
			/// Every change of the current-only box runs the search again, including the changes
			/// made by AktTechnologie and FürAuswahlaktuellSetzen.
			/// </summary>
			private void cbAktKalk_CheckedChanged(object sender, System.EventArgs e)
			{
				SucheBeginnen();
			}

			#endregion

		}
	}
}
