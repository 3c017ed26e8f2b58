/*
 * Models a resource pool, either a labor pool or a machine pool, stored as one RessourcenHeader
 * row joined to one PoolRessourcen row and linked to its members through poolZuo rows. An instance
 * is loaded by pool id, looked up by number and type, or created in a transaction that inserts
 * both rows and takes the edit lock. Setters of descriptive fields add entries to a lazily built
 * history helper, which Load switches off while it fills the fields. Member selection and cost
 * figures follow the chosen planning and cost methods over MemberList, which subclasses supply.
 * Save and Delete each run in a database transaction and go through the row locker.
 */
using System;
using System.Collections;
using System.Text;
using PPS;
using PPS.Stammdaten;
using Fenvito.Globalization;
using PPS.Kalkulation;

namespace PPS.Ressourcen.Pool
{
	/// <summary>
	/// Abstract: MemberList, the member add and remove methods, PoolSchichtModellSetID and the
	/// reference loaders throw here, so a usable pool is a subclass that overrides them.
	/// </summary>
	public abstract class PoolBase : AbstractDetaildatensatz, WindowsControlLibrary.ILockableDatensatz, ITechnologiePositionInterface, IExpandable, IRessourcenInterface
	{
		#region Membervariablen
		private Benutzerverwaltung.User user;
		/// <summary>
		/// Taken from the user at construction; header, pool and count queries in this class go
		/// through it, while the poolZuo helpers use the current user's connection.
		/// </summary>
		private WindowsControlLibrary.DB_Connection dbConn;
		/// <summary>
		/// Set by Load with the row version read there, or by the creating constructor; Save,
		/// Delete, QueryEditmode and Editiermodus dereference it.
		/// </summary>
		protected WindowsControlLibrary.DataRowLocker rowLocker;
		private PoolKostenBerechnung berechnungsmethode;
		private Planungsmethode planungMethode;
		/// <summary>
		/// True only for a pool made by the creating constructor, until Save or Delete clears it;
		/// Reject uses it to choose between deleting and just unlocking.
		/// </summary>
		private bool isnew = false;
		/// <summary>
		/// Set on creation or by SetModified and cleared by Save, Delete and Reject; while it is
		/// true, DurchschnittlicheKosten recomputes on every read.
		/// </summary>
		private bool modified = false;
		/// <summary>
		/// Running-number generator limited to header rows with the same TypID; only the creating
		/// constructor sets it.
		/// </summary>
		private WindowsControlLibrary.LaufnummerAlpha lfdnr;
		private PoolTyp poolTyp;
		#endregion

		#region Properties
		public int ID
		{
			get
			{
				return poolID;
			}
		}

		public bool IsHumanRessource
		{
			get
			{
				// Only the two known pool types map; any other PoolTyp value, which Load can
				// produce by casting eTyp, throws.
				if(this.poolTyp == PoolTyp.MaschinenPool)
				{
					return false;
				}
				else if(poolTyp == PoolTyp.LohnPool)
				{
					return true;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Unbekannter RessourcenPoolTyp!"));
				}
			}
		}

		public int PoolID
		{
			get
			{
				return poolID;
			}
		}

		public Werkbereich Werkbereich
		{
			// Das werkbereich-Property muß da sein, weil dann der Base Leistungsblock nicht mehr abstract ist...
			get
			{
				throw new NotImplementedException(Sprachtools.Translate("Pools können keinem Werkbereich zugeordnet werden!"));
			}
			set
			{
				throw new NotImplementedException(Sprachtools.Translate("Pools können keinem Werkbereich zugeordnet werden!"));
			}
		}

		public override Kostenobjekt Kostenobjekt
		{
			get
			{
				// Recomputed through KostenBerechnung on every read, so each access reruns
				// SetRessourcen and walks MemberList; k only holds the last result.
				k = this.KostenBerechnung();
				return k;
			}
		}

		internal Planungsmethode PlanungMethode
		{
			set
			{
				// An entry is added whenever the old or the new value is non-null, even when both
				// are the same method; null over null logs nothing.
				if(this.planungMethode == null && value != null)
				{
					this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("", value.Bezeichnung, "Ress. einplanen"));
				}
				else if(this.planungMethode != null && value == null)
				{
					this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(this.planungMethode.Bezeichnung, "", "Ress. einplanen"));
				}
				else if(this.planungMethode != null && value != null)
				{
					this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(this.planungMethode.Bezeichnung, value.Bezeichnung, "Ress. einplanen"));
				}
				this.planungMethode = value;
			}
			get
			{
				return planungMethode;
			}
		}

		internal PoolKostenBerechnung KostenBerechnungsmethode
		{
			set
			{
				// Same logging pattern as PlanungMethode, under the label Kalkulation nach.
				if(this.berechnungsmethode == null && value != null)
				{
					this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("", value.Bezeichnung, "Kalkulation nach"));
				}
				else if(this.berechnungsmethode != null && value == null)
				{
					this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(this.berechnungsmethode.Bezeichnung, "", "Kalkulation nach"));
				}
				else if(this.berechnungsmethode != null && value != null)
				{
					this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(this.berechnungsmethode.Bezeichnung, value.Bezeichnung, "Kalkulation nach"));
				}
				this.berechnungsmethode = value;
			}
			get
			{
				return berechnungsmethode;
			}
		}

		// 0002051: Bezeichnung,Matchcode und Bemerkung werden mitgeloggt
		public override string Bezeichnung
		{
			set
			{
				// The entry is added before the assignment so it captures the previous value from
				// base.
				this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.Bezeichnung, value, "Bezeichnung"));
				base.Bezeichnung = value;
			}
			get
			{
				return base.Bezeichnung;
			}
		}

		public override string Bemerkung
		{
			set
			{
				this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.Bemerkung, value, "Bemerkungen"));
				base.Bemerkung = value;
			}
			get
			{
				return base.Bemerkung;
			}
		}

		public override string MatchCode 
		{
			set
			{
				this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.MatchCode, value, "Matchcode"));
				base.MatchCode = value;
			}
			get
			{
				return base.MatchCode;
			}
		}

		public override WindowsControlLibrary.SpecialControls.Struktur UnterTyp
		{
			set
			{
				base.UnterTyp = value;
			}
			get
			{
				return base.UnterTyp;
			}
		}

		public override string Nummer
		{
			get
			{
				return base.Nummer;
			}
			set
			{
				// A number change goes to History.AendereNummer rather than to a check entry.
				this.History.AendereNummer(base.Nummer, value);
				base.Nummer = value;
			}
		}

	// Wenn der Status gesetzt wird, wird auch in der Pool-History geloggt
	// (bei initialer Nummernvergabe wird er hingegen nicht geloggt)   
		public override PPS.Enumerations.RessourcenStatus StatusRessource
		{
			set
			{
				// Once Nummer is non-empty, value must be non-null, because its Bezeichnung is
				// read for the entry.
				if (this.Nummer != null  &&  !(this.Nummer.Equals("")))
				{
					if (base.StatusRessource == null)
					{
						// A first status, with none in base yet, is added with the extra false
						// argument; a change from an existing status uses the default overload.
						this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry("", value.Bezeichnung, "Status"), false);
					}
					else
					{
						this.History.AddEntry(new PPS.Planung.Technologien.Logging.HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, "Status"));
					}
				}
				base.StatusRessource = value;
			}
			get
			{
				return base.StatusRessource;
			}
		}

		public PPS.Planung.Technologien.Logging.HistoryLogHelper History
		{
			get
			{
				// Built on first access, so even a setter called from a constructor creates it;
				// the history table is ArbeitskraftPool unless this is a Maschinenpool.
				if (histLogHelper == null)
				{
					WindowsControlLibrary.Logging.HistoryTables ht = WindowsControlLibrary.Logging.HistoryTables.ArbeitskraftPool;
					if (this is Maschinenpool)
					{
						ht = WindowsControlLibrary.Logging.HistoryTables.MaschinenPool;
					}
					histLogHelper = new PPS.Planung.Technologien.Logging.HistoryLogHelper(this, ht);
				}
				return histLogHelper;
			}
		}



		#endregion

		#region Konstruktoren
		public PoolBase(int id)
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;

			// Load throws FenvitoRecordNotFoundException for an unknown id.
			Load(id);
		}

		public PoolBase(string nummer, PoolTyp pt)
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;

			// Setting Nummer here goes through the logging setter before the id is known; Load
			// later sets it again from the stored row.
			this.Nummer = nummer;
			this.poolTyp = pt;

			// Header TypID filter: 7 for LohnPool, 8 for any other type, the same rule the
			// creating constructor uses when it writes the header.
			int maschTyp = pt == PoolTyp.LohnPool ? 7 : 8;

			// Nummer has backslashes and single quotes escaped before it goes into the string
			// literal; a null Nummer searches for an empty aNummer.
			using(WindowsControlLibrary.IDataReaderEx dr = dbConn.getResultReaderEx(
				"SELECT p.PoolID from PoolRessourcen p " +
				"join RessourcenHeader rh on rh.RessourcenHeaderID = p.RessourcenHeaderID " +
				"where rh.aNummer='" + (this.Nummer == null ? "" : this.Nummer.Replace("\\", "\\\\").Replace("'", "''")) + "' and rh.TypID = " + maschTyp + 
				" and p.eTyp = " + (int) pt))
			{
				if(!dr.Read())
				{
					throw new WindowsControlLibrary.FenvitoRecordNotFoundException(Sprachtools.Translate("Der Pool wurde nicht gefunden!"));
				}
				// The first matching row is used; Load then reads the full record by that id.
				poolID = dr.GetInt32("PoolID");
			}
			Load(poolID);
		}

		public PoolBase(Benutzerverwaltung.User user, PoolTyp pt)
		{
			this.user = user;
			this.dbConn = this.user.Datenbankverbindung;
			this.isnew = true;
			// A created pool starts new and modified, so Reject deletes it and
			// DurchschnittlicheKosten skips its cache.
			this.modified = true;

			this.poolTyp = pt;

			this.typID = pt == PoolTyp.LohnPool ? 7 : 8;

			try
			{
				// Header insert, pool insert, header back-fill and locking share one transaction,
				// so a failure in any step rolls all of them back.
				this.dbConn.BeginTransaction();

				this.angelegtAm = this.dbConn.GetDateTime();

				// Ressourcen-Header anlegen
				this.lfdnr = new WindowsControlLibrary.LaufnummerAlpha(WindowsControlLibrary.NummerTyp.Maschine, "RessourcenHeader", "aNummer", "TypID = " + this.typID);
				this.nummer = this.lfdnr.Nummer;
				// The header needs the pool id and the pool row needs the header id, so the header
				// is inserted first and its RessourcenID is filled in after the pool insert.
				this.headerID = this.dbConn.InsertValues_ID("RessourcenHeader",
					new WindowsControlLibrary.Parameter("dateAngelegtAm", this.AngelegtAm),
					new WindowsControlLibrary.Parameter("aNummer", this.nummer),
					new WindowsControlLibrary.Parameter("TypID", this.typID));

				// Pool anlegen
				this.poolID = this.dbConn.InsertValues_ID("PoolRessourcen",
					new WindowsControlLibrary.Parameter("RessourcenHeaderID", this.headerID),
					new WindowsControlLibrary.Parameter("eTyp", (int) this.poolTyp));

				// header nachführen
				this.dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID =" + this.headerID, new WindowsControlLibrary.Parameter("RessourcenID", this.poolID));

				// The locker targets the header row, so it can only be created once headerID
				// exists; QueryEditmode then takes the lock before the commit.
				this.rowLocker = this.CreateDataRowLocker();

				this.QueryEditmode();

				dbConn.Commit();
			}
			catch(WindowsControlLibrary.FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				// A duplicate number maps to a user message; every other error is rethrown with
				// the full exception text.
				throw new ApplicationException(Sprachtools.Translate("Die Poolnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.ToString());
			}
		}

		/// <summary>
		/// Reads the header and pool row together, with the join condition in the WHERE clause; a
		/// missing pool id throws before any field is set.
		/// </summary>
		private void Load(int id)
		{
			// Poolinfos holen
			string sqlPool = "SELECT res.*, pool.*," +
				"res.VersionHash as vh " +
				"FROM poolRessourcen pool " +
				"JOIN ressourcenHeader res " + 
				"WHERE pool.poolID = "+ id + " " +
				"AND res.ressourcenHeaderID = pool.ressourcenHeaderID";
			ulong hash = 0;
			using (WindowsControlLibrary.IDataReaderEx dr = this.dbConn.getResultReaderEx(sqlPool))
			{
				if (!dr.Read())
				{
					throw new WindowsControlLibrary.FenvitoRecordNotFoundException(Sprachtools.Translate("Der Pool wurde nicht gefunden!"));
				}

				// der folgende untenstehende Methodenuafruf wird von manchen Properties zur History hinzugefügt
				// deshalb dieses Log ausschalten, da sonst auch beim Laden geloggt wird.
				this.History.Enabled = false; 

				poolID = id;
				headerID = dr.GetInt32("RessourcenHeaderID");
				this.Bezeichnung = dr.GetString("aBezeichnung");
				this.MatchCode = dr.GetString("aMatchCode");
				this.Nummer = dr.GetString("aNummer");
				this.angelegtAm = dr.GetDateTime("dateAngelegtAm");
				this.letzteÄnderung = dr.GetFenvitoDate("dateletzteAenderung");
				this.Bemerkung = dr.GetString("aBemerkung");
				this.poolTyp = (PoolTyp)dr.GetInt32("eTyp");
				this.StatusRessource = PPS.Enumerations.RessourcenStatus.GetByID(dr.GetInt32("eStatus"));
				// berechnungsmethode and planungMethode are written to the fields and skip their
				// setters, while the other values go through their properties.
				this.berechnungsmethode = PoolKostenBerechnung.GetByID(dr.GetInt32("eBerechnung"));
				this.planungMethode = Planungsmethode.GetByID(dr.GetInt32("ePlanung"));
				this.typID = dr.GetInt32("eResTyp");
				this.untertypID = dr.GetNullsafeInt("eResUnterTyp");
				this.History.Enabled = true;

				// aktuelle Row-Version holen und verarbeiten
				hash = (ulong)dr.GetInt64("vh");

			}//using

			// The row version hash read with the record is handed to the locker, unlike the
			// creating constructor's locker, which gets none.
			this.rowLocker = this.CreateRowVersionInfo(hash);
		}

		protected void SavePoolMemberZuordnung(IRessourcenInterface iri)
		{
			// Links the member by its header id to this pool through the current user's connection
			// rather than the stored dbConn.
			Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues(
				"poolZuo",
				new WindowsControlLibrary.Parameter("ressourcenHeaderID", iri.RessourcenHeaderID),
				new WindowsControlLibrary.Parameter("poolID", this.poolID));
		}

		protected void RemovePoolMemberZuordnung(IRessourcenInterface iri)
		{
			// Removes only the poolZuo row for this member and this pool; links of the same member
			// to other pools remain.
			Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteRow(
				"poolZuo",
				"ressourcenHeaderID = " + iri.RessourcenHeaderID + " AND poolID = " + this.poolID);
		}
		#endregion

		#region Methoden

		public virtual void PoolMemberHinzufügen(IRessourcenInterface ress)
		{
			throw new NotImplementedException(Sprachtools.Translate("Basisklasse implementiert hinzufügen nicht!"));
		}

		public virtual void PoolMemberEntfernen(IRessourcenInterface ress)
		{
			throw new NotImplementedException(Sprachtools.Translate("Basisklasse implementiert entfernen nicht!"));
		}

		/// <summary>
		/// The base throws here, so GetBestFitMember, KostenBerechnung and the cost helpers need a
		/// subclass override; their null checks only cover an override returning null.
		/// </summary>
		public virtual ArrayList MemberList
		{
			get 
			{
				throw new NotImplementedException(Sprachtools.Translate("Basisklasse die Memberlist nicht!"));
			}
		}

		/// <summary>
		/// Entferne die Poolmember aus dieser ArrayList, die am fraglichen Termin
		/// keine Zeit zu der geplanten Arbeit haben
		/// </summary>
		/// <param name="elrOrResList"></param>
		public virtual void KickKollisionen(ArrayList elrOrResList)
		{
		}


		/// <summary>
		/// Entferne die Poolmember aus dieser ArrayList, die am fraglichen Termin ausgeschieden sind
		/// </summary>
		/// <param name="nach"></param>
		public virtual void KickEntlassene(DateTime nach)
		{
		}

		public int AnzahlMember
		{
			get
			{
				// Counts poolZuo rows on each read, so it follows the database rather than
				// MemberList.
				return int.Parse(dbConn.gettext("SELECT COUNT(*) FROM poolZuo WHERE poolID = " + this.ID));
			}
		}


		/// <summary>
		/// Candidate for fastest planning: the member and its earliest possible start; Kostenobjekt
		/// is filled with an empty object.
		/// </summary>
		internal struct BestFitMember
		{
			public IRessourcenInterface Ressource;
			public DateTime frühestAnfangsdatum;
			public Kostenobjekt Kostenobjekt;
		}

		/// <summary>
		/// Returns null when MemberList is null; the billigst method picks by cost method, any
		/// other planning method by earliest start.
		/// </summary>
		public IRessourcenInterface GetBestFitMember(DateTime startZeit, int minuten, bool vorwärts)
		{
			if (this.MemberList != null)
			{

				if (this.PlanungMethode == Planungsmethode.billigst)
				{
					return this.GetRessByKostenberechnungsMethode(startZeit, this);
					
				}
				else
				{
					return this.GetBestMemberForSchnellstPlanung(startZeit, minuten, vorwärts);
				}
			}
			return null;
		}


		private IRessourcenInterface GetBestMemberForSchnellstPlanung(DateTime startZeit, int minuten, bool vorwärts)
		{
			ArrayList bestFitMemberList = new ArrayList();
			BestFitMember bfm;
			// Arbeitskraft members that have left by startZeit are skipped; each other member gets
			// a RessourcenChecker at startZeit that computes its earliest start for the given
			// minutes.
			foreach (IRessourcenInterface iri in this.MemberList)
			{
				// Prüfen, ob Ress zu start ausgeschieden ist.
				if (iri is Arbeitskraft)
				{
					if (Arbeitskraft.ArbeitskraftAusgeschieden(iri.ID, startZeit) == true)
					{
						continue;
					}

				}

// Zuordnung zu Planungsklasse inkl. Sonderregelungen
				bfm = new BestFitMember();
				bfm.Ressource = iri;
				
				PPS.Planung.Kapazitätsplanung.Einplanung.RessourcenChecker rc =
					new PPS.Planung.Kapazitätsplanung.Einplanung.RessourcenChecker(startZeit, bfm.Ressource);

				bfm.frühestAnfangsdatum = rc.StartBestimmen(minuten);
				bfm.Kostenobjekt = new Kostenobjekt();
				bestFitMemberList.Add(bfm);

			}
			return this.CheckBestFitMember(bestFitMemberList);
		}

		private IRessourcenInterface CheckBestFitMember(ArrayList bestFitMemberList)
		{
			// Far-future placeholder; the first sorted entry always replaces it before any
			// comparison.
			DateTime frühestAnfangsDatumMember = DateTime.Now.AddYears(300);
			bool first = true;
			ArrayList bestFitMember = new ArrayList();

			// A null or empty candidate list yields null.
			if(bestFitMemberList != null && bestFitMemberList.Count > 0)
			{
//Liste wird nach Einplanungszeiten sortiert
				bestFitMemberList.Sort(0, bestFitMemberList.Count, new PoolBaseEinplanungszeitComparer());

				// The loop relies on ascending start order from the comparer: with starts t, t and
				// t plus one hour, the first two are collected and the loop breaks at the third.
				foreach (BestFitMember bfm_ in bestFitMemberList)
				{

					// The first sorted entry sets the reference date. It and later entries with the
					// same or an earlier start are collected for the cost decision.
					if (first == true)
					{
						frühestAnfangsDatumMember = bfm_.frühestAnfangsdatum;
						bestFitMember.Add(bfm_);
					}
					if (first == false)
					{
						if (bfm_.frühestAnfangsdatum <= frühestAnfangsDatumMember)
						{
							bestFitMember.Add(bfm_);
						}
						else
						{
							break;
						}
					}
					first = false;
				}
// Prüfen, ob mehrere Ressourcen in der BestFitMemberList enthalten sind.
// Wenn ja, müssen sie nach Kosten sortiert werden
				if(bestFitMember != null && bestFitMember.Count > 1)
				{
					return this.SortMemberListeByKosten(bestFitMember);
				}
				else
				{
					return ((BestFitMember)bestFitMemberList[0]).Ressource;
				}

			}
			else
			{
				return null;
			}

		}

		private IRessourcenInterface SortMemberListeByKosten(ArrayList sortMemberByKostenListe)
		{
			// The list is sorted by the cost comparer first, so ties in the strict comparisons
			// that follow resolve to the earlier entry in that order.
			sortMemberByKostenListe.Sort(0, sortMemberByKostenListe.Count, new PoolBaseKostenObjektComparer());
			return this.GetRessByKostenberechnungsMethodeForMember(sortMemberByKostenListe);
		}

		private Kostenobjekt durchko = null;
		public Kostenobjekt DurchschnittlicheKosten
		{
			get
			{
				// Recomputed when nothing is cached, while modified is true, or when
				// ZuordnMengeGeändert is set, which this class never resets.
				if(this.durchko == null || this.modified || this.ZuordnMengeGeändert)
				{
					return(this.durchko = this.GetKostenDurchschnitt());
				}

				return this.durchko;
			}
		}

		public Kostenobjekt KostenBerechnung()
		{
			if (this.MemberList != null)
			{
				// SetRessourcen runs first so KostenintensivsteRess and GünstigsteRessource match
				// the members at this call; an unset or unknown method, or a null MemberList,
				// yields an empty Kostenobjekt.
				this.SetRessourcen();
				if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
				{
					return this.GetKostenobjektHöchst();
				}
				else if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Niedrigster)
				{
					return this.GetKostenobjektNiedrigst();
				}
				else if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Durchschnitt)
				{
					return this.GetKostenDurchschnitt();
				}
				else
				{
					return new Kostenobjekt();
				}
			}
			else
			{
				return new Kostenobjekt();
			}
		}

		private Kostenobjekt GetKostenobjektHöchst()
		{
			// Seeded with the first member's cost; only a strictly greater cost replaces it, so
			// the first of equal maxima wins; no members gives an empty Kostenobjekt.
			Kostenobjekt kObj = null;
			foreach(IRessourcenInterface iri in this.MemberList)
			{
				if(kObj == null)
				{
					kObj = iri.Kostenobjekt;
				}

				if(iri.Kostenobjekt > kObj)
				{
					kObj = iri.Kostenobjekt;
				}

			}
			if(kObj == null)
			{
				return new Kostenobjekt();
			}
			else
			{
				return kObj;
			}
		}

		private Kostenobjekt GetKostenobjektNiedrigst()
		{
			// Mirror of GetKostenobjektHöchst with a strict less-than.
			Kostenobjekt kObj = null;
			foreach(IRessourcenInterface iri in this.MemberList)
			{
				if(kObj == null)
				{
					kObj = iri.Kostenobjekt;
				}
				if(iri.Kostenobjekt < kObj)
				{
					kObj = iri.Kostenobjekt;
				}

			}
			if(kObj == null)
			{
				return new Kostenobjekt();
			}
			else
			{
				return kObj;
			}
		}

		private Kostenobjekt GetKostenDurchschnitt()
		{
			// Sums members with Kostenobjekt addition, then divides each of the four components by
			// the member count: KostenFix 10 and 30 sum to 40 and average 20. With no members, the
			// empty object is returned undivided; MemberList must not be null.
			Kostenobjekt kObjTemp = new Kostenobjekt();
			Kostenobjekt durchschnittKostObj = new Kostenobjekt();

			foreach(IRessourcenInterface iri in this.MemberList)
			{
				kObjTemp = kObjTemp + iri.Kostenobjekt;
			}
			
			if(this.MemberList.Count > 0)
			{
				durchschnittKostObj.KostenFix = kObjTemp.KostenFix / this.MemberList.Count;
				durchschnittKostObj.KostenTA = kObjTemp.KostenTA / this.MemberList.Count;
				durchschnittKostObj.KostenTSLohn = kObjTemp.KostenTSLohn / this.MemberList.Count;
				durchschnittKostObj.KostenTSMasch = kObjTemp.KostenTSMasch / this.MemberList.Count;
			}

			return durchschnittKostObj;
		}

		/// <summary>
		/// Most and least expensive member from the last SetRessourcen run; they stay stale until
		/// KostenBerechnung runs again.
		/// </summary>
		private IRessourcenInterface kiRess = null;
		private IRessourcenInterface güRess = null;
		public IRessourcenInterface KostenintensivsteRess
		{
			get
			{
				return this.kiRess;
			}
		}
		public IRessourcenInterface GünstigsteRessource
		{
			get
			{
				return this.güRess;
			}
		}

		/// <summary>
		/// The base throws on get and set; SchichtModellSetID below returns 0 instead.
		/// </summary>
		public virtual int PoolSchichtModellSetID
		{
			set
			{
				throw new WindowsControlLibrary.FenvitoIllegalOperationException(Sprachtools.Translate("base implemtiert dies nicht"));
			}
			get
			{
				throw new WindowsControlLibrary.FenvitoIllegalOperationException(Sprachtools.Translate("base implemtiert dies nicht"));
			}
		}


		/// <summary>
		/// kiRess and güRess are cleared first and then filled from the current members.
		/// </summary>
		private void SetRessourcen()
		{
			kiRess = null;
			güRess = null;
			// Costs 5, 9, 5 give kiRess the 9 member and güRess the first 5 member, because ties
			// do not replace; an empty list leaves both null.
			foreach(IRessourcenInterface iri in this.MemberList)
			{
				if(kiRess == null)
				{
					kiRess = iri;
				}
				if(güRess == null)
				{
					güRess = iri;
				}
				if(iri.Kostenobjekt > kiRess.Kostenobjekt)
				{
					kiRess = iri;
				}
				if(iri.Kostenobjekt < güRess.Kostenobjekt)
				{
					güRess = iri;
				}
			}
		}

		/// <summary>
		/// Gibt RessourcenInterface gemaess Kostenberechnungsmethode zurück
		/// </summary>
		/// <param name="pool"></param>
		/// <returns></returns>
		protected IRessourcenInterface GetRessByKostenberechnungsMethode(DateTime startZeit, PoolBase pool)
		{
			if(pool != null)
			{
				IRessourcenInterface ri = null;
				// Departed Arbeitskraft members are skipped as in the fastest path; the result is
				// null if no eligible member remains or the method is none of the three.
				foreach(IRessourcenInterface iri in pool.MemberList)
				{

					if (iri is Arbeitskraft)
					{
						if (Arbeitskraft.ArbeitskraftAusgeschieden(iri.ID, startZeit) == true)
						{
							continue;
						}
					}

					if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
					{
						if(ri == null)
						{
							ri = iri;
						}
						if(ri != null)
						{
							if(iri.Kostenobjekt > ri.Kostenobjekt)
							{
								ri = iri;
							}
						}
					}
					else if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Niedrigster)
					{
						if(ri == null)
						{
							ri = iri;
						}
						if(ri != null)
						{
							if(iri.Kostenobjekt < ri.Kostenobjekt)
							{
								ri = iri;
							}
						}
					}
					else if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Durchschnitt)
					{
						if(ri == null)
						{
							ri = iri;
						}
						// For Durchschnitt, the first eligible member is returned at once with its
						// Kostenobjekt replaced by the pool average, which covers all members,
						// including skipped ones.
						ri.Kostenobjekt = this.GetKostenDurchschnitt();
						return ri;
					}
				}
				return ri;
			}
			else
			{
				return null;
			}
		}
		
		protected IRessourcenInterface GetRessByKostenberechnungsMethodeForMember(ArrayList memberlist)
		{
			if(memberlist != null)
			{
				IRessourcenInterface ri = null;
				IRessourcenInterface riForMember;
				// Same selection over BestFitMember entries, without a departure check, because
				// GetBestMemberForSchnellstPlanung has already filtered them.
				foreach(PoolBase.BestFitMember bestFitMember in memberlist)
				{
					riForMember = bestFitMember.Ressource;
					if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
					{
						if(ri == null)
						{
							ri = riForMember;
						}
						if(ri != null)
						{
							if(riForMember.Kostenobjekt > ri.Kostenobjekt)
							{
								ri = riForMember;
							}
						}
					}
					else if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Niedrigster)
					{
						if(ri == null)
						{
							ri = riForMember;
						}
						if(ri != null)
						{
							if(riForMember.Kostenobjekt < ri.Kostenobjekt)
							{
								ri = riForMember;
							}
						}
					}
					else if(this.KostenBerechnungsmethode == PoolKostenBerechnung.Durchschnitt)
					{
						if(ri == null)
						{
							ri = riForMember;
						}
						ri.Kostenobjekt = this.GetKostenDurchschnitt();
						return ri;
					}
				}
				return ri;
			}
			else
			{
				return null;
			}
		}

		#endregion

		#region Speichern und löschen

		public bool IsNew
		{
			get
			{
				return(this.isnew);
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		public void SetModified()
		{
			this.modified = true;
		}

		public void Reject()
		{
			// A new pool is deleted outright; an existing one only leaves edit mode and is marked
			// unmodified, with its fields not reloaded. History.Reject runs in both cases.
			if(this.isnew == true)
			{
				this.Delete();
			}
			else
			{
				this.LeaveEditmode();
				this.modified = false;
			}

			History.Reject();
		}

		public void Delete()
		{
			// QueryEditmode runs first, so a pool locked by another user throws before anything is
			// deleted; only the header row is deleted here, and a constraint violation reports
			// that the pool is still in use.
			QueryEditmode();
			try
			{
				dbConn.BeginTransaction();
				dbConn.DeleteRow("RessourcenHeader", "RessourcenHeaderID=" + this.headerID);
				dbConn.Commit();
				// History and flags change only after the commit succeeds.
				History.Delete();
				this.isnew = false;
				this.modified = false;
			}
			catch(WindowsControlLibrary.FenvitoConstraintException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Der Pool kann nicht gelöscht werden da er noch verwendet wird!"));
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		public void Save()
		{
			try
			{
				// Header update, pool update and rowLocker.Modify share one transaction; any
				// exception rolls back all three and is rethrown as ApplicationException carrying
				// only the message.
				dbConn.BeginTransaction();

				// header aktualisieren
				this.dbConn.UpdateValues("RessourcenHeader","RessourcenHeaderID = " + this.headerID,
					new WindowsControlLibrary.Parameter("aBezeichnung", this.bezeichnung),
					new WindowsControlLibrary.Parameter("RessourcenID", this.ID),
					new WindowsControlLibrary.Parameter("amatchCode", this.matchCode),
					new WindowsControlLibrary.Parameter("aNummer", this.Nummer),
					new WindowsControlLibrary.Parameter("eStatus", this.StatusRessource));

				// pool aktualisieren
				this.dbConn.UpdateValues("PoolRessourcen","PoolID = " + this.ID,
					new WindowsControlLibrary.Parameter("aBemerkung", this.Bemerkung),
					new WindowsControlLibrary.Parameter("eBerechnung", this.berechnungsmethode),
					new WindowsControlLibrary.Parameter("ePlanung", this.planungMethode),
					new WindowsControlLibrary.Parameter("eTyp", (int) this.poolTyp),
					new WindowsControlLibrary.Parameter("eResTyp", this.typID),
					new WindowsControlLibrary.Parameter("eResUnterTyp", this.untertypID));

				this.rowLocker.Modify();

				dbConn.Commit();
				// History.Save is reached only after a successful commit.
				History.Save();
				this.isnew = false;
				this.modified = false;
			}
			catch(WindowsControlLibrary.FenvitoDuplicateEntryException)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Die Poolnummer ist bereits vergeben!\nBitte wählen Sie eine andere aus!"));
			}
			catch(WindowsControlLibrary.FenvitoIllegalOperationException wciex)
			{
				dbConn.Rollback();
				throw new ApplicationException(wciex.Message);
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}
		#endregion

		#region Editmode-Verwaltung

		/// <summary>
		/// Verwaltung für gleichzeitige Bearbeitung / Editiermodus
		/// </summary>
		protected WindowsControlLibrary.DataRowLocker CreateRowVersionInfo()
		{
			return new WindowsControlLibrary.DataRowLocker(Benutzerverwaltung.User.Current,
				"RessourcenHeader", "RessourcenHeaderID", this.headerID);
		}
		/// <summary>
		/// Builds the same locker as the parameterless CreateRowVersionInfo; both need headerID set
		/// first.
		/// </summary>
		protected WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			return new WindowsControlLibrary.DataRowLocker(Benutzerverwaltung.User.Current,
				"RessourcenHeader", "RessourcenHeaderID", this.headerID);
		}
		/// <summary>
		/// Overload used by Load, carrying the version hash read from the header row.
		/// </summary>
		protected WindowsControlLibrary.DataRowLocker CreateRowVersionInfo(ulong versionHash)
		{
			return new WindowsControlLibrary.DataRowLocker(Benutzerverwaltung.User.Current,
				"RessourcenHeader", "RessourcenHeaderID", this.headerID, versionHash);
		}

		public bool QueryEditmode()
		{
			try
			{
				// Only a granted lock returns true and calls PoolManager.CreatePool with this id;
				// a lock held by another user becomes an ApplicationException naming that user.
				if (rowLocker.QueryEditmode())
				{
					Pool.PoolManager.CreatePool(this.ID);
					return true;
				}
				return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException emfex)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Pool kann nicht bearbeitet werden da er bereits von {0} bearbeitet wird",new object[] { emfex.User.VollName}));
			}
		}

		public void LeaveEditmode()
		{
			rowLocker.LeaveEditmode();
		}

		public bool Editiermodus
		{
			get
			{
				return this.rowLocker.Editiermodus;
			}
		}
		#endregion

		/// <summary>
		/// Both reference loaders throw in the base, so a subclass must override them before they
		/// are used.
		/// </summary>
		public virtual ArrayList ReferenzierteObjekteLaden()
		{
			throw new WindowsControlLibrary.FenvitoIllegalOperationException(Sprachtools.Translate("Base kann nix nachladen!"));
		}

		public virtual ArrayList ReferenziertePositionen
		{
			get
			{
				throw new WindowsControlLibrary.FenvitoIllegalOperationException(Sprachtools.Translate("Base kann nix nachladen!"));
			}
		}


		public PoolTyp PoolTyp
		{
			get 
			{ 
				return this.poolTyp;
			}
		}

		public WindowsControlLibrary.SpecialControls.StrukturTyp StrukturTyp
		{
			get
			{
				// Any type other than LohnPool maps to MaschinenPool here, whereas
				// IsHumanRessource throws for unknown types.
				if(this.poolTyp == PoolTyp.LohnPool)
				{
					return WindowsControlLibrary.SpecialControls.StrukturTyp.LohnPool;
				}
				else
				{
					return WindowsControlLibrary.SpecialControls.StrukturTyp.MaschinenPool;
				}
			}
		}

		public int RessourcenHeaderID
		{
			get
			{
				return this.headerID;
			}
		}


		public override PPS.Planung.Technologien.Zeitplanung.ZeitPlanungObjekt ZeitPlanungObjekt
		{
			get
			{
				throw new NotImplementedException(Sprachtools.Translate("Poolbase implementiert noch kein Zeitobjekt!"));
			}
		}

		public override ArrayList AbwesenheitListe
		{
			get
			{
				throw new NotImplementedException(Sprachtools.Translate("Poolbase implementiert noch keine Abwesendheitsliste!"));
			}
		}

		public int SchichtModellSetID
		{
			get
			{
				return 0;
			}
		}

		#region Membervariablen
		protected int poolID;
		protected int headerID;
		private Kostenobjekt k;
		/// <summary>
		/// Public flag read only by DurchschnittlicheKosten to force recomputation.
		/// </summary>
		public bool ZuordnMengeGeändert = false;
		private PPS.Planung.Technologien.Logging.HistoryLogHelper histLogHelper;
		#endregion

		#region Implementor von IRessourcenIterface

		public virtual Kostenobjekt GetNeueKostenAusStamm()
		{
			// Goes through Kostenobjekt, so each call recomputes the pool cost from the current
			// members.
			return this.Kostenobjekt;
		}
		#endregion
	}
}
