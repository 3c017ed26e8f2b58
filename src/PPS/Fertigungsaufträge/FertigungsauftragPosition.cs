/*
 * Holds one position of a production order in memory: planned, actual, extra, scrap and rework
 * quantities, times and costs, its place in a tree of parent and child positions, and links to
 * technology, article, storage place and outside work. Most related objects are loaded lazily on
 * first access and then kept in fields, so getters such as FEAuftrag, IstMenge, WaWiArtikel and
 * Lagerplatz can reach the database. A non-null GelöschteFAPDaten marks a deleted position, which
 * then takes its number, designation and component number from that data and sorts last through a
 * 999999 suffix. Progress and corrected quantities are derived from SollMenge, IstMenge and
 * Mehrarbeit, and KorrigiereIstUndMehrMenge is what writes the corrected values back.
 */
namespace PPS.Fertigungsaufträge
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Windows.Forms;
	
	using WindowsControlLibrary.Data;

	public partial class FertigungsauftragPosition : WindowsControlLibrary.ILockableDatensatz, WindowsControlLibrary.IDatensatz, WindowsControlLibrary.IDatabaseRow, IFertigungsauftragPosition, IFertigungsauftragPositionLight
	{
		#region Member

		public const int SOLLMENGE=0;
		public const int ISTMENGE=1;
		public const int MEHRMENGE=2;

		private bool isNew;
		private bool isModified;
		private bool isDeleted;
		private bool bArchiv;
		
		/// <summary>
		/// Non-null only for a deleted position; IsHidden tests exactly this field, and several
		/// getters and setters then read their values from it instead of from their own fields.
		/// </summary>
		private GelöschteFAPDaten gelöschteFAPDaten;

		private Benutzerverwaltung.User user;

		private WindowsControlLibrary.DB_Connection dbConn;

		private int positionID;
		private string aPositionsNummer;
		private int auftragID;

		/// <summary>
		/// Cached order; filled lazily by FEAuftrag. SetPositionsNummerRecursiveAndSave reads this
		/// field directly, so the order must already be loaded when that method is called.
		/// </summary>
		private Fertigungsauftrag feAuftrag;

		private int oberPositionID;
		private int komponentenID;
		private int techPosID;
		private int lieferantenID;
		private int techposmatID;

		private PPS.Planung.Technologien.PositionsTyp typ;

		private int eStatus;

		private WindowsControlLibrary.WertEinheit fpIstMenge;
		private WindowsControlLibrary.WertEinheit fpSollMenge;
		private WindowsControlLibrary.WertEinheit fpSollMengeOhneGeplantenAusschuss;
		private WindowsControlLibrary.WertEinheit fpNacharbeit;
		private WindowsControlLibrary.WertEinheit fpAusschuss;
		private WindowsControlLibrary.WertEinheit fpMehrarbeit;
		private WindowsControlLibrary.WertEinheit fpSollZeit;
		private WindowsControlLibrary.WertEinheit fpIstZeit;
		private WindowsControlLibrary.WertEinheit fpSollZeitMaschine;
		private WindowsControlLibrary.WertEinheit fpIstZeitMaschine;
		private WindowsControlLibrary.WertEinheit fpRüstzeitSoll;
		private WindowsControlLibrary.WertEinheit fpRüstzeitIst;
		private decimal fpSollKosten;
		private decimal fpIstKosten;
		private decimal mengeAGSoll;
		private decimal mengeAGSollNurVariabel;
		private WindowsControlLibrary.WertEinheit fpMengeEF;
		private WindowsControlLibrary.WertEinheit fpMengeFF;
		private WindowsControlLibrary.WertEinheit fpMengeLager;
		private WindowsControlLibrary.WertEinheit fpEingelagert;
		private WindowsControlLibrary.WertEinheit fpEntnahme;

		private FertigungsauftragPosition oberPosition;
		/// <summary>
		/// Direct child positions. The IstArchiviert setter walks them, StammtechnnologieIDauslesen
		/// recurses into them, and the progress of a main position is computed over them; the code
		/// iterates the list without a null check.
		/// </summary>
		private ArrayList unterPositionen;
		private ArrayList verdeckteUnterPositionen;
		private ArrayList history;

		private ArrayList nummern;
		private ArrayList nummernArchiv;

		private string lieferant;
		private string komponentenNummer;
		private string techPosNummer;
		
		private string bezeichnung;
		private string bezeichnung2;
		private string bemerkungenRtf;
		private decimal fixeKosten;
		private decimal kostenCacheEKP;
		private int  synchronisierenMitTechPos;
		private ArrayList flRabattCache;
		private PPS.Planung.Technologien.MatZuordnungBaseDaten techPosMatZuoCache;
		private int stammtechnologieID;
		private WindowsControlLibrary.FenvitoDate dateBestellung;

		private ArtikelModul.Artikel wawiArtikel;

		private WindowsControlLibrary.DataRowLocker rowVersionInfo;

		private LagerModul.LagerPlatz lagerPlatz;
		private int lagerPlatzID;

		private WindowsControlLibrary.WertEinheit einlagerVorschlag;
		private WindowsControlLibrary.WertEinheit entnahmeVorschlag;

		private WindowsControlLibrary.WertEinheit fpSeriennrMenge;

		private PPS.Planung.Technologien.TechnologiePosition techPosition;
		private PPS.Fertigungsaufträge.Fremdleistung.Fremdleistung fremdleistung;
		/// <summary>
		/// Zero means the position has no outside work; the Fremdleistung getter then clears any
		/// cached instance.
		/// </summary>
		private int fremdleistungID;

		private DialogResult dlgResult;
		private PPS.Fertigungsaufträge.Lagerverwaltung.EntnahmeEinlagerungZuo currentZuo;

		private bool MEDisexpand;
		private bool MEDisMaxi;


		/// <summary>
		/// Wird nur zum löschen vorgemerkte Positionen
		/// </summary>
		public bool ZumLöschenVormerken = false;

		/// <summary>
		/// Last value returned by the IstMenge getter. It is served back unchanged while the order
		/// is loading, and the IstMenge setter resets it to null.
		/// </summary>
		private WindowsControlLibrary.WertEinheit IstMengeCached;

		#endregion

		#region // Konstruktor

		private static Hashtable htLagerBestand;

		#endregion

		#region // Methoden

		public bool IsHidden
		{
			get { return (gelöschteFAPDaten != null); }
		}

		public Fremdleistung.Fremdleistung Fremdleistung
		{
			get 
			{
				// Lazy load: the outside-work object is built from this position and the stored ID
				// only once, then reused on later reads.
				if (this.fremdleistung == null && this.fremdleistungID != 0)
                {
                    this.fremdleistung = new Fremdleistung.Fremdleistung(this, fremdleistungID);
                }
                // An ID reset to zero through FremdleistungID drops a previously loaded instance,
                // so the getter returns null even after an earlier load.
                if (this.fremdleistungID == 0)
                {
                    this.fremdleistung = null;
                }
				return fremdleistung;

			}
		}

        public int FremdleistungID
        {
            set { fremdleistungID = value; }
        }

		public int ID
		{
			get{return positionID;}
			set {positionID=value;}
		}

		public Fertigungsauftrag FEAuftrag
		{
			get 
			{
				// The order is created from AuftragID on first access, so AuftragID must be set
				// before anything reads FEAuftrag, IstHauptPosition or IstMenge.
				if(feAuftrag == null)
				{
					feAuftrag = new Fertigungsauftrag(this.AuftragID, true);
				}
				return feAuftrag; 
			}
		}

		public int AuftragID
		{
			get{return auftragID;}
			set {auftragID=value;}
		}

		/// <summary>
		/// Gibt an, ob diese FAP die Hauptposition des Fertigungsauftrages ist
		/// </summary>
		public bool IstHauptPosition
		{
			// Compares IDs rather than references, so a separately loaded copy of the main
			// position also counts; reading this may load the order.
			get{return ID == FEAuftrag.HauptPosition.ID;}
		}

		/// <summary>
		/// Falls diese FAP eine gelöschte FAP ist, handelt es sich hierbei um die
		/// gelöschten Daten, ansonsten null
		/// </summary>
		public GelöschteFAPDaten GelöschteFAPDaten
		{
			get{return gelöschteFAPDaten;}
		}

		public string PositionsNummer
		{
			get
			{
				// Normalising on every read means a position that became hidden after its number
				// was set still reports the 999999 form.
				PositionsNummerFürGelöschtePosition();
				return aPositionsNummer;
			}
			set
			{
				this.aPositionsNummer = value;
				PositionsNummerFürGelöschtePosition();
			}
		}

		public string PositionsNummerText
		{
			get
			{
				if(IsHidden)
				{	
					PositionsNummerFürGelöschtePosition();
					// Shows the deleted marker in place of the sort suffix, e.g. "3-999999"
					// becomes "3-" followed by the translated word.
					return this.aPositionsNummer.Replace("999999", Fenvito.Globalization.Sprachtools.Translate("gelöscht"));
				}
				else
					return this.aPositionsNummer;
			}
		}

		/// <summary>
		/// Wenn die FAP gelöscht wird, wird die Position angepasst, damit diese
		/// am Ende der Liste angezeigt wird
		/// </summary>
		private void PositionsNummerFürGelöschtePosition()
		{
			// The EndsWith check makes the rewrite run once; later calls leave an already
			// rewritten number alone.
			if(IsHidden && !this.aPositionsNummer.EndsWith("999999"))
			{
				string[] parts = this.aPositionsNummer.Split('-');

				// Without a dash the whole number is replaced, e.g. "5" becomes "999999";
				// otherwise only the last segment is, e.g. "3-2" gives parts ["3","2"], keeps the
				// first 2 characters "3-" and yields "3-999999".
				if(parts.Length < 2)
					this.aPositionsNummer = "999999";
				else
					this.aPositionsNummer = this.aPositionsNummer.Substring(0, this.aPositionsNummer.Length - parts[parts.Length - 1].Length) + "999999";
			}
		}

		/// <summary>
		/// Setzt das Prfix (bis zum ersten Bindestrich) der Positionsnummer neu. 
		/// Wird zum "Verschieben" von FAPs und deren FaLösungen bzw FolgeArtikeln benutzt!
		/// </summary>
		/// <param name="prefix"></param>
		private void PositionsNummerSetPrefix(int prefix)
		{
			// Keeps only the segment after the first dash: "3-2" with prefix 7 gives "7-2",
			// "3-2-1" also gives "7-2", and "3" gives "7".
			string[] parts = this.aPositionsNummer.Split('-');
			this.aPositionsNummer = prefix.ToString();
			if (parts.Length < 2)
				return;
			this.aPositionsNummer = this.aPositionsNummer + "-" + parts[1];
		}

		/// <summary>
		/// Die Positionsnummer dieser und aller untergeordneter Positionen wird angepasst       
		/// und anschließend direkt gespeichert.
		/// </summary>
		/// <param name="posNr"></param>
		public void SetPositionsNummerRecursiveAndSave(string posNr)
		{
			// The recursion already sets this position to posNr, since its number starts with the
			// old prefix; the assignment afterwards sets the full new value, then the
			// deleted-position suffix is reapplied before saving.
			setPositionsNummerRecursiveAndSave(this.aPositionsNummer, posNr);
			this.aPositionsNummer = posNr;
			this.PositionsNummerFürGelöschtePosition();
			// Reads the cached order field rather than the FEAuftrag property, so this needs the
			// order to have been loaded already.
			this.Save(this.feAuftrag.ID, false);
		}

		private void setPositionsNummerRecursiveAndSave(string oldPrefix, string newPrefix)
		{
			// Each visited position is flagged modified, so the descendants are stored as changed
			// even though only this position's Save is called here.
			this.isModified = true;
			// Replaces the first oldPrefix.Length characters with the new prefix, e.g. old "3",
			// new "7" turns "3-2" into "7-2"; a number shorter than the old prefix makes Substring
			// throw.
			this.aPositionsNummer = newPrefix + this.aPositionsNummer.Substring(oldPrefix.Length);

			foreach(FertigungsauftragPosition fap in this.UnterPositionen)			
				fap.setPositionsNummerRecursiveAndSave(oldPrefix, newPrefix);			
		}

		public int TechPosID
		{
			get{return this.techPosID;}
			set{this.techPosID=value;}
		}

		public decimal StatusProzent
		{
			get
			{
				// Without a planned quantity progress is 0; a planned quantity of zero counts as
				// fully done.
				if (this.SollMenge == null)
					return 0;
				if(this.SollMenge.Wert == 0)
					return 100.0m;

				// A sub-assembly that has no actual quantity yet is measured by stock instead,
				// e.g. stock 30 against planned 40 gives 75; negative stock gives 0 and stock at
				// or above the plan gives 100.
				if (!IstHauptPosition && this.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie )
				{
                    if (this.IstMenge.Wert == 0)
                    {
                        decimal bestand = this.Lagerbestand.Wert;
                        if (bestand < 0)
                            return 0;
                        else if (bestand < this.SollMenge.Wert)
                            return bestand / this.SollMenge.Wert * 100.0m;
                        else
                            return 100.0m;
                    }
                    // Otherwise the corrected actual quantity over the planned quantity, clamped
                    // to 0..100, e.g. corrected 25 of planned 50 gives 50.
                    return Math.Max(Math.Min((((this.IstMengeKorrigiert / this.SollMenge).Wert) * 100.0m), 100.0m), 0.0m);
				}
                else if (this.IstHauptPosition)
                {
                    // Muss hinreichend effizient sein. Deshalb Kaskadierung ungenutzt.
                    // Ermitteln der anwendbaren Gesamtzeit aller direkt darunterliegenden unbearbeiteten AGn.
                    WindowsControlLibrary.WertEinheit gesamtZeitUnbearbeiteten = new WindowsControlLibrary.WertEinheit(WindowsControlLibrary.Einheiten.GetEinheitByID(11));
                    // Ermitteln der anwendbaren bereits bearbeiteten Geamtzeit aller direkt darunterliegenden unbearbeiteten AGn.
                    WindowsControlLibrary.WertEinheit gesamtZeitBearbeiteten = new WindowsControlLibrary.WertEinheit(WindowsControlLibrary.Einheiten.GetEinheitByID(11));

                    // Alle unbearbeiteten Untergeordneten AG durchlaufen mit Akummulation der Gesamtzeit.
                    foreach (FertigungsauftragPosition fapUnter in this.unterPositionen)
                    {
                        // Only direct work-step children count; each is weighted by the larger of
                        // its labour and machine planned time, converted to one common unit so the
                        // sums can be added.
                        if (fapUnter.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
                        {
                            WindowsControlLibrary.WertEinheit zeit;
                            if (fapUnter.SollZeit > fapUnter.SollZeitMaschine)
                                zeit = fapUnter.SollZeit;
                            else
                                zeit = fapUnter.SollZeitMaschine;

                            if (zeit.Wert > 0)
                            {
                                zeit.ConvertTo(WindowsControlLibrary.Einheiten.GetEinheitByID(11));
                                gesamtZeitUnbearbeiteten += zeit;
                                // The child's StatusProzent is already a percentage, so the final
                                // quotient is one too: steps of 2 and 6 time units at 100 and 50
                                // percent give (200 + 300) / 8 = 62.5.
                                gesamtZeitBearbeiteten += zeit * fapUnter.StatusProzent;
                            }
                        }
                    }
                    // Notnagel, falls alle ggf. vorhandenen UntergeordnetenAG fertig sind. Die Vorherige Akuumulation würde dann 0 ergeben.
                    if (gesamtZeitUnbearbeiteten.Wert == 0)
                    {
                        // Runs when no work step has a positive planned time; the planned
                        // work-step quantities are then used as weights in the same way.
                        foreach (FertigungsauftragPosition fapUnter in this.unterPositionen)
                        {
                            if (fapUnter.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
                            {
                                gesamtZeitUnbearbeiteten.Wert += fapUnter.MengeAGSoll;
                                gesamtZeitBearbeiteten.Wert += fapUnter.MengeAGSoll * fapUnter.StatusProzent;
                            }
                        }
                    }

                    // Für 'gute' Positionen, ist das SollMenge<>0,  Anzahl der AGn unzerstört <> 0 und IstMenge == 0.
                    if (gesamtZeitUnbearbeiteten.Wert == 0)
                        return 100.0m;
                    else
                        return gesamtZeitBearbeiteten.Wert / gesamtZeitUnbearbeiteten.Wert;
                }
				// Same clamped ratio as for sub-assemblies; used for work steps, material and
				// every other position type.
				return Math.Max(Math.Min((((this.IstMengeKorrigiert / this.SollMenge).Wert) * 100.0m), 100.0m), 0.0m);
			}

		}

		public int LieferantenID
		{
			get{return lieferantenID;}
			set{lieferantenID=value;}
		}

		public string Lieferant
		{
			get {return lieferant;}
			set {lieferant=value;}
		}

		public int Status
		{
			get {return eStatus;}
			set{eStatus=value;}
		}

		public bool IstEigenfertigung
		{
			get
			{
				// True for any nonzero in-house quantity, including a negative one; no null check,
				// so the quantity must be set.
				return this.fpMengeEF.Wert != 0;
			}
		}

		public bool IstFremdfertigung
		{
			get
			{
				return this.fpMengeFF.Wert != 0;
			}
		}

		public bool IstArchiviert
		{
			get { return bArchiv;}
			set
			{
				// Returning when the value is unchanged stops the cascade from revisiting subtrees
				// that already hold the value.
				if(bArchiv == value) return;
				bArchiv = value;

				// Both visible and hidden children get the flag, so an archived position archives
				// its whole subtree.
				foreach(FertigungsauftragPosition fap in unterPositionen)
					fap.IstArchiviert = value;

				foreach(FertigungsauftragPosition fap in verdeckteUnterPositionen)
					fap.IstArchiviert = value;
				
			}
		}

		public bool IstLagerentnahme
		{
			get
			{
				// MengeLager hängt von Anzeigeeinheit ab. Hier aber Einzeleinheit verwenden !!!!!!!!!!
				// Grund ist, dass MengeLager > 0 kein eindeutiger indikator !!!!!!!!!!!!!!
				if ( ( WaWiArtikel != null ) && ( WaWiArtikel.VariantenID <= 1 ) )
					return false;
				else
					return this.fpMengeLager.Wert != 0;
			}
		}

		public System.Collections.ArrayList Reststücke
		{
			get
			{
				ArrayList al = new ArrayList();

				// A fresh query runs on every read, and each remnant is loaded separately by its
				// ID in ascending order.
				WindowsControlLibrary.IDataReaderEx dreResttück = dbConn.getResultReaderEx("SELECT ReststueckID FROM reststuecke WHERE FapID = " + ID + " ORDER BY ReststueckID ASC");

				try
				{
					while(dreResttück.Read())
					{
						al.Add(ArtikelModul.Reststückverwaltung.Reststück.Load(dreResttück.GetInt32("ReststueckID")));
					}
				}
				finally
				{
					// Closing in finally releases the reader even when loading a remnant throws.
					dreResttück.Close();
				}

				// The read-only wrapper keeps callers from adding or removing remnants through
				// this property.
				return ArrayList.ReadOnly(al);
			}
		}

		public ArrayList LagerEinzelObjekte
		{
			get 
			{
				ArrayList al = new ArrayList();
				// Queried anew on every read; the returned list is read-only.
				al.AddRange(LagerModul.LagerEinzelobjekt.GetLagereinzelobjekteByFAP(ID));
				return System.Collections.ArrayList.ReadOnly(al);
			}
		}

		/// <summary>
		/// Hier wird die Gutmenge auf sich selbst und Mehrarbeit angepasst!
		/// Das heisst diese Methode hat auch noch Auswirkungen bei der späteren Benutzung von IstMenge und Mehrarbeit!!
		/// </summary>
		internal void KorrigiereIstUndMehrMenge()
		{
			// Outside-work positions keep their quantities, since their actual quantity is derived
			// from deliveries in the IstMenge getter.
			if(IstFremdfertigung)
				return;

			// Both corrected values are read before either is assigned, because each getter reads
			// IstMenge and Mehrarbeit; assigning IstMenge first would change the extra quantity
			// computed next.
			WindowsControlLibrary.WertEinheit istmenge = IstMengeKorrigiert;
			WindowsControlLibrary.WertEinheit mehrarbeit = MehrarbeitKorrigiert;

			this.IstMenge = istmenge;
			this.Mehrarbeit = mehrarbeit;
		}

		/// <summary>
		/// Gutmenge auf sich selbst und Mehrarbeit anpassen!
		/// </summary>
		/// <param name="gutmenge"></param>
		internal void KorrigiereIstUndMehrMenge(WindowsControlLibrary.WertEinheit gutmenge)
		{
			// Does nothing for a null quantity, an unset actual quantity, outside work or a
			// quantity whose unit category differs from the actual quantity's.
			if(gutmenge == null || 
				(this.fpIstMenge == null || IstFremdfertigung) ||
				gutmenge.AktEinheit.Kategorie != fpIstMenge.AktEinheit.Kategorie)
				return;

			// Splits a good quantity at the plan: planned 100 and good 120 give actual 100 and
			// extra 20; good 80 gives actual 80 and extra 0 in the good quantity's unit.
			if(gutmenge > this.SollMenge)
			{
				this.fpIstMenge = this.SollMenge;
				this.fpMehrarbeit = gutmenge - this.fpIstMenge;
			}
			else
			{
				this.fpIstMenge = gutmenge;
				this.fpMehrarbeit = new WindowsControlLibrary.WertEinheit(0, gutmenge.AktEinheit);
			}
		}


        /// <summary>
        /// Berechnung - Auslesen lediglich; Anpassung der passenden Eigenschaften ab 4.12.2013 in KorrigiereIstUndMehrMenge. 
        /// Hat gleiche Bedeutung, wie frühere anonsten wirkungslose KorrigiereIstUndMehrMenge();
        /// </summary>
        /// <returns></returns>
        internal WindowsControlLibrary.WertEinheit IstMengeKorrigiert
        {
            get
            {
                WindowsControlLibrary.WertEinheit istmenge = this.IstMenge;
                // Moves extra work into the actual quantity up to the plan: planned 100, actual
                // 70, extra 20 gives 90; with extra 40 the sum 110 is capped at 100.
                if (istmenge < this.SollMenge && this.Mehrarbeit.Wert > 0)
                {
                    WindowsControlLibrary.WertEinheit Korrektur = istmenge + this.Mehrarbeit;
                    if (Korrektur > this.SollMenge)
                        return new WindowsControlLibrary.WertEinheit(this.SollMenge);
                    else
                        return Korrektur;
                }
                // An actual quantity above plan is cut back to the plan, e.g. actual 120 of 100
                // gives 100; a new object is returned so the plan itself is not handed out.
                if (istmenge > this.SollMenge)
                {
                    return new WindowsControlLibrary.WertEinheit(this.SollMenge);
                }
                return istmenge;
            }
        }
        /// <summary>
        /// Berechnung - Auslesen lediglich; Anpassung der passenden Eigenschaften ab 4.12.2013 in KorrigiereIstUndMehrMenge. 
        /// Hat gleiche Bedeutung, wie frühere anonsten wirkungslose KorrigiereIstUndMehrMenge();
        /// </summary>
        /// <returns></returns>
        internal WindowsControlLibrary.WertEinheit MehrarbeitKorrigiert
        {
            get
            {
                WindowsControlLibrary.WertEinheit istmenge = this.IstMenge;
                // Counterpart of IstMengeKorrigiert that keeps actual plus extra constant: actual
                // 70 and extra 40 against planned 100 leave extra 10, since 100 + 10 equals 70 +
                // 40.
                if (istmenge < this.SollMenge && this.Mehrarbeit.Wert > 0)
                {
                    WindowsControlLibrary.WertEinheit Korrektur = this.IstMenge + this.Mehrarbeit;
                    if (Korrektur > this.SollMenge)
                    {
                        return new WindowsControlLibrary.WertEinheit(Korrektur - this.SollMenge);
                    }
                    else
                    {
                        // The extra work was fully absorbed, so zero is returned in the planned
                        // quantity's unit.
                        return new WindowsControlLibrary.WertEinheit(0, this.SollMenge.AktEinheit);
                    }
                }
                if (istmenge > this.SollMenge)
                {
                    // Overproduction moves into extra work: actual 120, extra 5, planned 100 gives
                    // 25.
                    return new WindowsControlLibrary.WertEinheit(istmenge - this.SollMenge + this.Mehrarbeit);
                }
                return this.Mehrarbeit;
            }
        }


        /// <summary>
        /// Summe neue, bzw. nicht red. ArtikelFremdl. - Folgeartikelpositionen[FAP.IstMenge = SummeFaGelösteFremdl.-OP  -vFAP.Ausschuss 
        /// Oder Summe Fremdl. + Folgartikelpositionen - NormalerAusschuss.[FAP.IstMenge = SummeFremdl. -OP  -vFAP.Ausschuss
        /// </summary>
        public WindowsControlLibrary.WertEinheit FremdleistungsMenge
        {
            get
            {
				// Fremdleistungs-FAP
				if (this.Fremdleistung != null)
                {
					// Deliveries are summed in the unit of the actual quantity, so fpIstMenge must
					// be set when outside work exists.
					WindowsControlLibrary.WertEinheit SummeGeliefert = new WindowsControlLibrary.WertEinheit(0, this.fpIstMenge.AktEinheit);

                    foreach (BelegeModul.FolgeArtikelPosition folgeArtikelPosition in this.Fremdleistung.FolgeArtikelPositionen)
                        SummeGeliefert += new WindowsControlLibrary.WertEinheit(folgeArtikelPosition.Menge, this.fpIstMenge.AktEinheit);

                    return SummeGeliefert;
                }
				// Null, not zero, tells callers that this is not an outside-work position.
				return null;
            }
        }

		public WindowsControlLibrary.WertEinheit Gutmenge
		{
			get
			{
				// Good quantity is actual plus extra, but only when the units share a category;
				// otherwise, or with no actual quantity, the result is null.
				if(this.fpIstMenge != null &&
					fpIstMenge.AktEinheit.Kategorie == fpSollMenge.AktEinheit.Kategorie)
				{
					if(this.fpMehrarbeit == null)
						return new WindowsControlLibrary.WertEinheit(this.fpIstMenge);
					else if(fpIstMenge.AktEinheit.Kategorie == fpMehrarbeit.AktEinheit.Kategorie)
						return this.fpMehrarbeit + this.fpIstMenge;

				}
				return null;
			}
		}

		/// <summary>
		/// Einheit ist geändert ab 9.05.2019
		/// </summary>
		public WindowsControlLibrary.WertEinheit IstMenge
		{
			get
			{
				// While the order is loading, the last value is reused, which skips the
				// outside-work recalculation below.
				if (FEAuftrag.IsLoading && IstMengeCached != null)
					return IstMengeCached;
				
				// For open orders with outside work, the actual quantity is derived as delivered
				// minus scrap, e.g. 50 delivered and 3 scrap give 47.
				if(techPosCanFremdleistung && this.Fremdleistung != null  && FEAuftrag.Status != Enum.FertigungsauftragStatus.Abgeschlossen)
				{
					WindowsControlLibrary.WertEinheit neueIstMenge = this.FremdleistungsMenge;	
					neueIstMenge -= this.fpAusschuss;
					if(this.fpIstMenge!= neueIstMenge)
					{
						this.fpIstMenge = neueIstMenge;
						this.SetModified();
						// A changed derived value is marked modified and saved immediately, so
						// reading this property can write to the database.
						this.Save(feAuftrag.ID, true);
					}

				}

				IstMengeCached = this.fpIstMenge;
				return this.fpIstMenge; 
			}
			set
			{
				this.fpIstMenge = value;
				IstMengeCached = null;
			}
		}

		/// <summary>
		/// Solldaten sind geaendert 18.07.02
		/// </summary>
		public WindowsControlLibrary.WertEinheit SollMenge
		{
			get 
			{ 
				return fpSollMenge; 
			}
			set 
			{
				this.fpSollMenge=value;
			}
		}

		/// <summary>
		/// Gibt Sollmenge zurück ohne geplanten Ausschuss
		/// Bei Back bei den ausgesuchten Fertigungsaufträget
		/// </summary>
		public WindowsControlLibrary.WertEinheit SollMengeOhneGeplantenAusschuss
		{
			get{
				// Outside work steps and outside work have no separate figure; the plan is
				// returned, and the setter ignores values for them.
				if(this.typ != PPS.Planung.Technologien.PositionsTyp.Arbeitsgang) return fpSollMenge;
				if(this.Fremdleistung != null) return fpSollMenge;
				return this.fpSollMengeOhneGeplantenAusschuss;
			}
			set{
				if(this.typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang && this.Fremdleistung == null)
					this.fpSollMengeOhneGeplantenAusschuss = value;
			}
		}

		/// <summary>
		/// Liefert die Sollmenge, die gemäß der Istmenge des Vorhergehenden Arbeitsganges gelten müsste.
		/// Stand vom 19.08.04 09:36
		/// </summary>
		public WindowsControlLibrary.WertEinheit SollMengeLautVorhergehendemAG
		{
			get
			{
				// Deleted positions keep their stored plan and skip the predecessor search.
				if (IsHidden)
				{
					return fpSollMenge;
				}
				
				if(this.typ != PPS.Planung.Technologien.PositionsTyp.Arbeitsgang) return this.SollMenge;
				
				FertigungsauftragPositionComparer comp = new FertigungsauftragPositionComparer();
				FertigungsauftragPosition maxFap = null;
				foreach(FertigungsauftragPosition fap in this.FEAuftrag.HauptPosition.UnterPositionen)
				{
					// Picks the largest sibling, by the position comparer, that still sorts before
					// this position, i.e. the work step just before it under the main position.
					if(maxFap == null && comp.Compare(fap, this) < 0)
						maxFap = fap;
					else if(comp.Compare(maxFap, fap) < 0 && comp.Compare(fap, this) < 0)
						maxFap = fap;
				}
				// Null when there is no predecessor or its plan without scrap is missing or zero,
				// which also avoids dividing by zero.
				if(maxFap == null || maxFap.SollMengeOhneGeplantenAusschuss == null || maxFap.SollMengeOhneGeplantenAusschuss.Wert == 0) return null;

				// Scales by how far the predecessor got: actual 90 plus extra 0 of planned 100
				// gives 0.9, so a plan of 50 here becomes 45; the ratio is rounded to 6 decimals.
				WindowsControlLibrary.WertEinheit verhältnis = (maxFap.IstMenge+maxFap.Mehrarbeit)/maxFap.SollMengeOhneGeplantenAusschuss;
				return this.SollMenge * Math.Round(verhältnis.Wert, 6);
			}
		}


		/// <summary>
		/// Fertigungsauftragsposition des Vorgängerarbeitsganges
		/// </summary>
		public FertigungsauftragPosition VorgängerArbeitsgangFAP
		{
			get
			{
				// Deleted and non-work-step positions have no predecessor work step.
				if (IsHidden)
					return null;

				if (this.typ != PPS.Planung.Technologien.PositionsTyp.Arbeitsgang) 
					return null;

				FertigungsauftragPositionComparer comp = new FertigungsauftragPositionComparer();
				FertigungsauftragPosition maxFap = null;
				// Same search as SollMengeLautVorhergehendemAG, but returns the position itself;
				// null if no sibling sorts before this one.
				foreach(FertigungsauftragPosition fap in this.FEAuftrag.HauptPosition.UnterPositionen)
				{
					if(maxFap == null && comp.Compare(fap, this) < 0)
						maxFap = fap;
					else if(comp.Compare(maxFap, fap) < 0 && comp.Compare(fap, this) < 0)
						maxFap = fap;
				}
				return maxFap;
			}
		}

		public WindowsControlLibrary.WertEinheit Mehrarbeit
		{
			get 
			{
				// An unset extra quantity reads as zero in the planned unit, so arithmetic in the
				// correction getters need not test for null; it stays null if the plan is unset
				// too.
				if(fpMehrarbeit == null && this.fpSollMenge!=null)
					return new WindowsControlLibrary.WertEinheit(0, this.fpSollMenge.AktEinheit);
				
				return this.fpMehrarbeit;
			}
			set{this.fpMehrarbeit=value;}
		}


		public WindowsControlLibrary.WertEinheit Ausschuss
		{
			get{return this.fpAusschuss;}
			set{this.fpAusschuss=value;}
		}

		public WindowsControlLibrary.WertEinheit Nacharbeit
		{
			get{return this.fpNacharbeit;}
			set{this.fpNacharbeit=value;}
		}

		public WindowsControlLibrary.WertEinheit IstZeit
		{
			get{return fpIstZeit;}
			set{this.fpIstZeit=value;}
		}

		public WindowsControlLibrary.WertEinheit SollZeit
		{
			get{return fpSollZeit;}
			set{this.fpSollZeit=value;}
		}

		public WindowsControlLibrary.WertEinheit IstZeitMaschine
		{
			get{return fpIstZeitMaschine;}
			set{this.fpIstZeitMaschine=value;}
		}

		public WindowsControlLibrary.WertEinheit SollZeitMaschine
		{
			get{return fpSollZeitMaschine;}
			set{this.fpSollZeitMaschine=value;}
		}

		public WindowsControlLibrary.WertEinheit RüstzeitSoll
		{
			get { return fpRüstzeitSoll; }
			set { this.fpRüstzeitSoll=value; }
		}

		public WindowsControlLibrary.WertEinheit RüstzeitIst
		{
			get { return fpRüstzeitIst; }
			set { this.fpRüstzeitIst=value; }
		}

		public decimal SollKosten
		{
			get{return this.fpSollKosten;}
			set{this.fpSollKosten=value;}
		}

		public decimal IstKosten
		{
			get{return this.fpIstKosten;}
			set{this.fpIstKosten=value;}
		}

		public PPS.Planung.Technologien.PositionsTyp Typ
		{
			get{return this.typ;}
			set{this.typ=value;}
		}

		public int KomponentenID
		{
			get{return komponentenID;}
			set
			{
				// Setting the same ID keeps the cached master technology ID; a new ID resets it to
				// 0 so StammtechnnologieIDauslesen looks it up again.
				if (value == komponentenID)
					return;
				komponentenID = value;
				stammtechnologieID = 0;
			}
		}

		

		public string KomponentenNummer
		{
			get 
			{ 
				// A deleted position always reports the number from its deleted data, overwriting
				// the cached field on each read.
				if(IsHidden)
				{
					komponentenNummer = gelöschteFAPDaten.Nummer;
				}
				// The main position falls back to the order's technology number on first read and
				// caches it.
				if(komponentenNummer == null && IstHauptPosition)
				{
					komponentenNummer = FEAuftrag.Technologie.Nummer;
				}
				return komponentenNummer; 
			}
			set
			{
				// For a deleted position the passed value is ignored and the deleted data is kept.
				komponentenNummer = (IsHidden ? gelöschteFAPDaten.Nummer : value);
			}
		}

		

		public string TechPosNummer
		{
			get{return this.techPosNummer;}
			set{this.techPosNummer=value;}
		}

		public int TechPosMatZuordnungID
		{
			get{return this.techposmatID;}
			set{this.techposmatID=value;}
		}

		public PPS.Planung.Technologien.MatZuordnungBase TechPosMatzuordnung 
		{ 
			get 
			{
				// Only material and sub-assembly positions that have a parent and an assignment ID
				// can have an assignment; all others return null.
				if ( techposmatID == 0 || OberPositionID == 0 || (Typ != PPS.Planung.Technologien.PositionsTyp.Material && Typ != PPS.Planung.Technologien.PositionsTyp.Technologie))
					return null;

				PPS.Planung.Technologien.TechnologiePosition tmpTech;

				// The cached technology position is used when present; otherwise the TechPosition
				// property supplies it.
				if (techPosition == null)
					tmpTech = TechPosition;
				else
					tmpTech = techPosition;
				
				if (tmpTech != null)
				{
					// Material positions are matched in the material list and sub-assemblies in
					// the assembly list, by assignment ID; no match returns null.
					if (Typ == PPS.Planung.Technologien.PositionsTyp.Material)
					{
						foreach ( PPS.Planung.Technologien.MaterialPosition pos in tmpTech.MaterialCollection )
						{
							if (pos.MatZuOrdnungID == techposmatID)
								return pos;
						}
					}

					if (Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
					{
						foreach ( PPS.Planung.Technologien.BaugruppenPosition pos in tmpTech.BaugruppenCollection )
						{
							if (pos.MatZuOrdnungID == techposmatID)
								return pos;
						}
					}
				}
				return null;
			} 
		}

		public bool IsKundenbeistellung 
		{ 
			get 
			{ 
				// The lookup runs twice here, once for the null test and once for the flag, and
				// each run searches the technology position's lists.
				if (TechPosMatzuordnung == null)
					return false;
				return TechPosMatzuordnung.IsKundenbeistellung;
			} 
		}
		public string Bezeichnung
		{
			get 
			{ 
				// Same rules as KomponentenNummer: deleted data always wins, and the main position
				// falls back to the technology's designation.
				if(IsHidden)
				{
					bezeichnung = gelöschteFAPDaten.Bezeichnung1;
				}
				if(bezeichnung == null && IstHauptPosition)
				{
					bezeichnung = FEAuftrag.Technologie.Bezeichnung;
				}
				return bezeichnung; 
			}
			set
			{
				bezeichnung = (IsHidden ? gelöschteFAPDaten.Bezeichnung1 : value);
			}
		}
		public string Bezeichnung2
		{
			get 
			{
				// Any failure while loading the order, technology or article is swallowed, leaving
				// the description empty.
				try
				{
					if(IsHidden)
					{
						bezeichnung2 = gelöschteFAPDaten.Bezeichnung2;
					}
					if (bezeichnung2 == null && IstHauptPosition)
					{
						// The main position takes the description of the default variant of the
						// technology's base article.
						bezeichnung2 = FEAuftrag.Technologie.BasisArtikel.DefaultVariante.Beschreibung;
					}
					else if (bezeichnung2 == null)
					{
						// Other material and sub-assembly positions take it from their own
						// article; other types keep it null.
						if(typ == PPS.Planung.Technologien.PositionsTyp.Technologie || typ == PPS.Planung.Technologien.PositionsTyp.Material)
							bezeichnung2 = WaWiArtikel.Beschreibung;
					}
				}
				catch
				{}
				// Callers get an empty string instead of null.
				if (bezeichnung2 == null)
					return "";
				return bezeichnung2; 
			}
			set
			{
				bezeichnung2 = (IsHidden ? gelöschteFAPDaten.Bezeichnung1 : value);
			}
		}


		public decimal MengeAGSoll
		{
			get
			{
				return mengeAGSoll;
			}
			set {mengeAGSoll=value;}
		}

		public decimal MengeAGSollNurVariabel
		{
			get
			{
				return mengeAGSollNurVariabel;
			}
			set {mengeAGSollNurVariabel=value;}
		}

		public WindowsControlLibrary.WertEinheit MengeGesamt
		{
			// Plan plus additional quantity; for an ordinary position this equals MengeEF, e.g.
			// planned 40 and in-house 50 give 40 + 10 = 50, while for the main position
			// Zusatzmenge is the plan, so the sum is twice the plan.
			get{return SollMenge + Zusatzmenge;}
		}

		public WindowsControlLibrary.WertEinheit MengeEF
		{
			get{return this.fpMengeEF;}
			set{this.fpMengeEF=value;}
		}

		public WindowsControlLibrary.WertEinheit MengeFF
		{
			get{return this.fpMengeFF;}
			set{this.fpMengeFF=value;}
		}
		public WindowsControlLibrary.WertEinheit MengeLager
		{
			get{return this.fpMengeLager;}
			set{this.fpMengeLager=value;}
		}

		/// <summary>
		/// Indicates if the Object is new or not
		/// </summary>
		public bool IsNew
		{
			get
			{
				return isNew;
			}
		}

		/// <summary>
		/// Indicates if the Object has been modified or not
		/// </summary>
		public bool Modified
		{
			get
			{
				return isModified;
			}
		}

		/// <summary>
		/// Indicates if the object has been deleted or not
		/// </summary>
		public bool Deleted
		{
			get
			{
				return isDeleted;
			}
		}

		/// <summary>
		/// HTML Formatierter Text
		/// </summary>
		public string Bemerkungen
		{
			get {return this.bemerkungenRtf;}
			set {this.bemerkungenRtf=value;}
		}

		
		/// <summary>
		/// Summe fixer Kosten + evtl. Kalkulationskosten
		/// </summary>
		public decimal FixeKosten
		{
			get{return this.fixeKosten;}
			set{this.fixeKosten=value;}
		}

		internal string KurzTextCache
		{
			get{return this.kurzTextCache;}
			set{this.kurzTextCache=value;}
		}

		internal decimal KostenCacheEKP
		{
			get{return kostenCacheEKP;}
			set{kostenCacheEKP=value;}
		}

		internal ArrayList FlRabattCache
		{
			get
			{
				// The empty list is not stored, so items added to it are not kept; assign a list
				// through the setter instead.
				if (flRabattCache == null)
					return new ArrayList();
				return flRabattCache;
			}
			set{flRabattCache=value;}
		}

		internal PPS.Planung.Technologien.MatZuordnungBaseDaten TechPosMatZuoCache
		{
			get
			{
				// Loaded once, and only for material or sub-assembly positions with a positive
				// assignment ID; otherwise null is returned.
				if (this.techPosMatZuoCache == null && this.TechPosMatZuordnungID > 0)
				{
					if(typ == PPS.Planung.Technologien.PositionsTyp.Technologie || typ == PPS.Planung.Technologien.PositionsTyp.Material)
					{
						this.techPosMatZuoCache = PPS.Planung.Technologien.MatZuordnungBaseDaten.Load(this.TechPosMatZuordnungID);
					}
				}
				return techPosMatZuoCache;
			}
			set
			{
				techPosMatZuoCache = value;
			}}

		internal int StammtechnologieID
		{
			get{ return stammtechnologieID; }
			set{ stammtechnologieID = value; }
		}

		internal void StammtechnnologieIDauslesen()
		{
			// Looks up the master technology ID only for sub-assemblies with a component and no ID
			// yet, so a repeated call leaves existing IDs untouched.
			if (this.typ ==  PPS.Planung.Technologien.PositionsTyp.Technologie && this.komponentenID > 0 && this.stammtechnologieID == 0)
			{
				this.stammtechnologieID =  PPS.Planung.Technologien.Technologie.StammtechnologieID_DBCached(this.komponentenID);
			}
			// Recurses through the visible subtree only; hidden children are not visited.
			foreach (FertigungsauftragPosition pos in this.unterPositionen )
			{
				pos.StammtechnnologieIDauslesen();
			}
		}

		internal int SynchronisierenMitTechPos
		{
			get{return this.synchronisierenMitTechPos;}
			set{this.synchronisierenMitTechPos=value;}
		}

		public int OberPositionID
		{
			get{return this.oberPositionID;}
		}

		public FertigungsauftragPosition OberPosition
		{
			get {return this.oberPosition;}
			set{this.oberPosition=value;}
		}

		public ArrayList UnterPositionen
		{
			get {return this.unterPositionen;}
			set{this.unterPositionen=value;}
		}

		public ArrayList VerdeckteUnterPositionen
		{
			get {return this.verdeckteUnterPositionen;}
			set{this.verdeckteUnterPositionen=value;}
		}

		public ArrayList History
		{
			get {return this.history;}
			set{this.history=value;}
		}

		public ArrayList Nummern
		{
			get {return this.nummern;}
		}	

		public ArrayList NummernArchiv
		{
			get {return this.nummernArchiv;}
		}

		public ArtikelModul.Artikel WaWiArtikel
		{
			get 
			{
				// Only a successfully loaded article is cached; a null result is looked up again
				// on the next read.
				if ( wawiArtikel == null )
				{
					if ( Typ == PPS.Planung.Technologien.PositionsTyp.Material )
					{
                        PPS.Stammdaten.Material ma = new PPS.Stammdaten.Material(KomponentenID);
						wawiArtikel = ma.WaWiArtikel ;
					}
					else if ( Typ == PPS.Planung.Technologien.PositionsTyp.Technologie )
					{
						try
						{
							// For sub-assemblies the default variant of the technology's base
							// article is tried first; if that throws, the article is loaded
							// directly by the component number.
							wawiArtikel = PPS.Planung.Produktionsartikel.LoadBasisArtikelByTech(new PPS.Planung.Technologien.Technologie(KomponentenNummer)).DefaultVariante;
						}

						catch( Exception )
						{
							try
							{
								wawiArtikel = ArtikelModul.Artikel.Load(KomponentenNummer);
							}
							catch( Exception )
							{
								// Both lookups failed, so the position has no article.
								wawiArtikel = null; // ARTIKEL FEHLT !!!!!!!!!
							}
						}
					}

				}
				return wawiArtikel; 
			}
			internal set{this.wawiArtikel=value;}
		}

		public WindowsControlLibrary.FenvitoDate Bestelldatum
		{
			get{return this.dateBestellung;}
			set{this.dateBestellung=value;}
		}

		public LagerModul.LagerPlatz Lagerplatz
		{
			get
			{
				if(lagerPlatz == null && lagerPlatzID != 0)
				{
					// The storage place is fetched from the ID with the current user on first
					// access, then cached.
					lagerPlatz = LagerModul.LagerManager.GetLagerPlatz(user, lagerPlatzID);
				}
				return lagerPlatz;
			}
			set
			{
				// Keeps the ID in step with the object; null clears the ID so no later lazy load
				// happens.
				if(value == null)
					lagerPlatzID = 0;
				else
					lagerPlatzID = value.ID;
				this.lagerPlatz = value;
			}
		}

		public string Lagerbezeichnung
		{
			// Empty string when no storage place is assigned.
			get{if(this.Lagerplatz != null){return this.Lagerplatz.FullName;} else {return "";};}
		}

		public bool Zusatzproduktion
		{
			// True only when the in-house quantity exceeds the plan.
			get{return this.MengeEF>SollMenge;}
		}

		public WindowsControlLibrary.WertEinheit Zusatzmenge
		{
			get
			{
				// The main position reports its whole plan as additional; other positions report
				// in-house minus plan, which is negative when less is made in-house than planned.
				if (IstHauptPosition)
					return SollMenge;
				return this.MengeEF-SollMenge;
			}
		}


		#endregion

	}
}
