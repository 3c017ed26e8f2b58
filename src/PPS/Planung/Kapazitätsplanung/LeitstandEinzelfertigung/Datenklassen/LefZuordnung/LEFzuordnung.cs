/*
 * Models one assignment rectangle on the job-shop control board: a work step of a production order
 * or document position, placed on a machine (LefMaschineID) or an Ablage (LefAblageID) between a
 * UTC start and end. It converts between gross wall-clock minutes and net working minutes. For
 * machine assignments the conversion uses per-day shares for weekdays, Saturdays, Sundays and
 * holidays, optional per-date overrides in Einzeltage, and a holiday list cached in the user
 * settings. Price, earliest delivery date and customer text come from the attached document
 * assignments, and the production order is loaded lazily through the injected getter. Changing net
 * minutes or shares moves the start or end, or rescales the shares, so time span, net minutes and
 * shares stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	///<summary>
	///		Das ist die Zuordnungsklasse im Leitstand, das Rechteck.
	///</summary>
	public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
	{
		private int id = 0;
		private int faID = 0;
		private int fapAgID = 0;
		private int agID = 0;
		private int belegPosID = 0;
		private int lefMaschineID = 0;
		private int lefAblageID = 0;
		private int anzahlMitarbeiter = 0;
		private int nettoMinuten = 0;
		private int nettoMinutenAGEL = 0;
		/// <summary>
		/// Default share of wall-clock time counted as net time on a weekday. Together with the
		/// Saturday, Sunday and holiday shares it drives the machine time conversion, and SetRaten
		/// clamps each share to 0..1 with six decimals.
		/// </summary>
		private double tsMaschNettoRatioWerktag = 0.666667;
		private double tsMaschNettoRatioSamstag = 0.333333;
		private double tsMaschNettoRatioSonntag = 0;
		private double tsMaschNettoRatioFeiertag = 0;
		private decimal preisFL = 0;
		public bool ZeiterfassungAbgeschlossenManuell = false;
		private bool zeiterfassungAbgeschlossenFA = false;
		public string PositionAGinFA = "";
		private string zeichnungsnummer = "";
		private string bezeichnung = "";
		private string nummerAG = "";
		private string kommentar = "";
		private Bearbeitungstyp bearbTyp = Bearbeitungstyp.Durchlauf;
		private LEFzuordnungTyp zuordTyp = LEFzuordnungTyp.ARBEITSKRAFT;
		private DateTime startZeitUTC = LeitstandEF.MINDATE;
		private DateTime endeZeitUTC = LeitstandEF.MINDATE;
		public bool ZeiterfassungAusFA = true;
		public bool IsRedundant = false;
		private int variantenID = 0;
		public bool IsEigenleistung = true;
		/// <summary>
		/// Per-date overrides that the two walk methods below read in ascending date order. A
		/// matching entry replaces the weekday or holiday share for that local day with its own
		/// net/gross conversion.
		/// </summary>
		private List<LEFzuordnungTag> einzeltage = new List<LefZuordnung.LEFzuordnungTag>();
		private string artikelNummer = "";
		private string artikelBezeichnung = "";
		/// <summary>
		/// belegString and kundenString cache the texts built by BelegeString and KundenString. An
		/// empty string means not built yet, so an assignment list that yields no text is rebuilt
		/// on every read.
		/// </summary>
		private string belegString = "";
		private string kundenString = "";
		private string bezAG = "";
		private string bezFA = "";
		private Fertigungsauftrag fertigungsauftrag = null;
		private Fertigungsaufträge.Enum.FertigungsauftragStatus fertigungsauftragStatus = Fertigungsaufträge.Enum.FertigungsauftragStatus.Erstellt;
		private bool deleted = false;
		private int mengeAGsoll = 0;
		private FertigungsauftragTyp fertigungsauftragTyp;
		private IFertigungsauftragGetter faGetter;
		public bool Markiert = false;
		public object Tag = null;
		private Color bgColor = Color.White;
		private Brush textBrush = BlackBrush;
		private LeitstandEFNutzereinstellungen nutzerEinstellungen;
        private decimal ekpManuell = 0m;
        private decimal prodMengeVKE = 0m;
		private List<LEFbelegZuordnung> belegZuordnungen = new List<LefZuordnung.LEFbelegZuordnung>();
		public List<LEFzuordnung> NachbarObjekte = new List<LefZuordnung.LEFzuordnung>();
		public int DrawCoordLeft = 0;
		public int DrawCoordRight = 0;
		public int DrawCoordTop = 0;
		public int DrawCoordBottom = 0;
		public int DrawLevel = 0;
		public DateTime AlteZeit = DateTime.MinValue;
		private DragDropDaten dragDropDaten = null;

		/// <summary>
		/// DateTime.MaxValue marks that FaWunschEnde has not yet read the order's wish date.
		/// </summary>
		private DateTime faEnde = DateTime.MaxValue;

		private bool blockVerschiebenMarker = false;
		private DateTime blockVerschiebenMinStartZeitUTC = DateTime.MinValue;
		public bool AlarmFarben = false;


		public LEFzuordnung(IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			this.faGetter = faGetter;
			this.nutzerEinstellungen = nutzerEinstellungen;

			// The string format and the translated text are static, so only the first instance
			// created sets them up and later instances reuse them.
			if (StaticStringFormat == null)
			{
				StaticStringFormat = new System.Drawing.StringFormat();
				StaticStringFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
				StaticStringFormat.Alignment = System.Drawing.StringAlignment.Center;
				StaticStringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
				strAbgeschlossen = Sprachtools.Translate("abgeschlossen");
			}
		}

		public LEFzuordnung(int id, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
			: this(faGetter, nutzerEinstellungen)
		{
			// Calls the static Load for this very instance with a filter on lefzuordnungid,
			// passing the same getter, settings and message list.
			LEFzuordnung.Load(this, "lefzuordnungid=" + id.ToString(), "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
		}

		/// <summary>
		/// When ZeiterfassungAusFA is set, the order's own closed flag decides; otherwise the
		/// manually set flag does. Abgeschlossen makes the same choice but also tells which source
		/// gave the answer.
		/// </summary>
		public bool ZeiterfassungAbgeschlossen { get { return ZeiterfassungAusFA ? ZeiterfassungAbgeschlossenFA : ZeiterfassungAbgeschlossenManuell; } }
		public bool ZeiterfassungAbgeschlossenFA { get { return zeiterfassungAbgeschlossenFA; } }
		public LEFabgeschlossen Abgeschlossen {
			get {
				return
					ZeiterfassungAusFA ?
						(zeiterfassungAbgeschlossenFA ? LEFabgeschlossen.AUTOMATISCH_JA : LEFabgeschlossen.AUTOMATISCH_NEIN) :
						(ZeiterfassungAbgeschlossenManuell ? LEFabgeschlossen.JA : LEFabgeschlossen.NEIN);
			}
		}
		public int FapAgID { get { return fapAgID; } }
		public int FertigungsauftragID { get { return faID; } }
		public int WaWiAngebotPositionID { get { return belegPosID; } }
		public List<LEFbelegZuordnung> BelegZuordnungen { get { return belegZuordnungen; } }
		public decimal FLpreis { get { return preisFL; } set { preisFL = value; } }
		/// <summary>
		/// Sums quantity times unit price over all document assignments, then fits the sum to the
		/// produced quantity when one is set. Example: 10 at 5 and 20 at 2 give 30 units and 90.
		/// With prodMengeVKE 40 the extra 10 units are priced at ekpManuell (3 gives 120). With
		/// prodMengeVKE 15 the sum is scaled by 15/30 to 45.
		/// </summary>
		public decimal PreisAuftrag {
			get {
                decimal preis = 0;
                decimal mengeVKE = 0;
				if (belegZuordnungen != null)
                    foreach (LEFbelegZuordnung bzo in belegZuordnungen)
                    {
                        mengeVKE += bzo.MengeVKE;
                        preis += bzo.MengeVKE * bzo.PreisProVKE;
                    }
                if (prodMengeVKE > 0)
                    if (prodMengeVKE > mengeVKE)
                        preis += (prodMengeVKE - mengeVKE) * ekpManuell;
                    else if (prodMengeVKE < mengeVKE)
                        preis *= prodMengeVKE / mengeVKE;
                return preis;
			}
		}
		public DateTime MinLieferTerminAuftrag {
			get {
				LEFbelegZuordnung b = this.BelegZuordnungMinLieferTermin;
				// DateTime.MinValue when there is no document assignment.
				return b != null ? b.LieferTermin : DateTime.MinValue;
			}
		}
		/// <summary>
		/// Returns MinValue without an order id. Otherwise it loads the order once through the
		/// Fertigungsauftrag property and caches the date part of its wish date. If the order can't
		/// be loaded, the MaxValue marker itself is returned.
		/// </summary>
		public DateTime FaWunschEnde {
			get {
				if (faID == 0)
					return DateTime.MinValue;
				if (faEnde == DateTime.MaxValue && Fertigungsauftrag != null)
					faEnde = fertigungsauftrag.WunschFertig == null ? DateTime.MinValue : fertigungsauftrag.WunschFertig.Date;
				return faEnde;
			}
		}
		public string MinLieferTerminKunde {
			get {
				LEFbelegZuordnung b = this.BelegZuordnungMinLieferTermin;
				return b != null ? b.Kunde : "";
			}
		}
		public List<LEFzuordnungTag> Einzeltage { get { return einzeltage; } }
		/// <summary>
		/// Linear scan for the earliest delivery date; on equal dates the first entry in the list
		/// wins because the comparison is strict.
		/// </summary>
		private LEFbelegZuordnung BelegZuordnungMinLieferTermin {
			get {
				if (belegZuordnungen.Count == 0)
					return null;
				LEFbelegZuordnung bzMinLieferTermin = belegZuordnungen[0];
				for (int i = 1; i < belegZuordnungen.Count; i++)
					if (bzMinLieferTermin.LieferTermin > belegZuordnungen[i].LieferTermin)
						bzMinLieferTermin = belegZuordnungen[i];
				return bzMinLieferTermin;
			}
		}
		public Color BgColor {
			get { return bgColor; }
			set {
				bgColor = value;
				// Keeps the text readable by switching to a white brush on dark backgrounds and a
				// black brush otherwise.
				textBrush = LeitstandEFfarben.IstDunkel(bgColor) ? WhiteBrush : BlackBrush;
			}
		}
		public int LefMaschineID { get { return lefMaschineID; } set { lefMaschineID = value; } }
		public int LefAblageID { get { return lefAblageID; } set { lefAblageID = value; } }
		public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }
		public string ArbeitsgangNummer { get { return nummerAG; } }
		public string Kommentar { get { return kommentar; } set { kommentar = value; } }
		public string ArtikelNummer { get { return artikelNummer; } }
		public string ArtikelBezeichnung { get { return artikelBezeichnung; } }
		public int VariantenID { get { return variantenID; } }
		public int ArbeitsgangID { get { return agID; } }
		public DateTime StartZeitUTC { get { return startZeitUTC; } }
		public DateTime EndeZeitUTC { get { return endeZeitUTC; } }
		public int NettoMinutenLautAG { get { return nettoMinutenAGEL; } set { nettoMinutenAGEL = value; } }
		/// <summary>
		/// Only an assignment placed on a machine or an Ablage has a real span, so brutto is its
		/// rounded length in minutes; otherwise the net minutes stand in.
		/// </summary>
		public int BruttoMinuten { get { return BruttoMinutenBestimmbar ? (int)Math.Round((endeZeitUTC - startZeitUTC).TotalMinutes) : nettoMinuten; } }
		public bool BruttoMinutenBestimmbar { get { return LefAblageID != 0 || LefMaschineID != 0; } }
		public bool IstMaschinenZuordnung { get { return (LefMaschineID != 0); } }
		public decimal TSmaschNettoRatioWerktag { get { return (decimal)tsMaschNettoRatioWerktag; } }
		public decimal TSmaschNettoRatioSamstag { get { return (decimal)tsMaschNettoRatioSamstag; } }
		public decimal TSmaschNettoRatioSonntag { get { return (decimal)tsMaschNettoRatioSonntag; } }
		public decimal TSmaschNettoRatioFeiertag { get { return (decimal)tsMaschNettoRatioFeiertag; } }
		public decimal ProdMengeVKE { get { return prodMengeVKE; } }

		/// <summary>
		/// Net minutes are clamped to 1..ZweiJahreInMinuten and every share to at most 1, then each
		/// share is rounded to six decimals. The start or end is then recomputed from the new
		/// values.
		/// </summary>
		public void SetRaten(decimal werktag, decimal samstag, decimal sonntag, decimal feiertag, int nettoMinuten, LEFzeitberechnung zeitberechnung)
		{
			this.nettoMinuten = System.Math.Max(1, System.Math.Min(ZweiJahreInMinuten, nettoMinuten));
			// Because nettoMinuten is at least 1 here, the weekday share gets a lower bound of
			// 0.01, while the other shares may drop to 0.
			decimal minWert = (this.nettoMinuten == 0) ? 0 : 0.01m;
			tsMaschNettoRatioWerktag = (double)Math.Min(1.0m, Math.Max(minWert, werktag));
			tsMaschNettoRatioSamstag = (double)Math.Min(1.0m, Math.Max(0.0m, samstag));
			tsMaschNettoRatioSonntag = (double)Math.Min(1.0m, Math.Max(0.0m, sonntag));
			tsMaschNettoRatioFeiertag = (double)Math.Min(1.0m, Math.Max(0.0m, feiertag));
			Round6(ref tsMaschNettoRatioWerktag);
			Round6(ref tsMaschNettoRatioSamstag);
			Round6(ref tsMaschNettoRatioSonntag);
			Round6(ref tsMaschNettoRatioFeiertag);
			// ÄNDERE_STARTZEIT re-applies the current end time so the start moves; any other
			// choice re-applies the current start with ÄNDERE_ENDEZEIT so the end moves.
			if (zeitberechnung == LEFzeitberechnung.ÄNDERE_STARTZEIT)
				SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
			else
				SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
		}
		public int NettoMinuten {
			get { return nettoMinuten; }
			set {
				// Without a machine, net equals gross: the value is clamped to
				// 1..ZweiJahreInMinuten and the end is set to start plus that many minutes.
				if (!IstMaschinenZuordnung)
				{
					nettoMinuten = System.Math.Max(1, System.Math.Min(ZweiJahreInMinuten, value));
					endeZeitUTC = startZeitUTC.AddMinutes(nettoMinuten);
				}
				else
				{
					double netto, nettoMin, nettoMax, maxFaktor;
					// On a machine the span stays fixed; instead the value is clamped to the net
					// range the current span allows, and the shares are rescaled to produce it.
					BerechneNettoAusBrutto(out netto, out nettoMin, out nettoMax, out maxFaktor, startZeitUTC, endeZeitUTC);
					int minNetto = (int)Math.Round(nettoMin);
					int maxNetto = (int)Math.Round(nettoMax);
					int neueNetto = System.Math.Max(minNetto, System.Math.Min(maxNetto, value));
					if (neueNetto == nettoMinuten)
						return;
					nettoMinuten = neueNetto;
					// Equal bounds leave no room to adjust the shares, so only the stored minutes
					// change.
					if (minNetto == maxNetto)
						return;
					// At the lower bound no time counts as net, so all shares become 0.
					if (neueNetto == minNetto)
					{
						tsMaschNettoRatioFeiertag = 0;
						tsMaschNettoRatioSonntag = 0;
						tsMaschNettoRatioSamstag = 0;
						tsMaschNettoRatioWerktag = 0;
					}
					else if (neueNetto == maxNetto)
					{
						// At the upper bound the shares are multiplied by maxFaktor. If maxFaktor
						// is 0, all shares are set to 1 instead.
						tsMaschNettoRatioFeiertag = (maxFaktor == 0) ? 1 : tsMaschNettoRatioFeiertag * maxFaktor;
						tsMaschNettoRatioSonntag = (maxFaktor == 0) ? 1 : tsMaschNettoRatioSonntag * maxFaktor;
						tsMaschNettoRatioSamstag = (maxFaktor == 0) ? 1 : tsMaschNettoRatioSamstag * maxFaktor;
						tsMaschNettoRatioWerktag = (maxFaktor == 0) ? 1 : tsMaschNettoRatioWerktag * maxFaktor;
					}
					else
					{
						if (maxFaktor == 0)
						{
							// With all shares at zero, every share gets the same linear position
							// in the range. Example: bounds 0 and 1000 with 250 requested give
							// 0.25.
							double fff = (double)(neueNetto - minNetto) / (maxNetto - minNetto);
							Round6(ref fff);
							tsMaschNettoRatioFeiertag = fff;
							tsMaschNettoRatioSonntag = fff;
							tsMaschNettoRatioSamstag = fff;
							tsMaschNettoRatioWerktag = fff;
						}
						else
						{
							// Scales the current shares proportionally. Example: weekday 0.5,
							// Saturday 0.25, maxFaktor 2, bounds 0 and 1000 and 750 requested give
							// mult 1.5, so the shares become 0.75 and 0.375.
							double mult = (maxFaktor * (neueNetto - minNetto) / (maxNetto - minNetto));
							tsMaschNettoRatioFeiertag *= mult;
							tsMaschNettoRatioSonntag *= mult;
							tsMaschNettoRatioSamstag *= mult;
							tsMaschNettoRatioWerktag *= mult;
							Round6(ref tsMaschNettoRatioWerktag);
							Round6(ref tsMaschNettoRatioSamstag);
							Round6(ref tsMaschNettoRatioSonntag);
							Round6(ref tsMaschNettoRatioFeiertag);
						}
					}
				}
			}
		}
		public int AnzahlMitarbeiter { get { return anzahlMitarbeiter; } set { anzahlMitarbeiter = value; } }
		public string BezeichnungArbeitsgang { get { return bezAG; } }
		public LEFzuordnungTyp LEFzuordnungTyp { get { return zuordTyp; } set { zuordTyp = value; } }
		public FertigungsauftragTyp FertigungsauftragTyp { get { return fertigungsauftragTyp; } }
		public string FertigungsauftragVolleNummer { get { return bezFA; } }
		/// <summary>
		/// Order number for order assignments; without an order, the document name only when
		/// exactly one document is assigned; otherwise empty.
		/// </summary>
		public string RefBez {
			get {
				string s = "";
				if (faID != 0)
					s = bezFA;
				else if (belegZuordnungen.Count == 1)
					s = belegZuordnungen[0].BelegName;
				return s;
			}
		}
		public string Zeichnungsnummer { get { return zeichnungsnummer; } }
		/// <summary>
		/// Loads the order on first access, through the getter if one was given, else by
		/// constructing it directly. A failed construction is swallowed and leaves the field null,
		/// so the next access tries again.
		/// </summary>
		public Fertigungsauftrag Fertigungsauftrag {
			get {
				if (faID == 0)
					return null;
				if (fertigungsauftrag == null)
				{
					if (faGetter != null)
						fertigungsauftrag = faGetter.GetFertigungsauftrag(faID);
					else
					{
						try
						{
							fertigungsauftrag = new Fertigungsauftrag(faID);
						}
						catch { }
					}
				}
				return fertigungsauftrag;
			}
		}
		public Fertigungsauftrag FertigungsauftragWennGeladen { get { return fertigungsauftrag; } }
		/// <summary>
		/// Builds the distinct document names joined by spaces. Example: A, B, A gives "A B".
		/// </summary>
		public string BelegeString {
			get {
				if (belegString == "")
				{
					List<string> belegNamen = new List<string>();
					foreach (LEFbelegZuordnung bz in belegZuordnungen)
						if (!belegNamen.Contains(bz.BelegName))
						{
							belegNamen.Add(bz.BelegName);
							belegString += bz.BelegName + " ";
						}
					belegString = belegString.Trim();
				}
				return belegString;
			}
		}
		/// <summary>
		/// Builds the distinct customers joined by ", " and then strips the trailing separator.
		/// Example: X, Y, X gives "X, Y".
		/// </summary>
		public string KundenString {
			get {
				if (kundenString == "")
				{
					List<string> kunden = new List<string>();
					foreach (LEFbelegZuordnung bz in belegZuordnungen)
						if (!kunden.Contains(bz.Kunde))
						{
							kunden.Add(bz.Kunde);
							kundenString += bz.Kunde + ", ";
						}
					if (kundenString.Length > 2)
						kundenString = kundenString.Substring(0, kundenString.Length - 2);
				}
				return kundenString;
			}
		}
		public Bearbeitungstyp BearbTyp { get { return bearbTyp; } set { bearbTyp = value; } }
		public string BearbTypToString {
			get {
				return IsEigenleistung ? (bearbTyp == Bearbeitungstyp.Durchlauf ? Sprachtools.Translate("Bearbeiten") : Sprachtools.Translate("Rüsten")) : Sprachtools.Translate("Fremdleistung");
			}
		}
		/// <summary>
		/// Without an order step id, builds a negative key from the document position shifted left
		/// by 31 bits plus the numeric position text, clamped to 0..int.MaxValue, so that for
		/// non-negative positions it stays apart from positive step ids. Example: belegPosID 3 and
		/// "20" give -(6442450944 + 20) = -6442450964; non-numeric text counts as 0.
		/// </summary>
		public long TechPosIndex {
			get {
				if (fapAgID == 0)
				{
					int nr;
					if (!int.TryParse(PositionAGinFA, out nr))
						nr = 0;
					return -(((long)belegPosID << 31) + Math.Max(0, Math.Min(int.MaxValue, nr)));
				}
				return fapAgID;
			}
		}
		/// <summary>
		/// Order id, or the negated document position for assignments without an order.
		/// </summary>
		public int FAindex { get { return  faID == 0 ? -belegPosID : faID ; } }
		#region IDatenzeile Members

		public int ID { get { return id; } }
		/// <summary>
		/// Always false here, so this row never reports pending changes on its own.
		/// </summary>
		public bool Modified { get { return false; } }
		public bool IsNew { get { return id == 0; } }
		public bool IsDeleted { get { return deleted; } }
		public bool Savable
		{
			get
			{
				// && binds tighter than ||, so this reads: a machine assignment with a work step
				// and a machine; or an Arbeitskraft, Fremdleister or Spedition assignment with an
				// Ablage.
				return (zuordTyp == LEFzuordnungTyp.MASCHINE && agID != 0 &&  lefMaschineID != 0) || (zuordTyp == LEFzuordnungTyp.ARBEITSKRAFT || zuordTyp == LEFzuordnungTyp.FREMDLEISTER || zuordTyp == LEFzuordnungTyp.SPEDITION) && lefAblageID != 0;
			}
		}
		#endregion


		/// <summary>
		/// Net minutes before a cut-off: none if the assignment starts at or after it or its net
		/// minutes are negative, all if it ends by then, otherwise the net of the partial span from
		/// start to cut-off, rounded.
		/// </summary>
		public int NettoMinutenVor(DateTime utcBis)
		{
			if (startZeitUTC >= utcBis || nettoMinuten < 0)
				return 0;
			if (endeZeitUTC <= utcBis)
				return nettoMinuten;
			double nw, ns, so, fe;
			BerechneNettoAusBrutto(out nw, out ns, out so, out fe, startZeitUTC, utcBis);
			return (int)Math.Round(nw);
		}
		public int NettoMinutenNach(DateTime utcVon)
		{
			if (endeZeitUTC <= utcVon || nettoMinuten < 0)
				return 0;
			if (startZeitUTC >= utcVon)
				return nettoMinuten;
			double nw, ns, so, fe;
			BerechneNettoAusBrutto(out nw, out ns, out so, out fe, utcVon, endeZeitUTC);
			return (int)Math.Round(nw);
		}
		/// <summary>
		/// Fully inside the window yields all net minutes and disjoint yields 0. Otherwise the span
		/// is clipped to the overlap and converted from gross to net.
		/// </summary>
		public int NettoMinutenVonBis(DateTime utcVon, DateTime utcBis)
		{
			if (endeZeitUTC <= utcBis && startZeitUTC >= utcVon)
				return nettoMinuten;
			if (startZeitUTC >= utcBis || endeZeitUTC <= utcVon)
				return 0;
			DateTime start = utcVon < startZeitUTC ? startZeitUTC : utcVon;
			DateTime ende = utcBis > endeZeitUTC ? endeZeitUTC : utcBis;
			if (start >= ende)
				return 0;
			double nw, ns, so, fe;
			BerechneNettoAusBrutto(out nw, out ns, out so, out fe, start, ende);
			return (int)Math.Round(nw);
		}
		public int BruttoMinutenVor(DateTime utcBis)
		{
			return BruttoMinutenVonBis(startZeitUTC, utcBis);
		}
		public int BruttoMinutenNach(DateTime utcVon)
		{
			return BruttoMinutenVonBis(utcVon, endeZeitUTC);
		}
		/// <summary>
		/// Without a real span the full net minutes are returned whatever the window is; otherwise
		/// the result is the rounded gross minutes of the overlap with the window.
		/// </summary>
		public int BruttoMinutenVonBis(DateTime utcVon, DateTime utcBis)
		{
			if (!BruttoMinutenBestimmbar)
				return NettoMinuten;
			if (startZeitUTC >= utcBis || endeZeitUTC <= utcVon)
				return 0;
			DateTime start = utcVon < startZeitUTC ? startZeitUTC : utcVon;
			DateTime ende = utcBis > endeZeitUTC ? endeZeitUTC : utcBis;
			return (int)Math.Round((ende - start).TotalMinutes);
		}
		/// <summary>
		/// Walks local calendar days forward from the start, adding each day's net minutes until
		/// nettoMinuten is reached, and returns that moment. The shares are normalized so the
		/// largest is 1, so the machine runs at its highest share. Without a machine the earliest
		/// end is one minute after the start, capped at MAXDATE.
		/// </summary>
		public DateTime FrühestesEndeUTCausNettoMinuten()
		{
			if (!IstMaschinenZuordnung)
			{
				if (startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-1))
					return LeitstandEF.MAXDATE;
				return startZeitUTC.AddMinutes(1);
			}
			ArrayList feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);
			double nettoRatioWerktag;
			double nettoRatioSamstag;
			double nettoRatioSonntag;
			double nettoRatioFeiertag;
			double maxFaktor;
			double nettoMinIst = 0;
			// Passing the fields by ref also rounds the stored shares themselves to six decimals.
			GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag, out nettoRatioWerktag, out nettoRatioSamstag, out nettoRatioSonntag, out nettoRatioFeiertag, out maxFaktor);
			DateTime dtLok1 = startZeitUTC.ToLocalTime(), dtLok2;
			DateTime tagStartLok = dtLok1.Date; /* STARTtag in Lokaler Zeit */
			DateTime tagStartUTC = startZeitUTC;
			DateTime ltag = tagStartLok;
			int feitag = 0, einzTag = 0;
			bool feiertagJa, einzTagJa;
			double bruttomin, minuten;
			while (true)
			{
				dtLok2 = ltag.AddDays(1);
				DateTime utcTage2 = dtLok2.ToUniversalTime();
				// Gross minutes from the current point to the next local midnight, converted to
				// UTC, so the first day counts only from the real start and daylight-saving days
				// get their true length.
				bruttomin = (utcTage2 - tagStartUTC).TotalMinutes;
				if (einzeltage.Count > 0){
					// The index only moves forward, which needs ascending dates, and it stops at
					// the last entry, so days after it compare with that entry and don't match.
					for (; einzTag < einzeltage.Count - 1 && einzeltage[einzTag].DatumLokal < ltag; einzTag++) { /*findet den ersten einzTag so dass einzeltage[einzTag].DatumLokal >= ltag ist */}
					einzTagJa = einzeltage[einzTag].DatumLokal == ltag;
				}
				else 
					einzTagJa = false;
				if (einzTagJa ) {
					// An override day converts gross to net by its own rule; if it crosses the
					// target, the remaining net is turned back into gross minutes from that day's
					// start.
					minuten = einzeltage[einzTag].NettoMinuten(bruttomin);
					if (nettoMinIst + minuten > nettoMinuten)
						return tagStartUTC.AddMinutes(Math.Round(einzeltage[einzTag].BruttoMinuten(nettoMinuten - nettoMinIst)));
					nettoMinIst += minuten;
				} else {
					if (feiertage.Count > 0){
						for (; feitag < feiertage.Count - 1 && (DateTime)feiertage[feitag] < ltag; feitag++) { /*findet den ersten feitag so dass feiertage[feitag] >= ltag ist */}
						feiertagJa = (DateTime)feiertage[feitag] == ltag;
					}
					else
						feiertagJa = false;
					if (feiertagJa)
						minuten = nettoRatioFeiertag;
					else if (ltag.DayOfWeek == DayOfWeek.Saturday)
						minuten = nettoRatioSamstag;
					else if (ltag.DayOfWeek == DayOfWeek.Sunday)
						minuten = nettoRatioSonntag;
					else
						minuten = nettoRatioWerktag;
					// Example: normalized weekday share 1 and 600 net minutes from Monday 08:00
					// local: the first day gives 960 gross minutes, 960 ≥ 600, so the end is start
					// plus 600 / 1 minutes, 18:00.
					if (Math.Round(nettoMinIst + bruttomin * minuten) >= nettoMinuten)
						return tagStartUTC.AddMinutes(Math.Round(nettoMinuten - nettoMinIst) / minuten);
					nettoMinIst += bruttomin * minuten;
				}
				ltag = dtLok2;
				tagStartUTC = utcTage2;
			}
		}
		/// <summary>
		/// Mirror of FrühestesEndeUTCausNettoMinuten: walks local days backwards from the end,
		/// taking gross minutes from each local midnight to the current point, and returns the
		/// start at which the net minutes are just covered. Without a machine the result is one
		/// minute before the end, floored at MINDATE.
		/// </summary>
		public DateTime SpätesterStartUTCausNettoMinuten()
		{
			if (!IstMaschinenZuordnung)
			{
				if (endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(1))
					return LeitstandEF.MINDATE;
				return endeZeitUTC.AddMinutes(-1);
			}
			ArrayList feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);
			double nettoRatioWerktag;
			double nettoRatioSamstag;
			double nettoRatioSonntag;
			double nettoRatioFeiertag;
			double maxFaktor;
			double nettoMinIst = 0;
			GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag, out nettoRatioWerktag, out nettoRatioSamstag, out nettoRatioSonntag, out nettoRatioFeiertag, out maxFaktor);
			DateTime endtLok = endeZeitUTC.ToLocalTime();
			DateTime tagStartLok = endtLok.Date; /* END-Tag in Lokaler Zeit */
			DateTime tagEndeUTC = endeZeitUTC; /* Wahre Endzeit  */
			DateTime ltag = tagStartLok;
			int feitag = feiertage.Count - 1, einzTag = einzeltage.Count - 1;
			bool feiertagJa, einzTagJa;
			double bruttomin, minuten;
			while (true)
			{
				DateTime utcTage2 = ltag.ToUniversalTime();
				DateTime datum = ltag.Date;
				// On the end day this counts only from local midnight to the real end; earlier
				// days count a full local day.
				bruttomin = (tagEndeUTC - utcTage2).TotalMinutes;
				if (einzeltage.Count > 0) {
					for (; einzeltage[einzTag].DatumLokal > datum && einzTag > 0; einzTag--){/*findet den letzten einzTag so dass einzeltage[einzTag].DatumLokal <= datum ist */}
					einzTagJa = einzeltage[einzTag].DatumLokal == datum;
				}
				else
					einzTagJa = false;
				if (einzTagJa)
				{
					minuten = einzeltage[einzTag].NettoMinuten(bruttomin);
					if (nettoMinIst + minuten > nettoMinuten)
						return tagEndeUTC.AddMinutes(-Math.Round(einzeltage[einzTag].BruttoMinuten(nettoMinuten - nettoMinIst)));
					nettoMinIst += minuten;
				}
				else
				{
					if (feiertage.Count > 0) {
						for (; ((DateTime)feiertage[feitag]) > datum && feitag > 0; feitag--){/*findet den letzten feitag so dass feiertage[feitag] <= datum ist */}
						feiertagJa = (DateTime)feiertage[feitag] == datum;
					}
					else
						feiertagJa = false;
					if (feiertagJa)
						minuten = nettoRatioFeiertag;
					else if (datum.DayOfWeek == DayOfWeek.Saturday)
						minuten = nettoRatioSamstag;
					else if (datum.DayOfWeek == DayOfWeek.Sunday)
						minuten = nettoRatioSonntag;
					else
						minuten = nettoRatioWerktag;
					if (Math.Round(nettoMinIst + bruttomin*minuten) >= nettoMinuten)
						return tagEndeUTC.AddMinutes(-Math.Round(nettoMinuten - nettoMinIst) / minuten);
					nettoMinIst += bruttomin*minuten;
				}
				tagEndeUTC = utcTage2;
				ltag = ltag.AddDays(-1);
			}
		}
		/// <summary>
		/// The holiday list lives in the shared user settings with its loaded local range. Without
		/// settings or a loaded list nothing is fetched and an empty list is returned, so every day
		/// is treated as a weekday, Saturday or Sunday.
		/// </summary>
		private ArrayList GetFeiertage(DateTime startZeitUTC, DateTime endeZeitUTC)
		{
			ArrayList feiertage;
			// Es werden größere Mengen der Feiertagsliste gecacht; paßt die Anfrage nicht in die Liste, wird die komplette Liste neu geladen und die Grenzen neu bestimmt
			if ((nutzerEinstellungen != null) && (nutzerEinstellungen.Feiertage != null))
			{
				// Prüfe, ob angefragte Zeitspanne in bereits geladenen Zeitspanne vorkommt
				feiertage = nutzerEinstellungen.Feiertage;
				// A request reaching before the loaded start or past the loaded end day reloads
				// the list from the company calendar for the mandant's default federal state. It
				// stores the new bounds, taking the later of the two end days.
				if (startZeitUTC.ToLocalTime() < nutzerEinstellungen.FeiertageVonLokal || endeZeitUTC.ToLocalTime().Date > nutzerEinstellungen.FeiertageBisLokal)
				{
					// Bestimme vollständige Zeitspanne 
					DateTime fVon = (startZeitUTC.ToLocalTime() < nutzerEinstellungen.FeiertageVonLokal) ? startZeitUTC.ToLocalTime() : nutzerEinstellungen.FeiertageVonLokal,
						fBis = (endeZeitUTC.ToLocalTime().Date > nutzerEinstellungen.FeiertageBisLokal) ? endeZeitUTC.ToLocalTime().Date : nutzerEinstellungen.FeiertageBisLokal;
					if(fVon < LeitstandEF.MAXDATE.AddDays(-1))
						fVon = startZeitUTC.ToLocalTime();
					nutzerEinstellungen.Feiertage = Betriebskalender.Betriebskalender.Betriebskalendar.FeiertageList(fVon, fBis, Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
					nutzerEinstellungen.FeiertageVonLokal = fVon;
					nutzerEinstellungen.FeiertageBisLokal = fBis;
					feiertage = nutzerEinstellungen.Feiertage;
				}
				// Sorted on every call, because both walk methods advance their holiday index in
				// one direction only.
				nutzerEinstellungen.Feiertage.Sort(new DateTimeComparer(false));
			}
			else
				feiertage = new ArrayList();
			return feiertage;
		}
		/// <summary>
		/// Rounds the given shares in place, then divides them by the largest, so the largest
		/// becomes 1 and maxFaktor holds 1 / largest. Example: 0.8 and 0.4 give maxFaktor 1.25 and
		/// normalized shares 1 and 0.5.
		/// </summary>
		private void GetRaten(ref double tsMaschNettoRatioWerktag, ref double tsMaschNettoRatioSamstag, ref double tsMaschNettoRatioSonntag, ref double tsMaschNettoRatioFeiertag, out double maxNettoRatioWerktag, out double maxNettoRatioSamstag, out double maxNettoRatioSonntag, out double maxNettoRatioFeiertag, out double maxFaktor)
		{
			// das sollte in der Datenbank eh schon der Fall sein, aber nur für den Fall
			Round6(ref tsMaschNettoRatioWerktag);
			Round6(ref tsMaschNettoRatioSamstag);
			Round6(ref tsMaschNettoRatioSonntag);
			Round6(ref tsMaschNettoRatioFeiertag);
			double maxBrutto = Math.Max(tsMaschNettoRatioFeiertag, tsMaschNettoRatioSonntag);
			maxBrutto = Math.Max(maxBrutto, tsMaschNettoRatioSamstag);
			maxBrutto = Math.Max(maxBrutto, tsMaschNettoRatioWerktag);
			// All shares zero: each normalized share becomes 1 and maxFaktor 0, which callers
			// treat as the signal to fall back to full shares.
			if (maxBrutto == 0)
			{
				maxFaktor = 0;
				maxNettoRatioWerktag = 1;
				maxNettoRatioSamstag = 1;
				maxNettoRatioSonntag = 1;
				maxNettoRatioFeiertag = 1;
			}
			else
			{
				maxFaktor = 1 / maxBrutto;
				maxNettoRatioWerktag = tsMaschNettoRatioWerktag * maxFaktor;
				maxNettoRatioSamstag = tsMaschNettoRatioSamstag * maxFaktor;
				maxNettoRatioSonntag = tsMaschNettoRatioSonntag * maxFaktor;
				maxNettoRatioFeiertag = tsMaschNettoRatioFeiertag * maxFaktor;
			}
			Round6(ref maxNettoRatioWerktag);
			Round6(ref maxNettoRatioSamstag);
			Round6(ref maxNettoRatioSonntag);
			Round6(ref maxNettoRatioFeiertag);
		}
		/// <summary>
		/// Rounds to six decimal places with Math.Round's default rounding to even at exact halves.
		/// The result is the nearest double, not an exact decimal.
		/// </summary>
		private void Round6(ref double value)
		{
			value = (double)Math.Round(value * 1000000) * 0.000001;
		}
	}
}
