/*
 * Defines the enums and constants that describe EDIFACT mapping functions, message and segment
 * types, tree column positions and profile kinds. It also holds two stored record classes, one for
 * export transactions and one for their messages, plus small value structs. Transaktion and
 * Nachricht each override the base-class hooks to name their table, list the columns to save and
 * read the columns back. Nachricht writes its Gruppe column only when a group is set. A
 * transaction's interchange blob that holds a single blank loads as an empty array.
 */
using System.Data;
using System.IO;
using System.Text;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using System.Windows.Forms;

namespace EDIFACT
{
	public class EdifactEnums
	{
		/// <summary>
		/// Ordinals here are independent of Funktionen: Positionsliste is 1 here but 10 there, so
		/// casting the int between these enums lands on a different member.
		/// </summary>
		public enum FunktionenMitArgumente
		{

			DatumFormatieren,
			Positionsliste,
			VorgängerBelegNummer
		}
		/// <summary>
		/// Has 13 members, including AnzahlNachrichtenOderGruppen, which has no counterpart in
		/// Funktionen.
		/// </summary>
		public enum FunktionenOhneArgumente
		{
			Konstante,
			Datum,

			GruppenReferenzNummer,
			InterchangeReferenzNummer,
			NachrichtenReferenzNummer,
			NachrichtenAnzahl,
			SegmentAnzahlInNachricht,
			KundenID,
			LieferantenID,
			AnzahlNachrichtenOderGruppen,
			BruttoGesamtWert,
			NettoGesamtWert,
			MwStGesamtWert
		}
		/// <summary>
		/// Joins both argument lists into 15 members, leaving out AnzahlNachrichtenOderGruppen,
		/// with its own numbering: Datum is 1 here and in FunktionenOhneArgumente, but
		/// BruttoGesamtWert is 12 here and 10 there.
		/// </summary>
		public enum Funktionen
		{
			Konstante,
			Datum,
			DatumFormatieren,
			GruppenReferenzNummer,
			InterchangeReferenzNummer,
			NachrichtenReferenzNummer,
			NachrichtenAnzahl,
			SegmentAnzahlInNachricht,
			KundenID,
			LieferantenID,
			Positionsliste,
			VorgängerBelegNummer,
			BruttoGesamtWert,
			NettoGesamtWert,
			MwStGesamtWert
		}
		/// <summary>
		/// Both members share 2379, so they are aliases of one value, and formatting 2379 back to a
		/// name does not reliably give a particular one of them.
		/// </summary>
		public enum FunktionenQualifier
		{
			DatumFormatieren = 2379,//nicht Standardkonform
			Datum = 2379//nicht Standardkonform
		}
		public enum FunktionsTypen
		{
			FunktionenMitArgumente,
			FunktionenOhneArgumente
		}
		//bei bedarf von anwender bearbeitung erweiterbar
		public enum NachrichtenTypen
		{
			CONEST,
			CREADV,
			CREEXT,
			CREMUL,
			DESADV,
			INVOIC,
			ORDERS,
			QUOTES,
			REQOTE,
			RETANN,
			RETINS
		}

		//bei bedarf von anwender bearbeitung erweiterbar

		public enum SegmentTypen
		{
			AJT,
			ALC,
			ALI,
			API,
			APR,
			BGM,
			CAV,
			CCI,
			CDI,
			CNT,
			COM,
			CPS,
			CTA,
			CUX,
			DGS,
			DLM,
			DOC,
			DTM,
			EQA,
			EQD,
			FII,
			FTX,
			GEI,
			GIN,
			GIR,
			GIS,
			HAN,
			IMD,
			INP,
			IRQ,
			LIN,
			LOC,
			MEA,
			MKS,
			MOA,
			MTD,
			NAD,
			PAC,
			PAI,
			PAT,
			PCD,
			PCI,
			PGI,
			PIA,
			PRI,
			PYT,
			QTY,
			QVA,
			QVR,
			RCS,
			RFF,
			RJL,
			RNG,
			RTE,
			SCC,
			SEL,
			SGP,
			STG,
			TAX,
			TDT,
			TMD,
			TOD,
			TSR,
			UNH,
			UNS,
			UNT,
			UNA,
			UNB,
			UNZ,
			UNG,
			UNE
		}
		/// <summary>
		/// Each "= 0" restarts numbering, so three column sets overlap: msg_name, rahmen_name and
		/// struktur are all 0, and msg_text, rahmen_text and Typ are all 3. Nummer ends at 8, and a
		/// value such as 1 formats as any of msg_version, rahmen_version or muss_kann.
		/// </summary>
		public enum TreeListViewColumns
		{
			msg_name,
			msg_version,
			msg_description,
			msg_text,

			rahmen_name = 0,
			rahmen_version,
			rahmen_description,
			rahmen_text,

			struktur = 0,
			muss_kann,
			wiederholung,
			Typ,
			Min,
			Max,
			Beschreibung,
			Zuordnung,
			Nummer
		}
		/// <summary>The kinds of profiles (edifactprofil.aTyp) and of what the mapping editor loads.</summary>
		public static class ProfilTypen
		{
			/// <summary>
			/// These strings equal the names of the Bearbeitungstyp members rahmen, profil and
			/// insert, but "message" differs from the member nachricht.
			/// </summary>
			public const string rahmen = "rahmen";
			public const string message = "message";
			public const string profil = "profil";
			public const string insert = "insert";
		}
		/// <summary>The kinds of rows of an EDIFACT structure (their picture in the tree).</summary>
		public enum SegmentOderComposite
		{
			Segment,
			SegmentGroup,
			Composite,
			Field,
			Nachricht
		}
		public enum Bearbeitungstyp
		{
			/// <summary>
			/// keiner is 0, the default of an unset Bearbeitungstyp field.
			/// </summary>
			keiner,
			nachricht,
			rahmen,
			profil,
			insert
		}
		public enum DESADV
		{
			Lieferschein = 4
		}
		public enum INVOIC
		{
			Ausgangsrechnung = 536870917,
			Eingangsrechnung = 1610612741
		}
		/// <summary>
		/// Each value is the code of its character, so casting a member to char gives 'D', 'E' or
		/// 'X', the form held in Transaktion.Status.
		/// </summary>
		public enum TransaktionsStatus : int
		{
			Entwurf = 'D',
			exportiert = 'E',
			fehlgeschlagen = 'X'
		}
	}

	#region Transaktion
	public class Transaktion : FenvitoLockableDatenklasse
	{
		#region variables
		/// <summary>
		/// Supplies the column objects whose names are used in both GetSaveFields and LoadFields.
		/// </summary>
		EdifacttransaktionenTable table = Tables.Edifacttransaktionen;
		int taID = new int();
		string nummer = null;
		string bezeichnung;
		WindowsControlLibrary.FenvitoDate erstellDatum;
		WindowsControlLibrary.FenvitoDate exportDatum;
        char status;
		int profilID;
		string kundenID;
		/// <summary>
		/// Starts as an empty string rather than null, so a new transaction saves "" as its file
		/// name.
		/// </summary>
		string dateiName = "";
		byte[] interchange = null;
		string log;
		#endregion

		#region Konstruktors
		public Transaktion()
			:base()
		{ }
		public Transaktion(int id)
			: base(id)
		{ }
		#endregion

		#region Properties
		public int TransaktionenID
		{
			get { return taID; }
			set { taID = value; }
		}
		public string Nummer
		{
			get { return nummer; }
			set { nummer = value; }
		}
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}
		public WindowsControlLibrary.FenvitoDate ErstellDatum
		{
			get { return erstellDatum; }
			set { erstellDatum = value; }
		}
		public WindowsControlLibrary.FenvitoDate ExportDatum
		{
			get { return exportDatum; }
			set { exportDatum = value; }
		}
		public char Status
		{
			get { return status; }
			set { status = value; }
		}
		public int ProfilID
		{
			get { return profilID; }
			set { profilID = value; }
		}
		public string KundenID
		{
			get { return kundenID; }
			set { kundenID = value; }
		}
		public string DateiName
		{
			get { return dateiName; }
			set { dateiName = value; }
		}
		public byte[] Interchange
		{
			get { return interchange; }
			set { interchange = value; }
		}
		public string Log
		{
			get { return log; }
			set { log = value; }
		}
		#endregion

		#region save/load
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Edifacttransaktionen;
			parms.EntityBezeichnung = "Transaktion";
			parms.EntityGeschlecht = Geschlecht.Sächlich;
		}
		/// <summary>
		/// taID is absent from this list; it is only filled from the ID column in LoadFields. The
		/// Versionhash column receives the hash code of the table object, not one derived from the
		/// record's values.
		/// </summary>
		protected override WindowsControlLibrary.Parameter[] GetSaveFields()
		{
			return new WindowsControlLibrary.Parameter[] {
                new WindowsControlLibrary.Parameter(table.aNummer, nummer),
                new WindowsControlLibrary.Parameter(table.aBezeichnung, bezeichnung),
                new WindowsControlLibrary.Parameter(table.dateErstelldatum, erstellDatum),
                new WindowsControlLibrary.Parameter(table.dateExportdatum, exportDatum),
                new WindowsControlLibrary.Parameter(table.aStatus, status),
                new WindowsControlLibrary.Parameter(table.Profil, profilID),
                new WindowsControlLibrary.Parameter(table.Kunde, kundenID),
                new WindowsControlLibrary.Parameter(table.aDateiname, dateiName),
                new WindowsControlLibrary.Parameter(table.bLobinterchange, interchange),
                new WindowsControlLibrary.Parameter(table.aLog, log)
                , new WindowsControlLibrary.Parameter(table.Versionhash, table.GetHashCode())
            };
		}
		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave();
		}
		/// <summary>
		/// Reads every column directly except the export date and the blob, which are null-checked.
		/// With a null export date, exportDatum keeps whatever value the object already had.
		/// </summary>
		protected override void LoadFields(WindowsControlLibrary.IDataReaderEx rd)
		{
			taID = rd.GetInt32(table.EdifacttransaktionenID.ColumnName);
			nummer = rd.GetString(table.aNummer.ColumnName);
			bezeichnung = rd.GetString(table.aBezeichnung.ColumnName);
			dateiName = rd.GetString(table.aDateiname.ColumnName);
			erstellDatum = (WindowsControlLibrary.FenvitoDate)rd.GetDateTime(table.dateErstelldatum.ColumnName);
			if (!rd.IsDBNull(table.dateExportdatum.ColumnName))
			{
				exportDatum = (WindowsControlLibrary.FenvitoDate)rd.GetDateTime(table.dateExportdatum.ColumnName);
			}
			kundenID = rd.GetString(table.Kunde.ColumnName);
			profilID = rd.GetInt32(table.Profil.ColumnName);
			status = rd.GetChar(table.aStatus.ColumnName);
			log = rd.GetString(table.aLog.ColumnName);
			// With a null or empty blob, interchange stays null.
			if (!rd.IsDBNull(table.bLobinterchange.ColumnName))
			{
				// Only the underlying stream is used, so no text decoding takes place. The whole
				// blob is copied with a single Read of its full length.
				StreamReader reader = new StreamReader(rd.GetStream(table.bLobinterchange.ColumnName));
				if (reader.BaseStream.Length > 0)
				{
					interchange = new byte[reader.BaseStream.Length];
					reader.BaseStream.Read(interchange, 0, (int)reader.BaseStream.Length);
					// The blank a transaction is saved with before its interchange is built (EdifactExportDialog.DatenÜbernehmen) is none.
					if (interchange.Length == 1 && interchange[0] == (byte)' ')
						interchange = new byte[0];
				}
			}
		}
		#endregion
	}
	#endregion

	#region Nachricht
	public class Nachricht : FenvitoDatenklasse
	{
		#region variables
		EdifactnachrichtenTable table = Tables.Edifactnachrichten;
		/// <summary>
		/// new int() is 0, the same as a plain int field.
		/// </summary>
		int nachrichtenID = new int();
		int profilID = new int();
		int transaktionenID = new int();
		string objekt = null;
		string nummer = null;
		/// <summary>
		/// -1 means no group. GetSaveFields then omits the Gruppe column, and LoadFields leaves -1
		/// in place when that column is null.
		/// </summary>
		int gruppe = -1;
		#endregion

		#region Properties

		public int Gruppe
		{
			get { return gruppe; }
			set { gruppe = value; }
		}
		public string Objekt
		{
			get { return objekt; }
			set { objekt = value; }
		}
		public string Nummer
		{
			get { return nummer; }
			set { nummer = value; }
		}
		public int TransaktionenID
		{
			get { return transaktionenID; }
			set { transaktionenID = value; }
		}
		public int ProfilID
		{
			get { return profilID; }
			set { profilID = value; }
		}
		public int NachrichtenID
		{
			get { return nachrichtenID; }
			set { nachrichtenID = value; }
		}
		#endregion

		#region Konstruktors
		/// <summary>
		/// Both constructors take the parent record. The transaction link is still kept separately
		/// in transaktionenID and saved as its own column.
		/// </summary>
		public Nachricht(WindowsControlLibrary.IDatensatz parent)
			: base(parent)
		{ }
		public Nachricht(WindowsControlLibrary.IDatensatz parent, int id)
			: base(parent, id)
		{ }

		#endregion

		#region save/load
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Edifactnachrichten;
			parms.EntityBezeichnung = "Nachricht";
			parms.EntityGeschlecht = Geschlecht.Sächlich;
		}
		protected override WindowsControlLibrary.Parameter[] GetSaveFields()
		{
			// With gruppe set to 3, five parameters are written, the last being Gruppe = 3. With
			// -1, only the first four are written and the Gruppe column is not part of the save.
			if (gruppe != -1)
				return new WindowsControlLibrary.Parameter[] {
                    new WindowsControlLibrary.Parameter(table.Profil, profilID),
                    new WindowsControlLibrary.Parameter(table.Transaktion, transaktionenID),
                    new WindowsControlLibrary.Parameter(table.aObjekt, objekt),
                    new WindowsControlLibrary.Parameter(table.Nummer, nummer),
                    new WindowsControlLibrary.Parameter(table.Gruppe, gruppe)
                };
			else
				return new WindowsControlLibrary.Parameter[] {
                    new WindowsControlLibrary.Parameter(table.Profil, profilID),
                    new WindowsControlLibrary.Parameter(table.Transaktion, transaktionenID),
                    new WindowsControlLibrary.Parameter(table.aObjekt, objekt),
                    new WindowsControlLibrary.Parameter(table.Nummer, nummer)
                };

		}
		protected override void LoadFields(WindowsControlLibrary.IDataReaderEx rd)
		{
			nachrichtenID = rd.GetInt32(table.EdifactnachrichtenID.ColumnName);
			transaktionenID = rd.GetInt32(table.Transaktion.ColumnName);
			profilID = rd.GetInt32(table.Profil.ColumnName);
			objekt = rd.GetString(table.aObjekt.ColumnName);
			nummer = rd.GetString(table.Nummer.ColumnName);
			if (!rd.IsDBNull(table.Gruppe.ColumnName))
			{
				gruppe = rd.GetInt32(table.Gruppe.ColumnName);
			}
		}
		#endregion
	}
	#endregion

	#region Strukturen
	/// <summary>
	/// Holds instance column positions for the same nine names as the struktur set of
	/// TreeListViewColumns, so a view can place those columns at indices other than the enum's 0 to
	/// 8.
	/// </summary>
	public struct TreeListViewColumnIndex
	{
		public int struktur, muss_kann, wiederholung, Typ, Min, Max, Beschreibung, Zuordnung, Nummer;
		public TreeListViewColumnIndex(int struktur, int muss_kann, int wiederholung, int Typ, int Min, int Max, int Beschreibung, int Zuordnung, int Nummer)
		{
			this.struktur = struktur;
			this.muss_kann = muss_kann;
			this.wiederholung = wiederholung;
			this.Typ = Typ;
			this.Min = Min;
			this.Max = Max;
			this.Beschreibung = Beschreibung;
			this.Zuordnung = Zuordnung;
			this.Nummer = Nummer;
		}
	}
	public struct EdifactDataTyp
	{
		public string typ;
		public int minLength;
		public int maxLength;
		/// <summary>
		/// Parameters are taken in the order typ, min, max and stored as minLength and maxLength.
		/// </summary>
		public EdifactDataTyp(string typ, int min, int max)
		{
			this.typ = typ;
			this.minLength = min;
			this.maxLength = max;
		}
	}

	/// <summary>
	///Wie sich die Trennzeichen-Informationen des EDI-Texts zusammensetzen
	/// </summary>
	public struct tzPos
	{
		  /// <summary>
		  /// These are indices into the separator information. They are static and not readonly, so
		  /// an assignment anywhere changes them for every user. notimplemented holds index 4,
		  /// which puts SEG at 5, so the separator data must have at least six entries to reach the
		  /// segment end.
		  /// </summary>
		  public static int DE = 0;      //Datenelement-Zeichen
		  public static int CDE = 1;      //Datenelement-Zeichen in einem zusammengesetztem Datenelement
		  public static int DEZ = 2;      //Datenelement Ende-Zeichen
		  public static int ESC = 3;      // Escape-Zeichen
		  public static int notimplemented = 4;
		  public static int SEG = 5;      //Segment-Ende-Zeichen
	}
	#endregion
}
