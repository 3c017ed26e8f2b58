/*
 * Abstract base for PPS detail records that holds shared master data, cost and planning fields and
 * resolves linked objects lazily from stored IDs. The type, subtype, cost centre, cost carrier and
 * merchandise article are loaded on first access and cached. WaWiArtikel goes through VariantenID,
 * so a record with no variant ID and no assigned article has no article, and everything derived
 * from it falls back to zero values or null. WaWiArtikeldatenLaden copies stock figures, cost
 * assignments and the purchase price from the article, converting quantities into the base
 * article's PPS unit. Most quantity and time getters never return null; they create a zero value
 * without a unit and cache it.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using ArtikelModul;
using Benutzerverwaltung;
using FiBuModul;
using PPS.Enumerations;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Ressourcen;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;
using PPS.Kalkulation;

namespace PPS.Stammdaten
{
    /// <summary>
    /// Abstrakte Klasse für alle Fähigkeiten, Personen, Abwesenheiten, Produkte, Ressourcen
    /// </summary>
    public abstract class AbstractDetaildatensatz : IPPSKostenobjekt, IMeldung
    {
		#region Attribute		
		/// <summary>
		/// Attribute
		/// </summary>
		protected string matchCode;
		protected string bezeichnung;
		protected string nummer;
		protected string beschreibung;
		protected string bemerkungHistory;
		protected string bemerkungZuordnung;
		protected string bemerkung;

		/// <summary>
		/// The IDs are used for lazy loading in Typ and UnterTyp, where 0 means nothing is
		/// assigned; detailDatensatzID is exposed read-only, so only derived classes set it.
		/// </summary>
		protected int detailDatensatzID, zuordnungID, typID, untertypID;
		protected WindowsControlLibrary.SpecialControls.Struktur typ, untertyp;

		protected decimal faktorZuordnung;

		protected DateTime angelegtAm;
		protected FenvitoDate letzteÄnderung;
		protected FenvitoDate gültigVon;
		protected FenvitoDate gültigBis;
		protected WindowsControlLibrary.Einheit einheitPPS;

		protected int version;
		protected Enumerations.Status status;
        protected Enumerations.RessourcenStatus ressourcenStatus;
		protected Enumerations.Herstellart herstellart;

		// Attribute aus der Warenwirtschaft
		protected ArtikelModul.Artikel wawiArtikel;

		protected int variantenID;
        protected ArtikelModul.BasisArtikel ba;
		/// <summary>
		/// An ID of 0 means no cost centre or cost carrier, and KST/KTR then return null instead of
		/// loading one.
		/// </summary>
		protected int kstID, ktrID;
		protected Kostenstelle kst, ktr;

		protected decimal kostenTA;
		protected decimal kostenTS;
		protected decimal kostenBeschaffung;
		protected decimal kostenLagerung;
		protected decimal kostenTransport;
		protected decimal kostenFix;
		protected decimal vkFaktor;

		/// <summary>
		/// Stock quantities, filled in the PPS unit by WaWiArtikeldatenLaden when the base article
		/// has a PPS unit; the public getters replace null with a cached zero value.
		/// </summary>
		protected WindowsControlLibrary.WertEinheit mindestBestand, maxBestand, meldeBestand, aktuellerBestand, bestandVerfügt, bestandBestellt;
		/// <summary>
		/// Planning times; the TA property exposes rüstzeit and TS exposes bearbeitung, while the
		/// other fields have matching property names.
		/// </summary>
		protected WindowsControlLibrary.WertEinheit rüstzeit, transportzeit, bearbeitung, liegezeit, warteschlage, nachbearbeitung;
		protected WindowsControlLibrary.WertEinheit vorlaufBereitstellung;
		protected WindowsControlLibrary.WertEinheit vorlaufBestellung;
		protected WindowsControlLibrary.WertEinheit vorlaufentsorgung;

		
		protected Kostenobjekt kostenobjekt;
		/// <summary>
		/// In the code shown, both flags are only written by the WaWiArtikel getter, which sets
		/// them to false when no variant ID is known.
		/// </summary>
		protected bool isWaWiObjekt, isLagerObjekt;
	    #endregion

		#region Konstruktoren
		#endregion

		#region Methoden
		// laden der im Hauptdatensatz wichtigen WaWi Artikelwerte
		protected void WaWiArtikeldatenLaden()
		{
			// Reading WaWiArtikel may load the article via Artikel.Load and cache it in
			// wawiArtikel, which is why the later lines can use the field directly.
			if (WaWiArtikel != null)
			{
				// If the article has no storage variants, every total stays 0 and the converted
				// stock values become zero.
				decimal bestand = 0;
				decimal max = 0;
				decimal min = 0;
                decimal norm = 0;
                decimal bestellt = 0;
                decimal verfügt = 0;
				// Bestand, Bestellt and Verfügt are summed over all variants, but Norm, Min and
				// Max are overwritten each pass, so the last variant wins; e.g. variants with
				// Bestand 5 and 3 and Min 2 and 4 give bestand 8 and min 4.
				foreach (LagerVariante lv in WaWiArtikel.LagerVarianten)
				{
					bestand += lv.Bestand;
					norm = lv.Norm;
					min = lv.Min;
					max = lv.Max;
                    bestellt += lv.Bestellt;
                    verfügt += lv.Verfügt;
				}
                // Without a base article, nothing beyond the local totals is applied, and the
                // stock fields, cost assignments, purchase price and unit keep their previous
                // values.
                if (wawiArtikel.BasisArtikel != null)
                {
                    if (wawiArtikel.BasisArtikel.PPSEinheit != null)
                    {
                        // The PPS unit is taken from the base article first, so these values are
                        // labelled with the unit they are converted into.
                        this.einheitPPS = wawiArtikel.BasisArtikel.PPSEinheit;
                        // VkEinheitZuPpsEinheit converts each total from the selling unit into the
                        // PPS unit before it is wrapped with that unit.
                        this.aktuellerBestand = new WindowsControlLibrary.WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestand), EinheitPPS);
                        this.meldeBestand     = new WindowsControlLibrary.WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(norm), EinheitPPS);
                        this.mindestBestand   = new WindowsControlLibrary.WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(min), EinheitPPS);
                        this.maxBestand       = new WindowsControlLibrary.WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(max), EinheitPPS);
                        this.bestandBestellt  = new WindowsControlLibrary.WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestellt), EinheitPPS);
                        this.bestandVerfügt   = new WindowsControlLibrary.WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(verfügt), EinheitPPS);
                    }
                    // Cost centre and cost carrier are overwritten even when the base article has
                    // no PPS unit, and they go through the property setters, so the cached objects
                    // are replaced directly.
                    this.KST = WaWiArtikel.BasisArtikel.Kostenstelle;
                    this.KTR = WaWiArtikel.BasisArtikel.Kostenträger;
                    // The purchase price is only copied when a Kostenobjekt has already been
                    // assigned, so callers must set Kostenobjekt before loading to receive it.
                    if (this.kostenobjekt != null)
                        this.kostenobjekt.EKP = WaWiArtikel.EKP;
                    
                    // Assigned again last, so a base article without a PPS unit also clears the
                    // cached unit.
                    this.EinheitPPS = WaWiArtikel.BasisArtikel.PPSEinheit;
                }
			}
		}
		#endregion

		#region Properties
		// Propertys
		public int DetailDatensatzID
		{
			get { return this.detailDatensatzID; }
		}

		public virtual WindowsControlLibrary.SpecialControls.Struktur Typ
		{
			get
			{
			    // A cached or assigned Struktur takes precedence; otherwise one is built for the
			    // current user from typID, and typID 0 yields null without caching anything.
			    if (this.typ != null)
			        return this.typ;

			    if (this.typID != 0)
			        return this.typ = new WindowsControlLibrary.SpecialControls.Struktur(User.Current, this.typID);

                return null;
			}
			set { this.typ = value; }
		}

		public virtual WindowsControlLibrary.SpecialControls.Struktur UnterTyp
		{
			get
			{
				// Same lazy rule as Typ, based on untertypID.
				if (this.untertyp != null)
					return this.untertyp;
				else
					if (this.untertypID != 0)
					return this.untertyp = new WindowsControlLibrary.SpecialControls.Struktur(User.Current, this.untertypID);
				else
					return null;
			}
			set { this.untertyp = value; }
		}

		public virtual string MatchCode
		{
			get { return this.matchCode; }
			set { this.matchCode = value; }
		}
		public virtual string Beschreibung
		{
			get { return this.beschreibung; }
			set { this.beschreibung = value; }
		}
		public virtual string Bemerkung
		{
			get { return this.bemerkung; }
			set { this.bemerkung = value; }
		}
        public virtual string Bezeichnung
		{
			get { return this.bezeichnung; }
			set { this.bezeichnung = value; }
		}
		public virtual string Nummer
		{
			get { return this.nummer; }
			set { this.nummer = value; }
		}

		/// <summary>
		/// AngelegtAm and LetzteÄnderung have no setters, so only derived classes can fill these
		/// fields.
		/// </summary>
		public DateTime AngelegtAm
		{
			get { return this.angelegtAm; }
		}

		public FenvitoDate LetzteÄnderung
		{
			get { return this.letzteÄnderung; }
		}

		public virtual FenvitoDate GültigVon
		{
			get { return this.gültigVon; }
			set { this.gültigVon = value; }
		}

		public virtual FenvitoDate GültigBis
		{
			get { return this.gültigBis; }
			set { this.gültigBis = value; }
		}

		public virtual string BemerkungHistory
		{
			get { return this.bemerkungHistory; }
			set { this.bemerkungHistory = value; }
		}

		public WindowsControlLibrary.WertEinheit Länge
		{
			get
			{
				// Länge, Breite, Höhe and Gewicht are read from the article on every access and
				// never cached; without an article they return zero with a null unit.
				if (this.WaWiArtikel != null)
					return this.WaWiArtikel.Länge;

                return new WertEinheit(0, null);
			}
		}

		public WindowsControlLibrary.WertEinheit Breite
		{
			get
			{
				if (this.WaWiArtikel != null)
					return this.WaWiArtikel.Breite;

			    return new WertEinheit(0, null);
			}
		}

		public WindowsControlLibrary.WertEinheit Höhe
		{
			get
			{
				if (this.WaWiArtikel != null)
					return this.WaWiArtikel.Höhe;

			    return new WertEinheit(0, null);
			}
		}

		public WindowsControlLibrary.WertEinheit Gewicht
		{
			get
			{
				if (this.WaWiArtikel != null)
					return this.WaWiArtikel.Gewicht;

			    return new WertEinheit(0, null);
			}
		}

		protected int VariantenID
		{
            get
            {
                // When no variant ID is stored but an article object was assigned, that article's
                // ID is adopted and cached; otherwise 0 is returned.
                if (this.variantenID == 0)
                {
                    if (this.wawiArtikel != null)
                    {
                        return this.variantenID = this.wawiArtikel.ID;
                    }
                    return 0;
                }
                return this.variantenID;
            }
			set { this.variantenID = value; }
		}

		public ArtikelModul.Artikel WaWiArtikel
		{
			get
			{
				// An assigned or already loaded article is returned first. With VariantenID 0 both
				// flags are reset and null is returned; otherwise the article is loaded once by ID
				// and cached. If the load yields null, the next access tries again.
				if (this.wawiArtikel != null)
					return this.wawiArtikel;
				else
				{
				    if (this.VariantenID == 0)
				    {
				        this.isWaWiObjekt = false;
				        this.isLagerObjekt = false;
				        return null;
				    }

				    this.wawiArtikel = Artikel.Load(this.variantenID);

				    return this.wawiArtikel;
				}
			}
			// Assigning an article does not change a non-zero variantenID; the ID is only taken
			// from the article while variantenID is 0.
			set { this.wawiArtikel = value; }
		}

		public virtual FiBuModul.Kostenstelle KST
		{
			get
			{
				// The cost centre is built for the current user from kstID on first access and
				// cached; assigning null and then reading again reloads it if kstID is non-zero.
				if (this.kst != null)
					return this.kst;
				else
				{
					if (this.kstID != 0)
					{
						this.kst = new FiBuModul.Kostenstelle(Benutzerverwaltung.User.Current, this.kstID);
						return this.kst;
					}
					else
						return null;
				}
			}
			set { this.kst = value; }
		}

		public FiBuModul.Kostenstelle KTR
		{
			get
			{
				// The cost carrier is also a Kostenstelle, loaded from ktrID in the same way as
				// KST.
				if (this.ktr != null)
					return this.ktr;
				else
				{
					if (this.ktrID != 0)
					{
						this.ktr = new FiBuModul.Kostenstelle(Benutzerverwaltung.User.Current, this.ktrID);
						return this.ktr;
					}
					else
						return null;
				}
			}
			set { this.ktr = value; }
		}

		public decimal KostenBeschaffung
		{
			get { return this.kostenBeschaffung; }
			set { this.kostenBeschaffung = value; }
		}

		public decimal KostenTransport
		{
			get { return this.kostenTransport; }
			set { this.kostenTransport = value; }
		}

		public decimal KostenLager
		{
            get { return this.kostenLagerung; }
            set { this.kostenLagerung = value; }
		}

        public virtual Kostenobjekt Kostenobjekt
	    {
            get { return this.kostenobjekt; }
            set { this.kostenobjekt = value; }
	    }

        /// <summary>
        /// In this base class, reading ZeitPlanungObjekt or AbwesenheitListe throws
        /// NotImplementedException with a translated message, so derived classes that need them
        /// must override them.
        /// </summary>
        public virtual ZeitPlanungObjekt ZeitPlanungObjekt
        {
            get {throw new NotImplementedException(Sprachtools.Translate("Diese Methode wird nicht implementiert!")); }
        }

        public virtual ArrayList AbwesenheitListe
        {
            get { throw new NotImplementedException(Sprachtools.Translate("Diese Methode wird nicht implementiert!")); }
        }

        public virtual decimal KostenTS
		{
			get { return this.kostenTS; }
			set { this.kostenTS = value; }
		}

		public WindowsControlLibrary.WertEinheit MindestBestand
		{
		    get
		    {
		        // A missing minimum stock becomes a zero value without a unit and is stored, so
		        // later reads return the same instance and changes to it persist; the other stock
		        // getters below follow the same rule.
		        if (this.mindestBestand != null)
		            return this.mindestBestand;

		        return this.mindestBestand = new WertEinheit(0, null);
		    }
			set { this.mindestBestand = value; }
		}

		public WindowsControlLibrary.WertEinheit MeldeBestand
		{
		    get
		    {
		        if (this.meldeBestand != null)
		            return this.meldeBestand;

		        return this.meldeBestand = new WertEinheit(0, null);
		    }
			set { this.meldeBestand = value; }
		}

		public WindowsControlLibrary.WertEinheit MaximalBestand
		{
		    get
		    {
		        if (this.maxBestand != null)
		            return this.maxBestand;

		        return this.maxBestand = new WertEinheit(0, null);
		    }
			set { this.maxBestand = value; }
		}

		public WindowsControlLibrary.WertEinheit AktuellerBestand
		{
		    get
		    {
		        if (this.aktuellerBestand != null)
		            return this.aktuellerBestand;

		        return this.aktuellerBestand = new WertEinheit(0, null);
		    }
			set { this.aktuellerBestand = value; }
		}

		public WindowsControlLibrary.WertEinheit BestellBestand
		{
            get
            {
                if (this.bestandBestellt != null)
                    return this.bestandBestellt;

                return this.bestandBestellt = new WertEinheit(0, null);
            }
			set { this.bestandBestellt = value; }
		}

        public WindowsControlLibrary.WertEinheit VerfügtBestand
		{
            get
            {
                if (this.bestandVerfügt != null)
                    return this.bestandVerfügt;

                return this.bestandVerfügt = new WertEinheit(0, null);
            }
            set { this.bestandVerfügt = value; }
		}

		/// <summary>
		/// An explicitly set unit wins; otherwise the unit is taken from the article, which may
		/// trigger loading the article.
		/// </summary>
		public WindowsControlLibrary.Einheit EinheitPPS
		{
			get
			{
				if (this.einheitPPS != null)
					return this.einheitPPS;

				// Falls back to the article's PPS unit and caches it, even when that unit is null.
				// Without a base article no unit is returned.
				if (this.WaWiArtikel != null && this.WaWiArtikel.BasisArtikel != null)
					return this.einheitPPS = this.WaWiArtikel.BasisArtikel.PPSEinheit;

			    return null;
			}
			set { this.einheitPPS = value; }
		}

		/// <summary>
		/// Returns the rüstzeit field, defaulting to a cached zero value without a unit.
		/// </summary>
		public WindowsControlLibrary.WertEinheit TA
		{
			get
			{
                if (this.rüstzeit != null)
                    return this.rüstzeit;

			    return this.rüstzeit = new WertEinheit(0, null);
			}
			set { this.rüstzeit = value; }
		}

        public WindowsControlLibrary.WertEinheit Transportzeit
        {
            get
            {
                if (this.transportzeit != null)
                    return this.transportzeit;

                return this.transportzeit = new WertEinheit(0, null);
            }
            set { this.transportzeit = value; }
        }

		/// <summary>
		/// Returns the bearbeitung field, defaulting to a cached zero value without a unit.
		/// </summary>
		public WindowsControlLibrary.WertEinheit TS
		{
			get
			{
                if (this.bearbeitung != null)
                    return this.bearbeitung;

			    return this.bearbeitung = new WertEinheit(0, null);
			}
			set { this.bearbeitung = value; }
		}

		public WindowsControlLibrary.WertEinheit Liegezeit
		{
			get
			{
                if (this.liegezeit != null)
                    return this.liegezeit;

			    return this.liegezeit = new WertEinheit(0, null);
			}
			set { this.liegezeit = value; }
		}

		public WindowsControlLibrary.WertEinheit Warteschlange
		{
			get
			{
                if (this.warteschlage != null)
                    return this.warteschlage;

			    return this.warteschlage = new WertEinheit(0, null);
			}
			set { this.warteschlage = value; }
		}

		public WindowsControlLibrary.WertEinheit NachBearbeitung
		{
			get
			{
                if (this.nachbearbeitung != null)
                    return this.nachbearbeitung;

			    return this.nachbearbeitung = new WertEinheit(0, null);
			}
			set { this.nachbearbeitung = value; }
		}

		/// <summary>
		/// Unlike the stock and time getters above, the three lead-time properties have no default
		/// and can return null.
		/// </summary>
		public WindowsControlLibrary.WertEinheit VorlaufBereitstellung
		{
			get { return this.vorlaufBereitstellung; }
			set { this.vorlaufBereitstellung = value; }
		}

		public WindowsControlLibrary.WertEinheit VorlaufBestellung
		{
			get { return this.vorlaufBestellung; }
			set { this.vorlaufBestellung = value; }
		}

		public WindowsControlLibrary.WertEinheit VorlaufEntsorgung
		{
			get { return this.vorlaufentsorgung; }
			set { this.vorlaufentsorgung = value; }
		}

		public Enumerations.Status Status
		{
			get { return this.status; }
			set { this.status = value; }
		}

        public virtual Enumerations.RessourcenStatus StatusRessource
		{
		    get { return this.ressourcenStatus; }
		    set { this.ressourcenStatus = value; }
		}
		
		public Enumerations.Herstellart Herstellart
		{
			get { return this.herstellart; } 
			set { this.herstellart = value; }
		}

		public int Version
		{
			get { return this.version; }
			set { this.version = value; }
		}

		public Einheiten Einheiten
		{
			// The unit collection is fetched from WindowsControlLibrary.Einheiten.GetEinheiten on
			// each access rather than being stored in this object.
			get { return WindowsControlLibrary.Einheiten.GetEinheiten(); }
		}
		#endregion

        #region IPPSKostenobjekt Members

        /// <summary>
        /// The base implementation returns null and ignores assigned values; maintenance data
        /// exists only where a derived class overrides this property.
        /// </summary>
        public virtual Wartung Wartungsdaten
        {
            get
            {
                return null;
            }
            set
            {

            }
        }

        #endregion
    }
}
