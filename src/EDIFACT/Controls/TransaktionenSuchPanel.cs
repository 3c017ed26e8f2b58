/*
 * Shows a search panel that lists EDIFACT transactions in a virtual list view and exposes the
 * focused row's cells as string properties. SucheBeginnen builds a SQL join of transactions,
 * profiles and customers, hands it to the list view's Init together with the transaction ID key
 * column, and then reports the row count in lblInfo. Each property getter looks up its column
 * through the matching ColumnHeader field. This only works because the column order set in
 * InitializeComponent matches the field order of the SELECT.
 */
#region using

using System;
using System.Windows.Forms;

using WindowsControlLibrary;

using Fenvito.Globalization;
using Fenvito.Dal;

#endregion using

namespace EDIFACT.Controls
{
    public class TransaktionenSuchPanel : WindowsControlLibrary.SuchPanel
    {
        private System.Windows.Forms.GroupBox grpProfil;
        private WindowsControlLibrary.FenvitoVirtualListView lvProfil;
        private System.Windows.Forms.GroupBox grpSearch;
        private WindowsControlLibrary.FenvitoLabel lblInfo;
        private System.Windows.Forms.ComboBox cobFilter;
        private System.Windows.Forms.TextBox tbSearch;
        private WindowsControlLibrary.FenvitoLabel label1;
        private System.Windows.Forms.ColumnHeader lviID;
        private System.Windows.Forms.ColumnHeader lviDatum;
        private System.Windows.Forms.ColumnHeader lviProfil;
        private System.Windows.Forms.ColumnHeader lviStatus;
        private System.Windows.Forms.ColumnHeader lviGeschäftspartner;
        private System.Windows.Forms.ColumnHeader lviGeschäftspartnerID;
        private System.Windows.Forms.ColumnHeader lviProfilID;
        private System.Windows.Forms.ColumnHeader lviDateiName;
        private System.Windows.Forms.ColumnHeader lviExportDatum;
		private System.Windows.Forms.ColumnHeader lviNummer;
		private System.Windows.Forms.ColumnHeader lviBezeichnung;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Eigenschaften

		/// <summary>
		/// Returns the same list view as LvTransaktion, so logic in the SuchPanel base that works
		/// through ActiveListView operates on the transaction list.
		/// </summary>
		public override FenvitoListView ActiveListView 
		{
			get 
			{
				return lvProfil;
			}
		}

		public FenvitoVirtualListView LvTransaktion
		{
			get
			{
				return this.lvProfil;
			}
		}

		/// <summary>
		/// Each getter reads the focused row's cell at the header's Index, which is its position in
		/// Columns, not DisplayIndex, so user column reordering (AllowColumnReorder) does not
		/// change which cell is read; with no focused row it returns an empty string.
		/// </summary>
		public string Nummer
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviNummer.Index].Text;
				return "";
			}
		}

		public string Bezeichnung
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviBezeichnung.Index].Text;
				return "";
			}
		}

		public string TAID
		{
			get
			{
				// lviID is created first but added last to Columns, so its Index is 10 and this
				// reads the eleventh cell, the transaction ID selected last in the query.
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviID.Index].Text;
				return "";
			}
		}

		public string Datum
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviDatum.Index].Text;
				return "";
			}
		}

		public string ExportDatum
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviExportDatum.Index].Text;
				return "";
			}
		}

		public string Status
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviStatus.Index].Text;
				return "";
			}
		}

		public string ProfilID
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviProfilID.Index].Text;
				return "";
			}
		}

		public string ProfilName
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviProfil.Index].Text;
				return "";
			}
		}

		public string KundenNummer
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviGeschäftspartnerID.Index].Text;
				return "";
			}
		}

		public string KundenName
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviGeschäftspartner.Index].Text;
				return "";
			}
		}

		public string Datei
		{
			get
			{
				if(lvProfil.FocusedItem != null) return lvProfil.FocusedItem.SubItems[lviDateiName.Index].Text;
				return "";
			}
		}
		#endregion Eigenschaften
	
		/// <summary>
		/// InitializeComponent must run before any property is read, because every getter
		/// dereferences lvProfil and the column headers it creates.
		/// </summary>
		public TransaktionenSuchPanel()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		public void UpdateListViewItem(ListViewItem item, Transaktion ta)
		{
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal are designer components released; the base call follows so
			// child controls are disposed too.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpProfil = new System.Windows.Forms.GroupBox();
			this.lvProfil = new WindowsControlLibrary.FenvitoVirtualListView();
			this.lviID = new System.Windows.Forms.ColumnHeader();
			this.lviDatum = new System.Windows.Forms.ColumnHeader();
			this.lviStatus = new System.Windows.Forms.ColumnHeader();
			this.lviGeschäftspartnerID = new System.Windows.Forms.ColumnHeader();
			this.lviGeschäftspartner = new System.Windows.Forms.ColumnHeader();
			this.lviProfilID = new System.Windows.Forms.ColumnHeader();
			this.lviProfil = new System.Windows.Forms.ColumnHeader();
			this.lviExportDatum = new System.Windows.Forms.ColumnHeader();
			this.lviDateiName = new System.Windows.Forms.ColumnHeader();
			this.grpSearch = new System.Windows.Forms.GroupBox();
			this.lblInfo = new WindowsControlLibrary.FenvitoLabel();
			this.cobFilter = new System.Windows.Forms.ComboBox();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.lviNummer = new System.Windows.Forms.ColumnHeader();
			this.lviBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.grpProfil.SuspendLayout();
			this.grpSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpProfil
			// 
			this.grpProfil.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.grpProfil.Controls.Add(this.lvProfil);
			this.grpProfil.Location = new System.Drawing.Point(0, 96);
			this.grpProfil.Name = "grpProfil";
			this.grpProfil.Size = new System.Drawing.Size(368, 488);
			this.grpProfil.TabIndex = 4;
			this.grpProfil.TabStop = false;
			this.grpProfil.Text = "Transaktion";
			// 
			// lvProfil
			// 
			this.lvProfil.AllowColumnReorder = true;
			this.lvProfil.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lvProfil.BackColor = System.Drawing.SystemColors.Window;
			this.lvProfil.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.lviNummer,
																					   this.lviBezeichnung,
																					   this.lviDatum,
																					   this.lviStatus,
																					   this.lviGeschäftspartnerID,
																					   this.lviGeschäftspartner,
																					   this.lviProfilID,
																					   this.lviProfil,
																					   this.lviExportDatum,
																					   this.lviDateiName,
																					   this.lviID});
			this.lvProfil.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lvProfil.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvProfil.FullRowSelect = true;
			this.lvProfil.GridLines = true;
			this.lvProfil.HideSelection = false;
			this.lvProfil.Location = new System.Drawing.Point(8, 26);
			this.lvProfil.Name = "lvProfil";
			this.lvProfil.Protected = false;
			this.lvProfil.Size = new System.Drawing.Size(352, 358);
			this.lvProfil.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvProfil.TabIndex = 0;
			this.lvProfil.View = System.Windows.Forms.View.Details;
			// 
			// lviID
			// 
			this.lviID.Text = "ID";
			this.lviID.Width = 49;
			// 
			// lviDatum
			// 
			this.lviDatum.Text = "Datum";
			this.lviDatum.Width = 57;
			// 
			// lviStatus
			// 
			this.lviStatus.Text = "Status";
			this.lviStatus.Width = 49;
			// 
			// lviGeschäftspartnerID
			// 
			this.lviGeschäftspartnerID.Text = "Empfänger-Nr";
			this.lviGeschäftspartnerID.Width = 91;
			// 
			// lviGeschäftspartner
			// 
			this.lviGeschäftspartner.Text = "Empfänger";
			this.lviGeschäftspartner.Width = 82;
			// 
			// lviProfilID
			// 
			this.lviProfilID.Text = "ProfilID";
			this.lviProfilID.Width = 55;
			// 
			// lviProfil
			// 
			this.lviProfil.Text = "Profil";
			this.lviProfil.Width = 228;
			// 
			// lviExportDatum
			// 
			this.lviExportDatum.Text = "ExportDatum";
			// 
			// lviDateiName
			// 
			this.lviDateiName.Text = "Datei";
			this.lviDateiName.Width = 381;
			// 
			// grpSearch
			// 
			this.grpSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSearch.Controls.Add(this.lblInfo);
			this.grpSearch.Controls.Add(this.cobFilter);
			this.grpSearch.Controls.Add(this.tbSearch);
			this.grpSearch.Controls.Add(this.label1);
			this.grpSearch.Location = new System.Drawing.Point(0, 0);
			this.grpSearch.Name = "grpSearch";
			this.grpSearch.Size = new System.Drawing.Size(368, 96);
			this.grpSearch.TabIndex = 3;
			this.grpSearch.TabStop = false;
			this.grpSearch.Text = "Suche";
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.SystemColors.Control;
			this.lblInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblInfo.Location = new System.Drawing.Point(8, 72);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(240, 16);
			this.lblInfo.TabIndex = 3;
			// 
			// cobFilter
			// 
			this.cobFilter.ItemHeight = 15;
			this.cobFilter.Items.AddRange(new object[] {
														   "Alle Felder",
														   "Nr",
														   "Name",
														   "Typ"});
			this.cobFilter.Location = new System.Drawing.Point(264, 32);
			this.cobFilter.Name = "cobFilter";
			this.cobFilter.Size = new System.Drawing.Size(88, 23);
			this.cobFilter.TabIndex = 2;
			// 
			// tbSearch
			// 
			this.tbSearch.Location = new System.Drawing.Point(88, 32);
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size(168, 21);
			this.tbSearch.TabIndex = 1;
			this.tbSearch.Text = "*";
			// 
			// label1
			// 
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriff";
			// 
			// lviNummer
			// 
			this.lviNummer.Text = "Nummer";
			this.lviNummer.Width = 67;
			// 
			// lviBezeichnung
			// 
			this.lviBezeichnung.Text = "Bezeichnung";
			this.lviBezeichnung.Width = 87;
			// 
			// TransaktionenSuchPanel
			// 
			this.Controls.Add(this.grpProfil);
			this.Controls.Add(this.grpSearch);
			this.Name = "TransaktionenSuchPanel";
			this.Size = new System.Drawing.Size(368, 488);
			this.grpProfil.ResumeLayout(false);
			this.grpSearch.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void EmpfängerDatenEintragen()
		{
			for(int i=0; i<lvProfil.Items2.Count; i++)
			{
			}
		}

		/// <summary>
		/// Puts keyboard focus into the search term box, which starts out holding "*".
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSearch.Focus();
		}

		/// <summary>
		/// Builds the query from schema column names, then lets the list view load the rows; dbConn
		/// is refreshed from the user's current connection on every search.
		/// </summary>
		public override void SucheBeginnen()
		{
			dbConn = User.Datenbankverbindung;
			// The SELECT order (Nummer, Bezeichnung, Erstelldatum, Status, customer Nummer,
			// aFirm1, profile ID, profile name, Exportdatum, Dateiname, transaction ID) must match
			// the column order added to lvProfil, or the property getters return the wrong cells.
			string tableName = "SELECT " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.TableName+"."+Fenvito.Dal.Schema.Tables.Edifacttransaktionen.aNummer.ColumnName + ", " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.aBezeichnung.ColumnName + ", " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.dateErstelldatum.ColumnName + ", " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.aStatus.ColumnName+", "+
								Fenvito.Dal.Schema.Tables.Kunden.TableName+ "."+Fenvito.Dal.Schema.Tables.Kunden.Nummer.ColumnName+", "+Fenvito.Dal.Schema.Tables.Kunden.aFirm1.ColumnName+ ", " +
								Fenvito.Dal.Schema.Tables.Edifactprofil.EdifactprofilID.ColumnName+ ", " +Fenvito.Dal.Schema.Tables.Edifactprofil.aName.ColumnName + ", " + 
			                    Fenvito.Dal.Schema.Tables.Edifacttransaktionen.dateExportdatum.ColumnName+ ", " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.aDateiname.ColumnName
								+ ", " +Fenvito.Dal.Schema.Tables.Edifacttransaktionen.EdifacttransaktionenID.ColumnName+
			                    " FROM " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.TableName + ", " + Fenvito.Dal.Schema.Tables.Edifactprofil.TableName + ", "+Fenvito.Dal.Schema.Tables.Kunden+
			                    " WHERE " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.Profil.ColumnName + " = " + Fenvito.Dal.Schema.Tables.Edifactprofil.EdifactprofilID
			                    + " AND " + Fenvito.Dal.Schema.Tables.Kunden.TableName + "." + Fenvito.Dal.Schema.Tables.Kunden.KundenID.ColumnName
			                    + " = " + Fenvito.Dal.Schema.Tables.Edifacttransaktionen.TableName + "."+ Fenvito.Dal.Schema.Tables.Edifacttransaktionen.Kunde.ColumnName; 
			// Names the transaction ID column as the key the list view is given alongside the
			// query.
			string ColoumName = Fenvito.Dal.Schema.Tables.Edifacttransaktionen.EdifacttransaktionenID.ColumnName;

			lvProfil.Init(dbConn, tableName, ColoumName ,100);
			// Counts ActiveListView.Items after Init returns, and inserts the count into the
			// translated message through the {0} placeholder.
			lblInfo.Text = Sprachtools.Translate("{0} Transaktionen gefunden.", ActiveListView.Items.Count);
		}
	}
}
