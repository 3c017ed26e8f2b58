/*
 * Shows a search panel that lists Prüfaufträge matching a search term in one chosen field, or in
 * all fields. The constructor fills the field chooser and wires typing to the base class's input
 * handler. SucheBeginnen clears the list and calls AbfrageBeginnen. That method builds a WHERE
 * clause through SucheToolkit, runs the query on the inherited connection and turns each row into
 * a list item. Each item gets an icon and tooltip from its Gültig-bis date, and its Tag holds the
 * record ID. Callers reach the list through ActiveListView.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;

namespace QMModul.OBRAVO
{
    /// <summary>
    /// Summary description for PrüfauftragSuchPanel.
    /// </summary>
    public class PrüfauftragSuchPanel : SuchPanel
	{
		#region Icon-Konstanten

		/// <summary>
		/// Indexes into imageList, which the designer assigns as the list's SmallImageList;
		/// AbfrageBeginnen sets ImageIndex from these.
		/// </summary>
		private const int ImageIndexGW = 0;
		private const int ImageIndexYW = 1;
		private const int ImageIndexGR = 2;
		private const int ImageIndexYR = 3;
		private const int ImageIndexWR = 4;
		private const int ImageIndexGG = 5;
		private const int ImageIndexWG = 6;
		private const int ImageIndexYG = 7;

		#endregion

		#region Suchart-Konstanten

		/// <summary>
		/// These texts are both the entries shown in cobSuchArt and the case labels in
		/// AbfrageBeginnen, so changing one text changes both.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Nummer = "Nummer";
		private const string Bezeichnung = "Bezeichnung";
		private const string GültigVon = "Gültig von";
		private const string GültigBis = "Gültig bis";
		private const string Version = "Version";
		private const string Prüfer = "Prüfer";
		private const string Status = "Status";
		private const string Prüfling = "Prüfling";

		#endregion

        private FenvitoLabel lblDatensätze;
        private FenvitoButton buErweitern;
        private ColumnHeader chPrüfer;
		private GroupBox groupBox1;
        private FenvitoListView lvPrüfaufträge;
        private ColumnHeader chNummer;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chStatus;
        private ColumnHeader chGültigVon;
        private ColumnHeader chGültigBis;
        private ColumnHeader chVersion;
        private GroupBox gbSuche;
        private FenvitoComboBox cobSuchArt;
        private FenvitoTextBox tbSuche;
        private FenvitoLabel laSuche;
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;

        public PrüfauftragSuchPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            

            // Suchartenliste einstellen
            string[] filter =
            {
                AlleFelder,
                Nummer,
                Bezeichnung,
                GültigVon,
                GültigBis,
                Version,
                Prüfer,
                Status,
            };
            // The combo box is a DropDownList, so its Text is always one of these entries and
            // matches a case in AbfrageBeginnen.
            cobSuchArt.Items.AddRange(filter);
            cobSuchArt.SelectedItem = AlleFelder;
            // Both automatischeSuche and OnBenutzereingabe belong to the base class, which decides
            // when typing leads to a new search.
            automatischeSuche = true;

            tbSuche.TextChanged += new EventHandler(OnBenutzereingabe);
        }

        public void VorauswahlSetzen(string nummer)
        {
            // A null number is replaced by a translated text, so a null is never assigned to the
            // text box.
            tbSuche.Text = nummer != null ? nummer : Sprachtools.Translate("");
        }

        /// <summary>
		/// searches the database for matches and shows the matches in the listView
        /// </summary>
        public override void SucheBeginnen()
        {
            // The list is cleared even when no user is set, so without a user the list stays empty
            // and the record count label is not refreshed.
            lvPrüfaufträge.Items.Clear();
			if (user != null)
			{
                AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
			}
        }

		/// <summary>
		/// searches for Prüfaufträge and fills the resultlist with the matches
		/// </summary>
		private void AbfrageBeginnen(string search, string art)
		{
			string queryString = "";
			string sqlSelect = @"SELECT pa.*, CONCAT(aVName,' ',aName) AS personalname FROM Pruefauftrag pa LEFT JOIN Personal pers ON pers.persID=pa.prueferID WHERE ";
			IDataReaderEx result;
			ListViewItem item;
			FenvitoDate gültigVon, gültigBis;
			
			// An empty term is passed on as "*" so that SucheToolkit always receives a non-empty
			// search term.
			if (search == "")
			{
                search = "*";
			}

			switch(art)
			{
				// Searches the number, version, description, both date columns and the tester's
				// full name, which is built the same way as in the SELECT.
				case AlleFelder:
					queryString += SucheToolkit.GetSuchString(new string[]
                    {
                        "aPruefauftragNummer", 
                        "vers", 
                        "aBezeichnung", 
                        "dateGueltigVon", 
                        "dateGueltigBis",
                        "CONCAT(aVName,' ',aName)"
                    }, search);
					break;
				case Nummer:
                    queryString += SucheToolkit.GetSuchString(new string[]
                    { 
                        "aPruefauftragNummer",
                    }, search);
					break;
				case Bezeichnung:
					queryString += SucheToolkit.GetSuchString(new string[]
					{ 
                        "aBezeichnung"
					}, search);
					break;
                case Prüfer:
					queryString += SucheToolkit.GetSuchString(new string[]
					{ 
                        "CONCAT(aVName,' ',aName)"
					}, search);
					break;
						
				case GültigVon:
					// A term such as a date typed by the user is converted to the database date
					// format. If parsing fails, the exception is ignored and the raw text is
					// searched unchanged.
					try
					{
						search = DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch(Exception)
					{} // do nothing (maybe the user just entered something invalid)

                    queryString += SucheToolkit.GetSuchString(new string[]
					{
						"dateGueltigVon"
					}, search);
					break;
				
				case GültigBis:
					try
					{
						search = DB_Connection.DateTimeToDBString(DateTime.Parse(search));
					}
					catch(Exception)
					{} // do nothing (maybe the user just entered something invalid)

                    queryString += SucheToolkit.GetSuchString(new string[]
					{
						"dateGueltigBis"
					}, search);
					break;
				
				case Version:
                    queryString += SucheToolkit.GetSuchString(new string[]
					{ 
						"vers"
					}, search);
					break;
				
				case Status:
					try
					{
						search = ((int)Enum.Parse(typeof(PrüfauftragStatus), search)).ToString();
					}
					catch{} // do nothing
                    queryString += SucheToolkit.GetSuchString(new string[]
					{
						"eStatus"
					}, search);
					break;
                    
				default:
					// Any selection without its own case yields an always-true condition, so the
					// query returns every Prüfauftrag.
					queryString += " 1 = 1";
					break;
			}

            result = dbConn.getResultReaderEx(sqlSelect + queryString);
			try
			{
				while(result.Read())
				{
					// Creates one empty subitem per column so that each field can be set by its
					// ColumnHeader.Index, whatever the column order.
					item = new ListViewItem(new string[lvPrüfaufträge.Columns.Count]);
                    item.SubItems[chNummer.Index].Text = result.GetString("aPruefauftragNummer");
                    item.SubItems[chBezeichnung.Index].Text = result.GetString("aBezeichnung");
					gültigVon = result.GetFenvitoDate("dateGueltigVon");
					gültigBis = result.GetFenvitoDate("dateGueltigBis");
					if(gültigVon != null)
                        item.SubItems[chGültigVon.Index].Text = gültigVon.Date.ToShortDateString();
					if(gültigBis != null)
					{
                        item.SubItems[chGültigBis.Index].Text = gültigBis.Date.ToShortDateString();
						// Compares today's date from the database with Gültig bis. An earlier day
						// gets ImageIndexGW, the same day gets ImageIndexYW, and a later day gets
						// ImageIndexWR. A row without Gültig bis gets ImageIndexGW and no tooltip.
						if(dbConn.GetDateTime().Date < gültigBis.Date) // Der PA ist gültig
						{
							item.ImageIndex = ImageIndexGW;
							item.ToolTipText = Sprachtools.Translate("Der Prüfauftrag ist gültig.");
						}
						else if(dbConn.GetDateTime().Date == gültigBis.Date)	// Der PA soll heute geprüft werden
						{
							item.ImageIndex = ImageIndexYW;
							item.ToolTipText = Sprachtools.Translate("Der Prüfauftrag soll heute geprüft werden!");
						}
						else if(dbConn.GetDateTime().Date > gültigBis.Date) // Der PA hätte schon geprüft werden sollen
						{
							item.ImageIndex = ImageIndexWR;
							item.ToolTipText = Sprachtools.Translate("Der Prüfauftrag hätte bereits geprüft werden sollen!");
						}
					}
					else
					{
						item.ImageIndex = ImageIndexGW;
					}
					
                    item.SubItems[chVersion.Index].Text = result.GetString("vers");
                    item.SubItems[chStatus.Index].Text = Enum.GetName(typeof(PrüfauftragStatus), result.GetInt32("eStatus"));
                    item.SubItems[chPrüfer.Index].Text = result.GetString("personalname");
					// The Tag carries pruefauftragID so that code reading ActiveListView can find
					// the record behind a selected row.
					item.Tag = result.GetInt32("pruefauftragID");
					lvPrüfaufträge.Items.Add(item);
				}
                lblDatensätze.Text = Sprachtools.Translate("Datensätze: {0}", lvPrüfaufträge.Items.Count);
			}
			finally
			{
				// The reader is disposed even if filling a row throws.
				if (result != null)
					result.Dispose();
			}
		}

        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
            // Select runs after Focus.
            tbSuche.Select();
        }

        public override FenvitoListView ActiveListView
        {
			get { return lvPrüfaufträge; }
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfauftragSuchPanel));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvPrüfaufträge = new WindowsControlLibrary.FenvitoListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chPrüfer = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chGültigVon = new System.Windows.Forms.ColumnHeader();
			this.chGültigBis = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new WindowsControlLibrary.FenvitoButton();
			this.lblDatensätze = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvPrüfaufträge);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 82);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(768, 534);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Prüfaufträge";
			// 
			// lvPrüfaufträge
			// 
			this.lvPrüfaufträge.AllowColumnReorder = true;
			this.lvPrüfaufträge.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrüfaufträge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chPrüfer,
            this.chStatus,
            this.chGültigVon,
            this.chGültigBis,
            this.chVersion});
			this.lvPrüfaufträge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPrüfaufträge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrüfaufträge.FullRowSelect = true;
			this.lvPrüfaufträge.GridLines = true;
			this.lvPrüfaufträge.HideSelection = false;
			this.lvPrüfaufträge.Location = new System.Drawing.Point(3, 17);
			this.lvPrüfaufträge.Name = "lvPrüfaufträge";
			this.lvPrüfaufträge.Protected = false;
			this.lvPrüfaufträge.Size = new System.Drawing.Size(762, 514);
			this.lvPrüfaufträge.SmallImageList = this.imageList;
			this.lvPrüfaufträge.TabIndex = 1;
			this.lvPrüfaufträge.UseCompatibleStateImageBehavior = false;
			this.lvPrüfaufträge.View = System.Windows.Forms.View.Details;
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
			// chPrüfer
			// 
			this.chPrüfer.Text = "Prüfer";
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
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.lblDatensätze);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(768, 82);
			this.gbSuche.TabIndex = 10;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 48);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 3;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.UseVisualStyleBackColor = true;
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// lblDatensätze
			// 
			this.lblDatensätze.Location = new System.Drawing.Point(8, 48);
			this.lblDatensätze.Name = "lblDatensätze";
			this.lblDatensätze.Size = new System.Drawing.Size(82, 21);
			this.lblDatensätze.TabIndex = 2;
			this.lblDatensätze.Text = "Datensätze: 0";
			this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 20);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 20);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 0;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 20);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 21);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PrüfauftragSuchPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "PrüfauftragSuchPanel";
			this.Size = new System.Drawing.Size(768, 616);
			this.groupBox1.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Passes the button to the base class's OnErweitern.
        /// </summary>
        private void buErweitern_Click(object sender, EventArgs e)
        {
            OnErweitern(buErweitern);
        }
		}

}
