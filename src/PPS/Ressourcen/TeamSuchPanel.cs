/*
 * Searches teams in the ArbeitskraftGruppe table and shows the matches in lvTeam. Changes to the
 * search text or search mode call AbfrageBeginnen, which joins a fixed SELECT prefix, a search
 * condition from SucheToolkit and, when enabled, number-range conditions that ErweiterungAbfragen
 * appends to the shared query field, then refills the list. The expand button resizes the upper
 * group box and turns the range filter on; the Load handler saves the full height first and then
 * collapses the box once. The nichtzugeordnete flag, set by the checkbox or by
 * NichtzugeordneteAnzeigen, limits the query to teams whose ID is not used as a TeamID by any
 * Arbeitskraft row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Zusammenfassung für TeamSuchPanel.
	/// </summary>
	public class TeamSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// Each constant is used both as a combo entry and as a switch label in AbfrageBeginnen.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string MatchCode = "Matchcode";
		private const string Nummer = "Nummer";
		private System.Windows.Forms.GroupBox gbSuche;
		public WindowsControlLibrary.FenvitoComboBox cobSuchArt;
		public WindowsControlLibrary.FenvitoTextBox tbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buErweitern;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private FenvitoLabel labelTyp;
		private FenvitoLabel label1;
		private FenvitoLabel label2;
		private FenvitoLabel label3;
		public FenvitoComboBox cobGruppeBis;
		private FenvitoTextBox tbNummerBis;
		private FenvitoTextBox tbNummerVon;
		public FenvitoComboBox cobGruppeVon;
		/// <summary>
		/// click stays false until buErweitern_Click first runs. extended starts true and flips on
		/// each click, so after the Load click it is false.
		/// </summary>
		private bool click=false;
		private bool extended=true;
		private ColumnHeader chNr;
		private ColumnHeader chMatch;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chStatus;
		/// <summary>
		/// Holds only the conditions that follow the SELECT prefix, not the full statement.
		/// </summary>
		public string query=null;
		private FenvitoCheckBox cbTeam;
		private FocusableGroupBox gbTeam;
		private FenvitoListView lvTeam;
		private bool nichtzugeordnete = false;

		/// <summary>
		/// The combo entries must equal the constants, because AbfrageBeginnen switches on the
		/// selected text.
		/// </summary>
		public TeamSuchPanel():base()
		{
			InitializeComponent();
			cobSuchArt.Items.Add(AlleFelder);
			cobSuchArt.Items.Add(MatchCode);
			cobSuchArt.Items.Add(Bezeichnung);
			cobSuchArt.Items.Add(Nummer);
			// Setting SelectedIndex raises SelectedIndexChanged before User is assigned below; the
			// user check in the handlers skips that early query.
			cobSuchArt.SelectedIndex=0;
			// One column type for each of the four list columns: Nr., Matchcode, Bezeichnung and
			// Status.
			lvTeam.SetColumnTypes(new FenvitoColumnTypes[] {FenvitoColumnTypes.String,FenvitoColumnTypes.String,FenvitoColumnTypes.String,FenvitoColumnTypes.String});
			this.User = Benutzerverwaltung.User.Current;
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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

		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			// Handlers can fire while the panel is still being built and no user is set yet.
			if (user == null) return;
			AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (user == null) return;
			AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text);
		}
		public override void SuchfeldFokussieren() 
		{
			tbSuche.Focus();
		}

		public override void Listenwechsel()
		{
			// The list gets focus only while its group box is marked active; otherwise the call
			// does nothing.
			if (gbTeam.Activated) lvTeam.Focus();
		}
		
		
		public override FenvitoListView ActiveListView
		{
			get
			{
				return lvTeam;
			}
		}
        /// <summary>
        /// Anpassung Team nach 
        /// Ressourcenteam
        /// </summary>
		public void AbfrageBeginnen(string search, string Art)
		{
            // Without a connection nothing is queried and the list keeps its current items.
            if (dbConn == null) { return; }
            // Both prefixes end in "AND ", so the search condition appended later completes the
            // WHERE clause. The "1=1" lets every added condition start with AND. With
            // nichtzugeordnete set, a group whose ID appears as a non-null TeamID is left out.
            string Ressourcenteam;

            if (nichtzugeordnete)
                Ressourcenteam = "SELECT ArbeitskraftGruppenID," +
                    "aGruppenNummer,aBezeichnung,aMatchCode," +
                    "eStatus " +
                    "FROM ArbeitskraftGruppe " +
                    "WHERE 1=1 " +
                    "AND ArbeitskraftGruppenID NOT IN (SELECT TeamID FROM Arbeitskraft WHERE TeamID IS NOT NULL) " +
                    "AND ";
            else
                Ressourcenteam = "SELECT ArbeitskraftGruppenID," +
                                 "aGruppenNummer,aBezeichnung,aMatchCode," +

                                 "eStatus " +
                                 "FROM ArbeitskraftGruppe " +
                                 "WHERE 1=1 AND ";
			// An empty search box is passed on as the wildcard "*", so it lists every team.
			if( search == "") search ="*";

			// Reset on every call, because ErweiterungAbfragen appends its range conditions to
			// this field.
			query = "";
			// Art chooses the columns that GetSuchString matches the search text against.
			// AlleFelder passes all three columns, and each other mode passes one.
			switch (Art)
			{
				case AlleFelder:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aGruppenNummer","aBezeichnung","aMatchCode"}, search);
					break;

				case Bezeichnung:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aBezeichnung"}, search);
					break;

				case MatchCode:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aMatchCode"}, search);
					break;

				case Nummer:
					query += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] {"aGruppenNummer"}, search);
					break;
			}
			// The number range applies only after the button has been clicked once. The Load
			// handler makes that click, so after loading the range follows the expanded state.
			if (extended && click) this.ErweiterungAbfragen();

			// Rows are collected first so that the list is cleared only after the reader has
			// finished.
			ArrayList liste = new ArrayList(1000);

            // The using block disposes the reader even if reading throws, and that happens before
            // the list is touched.
            using (IDataReaderEx dr = this.dbConn.getResultReaderEx(Ressourcenteam + query))
			{
				while (dr.Read())
				{
					// The array is sized to the column count, so every SubItems index used below
					// exists.
					ListViewItem lvi = new ListViewItem(new string[this.lvTeam.Columns.Count]);
					lvi.SubItems[chNr.Index].Text = dr.GetString("aGruppenNummer");
					lvi.SubItems[chMatch.Index].Text = dr.GetString("aMatchCode");
					lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
					lvi.SubItems[chStatus.Index].Text = dr.GetString("eStatus");
					lvi.Tag = dr.GetInt32("ArbeitskraftGruppenID");
					// Tag keeps the group ID as an int. Only the row whose ID is 1 is drawn in
					// blue.
					if((int)lvi.Tag == 1)
						lvi.ForeColor = System.Drawing.Color.Blue;
					liste.Add(lvi);
				}
			}

			this.lvTeam.Items.Clear();
			// BeginUpdate and EndUpdate keep the list from redrawing once for each added row.
			this.lvTeam.BeginUpdate();
			foreach (ListViewItem lvi in liste)
			{
				this.lvTeam.Items.Add(lvi);
			}
			this.lvTeam.EndUpdate();
		}

		/// <summary>
		/// This must run after AbfrageBeginnen resets query and adds the search condition, because
		/// every range part begins with " and". Empty boxes add nothing. For example, Von "10" and
		/// Bis "20" add " and aGruppenNummer &gt;= '10' and aGruppenNummer &lt;= '20'".
		/// </summary>
		public void ErweiterungAbfragen()
		{
			if (this.extended)
			{
				if (!string.IsNullOrEmpty(this.tbNummerVon.Text))
				{
					// Quotes are doubled so the entered text stays inside one string literal. The
					// comparison is between strings, so "10" sorts before "9".
					this.query += " and aGruppenNummer >= '" + this.tbNummerVon.Text.Replace("'", "''") + "'";
				}
				if (!string.IsNullOrEmpty(this.tbNummerBis.Text))
				{
					this.query += " and aGruppenNummer <= '" + this.tbNummerBis.Text.Replace("'", "''") + "'";
				}
			}
		}

		/// <summary>
		/// Left empty because the text and combo handlers start the queries directly.
		/// </summary>
		public override void SucheBeginnen()
		{
		}

		
		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			// The Load handler calls this once with null arguments, so the panel starts collapsed.
			extended = !extended;
			// Once set, click stays true, and from then on AbfrageBeginnen applies the range
			// whenever the panel is expanded. Toggling does not rerun the query by itself.
			click = true;
			if (extended)
			{
				// originalHeight is the value that the Load handler recorded before the first
				// collapse.
				gbSuche.Height = originalHeight;
				buErweitern.Text = Fenvito.Globalization.Sprachtools.Translate("Verringern");
				buErweitern.ImageIndex = 1;
			}
			else
			{
				// Collapsing cuts the group box at the top of cobGruppeVon, which hides the group
				// and number range rows.
				gbSuche.Height = gbSuche.PointToClient(this.cobGruppeVon.PointToScreen(new Point(0,0))).Y;
				// The button text names the next action: "Verringern" while expanded and
				// "Erweitern" while collapsed. Each text is paired with its own image index in
				// imageList1.
				buErweitern.Text = Fenvito.Globalization.Sprachtools.Translate("Erweitern");
				buErweitern.ImageIndex = 0;
			}
		}

		private int originalHeight;
		/// <summary>
		/// InitializeComponent connects this method to the Load event.
		/// </summary>
		private void TeamGruppenSuchPanel_Load(object sender, System.EventArgs e)
		{
			// The height must be saved before the toggle below shrinks the box, because expanding
			// restores this value.
			originalHeight = gbSuche.Height;
			buErweitern_Click(null,null);
		}

        /// <summary>
        /// Setting the property to false only locks the checkbox. nichtzugeordnete is still false
        /// afterwards, so later queries include assigned teams again.
        /// </summary>
        public bool NichtzugeordneteAnzeigen
        {
			get
			{
				return nichtzugeordnete;
			}
			set
			{
				nichtzugeordnete = value;
                if (nichtzugeordnete)
                {
                    cbTeam.Checked = true;
                    cbTeam.Enabled = true;
                    // The list is queried for all teams first. Setting the text then raises
                    // TextChanged, which queries a second time with the current search mode.
                    AbfrageBeginnen("*", AlleFelder);
                    // If the box already holds this text, no TextChanged is raised and only the
                    // query above runs.
                    tbSuche.Text = Fenvito.Globalization.Sprachtools.Translate("*");
                }
                else
                {
                    // The checkbox keeps its checked state; it is only locked.
                    cbTeam.Enabled = false;
                }
			}
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the layout: gbSuche is docked at the top, and groupBox1 fills the rest and holds
		/// gbTeam with lvTeam. The lvTeam column order chNr, chMatch, chBezeichnung, chStatus must
		/// match the four types given to SetColumnTypes. The TextChanged, SelectedIndexChanged,
		/// Click, CheckedChanged and Load handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TeamSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cobGruppeBis = new WindowsControlLibrary.FenvitoComboBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.tbNummerBis = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNummerVon = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.labelTyp = new WindowsControlLibrary.FenvitoLabel();
			this.cobGruppeVon = new WindowsControlLibrary.FenvitoComboBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.cbTeam = new WindowsControlLibrary.FenvitoCheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gbTeam = new WindowsControlLibrary.FocusableGroupBox();
			this.lvTeam = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chMatch = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbTeam.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.cobGruppeBis,
			this.label3,
			this.tbNummerBis,
			this.tbNummerVon,
			this.label2,
			this.label1,
			this.labelTyp,
			this.cobGruppeVon,
			this.buErweitern,
			this.cobSuchArt,
			this.tbSuche,
			this.laSuche,
			this.cbTeam});
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(416, 152);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// cobGruppeBis
			// 
			this.cobGruppeBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobGruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobGruppeBis.Location = new System.Drawing.Point(288, 100);
			this.cobGruppeBis.Name = "cobGruppeBis";
			this.cobGruppeBis.Protected = false;
			this.cobGruppeBis.Size = new System.Drawing.Size(112, 23);
			this.cobGruppeBis.TabIndex = 10;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(208, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 14);
			this.label3.TabIndex = 9;
			this.label3.Text = "bis";
			// 
			// tbNummerBis
			// 
			this.tbNummerBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerBis.Location = new System.Drawing.Point(288, 128);
			this.tbNummerBis.Name = "tbNummerBis";
			this.tbNummerBis.Protected = false;
			this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
			this.tbNummerBis.TabForwardHandling = true;
			this.tbNummerBis.TabIndex = 8;
			this.tbNummerBis.Text = "";
			// 
			// tbNummerVon
			// 
			this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerVon.Location = new System.Drawing.Point(80, 128);
			this.tbNummerVon.Name = "tbNummerVon";
			this.tbNummerVon.Protected = false;
			this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
			this.tbNummerVon.TabForwardHandling = true;
			this.tbNummerVon.TabIndex = 7;
			this.tbNummerVon.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 21);
			this.label2.TabIndex = 6;
			this.label2.Text = "Nr. bis:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 14);
			this.label1.TabIndex = 5;
			this.label1.Text = "Nr. von:";
			// 
			// labelTyp
			// 
			this.labelTyp.Location = new System.Drawing.Point(8, 104);
			this.labelTyp.Name = "labelTyp";
			this.labelTyp.Size = new System.Drawing.Size(72, 14);
			this.labelTyp.TabIndex = 4;
			this.labelTyp.Text = "Gruppe von ";
			// 
			// cobGruppeVon
			// 
			this.cobGruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobGruppeVon.Location = new System.Drawing.Point(80, 96);
			this.cobGruppeVon.Name = "cobGruppeVon";
			this.cobGruppeVon.Protected = false;
			this.cobGruppeVon.Size = new System.Drawing.Size(112, 23);
			this.cobGruppeVon.TabIndex = 3;
			// 
			// buErweitern
			// 
			this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErweitern.ImageIndex = 0;
			this.buErweitern.ImageList = this.imageList1;
			this.buErweitern.Location = new System.Drawing.Point(304, 76);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 21);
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
			this.cobSuchArt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(272, 46);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Protected = false;
			this.cobSuchArt.Size = new System.Drawing.Size(128, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(80, 46);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Protected = false;
			this.tbSuche.Size = new System.Drawing.Size(192, 21);
			this.tbSuche.TabForwardHandling = true;
			this.tbSuche.TabIndex = 0;
			this.tbSuche.Text = "";
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(72, 14);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			// 
			// cbTeam
			// 
			this.cbTeam.Location = new System.Drawing.Point(8, 68);
			this.cbTeam.Name = "cbTeam";
			this.cbTeam.Protected = false;
			this.cbTeam.Size = new System.Drawing.Size(272, 22);
			this.cbTeam.TabIndex = 10;
			this.cbTeam.Text = "Nur NICHT zugeordnete Team";
			this.cbTeam.CheckedChanged += new System.EventHandler(this.cbTeam_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.gbTeam});
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 152);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 464);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// gbTeam
			// 
			this.gbTeam.Activated = false;
			this.gbTeam.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.lvTeam});
			this.gbTeam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbTeam.ForeColor = System.Drawing.Color.Black;
			this.gbTeam.Location = new System.Drawing.Point(3, 17);
			this.gbTeam.Name = "gbTeam";
			this.gbTeam.Size = new System.Drawing.Size(410, 444);
			this.gbTeam.TabIndex = 5;
			this.gbTeam.TabStop = false;
			this.gbTeam.Text = "Team";
			// 
			// lvTeam
			// 
			this.lvTeam.AllowColumnReorder = true;
			this.lvTeam.BackColor = System.Drawing.SystemColors.Window;
			this.lvTeam.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNr,
			this.chMatch,
			this.chBezeichnung,
			this.chStatus});
			this.lvTeam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTeam.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvTeam.FullRowSelect = true;
			this.lvTeam.GridLines = true;
			this.lvTeam.HideSelection = false;
			this.lvTeam.Location = new System.Drawing.Point(3, 17);
			this.lvTeam.MultiSelect = false;
			this.lvTeam.Name = "lvTeam";
			this.lvTeam.Protected = false;
			this.lvTeam.Size = new System.Drawing.Size(404, 424);
			this.lvTeam.TabIndex = 1;
			this.lvTeam.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			this.chNr.Width = 40;
			// 
			// chMatch
			// 
			this.chMatch.Text = "Matchcode";
			this.chMatch.Width = 80;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 150;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.Width = 108;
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
			// TeamSuchPanel
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
			this.groupBox1,
			this.gbSuche});
			this.Name = "TeamSuchPanel";
			this.Size = new System.Drawing.Size(416, 616);
			this.Load += new System.EventHandler(this.TeamGruppenSuchPanel_Load);
			this.gbSuche.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.gbTeam.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Setting Checked inside NichtzugeordneteAnzeigen also raises this handler, which sets the
        /// flag to the same value again.
        /// </summary>
        private void cbTeam_CheckedChanged(object sender, EventArgs e)
        {
            // This only sets the flag and the colour. The list stays as it is until the next
            // query.
            if (cbTeam.Checked)
            {
                nichtzugeordnete = true;
                cbTeam.ForeColor = Color.Blue;
            }
            else
            {
                nichtzugeordnete = false;
                cbTeam.ForeColor = Color.Black;
            }
        }
	}
}
