/*
 * Lists text keys with their German text and their text in a chosen language, and filters them.
 * The constructor looks up or inserts the German-standard language row, fills the search-field
 * combo and attaches the list view's row callback. A change of combo selection or of a filter
 * checkbox rebuilds the query in Suche from DeutschID, MandSpID and the three filter fragments,
 * and hands it to the virtual list view. The list view then asks lvSprachen_QueryItem for each row
 * it shows, which reads the selected-language text with a separate query.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using CallaTia;

namespace Mehrsprachigkeit
{
	public class SprachSuchPanel : WindowsControlLibrary.SuchPanel
	{
		#region Eigenschaften und Felder

		private const string sAlle = "Alle Felder";
		private const string sSchlüssel = "Schlüssel";
		private const string sDeutsch = "Deutsch";
		private const string sAusgeSprache = "Ausgewählte Sprache";
		public int DeutschID = 0;
		/// <summary>
		/// MandSpID is the MandantenSpracheID of the third column, used both in Suche's WHERE
		/// clause and in the per-row text query.
		/// </summary>
		public int MandSpID = 17;
		public string AusgeSprache = "Deutsch";
		private System.Windows.Forms.GroupBox gbSprachen;
		private System.Windows.Forms.GroupBox gbSuchen;
		public WindowsControlLibrary.FenvitoComboBox zcbSuchen;
		public WindowsControlLibrary.FenvitoTextBox ztbSuchen;
		public WindowsControlLibrary.FenvitoVirtualListView lvSprachen;
		private System.Windows.Forms.ColumnHeader chSchlüssel;

		private WindowsControlLibrary.FenvitoLabel zlbSuchen;
		private WindowsControlLibrary.FenvitoLabel lbResult;
		private System.Windows.Forms.ColumnHeader chAusgewählteSprache;
		private System.Windows.Forms.ColumnHeader chDeutsch;

		private System.Windows.Forms.CheckBox cbÄnderungen;
		/// <summary>
		/// Version, leereFelder and nichtgeändert hold SQL fragments that are either empty or begin
		/// with " and ", and Suche appends them to its WHERE clause.
		/// </summary>
		public string Version = "";
		private System.Windows.Forms.CheckBox cbNichtgeändert;
		private System.Windows.Forms.CheckBox cbLeer;
		public string leereFelder="";
		public string nichtgeändert="";
		private System.ComponentModel.Container components = null;

		#endregion
		public SprachSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			
			// Everything below needs the current user's database connection; without it the combo
			// stays empty and no row callback is attached.
			if ( Benutzerverwaltung.User.Current != null )
			{
				DeutschID = Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("Select MandantenspracheID from Mandantensprache where aBezeichnung = \"Deutsch - Standard\""));
				// A result of 0 is taken to mean no German-standard row exists, so one is inserted
				// and its generated ID is read back with the same query.
				if(DeutschID==0)
				{
					Parameter[] par = new Parameter[3];
					par[0] = new Parameter("SprachID",17);
					par[1] = new Parameter("aBezeichnung","Deutsch - Standard");
					Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues("Mandantensprache", par);
					DeutschID = Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("Select MandantenspracheID from Mandantensprache where aBezeichnung = \"Deutsch - Standard\""));

				}
				zcbSuchen.Items.Add(sAlle);
				zcbSuchen.Items.Add(sSchlüssel);
				zcbSuchen.Items.Add(sDeutsch);
				zcbSuchen.Items.Add(sAusgeSprache);

				// Setting index 0 raises SelectedIndexChanged, which starts a first search over
				// all fields before the row callback below is attached.
				zcbSuchen.SelectedIndex = 0;

				// The types are placed by each header's Index, so they stay right if the column
				// order in the designer changes.
				FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lvSprachen.Columns.Count];
				columnTypes[chSchlüssel.Index] = FenvitoColumnTypes.Char;
				columnTypes[chDeutsch.Index] = FenvitoColumnTypes.Char;
				columnTypes[chAusgewählteSprache.Index] = FenvitoColumnTypes.Char;
				
				lvSprachen.SetColumnTypes(columnTypes);
				lvSprachen.QueryItem += new QueryItemHandler(lvSprachen_QueryItem);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSprachen = new System.Windows.Forms.GroupBox();
			this.lvSprachen = new WindowsControlLibrary.FenvitoVirtualListView();
			this.chSchlüssel = new System.Windows.Forms.ColumnHeader();
			this.chDeutsch = new System.Windows.Forms.ColumnHeader();
			this.chAusgewählteSprache = new System.Windows.Forms.ColumnHeader();
			this.gbSuchen = new System.Windows.Forms.GroupBox();
			this.cbNichtgeändert = new System.Windows.Forms.CheckBox();
			this.cbLeer = new System.Windows.Forms.CheckBox();
			this.cbÄnderungen = new System.Windows.Forms.CheckBox();
			this.lbResult = new WindowsControlLibrary.FenvitoLabel();
			this.zlbSuchen = new WindowsControlLibrary.FenvitoLabel();
			this.ztbSuchen = new WindowsControlLibrary.FenvitoTextBox();
			this.zcbSuchen = new WindowsControlLibrary.FenvitoComboBox();
			this.gbSprachen.SuspendLayout();
			this.gbSuchen.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSprachen
			// 
			this.gbSprachen.Controls.Add(this.lvSprachen);
			this.gbSprachen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbSprachen.Location = new System.Drawing.Point(0, 104);
			this.gbSprachen.Name = "gbSprachen";
			this.gbSprachen.Size = new System.Drawing.Size(552, 368);
			this.gbSprachen.TabIndex = 1;
			this.gbSprachen.TabStop = false;
			this.gbSprachen.Text = "Sprachen";
			// 
			// lvSprachen
			// 
			this.lvSprachen.AllowColumnReorder = true;
			this.lvSprachen.BackColor = System.Drawing.SystemColors.Window;
			this.lvSprachen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvSprachen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chSchlüssel,
																						 this.chDeutsch,
																						 this.chAusgewählteSprache});
			this.lvSprachen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSprachen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSprachen.FullRowSelect = true;
			this.lvSprachen.GridLines = true;
			this.lvSprachen.HideSelection = false;
			this.lvSprachen.Location = new System.Drawing.Point(3, 17);
			this.lvSprachen.Name = "lvSprachen";
			this.lvSprachen.Protected = false;
			this.lvSprachen.Size = new System.Drawing.Size(546, 348);
			this.lvSprachen.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvSprachen.TabIndex = 0;
			this.lvSprachen.View = System.Windows.Forms.View.Details;
			// 
			// chSchlüssel
			// 
			this.chSchlüssel.Text = sSchlüssel;
			this.chSchlüssel.Width = 110;
			// 
			// chDeutsch
			// 
			this.chDeutsch.Text = sDeutsch;
			this.chDeutsch.Width = 110;
			// 
			// chAusgewählteSprache
			// 
			this.chAusgewählteSprache.Text = sAusgeSprache;
			this.chAusgewählteSprache.Width = 131;
			// 
			// gbSuchen
			// 
			this.gbSuchen.Controls.Add(this.cbNichtgeändert);
			this.gbSuchen.Controls.Add(this.cbLeer);
			this.gbSuchen.Controls.Add(this.cbÄnderungen);
			this.gbSuchen.Controls.Add(this.lbResult);
			this.gbSuchen.Controls.Add(this.zlbSuchen);
			this.gbSuchen.Controls.Add(this.ztbSuchen);
			this.gbSuchen.Controls.Add(this.zcbSuchen);
			this.gbSuchen.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuchen.Location = new System.Drawing.Point(0, 0);
			this.gbSuchen.Name = "gbSuchen";
			this.gbSuchen.Size = new System.Drawing.Size(552, 104);
			this.gbSuchen.TabIndex = 0;
			this.gbSuchen.TabStop = false;
			this.gbSuchen.Text = "Suchen";
			// 
			// cbNichtgeändert
			// 
			this.cbNichtgeändert.Location = new System.Drawing.Point(416, 72);
			this.cbNichtgeändert.Name = "cbNichtgeändert";
			this.cbNichtgeändert.Size = new System.Drawing.Size(120, 24);
			this.cbNichtgeändert.TabIndex = 7;
			this.cbNichtgeändert.Text = "Nicht Geändert";
			this.toolTip.SetToolTip(this.cbNichtgeändert, "Durch Updates/Patches nicht geänderte Einträge in den Sprachen");
			this.cbNichtgeändert.CheckedChanged += new System.EventHandler(this.cbNichtgeändert_CheckedChanged);
			// 
			// cbLeer
			// 
			this.cbLeer.Location = new System.Drawing.Point(416, 48);
			this.cbLeer.Name = "cbLeer";
			this.cbLeer.TabIndex = 6;
			this.cbLeer.Text = "Leere Felder";
			this.toolTip.SetToolTip(this.cbLeer, "Zeigt alle Felder an, die noch keinen Eintrag haben");
			this.cbLeer.CheckedChanged += new System.EventHandler(this.cbLeer_CheckedChanged);
			// 
			// cbÄnderungen
			// 
			this.cbÄnderungen.Location = new System.Drawing.Point(416, 24);
			this.cbÄnderungen.Name = "cbÄnderungen";
			this.cbÄnderungen.Size = new System.Drawing.Size(128, 24);
			this.cbÄnderungen.TabIndex = 5;
			this.cbÄnderungen.Text = "Änderungen";
			this.toolTip.SetToolTip(this.cbÄnderungen, "neue Felder, die durch Updates/Patches hinzugefügt wurden");
			this.cbÄnderungen.CheckedChanged += new System.EventHandler(this.cbÄnderungen_CheckedChanged);
			// 
			// lbResult
			// 
			this.lbResult.Location = new System.Drawing.Point(16, 72);
			this.lbResult.Name = "lbResult";
			this.lbResult.Size = new System.Drawing.Size(107, 21);
			this.lbResult.TabIndex = 4;
			this.lbResult.Text = "kein Suchergebnis";
			// 
			// zlbSuchen
			// 
			this.zlbSuchen.Location = new System.Drawing.Point(8, 32);
			this.zlbSuchen.Name = "zlbSuchen";
			this.zlbSuchen.Size = new System.Drawing.Size(68, 16);
			this.zlbSuchen.TabIndex = 3;
			this.zlbSuchen.Text = "Suchbegriff";
			// 
			// ztbSuchen
			// 
			this.ztbSuchen.Location = new System.Drawing.Point(96, 32);
			this.ztbSuchen.Name = "ztbSuchen";
			this.ztbSuchen.Size = new System.Drawing.Size(152, 21);
			this.ztbSuchen.TabIndex = 2;
			this.ztbSuchen.Text = "*";
			this.ztbSuchen.TextChanged += new System.EventHandler(this.OnBenutzereingabe);
			// 
			// zcbSuchen
			// 
			this.zcbSuchen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbSuchen.Location = new System.Drawing.Point(264, 32);
			this.zcbSuchen.Name = "zcbSuchen";
			this.zcbSuchen.Size = new System.Drawing.Size(136, 23);
			this.zcbSuchen.TabIndex = 1;
			this.zcbSuchen.SelectedIndexChanged += new System.EventHandler(this.zcbSuchen_SelectedIndexChanged);
			// 
			// SprachSuchPanel
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.gbSprachen);
			this.Controls.Add(this.gbSuchen);
			this.Name = "SprachSuchPanel";
			this.Size = new System.Drawing.Size(552, 472);
			this.gbSprachen.ResumeLayout(false);
			this.gbSuchen.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Eigenschaften

		public int SprachIDDeutsch
		{
			get{ return DeutschID; }
			set{ DeutschID = value; }
		}

		public override FenvitoListView ActiveListView	
		{
			get{ return lvSprachen; }
		}

		#endregion

		#region Methoden

		public override void SucheBeginnen()
		{
			// Needs a selected combo item; its text must equal one of the four search constants
			// for Suche to add a search condition.
			Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
		}

		public override void SuchfeldFokussieren()
		{
			ztbSuchen.Focus();
		}

		private void zcbSuchen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbÄnderungen_CheckedChanged(object sender, System.EventArgs e)
		{			
			// Each checkbox sets or clears its own fragment and searches again; the fragments are
			// joined with AND, so checking several narrows the result.
			if(cbÄnderungen.Checked == true)
			{
				Version = " and k.Version = 1";
				Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
			}
			else
			{
				Version = "";
				Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
			}
		}

		private void cbLeer_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbLeer.Checked == true)
			{
				leereFelder = " and v.aText = \"\"";
				Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
			}
			else
			{
				leereFelder = "";
				Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
			}
		}

		private void cbNichtgeändert_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbNichtgeändert.Checked == true)
			{
				nichtgeändert = " and v.aTextupdate = 1";
				Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
			}
			else
			{
				nichtgeändert = "";
				Suche(ztbSuchen.Text, zcbSuchen.SelectedItem.ToString());
			}
		}
		#endregion
		#region ListviewHandling
		/// <summary>
		/// Writes a loaded Sprachverwaltung's three texts into an existing row, addressing the
		/// subitems by column index.
		/// </summary>
		public void UpdateListView(ListViewItem lvi, Sprachverwaltung sp)
		{
			lvi.SubItems[chSchlüssel.Index].Text = sp.Schlüssel;
			lvi.SubItems[chDeutsch.Index].Text = sp.Deutsch;
			lvi.SubItems[chAusgewählteSprache.Index].Text = sp.AusgeSprache;
		}

		/// <summary>
		/// Runs for each row the virtual list needs; key and German text come from the search
		/// result, but the third column issues one query per row, on StringKeyID and MandSpID.
		/// </summary>
		private void lvSprachen_QueryItem(ListViewItem lvi, DataRecordEx dr)
		{
			// Lets the colors set below apply to the third subitem alone instead of the whole row.
			lvi.UseItemStyleForSubItems = false;
			lvi.SubItems[chSchlüssel.Index].Text = dr.GetString("aKey");
			lvi.SubItems[chDeutsch.Index].Text = dr.GetString("aText");
			// Relabels the third header with AusgeSprache on every row request, so a changed
			// language name shows once rows are redrawn.
			chAusgewählteSprache.Text = AusgeSprache;
			lvi.Tag = dr.GetInt32("StringKeyID");
			lvi.SubItems[chAusgewählteSprache.Index].Text = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(@"Select aText from SprachString WHERE MandantenSpracheID = " +MandSpID+ @" and StringKeyID = "+lvi.Tag.ToString()).ToString();
			lvi.SubItems[chAusgewählteSprache.Index].BackColor = Color.Red;
			lvi.SubItems[chAusgewählteSprache.Index].ForeColor = Color.PaleGreen;
			return;
		}

		#endregion
		private void Suche(string begriff, string auswahl)
		{
			// Ends with "and ", so a selection matching none of the four cases leaves the query
			// incomplete; the combo items must stay these constants.
			lvSprachen.Items.Clear();

			// An empty search term is widened to "*". For example, "" with "Deutsch" becomes "*"
			// and is passed to SucheToolkit for the column s.aText.
			if (begriff == "")
				begriff = "*";

			string query = @"SELECT k.aKey, k.Version, s.aText, s.SprachStringID, k.StringKeyID, v.aText, v.SprachStringID, v.aTextupdate ";

			// s is the German row and v the selected-language row of the same key; the WHERE
			// conditions on both MandantenSpracheIDs keep only keys that have both rows.
			string where =  @"FROM StringKey k left join SprachString s on k.StringKeyID=s.StringKeyID left join SprachString v on k.StringKeyID=v.StringKeyID WHERE s.MandantenSpracheID = "+ DeutschID + " and v.MandantenSpracheID = "+MandSpID + Version + leereFelder + nichtgeändert + @" and ";

			switch(auswahl)
			{
				case sSchlüssel:
					where += SucheToolkit.GetSuchString(new string[] { "k.aKey"}, begriff);
					break;
				case sDeutsch:
					where += SucheToolkit.GetSuchString(new string[] { "s.aText"}, begriff);
					break;
				case sAusgeSprache:
					where += SucheToolkit.GetSuchString(new string[] { "v.aText"}, begriff);
					break;
				case sAlle:
					where += SucheToolkit.GetSuchString(new string[] { "s.aText", "k.aKey", "v.aText"}, begriff);
					break;
			}

			try
			{
				// Rows are loaded in pages of 500, keyed by SprachStringID; a database error is
				// reported through FenvitoEvents rather than thrown.
				lvSprachen.Init(Benutzerverwaltung.User.Current.Datenbankverbindung, query + where, "SprachStringID", 500);
				// Shows the number of rows the list view reports once Init has run.
				DisplayResultStatus(lbResult, lvSprachen.ItemCount);
			}
			catch(Exception ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}
	}
}
