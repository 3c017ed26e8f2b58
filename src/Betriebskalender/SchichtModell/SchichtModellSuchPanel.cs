/*
 * Shift-model search panel: the user types a term, picks a field in cobSuchArt and optionally a
 * number range, and each change to the term, the field or the previous-version checkbox runs
 * AbfrageBeginnen. That method builds a SELECT on SchichtModell from a fixed head, a field
 * condition from SucheToolkit and the range clauses of ErweiterungAbfragen, which both write the
 * public query field, then fills lvSchichtModell with one row per record. Searches run only while
 * user is non-null, and the constructor assigns it after filling the combo box.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace Betriebskalender.SchichtModell
{
	/// <summary>
	/// Zusammenfassung für SchichtModellSuchPanel.
	/// </summary>
	public class SchichtModellSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// These texts are both the items shown in cobSuchArt and the case labels in
		/// AbfrageBeginnen, so the displayed text chooses the search column; changing a constant
		/// changes both.
		/// </summary>
		private const string AlleFelder="Alle Felder";
		private const string Bezeichnung="Bezeichnung";
		private const string MatchCode="Matchcode";
		private const string Nummer="Nummer";

		private System.Windows.Forms.GroupBox gbSuche;
		public WindowsControlLibrary.FenvitoComboBox cobSuchArt;
		public WindowsControlLibrary.FenvitoTextBox tbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoTextBox tbNummerBis;
		private WindowsControlLibrary.FenvitoTextBox tbNummerVon;
		private WindowsControlLibrary.FenvitoListView lvSchichtModell;
		private WindowsControlLibrary.FocusableGroupBox gbSchichtModell;
		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chMatch;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private WindowsControlLibrary.FenvitoCheckBox cbZustand;
		/// <summary>
		/// WHERE tail of the most recent search, reset to empty and rebuilt by AbfrageBeginnen and
		/// ErweiterungAbfragen on every run.
		/// </summary>
		public string query;
		/// <summary>
		/// Enables the number-range clauses in ErweiterungAbfragen; it starts true and is not
		/// reassigned in this class.
		/// </summary>
		private bool extended = true;

		public SchichtModellSuchPanel() 
		{
			InitializeComponent();
			//
			// Suchart
			this.cobSuchArt.Items.Clear();
			this.tbNummerBis.Text=	Sprachtools.Translate("");
			this.tbNummerVon.Text=	Sprachtools.Translate("");

			this.cobSuchArt.Items.Add(AlleFelder);
			this.cobSuchArt.Items.Add(MatchCode);
			this.cobSuchArt.Items.Add(Bezeichnung);
			this.cobSuchArt.Items.Add(Nummer);
			// Selecting the first entry raises SelectedIndexChanged; whether that already runs a
			// search depends on the user check in the handler.
			this.cobSuchArt.SelectedIndex= 0;

			// One column type for each of the three columns of lvSchichtModell: number, match code
			// and description.
			this.lvSchichtModell.SetColumnTypes(new FenvitoColumnTypes[] { FenvitoColumnTypes.Integer,
																 FenvitoColumnTypes.Integer,
																 FenvitoColumnTypes.Integer});
			User = Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Properties

		public FenvitoListView SchichtModellListView 
		{
			get 
			{
				return this.lvSchichtModell;
			}
		}

		#endregion 

		#region Methoden

		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			if(user!=null)
			{
				// Term, field text and checkbox state are read from the controls on every
				// keystroke.
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text, this.cbZustand.Checked);
			}
		}
	
		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			if(user!=null)
			{
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text, this.cbZustand.Checked);
			}
		}

		private void cbZustand_CheckedChanged(object sender, System.EventArgs e)
		{
			if(user!=null)
			{
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text, this.cbZustand.Checked);
			}
		}

		#region Überschriebene Methoden

		/// <summary>
		/// Setzt den Fokus auf das Suchfeld.
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			this.tbSuche.Focus();
		}

		/// <summary>
		/// Der Wechsel zwischen zwei Listen wurde ausgelöst.
		/// </summary>
		public override void Listenwechsel()
		{
			// Focus goes to the result list when its group box is active, otherwise back to the
			// search box.
			if(gbSchichtModell.Activated)
			{
				this.lvSchichtModell.Focus();
			}
			else
			{
				this.tbSuche.Focus();
			}
		}

		public override FenvitoListView ActiveListView
		{
			get
			{
				return  lvSchichtModell;
			}
		}

		#endregion


		/// <summary>
		/// Any change to the search box text raises TextChanged, which starts the search if a user
		/// is set.
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			if(nummer != null && nummer != "")
			{
				this.tbSuche.Text = nummer;
			}
			else
			{
				this.tbSuche.Text = Sprachtools.Translate("*");
			}
		}

		
		private void AbfrageBeginnen(string search, string Art, bool bZustand)
		{
			string sql;
			// With the previous-version box checked all records are listed, otherwise only rows
			// with Aktiv = 1; both heads end in AND, so the appended text must begin with a
			// complete condition.
			if (bZustand==true) sql="SELECT SchichtModellID, aModellNummer, aMatchCode, aBezeichnung " +
				"FROM SchichtModell " +  "WHERE 1=1 AND ";
			else sql="SELECT SchichtModellID, aModellNummer, aMatchCode, aBezeichnung, Aktiv " +
				"FROM SchichtModell " +  "WHERE 1=1 AND Aktiv = 1 AND ";

			query="";

			// Clearing the box searches with the same "*" term that VorauswahlSetzen uses for an
			// empty preselection.
			if (search == "") search="*";

			switch(Art)
			{
				// Matches the term against number, description and match code and sorts by number;
				// each other case searches one column and sorts by it.
				case AlleFelder:
					this.query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aModellNummer", "aBezeichnung", "aMatchCode"}, search);
					this.lvSchichtModell.SortBy(chNr.Index, true);
					break;
				case Bezeichnung:
					this.query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aBezeichnung"}, search);
					this.lvSchichtModell.SortBy(chBezeichnung.Index, true);
					break;
				case MatchCode:
					this.query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aMatchCode"}, search);
					this.lvSchichtModell.SortBy(chMatch.Index, true);
					break;
				case Nummer:
					this.query+=WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aModellNummer"}, search);
					this.lvSchichtModell.SortBy(chNr.Index, true);
					break;
			}
			// Runs after the field condition so the range clauses follow it. Example: from 10 to
			// 20 appends and aModellNummer >= '10' and aModellNummer <= '20'.
			ErweiterungAbfragen();
			// Rows are collected first so the reader is read to the end and disposed before the
			// list view changes.
			ArrayList itemList = new ArrayList(1000);
		
			this.dbConn.GetDate();
			using(IDataReaderEx reader=dbConn.getResultReaderEx(sql+this.query))
			{
				while(reader.Read())
				{
					// One empty subitem per column, so every column Index used below exists.
					ListViewItem item=new ListViewItem(new string[this.lvSchichtModell.Columns.Count]);
					item.SubItems[chNr.Index].Text=reader.GetString("aModellNummer");
					item.SubItems[chMatch.Index].Text=reader.GetString("aMatchCode");
					item.SubItems[chBezeichnung.Index].Text=reader.GetString("aBezeichnung");
					// The record ID is kept in Tag, not in a column, for code that reads the
					// selected item.
					item.Tag=reader.GetInt32("SchichtModellID");
					itemList.Add(item);
				}
			}
			
			// Filled inside BeginUpdate/EndUpdate so the view redraws once rather than per row.
			this.lvSchichtModell.Items.Clear();
			this.lvSchichtModell.BeginUpdate();
			foreach(ListViewItem item in itemList)
			{
				this.lvSchichtModell.Items.Add(item);
			}
			this.lvSchichtModell.EndUpdate();
		}
		

		public void ErweiterungAbfragen()
		{
			if (extended==true)
			{
				//Anfangsnummer
				if (this.tbNummerVon.Text!="")
				{
					// Single quotes are doubled so the typed text stays inside the SQL string
					// literal; an empty box adds no bound.
					query = query + " and aModellNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";
				}
				//Endnummer
				if (this.tbNummerBis.Text!="")
				{
					query = query + " and aModellNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
				}
			}
		}

		public override void Erweitern()
		{
			// Hands the button to the base class handling of the extended area.
			base.OnErweitern(this.buErweitern);
		}

		

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			this.Erweitern();
		}

	
		#endregion

		#region InitializeComponent
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchichtModellSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cbZustand = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbNummerBis = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNummerVon = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.buErweitern = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbSchichtModell = new WindowsControlLibrary.FocusableGroupBox();
			this.lvSchichtModell = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chMatch = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbSchichtModell.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.cbZustand);
			this.gbSuche.Controls.Add(this.tbNummerBis);
			this.gbSuche.Controls.Add(this.tbNummerVon);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(864, 96);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			this.gbSuche.Enter += new System.EventHandler(this.gbSuche_Enter);
			// 
			// cbZustand
			// 
			this.cbZustand.Location = new System.Drawing.Point(88, 56);
			this.cbZustand.Name = "cbZustand";
			this.cbZustand.Size = new System.Drawing.Size(184, 24);
			this.cbZustand.TabIndex = 9;
			this.cbZustand.Text = "vorherige Version anzeigen";
			this.cbZustand.CheckedChanged += new System.EventHandler(this.cbZustand_CheckedChanged);
			// 
			// tbNummerBis
			// 
			this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerBis.Location = new System.Drawing.Point(624, 56);
			this.tbNummerBis.MaxLength = 100;
			this.tbNummerBis.Name = "tbNummerBis";
			this.tbNummerBis.Size = new System.Drawing.Size(96, 21);
			this.tbNummerBis.TabIndex = 12;
			// 
			// tbNummerVon
			// 
			this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerVon.Location = new System.Drawing.Point(448, 56);
			this.tbNummerVon.MaxLength = 100;
			this.tbNummerVon.Name = "tbNummerVon";
			this.tbNummerVon.Size = new System.Drawing.Size(96, 21);
			this.tbNummerVon.TabIndex = 11;
			this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(568, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 22);
			this.label2.TabIndex = 6;
			this.label2.Text = "Nr. bis:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(392, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 22);
			this.label1.TabIndex = 5;
			this.label1.Text = "Nr. von:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buErweitern
			// 
			this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErweitern.ImageIndex = 0;
			this.buErweitern.ImageList = this.imageList1;
			this.buErweitern.Location = new System.Drawing.Point(279, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(80, 24);
			this.buErweitern.TabIndex = 10;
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
			this.cobSuchArt.Location = new System.Drawing.Point(264, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.MaxLength = 100;
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(176, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 22);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gbSchichtModell);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 96);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(864, 520);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// gbSchichtModell
			// 
			this.gbSchichtModell.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.gbSchichtModell.Controls.Add(this.lvSchichtModell);
			this.gbSchichtModell.ForeColor = System.Drawing.Color.Black;
			this.gbSchichtModell.Location = new System.Drawing.Point(8, 12);
			this.gbSchichtModell.Name = "gbSchichtModell";
			this.gbSchichtModell.Size = new System.Drawing.Size(848, 500);
			this.gbSchichtModell.TabIndex = 5;
			this.gbSchichtModell.TabStop = false;
			this.gbSchichtModell.Text = "Schichtmodell";
			// 
			// lvSchichtModell
			// 
			this.lvSchichtModell.AllowColumnReorder = true;
			this.lvSchichtModell.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lvSchichtModell.BackColor = System.Drawing.SystemColors.Window;
			this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.chNr,
																							   this.chMatch,
																							   this.chBezeichnung});
			this.lvSchichtModell.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvSchichtModell.FullRowSelect = true;
			this.lvSchichtModell.GridLines = true;
			this.lvSchichtModell.HideSelection = false;
			this.lvSchichtModell.Location = new System.Drawing.Point(8, 17);
			this.lvSchichtModell.Name = "lvSchichtModell";
			this.lvSchichtModell.Protected = false;
			this.lvSchichtModell.Size = new System.Drawing.Size(832, 475);
			this.lvSchichtModell.TabIndex = 1;
			this.lvSchichtModell.UseCompatibleStateImageBehavior = false;
			this.lvSchichtModell.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			this.chNr.Width = 40;
			// 
			// chMatch
			// 
			this.chMatch.Text = "Matchcode";
			this.chMatch.Width = 102;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 150;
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
			// SchichtModellSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "SchichtModellSuchPanel";
			this.Size = new System.Drawing.Size(864, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.gbSchichtModell.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		private void gbSuche_Enter(object sender, System.EventArgs e)
		{
		}

		private void tbNummerVon_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void cbSchichtModell_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		#endregion

		public override void SucheBeginnen()
		{
			// Same guard and inputs as the control event handlers, for callers that start the
			// search directly.
			if(user!=null)
			{
				this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text, this.cbZustand.Checked);
			}

		}

		/// <summary>
		/// Returns the same list view as SchichtModellListView and ActiveListView.
		/// </summary>
		public FenvitoListView LvSchichtModell_Such
		{
			get{return lvSchichtModell;}
		}

		
	}
}
