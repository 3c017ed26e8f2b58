/*
 * A WinForms user control that stacks a search group box above a group box holding four result
 * tabs: three list views for machines, workers and tools, and a tree for the overall view. The
 * constructor fills the search-kind combo box and gives the tree the current User. On Load the
 * control stores the designer height of the search box and collapses it, and the expand button
 * then toggles between the two heights. Setting User also takes the user's database connection
 * into dbConn, which the base class holds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PPS.Stammdaten
{
	/// <summary>
	/// Search panel whose results go to tabs for machines, workers, tools and an overall tree.
	/// </summary>
	public class RessourcenSuchPanel : WindowsControlLibrary.SuchPanel
	{
        /// <summary>
        /// These five texts are the only entries put into cobSuchArt, added in the constructor in
        /// the order all, customers, suppliers, date, number, so index 0 is always AlleBelege.
        /// </summary>
        private const string AlleBelege = "Alle Belege";
        private const string Lieferanten = "Lieferanten";
        private const string Kunden = "Kunden";
        private const string BelegNummer = "Belegnummer";
        private const string Datum = "Datum";

		/// <summary>
		/// Docked at the top with a designer height of 176; its height is the one value the expand
		/// button changes.
		/// </summary>
		private System.Windows.Forms.GroupBox gbSuche;
		public WindowsControlLibrary.FenvitoComboBox cobSuchArt;
		public WindowsControlLibrary.FenvitoTextBox tbSuche;
        private WindowsControlLibrary.FenvitoLabel laSuche;
		private WindowsControlLibrary.FenvitoTabControl tabControl1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Docked with Fill, so it takes the height left below gbSuche and its tab control grows
		/// when the search box collapses.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Starts as true only so that the toggle in Load flips it to the collapsed state.
        /// </summary>
        private bool extended=true;
		private System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.TabPage tpMaschinen;
		private System.Windows.Forms.TabPage tpWerkzeug;
		private System.Windows.Forms.TabPage tpMitarbeiter;
		/// <summary>
		/// The three list views and the tree each fill their own tab page.
		/// </summary>
		private WindowsControlLibrary.FenvitoListView lvMaschinen;
		private WindowsControlLibrary.FenvitoListView lvMitarbeiter;
		private WindowsControlLibrary.FenvitoListView lvWerkzeug;
		private PPS.Stammdaten.GesamtTreeView tvGesamt;
        /// <summary>
        /// Stays 0 until Load runs; expanding before Load would set gbSuche to zero height.
        /// </summary>
        private int originalHeight;
		public WindowsControlLibrary.FenvitoComboBox cobTyp;
		private WindowsControlLibrary.FenvitoLabel labelTyp;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoTextBox fenvitoTextBox1;
		private WindowsControlLibrary.FenvitoTextBox fenvitoTextBox2;
		private WindowsControlLibrary.FenvitoLabel label3;
		public WindowsControlLibrary.FenvitoComboBox fenvitoComboBox1;
		private WindowsControlLibrary.FenvitoLabel label4;
        private System.Windows.Forms.TabPage tpAlle;

		public RessourcenSuchPanel()
		{
			InitializeComponent();

            // The tree gets the User value the base holds at construction; the User setter below
            // does not update the tree later.
            tvGesamt.User = User;

			this.cobSuchArt.Items.Add(AlleBelege);
            this.cobSuchArt.Items.Add(Kunden);
            this.cobSuchArt.Items.Add(Lieferanten);
            this.cobSuchArt.Items.Add(Datum);
            this.cobSuchArt.Items.Add(BelegNummer);

			// Setting the index raises cobSuchArt_SelectedIndexChanged, which is wired in
			// InitializeComponent, so the items must be added first; index 0 needs at least one
			// item.
			this.cobSuchArt.SelectedIndex = 0;
		}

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
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RessourcenSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoComboBox1 = new WindowsControlLibrary.FenvitoComboBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoTextBox2 = new WindowsControlLibrary.FenvitoTextBox();
            this.fenvitoTextBox1 = new WindowsControlLibrary.FenvitoTextBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.labelTyp = new WindowsControlLibrary.FenvitoLabel();
            this.cobTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
            this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
            this.laSuche = new WindowsControlLibrary.FenvitoLabel();
            this.tabControl1 = new WindowsControlLibrary.FenvitoTabControl();
            this.tpMaschinen = new System.Windows.Forms.TabPage();
            this.lvMaschinen = new WindowsControlLibrary.FenvitoListView();
            this.tpMitarbeiter = new System.Windows.Forms.TabPage();
            this.lvMitarbeiter = new WindowsControlLibrary.FenvitoListView();
            this.tpWerkzeug = new System.Windows.Forms.TabPage();
            this.lvWerkzeug = new WindowsControlLibrary.FenvitoListView();
            this.tpAlle = new System.Windows.Forms.TabPage();
            this.tvGesamt = new PPS.Stammdaten.GesamtTreeView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpMaschinen.SuspendLayout();
            this.tpMitarbeiter.SuspendLayout();
            this.tpWerkzeug.SuspendLayout();
            this.tpAlle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.label4);
            this.gbSuche.Controls.Add(this.fenvitoComboBox1);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.fenvitoTextBox2);
            this.gbSuche.Controls.Add(this.fenvitoTextBox1);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.labelTyp);
            this.gbSuche.Controls.Add(this.cobTyp);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(416, 176);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 154);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 14);
            this.label4.TabIndex = 11;
            this.label4.Text = "Nr. von:";
            // 
            // fenvitoComboBox1
            // 
            this.fenvitoComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.fenvitoComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fenvitoComboBox1.Location = new System.Drawing.Point(288, 95);
            this.fenvitoComboBox1.Name = "fenvitoComboBox1";
            this.fenvitoComboBox1.Protected = false;
            this.fenvitoComboBox1.Size = new System.Drawing.Size(112, 23);
            this.fenvitoComboBox1.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.label3.Location = new System.Drawing.Point(224, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 14);
            this.label3.TabIndex = 9;
            this.label3.Text = "Untertyp";
            // 
            // fenvitoTextBox2
            // 
            this.fenvitoTextBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.fenvitoTextBox2.BackColor = System.Drawing.SystemColors.Window;
            this.fenvitoTextBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoTextBox2.Location = new System.Drawing.Point(288, 122);
            this.fenvitoTextBox2.Name = "fenvitoTextBox2";
            this.fenvitoTextBox2.Protected = false;
            this.fenvitoTextBox2.Size = new System.Drawing.Size(112, 21);
            this.fenvitoTextBox2.TabForwardHandling = true;
            this.fenvitoTextBox2.TabIndex = 8;
            this.fenvitoTextBox2.Text = "fenvitoTextBox2";
            // 
            // fenvitoTextBox1
            // 
            this.fenvitoTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.fenvitoTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoTextBox1.Location = new System.Drawing.Point(80, 123);
            this.fenvitoTextBox1.Name = "fenvitoTextBox1";
            this.fenvitoTextBox1.Protected = false;
            this.fenvitoTextBox1.Size = new System.Drawing.Size(128, 21);
            this.fenvitoTextBox1.TabForwardHandling = true;
            this.fenvitoTextBox1.TabIndex = 7;
            this.fenvitoTextBox1.Text = "fenvitoTextBox1";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.label2.Location = new System.Drawing.Point(224, 123);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 21);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 14);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            // 
            // labelTyp
            // 
            this.labelTyp.Location = new System.Drawing.Point(8, 90);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(32, 14);
            this.labelTyp.TabIndex = 4;
            this.labelTyp.Text = "Typ";
            // 
            // cobTyp
            // 
            this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTyp.Location = new System.Drawing.Point(80, 93);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.Protected = false;
            this.cobTyp.Size = new System.Drawing.Size(128, 23);
            this.cobTyp.TabIndex = 3;
            // 
            // buErweitern
            // 
            this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweitern.ImageIndex = 0;
            this.buErweitern.ImageList = this.imageList1;
            this.buErweitern.Location = new System.Drawing.Point(320, 63);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(80, 21);
            this.buErweitern.TabIndex = 2;
            this.buErweitern.Text = "Erweitert  ";
            this.buErweitern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(304, 31);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Protected = false;
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(80, 31);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Protected = false;
            this.tbSuche.Size = new System.Drawing.Size(224, 21);
            this.tbSuche.TabForwardHandling = true;
            this.tbSuche.TabIndex = 0;
            this.tbSuche.Text = "";
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 26);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(72, 14);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpMaschinen);
            this.tabControl1.Controls.Add(this.tpMitarbeiter);
            this.tabControl1.Controls.Add(this.tpWerkzeug);
            this.tabControl1.Controls.Add(this.tpAlle);
            this.tabControl1.Location = new System.Drawing.Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(410, 413);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.TabStop = false;
            // 
            // tpMaschinen
            // 
            this.tpMaschinen.Controls.Add(this.lvMaschinen);
            this.tpMaschinen.Location = new System.Drawing.Point(4, 24);
            this.tpMaschinen.Name = "tpMaschinen";
            this.tpMaschinen.Size = new System.Drawing.Size(402, 385);
            this.tpMaschinen.TabIndex = 4;
            this.tpMaschinen.Text = "Maschinen";
            // 
            // lvMaschinen
            // 
            this.lvMaschinen.AllowColumnReorder = true;
            this.lvMaschinen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMaschinen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaschinen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaschinen.FullRowSelect = true;
            this.lvMaschinen.GridLines = true;
            this.lvMaschinen.HideSelection = false;
            this.lvMaschinen.Location = new System.Drawing.Point(0, 0);
            this.lvMaschinen.MultiSelect = false;
            this.lvMaschinen.Name = "lvMaschinen";
            this.lvMaschinen.Protected = false;
            this.lvMaschinen.Size = new System.Drawing.Size(400, 382);
            this.lvMaschinen.TabIndex = 0;
            this.lvMaschinen.View = System.Windows.Forms.View.Details;
            // 
            // tpMitarbeiter
            // 
            this.tpMitarbeiter.Controls.Add(this.lvMitarbeiter);
            this.tpMitarbeiter.Location = new System.Drawing.Point(4, 22);
            this.tpMitarbeiter.Name = "tpMitarbeiter";
            this.tpMitarbeiter.Size = new System.Drawing.Size(402, 387);
            this.tpMitarbeiter.TabIndex = 6;
            this.tpMitarbeiter.Text = "Arbeitskräfte";
            // 
            // lvMitarbeiter
            // 
            this.lvMitarbeiter.AllowColumnReorder = true;
            this.lvMitarbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMitarbeiter.BackColor = System.Drawing.SystemColors.Window;
            this.lvMitarbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMitarbeiter.FullRowSelect = true;
            this.lvMitarbeiter.GridLines = true;
            this.lvMitarbeiter.HideSelection = false;
            this.lvMitarbeiter.Location = new System.Drawing.Point(0, 0);
            this.lvMitarbeiter.MultiSelect = false;
            this.lvMitarbeiter.Name = "lvMitarbeiter";
            this.lvMitarbeiter.Protected = false;
            this.lvMitarbeiter.Size = new System.Drawing.Size(400, 384);
            this.lvMitarbeiter.TabIndex = 0;
            this.lvMitarbeiter.View = System.Windows.Forms.View.Details;
            // 
            // tpWerkzeug
            // 
            this.tpWerkzeug.Controls.Add(this.lvWerkzeug);
            this.tpWerkzeug.Location = new System.Drawing.Point(4, 22);
            this.tpWerkzeug.Name = "tpWerkzeug";
            this.tpWerkzeug.Size = new System.Drawing.Size(402, 387);
            this.tpWerkzeug.TabIndex = 5;
            this.tpWerkzeug.Text = "Werkzeug";
            // 
            // lvWerkzeug
            // 
            this.lvWerkzeug.AllowColumnReorder = true;
            this.lvWerkzeug.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvWerkzeug.BackColor = System.Drawing.SystemColors.Window;
            this.lvWerkzeug.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvWerkzeug.FullRowSelect = true;
            this.lvWerkzeug.GridLines = true;
            this.lvWerkzeug.HideSelection = false;
            this.lvWerkzeug.Location = new System.Drawing.Point(0, 0);
            this.lvWerkzeug.MultiSelect = false;
            this.lvWerkzeug.Name = "lvWerkzeug";
            this.lvWerkzeug.Protected = false;
            this.lvWerkzeug.Size = new System.Drawing.Size(400, 384);
            this.lvWerkzeug.TabIndex = 0;
            this.lvWerkzeug.View = System.Windows.Forms.View.Details;
            // 
            // tpAlle
            // 
            this.tpAlle.Controls.Add(this.tvGesamt);
            this.tpAlle.Location = new System.Drawing.Point(4, 22);
            this.tpAlle.Name = "tpAlle";
            this.tpAlle.Size = new System.Drawing.Size(402, 387);
            this.tpAlle.TabIndex = 7;
            this.tpAlle.Text = "Gesamt";
            // 
            // tvGesamt
            // 
            this.tvGesamt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvGesamt.LabelEdit = true;
            this.tvGesamt.Location = new System.Drawing.Point(0, 0);
            this.tvGesamt.Name = "tvGesamt";
            this.tvGesamt.Size = new System.Drawing.Size(400, 384);
            this.tvGesamt.TabIndex = 0;
            this.tvGesamt.User = null;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 176);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(416, 440);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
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
            // RessourcenSuchPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.Name = "RessourcenSuchPanel";
            this.Size = new System.Drawing.Size(416, 616);
            this.Load += new System.EventHandler(this.BelegeSuchPanel_Load);
            this.gbSuche.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpMaschinen.ResumeLayout(false);
            this.tpMitarbeiter.ResumeLayout(false);
            this.tpWerkzeug.ResumeLayout(false);
            this.tpAlle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Only a setter is overridden here, so reading User still goes to the base class
		/// implementation.
		/// </summary>
		public override Benutzerverwaltung.User User
		{
			set
			{
				this.user = value;
				// A null user leaves the previous dbConn in place.
				if (value!=null) 
				{
					// dbConn is read from the assigned user, so the connection follows whichever
					// user was last set to a non-null value.
					this.dbConn = user.Datenbankverbindung;
				}
			}
		}

		#region Event-Handler
		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

        #region Events
		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
        #endregion

        /// <summary>
        /// Moves the keyboard focus to the search text box.
        /// </summary>
        public override void SuchfeldFokussieren() 
        {
            this.tbSuche.Focus();
        }

        public override void Listenwechsel()
        {
        }

        public override WindowsControlLibrary.FenvitoListView ActiveListView
        {
            get {
                // Callers get null from this property and must handle that.
                return null;
            }
        }

        private void ListeFüllen(string search)
        {
        }

		public void ErweiterungAbfragen()
		{
		}

		public void LieferantenSuche()
		{
		}

		public void KundenSuche()
		{
		}

		public override void SucheBeginnen()
		{
		}



		/// <summary>
		/// The collapsed height is the top edge of labelTyp, so the Typ, Untertyp and number rows
		/// are cut off while the search row and this button stay visible. With the designer layout
		/// labelTyp.Top is 90, so gbSuche shrinks from 176 to 90. The button ends at y 63 + 21 = 84
		/// and still fits.
		/// </summary>
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			// Each click flips the state; the button text and ImageIndex always follow the new
			// value of extended.
			this.extended = !this.extended;
			if (extended) 
			{
				this.gbSuche.Height = this.originalHeight;
				// The translated text replaces the designer text "Erweitert  ", which is only seen
				// before Load runs.
				this.buErweitern.Text = Fenvito.Globalization.Sprachtools.Translate("Verringern");
				this.buErweitern.ImageIndex = 1;
			}
			else 
			{
				// Moving labelTyp in the designer also moves the collapse line, because the height
				// is read from its Top each time.
				this.gbSuche.Height = this.labelTyp.Top;
				buErweitern.Text = Fenvito.Globalization.Sprachtools.Translate("Erweitern");
				this.buErweitern.ImageIndex = 0;
			}
		}

		/// <summary>
		/// The designer height must be stored before the first toggle, because expanding restores
		/// gbSuche to this value.
		/// </summary>
		private void BelegeSuchPanel_Load(object sender, System.EventArgs e)
		{
			this.originalHeight = this.gbSuche.Height;
			// extended starts as true, so this first toggle opens the panel in the non-extended
			// state with the "Erweitern" label and image 0.
			this.buErweitern_Click(null,null);
		}
	}
}
