/*
 * Represents one costing record in table Kalkulation that belongs to a technology. It loads a row
 * by ID, by running number or as the current calculation of a technology, keeps the header values
 * in fields, and writes them back with Save, which also saves every quantity tier of the
 * KalkulationCollection kc in the same transaction. Cost switches, the costing scheme and the
 * scrap option are packed as bits into the one integer kostenoptionen, which is stored in the
 * KostenOptionen column. Editing is guarded by a DataRowLocker: QueryEditmode takes the row lock,
 * LeaveEditmode releases it, and Delete runs between the two. Static helpers rewrite the bAktuell
 * flag across the calculations of a technology, the copy methods duplicate header and tiers, the
 * tiers on a thread-pool worker behind a progress dialog, and KalkulationInWaWi rewrites the
 * Fertigungskosten rows from the tiers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;
using NPlot.Windows;

using Fenvito.Dal;


namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// summary of Kalkulation
	/// </summary>
	public class Kalkulation : WindowsControlLibrary.ILockableDatensatz
	{
		#region übernommene KalkOptions

		/// <summary>materialkosten werden kalkuliert </summary>
		private const int MATERIALKOSTEN = 0x1;
		/// <summary>lohnkosten werden kalkuliert </summary>
		private const int LOHNKOSTEN = 0x2;
		/// <summary>fremdleistungskosten werden kalkuliert</summary>
		private const int FREMDLEISTUNGSKOSTEN = 0X4;
		/// <summary>maschinenkosten werden kalkuliert </summary>
		private const int MASCHINENKOSTEN = 0x8;
		/// <summary>
		/// Covers every bit a scheme value can use: OR-ing the scheme constants gives 0x2E0, which
		/// is 0xE0 from the 0x20 to 0xE0 group plus 0x200. The cost flags 0x1 to 0x8 and the scrap
		/// flag 0x100 lie outside it, so masking with it isolates the scheme. C# constants may
		/// refer to constants declared later, so the order of declaration here does not matter.
		/// </summary>
		private const int KALKSCHEMAMASKE =
			BILLIGSTER_ANBIETER | //					0x20
			FESTER_ERANBIETER |		//				0x40
			LAGER_DURCHSCHNITT |	 //				0x60
			HAUPT_LIEFERANT |		 //				0x80
			MINIMALE_LIEFERZEIT |  //				0xA0
			EKP_DURCHSCHNITT |		//				0xC0
			EKP_MANUELL |			    //			0xE0
			EKP_EINGESTELLT;		   //        0x200
		
		/// <summary>
		/// Scheme values below 0x200 are combinations of the bits 0x20, 0x40 and 0x80, not single
		/// bits; 0x60, for example, contains both 0x20 and 0x40. They are therefore read and
		/// written as a whole field through KALKSCHEMAMASKE and never tested one bit at a time.
		/// </summary>
		private const int BILLIGSTER_ANBIETER	=	0x20;	
		private const int FESTER_ERANBIETER		=	0x40;	
		private const int LAGER_DURCHSCHNITT	=	0x60;	
		private const int HAUPT_LIEFERANT		=	0x80;	
		private const int MINIMALE_LIEFERZEIT	=	0xA0;	
		private const int EKP_DURCHSCHNITT		=	0xC0;	
		private const int EKP_MANUELL			    =	0xE0;	
		/// <summary>
		/// Uses its own bit 0x200, which lies above the scrap flag 0x100.
		/// </summary>
		private const int EKP_EINGESTELLT		  =	0x200;
		
		#endregion

		#region Ausschussberechnung
		/// <summary>
		/// 0x100
		/// </summary>
		public const int AUSSCHUSSNACHPRODMENGE = 0x100;
		#endregion


		#region Felder
		/// <summary>
		/// deleted is set only by Delete after the row is removed. modified is set by SetModified
		/// and by the parameterless constructor and is cleared after a successful save. isnew tells
		/// Save to insert when kalkID is not yet valid, and tells Reject to go through Delete.
		/// </summary>
		private bool deleted;
		private bool modified;
		private bool isnew;
		/// <summary>
		/// Row lock on Kalkulation/KalkulationsID. Only the parameterless, int and string
		/// constructors, and the constructors that chain to them, create it, so Editiermodus,
		/// QueryEditmode and SaveKalkulationSchema need an object built along one of those paths.
		/// </summary>
		private WindowsControlLibrary.DataRowLocker rowLocker;

		private int kalkID;
		private string bezeichnung;
		private int nummer;
		private Technologie aktTech;
		private Benutzerverwaltung.User bearbeiter;
		/// <summary>
		/// Holds the quantity tiers (KalkMengenStaffel). Save iterates over it and saves each tier,
		/// so it must be set before Save runs.
		/// </summary>
		private KalkulationCollection kc; 
		private decimal faktorRess;
		private decimal faktorPers;
		private decimal faktorFremd;
		private decimal faktorMat;
		/// <summary>
		/// Loaded on the first read of KalkulationsGrundlagen and kept afterwards; later database
		/// changes are not picked up by this object.
		/// </summary>
		private System.Collections.ArrayList kalkulationsGrundlagen;
		private WindowsControlLibrary.WertEinheit losgröße;
		

		/// <summary>
		/// Mirrors the bAktuell column: true marks the current calculation of its technology.
		/// </summary>
		private bool status;

		private PPSEinrichtung einrichtung;
		private WindowsControlLibrary.FenvitoDate zuletztKalkuliertAm;
    private WindowsControlLibrary.FenvitoDate zuletztInWawiÜbernommen;
		/// <summary>
		/// Print option bits, stored in xDruckoption. The parameterless constructor takes them from
		/// the setup's KalkDruckOptionen.
		/// </summary>
		private int druckFlags;

		private WindowsControlLibrary.MehrsprachenText langtext;

		/// <summary>
		/// Bit field: 0x1 material, 0x2 labour, 0x4 external work, 0x8 machine costs, the scheme
		/// bits under KALKSCHEMAMASKE, and 0x100 for scrap by production quantity. The default 15
		/// is 0x1|0x2|0x4|0x8, so all four cost kinds are on and no scheme is set.
		/// </summary>
		private int kostenoptionen = 15;

		#endregion

		#region Properties
		public WindowsControlLibrary.MehrsprachenText LangText
		{
			get
			{
				return langtext;
			}
			set
			{
				langtext = value;
			}
		}

		/// <summary>
		/// Empty by default, so a fresh object writes an empty string to Staffelnummer rather than
		/// null.
		/// </summary>
		string staffelnummer = "";
		public string Staffelnummer
		{
			get
			{
				return staffelnummer;
			}
			set
			{
				staffelnummer = value;
			}
		}

		public System.Collections.ArrayList KalkulationsGrundlagen
		{
			get
			{
        // The first access runs one query for all kalkAGGrundlagen rows of this calculation, in
        // ascending ID order, and wraps each ID in a KalkAGGrundlagen bound to this object. An
        // empty result leaves an empty list, which is cached just like a filled one, so the query
        // never runs again for this instance.
        if(kalkulationsGrundlagen == null)
        {
          kalkulationsGrundlagen = new ArrayList();
          	string sqlsKAG = "SELECT kalkAGGrundlagenID FROM kalkAGGrundlagen WHERE kalkulationID = " + ID + " ";
            sqlsKAG += "ORDER BY kalkAGGrundlagenID ASC";
            WindowsControlLibrary.Data.FenvitoDataTable tblKAG = 
              new WindowsControlLibrary.Data.FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, sqlsKAG);
									
            while(!tblKAG.EOF)
            {
              kalkulationsGrundlagen.Add(
                new PPS.Planung.Technologien.Kalkulation2.Datenklassen.KalkAGGrundlagen(
                  this, 
                  tblKAG.GetInt32("kalkAGGrundlagenID")
                )
              ); 
              tblKAG.Next();
            }
        }
				return kalkulationsGrundlagen;
			}
		}




		public WindowsControlLibrary.WertEinheit Losgröße
		{
			get
			{
				return losgröße;
			}
			set
			{
				losgröße = value;
			}
		}

		public int DruckFlags
		{
			get
			{
				return druckFlags;
			}
			set
			{
				druckFlags = value;
			}
		}

		public PPSEinrichtung Einrichtung
		{
			get
			{
				// Fetched once through PPSEinrichtung.GetEinrichtung and cached for the lifetime
				// of this object.
				if(einrichtung == null)
				{
					einrichtung = PPSEinrichtung.GetEinrichtung();
				}
				return einrichtung;
			}
		}

		/// <summary>
		/// Replaced as a whole by Copy, CopyTo and KalCollCopy; Save and the copy worker iterate
		/// whatever instance is set here.
		/// </summary>
		public KalkulationCollection KalkulationCollection
		{
			get
			{
				return kc;
			}
			set
			{
				kc = value;
			}
		}

		/// <summary>
		/// Read-only from outside; it is set by the constructors and by Copy.
		/// </summary>
		public Technologie AktuelleTechnologie
		{
			get
			{
				return aktTech;
			}
		}
		public Benutzerverwaltung.User Bearbeiter
		{
			get
			{
				return bearbeiter;
			}
			set
			{
				bearbeiter = value;
			}
		}

		public decimal FaktorFremdleistung
		{
			get
			{
				return faktorFremd;
			}
			set
			{
				faktorFremd = value;
			}
		}

		public decimal FaktorRessourcen
		{
			get
			{
				return faktorRess;
			}
			set
			{
				faktorRess = value;
			}
		}

		public decimal FaktorPersonal
		{
			get
			{
				return faktorPers;
			}
			set
			{
				faktorPers = value;
			}
		}

		public decimal FaktorMaterial
		{
			get
			{
				return faktorMat;
			}
			set
			{
				faktorMat = value;
			}
		}

		#region Kalkulationsschema
		/// <summary>
		/// Materialkosten -> Ja/Nein
		/// </summary>
		public Boolean MaterialKosten
		{
			get
			{
				// True only when bit 0x1 is set. The default 15 gives true; after the setter
				// receives false, 15 & ~0x1 leaves 14 and the getter returns false.
				return ((kostenoptionen & MATERIALKOSTEN) == MATERIALKOSTEN);
			}
			set
			{
				// Setting or clearing changes only bit 0x1; the scheme, the scrap bit and the
				// other cost bits stay as they are.
				if(value)
				{
					kostenoptionen =
						kostenoptionen | MATERIALKOSTEN;
				}
				else
				{
					kostenoptionen=
						kostenoptionen& (~MATERIALKOSTEN);
				}
			}
		}

		///<summary>
		/// Lohnkosten -> Ja/Nein
		///</summary>
		public Boolean LohnKosten
		{
			get
			{
				// Same pattern as MaterialKosten for bit 0x2: 15 & 0x2 is 2, so the default reads
				// true.
				return ((kostenoptionen & LOHNKOSTEN) == LOHNKOSTEN);
			}
			set
			{
				if(value)
				{
					kostenoptionen = kostenoptionen | LOHNKOSTEN;
				}
				else
				{
					kostenoptionen = kostenoptionen & (~LOHNKOSTEN);
				}
			}
		}

		/// <summary>
		/// Fremdleistungskosten -> Ja/Nein
		/// </summary>
		public Boolean FremdleistungsKosten
		{
			get
			{
				// Bit 0x4, read and written like the other cost flags.
				return ((kostenoptionen & FREMDLEISTUNGSKOSTEN) == FREMDLEISTUNGSKOSTEN);
			}
			set
			{
				if(value)
				{
					kostenoptionen = kostenoptionen | FREMDLEISTUNGSKOSTEN;
				}
				else
				{
					kostenoptionen= kostenoptionen & ~FREMDLEISTUNGSKOSTEN;
				}
			}
		}

		/// <summary>
		/// Maschinenkosten -> Ja/Nein
		/// </summary>
		public Boolean MaschinenKosten
		{
			get
			{
				// Bit 0x8, the highest of the four cost flags below the scheme bits.
				return ((kostenoptionen & MASCHINENKOSTEN) == MASCHINENKOSTEN);
			}
			set
			{
				if(value)
				{
					kostenoptionen = kostenoptionen | MASCHINENKOSTEN;
				}
				else
				{
					kostenoptionen= kostenoptionen & (~MASCHINENKOSTEN);
				}
			}
		}

		/// <summary>
		/// Gibt das Kalkulationsschema zurück
		/// </summary>
		/// <returns>PPSEinrichtungKalkSchema</returns>
		public PPSEinrichtungKalkSchema GetPPSKalkulationsSchema()
		{
			// Example: kostenoptionen 0x6F (cost flags 15 plus scheme 0x60) & 0x2E0 gives 0x60,
			// which matches LAGER_DURCHSCHNITT. Values are compared as a whole, so a field holding
			// two OR-ed schemes, such as 0x220, matches nothing and falls through to Unbekannt. So
			// does 0, when no scheme was ever set.
			int i = KALKSCHEMAMASKE & kostenoptionen;
			if(i == EKP_MANUELL)
			{
				return PPSEinrichtungKalkSchema.EKPManuell;
			}
			else if(i == EKP_EINGESTELLT)
			{
					return PPSEinrichtungKalkSchema.EKP;
			}
			else if(i == FESTER_ERANBIETER)
			{
				return PPSEinrichtungKalkSchema.FesterAnbieter;
			}
			else if(i == BILLIGSTER_ANBIETER)
			{
				return PPSEinrichtungKalkSchema.BilligsterAnbieter;
			}
			else if(i == LAGER_DURCHSCHNITT)
			{
				return PPSEinrichtungKalkSchema.Lagerdurchschnitt;
			}
			else if(i == HAUPT_LIEFERANT)
			{
				return PPSEinrichtungKalkSchema.Hauptlieferant;
			}
			else if(i == MINIMALE_LIEFERZEIT)
			{
				return PPSEinrichtungKalkSchema.MinimaleLieferzeit;
			}
			else if(i == EKP_DURCHSCHNITT)
			{
				return PPSEinrichtungKalkSchema.EKPDurchschnitt;
			}
			else
			{
				return PPSEinrichtungKalkSchema.Unbekannt;
			}
		}

		/// <summary>
		/// Setzt das Kalkulationsschema anhand im PPSEinrichtung hinterlegten Schema
		/// </summary>
		/// <param name="schema">PPSEinrichtungKalkSchema</param>
		public void SetPPSKalkulationsSchema(PPSEinrichtungKalkSchema schema)
		{
			// Every scheme bit is cleared first, so the new value replaces the old one instead of
			// being OR-ed into it. Without this, switching from 0x60 to 0x80 would leave 0xE0,
			// which reads back as EKPManuell.
			kostenoptionen = kostenoptionen & ~KALKSCHEMAMASKE;

      			
			// Unbekannt, or any value not listed here, leaves the scheme bits cleared, and
			// GetPPSKalkulationsSchema then returns Unbekannt.
			if(schema == PPSEinrichtungKalkSchema.BilligsterAnbieter)
			{
				kostenoptionen = kostenoptionen | BILLIGSTER_ANBIETER;
			}
			else if(schema == PPSEinrichtungKalkSchema.EKPManuell)
			{
				kostenoptionen = kostenoptionen | EKP_MANUELL;
			}
			else if(schema == PPSEinrichtungKalkSchema.EKP)
			{
				kostenoptionen = kostenoptionen | EKP_EINGESTELLT;
			}
			else if(schema == PPSEinrichtungKalkSchema.FesterAnbieter)
			{
				kostenoptionen = kostenoptionen | FESTER_ERANBIETER;
			}
			else if(schema == PPSEinrichtungKalkSchema.Lagerdurchschnitt)
			{
				kostenoptionen = kostenoptionen | LAGER_DURCHSCHNITT;
			}
			else if(schema == PPSEinrichtungKalkSchema.Hauptlieferant)
			{
				kostenoptionen = kostenoptionen | HAUPT_LIEFERANT;
			}
			else if(schema == PPSEinrichtungKalkSchema.MinimaleLieferzeit)
			{
				kostenoptionen = kostenoptionen | MINIMALE_LIEFERZEIT;
			}
			else if(schema == PPSEinrichtungKalkSchema.EKPDurchschnitt)
			{
				kostenoptionen = kostenoptionen | EKP_DURCHSCHNITT;
			}
		}
		#endregion 

		#region AusschussBerechnung
		/// <summary>
		/// Eigenschaft für die Nettoausschussberechnung wenn die Produktionsmenge größer als der Gutteile ist
		/// </summary>

		public bool AusschussNachProduktionsmenge
		{
			get
			{				
				// Bit 0x100 lies outside KALKSCHEMAMASKE, so SetPPSKalkulationsSchema never
				// changes it.
				return ((kostenoptionen & AUSSCHUSSNACHPRODMENGE)==AUSSCHUSSNACHPRODMENGE);
			}
			set
			{
				if(value)
				{
					kostenoptionen = kostenoptionen | AUSSCHUSSNACHPRODMENGE;
				}
				else
				{
					kostenoptionen = kostenoptionen & ~AUSSCHUSSNACHPRODMENGE;
				}

			}
		}
		#endregion
		
		/// <summary>
		/// Status -> Aktuelle Kalkulation
		/// </summary>
		public bool Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}
		/// <summary>
		/// 0 until a row has been inserted; afterwards it is the KalkulationsID used in every
		/// update and delete.
		/// </summary>
		public int ID
		{
			get
			{
				return kalkID;
			}
		}
		/// <summary>
		/// The running number drawn through Laufnummer for rows created by the parameterless
		/// constructor. It stays 0 for objects built with the Technologie/User constructor, which
		/// draws no number.
		/// </summary>
		public int Nummer
		{
			get 
			{
				return nummer;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew = value;
			}
		}

		/// <summary>
		/// Set by SetModified. Cleared by Save, SaveKalkulationSchema, a successful Delete and
		/// Reject.
		/// </summary>
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public bool Editiermodus
		{
			get
			{
				// Delegates to the row lock, so it throws a NullReferenceException on objects
				// whose constructor did not create one.
				return rowLocker.Editiermodus;
			}
		}

		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		/// <summary>
		/// letzte Übernahme in die WaWi
		/// </summary>
		public WindowsControlLibrary.FenvitoDate ZuletztInWawiÜbernommen
		{
			get
			{
				return zuletztInWawiÜbernommen;
			}
		}

		/// <summary>
		/// letzte Kalkulation
		/// </summary>
		public WindowsControlLibrary.FenvitoDate ZuletztKalkAm
		{
			get
			{
				return zuletztKalkuliertAm;
			}
      set
      {
        zuletztKalkuliertAm = value;
      }
		}
		#endregion

		private WindowsControlLibrary.DataRowLocker CreateDataRowLocker()
		{
			// Locks by table name, key column and the current kalkID. It must therefore be created
			// once kalkID holds the real row ID, which is why the parameterless constructor calls
			// it only after the insert.
			return new WindowsControlLibrary.DataRowLocker(
				Benutzerverwaltung.User.Current,
				"Kalkulation", "KalkulationsID", kalkID);
		}

		/// <summary>
		/// Fordert den Editiermode für den Datensatz an 
		/// </summary>
		/// <returns>true wenn editspeerre gesetzt werden konnte</returns>
		public bool QueryEditmode()
		{
			try
			{
				// A false result means the lock was refused without an exception. An
				// EditmodeFailedException becomes instead a translated ApplicationException that
				// names the user holding the lock.
				if(rowLocker.QueryEditmode())
				{
					return true;
				}
				return false;
			}
			catch(WindowsControlLibrary.EditmodeFailedException e)
			{
				throw new ApplicationException(
					Fenvito.Globalization.Sprachtools.Translate("Die Kalkulation kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird" , 
						e.User.VollName));
			}
		}

		/// <summary>
		/// Gibt den Editiermode für den Datensatz wieder frei
		/// </summary>
		public void LeaveEditmode()
		{
			// The null check lets objects without a lock call it, as Reject and the finally block
			// of Delete do.
			if(rowLocker!=null)
			{
				rowLocker.LeaveEditmode();
			}
		}

		/// <summary>
		/// Zero for all four factors is what the parameterless constructor inserts, unless the
		/// factors are changed afterwards and saved.
		/// </summary>
		private void InitDefaultValues()
		{
			// Defaultwerte wegen evtl. Überschreibung
			FaktorRessourcen = 0.00M;
			FaktorPersonal = 0.00M;
			FaktorMaterial = 0.00M;
			FaktorFremdleistung = 0.00M;
		}

		/// <summary>
		/// Builds a bare instance with no row, lock, collection or user; only field defaults apply,
		/// such as kostenoptionen 15 and an empty Staffelnummer. Save on it throws because no
		/// technology is set.
		/// </summary>
		public Kalkulation(bool leerobject)
		{
		}

		/// <summary>
		/// Creates the row right away. In one transaction it draws the next running number, applies
		/// the setup's print options and costing scheme, inserts the header and takes the row lock.
		/// On success isnew is cleared because the row now exists. Any failure rolls back and is
		/// rethrown as an ApplicationException that carries only the message.
		/// </summary>
		public Kalkulation()
		{
			bearbeiter = Benutzerverwaltung.User.Current;
			isnew = true;
			modified = true;

			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				// The next running number for Kalkulation is derived from the Nummer column and
				// then stored back with SetNummer before the insert.
				nummer = Convert.ToInt32(WindowsControlLibrary.Laufnummer.GetLaufendeNummer(
					"Kalkulation",
          Fenvito.Dal.Schema.Tables.Kalkulation,
          Fenvito.Dal.Schema.Tables.Kalkulation.Nummer));

        WindowsControlLibrary.Laufnummer.SetNummer(nummer.ToString(), "Kalkulation");

				Status = true;
				druckFlags = (int)PPSEinrichtung.GetEinrichtung().KalkDruckOptionen;
				SetPPSKalkulationsSchema(PPSEinrichtung.GetEinrichtung().GetPPSKalkulationsSchema());
				InitDefaultValues();
				// kalkID is still 0 when it is passed as KalkulationsID, and the ID returned by
				// InsertValues_ID replaces it. No TechnologieID is written here; the constructor
				// that chains here and Copy set the technology and call Save afterwards.
				kalkID = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID(
					"Kalkulation",
					new WindowsControlLibrary.Parameter("KalkulationsID", kalkID),
					new WindowsControlLibrary.Parameter("Nummer", nummer),
					new WindowsControlLibrary.Parameter("baktuell", Status),
					new WindowsControlLibrary.Parameter("fpPersonalFaktor", FaktorPersonal),
					new WindowsControlLibrary.Parameter("fpMaterialFaktor", FaktorMaterial),
					new WindowsControlLibrary.Parameter("fpMaschinenFaktor", FaktorRessourcen),
					new WindowsControlLibrary.Parameter("fpFremdFaktor", FaktorFremdleistung),
					new WindowsControlLibrary.Parameter("Staffelnummer", this.Staffelnummer),
					new WindowsControlLibrary.Parameter("KostenOptionen", this.kostenoptionen));

				// The lock is created only now, after kalkID holds the inserted ID, and it is
				// taken inside the transaction. An EditmodeFailedException from QueryEditmode
				// therefore also rolls back the insert; a false result does not stop the commit.
				rowLocker = CreateDataRowLocker();
				QueryEditmode();

				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				this.isnew = false;
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Runs the parameterless constructor first, so the row, the number and the lock already
		/// exist. This body then attaches the technology and copies its scrap option (the setup's
		/// option when tech is null), its drawing number as Bezeichnung and its lot size. It builds
		/// an empty tier collection and saves. Because isnew is false, Save updates the row
		/// inserted by this() instead of inserting a second one.
		/// </summary>
		public Kalkulation(Technologie tech, bool isnew) :
			this()
		{
			aktTech = tech;
			if(tech != null)
			{
				AusschussNachProduktionsmenge = tech.AusschussNachProduktionsmenge;
			}
			else
			{
				AusschussNachProduktionsmenge = Einrichtung.AusschussNachProduktionsmenge;
			}
			if(tech != null)
			{
				bezeichnung = tech.BasisArtikel.Zeichnungsnummer;
				losgröße = tech.Losgröße;
			}
			kc = new KalkulationCollection(this);
			this.isnew = false;
			// The scheme is applied after the scrap bit was set. SetPPSKalkulationsSchema touches
			// only the scheme bits, so the scrap choice survives.
			SetPPSKalkulationsSchema(PPSEinrichtung.GetEinrichtung().GetPPSKalkulationsSchema());
			Save();
		}

		/// <summary>
		/// Loads an existing row without locking it. QueryEditmode has to be called before any
		/// editing. Throws FenvitoRecordNotFoundException when the ID does not exist.
		/// </summary>
		public Kalkulation(int id)
		{
			bearbeiter = Benutzerverwaltung.User.Current;
			using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM Kalkulation WHERE KalkulationsID = " + id.ToString()))
			{
				if(!r.Read())
				{
					throw new WindowsControlLibrary.FenvitoRecordNotFoundException(
						Fenvito.Globalization.Sprachtools.Translate("Die Kalkulation wurde nicht gefunden!"));
				}
				else
				{
					// The ID is taken from the argument; the string constructor reads it from the
					// row instead.
					kalkID = id;

					if(!r.IsDBNull("BearbeiterID"))
					{
						bearbeiter = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current, r.GetInt32("BearbeiterID"));
					}

					// A TechnologieID that IsValidID rejects leaves aktTech null, and Save then
					// refuses to write this object.
					int techID = r.GetNullsafeInt("TechnologieID");
					if(WindowsControlLibrary.DatensatzToolkit.IsValidID(techID))
					{
						aktTech = new Technologie(techID);
					}

					bezeichnung = r.GetString("aBezeichnung");
					nummer		= r.GetInt32("Nummer");
					faktorFremd = r.GetDecimal("fpFremdFaktor");
					faktorMat = r.GetDecimal("fpMaterialFaktor");
					faktorPers = r.GetDecimal("fpPersonalFaktor");
					faktorRess = r.GetDecimal("fpMaschinenFaktor");

					zuletztKalkuliertAm = r.GetFenvitoDate("dateLetzteKalk");

					Status = r.GetBoolean("bAktuell");
					zuletztInWawiÜbernommen = r.GetFenvitoDate("dateZuletztInWawI");

					int iLangText=r.GetNullsafeInt("LangTextID");
					if(WindowsControlLibrary.DatensatzToolkit.IsValidID(iLangText))
					{
						LangText=new WindowsControlLibrary.MehrsprachenText(Benutzerverwaltung.User.Current,iLangText );
					}

					rowLocker = CreateDataRowLocker();

					losgröße = WindowsControlLibrary.WE.GetWertEinheit(r, "losgroesse");

					druckFlags = r.GetInt32("xDruckoption");
					// One assignment restores the cost flags, the scheme and the scrap bit
					// together.
					this.kostenoptionen = r.GetInt32("KostenOptionen");
					this.Staffelnummer = r.GetString("Staffelnummer");
				}
				kc = new KalkulationCollection(this);
			}
		}

		/// <summary>
		/// Loads by running number instead of by ID. Convert.ToInt32 throws a FormatException for
		/// text that is not a number, empty text included, and turns null into 0. TechnologieID is
		/// not read here, so AktuelleTechnologie stays null and Save on this object throws.
		/// </summary>
		public Kalkulation(string nummer)
		{
			bearbeiter = Benutzerverwaltung.User.Current;
			using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM Kalkulation WHERE nummer = " + Convert.ToInt32(nummer)))
			{
				if(!r.Read())
				{
					throw new WindowsControlLibrary.FenvitoRecordNotFoundException(
						Fenvito.Globalization.Sprachtools.Translate("Die Kalkulation wurde nicht gefunden!"));
				}
				else
				{
					if(!r.IsDBNull("BearbeiterID"))
					{
						bearbeiter = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current, r.GetInt32("BearbeiterID"));
					}
					kalkID = r.GetInt32("kalkulationsID");
					bezeichnung = r.GetString("aBezeichnung");
					this.nummer = r.GetInt32("Nummer");
					faktorFremd = r.GetDecimal("fpFremdFaktor");
					faktorMat = r.GetDecimal("fpMaterialFaktor");
					faktorPers = r.GetDecimal("fpPersonalFaktor");
					faktorRess = r.GetDecimal("fpMaschinenFaktor");
					zuletztKalkuliertAm = r.GetFenvitoDate("dateLetzteKalk");
					Status = r.GetBoolean("bAktuell");
          zuletztInWawiÜbernommen = r.GetFenvitoDate("dateZuletztInWawI");
					kostenoptionen = r.GetInt32("KostenOptionen");
					this.Staffelnummer = r.GetString("Staffelnummer");
					druckFlags = r.GetInt32("xDruckoption");
					int iLangText=r.GetNullsafeInt("LangTextID");
					if(WindowsControlLibrary.DatensatzToolkit.IsValidID(iLangText))
					{
						LangText=new WindowsControlLibrary.MehrsprachenText(Benutzerverwaltung.User.Current,iLangText );
					}

					rowLocker = CreateDataRowLocker();

					losgröße = WindowsControlLibrary.WE.GetWertEinheit(r, "losgroesse");
				}
				kc = new KalkulationCollection(this);
			}
		}

		/// <summary>
		/// Spezieller Konstruktor mit Nutzung einer bereits geöffneten und verknüpften 
		/// Technologie
		/// </summary>
		/// <param name="tech"></param>
		/// <param name="id"></param>
		public Kalkulation(Technologie tech, int id) :
			this(id)
		{
			// Replaces the Technologie that this(id) built from TechnologieID with the caller's
			// instance, so the caller and this calculation share one object.
			aktTech = tech;
		}

		/// <summary>
		/// Konstruktor analog Konstruktor mit Technologie damit ID für Kalk übernommen wird
		/// vor allem auch für Kalkulation hinzufügen
		/// </summary>
		/// <param name="tech"></param>
		public Kalkulation(Technologie tech, Benutzerverwaltung.User bearbeiter)
		{
			// Builds a new calculation that has no row yet and inserts it through Save. Unlike the
			// parameterless constructor, it draws no running number and creates no row lock.
			aktTech = tech;
			if(tech != null)
			{
				AusschussNachProduktionsmenge = tech.AusschussNachProduktionsmenge;
			}
			else
			{
				AusschussNachProduktionsmenge = Einrichtung.AusschussNachProduktionsmenge;
			}
			// The lot size comes from the technology when it has one; otherwise it is a quantity
			// of 1 in the unit returned by Einheiten.GetEinheitByID.
			if(tech != null && tech.Losgröße != null)
			{
				losgröße = tech.Losgröße;
			}
			else
			{
				losgröße = new WertEinheit(1, Einheiten.GetEinheitByID(BILLIGSTER_ANBIETER));
			}
			this.bearbeiter = bearbeiter;
			isnew = true;
			Status = true;
			InitDefaultValues();
			// This collection is built from the technology, unlike the plain
			// KalkulationCollection(this) of the loading constructors.
			kc = new KalkulationCollection(tech, this);
			// With isnew true and kalkID 0, Save inserts the row and stores the new ID.
			Save();
		}

		/// <summary>
		/// Kalkulation der mit der Technologie verknüpft ist
		/// Konstruktor benötigt Technologie als übergabeparameter
		/// </summary>
		/// <param name="tech">Technologie</param>
		public Kalkulation(Technologie tech)
		{
			aktTech = tech;

			if(tech != null)
			{
				AusschussNachProduktionsmenge = tech.AusschussNachProduktionsmenge;
			}
			else
			{
				AusschussNachProduktionsmenge = Einrichtung.AusschussNachProduktionsmenge;
			}

			// Selects the current calculation (bAktuell = 1) of the technology. tech.ID is read
			// here, so a null tech ends in a NullReferenceException.
			string sql = "Select * " +
				"from Kalkulation " +
				"where TechnologieID = " + tech.ID + " " +
				"and bAktuell = 1";

			using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if(!r.Read())
				{
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine gültige Kalkulation gefunden!"));
				}
				else
				{
					// More than one row breaks the rule of one current calculation per technology.
					// The caller gets an ApplicationException asking them to contact the
					// administrator, and none of the fields below are loaded.
					if(r.Rows > 1)
					{
						throw new ApplicationException(
							Fenvito.Globalization.Sprachtools.Translate("Es wurde mehr als eine gültige/aktuelle Kalkulation gefunden!\n" +
							"Bitte wenden Sie sich an Ihren Administrator!"));
					}
					// A BearbeiterID of 0 leaves bearbeiter null; unlike the other loaders, this
					// constructor does not default it to the current user.
					if(r.GetNullsafeInt("BearbeiterID")!=0)
					{
						bearbeiter = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current, r.GetInt32("BearbeiterID"));
					}
					kalkID = r.GetInt32("KalkulationsID");
					bezeichnung = r.GetString("aBezeichnung");
					nummer = r.GetInt32("Nummer");
					faktorFremd = r.GetDecimal("fpFremdFaktor");
					faktorMat = r.GetDecimal("fpMaterialFaktor");
					faktorPers = r.GetDecimal("fpPersonalFaktor");
					faktorRess = r.GetDecimal("fpMaschinenFaktor");
					Status = r.GetBoolean("bAktuell");
					zuletztInWawiÜbernommen =r.GetFenvitoDate("dateZuletztInWawI");
					zuletztKalkuliertAm = r.GetFenvitoDate("dateletzteKalk");
					losgröße = WindowsControlLibrary.WE.GetWertEinheit(r, "losgroesse");
					kostenoptionen = r.GetInt32("KostenOptionen");
					this.Staffelnummer =  r.GetString("Staffelnummer");
					druckFlags = r.GetInt32("xDruckoption");

					kc = new KalkulationCollection(this);

					int iLangText=r.GetNullsafeInt("LangTextID");
					if(WindowsControlLibrary.DatensatzToolkit.IsValidID(iLangText))
					{
						LangText=new WindowsControlLibrary.MehrsprachenText(Benutzerverwaltung.User.Current,iLangText );
					}
				}
			}
			// Replaces the collection built inside the reader block with one built from the
			// technology.
			kc = new KalkulationCollection(tech, this);
		}

		/// <summary>
		/// Returns fpek from the first row found for the given technology position and variant, or
		/// 0 when nothing matches. With several matches, the order in which the database returns
		/// the rows decides which price is used.
		/// </summary>
		public decimal GetPreisMaterial(int TechposID, int variantenID)
		{
            string sql =
                "select e.fpek from kalkaggrundlagen k " +
                    "join kalkmatgrundlagen m on m.kalkaggrundlagenid = k.kalkaggrundlagenid " +
                    "join kalkekp e on e.kalkmatgrundlagenid = m.kalkmatgrundlagenid " +
                "where k.techposid = " + TechposID + " AND m.variantenid = " + variantenID;

			using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if(r.Read())
				{
					return r.GetDecimal("fpek");
				}
			}
			return 0;
		}

		/// <summary>
		/// Same lookup as GetPreisMaterial, but for one assembly assignment; it returns 0 when no
		/// price row exists.
		/// </summary>
		public decimal GetPreisBaugruppe(int techposmatzuoid)
		{
			string sql = "select e.fpek from kalkbggrundlagen b " +
				"join kalkekp e on e.kalkbggundlagenid = b.kalkbggrundlagenid " +
				"where b.techposmatzuordnungid = " + techposmatzuoid;

			using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				if(r.Read())
				{
					return r.GetDecimal("fpek");
				}
			}
			return 0;
		}

		/// <summary>
		/// Prüfen ob es die Kalkulation bereits gibt
		/// </summary>
		/// <param name="nummer"></param>
		/// <returns></returns>
		public static bool Exists(int nummer)
		{
			// True when any row carries that number; the reader is disposed either way.
			using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT KalkulationsID FROM Kalkulation WHERE nummer = " + nummer))
			{
				return r.Read();
			}
		}

		/// <summary>
		/// Kalkulationsergegnisse in das Stammartikelsystem übernehmen
		/// Offen: Parameter[] für den Datentransport von Stammartikelsystem bis zu technologien
		/// bzw. Result aus dem Stammartikelsystem
		/// </summary>
		/// <returns></returns>
		public bool KalkulationInWaWi()
		{
			try
			{
				// A calculation that is not current needs an explicit Yes. Answering No returns
				// false before anything is written.
				if(!status)
				{
					if(DialogResult.Yes != System.Windows.Forms.MessageBox.Show (Fenvito.Globalization.Sprachtools.Translate(
						"Dies ist nicht die 'aktuelle Kalkulation' zur ausgewählten Technologie. " +
						"Sollen trotzdem die Herstellkosten in den Produktionsartikel übernommen werden!" ),
						Fenvito.Globalization.Sprachtools.Translate("Achtung"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1,
						MessageBoxOptions.DefaultDesktopOnly,
						false))
					{
						return false;
					}
				}
				// The cost rows are written first and the transfer date only afterwards, so an
				// exception while writing the costs leaves the date unchanged.
				ProduktionskostenSpeichern();
				SaveDateLastWaWiÜbernahme();
				return true;
			}
			catch(ApplicationException)
			{
				throw;
			}
		}

		private void ProduktionskostenSpeichern()
		{
			// Needs aktTech to be set; without a base article nothing is written. The existing
			// Fertigungskosten rows of the default variant are deleted first, so the rows inserted
			// below replace them.
			if(this.aktTech.BasisArtikel != null)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM Fertigungskosten WHERE VariantenID = " + this.aktTech.BasisArtikel.DefaultVariante.ID);
        foreach(KalkMengenStaffel ks in kc)
				{
					#region Production Costs Saving
					// Writes one row per tier, with costs per piece: each total divided by the
					// tier's MengeAb.Wert. For example, 500 SelbstkostenMitZuschlag at MengeAb 100
					// gives 5. A tier whose MengeAb.Wert is 0 makes the decimal division throw a
					// DivideByZeroException.
					Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID( 
						"Fertigungskosten",
						new WindowsControlLibrary.Parameter("fpMengeAb",			ks.MengeAb.Wert),
						new WindowsControlLibrary.Parameter("VariantenID", 			this.aktTech.BasisArtikel.DefaultVariante.ID),
						new WindowsControlLibrary.Parameter("fpKostenHerstellungSt",ks.SelbstkostenMitZuschlag / ks.MengeAb.Wert), 
						new WindowsControlLibrary.Parameter("fpKostenMaterialSt",		ks.GesamtKostenMaterialMitZuschlag / ks.MengeAb.Wert),
						new WindowsControlLibrary.Parameter("fpKostenLohnSt",			ks.GesamtKostenLohnMitZuschlag / ks.MengeAb.Wert),
						new WindowsControlLibrary.Parameter("fpKostenMaschineSt",		ks.GesamtKostenMaschineMitZuschlag / ks.MengeAb.Wert),
						new WindowsControlLibrary.Parameter("fpKostenFLSt",			ks.GesamtKostenFremdleistungMitZuschlag / ks.MengeAb.Wert));
					#endregion
				}				
			}
		}

		public void ChangeActually(bool aktuell)
		{
			// Setting the flag asks once and then lets SetKalkActual clear the flag on all sibling
			// calculations in the database. The in-memory status changes only after that call has
			// succeeded.
			if(aktuell)
			{
				if(DialogResult.Yes == System.Windows.Forms.MessageBox.Show (Fenvito.Globalization.Sprachtools.Translate("Soll diese Kalkulation zur 'aktuellen Kalkulation' formatiert werden?"),
					Fenvito.Globalization.Sprachtools.Translate("Frage"),
					MessageBoxButtons.YesNo,MessageBoxIcon.Question))
				{
					SetKalkActual(this.ID, aktTech.ID);
					this.status = aktuell;
				}
			}
			else
			{
				if(DialogResult.Yes == System.Windows.Forms.MessageBox.Show (Fenvito.Globalization.Sprachtools.Translate("Soll diese Kalkulation auf 'nicht aktuell' formatiert werden?"),
					Fenvito.Globalization.Sprachtools.Translate("Frage"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1,
					MessageBoxOptions.DefaultDesktopOnly,
					false))
				{
					// Clearing the flag requires choosing another current calculation in
					// SetAktuellDlg, and only OK clears status here. Cancelling throws, so the
					// caller can tell that the request was not carried out. Answering No to the
					// question returns without any change.
					SetAktuellDlg dlg = new SetAktuellDlg(aktTech, this.ID);

					DialogResult dr = dlg.ShowDialog();

					if(dr == DialogResult.OK)
					{
						this.status = false;
					}
					else
					{
						throw new ApplicationException(
							Fenvito.Globalization.Sprachtools.Translate("Das Formatieren wurde abgebrochen da keine andere Kalkulation als aktuell markiert wurde!\n" +
							"Wiederholen Sie eventuell den Vorgang!"));
					}
				}
			}
		}

		/// <summary>
		/// sämtliche Kalkulationen einer technologie auf nicht aktuell setzen
		/// </summary>
		/// <param name="tech"></param>
		public static void SetKalksNotActual(Technologie tech)
		{
			try
			{
				// Clears bAktuell on every calculation of the technology, which leaves none
				// current until another one is set.
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("update Kalkulation set baktuell = 0 " +
					"where TechnologieID = " + tech.ID);
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		public static void ChangeTechID(int techIDbefore, int techIDafter)
		{
			try
			{
				// Moves every calculation of techIDbefore to techIDafter and clears their current
				// flag in the same statement, so the moved calculations never compete with a
				// current calculation of the target technology.
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(
					"UPDATE kalkulation SET baktuell = 0, technologieid = " + techIDafter + 
					" WHERE technologieid = " + techIDbefore);
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Sämtliche Kalkulationen einer Technologie auf nicht aktuell setzen
		/// danach die Kalkulation mit der kalkulationsID auf aktuellles setzen
		/// </summary>
		/// <param name="techID"></param>
		/// <param name="kalkID"></param>
		public static void RepairKalkulation(int techID, int kalkID)
		{
			try
			{
				// The order matters: clearing first and setting second leaves the given
				// calculation as the only current one of the technology. The reverse order would
				// leave none current.
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("update Kalkulation set baktuell = 0 " +
					"where TechnologieID =" + techID);
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("update Kalkulation set baktuell = 1 " +
					"where KalkulationsID =" + kalkID);
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message);
			}
		}

		public static bool SetKalkActual(int kalkID, int techID)
		{
			try
			{
				// Both updates share one transaction, so if the second statement fails, the
				// rollback also undoes the first one.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("update Kalkulation set baktuell = 0 " +
					"where TechnologieID = " + techID);
				Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("update Kalkulation set baktuell = 1 " +
					"where KalkulationsID = " + kalkID);
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

				// The calculation is reloaded by ID only to get its number for the history entry
				// logged on the technology.
				Kalkulation kalk = new Kalkulation(kalkID);
				WindowsControlLibrary.Logging.History.SaveLogInfo(
					Fenvito.Globalization.Sprachtools.Translate("Kalkulation: '{0}' auf aktuell gesetzt.", 
						kalk.nummer),
					new Technologie(techID), 
					WindowsControlLibrary.Logging.HistoryTables.Technologie);
				return true;
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Prüfen ob es noch andere Kalkulation zu dieser Technologie gibt
		/// Returnwert != 0 gibt es noch andere Kalkulationen
		/// </summary>
		/// <param name="techID"></param>
		/// <returns></returns>
		public static int PrüfenObWeitereKalkVorhanden(int techID)
		{
			// Counts the non-current calculations of the technology. CheckBeforeDelete refuses to
			// delete the current one when this count is below 1.
			string sql = "select count(*) from Kalkulation where bAktuell = 0 and TechnologieID =" + techID;
			return int.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(sql));
		}

		public void SetModified()
		{
			this.modified = true;
		}

		public void Reject()
		{
			// A calculation still flagged new is removed through Delete. Otherwise only the lock
			// is released and modified is cleared; the field values are not reloaded.
			if(this.isnew)
			{
				Delete();
				return;
			}
			LeaveEditmode();
			this.modified = false;
		}

		/// <summary>
		/// A calculation without a technology is never written. Header and all tiers are saved in
		/// one transaction; only a new calculation without a row yet is inserted. Any failure rolls
		/// everything back and is rethrown as an ApplicationException with the original message.
		/// </summary>
		public void Save()
		{
			if(this.aktTech == null) 
				throw new ApplicationException(
					Fenvito.Globalization.Sprachtools.Translate("Es wurde keine Technologie zugewiesen!\n" +
					"Es darf keine Kalkulation ohne Technologie existieren!"));

			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

				System.Collections.ArrayList parameterList = new System.Collections.ArrayList();
				parameterList.Add(new WindowsControlLibrary.Parameter("TechnologieID",aktTech.ID));
				// A null Bezeichnung is stored as an empty string.
				parameterList.Add(new WindowsControlLibrary.Parameter("aBezeichnung",(bezeichnung == null? "": bezeichnung)));
				parameterList.Add(new WindowsControlLibrary.Parameter("fpPersonalFaktor",FaktorPersonal));
				parameterList.Add(new WindowsControlLibrary.Parameter("fpMaterialFaktor",FaktorMaterial));
				parameterList.Add(new WindowsControlLibrary.Parameter("fpMaschinenFaktor",FaktorRessourcen));
				parameterList.Add(new WindowsControlLibrary.Parameter("fpFremdFaktor",FaktorFremdleistung));
				// BearbeiterID is sent only when a user is set, so an update with a null
				// bearbeiter leaves that column as it is.
				if(this.bearbeiter != null)
				{
					parameterList.Add(new WindowsControlLibrary.Parameter("BearbeiterID",this.bearbeiter.ID));
				}
				parameterList.Add(new WindowsControlLibrary.Parameter("bAktuell",Status));
				// The lot size is written as two columns, one for the value and one for the unit.
				parameterList.Add(new WindowsControlLibrary.WertParameter("losgroesse", losgröße));
				parameterList.Add(new WindowsControlLibrary.EinheitParameter("losgroesseWE", losgröße));
				parameterList.Add(new WindowsControlLibrary.Parameter("xDruckoption", druckFlags));
				parameterList.Add(new WindowsControlLibrary.Parameter("KostenOptionen", this.kostenoptionen));
				parameterList.Add(new WindowsControlLibrary.Parameter("Staffelnummer", this.Staffelnummer));

				if(this.LangText!=null)
				{
					// The multilingual text gets an ID first if it has none, and each of its
					// language texts is saved, so the LangTextID added below refers to stored
					// data.
					if(!WindowsControlLibrary.DatensatzToolkit.IsValidID(LangText.ID))
					{
						LangText.Save();
					}
					foreach (WindowsControlLibrary.SprachText spt in LangText.Texte)
					{
						spt.Save();
					}
					parameterList.Add(new WindowsControlLibrary.Parameter("LangTextID",LangText.ID));
				}

				WindowsControlLibrary.Parameter[] parray = new WindowsControlLibrary.Parameter[parameterList.Count];

				parameterList.CopyTo(parray);

				#region Werte eintragen
				// Example: isnew true with kalkID 0 inserts the row and keeps the returned ID. An
				// object from the parameterless constructor already has a valid ID, so it is
				// updated even when isnew has been set again, as Copy does.
				if(isnew && !WindowsControlLibrary.DatensatzToolkit.IsValidID(this.kalkID))
				{
					this.kalkID = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID(
						"Kalkulation",
						parray
						); }
				else
				{
					Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues(
						"kalkulation",
						"KalkulationsID =" + this.kalkID,
						parray
						);
				}
				
				// Tiers are saved after the header statement, when kalkID is final, and inside the
				// same transaction.
				foreach(KalkMengenStaffel ks in kc)
				{
					ks.Save();
				}
				#endregion

				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				isnew = false;
				modified = false;
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Speichern der Informationen des Tabblatts "Allgemein"
		/// </summary>
		public void SaveKalkulationSchema()
		{
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				// Writes only header columns. KostenOptionen, xDruckoption, TechnologieID and
				// LangTextID are not touched, and bAktuell is always written as false. bearbeiter
				// must be set, because its ID is read without a check.
				Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues(
					"Kalkulation",
					"KalkulationsID = " +this.kalkID, 
					new WindowsControlLibrary.Parameter("Nummer", this.nummer),
					new WindowsControlLibrary.Parameter("aBezeichnung", this.bezeichnung),
					new WindowsControlLibrary.Parameter("fpPersonalFaktor", this.faktorPers),
					new WindowsControlLibrary.Parameter("fpMaterialFaktor", this.faktorMat),
					new WindowsControlLibrary.Parameter("fpMaschinenFaktor", this.faktorRess),
					new WindowsControlLibrary.Parameter("fpFremdFaktor", this.faktorFremd),
					new WindowsControlLibrary.Parameter("BearbeiterID", bearbeiter.ID),
					new WindowsControlLibrary.Parameter("bAktuell", false),
					new WindowsControlLibrary.WertParameter("losgroesse", losgröße),
					new WindowsControlLibrary.EinheitParameter("losgroesseWE", losgröße),
					new WindowsControlLibrary.Parameter("Staffelnummer", this.Staffelnummer)
				);
				// rowLocker.Modify runs inside the transaction after the update; on an object
				// without a lock it throws, and the transaction is rolled back.
				this.rowLocker.Modify();
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
				this.isnew = false;
				modified = false;
			}
			catch(WindowsControlLibrary.FenvitoDuplicateEntryException)
			{
				// A duplicate-entry error becomes a translated message asking for a different
				// calculation; all other errors pass on only their message.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(
					Fenvito.Globalization.Sprachtools.Translate("Die Kalkulation ist bereits vergeben!\n" + "Bitte wählen Sie eine andere aus!"));
			}
			catch(WindowsControlLibrary.FenvitoIllegalOperationException ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

		public void RemoveStaffel(KalkMengenStaffel ks)
		{
			try
			{	

				// The tier is deleted in the database before its row is removed from the
				// collection's table, so an exception from ks.Delete leaves the collection
				// unchanged.
				ks.Delete();
				this.kc.Table.DeleteRow(ks.Row.Cursor);

			}
			catch(ApplicationException apex)
			{
				throw apex;
			}
		}

		public bool CheckBeforeDelete()
		{
			// Only a current calculation attached to a technology can lead to true. The nested
			// query returns a row only when another current calculation exists for the same
			// technology; this one is then marked non-current in memory, and false lets Delete
			// remove it without a dialog.
			if((aktTech!=null)&&(this.Status==true))
			{
				using(WindowsControlLibrary.IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						"SELECT cnt FROM "+
						"(SELECT COUNT(*) AS cnt FROM kalkulation WHERE baktuell=1 " +
						"AND technologieid=" + aktTech.ID + " " +
						"AND kalkulationsid != " + this.ID + ") AS t " +
						"WHERE cnt>0" 
					))
				{
						if(r.Read())
						{
							Status = false;
							return false;
						}
					}

				// With no non-current calculation there is nothing to promote, so the current one
				// cannot be deleted and an ApplicationException is thrown. A result of true sends
				// Delete to the dialog that chooses the new current calculation.
				if(PrüfenObWeitereKalkVorhanden(aktTech.ID)< 1)
				{
					throw new ApplicationException(
						Fenvito.Globalization.Sprachtools.Translate("Die Standardkalkulation kann nicht gelöscht werden!"));
				}
					return true;
			}
			else
			return false;
		}

		public void Delete()
		{
			// Order: lock, check, delete, and release in finally. A non-current calculation gets
			// false from the check and is deleted directly. A current one with a non-current
			// sibling is deleted only after the user confirms a replacement in SetAktuellDlg. A
			// current one without a technology gets false and stays.
			QueryEditmode();
			try
			{
				if(CheckBeforeDelete())
				{
					SetAktuellDlg dlg = new SetAktuellDlg(aktTech, this.ID);

					DialogResult dr = dlg.ShowDialog();

					if(dr == DialogResult.OK)
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteRow("Kalkulation", "KalkulationsID = " + kalkID);
						deleted = true;
						this.isnew = false;
						modified = false;
					}
				}
				else
				{
					if(!Status)
					{
						Benutzerverwaltung.User.Current.Datenbankverbindung.DeleteRow("Kalkulation", "KalkulationsID = " + kalkID);
						deleted = true;
						this.isnew = false;
						modified = false;
					}
				}
			}
			catch(ApplicationException ex)
			{
				throw ex;
			}
			catch(Exception)
			{
				throw new ApplicationException(
					Fenvito.Globalization.Sprachtools.Translate("Die Kalkulation wird verwendet und kann nicht gelöscht werden!"));
			}
			finally
			{
				LeaveEditmode();
			}
		}

		/// <summary>
		/// Eine Kalkulationskopie anlegen
		/// </summary>
		/// <param name="aktKalkulation"></param>
		public Kalkulation Copy(Kalkulation aktKalkulation, Technologie tech)
		{
			// The parameterless constructor already inserts a row with a fresh running number and
			// Status true and takes its lock, so the copy gets its own Nummer and starts out as a
			// current calculation.
			Kalkulation kalk = new Kalkulation();
			kalk.bezeichnung = aktKalkulation.bezeichnung;
            kalk.bearbeiter = aktKalkulation.bearbeiter;
			kalk.faktorFremd = aktKalkulation.faktorFremd;
			kalk.faktorMat = aktKalkulation.faktorMat;
			kalk.faktorPers = aktKalkulation.faktorPers;
			kalk.faktorRess = aktKalkulation.faktorRess;
			kalk.kostenoptionen = aktKalkulation.kostenoptionen;
			kalk.Staffelnummer = aktKalkulation.Staffelnummer;
			// The lot size comes from the target technology when it has one, otherwise from the
			// source.
			kalk.losgröße = tech != null && tech.Losgröße != null ? tech.Losgröße : aktKalkulation.losgröße;
			if(aktKalkulation.LangText!=null)
			{
				// The text is cloned through MehrsprachenText's copy constructor and saved right
				// away, before the header is saved.
				kalk.LangText=new WindowsControlLibrary.MehrsprachenText(aktKalkulation.LangText);
				kalk.LangText.Save();
			}
			kalk.KalkulationCollection =new KalkulationCollection(kalk);
			kalk.aktTech =tech;
			// The tiers are copied, each saved on its own by the worker, before the header is
			// saved below.
			aktKalkulation.KalCollCopy(kalk);
			kalk.Save();
			kalk.SetModified();
			// isnew is set after saving, so a later Reject goes through Delete and removes the
			// copy.
			kalk.isnew = true;

			return kalk;
		}

		/// <summary>
		/// Unlike Copy, this writes into an existing calculation: the target keeps its Bezeichnung,
		/// lot size and technology. The target is saved before its collection is replaced and the
		/// tiers are copied.
		/// </summary>
		public Kalkulation CopyTo(Kalkulation toKalkulation)
		{
			toKalkulation.bearbeiter = bearbeiter;
			toKalkulation.faktorFremd = faktorFremd;
			toKalkulation.faktorMat = faktorMat;
			toKalkulation.faktorPers = faktorPers;
			toKalkulation.faktorRess = faktorRess;
			toKalkulation.kostenoptionen = kostenoptionen;
			toKalkulation.Staffelnummer = Staffelnummer;

			if(this.LangText!=null)
			{
				toKalkulation.LangText=new WindowsControlLibrary.MehrsprachenText(this.LangText);
				toKalkulation.LangText.Save();
			}

			toKalkulation.Save();
			toKalkulation.KalkulationCollection =new KalkulationCollection(toKalkulation);
			this.KalCollCopy(toKalkulation);
			toKalkulation.SetModified();

			return toKalkulation;
		}

		/// <summary>
		/// Target of the running copy, shared with the worker thread. Together with kopierFehler it
		/// allows only one KalCollCopy per instance at a time.
		/// </summary>
		private Kalkulation toKalkulationTemp;

		/// <summary>
		/// Error raised by the worker thread, reported on the calling thread.
		/// </summary>
		private volatile Exception kopierFehler;

		public void KalCollCopy(Kalkulation toKalkulation)
		{
			if(KalkulationCollection == null)
				return;

			// kopierFehler is reset before the worker starts, so an error from an earlier run is
			// not reported again.
			toKalkulationTemp = toKalkulation;
			kopierFehler = null;

			using(TimeProgressDialog tpd = new TimeProgressDialog(false, true, true))
			{
				// The worker runs on the thread pool while ShowProgressDialog is shown on the
				// calling thread. The worker closes the dialog in its finally block, also after an
				// error.
				System.Threading.ThreadPool.QueueUserWorkItem(
					new System.Threading.WaitCallback(CopyKalkCollection), 
					tpd);
				tpd.ShowProgressDialog();
				// Afterwards the target gets a fresh collection built for it, which replaces the
				// instance the worker added tiers to.
				toKalkulation.KalkulationCollection = new KalkulationCollection(toKalkulation);
			}
			// The worker's exception is reported here on the calling thread; only its message is
			// kept.
			if(kopierFehler != null)
			{
				throw new ApplicationException(kopierFehler.Message);
			}
		}

		private void CopyKalkCollection(object obj)
		{
			TimeProgressDialog tpd = obj as TimeProgressDialog;

			if(tpd == null)
				return;

			tpd.SetDescription(Fenvito.Globalization.Sprachtools.Translate("Kalkulationsmengenstaffeln werden kopiert!"));

			KalkMengenStaffel newki = null;
			try
			{
				tpd.SetRange(0, KalkulationCollection.Count);
				foreach(KalkMengenStaffel ki in KalkulationCollection)
				{
					// doit ends up true when the target already has a tier with an identical
					// MengeAb, and such tiers are skipped, so running the copy twice adds nothing
					// new. Example: source tiers 1, 10 and 100 with an existing target tier 10
					// copy only 1 and 100.
					bool doit = false;
					foreach(KalkMengenStaffel ka in toKalkulationTemp.KalkulationCollection)
					{
						if(ka.MengeAb.IsIdentical(ki.MengeAb))
						{
							doit = true;
						}
					}
					if(!doit)
					{
						tpd.SetDetailDescription(
							Fenvito.Globalization.Sprachtools.Translate("Kopieren der Staffel {0}", ki.MengeAb.ToString()));
						newki = new KalkMengenStaffel(toKalkulationTemp.KalkulationCollection, toKalkulationTemp);
						newki.Selbstkosten = ki.Selbstkosten;
						newki.SelbstkostenMitZuschlag = ki.SelbstkostenMitZuschlag;
						// The quantity keeps the source value but takes the unit of the target's
						// lot size, so the target's losgröße must be set.
						newki.MengeAb = new WertEinheit(ki.MengeAb.Wert, toKalkulationTemp.losgröße.AktEinheit);
						newki.Save();

						// Only copied tiers advance the bar, so when tiers are skipped it stops
						// short of the range set from the source count.
						tpd.Increment(1);
					}
				}
			}
			catch(Exception ex)
			{
				kopierFehler = ex;
			}
			finally
			{
				tpd.CloseProgressDialog();
			}
		}

		public Kalkulation NewKalkNachVorgabe(Kalkulation vorgabe, Kalkulation aktKalk)
		{
			try
			{
				// Clearing the technology's current flags and copying the template share this
				// transaction. The copy starts with Status true, so it ends up as the technology's
				// only current calculation. An error rolls back and is rethrown.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

				SetKalksNotActual(aktKalk.AktuelleTechnologie);

				Kalkulation kalk = vorgabe.Copy(vorgabe, aktKalk.AktuelleTechnologie);

				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

				return kalk;
			}
			catch(ApplicationException aex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw aex;
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// prüfen ob zu sämtlichen Positionen der Kalkulation ArbeitsGänge und gültige Zuordnungen
		/// für Fremdleistungspositionen vorhanden sind
		/// </summary>
		/// <returns>ture wenn alles in Ordnung ist</returns>
		public bool CheckPositionZumKalkulieren()
		{
			// Stops at the first position that fails; CheckArbeitsgang can also throw instead of
			// returning false.
			foreach(TechnologiePosition tp in aktTech.Positioncollection)
			{
				if(!CheckArbeitsgang(tp))
				{
					return false;
				}
			}
			return true;
		}

		private bool CheckArbeitsgang(TechnologiePosition techPos)
		{
			// erst Prüfung ob ArbeitsGang vorhanden ist
			if(techPos.Arbeitsgang == null)
			{
				throw new ApplicationException(
					Fenvito.Globalization.Sprachtools.Translate("Der Arbeitsgang in der Technologieposition {0} ist nicht initialisiert!", 
					techPos.PositionsNummer));
			}
			// nächster Schritt es gibt einen Arbeitsgang prüfen ob AG FL ist wenn ja gibt es die Anbieterstaffel
			if(techPos.CanFremdleistung)
			{
                if(techPos.FLTechPos == null)
                {
                    System.Windows.Forms.MessageBox.Show(
                        Fenvito.Globalization.Sprachtools.Translate("Der Technologieposition '{0}' (Position: {1}) wurde keine Fremdleistungszuordnung zugewiesen!",
                            techPos.PositionsNummer,
                            techPos.PositionsString));
                    return false;
                }
				// At least one supplier price tier is required, and at least one of them must have
				// a valid period; the first valid tier ends the check with true.
				ArtikelModul.Rabatte.RabattCollection rc = 
					ArtikelModul.Rabatte.RabattCollection.TechnologiePositionStaffelpreise(techPos.PosID);
				if(rc.Rabatte.Length == 0)
				{
                    System.Windows.Forms.MessageBox.Show(
                        Fenvito.Globalization.Sprachtools.Translate("Der Technologieposition '{0}' des Arbeitsgangs {1} (Position: {2}) wurde keine Anbieterstaffel hinterlegt!",
                            techPos.PositionsNummer,
                            techPos.Arbeitsgang.Bezeichnung,
                            techPos.PositionsString));
					return false;
				}
				foreach(ArtikelModul.Rabatte.Rabatt r in rc.Rabatte)
				{
					if(r.IsGültig())
						return true;
				}
                System.Windows.Forms.MessageBox.Show(
                    Fenvito.Globalization.Sprachtools.Translate("Keiner der Anbietereinträge der Fremdleistungszuordnung des Arbeitsgangs {0} (Position: {1}) besitzt einen gültigen Gültigkeitsbereich!",
                        techPos.Arbeitsgang.Bezeichnung, techPos.PositionsString));
				return false;
			}
			// es gibt einen ArbeitsGang und es ist kein FL ArbeitsGang prüfen ob Eigenleistung
			if(techPos.CanEigenleistung)
			{
				return true;
			}
			// es gibt einen ArbeitsGang und es handelt sich um keine Eigenleistung und um keine ArbeitsGang prüfen ob FL vorhanden ist
			throw new ApplicationException(
				Fenvito.Globalization.Sprachtools.Translate("Der Arbeitsgang {0} (Position: {1}) besitzt keine gültige Fertigungsart " +
				"(Eigenleistung Fremdleistung)!", 
				techPos.Arbeitsgang.Bezeichnung, techPos.PositionsString));
		}

		/// <summary>
		/// Speichert das Datum der letzten Kalkulation
		/// </summary>
		public void SaveDateLastKalk()
		{
			try
			{
				// The timestamp comes from the connection's GetDateTime, not from the local clock,
				// and is stored both in the field and in dateLetzteKalk.
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				zuletztKalkuliertAm = new WindowsControlLibrary.FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
				Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues(
					"Kalkulation", "KalkulationsID = " + this.ID,
					new WindowsControlLibrary.Parameter("dateLetzteKalk", this.zuletztKalkuliertAm)
					);
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
			catch(Exception ex)
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				throw new ApplicationException(ex.Message);
			}
		}

    /// <summary>
    /// Speichert das Datum der letzten Übernahme in die Wawi
    /// </summary>
    public void SaveDateLastWaWiÜbernahme()
    {
      try
      {
        // Same pattern as SaveDateLastKalk, for the transfer date. KalkulationInWaWi calls it
        // after writing the cost rows.
        Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
        zuletztInWawiÜbernommen = new WindowsControlLibrary.FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
        Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues(
          "Kalkulation", "KalkulationsID = " + this.ID,
          new WindowsControlLibrary.Parameter("dateZuletztInWaWi", this.zuletztInWawiÜbernommen)
          );
        Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
      }
      catch(Exception ex)
      {
        Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
        throw new ApplicationException(ex.Message);
      }
    }
	}
}
