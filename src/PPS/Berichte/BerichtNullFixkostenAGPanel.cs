/*
 * Lists the operations of routings, or of the production orders built on them, that have zero
 * fixed costs and missing or zero in-house labour data, and exports that list to a
 * semicolon-separated file. BerichtErstellen builds a SQL query from the option boxes, drops rows
 * through a second per-row query and a GUID check, can resolve assembly paths under a progress
 * dialog, and then fills lvAusgabe. The text of the number column header records which mode
 * produced the list. Speichern reads that header to pick the CSV heading, and the activate handler
 * reads it to choose between the routing editor and the order editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Collections;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito.Globalization;
using PPS.Planung.Technologien;
using PPS.Fertigungsaufträge;

namespace PPS.Berichte
{
	public class BerichtNullFixkostenAGPanel : BerichtPanel
	{
		/// <summary>
		/// Fonts
		/// </summary>
		static Font fontBold = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel);

		/// <summary>
		/// Designer-Variable
		/// </summary>
		private System.Windows.Forms.GroupBox gpAnzeigeoptionen;
		private System.Windows.Forms.GroupBox gpDateiausgabe;
		private System.Windows.Forms.GroupBox gbAusgabe;
		private WindowsControlLibrary.FenvitoListView lvAusgabe;
		private WindowsControlLibrary.FenvitoCheckBox cbBaugruppenAnzeigen;
		private WindowsControlLibrary.FenvitoCheckBox cbNurEigenleistung;
		private WindowsControlLibrary.FenvitoCheckBox cbNurNummer;
		private System.Windows.Forms.ColumnHeader chTechnologienummer;
		private System.Windows.Forms.ColumnHeader chTechnologiebez;
		private System.Windows.Forms.ColumnHeader chPos;
		private System.Windows.Forms.ColumnHeader chArbeitsgangnummer;
		private System.Windows.Forms.ColumnHeader chArbeitsgangbez;
		private WindowsControlLibrary.FenvitoCheckBox cbKopfzeile;
		private WindowsControlLibrary.FenvitoCheckBox cbOhnePersonal;
		private System.Windows.Forms.RadioButton rbFA;
		private System.Windows.Forms.RadioButton rbTech;
		private System.Windows.Forms.ColumnHeader chBaugruppenpfad;


		public BerichtNullFixkostenAGPanel()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// Sortieren nach Anzeigekriterien
			if (User.Current != null)
			{
				// The type array is indexed by each header's Index rather than by a fixed
				// position, so it stays aligned with the columns even if their order changes in
				// the designer. The Integer type on the position column makes "10" sort after "9".
				FenvitoColumnTypes[] s = new FenvitoColumnTypes[lvAusgabe.Columns.Count];
				s[chTechnologienummer.Index] = FenvitoColumnTypes.String;		// Techn.-Nr.
				s[chTechnologiebez.Index] = FenvitoColumnTypes.String;		// Techn.-Bezeichnung
				s[chPos.Index] = FenvitoColumnTypes.Integer;		// Pos
				s[chArbeitsgangnummer.Index] = FenvitoColumnTypes.String;		// AG
				s[chArbeitsgangbez.Index] = FenvitoColumnTypes.String;		// Bezeichnung
				s[chBaugruppenpfad.Index] = FenvitoColumnTypes.String;		// Baugruppenpfad

				lvAusgabe.SetColumnTypes(s);
			}
		}

		#region Panelevents
		public override void InitForm()
		{
                // Export, print, new and delete stay disabled until BerichtErstellen produces
                // rows. The save button is relabelled so that it acts as the CSV export.
                form.BuSpeichern.Enabled = false;
				form.BuSpeichern.Text = Sprachtools.Translate("Exportieren");
                form.BuDrucken.Enabled = false;
                form.BuNeu.Enabled = false;
                form.BuLöschen.Enabled = false;
		}

        /// <summary>
        /// SpezialBerichtTyp
        /// </summary>
        public override SpezialBerichtTyp SpezialBerichtTyp
        {
            get { return SpezialBerichtTyp.NullFixkostenAGBericht; }
        }
		#endregion

		private void InitializeComponent()
		{
			this.gpAnzeigeoptionen = new System.Windows.Forms.GroupBox();
			this.rbFA = new System.Windows.Forms.RadioButton();
			this.rbTech = new System.Windows.Forms.RadioButton();
			this.cbOhnePersonal = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbBaugruppenAnzeigen = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbNurEigenleistung = new WindowsControlLibrary.FenvitoCheckBox();
			this.gpDateiausgabe = new System.Windows.Forms.GroupBox();
			this.cbKopfzeile = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbNurNummer = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbAusgabe = new System.Windows.Forms.GroupBox();
			this.lvAusgabe = new WindowsControlLibrary.FenvitoListView();
			this.chTechnologienummer = new System.Windows.Forms.ColumnHeader();
			this.chTechnologiebez = new System.Windows.Forms.ColumnHeader();
			this.chPos = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgangnummer = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgangbez = new System.Windows.Forms.ColumnHeader();
			this.chBaugruppenpfad = new System.Windows.Forms.ColumnHeader();
			this.gpAnzeigeoptionen.SuspendLayout();
			this.gpDateiausgabe.SuspendLayout();
			this.gbAusgabe.SuspendLayout();
			this.SuspendLayout();
			// 
			// gpAnzeigeoptionen
			// 
			this.gpAnzeigeoptionen.Controls.Add(this.rbFA);
			this.gpAnzeigeoptionen.Controls.Add(this.rbTech);
			this.gpAnzeigeoptionen.Controls.Add(this.cbOhnePersonal);
			this.gpAnzeigeoptionen.Controls.Add(this.cbBaugruppenAnzeigen);
			this.gpAnzeigeoptionen.Controls.Add(this.cbNurEigenleistung);
			this.gpAnzeigeoptionen.Location = new System.Drawing.Point(0, 0);
			this.gpAnzeigeoptionen.Name = "gpAnzeigeoptionen";
			this.gpAnzeigeoptionen.Size = new System.Drawing.Size(348, 112);
			this.gpAnzeigeoptionen.TabIndex = 10;
			this.gpAnzeigeoptionen.TabStop = false;
			this.gpAnzeigeoptionen.Text = "Anzeigeoptionen";
			// 
			// rbFA
			// 
			this.rbFA.AutoSize = true;
			this.rbFA.Location = new System.Drawing.Point(204, 84);
			this.rbFA.Name = "rbFA";
			this.rbFA.Size = new System.Drawing.Size(139, 19);
			this.rbFA.TabIndex = 6;
			this.rbFA.Text = "Fertigigungsaufträge";
			this.rbFA.UseVisualStyleBackColor = true;
			this.rbFA.CheckedChanged += new System.EventHandler(this.rbFA_CheckedChanged);
			// 
			// rbTech
			// 
			this.rbTech.AutoSize = true;
			this.rbTech.Checked = true;
			this.rbTech.Location = new System.Drawing.Point(17, 84);
			this.rbTech.Name = "rbTech";
			this.rbTech.Size = new System.Drawing.Size(100, 19);
			this.rbTech.TabIndex = 5;
			this.rbTech.TabStop = true;
			this.rbTech.Text = "Technologien";
			this.rbTech.UseVisualStyleBackColor = true;
			this.rbTech.CheckedChanged += new System.EventHandler(this.rbTech_CheckedChanged);
			// 
			// cbOhnePersonal
			// 
			this.cbOhnePersonal.AutoSize = true;
			this.cbOhnePersonal.Location = new System.Drawing.Point(16, 64);
			this.cbOhnePersonal.Name = "cbOhnePersonal";
			this.cbOhnePersonal.Size = new System.Drawing.Size(329, 19);
			this.cbOhnePersonal.TabIndex = 4;
			this.cbOhnePersonal.Text = "auch Arbeitsgänge ohne Personalressourcen anzeigen";
			this.toolTip.SetToolTip(this.cbOhnePersonal, "zeigt auch Arbeitsgänge (Eigenleistung) an, denen keine Personalressourcen zugeor" +
        "dnet sind");
			this.cbOhnePersonal.UseVisualStyleBackColor = true;
			// 
			// cbBaugruppenAnzeigen
			// 
			this.cbBaugruppenAnzeigen.AutoSize = true;
			this.cbBaugruppenAnzeigen.Location = new System.Drawing.Point(16, 44);
			this.cbBaugruppenAnzeigen.Name = "cbBaugruppenAnzeigen";
			this.cbBaugruppenAnzeigen.Size = new System.Drawing.Size(218, 19);
			this.cbBaugruppenAnzeigen.TabIndex = 3;
			this.cbBaugruppenAnzeigen.Text = "Baugruppentechnologien anzeigen";
			this.toolTip.SetToolTip(this.cbBaugruppenAnzeigen, "zeigt auch Arbeitsgänge in Baugruppen an");
			this.cbBaugruppenAnzeigen.UseVisualStyleBackColor = true;
			// 
			// cbNurEigenleistung
			// 
			this.cbNurEigenleistung.AutoSize = true;
			this.cbNurEigenleistung.Checked = true;
			this.cbNurEigenleistung.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNurEigenleistung.Location = new System.Drawing.Point(16, 24);
			this.cbNurEigenleistung.Name = "cbNurEigenleistung";
			this.cbNurEigenleistung.Size = new System.Drawing.Size(212, 19);
			this.cbNurEigenleistung.TabIndex = 2;
			this.cbNurEigenleistung.Text = "nur Arbeitsgänge in Eigenleistung";
			this.toolTip.SetToolTip(this.cbNurEigenleistung, "zeigt nur Arbeitsgänge an, die eigenleistbar sind");
			this.cbNurEigenleistung.UseVisualStyleBackColor = true;
			// 
			// gpDateiausgabe
			// 
			this.gpDateiausgabe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gpDateiausgabe.Controls.Add(this.cbKopfzeile);
			this.gpDateiausgabe.Controls.Add(this.cbNurNummer);
			this.gpDateiausgabe.Location = new System.Drawing.Point(352, 0);
			this.gpDateiausgabe.Name = "gpDateiausgabe";
			this.gpDateiausgabe.Size = new System.Drawing.Size(209, 112);
			this.gpDateiausgabe.TabIndex = 11;
			this.gpDateiausgabe.TabStop = false;
			this.gpDateiausgabe.Text = "Dateiausgabe";
			// 
			// cbKopfzeile
			// 
			this.cbKopfzeile.Checked = true;
			this.cbKopfzeile.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbKopfzeile.Location = new System.Drawing.Point(16, 48);
			this.cbKopfzeile.Name = "cbKopfzeile";
			this.cbKopfzeile.Size = new System.Drawing.Size(188, 19);
			this.cbKopfzeile.TabIndex = 13;
			this.cbKopfzeile.Text = "Kopfzeile speichern";
			this.toolTip.SetToolTip(this.cbKopfzeile, "gibt an, ob die Kopfzeile der Tabelle mit in die Ausgabedatei geschrieben werden" +
        " soll");
			this.cbKopfzeile.UseVisualStyleBackColor = true;
			// 
			// cbNurNummer
			// 
			this.cbNurNummer.Checked = true;
			this.cbNurNummer.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNurNummer.Location = new System.Drawing.Point(16, 24);
			this.cbNurNummer.Name = "cbNurNummer";
			this.cbNurNummer.Size = new System.Drawing.Size(188, 19);
			this.cbNurNummer.TabIndex = 12;
			this.cbNurNummer.Text = "nur Tech-Nr. und AG-Position";
			this.toolTip.SetToolTip(this.cbNurNummer, "es werden nur Technologienummer und Arbeitsgangposition in die Ausgabedatei gesch" +
        "rieben");
			this.cbNurNummer.UseVisualStyleBackColor = true;
			// 
			// gbAusgabe
			// 
			this.gbAusgabe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbAusgabe.Controls.Add(this.lvAusgabe);
			this.gbAusgabe.Location = new System.Drawing.Point(0, 112);
			this.gbAusgabe.Name = "gbAusgabe";
			this.gbAusgabe.Size = new System.Drawing.Size(561, 265);
			this.gbAusgabe.TabIndex = 20;
			this.gbAusgabe.TabStop = false;
			this.gbAusgabe.Text = "Ausgabe";
			// 
			// lvAusgabe
			// 
			this.lvAusgabe.AllowColumnReorder = true;
			this.lvAusgabe.BackColor = System.Drawing.SystemColors.Window;
			this.lvAusgabe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTechnologienummer,
            this.chTechnologiebez,
            this.chPos,
            this.chArbeitsgangnummer,
            this.chArbeitsgangbez,
            this.chBaugruppenpfad});
			this.lvAusgabe.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAusgabe.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAusgabe.FullRowSelect = true;
			this.lvAusgabe.GridLines = true;
			this.lvAusgabe.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvAusgabe.HideSelection = false;
			this.lvAusgabe.Location = new System.Drawing.Point(3, 17);
			this.lvAusgabe.Name = "lvAusgabe";
			this.lvAusgabe.Protected = false;
			this.lvAusgabe.Size = new System.Drawing.Size(555, 245);
			this.lvAusgabe.TabIndex = 10;
			this.lvAusgabe.UseCompatibleStateImageBehavior = false;
			this.lvAusgabe.View = System.Windows.Forms.View.Details;
			this.lvAusgabe.ItemActivate += new System.EventHandler(this.lvAusgabe_ItemActivate);
			// 
			// chTechnologienummer
			// 
			this.chTechnologienummer.Text = "Tech.-Nr.";
			this.chTechnologienummer.Width = 123;
			// 
			// chTechnologiebez
			// 
			this.chTechnologiebez.Text = "Tech.-Bezeichnung";
			this.chTechnologiebez.Width = 183;
			// 
			// chPos
			// 
			this.chPos.Text = "Position";
			// 
			// chArbeitsgangnummer
			// 
			this.chArbeitsgangnummer.Text = "AG-Nr.";
			this.chArbeitsgangnummer.Width = 91;
			// 
			// chArbeitsgangbez
			// 
			this.chArbeitsgangbez.Text = "AG-Bezeichnung";
			this.chArbeitsgangbez.Width = 182;
			// 
			// chBaugruppenpfad
			// 
			this.chBaugruppenpfad.Text = "Pfad der Baugruppe";
			this.chBaugruppenpfad.Width = 248;
			// 
			// BerichtNullFixkostenAGPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbAusgabe);
			this.Controls.Add(this.gpDateiausgabe);
			this.Controls.Add(this.gpAnzeigeoptionen);
			this.Name = "BerichtNullFixkostenAGPanel";
			this.Size = new System.Drawing.Size(561, 385);
			this.gpAnzeigeoptionen.ResumeLayout(false);
			this.gpAnzeigeoptionen.PerformLayout();
			this.gpDateiausgabe.ResumeLayout(false);
			this.gbAusgabe.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        /// <summary>
		/// Setzt die Ausgabe zurück
		/// </summary>
		public override void Neu()
		{
			// Returns the panel to its initial state, so export and new are disabled again until
			// the next run.
			lvAusgabe.Items.Clear();

            form.BuSpeichern.Enabled = false;
            form.BuNeu.Enabled = false;
		}

		/// <summary>
		/// Speichert die Anzeige in eine csv-Datei
		/// </summary>
		public override void Speichern()
		{
			// chTechnologienummer.Text is set by BerichtErstellen to the translated "Tech.-Nr." in
			// routing mode and to "FA (Tech.)" otherwise. The heading therefore follows the mode
			// of the last run, not the current radio button.
			string spaltenkopfNummer = "FA (Techn.-Nr.)";
			if (chTechnologienummer.Text == Sprachtools.Translate("Tech.-Nr."))
				spaltenkopfNummer = "Technologie-Nr.";

			string ausgabe = "";
			// Für die gesamte Liste

			if (cbNurNummer.Checked)
			{
				if (cbKopfzeile.Checked)
					ausgabe = spaltenkopfNummer + ";AG-Position\r\n";

				foreach (ListViewItem listViewItem in lvAusgabe.Items)
				{
					// Each field is quoted and its inner quotes are doubled, so A"B is written as
					// "A""B". Only the number and position columns are written in this mode.
					ausgabe += "\""
						+ listViewItem.SubItems[chTechnologienummer.Index].Text.Replace("\"", "\"\"") + "\";\""
						+ listViewItem.SubItems[chPos.Index].Text.Replace("\"", "\"\"") + "\"\r\n";
				}
			}
			else
			{
				if(cbKopfzeile.Checked)
				{
					// The heading must list the same columns as the row loop chosen below. Both
					// branches test cbBaugruppenAnzeigen at export time.
					if (cbBaugruppenAnzeigen.Checked)
						ausgabe = spaltenkopfNummer + ";Technologiebezeichnung;AG-Position;Arbeitsgang-Nr.;Arbeitsgangbezeichnung;Baugruppenpfad\r\n";
					else
						ausgabe = spaltenkopfNummer + ";Technologiebezeichnung;AG-Position;Arbeitsgang-Nr.;Arbeitsgangbezeichnung\r\n";
				}

				if (cbBaugruppenAnzeigen.Checked)
				{
					foreach (ListViewItem listViewItem in lvAusgabe.Items)
					{
						ausgabe += "\""
							+ listViewItem.SubItems[chTechnologienummer.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chTechnologiebez.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chPos.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chArbeitsgangnummer.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chArbeitsgangbez.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chBaugruppenpfad.Index].Text.Replace("\"", "\"\"") + "\"\r\n";
					}
				}
				else
				{
					foreach (ListViewItem listViewItem in lvAusgabe.Items)
					{
						ausgabe += "\""
							+ listViewItem.SubItems[chTechnologienummer.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chTechnologiebez.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chPos.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chArbeitsgangnummer.Index].Text.Replace("\"", "\"\"") + "\";\""
							+ listViewItem.SubItems[chArbeitsgangbez.Index].Text.Replace("\"", "\"\"") + "\"\r\n";
					}
				}
			}

			// With the header option on, ausgabe is not empty even when the list is, so the item
			// count is what catches an empty result.
			if (ausgabe.Length == 0 || lvAusgabe.Items.Count == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Die Ergebnisliste ist leer."),
					Sprachtools.Translate("In Datei exportieren"),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			SaveFileDialog saveFileDialog = new SaveFileDialog();
			// The default name carries a day-month-year and hour-minute-second stamp, so repeated
			// exports suggest distinct files.
			saveFileDialog.FileName = "Arbeitsgaenge " + DateTime.Now.ToString("ddMMyyyy-HHmmss") + ".csv";

			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The false argument overwrites an existing file. Encoding.Default writes in the
				// system's ANSI code page.
				StreamWriter sw = new StreamWriter(saveFileDialog.FileName, false, Encoding.Default);
				sw.Write(ausgabe);
				sw.Close();
			}
		}

		/// <summary>
		/// Ladet die Berichtseinstellungen in die entprechenden Felder
		/// </summary>
		/// <param name="BerichtID"></param>
		public override void Laden(int BerichtID)
		{}

		/// <summary>
		/// Löscht die Einstellungen
		/// </summary>
		public override void Löschen()
		{}

        /// <summary>
        /// Dort wird der Druckvorgang gerufen um den Bericht zu drucken
        /// </summary>
        public override void Drucken()
        {}

		#region Berichterstellung
		/// <summary>
		/// Runs one UNION query whose branches depend on the options, then filters the rows on the
		/// client. It builds NullFixkostenAGListViewEntry objects, optionally replaces the list
		/// with only those entries whose assembly path resolves, and then shows the result.
		/// </summary>
		public override void BerichtErstellen()
		{
			ArrayList fixkostenAGs = new ArrayList();

			// Technologien und Fertigungsaufträge finden, die Arbeitsgänge ohne fixe Kosten enthalten und der Arbeitsgang eigenleistbar ist
			// Dazu muss eine entsprechende Ressource hinterlegt sein (Typen 4, 5, 7)

			string sql = "";
			// sqlSelect is repeated in every UNION branch, so all branches return the same
			// columns. The aliases tbezeichnung and agbezeichnung are the names the reader uses
			// below.
			string sqlSelect = "SELECT DISTINCT " +
				"t.technologieid, t.atechnologienummer, t.abezeichnung AS tbezeichnung, tp.posnummer, ag.aarbeitsgangnummer, ag.abezeichnung AS agbezeichnung ";

			if (rbFA.Checked)
			{
				sqlSelect = sqlSelect + ", " +
					"f.auftragid, f.eart, f.aauftragnummer ";
			}

			string sqlFrom = "FROM technologie t " +
				"JOIN techposition tp ON tp.technologieid = t.technologieid ";

			// In routing mode without assemblies, only rows with kopienummer 0 are kept. In order
			// mode this restriction is not applied.
			if (!cbBaugruppenAnzeigen.Checked && rbTech.Checked)
				sqlFrom = sqlFrom + "AND t.kopienummer = 0 ";

			if (rbFA.Checked)
				sqlFrom = sqlFrom + "JOIN Fertigungsauftrag f ON f.technologieid = t.technologieid ";

			// The FROM part shared by all branches ends here. Every branch inherits the zero
			// fixed-cost condition.
			sqlFrom = sqlFrom + "JOIN arbeitsgang ag ON ag.arbeitsgangid = tp.komponentid AND ag.fpFixeKosten = 0 ";

			// The first branch takes in-house operations with a resource of type 4, 5 or 7 whose
			// lead time or TSLohn cost is 0. The second, when the in-house-only option is
			// unchecked, adds every operation flagged bfremd. The third, when cbOhnePersonal is
			// checked, adds in-house operations without any resource of those types. UNION removes
			// duplicate rows.
			using (IDataReaderEx dreader =
				User.Current.Datenbankverbindung.getResultReaderEx(sql + sqlSelect + sqlFrom +
				"JOIN eigenleistung el ON el.ArbeitsgangID = ag.ArbeitsgangID " +
				"JOIN eigenleistungresszuo elz ON elz.eigenleistungID = el.eigenleistungID " +
				"AND elz.ressourcenheaderid IN (SELECT ressourcenheaderid FROM ressourcenheader WHERE typid IN (4,5,7)) " +
				"WHERE ag.beigenleistbar = 1 " +
				"AND (el.fpDurchlaufzeit = 0 OR elz.fpKostenTSLohn = 0)"

				+ (cbNurEigenleistung.Checked ? "" : " UNION "
				+ sqlSelect + sqlFrom
				+ "WHERE ag.bfremd = 1 ")

				+ (cbOhnePersonal.Checked ? " UNION "
				+ sqlSelect + sqlFrom
				+ "JOIN eigenleistung el ON el.ArbeitsgangID = ag.ArbeitsgangID "
				+ "WHERE ag.beigenleistbar = 1 "
				+ "AND el.eigenleistungID NOT IN (SELECT DISTINCT eigenleistungid FROM eigenleistungresszuo elz JOIN ressourcenheader h ON h.ressourcenheaderid = elz.ressourcenheaderid AND h.typid IN (4,5,7))" : "")

				+ " ORDER BY technologieid, posnummer", null))
			{
				while (dreader.Read())
				{
					// One extra query runs per row. If the same routing, restricted to kopienummer
					// 0, has any in-house operation with a nonzero lead time and a nonzero TSLohn
					// cost for a type 4, 5 or 7 resource, the row is skipped. A routing with even
					// one costed operation is therefore left out.
					if (!cbOhnePersonal.Checked)
						// Technologien überspringen, die Arbeitsgänge mit hinterlegten Kosten enthalten
					{
						using (IDataReaderEx dreaderResult =
							User.Current.Datenbankverbindung.getResultReaderEx(
							"SELECT DISTINCT " +
							"t.technologieid " +
							"FROM technologie t " +
							"JOIN techposition tp ON tp.technologieid = t.technologieid AND t.kopienummer = 0 " +
							"JOIN arbeitsgang ag ON ag.arbeitsgangid = tp.komponentid AND ag.fpFixeKosten = 0 " +
							"JOIN eigenleistung el ON el.ArbeitsgangID = ag.ArbeitsgangID " +
							"JOIN eigenleistungresszuo elz ON elz.eigenleistungID = el.eigenleistungID " +
							"AND elz.ressourcenheaderid IN (SELECT ressourcenheaderid FROM ressourcenheader WHERE typid IN (4,5,7)) " +
							"WHERE ag.beigenleistbar = 1 AND (el.fpDurchlaufzeit != 0 AND elz.fpKostenTSLohn != 0) " +
							"AND t.technologieid = " + dreader.GetInt32("technologieid")
							+ " ORDER BY technologieid", null))
						{
							if (dreaderResult.Read())
								continue;
						}
					}

					// Rows whose routing number passes Technologie.IsGUID are not listed.
					if (!Technologie.IsGUID(dreader.GetString("atechnologienummer")))
					{
						NullFixkostenAGListViewEntry entry = new NullFixkostenAGListViewEntry();
						if (rbTech.Checked)
						{
							entry.TechnologieID = dreader.GetInt32("technologieid");
							entry.TechnologieNummer = dreader.GetString("atechnologienummer");
						}
						else
						{
							// In order mode, TechnologieID carries the order id, which later
							// becomes the item Tag. With eart 1, order number 123 and routing T-9,
							// the displayed number is "LA123 (T-9)". An eart other than 1 or 2
							// gives the "FA" prefix.
							entry.TechnologieID = dreader.GetInt32("auftragid");
							string eart = "FA";
							if (dreader.GetInt32("eart") == 1)
								eart = "LA";
							else if (dreader.GetInt32("eart") == 2)
								eart = "UA";
							entry.TechnologieNummer = eart + dreader.GetString("aauftragnummer") + " (" + dreader.GetString("atechnologienummer") + ")";
						}
						entry.LetzteOberTechnologieID = entry.TechnologieID;
						entry.TechnologieBezeichnung = dreader.GetString("tbezeichnung");
						entry.Position = dreader.GetString("posnummer");
						entry.ArbeitsgangNummer = dreader.GetString("aarbeitsgangnummer");
						entry.ArbeitsgangBezeichnung = dreader.GetString("agbezeichnung");

						fixkostenAGs.Add(entry);
					}
				}
			}

			// This branch is reachable only in routing mode, because selecting rbFA unchecks and
			// disables the box. An entry is kept only when GetPfad returns false. A true result or
			// an ApplicationException drops it.
			if (cbBaugruppenAnzeigen.Checked)
			{
				// Baugruppen suchen
				TimeProgress tp = new TimeProgress(true, true, false);
				tp.SetDescription("Bitte warten...");
				tp.SetDetailDescription("suche Baugruppen...");
				tp.SetRange(0, fixkostenAGs.Count);
				tp.Show();

				ArrayList fixkostenAGsNeu = new ArrayList();
				foreach (NullFixkostenAGListViewEntry fixkostenAG in fixkostenAGs)
				{
					try
					{
						string Pfad = "";
						if (Technologie.GetPfad(fixkostenAG.TechnologieID, ref Pfad) == false)
						{
							fixkostenAG.Baugruppenpfad = Pfad;
							fixkostenAGsNeu.Add(fixkostenAG);
						}
					}
					catch (ApplicationException) { }
					try
					{
						// Errors from the progress dialog are ignored so that they cannot stop the
						// path search.
						tp.Increment(1);
					}
					catch { }
					// On abort the loop stops and only the entries processed so far are kept,
					// because fixkostenAGs is replaced by the new list below.
					if (tp.IsAborting)
						break;
				}
				fixkostenAGs = fixkostenAGsNeu;

				tp.Close();
			}

			lvAusgabe.Items.Clear();
			foreach (NullFixkostenAGListViewEntry fixkostenAG in fixkostenAGs)
			{
				ListViewItem item = new ListViewItem(fixkostenAG.ToStringArray());
				// The Tag holds a routing id or an order id depending on the mode.
				// lvAusgabe_ItemActivate casts it back to int.
				item.Tag = fixkostenAG.TechnologieID;

				lvAusgabe.Items.AddOptimiert(item);

			}
			lvAusgabe.Items.ShowAddedListViewItems();

            form.BuSpeichern.Enabled = lvAusgabe.Items.Count > 0;
            form.BuNeu.Enabled = form.BuSpeichern.Enabled;

			// The header is set only after the list is filled and serves as the mode marker for
			// Speichern and lvAusgabe_ItemActivate.
			if(rbTech.Checked)
				chTechnologienummer.Text = Sprachtools.Translate("Tech.-Nr.");
			else
				chTechnologienummer.Text = Sprachtools.Translate("FA (Tech.)");

			if (lvAusgabe.Items.Count == 0)
			{
				MessageBox.Show(Sprachtools.Translate("Keine Technologien mit Arbeitsgängen ohne hinterlegte Kosten gefunden"),
					Sprachtools.Translate("Spezialberichte"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		private void lvAusgabe_ItemActivate(object sender, EventArgs e)
		{
			if (lvAusgabe.SelectedItems.Count > 0)
			{
				// The editor type follows the mode of the last run, read from the header text. The
				// edit lock is taken with QueryEditmode before the dialog opens and released in
				// finally once it closes. Errors are shown as a notification.
				if (chTechnologienummer.Text == Sprachtools.Translate("Tech.-Nr."))
				{
					Technologie technologie = new Technologie((int)lvAusgabe.SelectedItems[0].Tag);
					try
					{
						technologie.QueryEditmode();
						if (technologie != null)
						{
							using (TechnologieEditForm tgef = new TechnologieEditForm(technologie))
							{
								tgef.ShowDialog();
							}
						}
					}
					catch (Exception ex)
					{
						technologie.LeaveEditmode();
						FenvitoEvents.Notification(ex.Message);
					}
					finally
					{
						technologie.LeaveEditmode();
					}
				}
				else
				{
					// The Tag is the order id here, because order-mode entries store auftragid in
					// TechnologieID.
					PPS.Fertigungsaufträge.Fertigungsauftrag auftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag((int)lvAusgabe.SelectedItems[0].Tag);
					try
					{
						auftrag.QueryEditmode();
						if (auftrag != null)
						{
							using (FertigungsauftragEditForm fefgef = new FertigungsauftragEditForm(auftrag))
							{
								fefgef.ShowDialog();
							}
						}
					}
					catch (Exception ex)
					{
						auftrag.LeaveEditmode();
						FenvitoEvents.Notification(ex.Message);
					}
					finally
					{
						auftrag.LeaveEditmode();
					}
				}
			}
		}
		#endregion

		private void rbFA_CheckedChanged(object sender, EventArgs e)
		{
			// Order mode turns off assembly paths, since GetPfad is given routing ids and
			// order-mode Tags hold order ids.
			cbBaugruppenAnzeigen.Enabled = !rbFA.Checked;
			if (rbFA.Checked)
				cbBaugruppenAnzeigen.Checked = false;
		}

		private void rbTech_CheckedChanged(object sender, EventArgs e)
		{
			// Reselecting routings re-enables the box but leaves it unchecked.
			cbBaugruppenAnzeigen.Enabled = rbTech.Checked;
		}
	}
}
