/*
 * Wraps one technology-position row in a FenvitoDataRow and exposes its columns as typed
 * properties, with lazily loaded links to the work step, the foreign-service assignment,
 * conditions, materials and assemblies. A position is created in one of three ways: as a new row
 * in a position collection's table, from a row already loaded, or as a copy of another position.
 * Each constructor stores the object back into its row's ObjektIndex column. Delete and SaveText
 * each run in their own transaction, which is rolled back on any exception, while Copy writes the
 * new position and its children step by step. The static helpers build a display path for a
 * position and, for one base article, check where its material assignments are still used before
 * repointing them.
 */
using System;
using System.Linq;
using System.Collections;
using System.Text;
using NPlot.Windows;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using PPS.Planung.Arbeitsgänge;
using Fenvito.Customizing;
using ZD = Fenvito.Dal;
using Fenvito.Interfaces;


namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Implements IDatabaseRow through Row, IsNew and IsModified, and ICustomizedRecord through ID
	/// and Data; almost all state lives in zdr, apart from the cached objects declared below.
	/// </summary>
	public class TechnologiePosition : IDatabaseRow, ITechnologiePosition, Fenvito.Customizing.ICustomizedRecord
	{
		#region KLASSEN-ATTRIBUTE
		/// <summary>
		/// Both start true for a new position and false for one built from a loaded row; the
		/// IDatabaseRow properties expose them without further logic.
		/// </summary>
		private bool isnew, ismodified;

		/// <summary>
		/// Cache for the Arbeitsgang getter; once set, it is returned without looking at
		/// KomponentID again.
		/// </summary>
		private Arbeitsgang aktArbeitsgang;
		/// <summary>
		/// Cached display string for PositionsString; it stays null until it is first read or set.
		/// </summary>
		private string posString;

		/// <summary>
		/// The wrapped row; almost every property reads or writes one of its columns, so most
		/// members throw if it is null.
		/// </summary>
		private FenvitoDataRow zdr;
		/// <summary>
		/// The three collections are created on first access by their getters, with this position
		/// as owner, and are replaced wholesale by their setters.
		/// </summary>
		private BedingungCollection bedingungCollection;
		private TechPosBaugruppenCollection bauGruppenCollection;
		private TechPosMaterialCollection materialCollection;

		/// <summary>
		/// Die verknüpfte Fremdleistungszuordnung
		/// nicht direkt ansprechen, diese wird nur für einen serverseitigen Cache verwendet
		/// Stattdessen immer die Eigenschaft FLTechPos verwenden.
		/// </summary>

		private FremdleistungTechPos flTechPos;

		/// <summary>
		/// Der Primärschlüssel der Zuordnung zur Fremdleistung
		/// </summary>
		private int flTechPosID;
		/// <summary>
		/// The owning technology, set only by the constructors; it is passed on whenever a
		/// FremdleistungTechPos is built for this position.
		/// </summary>
		private Technologie tech = null;
		#endregion

		#region OEFFENTLICHE KLASSEN-ATTRIBUTE


		public Technologie Technologie
		{
			get
			{
				return tech;
			}
		}

		/// <summary>
		/// Stored in column xUeberfuehrungsflag; new positions start at 0, and Copy carries the old
		/// value over.
		/// </summary>
		public int Überführungsflag
		{
			get
			{
				return this.zdr.GetInt32("xUeberfuehrungsflag");
			}
			set
			{
				this.zdr["xUeberfuehrungsflag"] = value;
			}
		}

		#region Haben sich die Attribute nach dem laden geändert?
		/// <summary>
		/// Change markers for callers; nothing in this class sets them, and ResetIsModAttribs
		/// clears them.
		/// </summary>
		public bool IsModMengeFix = false;
		public bool IsModMengeVar = false;
		public bool IsModPositionsNummer = false;
		public bool IsModIsOptional = false;
		public bool IsModBemerkung = false;
		public bool IsModBenötigteMenge = false;
		public bool IsModCanEigenleistung = false;
		public bool IsModCanFremdleistung = false;
		public bool IsModKalkulationssperre = false;
		public bool IsModFremdleistung = false;
		public bool IsModArbeitsgang = false;
		public bool IsModBearbeitungsmenge = false;
		public bool IsModZeitobjekt = false;
		public bool IsModAusschuss = false;
		public bool IsModFixeKosten = false;
		public bool IsModRessourcen = false;
		public bool IsModMaterialzuordnung = false;
		public bool IsModBaugruppen = false;
		public bool IsModFremdleistungsartikel = false;

		/// <summary>
		/// Sets all nineteen markers back to false; a flag added above must also be cleared here.
		/// </summary>
		public void ResetIsModAttribs()
		{
			IsModMengeFix = false;
			IsModMengeVar = false;
			IsModPositionsNummer = false;
			IsModIsOptional = false;
			IsModBemerkung = false;
			IsModBenötigteMenge = false;
			IsModCanEigenleistung = false;
			IsModCanFremdleistung = false;
			IsModKalkulationssperre = false;
			IsModFremdleistung = false;
			IsModArbeitsgang = false;
			IsModBearbeitungsmenge = false;
			IsModZeitobjekt = false;
			IsModAusschuss = false;
			IsModFixeKosten = false;
			IsModRessourcen = false;
			IsModMaterialzuordnung = false;
			IsModBaugruppen = false;
			IsModFremdleistungsartikel = false;
		}
		#endregion

		/// <summary>Fremdleistungsstammdaten zu dieser Technologieposition</summary>
		public FremdleistungTechPos FLTechPos
		{
			get
			{
				// A position not marked for foreign service never reports an assignment, even if
				// one exists in the table; GetFLTechPosAusDB reads it regardless of the flag.
				if (!this.CanFremdleistung)
				{
					return null;
				}
				// Lookup order: the cached object first, then a known ID, then a query by PosID.
				if (this.flTechPos != null)
				{
					return this.flTechPos;
				}
				if (this.flTechPosID != 0)
				{
					return this.flTechPos = new FremdleistungTechPos(this.tech, this.flTechPosID);
				}
				string query = "";
				query += "SELECT zuordnungID ";
				query += "FROM fremdleistungTechPosZuo ";
				query += "WHERE techPosID = " + this.PosID;
				// A result of 0 means there is no assignment; the field then stays 0 and flTechPos
				// stays null, so every later read repeats this query.
				this.flTechPosID = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query, null));
				if (this.flTechPosID != 0)
				{
					return this.flTechPos = new FremdleistungTechPos(this.tech, this.flTechPosID);
				}
				return this.flTechPos = null;
			}
			set
			{
				// Assigning null after CanFremdleistung has been cleared throws as well, so an
				// assignment must be detached while the flag is still set.
				if (!this.CanFremdleistung)
				{
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Einer nicht fremdfertigbaren Technologieposition kann kein Fremdleistungszuordnung zugewiesen werden!"));
				}
				this.flTechPos = value;
				// Keeps flTechPosID in step with the object, so the getter's ID branch agrees with
				// the cache.
				if (this.flTechPos == null)
				{
					this.flTechPosID = 0;
				}
				else
				{
					this.flTechPosID = this.flTechPos.ID;
				}
			}
		}

		/// <summary>Überprüft, ob in der Datenbank zu dieser Position Fremdleistungsstammdaten vorhanden sind. 
		/// Im Gegensatz zu FLTechposFremdleistungsstammdaten wird nur geprüft, ob in der Datenbank für diese
		/// Position ein FremdleistungsTechPos Objekt vorhanden ist.<br/>
		/// Wird um serverseitig FremdleistungsTechPos Objekte zu löschen, die niemals auf den Client gelangen können
		/// da sie nicht über FLTechPos abgerufen wurde (Buffer Löschen).</summary>
		/// <returns></returns>
		public FremdleistungTechPos GetFLTechPosAusDB()
		{
			// Returns the object FLTechPos has already cached; otherwise it neither checks
			// CanFremdleistung nor caches what it finds.
			if (this.flTechPos != null)
			{
				return this.flTechPos;
			}

			string query = "";
			query += "SELECT zuordnungID ";
			query += "FROM fremdleistungTechPosZuo ";
			query += "WHERE techPosID = " + this.PosID;
			// This local shadows the field, so flTechPosID keeps its old value and each call
			// builds a new FremdleistungTechPos.
			int flTechPosID = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(query, null));
			if (flTechPosID != 0)
			{
				return new FremdleistungTechPos(this.tech, flTechPosID);
			}
			return null;
		}

		/// <summary>
		/// Null-ID falls der Langtext nicht gesetzt ist.
		/// </summary>
		public int TextID
		{
			get { return zdr.GetNullsafeInt("TextID"); }
		}

		#region IDatabaseRow Member

		/// <summary>
		/// Die gekapselte Datenbankzeile
		/// </summary>
		public FenvitoDataRow Row
		{
			set { zdr = value; }
			get { return zdr; }
		}

		/// <summary>
		/// neue Technologie wurde hinzugefügt, oder gelesene Technologie gelöscht
		/// </summary>
		public bool IsNew
		{
			set { isnew = value; }
			get { return isnew; }
		}

		/// <summary>
		/// Die Technologie wurde geändert
		/// </summary>
		public bool IsModified
		{
			set { ismodified = value; }
			get { return ismodified; }
		}

		#endregion

		/// <summary>
		/// Liest den verknüpften Arbeitsgang
		/// </summary>
		public PPS.Planung.Arbeitsgänge.Arbeitsgang Arbeitsgang
		{
			get
			{
				// Any load failure is swallowed and reported as null; BearbeitungsMenge and ToString
				// then leave the work step's values out.
				try
				{
					// The cached work step wins; a KomponentID of 0 means no linked work step,
					// otherwise the step is loaded through GetArbeitsgangCached and kept here.
					if (aktArbeitsgang != null)
						return aktArbeitsgang;

					if (KomponentID != 0)
						return aktArbeitsgang = PPS.Planung.Arbeitsgänge.Arbeitsgang.GetArbeitsgangCached(KomponentID);

					return null;

				}
				catch (Exception)
				{
					return null;
				}
			}
					
			// Setting the work step leaves KomponentID unchanged; Copy therefore sets both.
			set { aktArbeitsgang = value; }
		}

		/// <summary>
		/// laden und setz von Posnummer
		/// </summary>
		public int PositionsNummer
		{
			get
			{
				return zdr.GetInt32("Posnummer");
			}

			set
			{
				// Like Bemerkung, Langtext and Kurztext, this setter silently does nothing when
				// there is no row, whereas the other setters would throw.
				if (zdr != null)
				{

					zdr["Posnummer"] = value;
				}

			}
		}

		/// <summary>
		/// laden und setz von Flag bIsOptional
		/// </summary>
		public bool IsOptional
		{
			set
			{
				zdr["bIsOptional"] = value;
			}
			get
			{
				return zdr.GetBoolean("bIsOptional");
			}
		}

		/// <summary>
		/// laden und setz des Positionsnummerstrings
		/// </summary>
		public string PositionsString
		{
			set
			{
				posString = value;
			}
			get
			{
				// Computed once from PositionsNummer, so 3 gives "3"; later changes to
				// PositionsNummer do not reach it until the field is set again.
				if (posString == null)
					posString = this.PositionsNummer.ToString();
				return posString;
			}
		}

		/// <summary>
		/// laden und setzen der (Fremd)Menge 
		/// </summary>
		public WertEinheit BenötigteMenge
		{

			get
			{
				// The stored amount is paired with the unit of the work step's Bearbeitungsmenge;
				// without a work step it reads null, even when a value is stored.
				if (this.BearbeitungsMenge != null)
				{
					return new WertEinheit(zdr.GetDecimal("fpBenoetigteMenge"), this.BearbeitungsMenge.AktEinheit);
				}
				return null;
			}

			set
			{
				// Negative amounts are rejected before the row is touched; null is stored as 0.
				if (value != null && value.Wert < 0)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es sind keine negativen Mengen zulässig."));

				if (value == null)
				{
					this.zdr["fpBenoetigteMenge"] = (decimal)0;
					return;
				}
				this.zdr["fpBenoetigteMenge"] = value.Wert;

			}
		}

		/// <summary>
		/// Liest die möglichen Mengeneinheiten
		/// </summary>
		public WertEinheit BearbeitungsMenge
		{
			get
			{
				// Null when the work step is missing or fails to load, because the Arbeitsgang
				// getter swallows the error.
				return this.Arbeitsgang != null ? this.Arbeitsgang.Bearbeitungsmenge : null;
			}
		}

		/// <summary>
		/// laden und setzen der Menge (variabler Anteil)
		/// für FLN als Anzahl Umfänge notwendig
		/// </summary>
		public decimal MengeVar
		{
			get
			{
				return zdr.GetDecimal("fpMengeVar");
			}

			set
			{
				// Zero is allowed; a negative value raises a translated ApplicationException and
				// leaves the column unchanged.
				if (value < 0)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es sind keine negativen Mengen zulässig."));

				zdr["fpMengeVar"] = value;


			}

		}

		/// <summary>
		/// laden und setzen der Menge (fixer Anteil)
		/// </summary>
		public decimal MengeFix
		{

			get
			{
				return zdr.GetDecimal("fpMengeFix");
			}

			set
			{
				// Same rule as MengeVar: a negative value throws before the column is written.
				if (value < 0)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Es sind keine negativen Mengen zulässig."));

				zdr["fpMengeFix"] = value;


			}

		}

		/// <summary>
		/// laden und setzen der internen Bemerkung zu der Technologie
		/// </summary>
		public string Bemerkung
		{
			set
			{
				if (zdr != null)
				{
					zdr["Bemerkung"] = value;
				}
			}
			get
			{
				return zdr.GetString("Bemerkung");
			}
		}

		/// <summary>
		/// laden und setzen des Langtexts
		/// </summary>
		public string Langtext
		{
			set
			{
				if (zdr != null)
				{
					zdr["aLangtext"] = value;
				}
			}
			get
			{
				return zdr.GetString("aLangtext");
			}
		}

		/// <summary>
		/// laden und setzen des Kurztexts
		/// </summary>
		public string Kurztext
		{
			set
			{
				if (zdr != null)
				{
					zdr["aKurztext"] = value;
				}
			}
			get
			{
				return zdr.GetString("aKurztext");
			}
		}


		/// <summary>
		/// Liest die ID der Technologieposition
		/// </summary>
		public int PosID
		{
			get
			{
				// None of the constructors here sets PositionID; Copy calls newCollection.Update
				// before it reads this for the new position.
				return zdr.GetInt32("PositionID");
			}
		}

		/// <summary>
		/// laden und setzen der ID des verknüpften Arbeitsgangs
		/// </summary>
		public int KomponentID
		{
			// A value of 0 is treated as "no work step" by the Arbeitsgang getter and by Delete.
			get { return zdr.GetNullsafeInt("KomponentID"); }
			set { zdr["KomponentID"] = value; }
		}

		/// <summary>
		/// laden und setzen des Kalkulationssperre-Flags
		/// </summary>
		public bool Kalkulationssperre
		{
			set
			{
				zdr["bKalkSperre"] = value;

			}
			get
			{
				return zdr.GetBoolean("bKalksperre");


			}
		}

		/// <summary>
		/// laden und setzen des CanEigenleistung-Flags
		/// </summary>
		public bool CanEigenleistung
		{
			set
			{
				zdr["bCanEigen"] = value;
			}
			get
			{
				return zdr.GetBoolean("bCanEigen");
			}
		}

		/// <summary>
		/// laden und setzen des CanFremdleistung-Flags
		/// </summary>
		public bool CanFremdleistung
		{
			set
			{
				zdr["bCanFremd"] = value;
			}
			get
			{
				return zdr.GetBoolean("bCanFremd");
			}
		}

		/// <summary>
		/// laden und setzen der BedingungCollection
		/// </summary>
		public BedingungCollection BedingungCollection
		{
			get
			{
				if (bedingungCollection != null)
				{
					return bedingungCollection;
				}
				bedingungCollection = new BedingungCollection(this);

				return bedingungCollection;
			}
			set
			{
				bedingungCollection = value;
			}
		}

		/// <summary>
		/// laden und setzen der zugehörigen MaterialCollection
		/// </summary>
		public TechPosMaterialCollection MaterialCollection
		{
			get
			{
				if (materialCollection != null)
				{
					return materialCollection;
				}
				materialCollection = new TechPosMaterialCollection(this);

				return materialCollection;
			}
			set
			{
				materialCollection = value;
			}
		}

		/// <summary>
		/// laden und setzen der zugehörigen BaugruppenCollection
		/// </summary>
		public TechPosBaugruppenCollection BaugruppenCollection
		{
			get
			{
				if (bauGruppenCollection != null)
				{
					return bauGruppenCollection;
				}
				bauGruppenCollection = new TechPosBaugruppenCollection(this);

				return bauGruppenCollection;

			}
			set
			{
				bauGruppenCollection = value;
			}
		}

		public int ParentTechnologieID
		{
			get
			{
				// Ties the position to its technology; the first constructor sets it from tech.ID,
				// and Copy sets it again from newTech.ID.
				return this.Row.GetInt32("TechnologieID");
			}
			set
			{
				this.Row["TechnologieID"] = value;
			}

		}

		#endregion

		#region FUNKTIONEN

		/// <summary>
		/// Both fields are taken from User.Current when the object is built; the row constructor
		/// does not refresh dbConn, and SaveText refills it if it is null.
		/// </summary>
		private User user = User.Current;
		private DB_Connection dbConn = User.Current.Datenbankverbindung;
		public TechnologiePosition(TechnologiepositionCollection techPosColl, Technologie tech)
		{
			this.dbConn = User.Current.Datenbankverbindung;
			this.tech = tech;
			// Adds a fresh row to the collection's table and stores this object in the row's
			// ObjektIndex column, so the row leads back to its wrapper.
			this.zdr = techPosColl.Table.AddDataRow();
			this.zdr[this.zdr.ObjektIndex] = this;


			//Verknüpfung mit übergeordneter Technologie
			this.ParentTechnologieID = tech.ID;

			//Technologieposition noch ohne ID und noch nicht gespeichert
			this.isnew = true;
			// A new position counts as unsaved and modified until it is stored.
			this.ismodified = true;

			//Standardwerte setzen
			this.CanEigenleistung = false;
			this.CanFremdleistung = false;
			this.zdr["fpMengeFix"] = (decimal)0; //Damit später IntegerDBNull.Value funktioniert!

			this.zdr["fpMengeVar"] = (decimal)0;
			this.zdr["fpBenoetigteMenge"] = 0;
			IsOptional = false;
			Kalkulationssperre = false;
			PositionsNummer = 0;
			// Bemerkung starts as an empty text converted to RTF, not as an empty string.
			Bemerkung = WindowsControlLibrary.Converter.ConvertTextToRtf("");

			this.Überführungsflag = 0;

		}

		/// <summary>
		/// Diesen Konstruktor benutzt die Datenbank, um ein fertiges Objekt zu erstellen.
		/// </summary>
		/// <param name="row"></param>
		public TechnologiePosition(FenvitoDataRow row, Technologie tech)
		{
			this.zdr = row;
			// Registers this wrapper in the existing row, as the first constructor does, but sets
			// no defaults.
			this.zdr[this.zdr.ObjektIndex] = this;
			this.tech = tech;
			//Technologieposition mit ID und gespeichert
			this.isnew = false;
			this.ismodified = false;

		}

		/// <summary>
		/// Kopiert Positionen für einen neuen Auftrag (Copy-Konstruktor)
		/// </summary>
		/// <param name="copyPos">Die zu kopierende Technologieposition </param>
		public TechnologiePosition(TechnologiePosition copyPos, Technologie tech) : this(tech.Positioncollection, tech)
		{
			// The chained constructor has already added a row to tech.Positioncollection and set
			// the defaults; only the values below are taken from copyPos.
			this.tech = tech;

			this.MengeFix = copyPos.MengeFix;
			this.MengeVar = copyPos.MengeVar;

			// The work-step object is shared with copyPos by reference, and KomponentID is not set
			// here.
			this.Arbeitsgang = copyPos.Arbeitsgang;

			this.Bemerkung = copyPos.Bemerkung;
			// If copyPos has no work step, its BenötigteMenge reads null and 0 is stored.
			this.BenötigteMenge = copyPos.BenötigteMenge;


			this.CanEigenleistung = copyPos.CanEigenleistung;
			this.CanFremdleistung = copyPos.CanFremdleistung;

			// Assigns the same collection instance, so both positions then refer to one
			// BedingungCollection.
			this.BedingungCollection = copyPos.BedingungCollection;
		}

		/// <summary>
		/// diese Funktion löscht diese Technologieposition
		/// </summary>		
		public void Delete(bool fürAuftrag)
		{
			try
			{
				// Removing the position and deleting the work step happen in one transaction; any
				// exception rolls it back and is rethrown as an ApplicationException carrying only
				// the original message.
				this.dbConn.BeginTransaction();
				// Captured before the row is deleted, so the linked work step can still be found
				// afterwards.
				int komponentID = this.KomponentID;
				// Without fürAuftrag the row is marked deleted in its table; with it, the position
				// is removed directly by a DELETE on techPosition using PosID.
				if (!fürAuftrag)
				{
					this.zdr.Delete();
				}
				else
				{
					User.Current.Datenbankverbindung.nonquery("DELETE FROM techPosition WHERE PositionID = " + this.PosID);
				}
				if (komponentID != 0)
				{
					// The work step is loaded fresh by ID, taken out of edit mode and then
					// deleted.
					PPS.Planung.Arbeitsgänge.Arbeitsgang agg = new PPS.Planung.Arbeitsgänge.Arbeitsgang(komponentID);

					agg.LeaveEditmode();
					agg.Delete();
				}

				this.dbConn.Commit();
			}
			catch (Exception ex)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Löscht BaugruppenPositionen, MaterialPositionen und Arbeitsgang der Techpos
		/// Davon benötigt Sekretär unabhängig von der Einbettungstiefe Gebrauch.
		/// </summary>
		public void DeleteMaterialBaugruppenRessourcen()
		{

			// The step i--, i++ leaves i at 0, so each pass removes the current first element; the
			// loop ends only once Remove has brought Count down to 0. The same pattern is used for
			// materials and resources below.
			for (int i = 0; i < this.BaugruppenCollection.Count; i--, i++)
			{
				BaugruppenPosition bgp = this.BaugruppenCollection[i];
				this.BaugruppenCollection.Remove(bgp, true);
			}
			for (int i = 0; i < this.MaterialCollection.Count; i--, i++)
			{
				MaterialPosition mp = this.MaterialCollection[i];
				this.MaterialCollection.Remove(mp, true);
			}

			// Needs a linked work step, since this.Arbeitsgang must not be null here; the work
			// step's own-work resources are removed one by one at index 0.
			for (int i = 0; i < this.Arbeitsgang.Eigenleistung.Ressourcen.Count; i--, i++)
			{
				PPS.Planung.Arbeitsgänge.EigenleistungRessourcen eigenlR = (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen)this.Arbeitsgang.Eigenleistung.Ressourcen[i];
				this.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(eigenlR);
			}
		}

		public TechnologiePosition Copy(TechnologiePosition oldTechPos, TechnologiepositionCollection newCollection, Technologie newTech, bool fürAuftrag)
		{
			// Builds the copy as a fresh row in newCollection; oldTechPos is the source, not this
			// instance.
			TechnologiePosition newTechPos = new TechnologiePosition(newCollection, newTech);

			// The work step is copied with CopyForAuftrag and KomponentID points at the copy, so
			// the old and new positions do not share a work step; oldTechPos must have a work step
			// for this line to succeed.
			newTechPos.Arbeitsgang = oldTechPos.Arbeitsgang.CopyForAuftrag();
			newTechPos.KomponentID = newTechPos.Arbeitsgang.ID;

			newTechPos.Bemerkung = oldTechPos.Bemerkung;
			newTechPos.ParentTechnologieID = newTech.ID;
			newTechPos.PositionsNummer = oldTechPos.PositionsNummer;
			newTechPos.PositionsString = oldTechPos.PositionsString;
			newTechPos.MengeFix = oldTechPos.MengeFix;
			newTechPos.MengeVar = oldTechPos.MengeVar;
			newTechPos.IsOptional = oldTechPos.IsOptional;
			newTechPos.Kalkulationssperre = oldTechPos.Kalkulationssperre;
			newTechPos.BenötigteMenge = oldTechPos.BenötigteMenge;
			newTechPos.CanEigenleistung = oldTechPos.CanEigenleistung;
			newTechPos.CanFremdleistung = oldTechPos.CanFremdleistung;
			newTechPos.Überführungsflag = oldTechPos.Überführungsflag;

			// Stores the collection before anything below reads newTechPos.PosID, which the
			// foreign-service link, the text row, the ID map, the child collections and the
			// price-request copy all use.
			newCollection.Update();



			// Only a source position marked for foreign service that has an existing assignment
			// gets a new FremdleistungTechPos, saved at once, along with a copy of its discounts
			// keyed by the old and new position IDs.
			if (oldTechPos.CanFremdleistung && oldTechPos.FLTechPos != null)
			{

				FremdleistungTechPos newFLTechPos = new FremdleistungTechPos(newTech);
				// Verknüpfte Fremdleistungsstammdaten kopieren.
				newFLTechPos.ArtikelNummer = oldTechPos.FLTechPos.ArtikelNummer;
				newFLTechPos.ArtikelBezeichnung = oldTechPos.FLTechPos.ArtikelBezeichnung;
				newFLTechPos.ArtikelBemerkung = oldTechPos.FLTechPos.ArtikelBemerkung;
				newFLTechPos.TechPosID = newTechPos.PosID;

				newFLTechPos.Save();
				ArtikelModul.Rabatte.RabattCollection.TechnologiePositionsRabatteKopieren(oldTechPos.PosID, newTechPos.PosID);


			}

			// An empty long text is skipped; otherwise SaveText(true) inserts a new TechPosText
			// row instead of updating an existing one.
			if (oldTechPos.Langtext != "")
			{
				newTechPos.Langtext = oldTechPos.Langtext;
				newTechPos.SaveText(true);
			}
			// Records the old-to-new PosID pair on newCollection, so references can be remapped
			// after a whole technology has been copied.
			newCollection.TechPOsIDCopyTable.Add(oldTechPos.PosID, newTechPos.PosID);

			foreach (BaugruppenPosition oldBaugruppenPosition in oldTechPos.BaugruppenCollection)
			{
				BaugruppenPosition newbgpos = new BaugruppenPosition(newTechPos, newTechPos.ParentTechnologieID, oldBaugruppenPosition); //erstmal ohne Eltern
			}
			// Update receives the new PosID and fürAuftrag; the material update below gets only
			// the PosID.
			newTechPos.BaugruppenCollection.Update(newTechPos.PosID, fürAuftrag);

			foreach (MaterialPosition oldMaterialPosition in oldTechPos.MaterialCollection)
			{
				MaterialPosition mp = new MaterialPosition(newTechPos, newTechPos.ParentTechnologieID, oldMaterialPosition);
			}
			newTechPos.MaterialCollection.Update(newTechPos.PosID);

			foreach (BedingungPosition oldBedingungsPos in oldTechPos.BedingungCollection)
			{
				BedingungPosition bedPos = new BedingungPosition(oldBedingungsPos, newTechPos.BedingungCollection, newTechPos.PosID);
				// Each old condition is mapped to its copy in newCollection.BedingungIDsTable.
				newCollection.BedingungIDsTable.Add(oldBedingungsPos, bedPos);
			}
			//erkanntes FL Menü kopieren

			FremdleistungPreisanfrage.CopyTechposition(oldTechPos.ID, newTechPos.ID);

			return newTechPos;
		}

		/// <summary>
		/// Speichert den Langtext
		/// </summary>
		public void SaveText(bool copy)
		{
			if (this.dbConn == null)
				this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			try
			{
				dbConn.BeginTransaction();
				// Null texts are written as a single space, and the replacement also stays in the
				// row.
				if (this.Langtext == null)
				{
					this.Langtext = " ";
				}
				if (this.Kurztext == null)
				{
					this.Kurztext = " ";
				}

				// A copy or a new position inserts a TechPosText row; otherwise the existing row
				// with this PositionID is updated.
				if (copy || isnew)
				{
					dbConn.InsertValues_ID("TechPosText", new Parameter("aLangtext", this.Langtext), new Parameter("aKurzText", this.Kurztext), new Parameter("PositionID", this.PosID));
				}
				else
				{
					dbConn.UpdateValues("TechPosText", "PositionID =" + this.PosID, new Parameter("aLangtext", this.Langtext), new Parameter("aKurzText", this.Kurztext));
				}
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				this.dbConn.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}



		/// <summary>
		/// Stringdarstellung von diesem TechPosRecord
		/// </summary>
		/// <returns>String von diesem TechPosRecord</returns>
		public override string ToString()
		{
			string str = "";
			// Example: an optional position with MengeVar 2.5 and two configured decimals starts
			// with "OPTIONAL, variable Menge: 2.50; ", where the decimal separator follows the
			// current culture.
			if (this.IsOptional) str += "OPTIONAL, ";
			// The formatting uses the configured number of decimal places for quantities.
			// Without a work step the quantities that need it stay empty.
			str += "variable Menge: " + this.MengeVar.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; " +
				"fixe Menge: " + this.MengeFix.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; " +
				"ben. Menge: " + this.BenötigteMenge?.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; " +
				"Ausbr.Menge: " + this.BearbeitungsMenge?.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);


			// The own-work block needs CanEigenleistung and a loaded work step; each time value is
			// printed only when it is not null.
			if (this.CanEigenleistung && this.Arbeitsgang != null)
			{
				str += "\nEIGENLEISTUNG:\n";
				if (this.Arbeitsgang.Eigenleistung.Zeitobjekt.TA != null)
					str = str + "TA: " + this.Arbeitsgang.Eigenleistung.Zeitobjekt.TA.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; ";
				if (this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch != null)
					str = str + "TS-Masch: " + this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSMasch.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + "; ";
				if (this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn != null)
					str = str + "TS-Lohn: " + this.Arbeitsgang.Eigenleistung.Zeitobjekt.TSLohn.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);

			}
			// The foreign-service block goes through FLTechPos, so it may query the database; the
			// remark is converted to plain text and shown only when it is non-empty.
			if (this.CanFremdleistung && this.FLTechPos != null)
			{

				str += "\nFremdleistung:\n";
				str = str + "Nummer: " + this.FLTechPos.ArtikelNummer + ", Bezeichnung: " + this.FLTechPos.ArtikelBezeichnung;
				var bem = WindowsControlLibrary.Converter.ConvertToTextIfNot(this.FLTechPos.ArtikelBemerkung);
				if (bem != "")
					str = str + "\nBemerkung: " + bem;
			}
			return str;
		}
		#endregion

		#region ICustomizedRecord Member

		/// <summary>
		/// Mir einem bestehenden TechnologiePosition Objekt kann auch SetCustomizing auf Schema aufgerufen werden.
		/// </summary>
		public int ID
		{
			// Customizing identifies this record by PosID.
			get { return this.PosID; }
		}

		Record _customizing;
		public IData Data
		{
			get
			{
				// The customizing record for the Techposition schema table is created on first
				// access and then reused.
				if (_customizing == null)
				{
					_customizing = new Fenvito.Customizing.Record(this, ZD.Schema.Tables.Techposition);
				}
				return _customizing;
			}
		}

		#endregion


		public static string GetPfad(int techposID)
		{
			string s = "";
			// The position ID is looked up together with its technology; with no match, the result
			// is an empty string.
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT t.technologieid, t.atechnologienummer, tp.posnummer FROM technologie t JOIN Techposition tp ON tp.technologieid = t.technologieid AND tp.positionid = " + techposID))
			{
				if (reader.Read())
				{
					// Starts with the position's own step, for example "Tech. T-1, Pos. 3", then
					// passes s by reference to Technologie.GetPfad with the technology ID, which
					// may extend it.
					s = "Tech. " + reader.GetString("aTechnologienummer") + ", Pos. " + reader.GetString("posnummer");
					Technologie.GetPfad(reader.GetInt32("technologieid"), ref s);
				}
			}
			return s;
		}

		/// <summary>
		/// Prüft, ob die aktuelle Technologieposition eine Position enthält, welche mit Kundenbeistellung angelegt wurde
		/// </summary>
		/// <returns></returns>
		public bool CheckTechPosaufKBS()
		{
			// Uses a new material collection for this position instead of the cached
			// MaterialCollection; returns true at the first customer-supplied material and false
			// when there is none.
			TechPosMaterialCollection tpColl = new TechPosMaterialCollection(this);
			foreach (MaterialPosition posMat in tpColl)
			{
				if (posMat.IsKundenbeistellung)
				{
					return true;
				}
			}


			return false;
		}

		/// <summary>
		/// Checks every material assignment whose variant belongs to basisartikelID and repoints
		/// those assignments and the matching production-order positions. Any failed check throws
		/// an ApplicationException before either UPDATE runs.
		/// </summary>
		public static void MaterialAusAbgeschlossenenFAlöschen(int basisartikelID)
		{

			string fehlerMsgApplicationException = Fenvito.Globalization.Sprachtools.Translate("Der Artikel wird noch von nicht abgeschlossenen Fertigungsaufträgen verwendet.");

			string fehlerMsgBottomUpApplicationException = Fenvito.Globalization.Sprachtools.Translate("Der Artikel wird noch in mindestens einer Technologie verwendet.");

			string fehlerMsgBottomUp2ApplicationException = Fenvito.Globalization.Sprachtools.Translate("Der Artikel wird noch in mindestens einer Baugruppe verwendet.");

			System.Collections.ArrayList mngSpeicher = new ArrayList();
			System.Collections.ArrayList bottomup = new ArrayList();
			string sql =
				"SELECT t.technologieid,t.dateVeraendertAm,t.kopienummer,f.estatus,tpmz.techposmatzuordnungid "
				+ "FROM techposmatzuordnung tpmz "
				+ "JOIN technologie t ON tpmz.obertechnologieid = t.technologieid "
				+ "LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid "
				+ "WHERE tpmz.variantenid IN (SELECT variantenid FROM varianten WHERE basisartikelid = " + basisartikelID + ") "
				+ "ORDER BY tpmz.obertechnologieid";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (reader.Read())
				{
					// A row whose technology has kopienummer 0 aborts at once, as does a linked
					// production order whose status is not Abgeschlossen.
					if (reader.GetInt32("kopienummer") == 0)
					{
						throw new ApplicationException(fehlerMsgBottomUpApplicationException);
					}
					if (!reader.IsDBNull("estatus"))
					{
						if (reader.GetInt32("estatus") != (int)Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
						{
							throw new ApplicationException(fehlerMsgApplicationException);
						}
					}

					// Each assignment ID is collected once, since the LEFT JOIN can repeat an
					// assignment for several production orders.
					if (!mngSpeicher.Contains(reader.GetInt32("techposmatzuordnungid")))
					{
						mngSpeicher.Add(reader.GetInt32("techposmatzuordnungid"));
					}
					// Rows without a production order also seed the bottom-up walk through the
					// technologies that embed this one.
					if (reader.IsDBNull("estatus"))
					{
						//Wenn die Technologie keinen Status "abgeschlossen" hat werden die Hierachieststufen darüber bestimmt.
						bottomup.Add(new BaugruppenTechnologieEntry(reader.GetInt32("technologieid"), reader.GetDateTime("dateVeraendertAm")));
					}
				}
			}



			// No assignment matched, so there is nothing to update.
			if (mngSpeicher.Count == 0)
			{
				return; //Keine Änderungen notwendig.
			}

			// Builds IN lists from the collected IDs; for IDs 5 and 9 the material update ends
			// with "IN(5,9)". Both statements run only after the walk below has finished without
			// throwing.
			string updateMaterialZuordnung =
					"UPDATE techposmatzuordnung "
					+ "SET variantenid=1, bdirektartikel=1 "
					+ "WHERE techposmatzuordnungid IN(" + (int)mngSpeicher[0];

			string updateFAPos =
				"UPDATE fertigungsauftragsposition "
				+ "SET komponentenid = 1 WHERE etyp=6 AND techposmatid IN(" + (int)mngSpeicher[0];

			for (int i = 1; i < mngSpeicher.Count; i++)
			{
				updateMaterialZuordnung = updateMaterialZuordnung + "," + (int)mngSpeicher[i];
				updateFAPos = updateFAPos + "," + (int)mngSpeicher[i];
			}


			updateMaterialZuordnung = updateMaterialZuordnung + ")";
			updateFAPos = updateFAPos + ")";

			//Wenn die Technologie, ein Fertigungsauftrag oder eine abgeschlossene Technologie dazwischen geschaltet ist: 
			//Update auf eine andere Technologie

			for (int i = 0; i < 50 && bottomup.Count > 0; i++) //i dient nur als Absturzbremse
			{
				// Each pass moves the entries one embedding level up, for at most 50 passes; the
				// walk stops when no entry advanced or the list is empty.
				bool istWeitereEinbettendeTechnologieVorhanden = false;

				// Finds the technologies that embed the current levels, ordered by embedded
				// technology ID, so the reader rows and the bottomup entries can be walked side by
				// side.
				string sqlBottomUp =
					"SELECT DISTINCT tpmz.obertechnologieid, tp.posnummer, t.aTechnologienummer, t.kopienummer, tpmz.technologieid, f.estatus "
					+ "FROM techposmatzuordnung tpmz "
					+ "JOIN technologie t on t.technologieid = tpmz.obertechnologieid "
					+ "AND tpmz.technologieid IN " + LetzteEinbettendeTechnologien(bottomup) + " "
					+ "LEFT JOIN fertigungsauftrag f ON f.technologieid = t.technologieid "
					+ "JOIN techposition tp on tpmz.techposid = tp.positionId "
					+ "ORDER BY tpmz.technologieid";

				using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlBottomUp))
				{
					int j = 0;
					while (reader.Read() && j < bottomup.Count)
					{
						if (!reader.IsDBNull("estatus"))
						{
							if (reader.GetInt32("estatus") != (int)Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen)
							{
								throw new ApplicationException(fehlerMsgApplicationException);
							}
						}
						int curtech = reader.GetInt32("technologieid");

						// Merge step: entries whose current level is below the row's embedded
						// technology have no further embedding rows and are dropped. Example: with
						// entries at levels 12 and 40 and a first row for 40, the entry at 12 is
						// removed.
						while (curtech > ((BaugruppenTechnologieEntry)bottomup[j]).LetzteEinbettendeTechnologie)
						{            //Bei reinen Technologieänderungen kann es sein, dass noch immer Elemente in der BottomUp liste enthalten sind
							bottomup.RemoveAt(j);
							if (j >= bottomup.Count) break;
						}
						if (j >= bottomup.Count) break;

						BaugruppenTechnologieEntry bgtes = (BaugruppenTechnologieEntry)bottomup[j];
						// A matching row prefixes the entry's path with its step and lifts the
						// entry to the embedding technology, and a kopienummer of 0 there aborts
						// with the assembly message; a row below the entry's level is skipped
						// without advancing j.
						if (curtech >= bgtes.LetzteEinbettendeTechnologie)
						{
							string step = "Tech. " + reader.GetString("aTechnologienummer") + ", Pos. " + reader.GetString("posnummer");
							if (bgtes.Pfad == "")
							{
								bgtes.Pfad = step;
							}
							else
							{
								bgtes.Pfad = step + " / " + bgtes.Pfad;
							}
							bgtes.LetzteEinbettendeTechnologie = reader.GetInt32("obertechnologieid");
							if (reader.GetInt32("kopienummer") == 0)
							{
								throw new ApplicationException(fehlerMsgBottomUp2ApplicationException);
							}

							j++;
							istWeitereEinbettendeTechnologieVorhanden = true;

						}
					}
				}

				if (!istWeitereEinbettendeTechnologieVorhanden || bottomup.Count == 0)
				{
					break;
				}

				// The merge above needs bottomup in the order ComparerEinbettendeTechnologie
				// produces, so the list is re-sorted after each pass.
				bottomup.Sort(BaugruppenTechnologieEntry.ComparerEinbettendeTechnologie);
			}//next i
			// The first statement sets variantenid and bdirektartikel to 1 on the collected
			// assignments; the second sets komponentenid to 1 on production-order positions with
			// etyp 6 that reference them.
			User.Current.Datenbankverbindung.nonquery(updateMaterialZuordnung);
			User.Current.Datenbankverbindung.nonquery(updateFAPos);
		}


		/// <summary>
		/// Hilfsfunktion, gibt die Arrylist mit den ID´s der Technologien als String dargestellt zurück. 
		/// </summary>
		/// <param name="bgtes"></param>
		private static string LetzteEinbettendeTechnologien(ArrayList bgtes)
		{
			// Renders the entries' current levels as an SQL IN list, so levels 12 and 40 give
			// "(12,40)"; null or empty input gives "(0)", which keeps the statement syntactically
			// valid.
			if (bgtes == null || bgtes.Count == 0)
			{
				return "(0)";
			}

			string str = "(" + ((BaugruppenTechnologieEntry)bgtes[0]).LetzteEinbettendeTechnologie;

			for (int i = 1; i < bgtes.Count; i++)
			{
				str = str + "," + ((BaugruppenTechnologieEntry)bgtes[i]).LetzteEinbettendeTechnologie;
			}
			return str + ")";
		}


		/// <summary>
		/// Pairs an old position ID with an old condition ID; neueTechPosID starts at 0 until it is
		/// filled in.
		/// </summary>
		public class BedingungIDZuordnung
		{
			public int alteTechPosID;
			public int neueTechPosID;

			public int altBedID;

			public BedingungIDZuordnung(int alteTechPosID, int altBedID)
			{
				this.alteTechPosID = alteTechPosID;
				this.altBedID = altBedID;
				this.neueTechPosID = 0;

			}
		}
	}

}
