/*
 * Shows the stored XML schemas in a virtual list view and lets the user narrow the list by a
 * search text and a field choice. SucheBeginnen() runs SchemaSuche, which fetches the connection
 * into dbConn and loads every schema whose bIsExport matches IsExport. After that, each edit of
 * the search box builds a filtered query through SucheToolkit for the field picked in cobFilter
 * and reloads lvMuster. IsExport must be set before SucheBeginnen(), because both queries read
 * _isExport when they run. lblInfo shows the number of rows found.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using System.Resources;
using Fenvito;
using Fenvito.Globalization;

namespace XMLExport.Dialoge
{
  	public class XMLSchemaSuchPanel : SuchPanel
  	{
  
  		private System.ComponentModel.Container components;
		private FenvitoLabel label1;
		private System.Windows.Forms.TextBox tbSearch;
		private System.Windows.Forms.ComboBox cobFilter;
		private FenvitoLabel lblInfo;
		private System.Windows.Forms.GroupBox grpSchema;
		private System.Windows.Forms.ColumnHeader lviNummer;
		private FenvitoVirtualListView lvMuster;
		private System.Windows.Forms.ColumnHeader lviName;
		private System.Windows.Forms.ColumnHeader lviModul;
		private System.Windows.Forms.ColumnHeader lviArt;
		private System.Windows.Forms.GroupBox grpSearch;
		// namen der Felder in der ComboBox cobFilter
		private const string Alle = "Alle Felder";
		private const string SchemaName = "Name";
		private const string Art = "Art";

		public bool IsExport
		{
			get
			{
				return _isExport;
			}
			set
			{
				_isExport = value;
			}
		}
		/// <summary>
		/// Defaults to export schemas unless a caller sets IsExport to false before the search
		/// starts.
		/// </summary>
		private bool _isExport = true;



		#region Konstruktor/Destructor
		public XMLSchemaSuchPanel()
		{
			InitializeComponent();
			
			// These three entries are the case labels of the switch in SucheBeginnen(string,
			// string), so the item texts and the cases must stay equal.
			cobFilter.Items.Add(Alle);
			cobFilter.Items.Add(SchemaName);
			cobFilter.Items.Add(Art);
			cobFilter.Text = Alle;
		}

		protected override void Dispose(bool disposing)
		{
    	if(disposing)
      	{
        	if (components != null)
         	{
         		components.Dispose();
         	}
     	}
     	base.Dispose(disposing);
		}
		#endregion
		#region methoden

		public override void SuchfeldFokussieren()
		{
			
			tbSearch.Focus();
		}
		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get
			{
				return lvMuster;
			}
		}
		public FenvitoListView MusterListView
		{
			get{return lvMuster;}
		}

		public override void SucheBeginnen()
		{
			SchemaSuche();
		}

		#endregion

		#region Vom Code-Generator verwalteter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.grpSearch = new System.Windows.Forms.GroupBox();
			this.lblInfo = new WindowsControlLibrary.FenvitoLabel();
			this.cobFilter = new System.Windows.Forms.ComboBox();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.grpSchema = new System.Windows.Forms.GroupBox();
			this.lvMuster = new WindowsControlLibrary.FenvitoVirtualListView();
			this.lviNummer = new System.Windows.Forms.ColumnHeader();
			this.lviName = new System.Windows.Forms.ColumnHeader();
			this.lviModul = new System.Windows.Forms.ColumnHeader();
			this.lviArt = new System.Windows.Forms.ColumnHeader();
			this.grpSearch.SuspendLayout();
			this.grpSchema.SuspendLayout();
			this.SuspendLayout();
			
			// 
			// grpSearch
			// 
			this.grpSearch.Controls.Add(this.lblInfo);
			this.grpSearch.Controls.Add(this.cobFilter);
			this.grpSearch.Controls.Add(this.tbSearch);
			this.grpSearch.Controls.Add(this.label1);
			this.grpSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpSearch.Location = new System.Drawing.Point(0, 0);
			this.grpSearch.Name = "grpSearch";
			this.grpSearch.Size = new System.Drawing.Size(472, 88);
			this.grpSearch.TabIndex = 0;
			this.grpSearch.TabStop = false;
			this.grpSearch.Text = "Suche";
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.SystemColors.Info;
			this.lblInfo.Location = new System.Drawing.Point(8, 64);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(264, 16);
			this.lblInfo.TabIndex = 3;
			// 
			// cobFilter
			// 
			this.cobFilter.Location = new System.Drawing.Point(280, 32);
			this.cobFilter.Name = "cobFilter";
			this.cobFilter.Size = new System.Drawing.Size(104, 23);
			this.cobFilter.TabIndex = 2;
			// 
			// tbSearch
			// 
			this.tbSearch.Location = new System.Drawing.Point(88, 32);
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size(176, 21);
			this.tbSearch.TabIndex = 1;
			this.tbSearch.Text = "*";
			this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriff";
			// 
			// grpSchema
			// 
			this.grpSchema.Controls.Add(this.lvMuster);
			this.grpSchema.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpSchema.Location = new System.Drawing.Point(0, 88);
			this.grpSchema.Name = "grpSchema";
			this.grpSchema.Size = new System.Drawing.Size(472, 552);
			this.grpSchema.TabIndex = 1;
			this.grpSchema.TabStop = false;
			this.grpSchema.Text = "Muster";
			// 
			// lvMuster
			// 
			this.lvMuster.AllowColumnReorder = true;
			this.lvMuster.BackColor = System.Drawing.SystemColors.Window;
			this.lvMuster.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																							 this.lviNummer,
																																							 this.lviName,
																																							 this.lviModul,
																																							 this.lviArt});
			this.lvMuster.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvMuster.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lvMuster.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvMuster.FullRowSelect = true;
			this.lvMuster.GridLines = true;
			this.lvMuster.HideSelection = false;
			this.lvMuster.Location = new System.Drawing.Point(3, 17);
			this.lvMuster.Name = "lvMuster";
			this.lvMuster.Protected = false;
			this.lvMuster.Size = new System.Drawing.Size(466, 532);
			this.lvMuster.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvMuster.TabIndex = 0;
			this.lvMuster.View = System.Windows.Forms.View.Details;
			// 
			// lviNummer
			// 
			this.lviNummer.Text = "Nr.";
			this.lviNummer.Width = 33;
			// 
			// lviName
			// 
			this.lviName.Text = SchemaName;
			this.lviName.Width = 125;
			// 
			// lviModul
			// 
			this.lviModul.Text = "Modul";
			this.lviModul.Width = 116;
			// 
			// lviArt
			// 
			this.lviArt.Text = Art;
			this.lviArt.Width = 126;
			// 
			// XMLSchemaSuchPanel
			// 
			this.Controls.Add(this.grpSchema);
			this.Controls.Add(this.grpSearch);
			this.Extended = true;
			this.Name = "XMLSchemaSuchPanel";
			this.Size = new System.Drawing.Size(472, 640);
			this.grpSearch.ResumeLayout(false);
			this.grpSchema.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	
		private void SchemaSuche()
		{
			// The bool is concatenated through its ToString(), so the SQL ends in "True" or
			// "False".
			string sql = "select s.XMLSchemaID, s.aSchemaName, s.aModul, s.aArt FROM xmlschema s "
				+ "WHERE s.bIsExport = " + _isExport;
			// dbConn is assigned here. Until this runs, text changes do not trigger a search.
			dbConn = User.Datenbankverbindung;
			lvMuster.Init(dbConn,sql, "XMLSchemaID", 500);
			// The count is taken right after Init, so it reflects the rows loaded by this query.
			DisplayCounter(lvMuster.Items.Count);
    
		}

		private void lvMuster_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			lblInfo.Text = Sprachtools.Translate("Das Schema {0} gewählt.", lvMuster.SelectedItems[0].SubItems[1].Text);
			
			
		}
		

		private void tbSearch_TextChanged(object sender, System.EventArgs e)
		{
			// A null SelectedItem matches no case label and falls to the default branch, which
			// searches all fields.
			SucheBeginnen(tbSearch.Text, (string)cobFilter.SelectedItem);
			// The counter is refreshed even when the search returned early because dbConn was
			// still null.
			DisplayCounter(lvMuster.Items.Count);
		}

		private void SucheBeginnen(string filter, string felder)
		{
			if(dbConn == null)
				return;
			// An empty search text is treated as "*", which matches everything.
			if(filter == "")
				filter = "*";
			string sql = "select s.XMLSchemaID, s.aSchemaName, s.aModul, s.aArt, s.bIsExport FROM xmlschema s "
				+ "WHERE ";
			switch(felder)
			{
				// "Alle Felder" and any unknown field name both search the name and Art columns
				// together.
				case Alle: default: sql += SucheToolkit.GetSuchString(new string[]{"s.aSchemaName", "s.aArt",}, filter); break;
				case SchemaName: sql += SucheToolkit.GetSuchString(new string[] {"s.aSchemaName"}, filter); break;
				case Art: sql +=SucheToolkit.GetSuchString(new string[]{"s.aArt"}, filter); break;
			}
			
			// Every search is limited to export or import schemas, according to IsExport.
			sql += " and s.bIsExport = " + _isExport;
			// Uses the same key column and the same 500 as SchemaSuche.
			lvMuster.Init(dbConn, sql, "XMLSchemaID", 500);
		}

		#region Info-Label

		/// <summary>
		/// The suffix is "s" only when the count is 1. It fills {1} in the translated text.
		/// </summary>
		private void DisplayCounter(int count)
		{
			string s = "";
			// For example, a count of 1 gives "s", while 0 or 3 gives an empty suffix.
			if(count == 1)
				s = "s";
			lblInfo.Text = Sprachtools.Translate("{0} gespeicherte{1} Muster gefunden", count.ToString(), s);
		}
		#endregion
	
	}
}
