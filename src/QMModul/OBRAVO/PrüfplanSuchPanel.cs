/*
 * Shows a searchable list of inspection plans. SucheBeginnen clears the list and, if a user is
 * set, hands the search text and the chosen field to AbfrageBeginnen. AbfrageBeginnen builds the
 * WHERE clause with SucheToolkit for one or both columns and limits it to kopienNummer 0. Each
 * matching row becomes a list item with the plan ID in its Tag, and the count label is updated at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Search panel for inspection plans; lists only plans with kopienNummer 0, so copies never
	/// appear.
	/// </summary>
	public class PrüfplanSuchPanel : SuchPanel
	{
		/// <summary>
		/// These untranslated strings are both the combo box entries and the switch labels, and
		/// AbfrageBeginnen compares them with cobSuchArt.Text.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Nummer = "Nummer";
		private const string Bezeichnung = "Bezeichnung";

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.FenvitoComboBox cobSuchArt;
		private WindowsControlLibrary.FenvitoTextBox tbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoListView lvPrüfpläne;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chGültigVon;
		private System.Windows.Forms.ColumnHeader chGültigBis;
		private System.Windows.Forms.ColumnHeader chVersion;
		private WindowsControlLibrary.FenvitoLabel lblDatensätze;
		private WindowsControlLibrary.FenvitoButton buErweitern;

		public PrüfplanSuchPanel()
		{
			InitializeComponent();

			// The three entries must match the case labels in AbfrageBeginnen exactly; any other
			// text falls to the default branch and matches every plan.
			cobSuchArt.Items.AddRange( new string[]{ PrüfplanSuchPanel.AlleFelder, PrüfplanSuchPanel.Nummer, PrüfplanSuchPanel.Bezeichnung } );
			cobSuchArt.SelectedItem = PrüfplanSuchPanel.AlleFelder;

			// Each change in the search box triggers a new search through OnBenutzereingabe.
			automatischeSuche = true;
			tbSuche.TextChanged += new EventHandler( OnBenutzereingabe );
		}

		/// <summary>
		/// Setting Text raises the TextChanged handler attached in the constructor when the value
		/// differs, so a preset starts a search just like typing. A null number clears the box.
		/// </summary>
		public void VorauswahlSetzen( string nummer )
		{
			if( nummer != null )
				tbSuche.Text = nummer;
			else
				tbSuche.Text = "".Translate();
		}

		/// <summary>
		/// The list is cleared before the user check, so without a current user the panel shows an
		/// empty list.
		/// </summary>
		public override void SucheBeginnen()
		{
			lvPrüfpläne.Items.Clear();

			if( user == null )
				return;

			// The displayed combo text picks the search field, and DropDownList style lets the
			// user choose only the three added entries.
			AbfrageBeginnen( tbSuche.Text, cobSuchArt.Text );
		}

		private void AbfrageBeginnen( string search, string art )
		{
			string where = "";
			string sql = "SELECT * FROM Pruefplan WHERE ";

			// An empty search term becomes "*" so that an empty box lists all plans instead of
			// none.
			if( search == "" )
				search = "*";

			if( art != null )
				switch( art )
				{
					case PrüfplanSuchPanel.AlleFelder:
						where += SucheToolkit.GetSuchString( new string[] { "aPruefplanNummer", "aBezeichnung" }, search );
						break;
					case PrüfplanSuchPanel.Nummer:
						where += SucheToolkit.GetSuchString( new string[] { "aPruefplanNummer" }, search );
						break;
					case PrüfplanSuchPanel.Bezeichnung:
						where += SucheToolkit.GetSuchString( new string[] { "aBezeichnung" }, search );
						break;
					default:
						where += " 1 = 1";
						break;
				}

            //Mengenpläne ausschliessen.
            where += " AND kopienNummer=0";

			using( IDataReaderEx reader = dbConn.getResultReaderEx( sql + where ) )
				while( reader.Read() )
				{
					// Each item starts with one empty subitem per column, so the column indexes
					// below are always valid and the status column stays blank.
					ListViewItem item = new ListViewItem( new string[ lvPrüfpläne.Columns.Count ] );
					// ColumnHeader.Index is the column's position in Columns (chNummer 0 through
					// chVersion 5), not its display position, so the right cells are filled even
					// after the user reorders columns.
					item.SubItems[ chNummer.Index ].Text = reader.GetString( "aPruefplanNummer" );
					item.SubItems[ chBezeichnung.Index ].Text = reader.GetString( "aBezeichnung" );

					FenvitoDate gültigVon = reader.GetFenvitoDate( "dateGueltigVon" );
					FenvitoDate gültigBis = reader.GetFenvitoDate( "dateGueltigBis" );
					// Missing validity dates leave the cell empty rather than showing a default
					// date.
					if( gültigVon != null )
						item.SubItems[ chGültigVon.Index ].Text = gültigVon.Date.ToShortDateString();
					if( gültigBis != null )
						item.SubItems[ chGültigBis.Index ].Text = gültigBis.Date.ToShortDateString();

					item.SubItems[chVersion.Index].Text = reader.GetString("vers");
					// The plan ID is kept in Tag so callers can load the selected plan with new
					// Prüfplan(id).
					item.Tag = reader.GetInt32( "pruefplanID" );
					lvPrüfpläne.Items.Add( item );
				}
			// The label counts the items just added, so a search that returns three rows shows
			// "Datensätze: 3".
			lblDatensätze.Text = "Datensätze: {0}".Translate(lvPrüfpläne.Items.Count);
		}

		public override void SuchfeldFokussieren()
		{
			// Select is called after Focus so the text box is also the active control.
			tbSuche.Focus();
			tbSuche.Select();
		}

		/// <summary>
		/// The SuchPanel base class reaches the result list through this property.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get { return lvPrüfpläne; }
		}

		private void buErweitern_Click( object sender, EventArgs e )
		{
			// The button is passed on to the base class's OnErweitern.
			OnErweitern( buErweitern );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// groupBox1 is added before gbSuche, and WinForms docks controls in reverse z-order.
		/// gbSuche therefore takes its 82-pixel top strip first, and the list fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new WindowsControlLibrary.FenvitoButton();
			this.lblDatensätze = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvPrüfpläne = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chGültigVon = new System.Windows.Forms.ColumnHeader();
			this.chGültigBis = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add( this.buErweitern );
			this.gbSuche.Controls.Add( this.lblDatensätze );
			this.gbSuche.Controls.Add( this.cobSuchArt );
			this.gbSuche.Controls.Add( this.tbSuche );
			this.gbSuche.Controls.Add( this.laSuche );
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point( 0, 0 );
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size( 768, 82 );
			this.gbSuche.TabIndex = 1;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point( 280, 48 );
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size( 96, 23 );
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.UseVisualStyleBackColor = true;
			this.buErweitern.Click += new System.EventHandler( this.buErweitern_Click );
			// 
			// lblDatensätze
			// 
			this.lblDatensätze.Location = new System.Drawing.Point( 8, 48 );
			this.lblDatensätze.Name = "lblDatensätze";
			this.lblDatensätze.Size = new System.Drawing.Size( 82, 21 );
			this.lblDatensätze.TabIndex = 2;
			this.lblDatensätze.Text = "Datensätze: 0";
			this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point( 280, 20 );
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size( 96, 23 );
			this.cobSuchArt.TabIndex = 1;
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point( 88, 20 );
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size( 184, 21 );
			this.tbSuche.TabIndex = 0;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point( 8, 20 );
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size( 80, 21 );
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add( this.lvPrüfpläne );
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point( 0, 82 );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size( 768, 534 );
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Prüfpläne";
			// 
			// lvPrüfpläne
			// 
			this.lvPrüfpläne.AllowColumnReorder = true;
			this.lvPrüfpläne.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrüfpläne.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
				this.chNummer,
				this.chBezeichnung,
				this.chStatus,
				this.chGültigVon,
				this.chGültigBis,
				this.chVersion} );
			this.lvPrüfpläne.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPrüfpläne.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrüfpläne.FullRowSelect = true;
			this.lvPrüfpläne.GridLines = true;
			this.lvPrüfpläne.HideSelection = false;
			this.lvPrüfpläne.Location = new System.Drawing.Point( 3, 17 );
			this.lvPrüfpläne.Name = "lvPrüfpläne";
			this.lvPrüfpläne.Protected = false;
			this.lvPrüfpläne.Size = new System.Drawing.Size( 762, 514 );
			this.lvPrüfpläne.TabIndex = 1;
			this.lvPrüfpläne.UseCompatibleStateImageBehavior = false;
			this.lvPrüfpläne.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			this.chNummer.Width = 61;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 180;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 88;
			// 
			// chGültigVon
			// 
			this.chGültigVon.Text = "Gültig von";
			this.chGültigVon.Width = 77;
			// 
			// chGültigBis
			// 
			this.chGültigBis.Text = "Gültig bis";
			this.chGültigBis.Width = 73;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			// 
			// PrüfplanSuchPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.groupBox1 );
			this.Controls.Add( this.gbSuche );
			this.Name = "PrüfplanSuchPanel";
			this.Size = new System.Drawing.Size( 768, 616 );
			this.gbSuche.ResumeLayout( false );
			this.gbSuche.PerformLayout();
			this.groupBox1.ResumeLayout( false );
			this.ResumeLayout( false );
		}
	}
}
