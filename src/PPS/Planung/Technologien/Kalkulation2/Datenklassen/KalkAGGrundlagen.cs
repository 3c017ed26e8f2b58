/*
 * Holds the costing basis of one work step: its set-up, processing, waiting and transport times as
 * value-with-unit pairs, its quantity factors, fixed costs and lock flag. The base class drives
 * persistence: CreateEntityParameter names the table, LoadFields fills the properties from a
 * reader row, and GetSaveFields returns the columns to write. The linked resources, assemblies,
 * materials and outsourced work are queried by this record's ID on first access and then cached.
 * Kosten, MengeAGSoll and Nachkalkuliert are not in GetSaveFields, so they live only in memory and
 * are set by callers.
 */
using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using Fenvito.Base;
using Fenvito.Globalization;
using Benutzerverwaltung;



namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen 
{
	/// <summary>
	/// Costing basis of one work step, loaded and saved through FenvitoDatenklasse; linked
	/// resources, materials, assemblies and outsourced work are read lazily on first access.
	/// </summary>
	public class KalkAGGrundlagen : FenvitoDatenklasse
	{		
		private int				techPosID;
		private string			bezeichnung = "";
		private string			nummer      = "";
		private WertEinheit		ta;
		private WertEinheit		tsLohn;
		private WertEinheit		tsMaschine;
		private WertEinheit		wartezeit;
		private WertEinheit		transportzeit;
		private WertEinheit		ausschuss;
		private decimal			ausschussquote;
		/// <summary>
		/// MengeVar and MengeFix describe the work-step quantity as a linear function of the
		/// bill-of-materials quantity; Ausbringmenge inverts it.
		/// </summary>
		private decimal			mengeVar;
		private decimal			mengeFix;
		private int				kalkulationID;
		private int				kalkulationBgGrundlagenID;
		private bool			kalkulationssperre;
		public string			AGPositionsnummer = "";
		
		/// <summary>
		/// Each of the four is null until its property is first read, then filled once and never
		/// re-queried, so records added in the database later stay invisible to this instance.
		/// </summary>
		private ArrayList		kalkRessourcen;
		private ArrayList		kalkBaugruppen;
		private ArrayList		kalkMaterialien;
		private KalkFLGrundlagen kalkFremdleistung;

		private decimal	kosten;
		private decimal	mengeAGSoll;
		private decimal fixeKosten = 0;

		/// <summary>
		/// Soll Arbeitsgangmenge
		/// </summary>
		public decimal Ausbringmenge
		{
			get
			{
				// The processing quantity of the linked work step is read fresh from the database
				// on every get, not cached.
				string sql = "";
				sql += "SELECT fpBearbeitungmenge ";
				sql += "FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid="+techPosID;
				decimal bearbeitungsmenge;
				try
				{
					bearbeitungsmenge = System.Convert.ToDecimal(User.Current.Datenbankverbindung.gettext(sql));
				}
				catch
				{
					// Any failure of the lookup or conversion, such as no matching row, falls back
					// to a factor of 1.
					bearbeitungsmenge = 1;
				}
				decimal stuecklistenmenge = 0;
				// With MengeVar at zero the result is 0 rather than a division error. Example:
				// MengeAGSoll 110, MengeFix 10, MengeVar 2 gives (110 - 10) / 2 = 50.
				if(mengeVar != 0)
				{
					stuecklistenmenge = (mengeAGSoll - this.mengeFix) / mengeVar;
				}
				// Continuing the example with a processing quantity of 3: 3 * 50 = 150.
				return bearbeitungsmenge * stuecklistenmenge;
			}
		}

		/// <summary>
		/// Feste Kosten für AG
		/// </summary>
		public decimal FixeKosten{get{return fixeKosten;} set{fixeKosten=value;}}
		
		/// <summary>
		/// Soll-Menge Arbeitsgang
		/// </summary>
		public decimal MengeAGSoll{get{return mengeAGSoll;} set{mengeAGSoll=value;}}

		public bool Nachkalkuliert = false;
		
		/// <summary>
		/// Kosten des Arbeitsgangs
		/// </summary>
		public decimal Kosten{get{return kosten;} set{kosten=value;}}
		
		#region Positionen

		public string Position
		{
			get
			{
				// Without a position number the text is empty. Otherwise the translated text ends
				// in CRLF, so several positions can be joined into one message.
				if (AGPositionsnummer == "") return "";
				return Sprachtools.Translate("Position {0}: Arbeitsgang '{1} - {2}'\r\n", AGPositionsnummer, Nummer, Bezeichnung);
			}
		}

		#endregion

		#region Zugeordnete Datensätze holen

		/// <summary>
		/// Zugeordnete Kalkulationsdaten - Ressourcen
		/// </summary>
		public ArrayList KalkRessourcen
		{
			get
			{
				// Rows are ordered by ascending ID, so the list order is stable between loads.
				// Each child receives this object as its parent.
				if(kalkRessourcen == null)
				{
					kalkRessourcen = new ArrayList();

					string sql = "SELECT kalkResGrundlagenID FROM kalkResGrundlagen WHERE kalkAGGrundlagenID = "+this.ID+" ";
					sql += "ORDER BY kalkResGrundlagenID ASC";
					FenvitoDataTable dt = new FenvitoDataTable(Db, sql);
					while(!dt.EOF)
					{
						kalkRessourcen.Add(new KalkResGrundlagen(this, dt.GetInt32("kalkResGrundlagenID")));
						dt.Next();
					}
				}

				return kalkRessourcen;
			}
		}

		/// <summary>
		/// Zugeordnete Kalkulationsdaten - Materialien
		/// </summary>
		public ArrayList KalkMaterialien
		{
			get
			{
				if(kalkMaterialien == null)
				{
					kalkMaterialien = new ArrayList();

					string sql = "SELECT * FROM kalkMatGrundlagen WHERE kalkAGGrundlagenID = "+this.ID+" ORDER BY kalkMatGrundlagenID ASC";
					// Unlike resources and assemblies, each material is built from the open reader
					// row, which is passed to its constructor. The reader is disposed when the
					// loop ends.
					using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sql))
					{
						while(rd.Read())
						{
							kalkMaterialien.Add(new KalkMatGrundlagen(this, (rd.GetInt32("kalkMatGrundlagenID")), rd));
						}
					}
				}

				return kalkMaterialien;
			}
		}

		/// <summary>
		/// Zugeordnete Kalkulationsdaten - Baugruppen
		/// </summary>
		public ArrayList KalkBaugruppen
		{
			get
			{
				if(kalkBaugruppen == null)
				{
					kalkBaugruppen = new ArrayList();

					string sql = "SELECT kalkBGGrundlagenID FROM kalkBGGrundlagen WHERE kalkAGGrundlagenID = "+this.ID+" ";
					sql += "ORDER BY kalkBGGrundlagenID ASC";
					FenvitoDataTable dt = new FenvitoDataTable(Db, sql);
					while(!dt.EOF)
					{
						kalkBaugruppen.Add(new KalkBgGrundlagen(this, dt.GetInt32("kalkBGGrundlagenID")));
						dt.Next();
					}
				}

				return kalkBaugruppen;
			}
		}

		/// <summary>
		/// Zugeordnete Kalkulationsdaten - Fremdleistung
		/// </summary>
		public KalkFLGrundlagen KalkFremdleistung
		{
			get
			{
				// When no row exists the field stays null, so every later read runs the query
				// again and still returns null.
				if(kalkFremdleistung == null)
				{
					string sql = "SELECT kalkFLGrundlagenID FROM kalkFLGrundlagen WHERE kalkAGGrundlagenID = "+this.ID;
					FenvitoDataTable dt = new FenvitoDataTable(Db, sql);
					while(!dt.EOF)
					{
						// Only the first row is used, and the loop is left at once.
						kalkFremdleistung = new KalkFLGrundlagen(this, dt.GetInt32("kalkFLGrundlagenID"));
						break;
					}
				}

				return kalkFremdleistung;
			}
		}

		#endregion
		
		public int TechnologiePositionID
		{
			get{return techPosID;}
			set{techPosID = value;}
		}
		

		public string Bezeichnung
		{
			get{return bezeichnung;}
			set{bezeichnung = value;}
		}
		
		public string Nummer
		{
			get{return nummer;}
			set{nummer = value;}
		}
		
		public WertEinheit TA
		{
			get{return ta;}
			set
			{
				// Null is accepted, but any unit outside the time category throws. Because
				// LoadFields assigns through these setters, a stored non-time unit also makes
				// loading fail. Wartezeit, Transportzeit and both processing times check in the
				// same way.
				if (value != null && value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
					throw new ApplicationException(Sprachtools.Translate("Für Rüstzeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
				ta=value;
			}
		}
		
		public WertEinheit TSLohn
		{
			get{return tsLohn;}
			set 
			{
				if (value != null && value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
					throw new ApplicationException(Sprachtools.Translate("Für Bearbeitungzeiten(Lohn) können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
				tsLohn=value;
			}
		}
		
		public WertEinheit TSMaschine
		{
			get{return tsMaschine;}
			set 
			{
				if (value != null && value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
					throw new ApplicationException(Sprachtools.Translate("Für Bearbeitungzeiten(Maschine) können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
				tsMaschine=value;
			}
		}
		
		public WertEinheit Wartezeit
		{
			get{return wartezeit;}
			set
			{
				if (value != null && value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
					throw new ApplicationException(Sprachtools.Translate("Für Wartezeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
				wartezeit=value;
			}
		}
		
		public WertEinheit Transportzeit
		{
			get{return transportzeit;}
			set
			{
				if (value != null && value.AktEinheit.Kategorie != EinheitKategorie.Zeit)
					throw new ApplicationException(Sprachtools.Translate("Für Übergangszeiten können nur Werteinheiten mit Zeitbezug zugewiesen werden!"));
				transportzeit=value;
			}
		}
		
		/// <summary>
		/// Unlike the time properties, scrap takes any unit category.
		/// </summary>
		public WertEinheit Ausschuss
		{
			get{return ausschuss;}
			set{ausschuss=value;}
		}
		
		public decimal AusschussQuote
		{
			get{return ausschussquote;}
			set{ausschussquote=value;}
		}

		public bool Kalkulationssperre
		{
			get{return kalkulationssperre;}
			set{kalkulationssperre=value;}
		}

		public decimal MengeVar
		{
			get{return mengeVar;}
			set{mengeVar = value;}
		}

		public decimal MengeFix
		{
			get{return mengeFix;}
			set{mengeFix = value;}
		}

		public int KalkulationID
		{
			get{return kalkulationID;}
			set{kalkulationID = value;}
		}

		public int KalkulationBgGrundlagenID
		{
			get{return kalkulationBgGrundlagenID;}
			set{kalkulationBgGrundlagenID = value;}
		}
		
		#region Konstruktoren
		/// <summary>
		/// A work-step basis hangs either directly under a costing or under an assembly basis (the
		/// KalkBgGrundlagen overloads). The overloads with an ID pass it to the base for an
		/// existing record.
		/// </summary>
		public KalkAGGrundlagen(PPS.Planung.Technologien.Kalkulation.Kalkulation parent): base(parent)
		{
		}
		public KalkAGGrundlagen(PPS.Planung.Technologien.Kalkulation.Kalkulation parent, int ID) : base(parent, ID)
		{
		}

		public KalkAGGrundlagen(KalkBgGrundlagen parent): base(parent)
		{
		}
		public KalkAGGrundlagen(KalkBgGrundlagen parent, int ID): base(parent, ID)
		{
		}

		#endregion 


		/// <summary>
		/// Supplies the table and the entity's display name and grammatical gender to the base
		/// class.
		/// </summary>
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Kalkaggrundlagen;
			parms.EntityBezeichnung = "Arbeitsgangkalkulationgrundlage";
			parms.EntityGeschlecht = Geschlecht.Neutrum;
		}
		
		protected override Parameter[] GetSaveFields()			
		{
			// The array size must match the number of entries below: adding a column means raising
			// 23 and adding a matching read in LoadFields.
			Parameter[] para = new Parameter[23];
			
			para[0] = new Parameter("TechPosID", techPosID);
			para[1] = new Parameter("aBezeichnung", bezeichnung);
			para[2] = new Parameter("aNummer", nummer);
			// Each value-with-unit property is written as two parameters, the value under its own
			// name and the unit under the same name with a WE suffix.
			para[3] = new WertParameter("ta", ta);
			para[4] = new EinheitParameter("taWE", ta);
			para[5] = new WertParameter("tsLohn", tsLohn);
			para[6] = new EinheitParameter("tsLohnWE", tsLohn);
			para[7] = new WertParameter("tsMasch", tsMaschine);
			para[8] = new EinheitParameter("tsMaschWE", tsMaschine);
			para[9] = new WertParameter("wartezeit", wartezeit);
			para[10] = new EinheitParameter("wartezeitWE", wartezeit);
			para[11] = new WertParameter("transportzeit", transportzeit);
			para[12] = new EinheitParameter("transportzeitWE", transportzeit);
			para[13] = new Parameter("mengeVar", mengeVar);
			para[14] = new Parameter("mengeFix", mengeFix);			
			para[15] = new WertParameter("ausschuss", ausschuss);
			para[16] = new EinheitParameter("ausschussWE", ausschuss);
			para[17] = new Parameter("ausschussquote", ausschussquote);
			// Both parent IDs are passed through NullsafeInt and read back with GetNullsafeInt, so
			// the value and the unset case round-trip in the same form.
			para[18] = new Parameter("kalkulationID", DB_Connection.NullsafeInt(kalkulationID));
			para[19] = new Parameter("kalkBgGrundlagenID", DB_Connection.NullsafeInt(kalkulationBgGrundlagenID));
			para[20] = new Parameter("fpFixeKosten", fixeKosten);
			para[21] = new Parameter("Kalkulationssperre", kalkulationssperre);
			para[22] = new Parameter("aPositionsnummer", AGPositionsnummer);
			return para;
		}
		
		/// <summary>
		/// Column names here must match those in GetSaveFields; the time values are read by base
		/// name, matching the paired columns written there.
		/// </summary>
		protected override void LoadFields(IDataReaderEx rd)
		{
			TechnologiePositionID = rd.GetInt32("TechPosID");
			Bezeichnung = rd.GetString("aBezeichnung");
			Nummer = rd.GetString("aNummer");
			TA = WE.GetWertEinheit(rd,"ta");
			TSLohn = WE.GetWertEinheit(rd,"tsLohn");
			TSMaschine= WE.GetWertEinheit(rd,"tsMasch");
			Wartezeit = WE.GetWertEinheit(rd,"wartezeit");
			Transportzeit = WE.GetWertEinheit(rd,"transportzeit");
			MengeVar = rd.GetDecimal("mengeVar");
			MengeFix = rd.GetDecimal("mengeFix");		
			Ausschuss = WE.GetWertEinheit(rd,"ausschuss");
			AusschussQuote = rd.GetDecimal("ausschussquote");
			KalkulationID = rd.GetNullsafeInt("kalkulationID");
			KalkulationBgGrundlagenID = rd.GetNullsafeInt("kalkBgGrundlagenID");
			FixeKosten = rd.GetDecimal("fpFixeKosten");
			Kalkulationssperre = rd.GetBoolean("Kalkulationssperre");
			AGPositionsnummer = rd.GetString("aPositionsnummer");
		}
		
		protected override void ValidateBeforeSave()
		{
			base .ValidateBeforeSave ();
		}

		/// <summary>
		/// Formats the target work-step quantity with the number of decimal places configured for
		/// quantities. Example: 150 with two places prints "150.00 Durchläufe", with separators
		/// following the current culture.
		/// </summary>
		public override string ToString()
		{
			return MengeAGSoll.ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) + " Durchläufe";
		}
	}
}
