/*
 * Loads, holds and writes back the foreign-payment details for one open item in the OPAuslandsZV
 * table; the open item is identified by its OPID. The constructor either reads the existing row or
 * inserts a new one and fills in defaults. The properties change only the in-memory fields, and
 * nothing reaches the database until Save updates the row by its own ID. The instruction keys are
 * kept as one int bit mask whose bits are tested against the Weisungsschlüssel constants. The
 * report records are queried from OPMeldedatensatz by the same OPID.
 */
using System.Data;
using User=Benutzerverwaltung.User;
using Parameter=WindowsControlLibrary.Parameter;
using FenvitoDate=WindowsControlLibrary.FenvitoDate;
using FenvitoDataTable=WindowsControlLibrary.Data.FenvitoDataTable;
using IDataReaderEx=WindowsControlLibrary.IDataReaderEx;

namespace BuchungModul
{
	public class AuslandsZV
	{
		/// <summary>
		/// Bit mask of Weisungsschlüssel IDs OR-ed together, e.g. WS01 (1) plus WS91 (2048) gives
		/// 2049.
		/// </summary>
		private int weisungsschlüssel;
		private string zusatzInfo;
		private Kostenverrechnung kostenverrechnung;
		private bool angabenBeschränken;
		private bool istZahlungspflichtig;
		private string ansprechpartner;
		private string bundesland;
		private string firmennummer;
		private string zahlungsartschlüssel;
		private int auslandsZVID;
		/// <summary>
		/// Key of the open item; it also selects the related report records.
		/// </summary>
		private int opID;

		public AuslandsZV(int opID)
		{
			this.opID = opID;
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( " select * from OPAuslandsZV where OPID = " + opID))
			{
				// No row exists for this OPID yet, so one is inserted with only OPID set; the
				// defaults below exist only in memory until Save writes them.
				if(!reader.Read())
				{
					auslandsZVID = User.Current.Datenbankverbindung.InsertValues_ID("OPAuslandsZV", new Parameter("OPID", this.opID));
					weisungsschlüssel = 0;
					kostenverrechnung = Kostenverrechnung.Entgelt00;
					angabenBeschränken = true;
					ansprechpartner = "";
					bundesland = "";
					firmennummer = "";
					zusatzInfo = "";
					zahlungsartschlüssel = "";
					istZahlungspflichtig = true;
				}
				else
				{
					// Primary key of the row; Save identifies the row by it, not by OPID.
					auslandsZVID = reader.GetInt32("OPauslandsZVID");
					weisungsschlüssel = reader.GetInt32("WeisungsSchluessel");
					kostenverrechnung = Kostenverrechnung.GetByID(reader.GetInt32("eKostenverrechnung"));
					angabenBeschränken = reader.GetBoolean("bAngabenBeschraenken");
					ansprechpartner = reader.GetString("aAnsprechpartner");
					bundesland = reader.GetString("aBundesland");
					firmennummer = reader.GetString("aFirmennummer");
					zusatzInfo = reader.GetString("aZusatzInfo");
					zahlungsartschlüssel = reader.GetString("aZahlungsartschluessel");
					istZahlungspflichtig = reader.GetBoolean("bZahlungspflichtig");
				}
			}
		}

		public void Save()
		{
			User.Current.Datenbankverbindung.UpdateValues( "OPAuslandsZV", 
				                                           "OPauslandsZVID = " + auslandsZVID,
				new Parameter("WeisungsSchluessel", weisungsschlüssel),
				new Parameter("eKostenverrechnung", kostenverrechnung),
				new Parameter("bAngabenBeschraenken", angabenBeschränken),
				new Parameter("aAnsprechpartner", ansprechpartner),
				new Parameter("aBundesland", bundesland),
				new Parameter("aFirmennummer", firmennummer),
			    new Parameter("aZusatzInfo",  zusatzInfo),
			    new Parameter("aZahlungsartschluessel", zahlungsartschlüssel),
			    new Parameter("bZahlungspflichtig", istZahlungspflichtig));
		}

		public int ID
		{
			get { return auslandsZVID; }
		}

		public int Weisungsschlüssel
		{
			get
			{
				return weisungsschlüssel;
			}
			set
			{
				weisungsschlüssel =  value;
			}
		}

		public bool EURO_Gegenwert
		{
			get
			{
				// Walks the named keys and returns true only when the WS91 bit (2048) is set; for
				// 2049 the WS01 bit matches first but is passed over, then WS91 returns true.
				foreach(BuchungModul.Weisungsschlüssel r in BuchungModul.Weisungsschlüssel.GetValues() )
				{
					if((weisungsschlüssel & r.ID) != 0)
					{
						if(r == BuchungModul.Weisungsschlüssel.WS91)
							return true;
					}
				}

				return false;
			}
		}

		public Kostenverrechnung Kostenverrechnung
		{
			get
			{
				return kostenverrechnung;
			}
			set
			{
				kostenverrechnung =  value;
			}
		}

		public string ZusatzInfo
		{
			get
			{
				return zusatzInfo;
			}
			set
			{
				zusatzInfo =  value;
			}
		}

		public bool AngabenBeschränken
		{
			get
			{
				return angabenBeschränken;
			}
			set
			{
				angabenBeschränken =  value;
			}
		}

		public bool IstZahlungspflichtig
		{
			get
			{
				return istZahlungspflichtig;
			}
			set
			{
				istZahlungspflichtig =  value;
			}
		}

		public string Ansprechpartner
		{
			get
			{
				return ansprechpartner;
			}
			set
			{
				ansprechpartner =  value;
			}
		}

		public string Bundesland
		{
			get
			{
				return bundesland;
			}
			set
			{
				bundesland =  value;
			}
		}

		public string Firmennummer
		{
			get
			{
				return firmennummer;
			}
			set
			{
				firmennummer =  value;
			}
		}

		public string Zahlungsartschlüssel
		{
			get
			{
				return zahlungsartschlüssel;
			}
			set
			{
				zahlungsartschlüssel =  value;
			}
		}

		public int AnzahlMeldedatensätze
		{
			get
			{
				// Builds a fresh table through Meldedatensätze, so every read runs the query
				// again.
				return Meldedatensätze.RowCount;
			}
		}

		public FenvitoDataTable Meldedatensätze
		{
			get
			{
				// A new table is loaded on each access, so records added or deleted elsewhere show
				// up on the next read.
				return new WindowsControlLibrary.Data.FenvitoDataTable(User.Current.Datenbankverbindung, "select * from opmeldedatensatz where opid = " + opID);
			}
		}
	}
}
