/*
 * Represents one report record row in OPMeldedatensatz that belongs to an open item. One
 * constructor loads an existing row by its ID and throws if none is found. The other inserts a new
 * row for an OPID right away, storing only OPID and the transit-trade flag. Properties change only
 * the in-memory fields; Save writes them back by the row ID, and Delete removes the row. The
 * transit-trade flag is set once at creation and is not written by Save, so it can't be changed
 * through this class.
 */
using System;
using System.Data;
using Sprachtools = Fenvito.Globalization.Sprachtools;
using User=Benutzerverwaltung.User;
using Parameter=WindowsControlLibrary.Parameter;
using FenvitoDate=WindowsControlLibrary.FenvitoDate;
using IDataReaderEx=WindowsControlLibrary.IDataReaderEx;

namespace BuchungModul
{
	public class Meldedatensatz
	{
		private int datensatzID;
		private string bezeichnungE;
		private string bezeichnungV;
		private FenvitoDate fällig;
		private int kapitelNrE;
		private int kapitelNrV;
		private string land1;
		private string länderschlüssel1;
		private decimal betrag;
		private bool bVerkaufAnFremde;
		private bool bVerkaufAnAnsaessige;
		private bool bLagerAusland;
		private bool bTransithandel;
		private string land2;
		private string länderschlüssel2;
		private decimal verkaufspreis;
		private string angaben;
		private Belegart belegart;
		private int kennzahl;

		public Meldedatensatz(int id)
		{
			datensatzID = id;
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( " select * from OPMeldedatensatz where OPMeldedatensatzID = " + datensatzID))
			{
				// A missing row is an error here, unlike AuslandsZV, which creates its row on
				// demand.
				if(!reader.Read())
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));

				bezeichnungE = reader.GetString("aWarenbezeichnungE");
				bezeichnungV = reader.GetString("aWarenbezeichnungV");
				fällig = reader.GetFenvitoDate("dateFallig");
				// Assigned to the field directly, so a 0 from the database loads without the check
				// in the KapitelNrE setter.
				kapitelNrE = reader.GetInt32("KapitelNrE");
				kapitelNrV = reader.GetInt32("KapitelNrV");
				land1 = reader.GetString("aLand1");
				länderschlüssel1 = reader.GetString("aLaenderschluessel1");
				betrag = reader.GetDecimal("fpBetrag");
				bVerkaufAnFremde = reader.GetBoolean("bVerkaufAnFremde");
				bTransithandel = reader.GetBoolean("bTransithandel");
				bVerkaufAnAnsaessige = reader.GetBoolean("bVerkaufAnAnsaessige");
				bLagerAusland = reader.GetBoolean("bLagerAusland");
				land2 = reader.GetString("aLand2");
				länderschlüssel2 = reader.GetString("aLaenderschluessel2");
				verkaufspreis = reader.GetDecimal("fpVerkaufspreis");
				angaben = reader.GetString("aAngaben");
				// The stored int is turned back into a Belegart constant, where 0 is Kapital and 1
				// is Sonstige.
				belegart = Belegart.GetByID(reader.GetInt32("eBelegart"));
			}
		}

		/// <summary>
		/// Creates the row at once, so an object built this way already has a valid ID even if Save
		/// is never called; every other field stays at its default (null strings, zero numbers, no
		/// Belegart) until set.
		/// </summary>
		public Meldedatensatz(int opID, bool istTransithandel)
		{
			bTransithandel = istTransithandel;
			// A new transit-trade record also starts marked as a sale to foreigners; for a
			// non-transit record both flags start false.
			bVerkaufAnFremde = istTransithandel;
			datensatzID = User.Current.Datenbankverbindung.InsertValues_ID("OPMeldedatensatz", new Parameter("OPID", opID), new Parameter("bTransithandel", bTransithandel));
		}

		public void Save()
		{
			// Overwrites every listed column with the current values, so a field never set after
			// the second constructor is written as its default.
			User.Current.Datenbankverbindung.UpdateValues( "OPMeldedatensatz", "OPMeldedatensatzID = " + datensatzID,
				new Parameter("aWarenbezeichnungE", BezeichnungE),
				new Parameter("aWarenbezeichnungV", BezeichnungV),
				new Parameter("dateFallig", Fällig),
				new Parameter("KapitelNrE", KapitelNrE),
				new Parameter("KapitelNrV", KapitelNrV),
				new Parameter("aLand1", Land1),
				new Parameter("aLaenderschluessel1", Länderschlüssel1),
				new Parameter("fpBetrag", Betrag),
				new Parameter("bVerkaufAnFremde", bVerkaufAnFremde),
				new Parameter("bVerkaufAnAnsaessige", bVerkaufAnAnsaessige),
				new Parameter("bLagerAusland", bLagerAusland),
				new Parameter("aLand2", Land2),
				new Parameter("aLaenderschluessel2", Länderschlüssel2),
				new Parameter("fpVerkaufspreis", Verkaufspreis),
				new Parameter("aAngaben", Angaben),
				new Parameter("eBelegart", this.Belegart));
		}

		public void Delete()
		{
			// Only removes the row; this object keeps its ID and field values.
			User.Current.Datenbankverbindung.DeleteRow("OPMeldedatensatz", "OPMeldedatensatzID = " + datensatzID);
		}

		public string BezeichnungE
		{
			get
			{
				return bezeichnungE;
			}
			set
			{
				bezeichnungE =  value;
			}
		}

		public string BezeichnungV
		{
			get
			{
				return bezeichnungV;
			}
			set
			{
				bezeichnungV =  value;
			}
		}

		public FenvitoDate Fällig
		{
			get
			{
				return fällig;
			}
			set
			{
				fällig =  value;
			}
		}

		public int KapitelNrE
		{
			get
			{
				return kapitelNrE;
			}
			set
			{
				// Zero is rejected as the required chapter number; any other value, including a
				// negative one, is accepted.
				if(value == 0)
					throw new ArgumentException(Sprachtools.Translate("Kapitel-Nummer des Warenverzeichnisses ist Pflicht."));

				kapitelNrE = value;
			}
		}

		public int KapitelNrV
		{
			get
			{
				return kapitelNrV;
			}
			set
			{
				kapitelNrV =  value;
			}
		}

		public string Land1
		{
			get
			{
				return land1;
			}
			set
			{
				land1 =  value;
			}
		}

		public string Länderschlüssel1
		{
			get
			{
				return länderschlüssel1;
			}
			set
			{
				länderschlüssel1 =  value;
			}
		}

		public decimal Betrag
		{
			get
			{
				return betrag;
			}
			set
			{
				betrag =  value;
			}
		}
		public bool VerkaufAnFremde
		{
			get
			{
				return bVerkaufAnFremde;
			}
			set
			{
				bVerkaufAnFremde =  value;
			}
		}

		public bool VerkaufAnAnsaessige
		{
			get
			{
				return bVerkaufAnAnsaessige;
			}
			set
			{
				bVerkaufAnAnsaessige =  value;
			}
		}

		public bool LagerAusland
		{
			get
			{
				return bLagerAusland;
			}
			set
			{
				bLagerAusland =  value;
			}
		}

		public string Land2
		{
			get
			{
				return land2;
			}
			set
			{
				land2 =  value;
			}
		}

		public string Länderschlüssel2
		{
			get
			{
				return länderschlüssel2;
			}
			set
			{
				länderschlüssel2 =  value;
			}
		}

		public decimal Verkaufspreis
		{
			get
			{
				return verkaufspreis;
			}
			set
			{
				verkaufspreis =  value;
			}
		}

		public string Angaben
		{
			get
			{
				return angaben;
			}
			set
			{
				angaben =  value;
			}
		}

		public Belegart Belegart
		{
			get
			{
				return belegart;
			}
			set
			{
				belegart = value;
			}
		}

		public int Kennzahl
		{
			get
			{
				return kennzahl;
			}
			set
			{
				kennzahl = value;
			}
		}

		/// <summary>
		/// Read-only: the value comes from the database or from the creating constructor.
		/// </summary>
		public bool Transithandel
		{
			get
			{
				return bTransithandel;
			}
		}

		public int ID {get{return datensatzID;}}
	}
}
