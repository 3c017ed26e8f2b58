/*
 * Part of the production order class: it holds the order's fields and exposes them as properties,
 * several of which load related records on first use and cache them (technology, pre-calculation,
 * long text, sub-orders, document assignments), while others answer straight from database queries
 * (scheduled, simulated, dispatched, material withdrawal slip). Sub-orders form a tree through the
 * root column, and UnterAufträge, UnteraufträgeRekursiv, GetUnterAuftrag and the static
 * GetTerminierungsEinstellungenAusDB walk that tree. The scrap strategy is one value seen through
 * three boolean properties. Some setters have side effects: Status writes a history entry for
 * saved orders, LangText writes to the database at once, Fertigungsauftragtyp may transfer
 * resource occupancies, and TechnologieGeändertWarnung marks the order modified.
 */
using System;
using System.Collections;
using System.Data;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Logging;
using Fenvito.Customizing;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord
	{
		#region datenfelder

		/// <summary>
		/// Set by SetNew; IsNew, read from this flag, gates the history entry in Status and the
		/// occupancy transfer in Fertigungsauftragtyp.
		/// </summary>
		private bool neu;
		private bool geaendert;
		private bool techKopie;
		private bool bArchiv;

		/// <summary>
		/// Bit 0 of iOptionen, read and written only through TechnologieGeändertWarnung.
		/// </summary>
		private const int TECHNOLOGIE_GEÄNDERT_WARNUNG = 0x0001;

		private User user;
		private DB_Connection dbConn;
		private User bearbeiter;

		private int erstelltVonID;
		private User erstelltVon;

		private int auftragID;
		private int auftragNummer;
		private int technologieID;
		private int originalTechnologieID;
		private WertEinheit fpMinSollmenge;
		private WertEinheit fpSollmenge;
		private WertEinheit fpZusatzmenge;
		private FertigungsauftragArt eArt;
		private FertigungsauftragStatus eStatus;
		private FenvitoDate dateAngelegt;
		private FenvitoDate dateEinzusteuernBis;
		private FenvitoDate dateEingesteuert;
		private FenvitoDate dateFruehester;
		private FenvitoDate dateSpaetester;
		//-------------------------- terminierer 2 ---------------------------

		private FenvitoDate dateWunschStart;
		private FenvitoDate dateWunschFertig;

		private FenvitoDate dateFertiggestellt;
		private FenvitoDate dateAngebotsfrist;
		private FenvitoDate dateLieferfrist;

		private bool bLohnschein;
		private bool bMaterialschein;
		private bool bKooperation;
		private bool bDurchlauf;

		private bool inEditFormGeladen = false;

		private Technologie technologie;
		private FertigungsauftragPosition hauptPosition;
		private DataRowLocker rowVersionInfo;
		private FreieLaufendeNummer laufendeNummer;

		private FertigungsauftragTyp fertigungsauftragTyp;

		/// <summary>
		/// Matched by GetUnterAuftrag: a sub-order belongs to a position when its ParentMatPosID
		/// equals the position's TechPosMatZuordnungID or its ParentFapID equals the position's ID.
		/// </summary>
		private int parentMatPosID;
		private int parentFapID;

		/// <summary>
		/// auftragRootID is exposed as rootID; left and right are read only through the private
		/// leftValue and rightValue.
		/// </summary>
		private int auftragRootID, left, right;
		/// <summary>
		/// Cache of direct sub-orders; an empty list counts as not loaded, so UnterAufträge queries
		/// again whenever it is empty.
		/// </summary>
		private ArrayList unterAufträge;
		private BelegZuordnungCollection belegZuordnungCollection;

		private string zeichnungsNummer;
		private string version;
		private FenvitoDate dateVersionVon;
        private string bez2;

		/// <summary>
		/// langtextID is the stored key; langText is loaded from it on the first read of LangText
		/// and kept in step by its setter.
		/// </summary>
		private int langtextID;
		private MehrsprachenText langText;

		/// <summary>
		/// Setting VorkalkulationID drops the loaded object, so the next read of Vorkalkulation
		/// loads the record for the new ID.
		/// </summary>
		private int vorkalkulationID;
		private PPS.Planung.Technologien.Kalkulation.Kalkulation vorkalkulation;
		private int iDruckoption = 0;

		private PPSEinrichtung ppseinrichtung = null;

		/// <summary>
		/// Fetched once on first access and reused for the lifetime of this object.
		/// </summary>
		private PPSEinrichtung aktPPSEinrichtung
		{
			get
			{
				if (ppseinrichtung != null)
					return ppseinrichtung;
				else
					return ppseinrichtung = PPSEinrichtung.GetEinrichtung();
			}
		}

		/// <summary>
		/// Bitmaske, um Schriftfeld Optionen zu markieren, die beim Druck genutzt werden.
		/// </summary>
		public int Druckoptionen
		{
			get { return iDruckoption; }
			set { iDruckoption = value; }
		}

		private int iOptionen;

		public bool TechnologieGeändertWarnung
		{
			// Example: iOptionen 0x0003 has bit 0x0001 set, so this returns true; 0x0002 returns
			// false.
			get { return (iOptionen & TECHNOLOGIE_GEÄNDERT_WARNUNG) == TECHNOLOGIE_GEÄNDERT_WARNUNG; }
			set
			{
				int alteOptionen = iOptionen;
				if (value)
					iOptionen = iOptionen | TECHNOLOGIE_GEÄNDERT_WARNUNG;
				else
					iOptionen = iOptionen & ~TECHNOLOGIE_GEÄNDERT_WARNUNG;

				// Only a real change marks the order modified; assigning the value it already has
				// leaves Modified untouched.
				if (iOptionen != alteOptionen)
					this.SetModified();
			}
		}

		public PPS.Planung.Technologien.Kalkulation.Kalkulation Vorkalkulation
		{
			get
			{
				// Zeroing the ID on record-not-found makes later reads return null without
				// querying again; other exceptions propagate to the caller.
				if (vorkalkulation != null)
					return vorkalkulation;
				if (vorkalkulation == null && vorkalkulationID != 0)
				{
					try
					{
						vorkalkulation = new PPS.Planung.Technologien.Kalkulation.Kalkulation(vorkalkulationID);
						return vorkalkulation;
					}
					catch (FenvitoRecordNotFoundException)
					{
						vorkalkulationID = 0; //Datenbankfehler, Vorkalkulation wurde schonmal gelöscht und hier vergessen zu entfernen
					}
				}
				return null;
			}
		}

		public int VorkalkulationID
		{
			get { return vorkalkulationID; }
			set
			{
				vorkalkulationID = value;
				vorkalkulation = null;
			}
		}

		/// <summary>
		/// True when the query for the order's withdrawal slip yields a nonzero ID.
		/// </summary>
		private bool HasMaterialEntnahmeSchein
		{
			get
			{
				string query = "SELECT materialEntnahmeScheinID ";
				query += "FROM materialEntnahmeSchein mes ";
				query += "WHERE auftragID = " + ID;
				int materialEntnahmeScheinID = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query, null));

				if (materialEntnahmeScheinID == 0)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Holds the slip built while IsLoading is true, so repeated reads during loading return
		/// the same instance; outside loading it is cleared and each read builds a new object.
		/// </summary>
		private Materialentnahmeschein cachedEntnahmeSchein;
		public bool IsLoading;
		private bool techPositionCaching;
		public bool MaterialEntnahmeKorrektrur;
		public bool VorSynchronisation;
		private Fenvito.Customizing.Record _customizing;

		public Materialentnahmeschein MaterialEntnahmeSchein
		{
			get
			{
				if (HasMaterialEntnahmeSchein)
				{
					// The slip ID is looked up twice, once inside HasMaterialEntnahmeSchein and
					// again here to build the object.
					string query = "SELECT materialEntnahmeScheinID ";
					query += "FROM materialEntnahmeSchein mes ";
					query += "WHERE auftragID = " + ID;
					int materialEntnahmeScheinID = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query, null));

					// The cached slip is reused only while loading and only if its ID still
					// matches the one just read.
					if (IsLoading && cachedEntnahmeSchein != null && cachedEntnahmeSchein.ID == materialEntnahmeScheinID)
						return cachedEntnahmeSchein;

					Materialentnahmeschein rt = new Materialentnahmeschein(materialEntnahmeScheinID, this);
					cachedEntnahmeSchein = IsLoading ? rt : null;

					return rt;
				}
				else return null;
			}
		}

		public string ZeichnungsNummer
		{
			get { return zeichnungsNummer; }
			set { zeichnungsNummer = value; }
		}

		public string Version
		{
			get { return version; }
			set { version = value; }
		}

		public FenvitoDate VersionVon
		{
			get { return dateVersionVon; }
			set { dateVersionVon = value; }
		}

		public string Bez2
		{
			get { return bez2; }
		}

		public FenvitoDate AngebotsFrist
		{
			get { return dateAngebotsfrist; }
		}

		public FenvitoDate LieferFrist
		{
			get { return dateLieferfrist; }
		}

		/// <summary>
		/// Technologie die beim Fällen geladen ist, damit bei Änderung an der Technologie nach dem Fällen
		/// die Technologie des Fertigungsauftrags geändert werden kann.
		/// </summary>
		internal int OriginalTechnologieID
		{
			set { originalTechnologieID = value; }
			get { return originalTechnologieID; }
		}

		public bool Terminiert
		{
			get
			{
				// Adds the counts from the resource occupancy table and the scheduled-order table;
				// e.g. 0 occupancies and 2 scheduled rows give 2, so the order counts as
				// scheduled. Simuliert looks at occupancies only.
				string sqlquery = "SELECT SUM(cnt) AS cnt FROM ("
					+ "SELECT COUNT(*) AS cnt FROM ressourcenbelegung WHERE feauid=" + this.auftragID
					+ " UNION ALL SELECT COUNT(*) AS cnt FROM terminierterag WHERE auftragid=" + this.auftragID
					+ ") AS t;";

				int anzahl = Convert.ToInt32(dbConn.gettext(sqlquery, null));

				if (anzahl > 0)
					return true;
				else
					return false;
			}
		}

		public bool Simuliert
		{
			get
			{
				string sqlquery = "SELECT COUNT(*) FROM ressourcenbelegung WHERE feauid = " + this.auftragID;

				if (Convert.ToInt32(dbConn.gettext(sqlquery, null)) > 0)
					return true;
				else
					return false;
			}
		}

		public bool Disponiert
		{
			get
			{
				// An order without positions, or whose technology positions carry no material and
				// no assemblies, has nothing to reserve and counts as dispatched.
				if (this.GetAllePositionen().Count == 0)
					return true;

				bool bWarRohstoff = false;

				foreach (TechnologiePosition tp in this.Technologie.Positioncollection)
				{
					if (tp.MaterialCollection.Count > 0 || tp.BaugruppenCollection.Count > 0)
					{
						bWarRohstoff = true;
						break;
					}
				}

				if (!bWarRohstoff)
					return true;

				// Builds an OR list over all position IDs; positions 7 and 9 give (fapID = 7 OR
				// fapID = 9), and the separator is skipped after the last entry because Count - i
				// is then 1.
				string whereklausel = "(";
				for (int i = 0; i < this.GetAllePositionen().Count; i++)
				{
					FertigungsauftragPosition f = (FertigungsauftragPosition) this.GetAllePositionen()[i];
					whereklausel += "fapID = " + f.ID;
					if (GetAllePositionen().Count - i != 1)
						whereklausel += " OR ";
				}
				whereklausel += ")";

				// Dispatched means at least one withdrawal proposal of these positions already
				// carries a reservation.
				string query = "SELECT COUNT(*) FROM entnahmevorschlag WHERE reservid IS NOT NULL AND " + whereklausel;

				if (Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query, new Parameter[0])) > 0)
					return true;
				else
					return false;
			}
		}

		public FertigungsauftragTyp Fertigungsauftragtyp
		{
			get { return fertigungsauftragTyp; }
			set
			{
				// Only a change to Fertigungsauftrag from another type (an offer turned into an
				// order) on a saved, simulated order triggers the occupancy transfer; a new order
				// has no occupancies yet.
				if (value == FertigungsauftragTyp.Fertigungsauftrag && value != fertigungsauftragTyp && !IsNew && this.Simuliert)
					RessourcenbelegungsLoader.SetRessourcenbelegungenFromAngebot2Auftrag(this);

				fertigungsauftragTyp = value;
			}
		}

		public int ID
		{
			get { return auftragID; }
		}

		public bool IsNew
		{
			get { return neu; }
		}

		internal void SetNew()
		{
			neu = true;
		}

		public bool Modified
		{
			get { return geaendert; }
			set { geaendert = value; }
		}

		public bool IstArchiviert
		{
			get { return this.bArchiv; }
			set
			{
				// Returning early on an unchanged value avoids pushing the flag to the main
				// position again.
				if (bArchiv == value)
					return;

				// The main position follows the order's archive flag when one is set; otherwise
				// only the order changes.
				if (this.hauptPosition != null)
					this.hauptPosition.IstArchiviert = value;

				this.bArchiv = value;
			}
		}

		public int AuftragNummer
		{
			get { return auftragNummer; }
			set { auftragNummer = value; }
		}

		public string VolleNummer
		{
			// Type abbreviation directly followed by the number, e.g. abbreviation K and number
			// 1234 give K1234.
			get { return Art.Kürzel + AuftragNummer; }
		}

		public Technologie Technologie
		{
			get
			{
				// Any failed load leaves technologie null, so the next read tries again; an ID of
				// 0 returns null without querying.
				if (technologie == null)
				{
					try
					{
						if (technologieID == 0)
						{
							technologie = null;
							return null;
						}
						technologie = new Technologie(technologieID);
					}
					catch (Exception)
					{
						technologie = null;
					}
				}
				return technologie;
			}
			set
			{
				// Assigning the object also sets technologieID, and null resets it to 0, so the ID
				// and the object stay consistent.
				technologie = value;
				if (technologie != null)
					technologieID = technologie.ID;
				else
					technologieID = 0;
			}
		}

		public AusschussStrategie AusschussStrategie
		{
			get { return ausschuss_strategie; }
			set
			{ ausschuss_strategie = value; }
		}

		/// <summary>
		/// The four strategies form two independent choices, Simple or Absolute and TopDown or
		/// BottomUp; this property and the two below each switch one choice and keep the other.
		/// Example: SimpleBottomUp with this set to true becomes AbsoluteBottomUp. A value that
		/// already matches, or any strategy other than the four named ones, is left unchanged.
		/// </summary>
		public bool AusschussNachProduktionsmenge
		{
			get { return AusschussStrategie == AusschussStrategie.AbsoluteTopDown || AusschussStrategie == AusschussStrategie.AbsoluteBottomUp; }
			set
			{
				if (value)
				{
					if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
					{ AusschussStrategie = AusschussStrategie.AbsoluteTopDown; return; }
					if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
					{ AusschussStrategie = AusschussStrategie.AbsoluteBottomUp; return; }
				}
				else
				{
					if (AusschussStrategie == AusschussStrategie.AbsoluteTopDown)
					{ AusschussStrategie = AusschussStrategie.SimpleTopDown; return; }
					if (AusschussStrategie == AusschussStrategie.AbsoluteBottomUp)
					{ AusschussStrategie = AusschussStrategie.SimpleBottomUp; return; }
				}
			}
		}

		/// <summary>
		/// Sets the direction: true moves a BottomUp strategy to the TopDown one of the same kind,
		/// false does the reverse.
		/// </summary>
		public bool TopDown
		{
			get { return AusschussStrategie == AusschussStrategie.SimpleTopDown || AusschussStrategie == AusschussStrategie.AbsoluteTopDown; }
			set
			{
				if (value)
				{
					if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
					{ AusschussStrategie = AusschussStrategie.SimpleTopDown; return; }
					if (AusschussStrategie == AusschussStrategie.AbsoluteBottomUp)
					{ AusschussStrategie = AusschussStrategie.AbsoluteTopDown; return; }
				}
				else
				{
					if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
					{ AusschussStrategie = AusschussStrategie.SimpleBottomUp; return; }
					if (AusschussStrategie == AusschussStrategie.AbsoluteTopDown)
					{ AusschussStrategie = AusschussStrategie.AbsoluteBottomUp; return; }
				}
			}
		}

		/// <summary>
		/// Mirror of TopDown: setting BottomUp to true has the same effect as setting TopDown to
		/// false.
		/// </summary>
		public bool BottomUp
		{
			get { return AusschussStrategie == AusschussStrategie.SimpleBottomUp || AusschussStrategie == AusschussStrategie.AbsoluteBottomUp; }
			set
			{
				if (value)
				{
					if (AusschussStrategie == AusschussStrategie.SimpleTopDown)
					{ AusschussStrategie = AusschussStrategie.SimpleBottomUp; return; }
					if (AusschussStrategie == AusschussStrategie.AbsoluteTopDown)
					{ AusschussStrategie = AusschussStrategie.AbsoluteBottomUp; return; }
				}
				else
				{
					if (AusschussStrategie == AusschussStrategie.SimpleBottomUp)
					{ AusschussStrategie = AusschussStrategie.SimpleTopDown; return; }
					if (AusschussStrategie == AusschussStrategie.AbsoluteBottomUp)
					{ AusschussStrategie = AusschussStrategie.AbsoluteTopDown; return; }
				}
			}
		}

		public BelegZuordnungCollection BelegZuordnungCollection
		{
			get
			{
				// Loaded by order ID on first read; assigning null makes the next read load again.
				if (belegZuordnungCollection == null)
					belegZuordnungCollection = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(this.ID);

				return belegZuordnungCollection;
			}
			set { belegZuordnungCollection = value; }
		}

		public WertEinheit MinSollmenge
		{
			get { return fpMinSollmenge; }
			set { fpMinSollmenge = value; }
		}

		public WertEinheit Sollmenge
		{
			get { return fpSollmenge; }
			set { fpSollmenge = value; }
		}

		public WertEinheit MengeGesamt
		{
			// Total quantity is target plus additional quantity, e.g. 100 and 5 give 105.
			get { return this.Sollmenge + this.Zusatzmenge; }
		}

		public WertEinheit Zusatzmenge
		{
			get { return fpZusatzmenge; }
			set { fpZusatzmenge = value; }
		}

		/// <summary>
		/// Gibt die Menge in Einheiten der Teilefertigung an, die über den
		/// ursprünglich geplanten Bedarf hergestellt wird, um einzelne Mehrarbeiten
		/// bei Arbeitsschritten zu vollenden.
		/// </summary>
		public WertEinheit Mehrmenge
		{
			get
			{
				// kommt vor, wenn der Auftrag nur zum Einplanen mit dem Status "Neu / Nicht freigegeben" angelegt, es wird aber nie eine Technologie ausgewählt!
				if (this.Technologie == null)
					return null;

				// A technology without positions yields zero in the main position's unit.
				if (this.Technologie.Positioncollection.Count == 0)
					return new WertEinheit(0, this.HauptPosition.SollMenge.AktEinheit);

				// Walks the positions from the end backwards, skipping null entries, to find the
				// last one; with three entries whose last is null, index 2 is skipped and index 1
				// is used. If every entry is null, zero is returned.
				TechnologiePosition tp = null;
				int i = 1;
				while (tp == null)
				{
					if (i > this.Technologie.Positioncollection.Count)
						return new WertEinheit(0, this.HauptPosition.SollMenge.AktEinheit);
					tp = this.Technologie.Positioncollection[this.Technologie.Positioncollection.Count - i];
					i++;
				}
				FertigungsauftragPosition lastFap = this.FindFapByTechPosID(tp.PosID);

				// The extra work of the last order position is scaled to the parent position's
				// quantity and rounded down: parent target 100, position target 50 and extra work
				// 3 give factor 2 and a result of 6.
				if (lastFap != null && lastFap.Mehrarbeit != null && lastFap.Mehrarbeit.Wert > 0)
				{
					Decimal faktor = lastFap.OberPosition.SollMenge.Wert / lastFap.SollMenge.Wert;
					return new WertEinheit((Decimal)Math.Floor((double)(lastFap.Mehrarbeit.Wert * faktor)),
										   lastFap.OberPosition.SollMenge.AktEinheit);
				}
				else
					return new WertEinheit(0, this.HauptPosition.SollMenge.AktEinheit);
			}
		}

		public FertigungsauftragArt Art
		{
			get { return eArt; }
			set { eArt = value; }
		}

		public FertigungsauftragStatus Status
		{
			get { return eStatus; }
			set
			{
				eStatus = value;

				// Only saved orders get a history entry; on a new order the status changes
				// silently.
				if (!this.IsNew)
				{
					string info = VolleNummer + ": " + Sprachtools.Translate("Status wurde geändert zu") + ": " +
					              Sprachtools.Translate(eStatus.Bezeichnung);
					History.SaveLogInfo(info, this, HistoryTables.Fertigungsauftrag);
				}
			}
		}

		public static FertigungsauftragStatus Status_DB(int auftragID)
		{
			using (IDataReaderEx dr =
				User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT estatus FROM fertigungsauftrag WHERE auftragid = " + auftragID))
			{
				// When no row exists for the ID, the order is reported as closed (Abgeschlossen).
				if (dr.Read())
				{
					return FertigungsauftragStatus.GetByID(dr.GetInt32("estatus"));
				}
				else
				{
					return FertigungsauftragStatus.Abgeschlossen;
				}
			}
		}

		public FenvitoDate AngelegtAm
		{
			get { return dateAngelegt; }
			set { dateAngelegt = value; }
		}

		public FenvitoDate EinzusteuernBis
		{
			get { return dateEinzusteuernBis; }
			set { dateEinzusteuernBis = value; }
		}

		public FenvitoDate EingesteuertAm
		{
			get { return dateEingesteuert; }
			set { dateEingesteuert = value; }
		}

		/// <summary>
		/// frühestmöglicher Ausliefertermin des Fertigungsauftrags.
		/// </summary>
		public FenvitoDate FruehestensFertigAm
		{
			get { return dateFruehester; }
			set { dateFruehester = value; }
		}

		/// <summary>
		/// spätestmöglicher Ausliefertermin des Fertigungsauftrags.
		/// </summary>
		public FenvitoDate SpaetestensBeginnAm
		{
			get { return dateSpaetester; }
			set { dateSpaetester = value; }
		}

		/// <summary>
		/// Kann vom Benutzer eingegeben werden, um die Terminierung zwischen frühestem und
		/// spätestem Termin sichtbarer Einzustellen.
		/// </summary>
		public FenvitoDate WunschStart
		{
			get { return dateWunschStart; }
			set { dateWunschStart = value; }
		}

		/// <summary>
		/// Kann vom Benutzer eingegeben werden, um die Terminierung zwischen frühestem und
		/// spätestem Termin sichtbarer Einzustellen.
		/// </summary>
		public FenvitoDate WunschFertig
		{
			get { return dateWunschFertig; }
			set { dateWunschFertig = value; }
		}

		public FenvitoDate FertiggestelltAm
		{
			get { return dateFertiggestellt; }
			set { dateFertiggestellt = value; }
		}

		public bool LohnscheinGedruckt
		{
			get { return bLohnschein; }
			set { bLohnschein = value; }
		}

		public bool MaterialGedruckt
		{
			get { return bMaterialschein; }
			set { bMaterialschein = value; }
		}

		public bool KooperationGedruckt
		{
			get { return bKooperation; }
			set { bKooperation = value; }
		}

		public bool DurchlaufGedruckt
		{
			get { return bDurchlauf; }
			set { bDurchlauf = value; }
		}

		public bool AllesGedruckt
		{
			get { return MaterialGedruckt && LohnscheinGedruckt && DurchlaufGedruckt; }
		}

		public FertigungsauftragPosition HauptPosition
		{
			get { return hauptPosition; }
			set { hauptPosition = value; }
		}

		public FertigungsauftragPosition LetztePosition
		{
			get
			{
				// Picks the subposition the comparer ranks highest among the main position's
				// direct subpositions; null when there are none.
				FertigungsauftragPositionComparer comp = new FertigungsauftragPositionComparer();
				FertigungsauftragPosition lastpos = null;

				foreach (FertigungsauftragPosition fap in this.HauptPosition.UnterPositionen)
				{
					if (lastpos == null || comp.Compare(lastpos, fap) < 0)
						lastpos = fap;
				}

				return lastpos;
			}
		}

		public User Bearbeiter
		{
			get { return bearbeiter; }
			set
			{
				// An empty editor is rejected with a translated message and the previous editor is
				// kept.
				if (value == null)
					throw new ApplicationException(Sprachtools.Translate("Geben Sie bitte einen Bearbeiter ein."));

				bearbeiter = value;
			}
		}

		public int ErstelltVonID
		{
			get { return erstelltVonID; }
		}

		public User ErstelltVon
		{
			get
			{
				// Loaded on first read from erstelltVonID, using the user held by this object.
				if (erstelltVon == null)
					erstelltVon = new User(user, erstelltVonID);

				return erstelltVon;
			}
		}

		public bool TechKopie
		{
			get { return techKopie; }
			set { techKopie = value; }
		}

		public MehrsprachenText LangText
		{
			get
			{
				// Loaded on first read when a key exists; with langtextID 0 this stays null.
				if (langText == null && langtextID != 0)
				{
					langText = new MehrsprachenText(Benutzerverwaltung.User.Current, langtextID);
				}

				return langText;
			}
			set
			{
				// Replacing or clearing an existing text first removes the order's reference in
				// the database and then deletes the old text, so the row no longer points at it
				// when it is deleted; assigning a text with the same ID returns without any write.
				if (this.LangText != null)
				{
					if ((value != null && value.ID != langText.ID) || value == null)
					{
						User.Current.Datenbankverbindung.nonquery("UPDATE fertigungsauftrag SET langtextID = NULL WHERE auftragid = " + this.ID);
						langText.Delete();
					}
					else if (value != null && value.ID == langText.ID)
						return;
				}

				langText = value;

				if (langText == null)
					langtextID = 0;
				else
				{
					// A text not yet stored is saved first so that it has an ID to reference.
					if (langText.ID == 0)
						langText.Save();
					langtextID = langText.ID;
				}

				// Unlike the other setters here, this writes the reference immediately; an ID of 0
				// is written as NULL.
				User.Current.Datenbankverbindung.nonquery("UPDATE fertigungsauftrag SET langtextID = " + (langtextID == 0 ? "NULL" : String.Empty + langtextID) + " WHERE auftragid = " + ID);
			}
		}

		#endregion datenfelder

		public int ParentMatPosID
		{
			set { parentMatPosID = value; }
			get { return parentMatPosID; }
		}

		public int ParentFapID
		{
			set { parentFapID = value; }
			get { return parentFapID; }
		}

		public int rootID
		{
			get { return auftragRootID; }
		}

		private int leftValue
		{
			get { return left; }
		}

		private int rightValue
		{
			get { return right; }
		}

		/// <summary>
		/// Liefert alle Unteraufträge, die dem Aufträg zuzurechnen sind.
		/// </summary>
		/// <returns></returns>
		public ArrayList UnteraufträgeRekursiv
		{
			get
			{
				// Depth-first: each direct sub-order is followed by all of its own descendants, so
				// A with children B (child D) and C gives B, D, C. Every level runs its own query
				// through UnterAufträge.
				ArrayList direkteUnteraufträge = UnterAufträge;
				ArrayList ret = new ArrayList();

				for (int i = 0; i < direkteUnteraufträge.Count; i++)
				{
					ret.Add(direkteUnteraufträge[i]);
					ret.AddRange(((Fertigungsauftrag) direkteUnteraufträge[i]).UnteraufträgeRekursiv);
				}

				return ret;
			}
		}

		public ArrayList UnterAufträge
		{
			get
			{
				if (unterAufträge == null || unterAufträge.Count == 0)
				{
					unterAufträge = new ArrayList();

					// Children are rows whose root column holds this order's ID; a row that is its
					// own root is excluded.
					string query =
						"SELECT AuftragID FROM Fertigungsauftrag WHERE root=" + this.ID + " AND auftragid != root";
					using (IDataReaderEx dr = dbConn.getResultReaderEx(query))
					{
						while (dr.Read())
						{
							int id = dr.GetNullsafeInt("AuftragID");
							// IDs that DatensatzToolkit.IsValidID rejects are skipped.
							if (DatensatzToolkit.IsValidID(id))
							{
								Fertigungsauftrag fa = new Fertigungsauftrag(id);
								unterAufträge.Add(fa);
							}
						}
					}
				}
				return unterAufträge;
			}
		}

		/// <summary>
		/// Wird das Property UnterAufträge verändert, werden die im Cache
		/// liegenden abgelegten Unteraufträge nicht mehr verwendet und neu geladen.
		/// Bei der DB-Operation "Mehrmenge ins Fertigungslos aufnehmen" wird jedoch nur eine neue
		/// Referenz auf die Unteraufträge geholt, die dann aber die Änderungen nicht mehr enthalten.
		/// Damit das erste Property nach der DB-Änderung genutzt wird, ist eine solche Methode nötig.
		/// </summary>
		public void ResetUnteraufträge()
		{
			// Clearing instead of assigning null keeps the same list object, which every holder of
			// a reference then sees as empty; since UnterAufträge treats an empty list as
			// unloaded, its next read queries again.
			if (unterAufträge != null)
			{
				unterAufträge.RemoveRange(0, unterAufträge.Count);
			}
		}

		/// <summary>
		/// Gibt den Unterauftrag zur angegebenen TechPosMatZuoID zurück
		/// </summary>
		public Fertigungsauftrag GetUnterAuftrag(int TechPosMatZuoID)
		{
			// Goes through UnterAufträge, so the sub-orders are loaded if not cached yet; the
			// first match on ParentMatPosID wins.
			foreach (Fertigungsauftrag fa in UnterAufträge)
			{
				if (fa.ParentMatPosID == TechPosMatZuoID)
					return fa;
			}
			return null;
		}

		/// <summary>
		/// Gibt den Unterauftrag zur angegebenen TechPosMatZuoID zurück
		/// </summary>
		public Fertigungsauftrag GetUnterAuftrag(FertigungsauftragPosition fap)
		{
			// Only an already loaded cache is searched; otherwise, or when nothing matches, the
			// database is asked and a fresh object is returned without being added to the cache.
			if (unterAufträge != null && unterAufträge.Count > 0)
			{
				foreach (Fertigungsauftrag fa in unterAufträge)
				{
					if (fa.ParentMatPosID == fap.TechPosMatZuordnungID || fa.ParentFapID == fap.ID)
						return fa;
				}
			}

			String Query =
				"SELECT AuftragID FROM Fertigungsauftrag WHERE root=" +
				this.ID + " AND (ParentFAPID=" + fap.TechPosMatZuordnungID + " OR ParentFAP= " + fap.ID + ")";
			using (IDataReaderEx dr = dbConn.getResultReaderEx(Query))
			{
				if (dr.Read())
				{
					return new Fertigungsauftrag(dr.GetNullsafeInt("AuftragID"));
				}
			}

			return null;
		}

		internal bool HasUnteraufträge()
		{
			// A loaded, nonempty cache answers without a query; otherwise a single row is enough
			// to return true.
			if (unterAufträge != null && unterAufträge.Count > 0)
				return true;

			String Query =
				"SELECT AuftragID FROM Fertigungsauftrag WHERE root=" +
				this.ID + " AND auftragid != " + this.ID;
			using (IDataReaderEx dr = dbConn.getResultReaderEx(Query))
			{
				return dr.Read();
			}
		}

		public static void GetTerminierungsEinstellungenAusDB(int faID, out bool enableRBZalt, out bool enableUAterm, out bool enableDispoAkt)
		{
			// All three flags start false and stay so when the order itself is not found.
			enableRBZalt = false;
			enableUAterm = false;
			enableDispoAkt = false;

			DB_Connection conn = User.Current.Datenbankverbindung;

			ArrayList auftragidListe = new ArrayList();
			using (
				IDataReaderEx dr =
					conn.getResultReaderEx(
						"SELECT f.auftragid, f.estatus, COUNT(b.ressourcenbelegungsid) AS cnt FROM fertigungsauftrag f LEFT JOIN ressourcenbelegung b ON b.feauid = f.auftragid " +
						"WHERE f.auftragid = " + faID + " GROUP BY f.auftragid"))
			{
				if (!dr.Read())
					return;

				// The order's own occupancies and status count here; enableUAterm is set only when
				// a lower level returns rows.
				enableRBZalt = dr.GetInt32("cnt") > 0;
				enableDispoAkt = FertigungsauftragStatus.GetByID(dr.GetInt32("estatus")) == FertigungsauftragStatus.Disponiert;
				auftragidListe.Add(dr.GetInt32("auftragid"));
			}

			//Im ersten Durchlauf geht wird nur nach untergeordneten Aufträgen gesucht.
			//In den darauffolgende Iterationen werden dann immer die nächsten Untereinheiten erfasst
			//und geprüft, bis keine neuen Untereinheiten gefunden werden können.
			//Das Limit von 50 ist lediglich dafür vorhanden, dass hier keine Endlosschleife geschehen kann.
			for (int i = 0; i < 50 && auftragidListe.Count > 0; i++)
			{
				// Joins the current level's IDs, e.g. 12 and 15 give 12,15; the query then finds
				// rows whose root is one of them and which are not themselves in the list.
				string auftragids = (int) auftragidListe[0] + "";
				for (int x = 1; x < auftragidListe.Count; x++)
				{
					auftragids += "," + ((int) auftragidListe[x]);
				}

				using (
					IDataReaderEx dr =
						conn.getResultReaderEx(
							"SELECT f.auftragid, f.estatus, COUNT(b.ressourcenbelegungsid) AS cnt FROM fertigungsauftrag f LEFT JOIN ressourcenbelegung b ON b.feauid = f.auftragid " +
							"WHERE f.root IN (" + auftragids + ") AND f.auftragid NOT IN (" + auftragids + ") GROUP BY f.auftragid"))
				{
					// The list is refilled with the level just read and becomes the input of the
					// next pass; an empty result ends the loop.
					auftragidListe.Clear();
					while (dr.Read())
					{

						enableUAterm = true;
						enableRBZalt |= dr.GetInt32("cnt") > 0;
						enableDispoAkt |= FertigungsauftragStatus.GetByID(dr.GetInt32("estatus")) == FertigungsauftragStatus.Disponiert;
						auftragidListe.Add(dr.GetInt32("auftragid"));

						// Once all three flags are true no further row can change the result, so
						// the search stops early.
						if (enableUAterm && enableRBZalt && enableDispoAkt)
							return;
					}
				}
			}
		}
	}
}
