/*
 * Shows the production orders linked to one resource in a virtual list that the user can filter
 * with checkboxes and date pickers. Fill builds SQL from a fixed join query plus one AND condition
 * per active filter. It hands that SQL to the list, and lvAuftrag_QueryItem then formats each row
 * from its data record. Every filter change calls Fill again. The context menu opens the order
 * dialog for the selected row and writes the returned order back into that row through
 * AuftragUpdate, matched by the order number tag. Nothing is loaded until Ressource is assigned
 * and Fill is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Betriebskalender;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace PPS.Ressourcen {
	/// <summary> 
	/// Auftragsverfolgung zeigt für eine Res alle Aufträge an, sortabel nach den wichtigen Zeitpunkten:
	/// - Wunschstart
	/// - Wunschende
	/// - spätester Start
	/// - Einsteuerdatum
	/// - frühestes Ende
	/// - Fertigstellungsdatum
	/// </summary>
	public class Auftragsverfolgung : UserControl, IProtectableControl {
		private WindowsControlLibrary.FenvitoLabel		laFertiggestellt;
		private WindowsControlLibrary.FenvitoDatePicker	ucEingesteuertAm;
		private WindowsControlLibrary.FenvitoLabel		laEinsteuernBis;
		private WindowsControlLibrary.FenvitoCheckBox	cbArchiv;
		private WindowsControlLibrary.FenvitoCheckBox	cbEingesteuert;
		private System.Windows.Forms.GroupBox			gbSuche;
		private WindowsControlLibrary.FenvitoDatePicker	ucFertiggestellt;
		private WindowsControlLibrary.FenvitoDatePicker	ucEinsteuernBis;
		private WindowsControlLibrary.FenvitoLabel		laWunschFertig;
		private WindowsControlLibrary.FenvitoDatePicker	ucWunschFertig;
		private WindowsControlLibrary.FenvitoDatePicker	ucWunschStart;
		private WindowsControlLibrary.FenvitoLabel		laWunschStart;
		private WindowsControlLibrary.FenvitoLabel		laEingesteuert;
        
		/// <summary>
		/// Filled by Fill and formatted row by row in lvAuftrag_QueryItem; each row's tag is its
		/// order number, which AuftragUpdate and the edit menu rely on.
		/// </summary>
		public WindowsControlLibrary.FenvitoVirtualListView LvAuftrag;
		/// <summary>
		/// Cells are addressed through each header's Index, which is set by the order of
		/// Columns.AddRange in InitializeComponent, so that order must stay in step with
		/// SetColumnTypes in the constructor.
		/// </summary>
		private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chAArt;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chSollMenge;
		private System.Windows.Forms.ColumnHeader chZusatzMenge;
		private System.Windows.Forms.ColumnHeader chWunschstart;
		private System.Windows.Forms.ColumnHeader chWunschende;
		private System.Windows.Forms.ColumnHeader chEinsteuernbis;
		private System.Windows.Forms.ColumnHeader chEingesteuern;
		private System.Windows.Forms.ColumnHeader chFruehester;
		private System.Windows.Forms.ColumnHeader chSpaetester;
		private System.Windows.Forms.ColumnHeader chFertig;

		private System.ComponentModel.Container components;
		private System.Windows.Forms.ContextMenu cmAuftrag;
		private System.Windows.Forms.MenuItem miAuftragEdit;
        
		/// <summary>
		/// Set through Ressource; its RessourcenHeaderID is written into the WHERE clause of
		/// FesteQuery, and while it is null Fill does nothing.
		/// </summary>
		private IRessourcenInterface ressource;
		
		/// <summary>
		/// Backing field for aktEinrichtung; null until the first read.
		/// </summary>
		private WindowsControlLibrary.FenvitoEinrichtung fenvitoEinrichtung;

		/// <summary>
		/// The setup record is fetched on first use and then cached for the lifetime of the
		/// control.
		/// </summary>
		private WindowsControlLibrary.FenvitoEinrichtung aktEinrichtung {
			// A null result from GetEinrichtung is not kept, so the next read fetches the setup
			// record again.
			get {
				if (fenvitoEinrichtung == null)
					return fenvitoEinrichtung = FenvitoEinrichtung.GetEinrichtung();
				else
					return fenvitoEinrichtung;
			}
		}

		/// <summary>
		/// InitializeComponent must run first, because the following lines use the controls it
		/// creates.
		/// </summary>
		public Auftragsverfolgung() {
			InitializeComponent();

			// The filter controls are set unprotected so the user can still filter when the list
			// is protected; Protected only toggles the list itself.
			this.cbArchiv.Protected = false;
			this.cbEingesteuert.Protected = false;
			this.ucWunschStart.Protected = false;
			this.ucWunschFertig.Protected = false;
			this.ucEingesteuertAm.Protected = false;
			this.ucFertiggestellt.Protected = false;
			this.ucEinsteuernBis.Protected = false;

			// One type per column, in the order the columns are added in InitializeComponent;
			// adding, removing or reordering a column needs the matching change here.
			this.LvAuftrag.SetColumnTypes(default(FenvitoColumnTypes), FenvitoColumnTypes.Text, FenvitoColumnTypes.Text, FenvitoColumnTypes.Doubles, FenvitoColumnTypes.Doubles, FenvitoColumnTypes.Longs, FenvitoColumnTypes.Longs, FenvitoColumnTypes.Longs, FenvitoColumnTypes.Longs, FenvitoColumnTypes.Longs, FenvitoColumnTypes.Longs, FenvitoColumnTypes.Longs);
		}

		/// <summary>
		/// Decimal places for quantities in AuftragUpdate, read from the cached setup record; for
		/// example 2 gives the format "n2", so 12.5 becomes 12.50, with separators following the
		/// current culture.
		/// </summary>
		private int Nachkommastellen {
			get { return aktEinrichtung.MengenAngabenNKS_PPS; }
		}

		/// <summary>
		/// Only the list is switched; the filter checkboxes and date pickers keep the state set in
		/// the constructor.
		/// </summary>
		public bool Protected {
			get {return LvAuftrag.Protected;}
			set { LvAuftrag.Protected = value; }
		}

		/// <summary>
		/// Assigning a resource does not reload the list; Fill has to be called afterwards.
		/// </summary>
		public IRessourcenInterface Ressource {
			get { return ressource; }
			set { ressource = value; }
		}

		/// <summary>
		/// DISTINCT is needed because the joins yield one row per operation, own-work line and
		/// resource assignment, so an order with several operations on this resource would
		/// otherwise be listed several times. Callers must ensure ressource is set; Fill checks
		/// this.
		/// </summary>
		private string FesteQuery() {
			// The WHERE test on rh discards rows where the left joins found no resource, so orders
			// without any operation assigned to this resource are not listed.
			return
				"SELECT DISTINCT fa.aAuftragnummer, fa.eArt, fa.eStatus, fa.fpSollMenge, fa.fpZusatzmenge, fa.dateWunschStart, fa.dateWunschFertig, fa.dateEinzusteuernBis, fa.dateEingesteuert, fa.dateFruehester, fa.dateSpaetester, fa.dateFertiggestellt, fa.fpSollmengeWE, fa.fpZusatzmengeWE " +
				"FROM fertigungsauftrag as fa " +
				"LEFT JOIN Techposition as tp ON fa.TechnologieID = tp.TechnologieID " +
				"LEFT JOIN Arbeitsgang as ag ON tp.KomponentID = ag.ArbeitsgangID " +
				"LEFT JOIN Eigenleistung as el ON ag.ArbeitsgangID = el.ArbeitsgangID " +
				"LEFT JOIN EigenleistungRessZuo as elz ON el.EigenleistungID = elz.EigenleistungID " +
				"LEFT JOIN RessourcenHeader as rh ON elz.RessourcenHeaderID = rh.RessourcenHeaderID " +
				"WHERE rh.RessourcenHeaderID = "+ressource.RessourcenHeaderID;
		}

		/// <summary>
		/// Each active filter adds an AND condition to the fixed query; with nothing set, all
		/// orders of the resource are listed.
		/// </summary>
		private string CreateQueryForFill() {
			string feste = this.FesteQuery();
			string variable = "";
			// A checked box means archived orders are hidden, as its label says.
			if(cbArchiv.Checked == true)
				variable += " AND bArchiv = 0";
			if(cbEingesteuert.Checked == true)
				variable += " AND fa.eStatus = " + Fertigungsaufträge.Enum.FertigungsauftragStatus.Eingesteuert.ID;
			// Only the date part of each picker is used. The desired start is a lower bound;
			// desired end and release deadline are upper bounds, both inclusive.
			if(ucWunschStart.FenvitoValue != null)
				variable += " AND dateWunschStart >= '"+DB_Connection.DateTimeToDBString(ucWunschStart.FenvitoValue.Date)+"'";
			if(ucWunschFertig.FenvitoValue != null)
				variable += " AND dateWunschFertig <= '"+DB_Connection.DateTimeToDBString(ucWunschFertig.FenvitoValue.Date)+"'";
			// These two filters match one exact day rather than a range.
			if(ucFertiggestellt.FenvitoValue != null)
				variable += " AND dateFertiggestellt = '"+DB_Connection.DateTimeToDBString(ucFertiggestellt.FenvitoValue.Date)+"'";
			if(ucEingesteuertAm.FenvitoValue != null)
				variable += " AND dateEingesteuert = '"+DB_Connection.DateTimeToDBString(ucEingesteuertAm.FenvitoValue.Date)+"'";
			if(ucEinsteuernBis.FenvitoValue != null)
				variable += " AND dateEinzusteuernBis <= '"+DB_Connection.DateTimeToDBString(ucEinsteuernBis.FenvitoValue.Date)+"'";

			// Filters combine with AND; for example, hiding archived orders together with a
			// desired start of 1 March lists only non-archived orders whose desired start is on or
			// after that day.
			return feste + variable;
		}

		/// <summary>
		/// Nothing is loaded while no resource is assigned. The order number is the key column, and
		/// it becomes the row tag used by FindByTag and the edit menu.
		/// </summary>
		public void Fill() {
			if(ressource != null) {
				string sql = CreateQueryForFill();
				// The list runs the query itself and calls lvAuftrag_QueryItem to fill the cells
				// of each row from its record.
				this.LvAuftrag.Init(User.Current.Datenbankverbindung, sql, "aAuftragNummer",200);
			}	
		}
	
		/// <summary>
		/// Disposes the designer container when called from Dispose(), then lets the base class
		/// release the child controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Designer generierter Code
		/// <summary>
		/// Designer-generated layout; the ContentChanged handlers wired here are what make every
		/// checkbox and date picker call Fill.
		/// </summary>
		private void InitializeComponent(){
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.LvAuftrag = new WindowsControlLibrary.FenvitoVirtualListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chAArt = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chSollMenge = new System.Windows.Forms.ColumnHeader();
			this.chZusatzMenge = new System.Windows.Forms.ColumnHeader();
			this.chWunschstart = new System.Windows.Forms.ColumnHeader();
			this.chWunschende = new System.Windows.Forms.ColumnHeader();
			this.chEinsteuernbis = new System.Windows.Forms.ColumnHeader();
			this.chEingesteuern = new System.Windows.Forms.ColumnHeader();
			this.chFruehester = new System.Windows.Forms.ColumnHeader();
			this.chSpaetester = new System.Windows.Forms.ColumnHeader();
			this.chFertig = new System.Windows.Forms.ColumnHeader();
			this.cmAuftrag = new System.Windows.Forms.ContextMenu();
			this.miAuftragEdit = new System.Windows.Forms.MenuItem();
			this.ucFertiggestellt = new WindowsControlLibrary.FenvitoDatePicker();
			this.laFertiggestellt = new WindowsControlLibrary.FenvitoLabel();
			this.ucEinsteuernBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.laEinsteuernBis = new WindowsControlLibrary.FenvitoLabel();
			this.laWunschFertig = new WindowsControlLibrary.FenvitoLabel();
			this.ucWunschFertig = new WindowsControlLibrary.FenvitoDatePicker();
			this.ucWunschStart = new WindowsControlLibrary.FenvitoDatePicker();
			this.laWunschStart = new WindowsControlLibrary.FenvitoLabel();
			this.ucEingesteuertAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.laEingesteuert = new WindowsControlLibrary.FenvitoLabel();
			this.cbArchiv = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbEingesteuert = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.LvAuftrag);
			this.gbSuche.Controls.Add(this.ucFertiggestellt);
			this.gbSuche.Controls.Add(this.laFertiggestellt);
			this.gbSuche.Controls.Add(this.ucEinsteuernBis);
			this.gbSuche.Controls.Add(this.laEinsteuernBis);
			this.gbSuche.Controls.Add(this.laWunschFertig);
			this.gbSuche.Controls.Add(this.ucWunschFertig);
			this.gbSuche.Controls.Add(this.ucWunschStart);
			this.gbSuche.Controls.Add(this.laWunschStart);
			this.gbSuche.Controls.Add(this.ucEingesteuertAm);
			this.gbSuche.Controls.Add(this.laEingesteuert);
			this.gbSuche.Controls.Add(this.cbArchiv);
			this.gbSuche.Controls.Add(this.cbEingesteuert);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(600, 500);
			this.gbSuche.TabIndex = 6;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Aufträge";
			// 
			// LvAuftrag
			// 
			this.LvAuftrag.AllowColumnReorder = true;
			this.LvAuftrag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.LvAuftrag.BackColor = System.Drawing.SystemColors.Window;
			this.LvAuftrag.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.chNummer,
																						this.chAArt,
																						this.chStatus,
																						this.chSollMenge,
																						this.chZusatzMenge,
																						this.chWunschstart,
																						this.chWunschende,
																						this.chEinsteuernbis,
																						this.chEingesteuern,
																						this.chFruehester,
																						this.chSpaetester,
																						this.chFertig});
			this.LvAuftrag.ContextMenu = this.cmAuftrag;
			this.LvAuftrag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.LvAuftrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LvAuftrag.FullRowSelect = true;
			this.LvAuftrag.GridLines = true;
			this.LvAuftrag.HideSelection = false;
			this.LvAuftrag.Location = new System.Drawing.Point(3, 120);
			this.LvAuftrag.Name = "LvAuftrag";
			this.LvAuftrag.Protected = false;
			this.LvAuftrag.Size = new System.Drawing.Size(594, 377);
			this.LvAuftrag.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.LvAuftrag.TabIndex = 8;
			this.LvAuftrag.UseCompatibleStateImageBehavior = false;
			this.LvAuftrag.View = System.Windows.Forms.View.Details;
			this.LvAuftrag.QueryItem += new WindowsControlLibrary.QueryItemHandler(this.lvAuftrag_QueryItem);
			this.LvAuftrag.SelectedIndexChanged += new System.EventHandler(this.lvAuftrag_SelectedIndexChanged);
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nummer";
			this.chNummer.Width = 70;
			// 
			// chAArt
			// 
			this.chAArt.Text = "Art";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chSollMenge
			// 
			this.chSollMenge.Text = "Sollmenge";
			this.chSollMenge.Width = 80;
			// 
			// chZusatzMenge
			// 
			this.chZusatzMenge.Text = "Zusatzmenge";
			this.chZusatzMenge.Width = 90;
			// 
			// chWunschstart
			// 
			this.chWunschstart.Text = "Wunschstart";
			this.chWunschstart.Width = 90;
			// 
			// chWunschende
			// 
			this.chWunschende.Text = "Wunschende";
			this.chWunschende.Width = 90;
			// 
			// chEinsteuernbis
			// 
			this.chEinsteuernbis.Text = "Einsteuern bis";
			this.chEinsteuernbis.Width = 90;
			// 
			// chEingesteuern
			// 
			this.chEingesteuern.Text = "Eingest. am";
			this.chEingesteuern.Width = 90;
			// 
			// chFruehester
			// 
			this.chFruehester.Text = "Frühest. Ende";
			this.chFruehester.Width = 90;
			// 
			// chSpaetester
			// 
			this.chSpaetester.Text = "Spätest. Beginn";
			this.chSpaetester.Width = 90;
			// 
			// chFertig
			// 
			this.chFertig.Text = "Fertig. am";
			this.chFertig.Width = 90;
			// 
			// cmAuftrag
			// 
			this.cmAuftrag.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miAuftragEdit});
			// 
			// miAuftragEdit
			// 
			this.miAuftragEdit.Index = 0;
			this.miAuftragEdit.Text = "Auftrag bearbeiten";
			this.miAuftragEdit.Click += new System.EventHandler(this.miAuftragEdit_Click);
			// 
			// ucFertiggestellt
			// 
			this.ucFertiggestellt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucFertiggestellt.Location = new System.Drawing.Point(368, 88);
			this.ucFertiggestellt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucFertiggestellt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucFertiggestellt.Name = "ucFertiggestellt";
			this.ucFertiggestellt.Size = new System.Drawing.Size(86, 20);
			this.ucFertiggestellt.TabIndex = 48;
			this.ucFertiggestellt.TabStop = false;
			this.ucFertiggestellt.ContentChanged += new System.EventHandler(this.ucWunschStart_ContentChanged);
			// 
			// laFertiggestellt
			// 
			this.laFertiggestellt.AutoSize = true;
			this.laFertiggestellt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laFertiggestellt.Location = new System.Drawing.Point(272, 92);
			this.laFertiggestellt.Name = "laFertiggestellt";
			this.laFertiggestellt.Size = new System.Drawing.Size(58, 15);
			this.laFertiggestellt.TabIndex = 47;
			this.laFertiggestellt.Text = "fertig. am";
			this.laFertiggestellt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucEinsteuernBis
			// 
			this.ucEinsteuernBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucEinsteuernBis.Location = new System.Drawing.Point(368, 64);
			this.ucEinsteuernBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucEinsteuernBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucEinsteuernBis.Name = "ucEinsteuernBis";
			this.ucEinsteuernBis.Size = new System.Drawing.Size(88, 20);
			this.ucEinsteuernBis.TabIndex = 43;
			this.ucEinsteuernBis.ContentChanged += new System.EventHandler(this.ucWunschStart_ContentChanged);
			// 
			// laEinsteuernBis
			// 
			this.laEinsteuernBis.AutoSize = true;
			this.laEinsteuernBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laEinsteuernBis.Location = new System.Drawing.Point(272, 68);
			this.laEinsteuernBis.Name = "laEinsteuernBis";
			this.laEinsteuernBis.Size = new System.Drawing.Size(86, 15);
			this.laEinsteuernBis.TabIndex = 46;
			this.laEinsteuernBis.Text = "einsteuern bis";
			this.laEinsteuernBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWunschFertig
			// 
			this.laWunschFertig.AutoSize = true;
			this.laWunschFertig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laWunschFertig.Location = new System.Drawing.Point(16, 92);
			this.laWunschFertig.Name = "laWunschFertig";
			this.laWunschFertig.Size = new System.Drawing.Size(80, 15);
			this.laWunschFertig.TabIndex = 45;
			this.laWunschFertig.Text = "Wunschende";
			this.laWunschFertig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucWunschFertig
			// 
			this.ucWunschFertig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucWunschFertig.Location = new System.Drawing.Point(112, 88);
			this.ucWunschFertig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucWunschFertig.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucWunschFertig.Name = "ucWunschFertig";
			this.ucWunschFertig.Size = new System.Drawing.Size(88, 20);
			this.ucWunschFertig.TabIndex = 41;
			this.ucWunschFertig.TabStop = false;
			this.ucWunschFertig.ContentChanged += new System.EventHandler(this.ucWunschStart_ContentChanged);
			// 
			// ucWunschStart
			// 
			this.ucWunschStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucWunschStart.Location = new System.Drawing.Point(112, 64);
			this.ucWunschStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucWunschStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucWunschStart.Name = "ucWunschStart";
			this.ucWunschStart.Size = new System.Drawing.Size(86, 20);
			this.ucWunschStart.TabIndex = 39;
			this.ucWunschStart.TabStop = false;
			this.ucWunschStart.ContentChanged += new System.EventHandler(this.ucWunschStart_ContentChanged);
			// 
			// laWunschStart
			// 
			this.laWunschStart.AutoSize = true;
			this.laWunschStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laWunschStart.Location = new System.Drawing.Point(16, 68);
			this.laWunschStart.Name = "laWunschStart";
			this.laWunschStart.Size = new System.Drawing.Size(76, 15);
			this.laWunschStart.TabIndex = 44;
			this.laWunschStart.Text = "Wunschstart";
			this.laWunschStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucEingesteuertAm
			// 
			this.ucEingesteuertAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucEingesteuertAm.Location = new System.Drawing.Point(368, 40);
			this.ucEingesteuertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucEingesteuertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucEingesteuertAm.Name = "ucEingesteuertAm";
			this.ucEingesteuertAm.Size = new System.Drawing.Size(88, 20);
			this.ucEingesteuertAm.TabIndex = 42;
			this.ucEingesteuertAm.TabStop = false;
			this.ucEingesteuertAm.ContentChanged += new System.EventHandler(this.ucWunschStart_ContentChanged);
			// 
			// laEingesteuert
			// 
			this.laEingesteuert.AutoSize = true;
			this.laEingesteuert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laEingesteuert.Location = new System.Drawing.Point(272, 44);
			this.laEingesteuert.Name = "laEingesteuert";
			this.laEingesteuert.Size = new System.Drawing.Size(72, 15);
			this.laEingesteuert.TabIndex = 40;
			this.laEingesteuert.Text = "eingest. am";
			this.laEingesteuert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbArchiv
			// 
			this.cbArchiv.Checked = true;
			this.cbArchiv.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbArchiv.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbArchiv.Location = new System.Drawing.Point(16, 16);
			this.cbArchiv.Name = "cbArchiv";
			this.cbArchiv.Size = new System.Drawing.Size(208, 24);
			this.cbArchiv.TabIndex = 17;
			this.cbArchiv.Text = "archivierte Aufträge ausblenden";
			this.cbArchiv.ContentChanged += new System.EventHandler(this.cbArchiv_ContentChanged);
			// 
			// cbEingesteuert
			// 
			this.cbEingesteuert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbEingesteuert.Location = new System.Drawing.Point(16, 36);
			this.cbEingesteuert.Name = "cbEingesteuert";
			this.cbEingesteuert.Size = new System.Drawing.Size(232, 24);
			this.cbEingesteuert.TabIndex = 18;
			this.cbEingesteuert.Text = "nur eingesteuerte Aufträge anzeigen";
			this.cbEingesteuert.ContentChanged += new System.EventHandler(this.cbArchiv_ContentChanged);
			// 
			// Auftragsverfolgung
			// 
			this.Controls.Add(this.gbSuche);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.Name = "Auftragsverfolgung";
			this.Size = new System.Drawing.Size(600, 500);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Vom Designer generierter Code

		/// <summary>
		/// Columns are read by name from the record produced by the Fill query, so renaming a
		/// column in FesteQuery needs the matching change here; for example, an order type with
		/// short code X and order number 1234 shows as X1234.
		/// </summary>
		private void lvAuftrag_QueryItem(System.Windows.Forms.ListViewItem lvi, WindowsControlLibrary.Data.DataRecordEx dr) {
			// The order type's short code and the order number are joined with no separator.
			lvi.SubItems[chNummer.Index].Text = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).Kürzel+ dr.GetInt32("aAuftragNummer");
			// The type is looked up by ID again, this time for its display text.
			lvi.SubItems[chAArt.Index].Text = FertigungsauftragArt.GetByID(dr.GetInt32("eArt")).ToString();
			lvi.SubItems[chStatus.Index].Text = FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus")).ToString();
			// Quantities are shown here with the minimal number of decimals, while AuftragUpdate
			// uses the configured fixed number of decimals, so an edited row can look different
			// until the next Fill.
			lvi.SubItems[chSollMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(WindowsControlLibrary.WE.GetWertEinheit(dr, "fpSollMenge").Wert);
			lvi.SubItems[chZusatzMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(WindowsControlLibrary.WE.GetWertEinheit(dr, "fpZusatzmenge").Wert);

			// Each date cell follows the same pattern: a null date gets the translated empty
			// string, so the cell is blanked rather than left as it was.
			if (dr.GetFenvitoDate("dateWunschStart") != null)
				lvi.SubItems[chWunschstart.Index].Text = dr.GetFenvitoDate("dateWunschStart").Date.ToShortDateString();
			else
				lvi.SubItems[chWunschstart.Index].Text = Sprachtools.Translate("");

			if (dr.GetFenvitoDate("dateWunschFertig") != null)
				lvi.SubItems[chWunschende.Index].Text = dr.GetFenvitoDate("dateWunschFertig").Date.ToShortDateString();
			else
				lvi.SubItems[chWunschende.Index].Text = Sprachtools.Translate("");

			if (dr.GetFenvitoDate("dateEinzusteuernBis") != null)
				lvi.SubItems[chEinsteuernbis.Index].Text = dr.GetFenvitoDate("dateEinzusteuernBis").Date.ToShortDateString();
			else
				lvi.SubItems[chEinsteuernbis.Index].Text = Sprachtools.Translate("");

			if (dr.GetFenvitoDate("dateEingesteuert") != null)
				lvi.SubItems[chEingesteuern.Index].Text = dr.GetFenvitoDate("dateEingesteuert").Date.ToShortDateString();
			else
				lvi.SubItems[chEingesteuern.Index].Text = Sprachtools.Translate("");

			if (dr.GetFenvitoDate("dateFruehester") != null)
				lvi.SubItems[chFruehester.Index].Text = dr.GetFenvitoDate("dateFruehester").Date.ToShortDateString();
			else
				lvi.SubItems[chFruehester.Index].Text = Sprachtools.Translate("");

			if (dr.GetFenvitoDate("dateSpaetester") != null)
				lvi.SubItems[chSpaetester.Index].Text = dr.GetFenvitoDate("dateSpaetester").Date.ToShortDateString();
			else
				lvi.SubItems[chSpaetester.Index].Text = Sprachtools.Translate("");

			if (dr.GetFenvitoDate("dateFertiggestellt") != null)
				lvi.SubItems[chFertig.Index].Text = dr.GetFenvitoDate("dateFertiggestellt").Date.ToShortDateString();
			else
				lvi.SubItems[chFertig.Index].Text = Sprachtools.Translate("");
		}

		/// <summary>
		/// Every filter change reruns the whole query and reloads the list.
		/// </summary>
		private void cbArchiv_ContentChanged(object sender, System.EventArgs e) {
			// Also wired to cbEingesteuert, so both checkboxes reload the list the same way.
			this.Fill();
		}

		/// <summary>
		/// Wired to all five date pickers in InitializeComponent.
		/// </summary>
		private void ucWunschStart_ContentChanged(object sender, System.EventArgs e) {
			this.Fill();
		}

		private void miAuftragEdit_Click(object sender, System.EventArgs e) {
			// The row tag holds the order number and is passed to the dialog as a string. The row
			// is refreshed only when the dialog returns a chosen order.
			if(LvAuftrag.SelectedItems.Count == 0)
				return;
			// The dialog is disposed when the block ends, after AuftragUpdate has read the chosen
			// order from it.
			using(Fertigungsaufträge.FertigungsauftragFormular frm = new FertigungsauftragFormular(false, LvAuftrag.SelectedItems[0].Tag.ToString(), null)) {
				// Modal: the row update below runs only after the dialog has been closed.
				frm.ShowDialog();
				if(frm.GewählterAuftrag != null) {
					this.AuftragUpdate(frm.GewählterAuftrag);
				}
			}
		}
		
		/// <summary>
		/// Only the row with the matching order number is updated, and only when it is still
		/// loaded. The number column is left unchanged. A date that is null on the order leaves the
		/// old cell text in place instead of clearing it. The row is not checked against the active
		/// filters again, so it stays visible until the next Fill.
		/// </summary>
		private void AuftragUpdate(Fertigungsaufträge.Fertigungsauftrag fa) {
			// FindByTag matches the order number against the row tags set from the key column
			// passed to Init in Fill; null means the row is not among the loaded rows.
			ListViewItem lvi = LvAuftrag.FindByTag(fa.AuftragNummer);
			if(lvi != null) {
				lvi.SubItems[chAArt.Index].Text = fa.Art.ToString();
				lvi.SubItems[chStatus.Index].Text = fa.Status.ToString();
				// Example: with Nachkommastellen 3, a quantity of 5 shows as 5.000 here, while
				// lvAuftrag_QueryItem formats the same value with the minimal number of decimals.
				lvi.SubItems[chSollMenge.Index].Text = fa.Sollmenge.ToString("n"+Nachkommastellen);
				lvi.SubItems[chZusatzMenge.Index].Text = fa.Zusatzmenge.ToString("n"+Nachkommastellen);
				//Wunschstart
				if(fa.WunschStart != null)
					lvi.SubItems[chWunschstart.Index].Text = fa.WunschStart.Date.ToShortDateString();
				//wunschende
				if(fa.WunschFertig != null)
					lvi.SubItems[chWunschende.Index].Text = fa.WunschFertig.Date.ToShortDateString();
				//einsteuerbis
				if(fa.EinzusteuernBis != null)
					lvi.SubItems[chEinsteuernbis.Index].Text = fa.EinzusteuernBis.Date.ToShortDateString();
				//eingesteuert
				if(fa.EingesteuertAm != null)
					lvi.SubItems[chEingesteuern.Index].Text = fa.EingesteuertAm.Date.ToShortDateString();
				//frühester Fertigungstermin
				if(fa.FruehestensFertigAm != null)
					lvi.SubItems[chFruehester.Index].Text = fa.FruehestensFertigAm.Date.ToShortDateString();
				//spätester Anfang
				if(fa.SpaetestensBeginnAm != null)
					lvi.SubItems[chSpaetester.Index].Text = fa.SpaetestensBeginnAm.Date.ToShortDateString();
				//fertiggestellt
				if(fa.FertiggestelltAm != null)
					lvi.SubItems[chFertig.Index].Text = fa.FertiggestelltAm.Date.ToShortDateString();
			}
		}

		//Event um (bei nicht geschütztem Formular) Men'eintrag "Auftragsbearbeiten" anzuzeigen 	
		private void lvAuftrag_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Editing is offered only when the list is unprotected and at least one row is
			// selected.
			if(this.Protected == false && this.LvAuftrag.SelectedItems.Count > 0) {
				// Protected is checked only when the selection changes, so changing it later
				// leaves the menu item as it is until the next selection change.
				miAuftragEdit.Visible = true;
			}
			else {
				miAuftragEdit.Visible = false;
			}
		}
	}
}
