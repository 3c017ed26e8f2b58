/*
 * Lists purchase order positions that are linked through the fremdleistung table to production
 * order positions, and filters them by expected delivery date and/or confirmed date.
 * BerichtErstellen first checks the date inputs. It then builds one SQL string from fixed joins
 * plus WHERE clauses taken from dtLieferClause, dtBestätigtClause and the two rest checkboxes, and
 * fills lvAusgabe with one row per result. Each row stores the document id in its Tag and the
 * production order id in the FA subitem's Tag. The double-click handler and the context menu
 * handler read these back to open edit forms. dt_Leave keeps at least one date filled, so the
 * validation normally passes.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using BelegeModul;
using Benutzerverwaltung;
using EinkaufsModul;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using VerkaufsModul;
using Fenvito;
using Fenvito.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Data;
using IWin32Window = System.Windows.Forms.IWin32Window;
using MdiHelper = WindowsControlLibrary.MdiHelper;

namespace PPS.Berichte {
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
public class BerichtFLBestellungenPanel : BerichtPanel {
#region Attribute
	private GroupBox gpAnzeigeoptionen;
	private GroupBox gbAusgabe;
	private FenvitoListView lvAusgabe;
	private FenvitoCheckBox cbÜberfällige;
	private ColumnHeader chFA;
	private ColumnHeader chBeleg;
	private ColumnHeader chPos;
	private ColumnHeader chArtNr;
	private ColumnHeader chArtNr2;
	private ColumnHeader chBestNr;
	private ColumnHeader chZeichnNr;
	private ColumnHeader chBez1;
	private ColumnHeader chBez2;
	private ColumnHeader chRechRest;
	private ColumnHeader chWarenrest;
	private ColumnHeader chMenge;
	private ColumnHeader chEinheit;
	private ColumnHeader chLiefertermin;
	private ColumnHeader chBestätigt;
	private ColumnHeader chEinzeilpreis;
	private ColumnHeader chRabatt;
	private ColumnHeader chGesamtpreis;
	private ColumnHeader chLieferanschrift;
	private ColumnHeader chKST;
	private ColumnHeader chStSchl;
	private FertigungsauftragPicker ucAuftrag;
	private FenvitoCheckBox cbRechnung;
	private FenvitoCheckBox cbWareneingang;
	private FenvitoLabel laFA;
	private FenvitoDatePicker dtBestätigt;
	private FenvitoLabel laBestätigt;
	private FenvitoLabel laLiefer;
	private FenvitoDatePicker dtLiefer;
#endregion

	public BerichtFLBestellungenPanel() {
		InitializeComponent();
		// Without a current user, the column types, the default date and the context menu item are
		// skipped, because the default date needs the user's database connection.
		if (User.Current == null)
			return;

		ucAuftrag.TextBoxWidth = 69;
	// The array is indexed by each header's Index, so the positions follow the order of the
	// AddRange call in InitializeComponent.
	FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[lvAusgabe.Columns.Count];
	columnTypes[chFA.Index] = FenvitoColumnTypes.Text;
	columnTypes[chBeleg.Index] = FenvitoColumnTypes.Text;
	columnTypes[chPos.Index] = FenvitoColumnTypes.Integer;
	columnTypes[chArtNr.Index] = FenvitoColumnTypes.Text;
	columnTypes[chArtNr2.Index] = FenvitoColumnTypes.Text;
	columnTypes[chBestNr.Index] = FenvitoColumnTypes.Text;
	columnTypes[chZeichnNr.Index] = FenvitoColumnTypes.Text;
	columnTypes[chBez1.Index] = FenvitoColumnTypes.Text;
	columnTypes[chBez2.Index] = FenvitoColumnTypes.Text;
	columnTypes[chRechRest.Index] = FenvitoColumnTypes.Decimal;
	columnTypes[chWarenrest.Index] = FenvitoColumnTypes.Decimal;
	columnTypes[chMenge.Index] = FenvitoColumnTypes.Decimal;
	columnTypes[chEinheit.Index] = FenvitoColumnTypes.Text;
	columnTypes[chLiefertermin.Index] = FenvitoColumnTypes.Date;
	columnTypes[chBestätigt.Index] = FenvitoColumnTypes.Date;
	columnTypes[chEinzeilpreis.Index] = FenvitoColumnTypes.Decimal;
	columnTypes[chRabatt.Index] = FenvitoColumnTypes.Decimal;
	columnTypes[chGesamtpreis.Index] = FenvitoColumnTypes.Decimal;
	columnTypes[chLieferanschrift.Index] = FenvitoColumnTypes.Text;
	columnTypes[chKST.Index] = FenvitoColumnTypes.Text;
	lvAusgabe.SetColumnTypes(columnTypes);
		// The delivery date defaults to the server date, so a report run without changes shows
		// positions due today.
		dtLiefer.FenvitoValue = new FenvitoDate(User.Current.Datenbankverbindung.GetDate());

		System.Windows.Forms.MenuItem miAufträgeÖffnen = new System.Windows.Forms.MenuItem("Fertigungsauftrag öffnen");
		miAufträgeÖffnen.Click += miFAöffnen_Click;
		// The handler reads the production order id from the Tag of the FA subitem, which
		// BerichtErstellen sets.
		lvAusgabe.ContextMenu.MenuItems.Add(miAufträgeÖffnen);
		}

		public override void InitForm() {
			// Speichern, Drucken and Löschen do nothing here, so the form's matching buttons start
			// disabled.
			form.BuSpeichern.Enabled = false;

			form.BuDrucken.Enabled = false;
			form.BuNeu.Enabled = false;
			form.BuLöschen.Enabled = false;
		}

		public override SpezialBerichtTyp SpezialBerichtTyp {
			get { return SpezialBerichtTyp.FLBestellungenBericht; }
		}

		public override void Neu() {
			lvAusgabe.Items.Clear();

			form.BuSpeichern.Enabled = false;
			form.BuNeu.Enabled = false;
		}

		public override void Speichern() {
		}

		public override void Laden(int BerichtID) {
		}

		public override void Löschen() {
		}

		public override void Drucken() {
		}

		public override void BerichtErstellen() {
			// Server time, including time of day, is compared with each delivery date below. A
			// position due at midnight today is therefore already earlier than the current time
			// and is coloured red.
			DateTime dtServer = User.Current.Datenbankverbindung.GetDate();

			string strEingabenFehler = ValidateEingaben();
			if (strEingabenFehler != "") {
				MessageBox.Show(strEingabenFehler, Sprachtools.Translate("Bericht erstellen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

		// Appended to the inner JOIN ON condition, so it restricts the result to one production
		// order. A picker id of 0 or less adds nothing and covers all orders.
		string FaQuery = ucAuftrag.AuftragID > 0 ? "AND f.auftragid = " + ucAuftrag.AuftragID + " " : "";

			// Warenrest is Menge minus the called-off quantity, and Rechnungsrest is Menge minus
			// the invoiced quantity. dateBestaet takes the position's dateFaellig2 and falls back
			// to the document's dateBestFaellig when that is NULL. The cost centre is LEFT JOINed,
			// so kst can be NULL.
			string strSqlQuery = "SELECT b.belegid, b.belegnummer, b.belegtyp, " +
	"bap.aBelegPositionsNummer, bap.aArtikelNummer, bap.aArtikelNummer2, " +
	"bap.aBez1, bap.aBez2, bap.aZeichnungsnummer, bap.aLieferantennummer, " +
	"bap.fpEinzelpreis, bap.fpGesamtpreis, bap.fpRabatt, bap.fpMenge AS bapMenge, " +
	"(bap.fpMenge - bap.fpAbgerufeneMenge) AS fpWarenrest, " +
	"(bap.fpMenge - bap.fpInRechnung) AS fpRechRest, " +
	"l.abez AS labez1, l.abez2 AS labez2, l.abez3 AS labez3, bap.dateLieferfrist, " +
	"IF (bap.dateFaellig2 IS NULL,b.dateBestFaellig,bap.dateFaellig2) AS dateBestaet, " +
	"st.Nummer AS stSchl, k.Nummer AS kst, f.auftragid, f.eart, f.aauftragnummer, eke.aekeinheit " +
	"FROM einkaufbeleg b " +
	"JOIN bestellungartikelpositionen bap ON bap.BestellungID = b.BelegID " +
	"JOIN fremdleistung fl ON fl.bapid = bap.bestellungartikelpositionenid " +
	"JOIN fertigungsauftragsposition fap ON fap.positionid = fl.fapid " +
	"JOIN fertigungsauftrag f ON f.auftragid = fap.auftragid " + FaQuery +
	"JOIN bestellunglieferanschriften l ON l.BestellungLieferanschriftenID = bap.lieferanschriftid " +
	"JOIN steuerschluessel st ON st.steuerschluesselid = bap.steuerschluesselid " +
	"JOIN einkauffaktor eke ON eke.EKFaktorID = bap.EKFaktorID " +
	"LEFT JOIN kostenstelle k ON k.kostenstelleid = bap.kostenstelleid " +
	"WHERE ";
			// Decides whether the next clause needs an AND prefix. ValidateEingaben guarantees one
			// date is set, so at least one condition always follows WHERE.
			bool boolMindestensEineBedingung = false;

			if (dtLiefer.FenvitoValue != null) {
				strSqlQuery += dtLieferClause();
				boolMindestensEineBedingung = true;
			}

			if (dtBestätigt.FenvitoValue != null) {
				strSqlQuery += (boolMindestensEineBedingung ? "AND " : "") + dtBestätigtClause();
				boolMindestensEineBedingung = true;
			}

			// Keeps only positions where goods are still outstanding.
			if (cbWareneingang.Checked) {
				strSqlQuery += (boolMindestensEineBedingung ? "AND " : "") +
				"fpMenge > fpAbgerufeneMenge ";
				boolMindestensEineBedingung = true;
			}

			// The flag is not set here because this is the last optional clause.
			if (cbRechnung.Checked) {
				strSqlQuery += (boolMindestensEineBedingung ? "AND " : "") +
				"fpMenge > fpInRechnung ";
			}

			lvAusgabe.Items.Clear();

			using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx(strSqlQuery)) {
				while (Reader.Read()) {
					// Starts with one empty string per column, so every SubItems index used below
					// exists.
					ListViewItem item = new ListViewItem(new string[lvAusgabe.Columns.Count]);
					DateTime dateLieferdatum = Reader.GetDateTime("dateLieferfrist");

					// ItemActivate loads the document from this id, and the FA subitem's Tag holds
					// the order id used by the context menu.
					item.Tag = Reader.GetInt32("belegid");
					item.SubItems[chFA.Index].Tag = Reader.GetInt32("auftragid");
					// Shows the order kind abbreviation directly followed by the order number.
					item.SubItems[chFA.Index].Text = Sprachtools.Translate("{0}{1}",
						FertigungsauftragArt.GetAuftragArtKürzel(Reader.GetInt32("eart")),
						Reader.GetString("aauftragnummer"));
					item.SubItems[chBeleg.Index].Text = Sprachtools.Translate("{0} / {1}",
						BelegeToolkit.BelegTypKurzzeichen((BelegTyp) Reader.GetInt32("BelegTyp")),
						Reader.GetString("BelegNummer"));
					item.SubItems[chPos.Index].Text = Reader.GetString("aBelegPositionsNummer");
					item.SubItems[chArtNr.Index].Text = Reader.GetString("aArtikelNummer");
					item.SubItems[chArtNr2.Index].Text = Reader.GetString("aArtikelNummer2");
					item.SubItems[chBestNr.Index].Text = Reader.GetString("aLieferantennummer");
					item.SubItems[chZeichnNr.Index].Text = Reader.GetString("aZeichnungsnummer");
					item.SubItems[chBez1.Index].Text = Reader.GetString("aBez1");
					item.SubItems[chBez2.Index].Text = Reader.GetString("aBez2");
					item.SubItems[chRechRest.Index].Text = Format.NKSMinAnzeige(Reader.GetDecimal("fpRechRest"));
					item.SubItems[chWarenrest.Index].Text = Format.NKSMinAnzeige(Reader.GetDecimal("fpWarenrest"));
					item.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(Reader.GetDecimal("bapMenge"));

					// Unit, confirmed date and cost centre can be NULL and are then left empty.
					if (!Reader.IsDBNull("aekeinheit"))
						item.SubItems[chEinheit.Index].Text = Reader.GetString("aekeinheit");

					item.SubItems[chLiefertermin.Index].Text = dateLieferdatum.ToShortDateString();

					if (!Reader.IsDBNull("dateBestaet"))
						item.SubItems[chBestätigt.Index].Text = Reader.GetDateTime("dateBestaet").ToShortDateString();

					item.SubItems[chEinzeilpreis.Index].Text = Format.NKSMinAnzeige(Reader.GetDecimal("fpEinzelpreis"));
					item.SubItems[chRabatt.Index].Text = Format.NKSMinAnzeige(Reader.GetDecimal("fpRabatt"));
					item.SubItems[chGesamtpreis.Index].Text = Format.NKSMinAnzeige(Reader.GetDecimal("fpGesamtpreis"));

					// The three address lines are joined with single spaces.
					item.SubItems[chLieferanschrift.Index].Text = Reader.GetString("labez1") + " " +
					Reader.GetString("labez2") + " " + Reader.GetString("labez3");

					if (!Reader.IsDBNull("kst"))
						item.SubItems[chKST.Index].Text = Reader.GetString("kst");

					item.SubItems[chStSchl.Index].Text = Reader.GetString("stSchl");

					// Rows are added through AddOptimiert inside the loop. ShowAddedListViewItems
					// is called once after the reader is closed.
					lvAusgabe.Items.AddOptimiert(item);

					if (dateLieferdatum < dtServer)
						item.ForeColor = Color.Red;

					// This assignment comes after the red one, so it wins. An overdue position
					// that is fully delivered and fully invoiced ends up grey.
					if (Reader.GetDecimal("fpWarenrest") == 0 && Reader.GetDecimal("fpRechRest") == 0)
						item.ForeColor = Color.Gray;
				}

				// Redraws at most the first 51 rows. With 10 rows the range is 0 to 9. The count
				// check prevents an end index of -1.
				if (lvAusgabe.Items.Count > 0)
				lvAusgabe.RedrawItems(0, Math.Min(50, lvAusgabe.Items.Count-1), false);
			}

			lvAusgabe.Items.ShowAddedListViewItems();

			if (lvAusgabe.Items.Count == 0) {
			MessageBox.Show(Sprachtools.Translate("Keine Lieferungen von Fremdleistungsartikeln gefunden"),
			Sprachtools.Translate("Spezialberichte"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Returns an empty string when the input is acceptable, and BerichtErstellen compares
		/// against exactly that value.
		/// </summary>
		private string ValidateEingaben() {
			if (dtLiefer.FenvitoValue == null && dtBestätigt.FenvitoValue == null) {
				return Sprachtools.Translate("Es muss das erwartete Lieferdatum oder das Datum der Bestätogung angegeben werden.");
			}

			return "";
		}

	/// <summary>
	/// The upper bound is midnight of the day after the selected day, which is exclusive, so the
	/// whole selected day is included. Unchecked, the range for day D is D &lt;= dateLieferfrist
	/// &lt; D+1. With cbÜberfällige checked, the lower bound is dropped and every earlier date
	/// matches as well.
	/// </summary>
	private string dtLieferClause() {
			string strWhere = "(bap.dateLieferfrist < '" +
			DbTools.DateTimeToDBValue(dtLiefer.Value.Date.AddDays(1));

			if (cbÜberfällige.Checked) {
				strWhere += "') ";
			}
			else {
				strWhere += "' AND bap.dateLieferfrist >= '" + DbTools.DateTimeToDBValue(dtLiefer.Value.Date) + "') ";
			}

			return strWhere;
	}

		/// <summary>
		/// Uses the same day range as dtLieferClause, but each comparison is wrapped in IF so it
		/// tests dateFaellig2 when present and the document's dateBestFaellig otherwise. The outer
		/// parenthesis opened here is closed in either branch below.
		/// </summary>
		private string dtBestätigtClause() {
			string strWhere = "(IF (" + "bap.dateFaellig2 IS NULL," +
			"b.dateBestFaellig < '" + DbTools.DateTimeToDBValue(dtBestätigt.Value.Date.AddDays(1)) +
			"' ," + "bap.dateFaellig2 < '" + DbTools.DateTimeToDBValue(dtBestätigt.Value.Date.AddDays(1)) + "')";

			if (cbÜberfällige.Checked) {
				strWhere += ") ";
			}
			else {
				strWhere += "AND IF (bap.dateFaellig2 IS NULL,b.dateBestFaellig >= '" +
				DbTools.DateTimeToDBValue(dtBestätigt.Value.Date) + "' ,bap.dateFaellig2 >= '" +
				DbTools.DateTimeToDBValue(dtBestätigt.Value.Date) + "')) ";
			}

			return strWhere;
		}

		/// <summary>
		/// The order of the column AddRange call fixes the Index of every header used throughout
		/// the class. Both date pickers share dt_Leave, and cbWareneingang starts checked, so the
		/// first report shows only positions with goods outstanding.
		/// </summary>
		private void InitializeComponent() {
			gpAnzeigeoptionen = new GroupBox();
			dtBestätigt = new FenvitoDatePicker();
			laBestätigt = new FenvitoLabel();
			laLiefer = new FenvitoLabel();
			dtLiefer = new FenvitoDatePicker();
			cbRechnung = new FenvitoCheckBox();
			cbWareneingang = new FenvitoCheckBox();
			laFA = new FenvitoLabel();
			ucAuftrag = new FertigungsauftragPicker();
			cbÜberfällige = new FenvitoCheckBox();
			gbAusgabe = new GroupBox();
			lvAusgabe = new FenvitoListView();
			chFA = new ColumnHeader();
			chBeleg = new ColumnHeader();
			chPos = new ColumnHeader();
			chArtNr = new ColumnHeader();
			chArtNr2 = new ColumnHeader();
			chBestNr = new ColumnHeader();
			chZeichnNr = new ColumnHeader();
			chBez1 = new ColumnHeader();
			chBez2 = new ColumnHeader();
			chRechRest = new ColumnHeader();
			chWarenrest = new ColumnHeader();
			chMenge = new ColumnHeader();
			chEinheit = new ColumnHeader();
			chLiefertermin = new ColumnHeader();
			chBestätigt = new ColumnHeader();
			chEinzeilpreis = new ColumnHeader();
			chRabatt = new ColumnHeader();
			chGesamtpreis = new ColumnHeader();
			chLieferanschrift = new ColumnHeader();
			chKST = new ColumnHeader();
			chStSchl = new ColumnHeader();
			gpAnzeigeoptionen.SuspendLayout();
			gbAusgabe.SuspendLayout();
			SuspendLayout();
			//
			// gpAnzeigeoptionen
			//
			gpAnzeigeoptionen.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gpAnzeigeoptionen.Controls.Add(dtBestätigt);
			gpAnzeigeoptionen.Controls.Add(laBestätigt);
			gpAnzeigeoptionen.Controls.Add(laLiefer);
			gpAnzeigeoptionen.Controls.Add(dtLiefer);
			gpAnzeigeoptionen.Controls.Add(cbRechnung);
			gpAnzeigeoptionen.Controls.Add(cbWareneingang);
			gpAnzeigeoptionen.Controls.Add(laFA);
			gpAnzeigeoptionen.Controls.Add(ucAuftrag);
			gpAnzeigeoptionen.Controls.Add(cbÜberfällige);
			gpAnzeigeoptionen.Location = new Point(0, 0);
			gpAnzeigeoptionen.Name = "gpAnzeigeoptionen";
			gpAnzeigeoptionen.Size = new Size(560, 104);
			gpAnzeigeoptionen.TabIndex = 10;
			gpAnzeigeoptionen.TabStop = false;
			gpAnzeigeoptionen.Text = "Anzeigeoptionen";
			//
			// dtBestätigt
			//
			dtBestätigt.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
			dtBestätigt.Location = new Point(120, 48);
			dtBestätigt.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			dtBestätigt.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
			dtBestätigt.Name = "dtBestätigt";
			dtBestätigt.Size = new Size(88, 21);
			dtBestätigt.TabIndex = 2;
			dtBestätigt.Leave += dt_Leave;
			//
			// laBestätigt
			//
			laBestätigt.AutoSize = true;
			laBestätigt.Location = new Point(8, 49);
			laBestätigt.Name = "laBestätigt";
			laBestätigt.Size = new Size(89, 15);
			laBestätigt.TabIndex = 11;
			laBestätigt.Text = "bestätigt zum";
			laBestätigt.TextAlign = ContentAlignment.MiddleLeft;
			//
			// laLiefer
			//
			laLiefer.AutoSize = true;
			laLiefer.Location = new Point(8, 25);
			laLiefer.Name = "laLiefer";
			laLiefer.Size = new Size(79, 15);
			laLiefer.TabIndex = 10;
			laLiefer.Text = "Lieferdatum";
			laLiefer.TextAlign = ContentAlignment.MiddleLeft;
			//
			// dtLiefer
			//
			dtLiefer.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte) (0)));
			dtLiefer.Location = new Point(120, 24);
			dtLiefer.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			dtLiefer.MinDate = new DateTime(1900, 1, 1, 0, 0, 0, 0);
			dtLiefer.Name = "dtLiefer";
			dtLiefer.Size = new Size(88, 21);
			dtLiefer.TabIndex = 1;
			dtLiefer.Leave += dt_Leave;
			//
			// cbRechnung
			//
			cbRechnung.AutoSize = true;
			cbRechnung.Location = new Point(392, 50);
			cbRechnung.Name = "cbRechnung";
			cbRechnung.Size = new Size(124, 17);
			cbRechnung.TabIndex = 5;
			cbRechnung.Text = "Rechnungsrest > 0";
			toolTip.SetToolTip(cbRechnung, "zeigt auch überfällige Bestellungen an");
			cbRechnung.UseVisualStyleBackColor = true;
			//
			// cbWareneingang
			//
			cbWareneingang.AutoSize = true;
			cbWareneingang.Checked = true;
			cbWareneingang.CheckState = CheckState.Checked;
			cbWareneingang.Location = new Point(392, 26);
			cbWareneingang.Name = "cbWareneingang";
			cbWareneingang.Size = new Size(100, 17);
			cbWareneingang.TabIndex = 4;
			cbWareneingang.Text = "Warenrest > 0";
			toolTip.SetToolTip(cbWareneingang, "zeigt auch überfällige Bestellungen an");
			cbWareneingang.UseVisualStyleBackColor = true;
			//
			// laFA
			//
			laFA.AutoSize = true;
			laFA.Location = new Point(8, 73);
			laFA.Name = "laFA";
			laFA.Size = new Size(97, 15);
			laFA.TabIndex = 5;
			laFA.Text = "Fertigungsauftrag";
			laFA.TextAlign = ContentAlignment.MiddleLeft;
			//
			// ucAuftrag
			//
			ucAuftrag.AuftragID = 0;
			ucAuftrag.Fertigungsauftrag = null;
			ucAuftrag.Location = new Point(120, 72);
			ucAuftrag.Name = "ucAuftrag";
			ucAuftrag.Size = new Size(232, 21);
			ucAuftrag.TabIndex = 3;
			//
			// cbÜberfällige
			//
			cbÜberfällige.AutoSize = true;
			cbÜberfällige.Location = new Point(392, 74);
			cbÜberfällige.Name = "cbÜberfällige";
			cbÜberfällige.Size = new Size(151, 17);
			cbÜberfällige.TabIndex = 6;
			cbÜberfällige.Text = "überfällige Bestellungen";
			toolTip.SetToolTip(cbÜberfällige, "zeigt auch überfällige Bestellungen an");
			cbÜberfällige.UseVisualStyleBackColor = true;
			//
			// gbAusgabe
			//
			gbAusgabe.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gbAusgabe.Controls.Add(lvAusgabe);
			gbAusgabe.Location = new Point(0, 104);
			gbAusgabe.Name = "gbAusgabe";
			gbAusgabe.Size = new Size(561, 273);
			gbAusgabe.TabIndex = 20;
			gbAusgabe.TabStop = false;
			gbAusgabe.Text = "Ausgabe";
			//
			// lvAusgabe
			//
			lvAusgabe.AllowColumnReorder = true;
			lvAusgabe.BackColor = SystemColors.Window;
			lvAusgabe.Columns.AddRange(new ColumnHeader[] {chFA, chBeleg, chPos, chArtNr, chArtNr2, chBestNr,
			chZeichnNr, chBez1, chBez2, chRechRest, chWarenrest, chMenge, chEinheit, chLiefertermin, chBestätigt,
			chEinzeilpreis, chRabatt, chGesamtpreis, chLieferanschrift, chKST, chStSchl});
			lvAusgabe.Dock = DockStyle.Fill;
			lvAusgabe.ForeColor = SystemColors.ControlText;
			lvAusgabe.FullRowSelect = true;
			lvAusgabe.GridLines = true;
			lvAusgabe.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			lvAusgabe.HideSelection = false;
			lvAusgabe.Location = new Point(3, 17);
			lvAusgabe.Name = "lvAusgabe";
			lvAusgabe.Protected = false;
			lvAusgabe.Size = new Size(555, 253);
			lvAusgabe.TabIndex = 10;
			lvAusgabe.UseCompatibleStateImageBehavior = false;
			lvAusgabe.View = View.Details;
			lvAusgabe.ItemActivate += lvAusgabe_ItemActivate;
			//
			// chFA
			//
			chFA.Text = "FA";
			//
			// chBeleg
			//
			chBeleg.Text = "Beleg";
			chBeleg.TextAlign = HorizontalAlignment.Right;
			chBeleg.Width = 100;
			//
			// chPos
			//
			chPos.Text = "Pos.";
			chPos.TextAlign = HorizontalAlignment.Right;
			chPos.Width = 40;
			//
			// chArtNr
			//
			chArtNr.Text = "Art.-Nr.";
			chArtNr.TextAlign = HorizontalAlignment.Right;
			//
			// chArtNr2
			//
			chArtNr2.Text = "Art.-Nr.2";
			chArtNr2.TextAlign = HorizontalAlignment.Right;
			//
			// chBestNr
			//
			chBestNr.Text = "Best.-Nr.";
			chBestNr.TextAlign = HorizontalAlignment.Right;
			chBestNr.Width = 100;
			//
			// chZeichnNr
			//
			chZeichnNr.Text = "Zeichn.-Nr.";
			chZeichnNr.Width = 100;
			//
			// chBez1
			//
			chBez1.Text = "Bez. 1";
			chBez1.Width = 150;
			//
			// chBez2
			//
			chBez2.Text = "Bez. 2";
			chBez2.Width = 150;
			//
			// chRechRest
			//
			chRechRest.Text = "Rechnungsrest";
			chRechRest.TextAlign = HorizontalAlignment.Right;
			chRechRest.Width = 100;
			//
			// chWarenrest
			//
			chWarenrest.Text = "Warenrest";
			chWarenrest.TextAlign = HorizontalAlignment.Right;
			chWarenrest.Width = 100;
			//
			// chMenge
			//
			chMenge.Text = "Menge";
			chMenge.TextAlign = HorizontalAlignment.Right;
			chMenge.Width = 100;
			//
			// chEinheit
			//
			chEinheit.Text = "Einheit";
			chEinheit.TextAlign = HorizontalAlignment.Right;
			chEinheit.Width = 80;
			//
			// chLiefertermin
			//
			chLiefertermin.Text = "Liefertermin";
			chLiefertermin.TextAlign = HorizontalAlignment.Right;
			chLiefertermin.Width = 80;
			//
			// chBestätigt
			//
			chBestätigt.Text = "bestätigt zum";
			chBestätigt.TextAlign = HorizontalAlignment.Right;
			chBestätigt.Width = 80;
			//
			// chEinzeilpreis
			//
			chEinzeilpreis.Text = "Einzeilpreis";
			chEinzeilpreis.TextAlign = HorizontalAlignment.Right;
			chEinzeilpreis.Width = 100;
			//
			// chRabatt
			//
			chRabatt.Text = "Rabatt";
			chRabatt.TextAlign = HorizontalAlignment.Right;
			chRabatt.Width = 80;
			//
			// chGesamtpreis
			//
			chGesamtpreis.Text = "Gesamtpreis";
			chGesamtpreis.TextAlign = HorizontalAlignment.Right;
			chGesamtpreis.Width = 100;
			//
			// chLieferanschrift
			//
			chLieferanschrift.Text = "Lieferanschrift";
			chLieferanschrift.Width = 150;
			//
			// chKST
			//
			chKST.Text = "K.-St.";
			//
			// chStSchl
			//
			chStSchl.Text = "St.-Schl.";
			chStSchl.Width = 80;
			//
			// BerichtFLBestellungenPanel
			//
			AutoScaleDimensions = new SizeF(7F, 15F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(gbAusgabe);
			Controls.Add(gpAnzeigeoptionen);
			Name = "BerichtFLBestellungenPanel";
			Size = new Size(561, 385);
			gpAnzeigeoptionen.ResumeLayout(false);
			gpAnzeigeoptionen.PerformLayout();
			gbAusgabe.ResumeLayout(false);
			ResumeLayout(false);
		}

	private static Font fontBold = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel);

		/// <summary>
		/// When the selected row belongs to the order already loaded in the picker, that instance
		/// is reused; otherwise the order is loaded by id. QueryEditmode is called before the edit
		/// form opens, and any exception goes to the notification.
		/// </summary>
		private void miFAöffnen_Click(object sender, EventArgs e) {
			if (lvAusgabe.SelectedItems.Count == 0)
				return;

			try {
				int auftragID = (int) lvAusgabe.SelectedItems[0].SubItems[chFA.Index].Tag;
				Fertigungsauftrag fa;

				if (ucAuftrag.AuftragID == auftragID) {
					fa = ucAuftrag.Fertigungsauftrag;
				} else {
					fa = new Fertigungsauftrag(auftragID);
				}
				fa.QueryEditmode();
				FertigungsauftragEditForm faEdit = new FertigungsauftragEditForm(fa);
				WindowsControlLibrary.MdiHelper.AddChild(faEdit);
			}
			catch (Exception exception) {
				FenvitoEvents.Notification(exception);
			}
		}

		/// <summary>
		/// The document type decides between the sales and the purchase edit form. Only
		/// ApplicationException is passed to the notification.
		/// </summary>
		private void lvAusgabe_ItemActivate(object sender, EventArgs e) {
			if (lvAusgabe.SelectedItems.Count == 0)
				return;

			try {
				IBeleg beleg = Belege.BelegLaden(User.Current, (int) lvAusgabe.SelectedItems[0].Tag);
				BelegEditFormularBase pos;
				if (BelegTypen.IsVerkaufbeleg(beleg.BelegTyp)) {
					pos = new VerkaufsBelegEditFormular(beleg);
				} else {
					pos = new EinkaufsBelegEditFormular(beleg);
				}
				MdiHelper.AddChild(pos, FindForm());
			}
			catch (ApplicationException err) {
				FenvitoEvents.Notification(err);
			}
		}

		/// <summary>
		/// When both dates have been cleared, the delivery date is reset to the server date, so
		/// BerichtErstellen still has a date to filter on.
		/// </summary>
		private void dt_Leave(object sender, EventArgs e) {
			if (dtLiefer.FenvitoValue == null && dtBestätigt.FenvitoValue == null) {
				dtLiefer.FenvitoValue = new FenvitoDate(User.Current.Datenbankverbindung.GetDate());
			}
		}
	}
}
