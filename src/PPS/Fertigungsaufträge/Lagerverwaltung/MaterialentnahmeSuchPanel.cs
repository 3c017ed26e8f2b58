/*
 * Searches production data in one of two views, switched by two radio buttons: withdrawal slips
 * per production order, or material positions whose withdrawn quantity may need correcting.
 * SucheBeginnen passes the search text to SucheNach, which builds SQL from the filter controls,
 * refills whichever list view is active and rebuilds faNums. In the correction view each row's
 * needed quantity comes from BerechneSollmengeAnhandBDE, its rest is needed minus withdrawn, and
 * IDs are stored in subitem tags that the index properties, SetzeMaterialscheinID and the check
 * handlers read back. The flags isLoading and lvMaterialkorrektur_ItemChecked_Active stop handlers
 * from reacting while the code changes controls itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using PPS.Enumerations;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Relies on the base SuchPanel for isLoading, user, dbConn, OnBenutzereingabe, OnErweitern and
	/// DisplayResultStatus.
	/// </summary>
	public class MaterialentnahmeSuchPanel : SuchPanel
	{
		#region Variablen

		private GroupBox gbSuche;
		private GroupBox gbSuchergebnisse;

		/// <summary>
		/// Both list views share the same location and size; the view radio handlers make exactly
		/// one of them visible.
		/// </summary>
		private FenvitoListView lvMaterialschein;
		private ColumnHeader chMaterialscheinnummer;
		private ColumnHeader chAuftragsnummer;
		private ColumnHeader chAnzahlPositionen;
		private ColumnHeader chDatum;
		private FenvitoLabel laSuchbegriff;
		private FenvitoTextBox tbSuchbegriff;
		private FenvitoLabel laAuftrag;
		private FertigungsauftragPicker ucAuftrag;
		private FenvitoLabel laErgebnis;
		private FenvitoButton buErweitern;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds one order number per row of the active list, in row order. It is cleared on every
		/// search and on every view switch.
		/// </summary>
		private ArrayList faNums;
		private FenvitoCheckBox cbArchiv;

		private FenvitoRadioButton rbMatkorrektur;
		private FenvitoRadioButton rbMatschein;
		private GroupBox gpAnsichtsoptionen;
		private FenvitoListView lvMaterialkorrektur;
		private ColumnHeader chKorrigieren;
		private ColumnHeader chFANr;
		private ColumnHeader chFA;
		private ColumnHeader chStatus;
		private ColumnHeader chEingesteuert;
		private ColumnHeader chAbgeschlossen;
		private ColumnHeader chTechBez;
		private ColumnHeader chTechNr;
		private ColumnHeader chArbeitsgangBez;
		private ColumnHeader chArbeitsgangNr;
		private ColumnHeader chMaterialBez;
		private ColumnHeader chMaterialNr;
		private ColumnHeader chMaterialTyp;
		private ColumnHeader chPosition;
		private ColumnHeader chBenötigtSoll;
		private ColumnHeader chBenötigtBDE;
		private ColumnHeader chEntnommen;
		private ColumnHeader chRest;
		/// <summary>
		/// These three boxes pick the order statuses that FAStatusString puts into its IN list; the
		/// two ticked ones also enable their date pickers.
		/// </summary>
		private CheckBox cbAbgeschlossen;
		private CheckBox cbAusgesteuert;
		private CheckBox cbEingesteuert;
		private GroupBox gbFAStatus;
		private FenvitoLabel fenvitoLabel2;
		private FenvitoDatePicker ucAbVon;
		private FenvitoLabel fenvitoLabel3;
		private FenvitoDatePicker ucEinBis;
		private FenvitoLabel fenvitoLabel4;
		private FenvitoDatePicker ucEinVon;
		private FenvitoLabel fenvitoLabel1;
		private FenvitoDatePicker ucAbBis;

		/// <summary>
		/// These boxes choose the columns that the search text is matched against in the correction
		/// query.
		/// </summary>
		private CheckBox cbMatNr;
		private CheckBox cbTechNr;
		private CheckBox cbMatscheinNr;
		private CheckBox cbNurRest;
		/// <summary>
		/// Format string for quantities, built in the constructor from the decimal places setting;
		/// a setting of 3 gives "n3".
		/// </summary>
		private string NKS;
		/// <summary>
		/// Used as ForeColor for rows that need a batch or serial number, or whose rest is zero.
		/// </summary>
		private Color colorGrau;
		private CheckBox cbNurPositiv;

		private FenvitoLabel laNurAnzeigen;
		private GroupBox gbStrategie;
		private FenvitoRadioButton rbBDE;
		private FenvitoRadioButton rbPlanung;
		private CheckBox cbFA;
		private ContextMenu contextLvKor;

		#endregion

		/// <summary>
		/// The rbMatschein state alone decides which list is treated as active.
		/// </summary>
		public override FenvitoListView ActiveListView
		{
			get
			{
				if (MaterialscheinNummernListViewAktiv)
					return lvMaterialschein;
				else
					return lvMaterialkorrektur;
			}
		}

		public FenvitoListView LvMaterialschein
		{
			get
			{
				return lvMaterialschein;
			}
		}

		public FenvitoListView LvMaterialkorrektur
		{
			get
			{
				return lvMaterialkorrektur;
			}
		}

		public RadioButton RbMatschein
		{
			get
			{
				return rbMatschein;
			}
		}

		public RadioButton RbMatkorrektur
		{
			get
			{
				return rbMatkorrektur;
			}
		}

		/// <summary>
		/// Copies faNums into a new array on each call, so changing the array does not change the
		/// panel. faNums is created only when the constructor finds a current user.
		/// </summary>
		public string[] FANummern
		{
			get
			{
				return (string[])faNums.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// Every handler and SucheNach branches on this flag, so the radio button is the single
		/// source of the current view.
		/// </summary>
		public bool MaterialscheinNummernListViewAktiv
		{
			get
			{
				return rbMatschein.Checked;
			}
		}
		/// <summary>
		/// The column index properties let outside code read the tags that SucheNach stores on each
		/// correction row.
		/// </summary>
		public int ChPositionIndex
		{
			get
			{
				return chPosition.Index;
			}
		}

		public int ChFAIndex
		{
			get
			{
				return chFA.Index;
			}
		}

		public int ChRestIndex
		{
			get
			{
				return chRest.Index;
			}
		}

		public int ChStatusIndex
		{
			get
			{
				return chStatus.Index;
			}
		}

		public int ChEingesteuertIndex
		{
			get
			{
				return chEingesteuert.Index;
			}
		}

		public int ChAbgeschlossenIndex
		{
			get
			{
				return chAbgeschlossen.Index;
			}
		}

		/// <summary>
		/// Returns the Arbeitsgang name column, whose subitem Tag holds the operation position ID
		/// (AGPositionID).
		/// </summary>
		public int ChFAPIndex
		{
			get
			{
				return chArbeitsgangBez.Index;
			}
		}

		/// <summary>
		/// Returns the material name column, whose subitem Tag holds the material position ID
		/// (PositionID).
		/// </summary>
		public int ChFAPMatIndex
		{
			get
			{
				return chMaterialBez.Index;
			}
		}

		#region Konstruktoren

		/// <summary>
		/// Registers the panel with the given container after the normal setup has run.
		/// </summary>
		public MaterialentnahmeSuchPanel(System.ComponentModel.IContainer container)
			: this()
		{
			container.Add(this);
		}
		/// <summary>
		/// When false, lvMaterialkorrektur_ItemChecked ignores check changes. SucheNach and the
		/// handler itself switch it off while they set Checked.
		/// </summary>
		private bool lvMaterialkorrektur_ItemChecked_Active = true;

		/// <summary>
		/// With no current user the constructor stops after InitializeComponent, with isLoading
		/// still true. In that case faNums, NKS, colorGrau, user and dbConn are left unset.
		/// </summary>
		public MaterialentnahmeSuchPanel()
		{
			// isLoading keeps change handlers from starting searches while controls are set up.
			isLoading = true;

			InitializeComponent();

			tbSuchbegriff.SucheBeginnenBeiEnter = true;
			//UI-Designer wanted!!!
			if (User.Current == null)
				return;

			faNums = new ArrayList();
			NKS = "n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			colorGrau = Color.FromArgb(128, 128, 128);

			// Types are placed by column Index, so reordering the designer columns keeps them
			// matched.
			FenvitoColumnTypes[] ct = new FenvitoColumnTypes[lvMaterialschein.Columns.Count];
			ct[chAnzahlPositionen.Index] = FenvitoColumnTypes.Integer;
			ct[chAuftragsnummer.Index] = FenvitoColumnTypes.Integer;
			ct[chDatum.Index] = FenvitoColumnTypes.Datum;
			ct[chMaterialscheinnummer.Index] = FenvitoColumnTypes.Integer;
			lvMaterialschein.SetColumnTypes(ct);

			// Number columns sort as text when article numbers are alphanumeric, else as integers.
			bool matnrIsAlpha = new LaufnummerAlpha("aArtikelNr", "varianten", "aArtikelnummer").IsAlpha;
			FenvitoColumnTypes[] ct2 = new FenvitoColumnTypes[lvMaterialkorrektur.Columns.Count];
			ct2[chKorrigieren.Index] = FenvitoColumnTypes.Text;
			ct2[chFANr.Index] = FenvitoColumnTypes.Integer;
			ct2[chFA.Index] = FenvitoColumnTypes.Text;
			ct2[chStatus.Index] = FenvitoColumnTypes.Text;
			ct2[chEingesteuert.Index] = FenvitoColumnTypes.Datum;
			ct2[chAbgeschlossen.Index] = FenvitoColumnTypes.Datum;
			ct2[chTechBez.Index] = FenvitoColumnTypes.Text;
			ct2[chTechNr.Index] = matnrIsAlpha ? FenvitoColumnTypes.Text : FenvitoColumnTypes.Integer;
			ct2[chArbeitsgangBez.Index] = FenvitoColumnTypes.Text;
			ct2[chArbeitsgangNr.Index] = FenvitoColumnTypes.Integer;
			ct2[chMaterialBez.Index] = FenvitoColumnTypes.Text;
			ct2[chMaterialNr.Index] = matnrIsAlpha ? FenvitoColumnTypes.Text : FenvitoColumnTypes.Integer;
			ct2[chMaterialTyp.Index] = FenvitoColumnTypes.Text;
			ct2[chPosition.Index] = FenvitoColumnTypes.Text;
			ct2[chBenötigtSoll.Index] = FenvitoColumnTypes.Number;
			ct2[chBenötigtBDE.Index] = FenvitoColumnTypes.Number;
			ct2[chEntnommen.Index] = FenvitoColumnTypes.Number;
			ct2[chRest.Index] = FenvitoColumnTypes.Number;
			lvMaterialkorrektur.SetColumnTypes(ct2);
			// This handler is wired here, not in InitializeComponent, so it is attached only when
			// a user is present.
			lvMaterialkorrektur.ItemChecked += new ItemCheckedEventHandler(lvMaterialkorrektur_ItemChecked);
			MaterialkorrekturListViewContextMenu();

			// Every query in this panel runs on dbConn, so it must be set before the first search.
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			// A null sender applies the slip view settings without starting a search.
			this.rbMatschein_CheckedChanged(null, null);
			isLoading = false;
		}

		/// <summary>
		/// Reuses the menu already attached to the list view rather than creating a new one.
		/// Clearing it first keeps repeated calls from adding the three entries twice. Printing is
		/// switched off for this list.
		/// </summary>
		private void MaterialkorrekturListViewContextMenu()
		{
			contextLvKor = lvMaterialkorrektur.ContextMenu;
			contextLvKor.MenuItems.Clear();
			contextLvKor.MenuItems.Add("alle auswählen", new EventHandler(miAuswählen_Click));
			contextLvKor.MenuItems.Add("abgeschlossene auswählen", new EventHandler(miAbgeschlossene_Click));
			contextLvKor.MenuItems.Add("alle abwählen", new EventHandler(miAbwählen_Click));
			lvMaterialkorrektur.DruckenErmöglichen = false;
		}

		#endregion

		#region Methoden

		public override void SuchfeldFokussieren()
		{
			ActiveControl = tbSuchbegriff;
		}

		/// <summary>
		/// Only sets the text. A search can follow only through tbSuchbegriff_TextChanged, which
		/// fires a search in slip view when isLoading is false.
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			if (nummer != null)
			{
				this.tbSuchbegriff.Text = nummer;
			}
			else
			{
				this.tbSuchbegriff.Text = Sprachtools.Translate("");
			}
		}

		public override void SucheBeginnen()
		{
			SucheNach(this.tbSuchbegriff.Text);
		}

		/// <summary>
		/// Setzt die in der MaterialentnahmescheinMaske angelegte MaterialscheinID am
		/// entsprechenden Fertigungsschein (Tags der gesamten FA-Positionen).
		/// </summary>
		/// <param name="matscheinid">ID des soeben angelegten Materialscheins.</param>
		/// <param name="faid">ID des dazugehörigen Fertigungsauftrags.</param>
		public void SetzeMaterialscheinID(int matscheinid, int faid)
		{
			// Only rows that have no slip ID yet and whose FA column tag equals faid get the new
			// ID. Rows of other orders, and rows that already carry a slip, stay as they are.
			foreach (ListViewItem item in lvMaterialkorrektur.Items)
			{
				if (item.Tag == null)
				{					// MatscheinID null?
					if ((int)item.SubItems[ChFAIndex].Tag == faid)
					{               // FAID gleich der hereingereichten FAID?
						item.Tag = matscheinid;                    
					}
				}
			}
		}
		/// <summary>
		/// Durchsucht die FA-Liste im MEKorrekturSuchPanel nach der entsprechenden
		/// FA-Nummer und aktualisiert den Tag.
		/// </summary>
		/// <param name="faid"></param>
		public void MaterialscheinTagsAktualisieren(int faid)
		{
			// Only the first slip the reader returns for the order is used. If the order has no
			// slip, no row changes.
			using (DataReaderEx dr = dbConn.getResultReaderEx(
				"SELECT MaterialentnahmescheinID " +
				"FROM Materialentnahmeschein " +
				"WHERE AuftragID = " + faid))
			{
				if (dr.Read())
				{
					SetzeMaterialscheinID(dr.GetInt32("MaterialentnahmescheinID"), faid);
				}
			}
		}

		/// <summary>
		/// Generiere die zusammengesetzte Abfrage für die MaterialkorrekturListview
		/// </summary>
		/// <param name="matPosID">Die PositionID zur Suche spezieller Auftragspositionsdatensätze.</param>
		/// <param name="suchString">Suchstring, der auf die Datenbankabfrage anzuwenden ist.</param>
		/// <returns>Datenbankabfrage als String.</returns>
		private string GetQueryKorrektur(int matPosID, string suchString)
		{
			// With matPosID 0 the query uses all panel filters and is sorted. With any other value
			// it is narrowed to one assignment and ignores the filters.
			string sqlcommand = "SELECT ";
			sqlcommand += "  f.AuftragID, f.aAuftragnummer, f.eArt, t.aBezeichnung, t.aTechnologienummer AS aTechnr, ";
			sqlcommand += "  ag.aArbeitsgangnummer, ag.aBezeichnung AS aAGBezeichnung, ";
			sqlcommand += "  tpmz.VariantenID, tpmz.TechnologieID, tpmz.eBezug, ";
			sqlcommand += "  fapmat.PositionID, fap.fpMengeagsoll, ";
			sqlcommand += "  fap.aPositionsnummer AS aPositionsnummerAG, fapmat.aPositionsnummer, ";
			sqlcommand += "  tpmz.fpMengefix, tpmz.fpMengefixWE, ";
			sqlcommand += "  fapmat.fpIstmenge, fapmat.fpIstmengeWE, ";
			sqlcommand += "  fapmat.fpSollmenge, fapmat.fpSollmengeWE, ";
			sqlcommand += "  fap.fpSollmenge AS fapfpSollmenge, fap.fpSollmengeWE AS fapfpSollmengeWE, ";
			sqlcommand += "  fap.fpIstmenge AS fapfpIstmenge, fap.fpIstmengeWE AS fapfpIstmengeWE, ";
			sqlcommand += "  fap.fpAusschuss AS fapfpAusschuss, fap.fpAusschussWE AS fapfpAusschussWE, ";
			sqlcommand += "  fap.fpMehrarbeit AS fapfpMehrarbeit, fap.fpMehrarbeitWE AS fapfpMehrarbeitWE, ";
			sqlcommand += "  t2.aTechnologienummer, t2.aBezeichnung AS at2Bezeichnung, ";
			sqlcommand += "  v.aArtikelnummer, tpmz.aArtikelbezeichnung, ";
			sqlcommand += "  mes.MaterialentnahmescheinID, mes.aMaterialentnahmescheinnummer, f.eStatus, tpmz.TechposmatzuordnungID, ";
			sqlcommand += "  ag.fpBearbeitungmenge AS AGBearbeitungsmenge, ag.fpBearbeitungmengeWE AS AGBearbeitungsmengeWE, ";
			sqlcommand += "  basis.eChargennrverw, basis.eSeriennrverw, ";
			sqlcommand += "  f.dateEingesteuert, f.dateFertiggestellt, fap.PositionID AS AGPositionID ";
			sqlcommand += "FROM fertigungsauftragsposition fapmat ";
			// fap is the operation position (eTyp 1) that shares TechposID with the material
			// position fapmat. Its counts drive the BDE calculation.
			sqlcommand += "JOIN fertigungsauftragsposition fap ON fapmat.TechposID = fap.TechposID AND fap.eTyp = 1 ";
			// Only assignments with bEigenfertigung = 0 are joined, so in-house manufactured parts
			// never appear.
			sqlcommand += "JOIN techposmatzuordnung tpmz ON tpmz.TechposmatzuordnungID = fapmat.TechposmatID AND tpmz.bEigenfertigung = 0 ";
			sqlcommand += "JOIN fertigungsauftrag f ON f.AuftragID = fap.AuftragID ";
			// The archive condition sits in the join to fertigungsauftrag, so archived orders drop
			// out of the inner join.
			if (!cbArchiv.Checked && matPosID == 0)
				sqlcommand += "AND f.bArchiv=0 ";
			sqlcommand += "JOIN arbeitsgang ag ON ag.ArbeitsgangID = fap.KomponentenID ";
			sqlcommand += "JOIN technologie t ON f.TechnologieID = t.TechnologieID ";
			// t2 and v are left joins because a position is either an article (VariantenID set) or
			// a sub-assembly technology; SucheNach chooses its display texts by which one is
			// present.
			sqlcommand += "LEFT JOIN technologie t2 on t2.TechnologieID = tpmz.TechnologieID ";
			sqlcommand += "LEFT JOIN varianten v on v.VariantenID = tpmz.VariantenID ";
			sqlcommand += "LEFT JOIN materialentnahmeschein mes ON mes.AuftragID = f.AuftragID ";
			sqlcommand += "LEFT JOIN basisartikel basis ON basis.BasisartikelID = v.BasisartikelID ";

			// Only material positions of type 2 that have a parent position, or positions of type
			// 6, are listed.
			sqlcommand += "WHERE ((fapmat.eTyp = 2 AND NOT fapmat.OberpositionID is null) OR fapmat.eTyp = 6) ";
			// The status filter, order filter and search text are applied only in list mode, never
			// when a single position is looked up.
			if (matPosID == 0)
			{
				sqlcommand += FAStatusString();

				if (ucAuftrag.Fertigungsauftrag != null)
					sqlcommand += "AND f.AuftragID=" + ucAuftrag.Fertigungsauftrag.ID + " ";

				ArrayList al = new ArrayList();
				if (cbMatscheinNr.Checked)
					al.Add("mes.aMaterialentnahmescheinnummer");
				if (cbMatNr.Checked)
				{
					al.Add("v.aArtikelnummer");
					al.Add("tpmz.aArtikelbezeichnung");
					al.Add("t2.aTechnologienummer");
					al.Add("t2.aBezeichnung");
				}
				if (cbTechNr.Checked)
				{
					al.Add("t.aBezeichnung");
					al.Add("t.aTechnologienummer");
				}
				if (cbFA.Checked)
					al.Add("f.aauftragnummer");

				string[] suchspalten = (string[])al.ToArray(typeof(string));
				// With no search column ticked the search text is not applied at all.
				if (suchspalten.Length > 0)
					sqlcommand = sqlcommand + "AND " + SucheToolkit.GetSuchString(suchspalten, suchString);

				sqlcommand += " ORDER BY f.aAuftragnummer DESC, fapmat.aPositionsnummer";

			}
			else
			{
				// The single-position lookup adds only this condition, with no ordering. For
				// matPosID 17 it appends " AND TechposmatzuordnungID = 17".
				sqlcommand = sqlcommand + " AND TechposmatzuordnungID = " + matPosID ;
			}

			return sqlcommand;
		}

		/// <summary>
		/// Methode berechnet die Benötigten Menge laut BDE (Ist).
		/// Formel: Planmenge * ((Summer der gemeldeten WE / Planmenge) - (gemeldete Rüstmenge / Planmenge) + Anzahl der verwendeten Bg)
		/// Ist muss immer aktuell sein, da sie sich mit jeder Meldung ändern kann.
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		private WertEinheit BerechneSollmengeAnhandBDE(IDataReaderEx dr)
		{
			// The material position's Soll includes the Rüstmenge, so subtracting fpMengefix below
			// leaves the pure plan quantity.
			WertEinheit soll = WE.GetWertEinheit(dr, "fpSollmenge"); //WE zu meldende Menge/Sollmenge für den FAF-Mat
			// With "gemäß Planung" chosen, the full Soll is returned unchanged and none of the
			// reported quantities are read.
			if (rbPlanung.Checked)
				return soll;

			// Anz. Bg im Std zur FAP
			decimal menge = (decimal)dr.GetInt32("fpMengeagsoll");
			// Rüstmenge
			WertEinheit ruest = WE.GetWertEinheit(dr, "fpMengefix");
			// Planmenge des FAF-Mat
			WertEinheit plan = soll - ruest;

			WE.GetWertEinheit(dr, "fpIstmenge");
			// gemeldete Menge , Leistung, Ausschuss , Mehrleis. insgesamt
			WertEinheit istFAP = WE.GetWertEinheit(dr, "fapfpIstmenge") + WE.GetWertEinheit(dr, "fapfpAusschuss") + WE.GetWertEinheit(dr, "fapfpMehrarbeit");
			// Einheit soll
			WertEinheit sollFAP = WE.GetWertEinheit(dr, "fapfpSollmenge");

			WertEinheit benötigt;
			// Durchführungen example: fpMengeagsoll 4, reported 250, Bearbeitungsmenge 100, FAP
			// Soll 400 gives ceil(2.5)=3 used and ceil(4)=4 planned runs, so 4+3-4=3 runs and
			// 3/4=0.75; with Soll 110 and Rüst 10 the result is 100*0.75+10=85.
			if (dr.GetInt32("eBezug") == (int)MatBgBezug.BezugAufDurchführungen)
			{

				// Benötigte Materialrest
				WertEinheit bearbMenge = WE.GetWertEinheit(dr, "AGBearbeitungsmenge").GetConverted(istFAP.AktEinheit);
				decimal verwendeteBg = Math.Ceiling(istFAP.Wert / bearbMenge.Wert);
				decimal sollAnzBg = Math.Ceiling(sollFAP.Wert / bearbMenge.Wert);
				decimal anzverwendet = menge + verwendeteBg - sollAnzBg;
				decimal anteil = anzverwendet;
				// When fpMengeagsoll is 0 the run count is used as the factor directly instead of
				// as a fraction.
				if (menge > 0)
					anteil = anteil / menge;
				benötigt = plan * anteil;
				// The Rüstmenge is added only when at least one run counts as used, so an order
				// with no progress needs nothing.
				if (anzverwendet > 0)
					benötigt = benötigt + ruest;
			}
			else
			{
				// Example: Soll 110 with Rüst 10 gives plan 100; reported 50 of an operation Soll
				// of 200 gives 0.25, so 100*0.25+10 = 35. When the operation Soll is 0, the raw
				// reported amount becomes the factor.
				decimal anteil = istFAP.Wert; //eigentlich +rüst da aber unterhalb wieder abgezogen wird
				if (sollFAP.Wert > 0)
					anteil = anteil / sollFAP.Wert ;
				benötigt = plan * anteil;
				// With nothing reported the result is 0, without the Rüstmenge.
				if (istFAP.Wert > 0)
					benötigt = benötigt + ruest;
			}

			return benötigt;
		}

		/// <summary>
		/// Methode liefert die Entnahmemenge anhand der Position versus der Rest laut BDE
		/// </summary>
		/// <param name="matPosID">die PositionsID des zu berechnenden Datensatzes</param>
		/// <returns></returns>
		public WertEinheit BerechneEntnahmeMenge(int matPosID)
		{
			// Uses the same query and the same BDE calculation as the correction list, so the
			// quantity matches that row's Rest column. Only the first row read is used.
			using (IDataReaderEx dr = dbConn.getResultReaderEx(GetQueryKorrektur(matPosID, ""), null))
			{
				if (dr.Read())
				{
					WertEinheit benötigt = BerechneSollmengeAnhandBDE(dr);
					WertEinheit rest = WE.GetWertEinheit(dr, "fpIstmenge");
					// Example: needed 85 and already withdrawn 80 gives 5. Withdrawing 90 gives
					// -5, a return.
					WertEinheit ret = benötigt - rest;
					ret.Wert = Decimal.Round(ret.Wert, 5);
					// A result of zero after rounding to 5 decimals returns null, just as a
					// missing row does, so callers get null whenever nothing needs withdrawing.
					if (ret.Wert == 0)
					{
						return null;
					}
					return ret;
				}
				return null;
			}
		}

		private void SucheNach(string suchString)
		{
			if (MaterialscheinNummernListViewAktiv)
			{
				lvMaterialschein.SuspendLayout();

				// Counts the assignment rows of each slip. The order number comes from the joined
				// order, whose archive flag filters below.
				string sqlcommand = "SELECT ms.MaterialentnahmescheinID, ms.aMaterialentnahmescheinnummer, ms.dateAngelegt, ";
				sqlcommand += "COUNT(ee.zuoID) AS Positionen, f.aAuftragnummer ";
				sqlcommand += "FROM Fertigungsauftrag f ";
				sqlcommand += "JOIN Materialentnahmeschein ms ON ms.AuftragID=f.AuftragID ";
				sqlcommand += "LEFT JOIN EntnahmeEinlagerungZuo ee ON ee.MaterialentnahmescheinID=ms.MaterialentnahmescheinID ";
				sqlcommand += "WHERE ";

				// An empty search term becomes "*" so the search runs with no text restriction.
				if (suchString == "")
					suchString = "*";
				// In slip view the search text is matched only against the slip number, whatever
				// the column boxes say.
				sqlcommand = sqlcommand + SucheToolkit.GetSuchString(new string[] { "aMaterialentnahmescheinnummer" }, suchString);

				if (ucAuftrag.Fertigungsauftrag != null)
					sqlcommand = sqlcommand + " AND ms.AuftragID=" + ucAuftrag.Fertigungsauftrag.ID;

				if (!cbArchiv.Checked)
					sqlcommand = sqlcommand + " AND f.bArchiv = 0";


				// Grouping by slip counts its EntnahmeEinlagerungZuo rows; the left join lets
				// slips without entries show 0.
				sqlcommand += " GROUP BY ms.MaterialentnahmescheinID ORDER BY ms.MaterialentnahmescheinID DESC ";

				lvMaterialschein.Empty();
				faNums.Clear();

				try
				{
					int foundItems = 0;

					using (DataReaderEx dr = dbConn.getResultReaderEx(sqlcommand))
					{
						while (dr.Read())
						{
							// Each row starts with one empty subitem per column, so subitems can
							// be set by column Index whatever the display order.
							ListViewItem item = new ListViewItem(new string[lvMaterialschein.Columns.Count]);

							item.SubItems[chAnzahlPositionen.Index].Text = dr.GetInt32("Positionen").ToString();
							item.SubItems[chAuftragsnummer.Index].Text = dr.GetString("aAuftragnummer");
							item.SubItems[chDatum.Index].Text = dr.GetFenvitoDate("dateAngelegt").Date.ToShortDateString();
							item.SubItems[chMaterialscheinnummer.Index].Text = dr.GetString("aMaterialentnahmescheinnummer");

							// The row Tag holds the slip ID.
							item.Tag = dr.GetInt32("MaterialentnahmescheinID");

							lvMaterialschein.Items.Add(item);
							// faNums keeps one order number per listed row, in list order, and is
							// cleared before every search.
							faNums.Add(dr.GetString("aAuftragnummer"));
							foundItems++;
						}
					}

					DisplayResultStatus(laErgebnis, foundItems);
					lvMaterialschein.ResumeLayout();
				}
				catch (Exception exc)
				{
					// Layout is resumed on both paths. The error is rethrown as an
					// ApplicationException that carries the original message.
					lvMaterialschein.ResumeLayout();
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Starten der Suche:\n{0}", exc.Message));
				}


			}
			else
			{
				//Progressbalken "Bitte warten" erstellen
				PPS.TimeProgress tp = new PPS.TimeProgress(false, true, false);
				tp.SetDescription("Bitte warten");
				tp.SetDetailDescription("Lade Materialpositionen...");
				tp.SetRange(0, 2);
				tp.Show();

				lvMaterialkorrektur.SuspendLayout();

				// Matching uses the search text exactly as typed; unlike slip view, an empty text
				// is not replaced by "*".
				string sqlcommand = GetQueryKorrektur(0, suchString);

				lvMaterialkorrektur.Empty();
				faNums.Clear();
				// Collects one message per row that failed to load; they are shown together after
				// the progress window closes.
				ArrayList tempchecks = new ArrayList();

				try
				{
					// The check handler is off while rows are filled, so the automatic checks
					// below are not vetoed; it is switched back on in both the success and the
					// failure path.
					lvMaterialkorrektur_ItemChecked_Active = false;
					int foundItems = 0;
					using (IDataReaderEx dr = dbConn.getResultReaderEx(sqlcommand))
					{
						while (dr.Read())
						{
							// Progress errors are swallowed so a failing progress window never
							// stops loading.
							try
							{
								tp.Increment(1);
							}
							catch { }

							// A row that fails to load is skipped and its message collected, so
							// one bad position does not end the whole search.
							try
							{
								ListViewItem item = new ListViewItem(new string[lvMaterialkorrektur.Columns.Count]);

								item.SubItems[chKorrigieren.Index].Text = "";
								// A value of 2 marks a mandatory batch or serial number; such rows
								// are greyed and the check handler refuses them. A serial number
								// requirement overwrites the batch text.
								if (!dr.IsDBNull("eChargennrverw") && dr.GetInt16("eChargennrverw") == 2) //2 => Pflicht
									item.SubItems[chKorrigieren.Index].Text = "Ch.-Nr.";

								if (!dr.IsDBNull("eSeriennrverw") && dr.GetInt16("eSeriennrverw") == 2) //2 => Pflicht
									item.SubItems[chKorrigieren.Index].Text = "S.-Nr.";

								if (item.SubItems[chKorrigieren.Index].Text != "")
									item.ForeColor = colorGrau;

								item.SubItems[chFANr.Index].Text = dr.GetString("aAuftragnummer");
								item.SubItems[chFA.Index].Text = FertigungsauftragArt.GetAuftragArtKürzel(dr.GetInt32("eArt"));
								item.SubItems[chStatus.Index].Text = FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus")).Bezeichnung;
								// The status object is kept as a tag because
								// miAbgeschlossene_Click compares status objects, not the
								// displayed text.
								item.SubItems[ChStatusIndex].Tag = FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus"));
								if (!dr.IsDBNull("dateEingesteuert"))
								{
									item.SubItems[chEingesteuert.Index].Text = dr.GetDateTime("dateEingesteuert").ToString();
									item.SubItems[ChEingesteuertIndex].Tag = dr.GetDateTime("dateEingesteuert");
								}
								if (!dr.IsDBNull("dateFertiggestellt"))
								{
									item.SubItems[chAbgeschlossen.Index].Text = dr.GetDateTime("dateFertiggestellt").ToString();
									item.SubItems[ChAbgeschlossenIndex].Tag = dr.GetDateTime("dateFertiggestellt");
								}

								item.SubItems[chTechBez.Index].Text = dr.GetString("aBezeichnung");
								item.SubItems[chTechNr.Index].Text = dr.GetString("aTechnr");
								item.SubItems[chArbeitsgangBez.Index].Text = dr.GetString("aAGBezeichnung");
								item.SubItems[chArbeitsgangNr.Index].Text = dr.GetString("aArbeitsgangnummer");
								item.SubItems[chPosition.Index].Text = dr.GetNullsafeString("aPositionsnummer");


								// A row with a VariantenID is an article ("A"). Otherwise it is a
								// sub-assembly ("BG"), whose name and number come from the joined
								// technology t2.
								if (!dr.IsDBNull("VariantenID"))
								{
									item.SubItems[chMaterialTyp.Index].Text = Sprachtools.Translate("A");
									item.SubItems[chMaterialBez.Index].Text = dr.GetNullsafeString("aArtikelbezeichnung");
									item.SubItems[chMaterialNr.Index].Text = dr.GetNullsafeString("aArtikelnummer");
									// An article number of "0" is shown as "*".
									if (item.SubItems[chMaterialNr.Index].Text == "0")
										item.SubItems[chMaterialNr.Index].Text = "*";

								}
								else
								{
									item.SubItems[chMaterialTyp.Index].Text = Sprachtools.Translate("BG");
									item.SubItems[chMaterialBez.Index].Text = dr.GetNullsafeString("at2Bezeichnung");
									item.SubItems[chMaterialNr.Index].Text = dr.GetNullsafeString("aTechnologienummer");
								}

								// Benötigt (Soll) shows the stored Soll, while Benötigt (BDE)
								// shows the calculated need. The Rest column is based on the
								// calculated value.
								WertEinheit plan = WE.GetWertEinheit(dr, "fpSollmenge");
								WertEinheit ist = WE.GetWertEinheit(dr, "fpIstmenge");
								WertEinheit soll = BerechneSollmengeAnhandBDE(dr); //WE Berechnung nach BDE Quote/Sollmenge für den FAF-Mat
								WertEinheit rest = soll - ist;
								rest.Wert = Decimal.Round(rest.Wert, 5);
								// Rest is rounded to 5 decimals first, so tiny remainders from the
								// division count as zero and the row is hidden or greyed.
								if (rest.Wert == 0)
								{
									if (cbNurRest.Checked)
										continue;
									else
										item.ForeColor = colorGrau;
								}

								// With "> 0" ticked rows with negative rest (more taken than
								// needed) are hidden as well.
								if (rest.Wert <= 0 && cbNurPositiv.Checked)
									continue;

								item.SubItems[chBenötigtSoll.Index].Text = plan.ToString(NKS);
								item.SubItems[chBenötigtBDE.Index].Text = soll.ToString(NKS); //hinzufügen rüstmenge
								item.SubItems[chEntnommen.Index].Text = ist.ToString(NKS);
								item.SubItems[chRest.Index].Text = rest.ToString(NKS); //benötigtMenge - entnommeneMenge

								// Rows without a withdrawal slip keep a null Tag;
								// SetzeMaterialscheinID fills these later.
								if (!dr.IsDBNull("MaterialentnahmescheinID"))
									item.Tag = dr.GetInt32("MaterialentnahmescheinID");

								// Subitem tags carry the IDs other code reads back: AuftragID on
								// the FA column, TechposmatzuordnungID on Position, the rest as
								// WertEinheit on Rest, the AG position on Arbeitsgang and the
								// material position on Material.
								item.SubItems[ChFAIndex].Tag = dr.GetInt32("AuftragID");
								item.SubItems[ChPositionIndex].Tag = dr.GetInt32("TechposmatzuordnungID");
								item.SubItems[ChRestIndex].Tag = rest;
								item.SubItems[ChFAPIndex].Tag = dr.GetInt32("AGPositionID");
								item.SubItems[ChFAPMatIndex].Tag = dr.GetInt32("PositionID");

								lvMaterialkorrektur.Items.Add(item);
								// Positions of closed orders with a remaining quantity start
								// checked.
								if (FertigungsauftragStatus.GetByID(dr.GetInt32("eStatus")) == FertigungsauftragStatus.Abgeschlossen && ((WertEinheit)item.SubItems[ChRestIndex].Tag).Wert != 0 && item.SubItems[chKorrigieren.Index].Text == "")
								{
									// This runs while the check handler is off, so the automatic
									// check is not undone. The same rule as miAbgeschlossene_Click
									// decides it.
									item.Checked = true;
								}

								faNums.Add(dr.GetString("aAuftragnummer"));
								foundItems++;

							}
							catch (Exception exc)
							{
								string text = exc.Message;
								// When the assignment ID can be read, the message is extended with
								// it, so the failing position can be found.
								if (!dr.IsDBNull("TechposmatzuordnungID"))
									text = text + ": " + dr.GetString("TechposmatzuordnungID");
								tempchecks.Add(text);
							}
						}
					}

					DisplayResultStatus(laErgebnis, foundItems);
					lvMaterialkorrektur_ItemChecked_Active = true;
					lvMaterialkorrektur.ResumeLayout();
				}
				catch (Exception exc)
				{
					tp.Close();
					lvMaterialkorrektur.ResumeLayout();
					lvMaterialkorrektur_ItemChecked_Active = true;
					throw new ApplicationException(Sprachtools.Translate("Fehler beim Starten der Suche:\n{0}", exc.Message));
				}
				tp.Close();
				// Row errors are shown in a single message box, one per line, after the search has
				// finished.
				if (tempchecks.Count > 0)
					MessageBox.Show(String.Join("\n", (string[])tempchecks.ToArray(typeof(string))));
				// The context menu is rebuilt after each search so its entries stay the three
				// selection commands.
				MaterialkorrekturListViewContextMenu();
			}
		}

		/// <summary>
		/// Builds the status filter. The IN list starts with 99 so every ticked status can be
		/// appended with a leading comma; with no box ticked the list holds only that value. Date
		/// conditions are put in front so each part begins with AND.
		/// </summary>
		string FAStatusString()
		{
			// Example with Eingesteuert ticked and a von date set, and Abgeschlossen ticked
			// without dates: "AND (f.estatus<>E OR f.dateeingesteuert>='von') AND f.estatus IN
			// (99,E,A) ", where E and A are the two status IDs.
			string ret = "AND f.estatus IN (99";
			if (cbAusgesteuert.Checked)
				ret += "," + FertigungsauftragStatus.Ausgesteuert.ID;
			if (cbEingesteuert.Checked)
			{
				ret += "," + FertigungsauftragStatus.Eingesteuert.ID;
				// A date in year 1900 (the pickers' MinDate) counts as no bound.
				if (ucEinVon.Value.Year > 1900)
					ret = "AND (f.estatus<>" + FertigungsauftragStatus.Eingesteuert.ID + " OR f.dateeingesteuert>='" + DB_Connection.DateTimeToDBString(ucEinVon.Value) + "') " + ret;
				if (ucEinBis.Value.Year > 1900)
					ret = "AND (f.estatus<>" + FertigungsauftragStatus.Eingesteuert.ID + " OR f.dateeingesteuert<='" + DB_Connection.DateTimeToDBString(ucEinBis.Value.AddDays(1)) + "') " + ret;
			}
			if (cbAbgeschlossen.Checked)
			{
				ret += "," + FertigungsauftragStatus.Abgeschlossen.ID;
				if (ucAbVon.Value.Year > 1900)
					ret = "AND (f.estatus<>" + FertigungsauftragStatus.Abgeschlossen.ID + " OR f.datefertiggestellt>='" + DB_Connection.DateTimeToDBString(ucAbVon.Value) + "') " + ret;
				if (ucAbBis.Value.Year > 1900)
					ret = "AND (f.estatus<>" + FertigungsauftragStatus.Abgeschlossen.ID + " OR f.datefertiggestellt<='" + DB_Connection.DateTimeToDBString(ucAbBis.Value.AddDays(1)) + "') " + ret;
			}
			ret = ret + ") ";
			return ret;
		}

		#endregion

		#region Ereignisse

		/// <summary>
		/// Hands the button to the base panel's extend logic.
		/// </summary>
		public void buErweitern_Click(object sender, System.EventArgs e)
		{
			OnErweitern(buErweitern);
		}

		/// <summary>
		/// Typing starts a search only in slip view; the correction view, with its heavier query,
		/// waits for an explicit search.
		/// </summary>
		private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
		{
			if (isLoading)
				return;

			if (MaterialscheinNummernListViewAktiv)
				base.OnBenutzereingabe(sender, e);
		}

		private void ucAuftrag_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (isLoading)
				return;

			if (MaterialscheinNummernListViewAktiv)
				OnBenutzereingabe(sender, e);

		}

		private void cbArchiv_CheckedChanged(object sender, System.EventArgs e)
		{
			if (isLoading)
				return;

			if (MaterialscheinNummernListViewAktiv)
				OnBenutzereingabe(sender, e);
		}

		/// <summary>
		/// Checks only closed orders, and only rows that have a non-zero rest and no batch or
		/// serial number flag; all other rows are unchecked.
		/// </summary>
		private void miAbgeschlossene_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in lvMaterialkorrektur.Items)
			{
				try
				{
					// Rows whose tags are missing are skipped by the empty catch.
					if ((FertigungsauftragStatus)item.SubItems[ChStatusIndex].Tag == FertigungsauftragStatus.Abgeschlossen)
						item.Checked = ((WertEinheit)item.SubItems[ChRestIndex].Tag).Wert != 0 && item.SubItems[chKorrigieren.Index].Text == "";
					else
						item.Checked = false;
				}
				catch { }
			}
		}

		/// <summary>
		/// Unchecking passes through lvMaterialkorrektur_ItemChecked without being vetoed, because
		/// the handler only reverses checks.
		/// </summary>
		private void miAbwählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in lvMaterialkorrektur.Items)
			{
				item.Checked = false;
			}
		}

		/// <summary>
		/// Uses the same rule as the check handler, so rows it leaves unchecked would be refused
		/// anyway.
		/// </summary>
		private void miAuswählen_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in lvMaterialkorrektur.Items)
			{
				try
				{
					//nur wenn keine Materialentnahme durchgeführt wurde
					item.Checked = ((WertEinheit)item.SubItems[ChRestIndex].Tag).Wert != 0 && item.SubItems[chKorrigieren.Index].Text == "";
				}
				catch { }
			}
		}

		/// <summary>
		/// In a radio pair both buttons raise CheckedChanged, so the button being unchecked returns
		/// at once and only the newly checked one does the setup.
		/// </summary>
		private void rbMatschein_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbMatschein.Checked)
				return;

			lvMaterialkorrektur.Visible = false;
			lvMaterialschein.Visible = true;
			cbArchiv.Text = "Materialscheine archivierter Fertigungsaufträge anzeigen";
			gbFAStatus.Enabled = false;
			// isLoading is set before the check boxes change so that their handlers, such as
			// cbArchiv_CheckedChanged, do not start a search in between.
			isLoading = true;
			cbNurRest.Enabled = false;
			cbMatscheinNr.Checked = true;
			cbMatscheinNr.Enabled = false;
			cbMatNr.Checked = false;
			cbMatNr.Enabled = false;
			cbTechNr.Checked = false;
			cbTechNr.Enabled = false;

            lvMaterialkorrektur.Empty();
            lvMaterialschein.Empty();
			faNums.Clear();

			isLoading = false;
			// Only a real click searches; calls with a null sender only switch the view.
			if (sender != null)
				SucheBeginnen();
		}

		/// <summary>
		/// Switching to this view starts no search; both lists are emptied and the result label is
		/// cleared until the user searches.
		/// </summary>
		private void rbMatkorrektur_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!rbMatkorrektur.Checked)
				return;
			lvMaterialschein.Visible = false;
			lvMaterialkorrektur.Visible = true;
			cbArchiv.Text = "auch archivierte Fertigungsaufträge anzeigen";
			gbFAStatus.Visible = true;
			gbFAStatus.Enabled = true;
            laErgebnis.Text = "";
			// Setting the check boxes below while isLoading is set keeps their handlers from
			// searching.
			isLoading = true;
			gbStrategie.Visible = true;
			rbBDE.Visible = true;
			rbPlanung.Visible = true;
			// The correction view starts with archived orders included and only positive rests
			// shown.
			cbArchiv.Checked = true;
			cbNurPositiv.Checked = true;
			laNurAnzeigen.Visible = true;
			cbNurPositiv.Visible = true;
			cbNurPositiv.Enabled = true;
			cbNurRest.Visible = true;
			cbNurRest.Enabled = true;
			cbMatscheinNr.Visible = true;
			cbMatscheinNr.Checked = true;
			cbMatscheinNr.Enabled = true;
			cbMatNr.Visible = true;
			cbMatNr.Checked = true;
			cbMatNr.Enabled = true;
			cbFA.Visible = true;
			cbFA.Checked = true;
			cbFA.Enabled = true;
			cbTechNr.Visible = true;
			cbTechNr.Checked = true;
			cbTechNr.Enabled = true;

            lvMaterialkorrektur.Empty();
            lvMaterialschein.Empty();
			faNums.Clear();
			// Called directly so the date pickers' enabled state matches the status boxes, which
			// this method does not change.
			this.cbAbgeschlossen_CheckedChanged(null, null);
			this.cbEingesteuert_CheckedChanged(null, null);
			isLoading = false;
		}

		/// <summary>
		/// Fires on both check and uncheck, and isLoading does not block it, so every switch
		/// between BDE and Planung re-runs the search.
		/// </summary>
		private void rbPlanung_CheckedChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbAbgeschlossen_CheckedChanged(object sender, EventArgs e)
		{
			ucAbBis.Enabled = cbAbgeschlossen.Checked;
			ucAbVon.Enabled = cbAbgeschlossen.Checked;
		}

		private void cbEingesteuert_CheckedChanged(object sender, EventArgs e)
		{
			ucEinBis.Enabled = cbEingesteuert.Checked;
			ucEinVon.Enabled = cbEingesteuert.Checked;
		}

		/// <summary>
		/// Rows needing a batch or serial number, or with nothing left to withdraw, cannot stay
		/// checked. The flag is cleared while unchecking because setting Checked raises this event
		/// again.
		/// </summary>
		private void lvMaterialkorrektur_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (!lvMaterialkorrektur_ItemChecked_Active)
				return;
			lvMaterialkorrektur_ItemChecked_Active = false;
			// Every row added by SucheNach has a WertEinheit Rest tag, so the cast holds for rows
			// in this list.
			if (e.Item.SubItems[chKorrigieren.Index].Text != "" || ((WertEinheit)e.Item.SubItems[ChRestIndex].Tag).Wert == 0)
			{
				e.Item.Checked = false;
			}
			lvMaterialkorrektur_ItemChecked_Active = true;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The exact-search key toggles focus between the search box and the active list,
			// selecting the first row when none is selected.
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ClientSearch))
			{
				if (lvMaterialkorrektur.Focused || lvMaterialschein.Focused)
				{
					tbSuchbegriff.Focus();
					return true;
				}
				if (MaterialscheinNummernListViewAktiv)
				{
					lvMaterialschein.Focus();
					if (lvMaterialschein.Items.Count > 0 && lvMaterialschein.SelectedItems.Count == 0)
						lvMaterialschein.Items[0].Selected = true;
				}
				else
				{
					lvMaterialkorrektur.Focus();
					if (lvMaterialkorrektur.Items.Count > 0 && lvMaterialkorrektur.SelectedItems.Count == 0)
						lvMaterialkorrektur.Items[0].Selected = true;
				}
				return true;
			}
			// All other keys go to the base handling.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Disposes the component container if one exists, then the base panel.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout for both views. Controls of the correction view start hidden or
		/// disabled and are shown by rbMatkorrektur_CheckedChanged. The view radio buttons and
		/// their group also start hidden; outside code reaches them through RbMatschein and
		/// RbMatkorrektur. The SucheBeginnenBeiEnter value set here is overwritten by the
		/// constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbFA = new System.Windows.Forms.CheckBox();
			this.gbStrategie = new System.Windows.Forms.GroupBox();
			this.rbBDE = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbPlanung = new WindowsControlLibrary.FenvitoRadioButton();
			this.cbNurPositiv = new System.Windows.Forms.CheckBox();
			this.laNurAnzeigen = new WindowsControlLibrary.FenvitoLabel();
			this.cbNurRest = new System.Windows.Forms.CheckBox();
			this.cbMatNr = new System.Windows.Forms.CheckBox();
			this.cbTechNr = new System.Windows.Forms.CheckBox();
			this.cbMatscheinNr = new System.Windows.Forms.CheckBox();
			this.gbFAStatus = new System.Windows.Forms.GroupBox();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.ucEinBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
			this.ucEinVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucAbBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.cbAbgeschlossen = new System.Windows.Forms.CheckBox();
			this.ucAbVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.cbEingesteuert = new System.Windows.Forms.CheckBox();
			this.cbAusgesteuert = new System.Windows.Forms.CheckBox();
			this.gpAnsichtsoptionen = new System.Windows.Forms.GroupBox();
			this.rbMatschein = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbMatkorrektur = new WindowsControlLibrary.FenvitoRadioButton();
			this.cbArchiv = new WindowsControlLibrary.FenvitoCheckBox();
			this.buErweitern = new WindowsControlLibrary.FenvitoButton();
			this.laErgebnis = new WindowsControlLibrary.FenvitoLabel();
			this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
			this.laAuftrag = new WindowsControlLibrary.FenvitoLabel();
			this.tbSuchbegriff = new WindowsControlLibrary.FenvitoTextBox();
			this.laSuchbegriff = new WindowsControlLibrary.FenvitoLabel();
			this.gbSuchergebnisse = new System.Windows.Forms.GroupBox();
			this.lvMaterialschein = new WindowsControlLibrary.FenvitoListView();
			this.chMaterialscheinnummer = new System.Windows.Forms.ColumnHeader();
			this.chAuftragsnummer = new System.Windows.Forms.ColumnHeader();
			this.chAnzahlPositionen = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.lvMaterialkorrektur = new WindowsControlLibrary.FenvitoListView();
			this.chKorrigieren = new System.Windows.Forms.ColumnHeader();
			this.chFANr = new System.Windows.Forms.ColumnHeader();
			this.chFA = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chEingesteuert = new System.Windows.Forms.ColumnHeader();
			this.chAbgeschlossen = new System.Windows.Forms.ColumnHeader();
			this.chTechNr = new System.Windows.Forms.ColumnHeader();
			this.chTechBez = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgangNr = new System.Windows.Forms.ColumnHeader();
			this.chArbeitsgangBez = new System.Windows.Forms.ColumnHeader();
			this.chMaterialNr = new System.Windows.Forms.ColumnHeader();
			this.chMaterialBez = new System.Windows.Forms.ColumnHeader();
			this.chMaterialTyp = new System.Windows.Forms.ColumnHeader();
			this.chPosition = new System.Windows.Forms.ColumnHeader();
			this.chBenötigtSoll = new System.Windows.Forms.ColumnHeader();
			this.chBenötigtBDE = new System.Windows.Forms.ColumnHeader();
			this.chEntnommen = new System.Windows.Forms.ColumnHeader();
			this.chRest = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbStrategie.SuspendLayout();
			this.gbFAStatus.SuspendLayout();
			this.gpAnsichtsoptionen.SuspendLayout();
			this.gbSuchergebnisse.SuspendLayout();
			this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSuche.Controls.Add(this.cbFA);
            this.gbSuche.Controls.Add(this.gbStrategie);
            this.gbSuche.Controls.Add(this.cbNurPositiv);
            this.gbSuche.Controls.Add(this.laNurAnzeigen);
            this.gbSuche.Controls.Add(this.cbNurRest);
            this.gbSuche.Controls.Add(this.cbMatNr);
            this.gbSuche.Controls.Add(this.cbTechNr);
            this.gbSuche.Controls.Add(this.cbMatscheinNr);
            this.gbSuche.Controls.Add(this.gbFAStatus);
            this.gbSuche.Controls.Add(this.gpAnsichtsoptionen);
            this.gbSuche.Controls.Add(this.cbArchiv);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.laErgebnis);
            this.gbSuche.Controls.Add(this.ucAuftrag);
            this.gbSuche.Controls.Add(this.laAuftrag);
            this.gbSuche.Controls.Add(this.tbSuchbegriff);
            this.gbSuche.Controls.Add(this.laSuchbegriff);
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(901, 160);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
			// gbStrategie
			// 
			this.gbStrategie.Controls.Add(this.rbBDE);
			this.gbStrategie.Controls.Add(this.rbPlanung);
			this.gbStrategie.Location = new System.Drawing.Point(768, 42);
			this.gbStrategie.Name = "gbStrategie";
			this.gbStrategie.Size = new System.Drawing.Size(160, 84);
			this.gbStrategie.TabIndex = 43;
			this.gbStrategie.TabStop = false;
			this.gbStrategie.Text = "Entnahmerest";
			this.gbStrategie.Visible = false;
			// 
			// rbBDE
			// 
			this.rbBDE.AutoSize = true;
			this.rbBDE.Checked = true;
			this.rbBDE.Location = new System.Drawing.Point(8, 16);
			this.rbBDE.Name = "rbBDE";
			this.rbBDE.Size = new System.Drawing.Size(117, 19);
			this.rbBDE.TabIndex = 45;
			this.rbBDE.TabStop = true;
			this.rbBDE.Text = "gemäß BDE (Ist)";
			this.rbBDE.UseVisualStyleBackColor = true;
			this.rbBDE.Visible = false;
			// 
			// rbPlanung
			// 
			this.rbPlanung.AutoSize = true;
			this.rbPlanung.Location = new System.Drawing.Point(8, 36);
			this.rbPlanung.Name = "rbPlanung";
			this.rbPlanung.Size = new System.Drawing.Size(146, 19);
			this.rbPlanung.TabIndex = 46;
			this.rbPlanung.Text = "gemäß Planung (Soll)";
			this.rbPlanung.UseVisualStyleBackColor = true;
			this.rbPlanung.Visible = false;
			this.rbPlanung.CheckedChanged += new System.EventHandler(this.rbPlanung_CheckedChanged);
			// 
			// cbNurPositiv
			// 
			this.cbNurPositiv.Location = new System.Drawing.Point(744, 130);
			this.cbNurPositiv.Name = "cbNurPositiv";
			this.cbNurPositiv.Size = new System.Drawing.Size(48, 20);
			this.cbNurPositiv.TabIndex = 62;
			this.cbNurPositiv.Text = "> 0";
			this.cbNurPositiv.Visible = false;
			// 
			// laNurAnzeigen
			// 
			this.laNurAnzeigen.Location = new System.Drawing.Point(368, 129);
			this.laNurAnzeigen.Name = "laNurAnzeigen";
			this.laNurAnzeigen.Size = new System.Drawing.Size(280, 20);
			this.laNurAnzeigen.TabIndex = 41;
			this.laNurAnzeigen.Text = "nur Positionen mit zu entnehmender Restmenge";
			this.laNurAnzeigen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.laNurAnzeigen.Visible = false;
			// 
			// cbNurRest
			// 
			this.cbNurRest.Checked = true;
			this.cbNurRest.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbNurRest.Location = new System.Drawing.Point(656, 130);
			this.cbNurRest.Name = "cbNurRest";
			this.cbNurRest.Size = new System.Drawing.Size(88, 20);
			this.cbNurRest.TabIndex = 60;
			this.cbNurRest.Text = "ungleich 0";
			this.cbNurRest.Visible = false;
			// 
			// cbMatNr
			// 
			this.cbMatNr.Enabled = false;
			this.cbMatNr.Location = new System.Drawing.Point(672, 16);
			this.cbMatNr.Name = "cbMatNr";
			this.cbMatNr.Size = new System.Drawing.Size(104, 20);
			this.cbMatNr.TabIndex = 19;
			this.cbMatNr.Text = "Material";
			this.cbMatNr.Visible = false;
			// 
			// cbTechNr
			// 
			this.cbTechNr.Enabled = false;
			this.cbTechNr.Location = new System.Drawing.Point(544, 16);
			this.cbTechNr.Name = "cbTechNr";
			this.cbTechNr.Size = new System.Drawing.Size(120, 20);
			this.cbTechNr.TabIndex = 18;
			this.cbTechNr.Text = "Technologie";
			this.cbTechNr.Visible = false;
			// 
			// cbMatscheinNr
			// 
			this.cbMatscheinNr.Checked = true;
			this.cbMatscheinNr.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbMatscheinNr.Enabled = false;
			this.cbMatscheinNr.Location = new System.Drawing.Point(376, 16);
			this.cbMatscheinNr.Name = "cbMatscheinNr";
			this.cbMatscheinNr.Size = new System.Drawing.Size(128, 20);
			this.cbMatscheinNr.TabIndex = 17;
			this.cbMatscheinNr.Text = "Materialschein-Nr.";
			this.cbMatscheinNr.Visible = false;
			// 
			// gbFAStatus
			// 
			this.gbFAStatus.Controls.Add(this.fenvitoLabel3);
			this.gbFAStatus.Controls.Add(this.ucEinBis);
			this.gbFAStatus.Controls.Add(this.fenvitoLabel4);
			this.gbFAStatus.Controls.Add(this.ucEinVon);
			this.gbFAStatus.Controls.Add(this.fenvitoLabel1);
			this.gbFAStatus.Controls.Add(this.ucAbBis);
			this.gbFAStatus.Controls.Add(this.fenvitoLabel2);
			this.gbFAStatus.Controls.Add(this.cbAbgeschlossen);
			this.gbFAStatus.Controls.Add(this.ucAbVon);
			this.gbFAStatus.Controls.Add(this.cbEingesteuert);
			this.gbFAStatus.Controls.Add(this.cbAusgesteuert);
			this.gbFAStatus.Enabled = false;
			this.gbFAStatus.Location = new System.Drawing.Point(368, 42);
			this.gbFAStatus.Name = "gbFAStatus";
			this.gbFAStatus.Size = new System.Drawing.Size(398, 84);
			this.gbFAStatus.TabIndex = 16;
			this.gbFAStatus.TabStop = false;
			this.gbFAStatus.Text = "Fertigungsaufträge anzeigen";
			this.gbFAStatus.Visible = false;
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.Location = new System.Drawing.Point(264, 16);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(40, 19);
			this.fenvitoLabel3.TabIndex = 29;
			this.fenvitoLabel3.Text = "bis";
			this.fenvitoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ucEinBis
			// 
			this.ucEinBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucEinBis.Location = new System.Drawing.Point(304, 16);
			this.ucEinBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucEinBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucEinBis.Name = "ucEinBis";
			this.ucEinBis.Size = new System.Drawing.Size(86, 20);
			this.ucEinBis.TabIndex = 32;
			// 
			// fenvitoLabel4
			// 
			this.fenvitoLabel4.Location = new System.Drawing.Point(136, 15);
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new System.Drawing.Size(40, 20);
			this.fenvitoLabel4.TabIndex = 27;
			this.fenvitoLabel4.Text = "von";
			this.fenvitoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ucEinVon
			// 
			this.ucEinVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucEinVon.Location = new System.Drawing.Point(176, 16);
			this.ucEinVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucEinVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucEinVon.Name = "ucEinVon";
			this.ucEinVon.Size = new System.Drawing.Size(86, 20);
			this.ucEinVon.TabIndex = 31;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Location = new System.Drawing.Point(264, 56);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(40, 20);
			this.fenvitoLabel1.TabIndex = 25;
			this.fenvitoLabel1.Text = "bis";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ucAbBis
			// 
			this.ucAbBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucAbBis.Location = new System.Drawing.Point(304, 56);
			this.ucAbBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucAbBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucAbBis.Name = "ucAbBis";
			this.ucAbBis.Size = new System.Drawing.Size(86, 20);
			this.ucAbBis.TabIndex = 36;
			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.Location = new System.Drawing.Point(136, 56);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(40, 20);
			this.fenvitoLabel2.TabIndex = 23;
			this.fenvitoLabel2.Text = "von";
			this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cbAbgeschlossen
			// 
			this.cbAbgeschlossen.Checked = true;
			this.cbAbgeschlossen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAbgeschlossen.Location = new System.Drawing.Point(8, 56);
			this.cbAbgeschlossen.Name = "cbAbgeschlossen";
			this.cbAbgeschlossen.Size = new System.Drawing.Size(120, 20);
			this.cbAbgeschlossen.TabIndex = 34;
			this.cbAbgeschlossen.Text = "abgeschlossen";
			this.cbAbgeschlossen.CheckedChanged += new System.EventHandler(this.cbAbgeschlossen_CheckedChanged);
			// 
			// ucAbVon
			// 
			this.ucAbVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucAbVon.Location = new System.Drawing.Point(176, 56);
			this.ucAbVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucAbVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucAbVon.Name = "ucAbVon";
			this.ucAbVon.Size = new System.Drawing.Size(86, 20);
			this.ucAbVon.TabIndex = 35;
			// 
			// cbEingesteuert
			// 
			this.cbEingesteuert.Location = new System.Drawing.Point(8, 16);
			this.cbEingesteuert.Name = "cbEingesteuert";
			this.cbEingesteuert.Size = new System.Drawing.Size(120, 20);
			this.cbEingesteuert.TabIndex = 30;
			this.cbEingesteuert.Text = "eingesteuert";
			this.cbEingesteuert.CheckedChanged += new System.EventHandler(this.cbEingesteuert_CheckedChanged);
			// 
			// cbAusgesteuert
			// 
			this.cbAusgesteuert.Location = new System.Drawing.Point(8, 36);
			this.cbAusgesteuert.Name = "cbAusgesteuert";
			this.cbAusgesteuert.Size = new System.Drawing.Size(120, 20);
			this.cbAusgesteuert.TabIndex = 33;
			this.cbAusgesteuert.Text = "ausgesteuert";
			// 
			// gpAnsichtsoptionen
			// 
			this.gpAnsichtsoptionen.Controls.Add(this.rbMatschein);
			this.gpAnsichtsoptionen.Controls.Add(this.rbMatkorrektur);
			this.gpAnsichtsoptionen.Location = new System.Drawing.Point(8, 96);
			this.gpAnsichtsoptionen.Name = "gpAnsichtsoptionen";
			this.gpAnsichtsoptionen.Size = new System.Drawing.Size(73, 60);
			this.gpAnsichtsoptionen.TabIndex = 9;
			this.gpAnsichtsoptionen.TabStop = false;
			this.gpAnsichtsoptionen.Text = "Ansicht";
			this.gpAnsichtsoptionen.Visible = false;
			// 
			// rbMatschein
			// 
			this.rbMatschein.AutoSize = true;
			this.rbMatschein.Checked = true;
			this.rbMatschein.Location = new System.Drawing.Point(8, 16);
			this.rbMatschein.Name = "rbMatschein";
			this.rbMatschein.Size = new System.Drawing.Size(112, 19);
			this.rbMatschein.TabIndex = 7;
			this.rbMatschein.TabStop = true;
			this.rbMatschein.Text = "Materialscheine";
			this.rbMatschein.UseVisualStyleBackColor = true;
			this.rbMatschein.Visible = false;
			this.rbMatschein.CheckedChanged += new System.EventHandler(this.rbMatschein_CheckedChanged);
			// 
			// rbMatkorrektur
			// 
			this.rbMatkorrektur.AutoSize = true;
			this.rbMatkorrektur.Location = new System.Drawing.Point(8, 36);
			this.rbMatkorrektur.Name = "rbMatkorrektur";
			this.rbMatkorrektur.Size = new System.Drawing.Size(172, 19);
			this.rbMatkorrektur.TabIndex = 8;
			this.rbMatkorrektur.Text = "Materialentnahmekorrektur";
			this.rbMatkorrektur.UseVisualStyleBackColor = true;
			this.rbMatkorrektur.Visible = false;
			this.rbMatkorrektur.CheckedChanged += new System.EventHandler(this.rbMatkorrektur_CheckedChanged);
			// 
			// cbArchiv
			// 
			this.cbArchiv.Location = new System.Drawing.Point(8, 80);
			this.cbArchiv.Name = "cbArchiv";
			this.cbArchiv.Size = new System.Drawing.Size(341, 20);
			this.cbArchiv.TabIndex = 6;
			this.cbArchiv.Text = "Materialscheine archivierter Fertigungsaufträge anzeigen";
			this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(264, 124);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(88, 23);
			this.buErweitern.TabIndex = 10;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// laErgebnis
			// 
			this.laErgebnis.Location = new System.Drawing.Point(8, 125);
			this.laErgebnis.Name = "laErgebnis";
			this.laErgebnis.Size = new System.Drawing.Size(222, 20);
			this.laErgebnis.TabIndex = 4;
			this.laErgebnis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAuftrag
			// 
			this.ucAuftrag.Fertigungsauftrag = null;
			this.ucAuftrag.Location = new System.Drawing.Point(112, 48);
			this.ucAuftrag.Name = "ucAuftrag";
			this.ucAuftrag.Size = new System.Drawing.Size(240, 21);
			this.ucAuftrag.TabIndex = 3;
			this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
			// 
			// laAuftrag
			// 
			this.laAuftrag.Location = new System.Drawing.Point(8, 48);
			this.laAuftrag.Name = "laAuftrag";
			this.laAuftrag.Size = new System.Drawing.Size(104, 24);
			this.laAuftrag.TabIndex = 2;
			this.laAuftrag.Text = "Fertigungsauftrag";
			this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSuchbegriff
			// 
			this.tbSuchbegriff.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchbegriff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchbegriff.Location = new System.Drawing.Point(112, 16);
			this.tbSuchbegriff.Name = "tbSuchbegriff";
			this.tbSuchbegriff.Size = new System.Drawing.Size(240, 21);
			this.tbSuchbegriff.SucheBeginnenBeiEnter = false;
			this.tbSuchbegriff.TabIndex = 1;
			this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
			// 
			// laSuchbegriff
			// 
			this.laSuchbegriff.Location = new System.Drawing.Point(8, 16);
			this.laSuchbegriff.Name = "laSuchbegriff";
			this.laSuchbegriff.Size = new System.Drawing.Size(80, 24);
			this.laSuchbegriff.TabIndex = 0;
			this.laSuchbegriff.Text = "Suchbegriffe";
			this.laSuchbegriff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbSuchergebnisse
            // 
            this.gbSuchergebnisse.Controls.Add(this.gbSuche);
            this.gbSuchergebnisse.Controls.Add(this.lvMaterialschein);
            this.gbSuchergebnisse.Controls.Add(this.lvMaterialkorrektur);
            this.gbSuchergebnisse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSuchergebnisse.Location = new System.Drawing.Point(0, 0);
            this.gbSuchergebnisse.Name = "gbSuchergebnisse";
            this.gbSuchergebnisse.Size = new System.Drawing.Size(903, 384);
            this.gbSuchergebnisse.TabIndex = 1;
            this.gbSuchergebnisse.TabStop = false;
            this.gbSuchergebnisse.Text = "Suchergebnisse";
            // 
            // lvMaterialschein
            // 
            this.lvMaterialschein.AllowColumnReorder = true;
            this.lvMaterialschein.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMaterialschein.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialschein.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMaterialscheinnummer,
            this.chAuftragsnummer,
            this.chAnzahlPositionen,
            this.chDatum});
            this.lvMaterialschein.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialschein.FullRowSelect = true;
            this.lvMaterialschein.GridLines = true;
            this.lvMaterialschein.HideSelection = false;
            this.lvMaterialschein.Location = new System.Drawing.Point(2, 160);
            this.lvMaterialschein.Name = "lvMaterialschein";
            this.lvMaterialschein.Protected = false;
            this.lvMaterialschein.Size = new System.Drawing.Size(897, 220);
            this.lvMaterialschein.TabIndex = 0;
            this.lvMaterialschein.UseCompatibleStateImageBehavior = false;
            this.lvMaterialschein.View = System.Windows.Forms.View.Details;
            // 
            // chMaterialscheinnummer
            // 
            this.chMaterialscheinnummer.Text = "Mat.-schein";
            this.chMaterialscheinnummer.Width = 76;
            // 
            // chAuftragsnummer
            // 
            this.chAuftragsnummer.Text = "FA-Nr.";
            this.chAuftragsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAuftragsnummer.Width = 83;
            // 
            // chAnzahlPositionen
            // 
            this.chAnzahlPositionen.Text = "Anz. Positionen";
            this.chAnzahlPositionen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chAnzahlPositionen.Width = 106;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 69;
            // 
            // lvMaterialkorrektur
            // 
            this.lvMaterialkorrektur.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.lvMaterialkorrektur.AllowColumnReorder = true;
            this.lvMaterialkorrektur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMaterialkorrektur.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaterialkorrektur.CheckBoxes = true;
            this.lvMaterialkorrektur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKorrigieren,
            this.chFANr,
            this.chFA,
            this.chStatus,
            this.chEingesteuert,
            this.chAbgeschlossen,
            this.chTechNr,
            this.chTechBez,
            this.chArbeitsgangNr,
            this.chArbeitsgangBez,
            this.chMaterialNr,
            this.chMaterialBez,
            this.chMaterialTyp,
            this.chPosition,
            this.chBenötigtSoll,
            this.chBenötigtBDE,
            this.chEntnommen,
            this.chRest});
            this.lvMaterialkorrektur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaterialkorrektur.FullRowSelect = true;
            this.lvMaterialkorrektur.GridLines = true;
            this.lvMaterialkorrektur.HideSelection = false;
            this.lvMaterialkorrektur.Location = new System.Drawing.Point(2, 160);
            this.lvMaterialkorrektur.Name = "lvMaterialkorrektur";
            this.lvMaterialkorrektur.Protected = false;
            this.lvMaterialkorrektur.Size = new System.Drawing.Size(897, 220);
            this.lvMaterialkorrektur.TabIndex = 10;
            this.lvMaterialkorrektur.UseCompatibleStateImageBehavior = false;
            this.lvMaterialkorrektur.View = System.Windows.Forms.View.Details;
            // 
            // chKorrigieren
            // 
            this.chKorrigieren.Text = "Korrigieren";
            this.chKorrigieren.Width = 75;
            // 
            // chFANr
            // 
            this.chFANr.Text = "Auftrag";
            // 
            // chFA
            // 
            this.chFA.Text = "Typ";
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            // 
            // chEingesteuert
            // 
            this.chEingesteuert.Text = "Eingesteuert";
            // 
            // chAbgeschlossen
            // 
            this.chAbgeschlossen.Text = "Fertiggestellt";
            // 
            // chTechNr
            // 
            this.chTechNr.Text = "Tech.-Nr.";
            this.chTechNr.Width = 70;
            // 
            // chTechBez
            // 
            this.chTechBez.Text = "Technologie";
            this.chTechBez.Width = 120;
            // 
            // chArbeitsgangNr
            // 
            this.chArbeitsgangNr.Text = "AG-Nr.";
            // 
            // chArbeitsgangBez
            // 
            this.chArbeitsgangBez.Text = "Arbeitsgang";
            this.chArbeitsgangBez.Width = 120;
            // 
            // chMaterialNr
            // 
            this.chMaterialNr.Text = "Mat.-Nr.";
            this.chMaterialNr.Width = 70;
            // 
            // chMaterialBez
            // 
            this.chMaterialBez.Text = "Material";
            this.chMaterialBez.Width = 120;
            // 
            // chMaterialTyp
            // 
            this.chMaterialTyp.Text = "Typ";
            this.chMaterialTyp.Width = 40;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            // 
            // chBenötigtSoll
            // 
            this.chBenötigtSoll.Text = "benötigt (Soll)";
            this.chBenötigtSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBenötigtSoll.Width = 100;
            // 
            // chBenötigtBDE
            // 
            this.chBenötigtBDE.Text = "Benötigt (BDE)";
            this.chBenötigtBDE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBenötigtBDE.Width = 100;
            // 
            // chEntnommen
            // 
            this.chEntnommen.Text = "entnommen (Ist)";
            this.chEntnommen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEntnommen.Width = 105;
            // 
            // chRest
            // 
            this.chRest.Text = "Rest";
            this.chRest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chRest.Width = 100;
			// 
			// cbFA
			// 
			this.cbFA.Enabled = false;
			this.cbFA.Location = new System.Drawing.Point(776, 16);
			this.cbFA.Name = "cbFA";
			this.cbFA.Size = new System.Drawing.Size(128, 20);
			this.cbFA.TabIndex = 20;
			this.cbFA.Text = "Fertigungsauftrag";
			this.cbFA.Visible = false;
            // 
            // MaterialentnahmeSuchPanel
            // 
            this.Controls.Add(this.gbSuchergebnisse);
            this.Name = "MaterialentnahmeSuchPanel";
            this.Size = new System.Drawing.Size(903, 384);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbStrategie.ResumeLayout(false);
            this.gbStrategie.PerformLayout();
            this.gbFAStatus.ResumeLayout(false);
            this.gpAnsichtsoptionen.ResumeLayout(false);
            this.gpAnsichtsoptionen.PerformLayout();
            this.gbSuchergebnisse.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

	}
}
