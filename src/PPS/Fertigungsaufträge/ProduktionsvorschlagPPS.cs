/*
 * Holds one production proposal row of the BedarfsListe table for an article variant at a storage
 * place, together with its quantity, price, discount, supplier and customer. A proposal is either
 * created new, starting on the standard storage place, or loaded by its ID; article, supplier and
 * catalog article objects are then loaded lazily from their IDs on first access. The unit
 * conversion factor comes from the article's base article, either through the Artikel property,
 * through SetArtikelEinheit or through a lazy database query. UpdateLagerInformationen copies
 * stock figures that BestellMengenVorschlag combines with the Aufträge and Bestellungen lists.
 * Save writes the row only when Permanent is set and otherwise deletes a row that already exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using LagerModul;
using ArtikelModul;
using LieferantenModul;
using LieferantenkatalogModul;
using KundenModul;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Der Produktionsvorschlag
	/// </summary>
	public class ProduktionsvorschlagPPS: IDatabaseRow
	{
		public bool TemporärMarkiert;
		public bool Ausgegraut;

		/// <summary>
		/// Die von einem externem Lieferanten bestellte Menge von diesem Artikel
		/// zur Zeit dieser Berechnung.
		/// </summary>
		public decimal Bestellt;
		/// <summary>
		/// Die diejenige Menge des Artikels, der von bereitgestellten (nicht gestarteten)
		/// Fertigungsaufträgen angefordert wird.
		/// </summary>
		public decimal Verfügt;
		/// <summary>
		/// Die diejenige Menge des Artikels, der von gestarteten, aber noch nicht beendeten
		/// Fertigungsaufträgen angefordert wird.
		/// </summary>
		public decimal Reserviert;
		/// <summary>
		/// Die von gestarteten Fertigungsaufträgen bereits produzierte Menge
		/// des Artikels
		/// </summary>
		public decimal Produziert;

		/// <summary>
		/// Normbestand des Artikels zur Zeit der Berechnung.
		/// </summary>
		public decimal NormBestand;
		/// <summary>
		/// Aktueller Bestand des in diesem Produktionsvorschlag enthaltenen Artikels. Dieser
		/// muss nicht mit dem in der <see cref="ArtikelModul.Variante.Bestand"/>-Property übereinstimmen.
		/// </summary>
		public decimal Bestand;
		/// <summary>
		/// Minimalbestand des Artikels zur Zeit dieser Berechnung.
		/// </summary>
		public decimal MinBestand;
		/// <summary>
		/// Maximalbestand des Artikels zur Zeit dieser Berechnung.
		/// </summary>
		public decimal MaxBestand;

		public WertEinheit InProduktion;
		public WertEinheit InProduktionEingesteuert;
		/// <summary>
		/// Produktionsvorschlag, der sowohl den Bestand, als auch
		/// den akuellen Auftragsbestand enthält und so den Nettobestand
		/// ergibt.
		/// </summary>
		public WertEinheit NettoBestand;
		public LagerInfo  LagerInfo;
		public string     Bemerkungen;
		public WertEinheit ProduktionMenge;

		public Einheit       Einheit;
		public Kunden        Kunde;
		public FenvitoDate    Lieferfrist;
		/// <summary>
		/// Part of the identity of a proposal: GetHashCode and Equals both combine the article with
		/// this storage place.
		/// </summary>
		public LagerPlatz    Lager;

		public decimal       EKP;
		public decimal       Rabatt;
		/// <summary>
		/// Holds a valid value only once artikelEinheitGeladen is true; until then FaktorVkZuPPS
		/// and PPSEinheit load it first.
		/// </summary>
		private decimal       faktorVkZuPPS;
		private Einheit       ppsEinheit;
		/// <summary>
		/// Guards the lazy unit load, so the base article is queried at most once until the Artikel
		/// setter clears this flag.
		/// </summary>
		private bool          artikelEinheitGeladen;
		public bool          PreisanfrageErstellt;

		public string        Artikelnummer;
		public string        Zeichnungsnummer;
		public string        Lieferantenbez;

		/// <summary>
		/// A new proposal starts with a quantity of 1; the loading constructor overwrites it with
		/// fpMenge.
		/// </summary>
		public decimal Menge=1;
		public int ArtikelID;
		private Artikel artikel;
		public int LieferantID;
		private Lieferant lieferant;
		public int LieferantenartikelID;
		private Lieferantenkatalog lieferantenartikel;
		/// <summary>
		/// NullBestand is the default, so until another algorithm is set, BestellMengenVorschlag
		/// subtracts the full stock.
		/// </summary>
		private PPSArtikelBedarfsAlgorithmus alg=PPSArtikelBedarfsAlgorithmus.NullBestand;
		private int id;
		// Zuweisung
		private List<ArtikelBestandsbedingung> bestellungen=new List<ArtikelBestandsbedingung>();
		/// <summary>
		/// Returns the live list itself, so callers add their entries directly; BestelltMenge and
		/// BestellMengenVorschlag sum its Menge values.
		/// </summary>
		public List<ArtikelBestandsbedingung> Bestellungen
		{
			get
			{
				return bestellungen;
			}
		}
		// Nachfrage
		private List<ArtikelBestandsbedingung> aufträge=new List<ArtikelBestandsbedingung>();
		/// <summary>
		/// The live demand list; VerfügtMenge and BestellMengenVorschlag sum it, independently of
		/// the Verfügt field.
		/// </summary>
		public List<ArtikelBestandsbedingung> Aufträge
		{
			get
			{
				return aufträge;
			}
		}

		/// <summary>
		/// Sums Menge over Bestellungen; an empty list gives 0.
		/// </summary>
		public decimal BestelltMenge
		{
			get
			{
				decimal sum=0;
				foreach(ArtikelBestandsbedingung b in Bestellungen)
				{
					sum+=b.Menge;
				}
				return sum;
			}
		}

		/// <summary>
		/// Sums Menge over Aufträge; an empty list gives 0.
		/// </summary>
		public decimal VerfügtMenge
		{
			get
			{
				decimal sum=0;
				foreach(ArtikelBestandsbedingung b in Aufträge)
				{
					sum+=b.Menge;
				}
				return sum;
			}
		}

		#region IDatabaseRow Member

		public PPSArtikelBedarfsAlgorithmus PPSArtikelBedarfsAlgorithmus
		{
			get
			{
				return alg;
			}
			set
			{
				alg=value;
			}
		}

		public Lieferant Lieferant
		{
			get
			{
				// Besides loading the supplier, the first access also copies its FirmBez1 into
				// Lieferantenbez.
				if(lieferant==null && DatensatzToolkit.IsValidID(LieferantID))
				{
					lieferant=new Lieferant(LieferantID);
					Lieferantenbez=lieferant.FirmBez1;
				}
				return lieferant;
			}
			set
			{
				// The setter stores the ID and the object but leaves Lieferantenbez as it was.
				LieferantID=DatensatzToolkit.GetNullSafeID(value);
				lieferant=value;
			}
		}

		public Einheit PPSEinheit
		{
			get
			{
				if(!artikelEinheitGeladen)
					ArtikelEinheitLaden();
				return ppsEinheit;
			}
		}

		public decimal FaktorVkZuPPS
		{
			get
			{
				if(!artikelEinheitGeladen)
					ArtikelEinheitLaden();
				return faktorVkZuPPS;
			}
		}

		/// <summary>
		/// Converts by plain multiplication: with a factor of 12, a quantity of 5 gives 60; the
		/// factor is loaded first if needed.
		/// </summary>
		public decimal VkEinheitZuPpsEinheit(decimal mengeVkEinheit)
		{
			return mengeVkEinheit * FaktorVkZuPPS;
		}

		private void ArtikelEinheitLaden()
		{
			// The flag is set before the query, so a missing article or missing row is not queried
			// again and keeps the fallback values.
			artikelEinheitGeladen=true;
			if(ArtikelID!=0)
			{
				// ArtikelID holds a variant ID, so the query reaches the base article through the
				// varianten table.
				using(IDataReaderEx rdr=dbConn.getResultReaderEx("SELECT b.fpFaktorVKzuPPS, b.PPSEinheitID FROM basisartikel b JOIN varianten v ON b.basisartikelid = v.basisartikelid WHERE variantenid = " + ArtikelID))
				{
					if(rdr.Read())
					{
						faktorVkZuPPS = rdr.GetDecimal("fpFaktorVKzuPPS");
						ppsEinheit = Einheiten.GetEinheitByID(rdr.GetNullsafeInt("PPSEinheitID"));
						return;
					}
				}
			}
			// Reached when ArtikelID is 0 or no row is found: factor 1 leaves quantities unchanged
			// and the unit stays null.
			faktorVkZuPPS = 1;
			ppsEinheit = null;
		}

		/// <summary>
		/// Supplies the unit and factor without any database access and marks them as loaded.
		/// </summary>
		public void SetArtikelEinheit(Einheit ppsEinheit, decimal faktorVkZuPPS)
		{
			this.faktorVkZuPPS=faktorVkZuPPS;
			this.ppsEinheit = ppsEinheit;
			artikelEinheitGeladen=true;
		}

		public Artikel Artikel
		{
			get
			{
				if(artikel==null && DatensatzToolkit.IsValidID(ArtikelID))
				{
					// Loading the article also takes the unit and factor from its base article,
					// replacing values set earlier through SetArtikelEinheit.
					artikel=Artikel.Load(ArtikelID);
					artikelEinheitGeladen=true;
					ppsEinheit = artikel.BasisArtikel.PPSEinheit;
					faktorVkZuPPS = artikel.BasisArtikel.FaktorVkZuPPS;
				}
				return artikel;
			}
			set
			{
				ArtikelID=DatensatzToolkit.GetNullSafeID(value);
				artikel=value;
				// Assigning null clears the loaded flag, so the next access to PPSEinheit or
				// FaktorVkZuPPS goes through ArtikelEinheitLaden again.
				if(value!=null)
				{
					// Artikelnummer follows whichever of Artikel or Lieferantenartikel was
					// assigned last, because both setters overwrite it.
					Artikelnummer=value.Artikelnummer;
					artikelEinheitGeladen = true;
					ppsEinheit = artikel.BasisArtikel.PPSEinheit;
					faktorVkZuPPS = artikel.BasisArtikel.FaktorVkZuPPS;
				}
				else
					artikelEinheitGeladen = false;
			}
		}

		public Lieferantenkatalog Lieferantenartikel
		{
			get
			{
				if(lieferantenartikel==null && DatensatzToolkit.IsValidID(LieferantenartikelID))
				{
					lieferantenartikel=new Lieferantenkatalog(LieferantenartikelID);
				}
				return lieferantenartikel;
			}
			set
			{
				LieferantenartikelID=DatensatzToolkit.GetNullSafeID(value);
				lieferantenartikel=value;
				// For a catalog article, Artikelnummer takes its Bestellnummer.
				if(value!=null)
					Artikelnummer=value.Bestellnummer;
			}
		}

		public string Bez1;
		public string Bez2;
		#endregion

		private bool permanent;
		/// <summary>
		/// Soll der Satz permanent in der Datenbank gehalten werden?
		/// </summary>
		public bool Permanent
		{
			get
			{
				return permanent;
			}
			set
			{
				permanent=value;
			}
		}

		/// <summary>
		/// Der Gesamtwert
		/// </summary>
		public decimal Gesamtwert
		{
			get
			{
				// Passes the line value EKP times Menge, for example 10 times 3 = 30, together
				// with Rabatt to FMath.ProzentAbschlagen.
				return FMath.ProzentAbschlagen(EKP*Menge,Rabatt);
			}
		}

		#region IDatabaseRow-Member

		private User User;
		private DB_Connection dbConn;
		/// <summary>
		/// True while a BedarfsListe row exists for this ID; Delete only acts when it is set.
		/// </summary>
		private bool inDbAngelegt;
		/// <summary>
		/// Tells Save to create the row through Insert before updating it.
		/// </summary>
		private bool isnew;

		/// <summary>
		/// The ID stays 0 until the first permanent Save inserts a row.
		/// </summary>
		public ProduktionsvorschlagPPS(bool permanent)
		{
			User=User.Current;
			this.dbConn=User.Datenbankverbindung;
			this.permanent=permanent;
			Ausgegraut=false;
			isnew=true;
			LagerEinrichtung le=LagerEinrichtung.GetEinrichtung();
			Lager=le.Standardlager;
		}

		/// <summary>
		/// A loaded proposal is always permanent and not new, so Save updates the existing row; a
		/// missing row throws InvalidOperationException.
		/// </summary>
		public ProduktionsvorschlagPPS(int id)
		{
			User=User.Current;
			dbConn=User.Datenbankverbindung;
			this.permanent=true;
			this.id=id;
			int lieferantID, variantenID, kundenID;
			using(IDataReaderEx rdr=dbConn.getResultReaderEx("select * from BedarfsListe where BedarfsListeID="+ID))
			{
				if(!rdr.Read())
					throw new InvalidOperationException(Sprachtools.Translate("Position nicht in Datenbank vorhanden"));

				variantenID = DB_Connection.DBToInt(rdr["VariantenID"]);
				lieferantID = DB_Connection.DBToInt(rdr["LieferantID"]);
				// Only the ID is stored here; the catalog article is loaded lazily, so
				// Artikelnummer is not taken from its Bestellnummer.
				LieferantenartikelID = rdr.GetNullsafeInt("LieferantenartikelstammID");
				kundenID = DB_Connection.DBToInt(rdr["KundenID"]);
				Menge = rdr.GetDecimal("fpMenge");
				EKP = rdr.GetDecimal("fpEKP");
				Rabatt = rdr.GetDecimal("fpRabatt");
				Bemerkungen = rdr.GetString("aBemerkungen");
				Lieferfrist = rdr.GetFenvitoDate("dateLieferfrist");
				Lager=LagerManager.GetLagerPlatz(Benutzerverwaltung.User.Current,rdr.GetInt32("LagerplatzID"));
				PreisanfrageErstellt=rdr.GetBoolean("bPreisanfrageErstellt");
				Bez1=rdr.GetString("aBez1");
				Bez2=rdr.GetString("aBez2");
			}
			// Only IDs other than -1 are loaded; the property setters then also fill LieferantID,
			// ArtikelID, Artikelnummer and the unit data.
			if(lieferantID!=-1)
			{
				Lieferant=new Lieferant(lieferantID);
			}
			if(variantenID!=-1)
			{
				Artikel=Artikel.Load(variantenID);
			}
			if(kundenID!=-1)
				Kunde=new Kunden(kundenID);
			// Wenn Artikel, dann Lagerinformationen aktualisieren
			if(Artikel!=null)
				UpdateLagerInformationen();
			// With neither a valid catalog article nor a valid variant, Artikelnummer becomes "*".
			if(!DatensatzToolkit.IsValidID(LieferantenartikelID) && !DatensatzToolkit.IsValidID(ArtikelID))
			{
				Artikelnummer="*";
			}
			inDbAngelegt=true;
			Ausgegraut=false;
		}

		/// <summary>
		/// Errechnet den BestellMengenVorschlag aus Aufträgen, Bestellungen und Bestand.
		/// </summary>
		public decimal BestellMengenVorschlag
		{
			// Demand minus orders, adjusted by the algorithm, with no lower bound: Aufträge 50 and
			// Bestellungen 20 give 30; with Bestand 15, MinBestand 10 and NormBestand 40,
			// MinBestand gives 30+10-15=25, NormBestand gives 30+40-15=55, and any other algorithm
			// gives 30-15=15.
			get
			{
				decimal sum=0;
				decimal sum2=0;
				foreach(ArtikelBestandsbedingung b in Aufträge)
				{
					sum+=b.Menge;
				}
				foreach(ArtikelBestandsbedingung b in Bestellungen)
				{
					sum2+=b.Menge;
				}
				decimal vorschlag=sum-sum2;

				if(alg==PPSArtikelBedarfsAlgorithmus.MinBestand)
				{
					vorschlag+=MinBestand-Bestand;
				}
				else if(alg==PPSArtikelBedarfsAlgorithmus.NormBestand)
				{
					vorschlag+=Math.Max(MinBestand,NormBestand)-Bestand;
				}
				else
					vorschlag+=-Bestand;

				return vorschlag;
			}
		}

		/// <summary>
		/// Legt den Produktionsvorschlag in der Datenbank an.
		/// </summary>
		private void Insert()
		{
			// Only the key column is written here; Save fills every other column right afterwards
			// in the same transaction.
			id=dbConn.NextAvailableID("BedarfsListe","BedarfsListeID");
			dbConn.nonquery("insert into BedarfsListe (BedarfsListeID) values("+ID+")");
		}

		public int ID
		{
			get
			{
				return id;
			}
		}

		public void Save()
		{
			// A proposal that is not permanent is never written; an existing row is deleted
			// instead.
			if(!Permanent)
			{
				if(inDbAngelegt)
					Delete();
				return;
			}
			try
			{
				User.Datenbankverbindung.BeginTransaction();
				if(isnew)
				{
					Insert();
				}
				// Reading Artikel, Lieferantenartikel and Lieferant here can trigger their lazy
				// loads; Kunde is written as its ID or as null.
				dbConn.UpdateValues("BedarfsListe","BedarfsListeID="+ID,
					new Parameter("VariantenID", Artikel),
					new Parameter("LieferantenartikelstammID", Lieferantenartikel),
					new Parameter("aBemerkungen", Bemerkungen),
					new Parameter("fpMenge", Menge),
					new Parameter("fpEKP", EKP),
					new Parameter("fpRabatt", Rabatt),
					new Parameter("LieferantID", Lieferant),
					new Parameter("dateLieferfrist", Lieferfrist),
					new Parameter("LagerplatzID", Lager),
					new Parameter("KundenID", Kunde != null ? (object)Kunde.ID : null),
					new Parameter("bPreisanfrageErstellt", PreisanfrageErstellt),
					new Parameter("aBez1", Bez1),
					new Parameter("aBez2", Bez2)
					);
				User.Datenbankverbindung.Commit();
				// Reset only after commit; on rollback the flag stays set, so the insert is repeated.
				isnew=false;
				inDbAngelegt=true;
			}
			catch(Exception)
			{
				// Rolls back and rethrows the original exception, so isnew and inDbAngelegt keep
				// their previous values.
				User.Datenbankverbindung.Rollback();
				throw;
			}

		}

		#endregion

		#region IDatabaseRow Member

		/// <summary>
		/// Löscht den Satz in der Datenbank
		/// </summary>
		public void Delete()
		{
			// Does nothing if no row exists; a constraint error is turned into an
			// ApplicationException with a translated message.
			if(inDbAngelegt)
			{
				try
				{
					dbConn.DeleteRow("BedarfsListe", "BedarfsListeID="+ID);
					inDbAngelegt=false;
				}
				catch(FenvitoConstraintException)
				{
					throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gelöscht werden"));
				}

			}
		}
		#endregion


		#region IDatabaseRow Member

		public void UpdateLagerInformationen()
		{
			// Stock figures come from LagerVariante only for an article with stock tracking at a
			// known storage place; otherwise every figure is set to 0.
			if(Lager!=null && Artikel!=null && Artikel.BasisArtikel.Bestandführung)
			{
				LagerVariante var=new LagerVariante(Artikel,Lager);
				Bestand=var.Bestand;
				Bestellt=var.Bestellt;
				Verfügt=var.Verfügt;
				Reserviert=var.Reserviert;
				Produziert=var.InProduktion;
				NormBestand=var.Norm;
				MinBestand=var.Min;
				MaxBestand=var.Max;
			}
			else
			{
				// Keine Informationen vorhanden, setze alles auf Null!
				Bestand=0;
				Bestellt=0;
				Verfügt=0;
				Produziert=0;
				Reserviert=0;
				NormBestand=0;
				MinBestand=0;
				MaxBestand=0;
			}
		}

		public override int GetHashCode()
		{
			// XORs the article ID with the storage place ID, which matches Equals comparing the
			// same two parts.
			return ArtikelID^DatensatzToolkit.GetNullSafeID(Lager);
		}

		public override bool Equals(object obj)
		{
			ProduktionsvorschlagPPS o=(ProduktionsvorschlagPPS)obj;
			return DatensatzToolkit.Vergleich(Artikel,o.Artikel)&&DatensatzToolkit.Vergleich(Lager,o.Lager);
		}


		#endregion

		public string BgKundenBezeichner="";
		public string BgBelegBezeichner="";
	}

	/// <summary>
	/// The private constructor limits this type to the four instances declared below.
	/// </summary>
	public class PPSArtikelBedarfsAlgorithmus: EnumWrapper
	{
		private PPSArtikelBedarfsAlgorithmus(int id, string bez) : base(id, bez) {}

		/// <summary>
		/// Anhand seiner ID wird ein <see cref="PPSArtikelBedarfsAlgorithmus"/> geladen.
		/// </summary>
		/// <param name="val">ID</param>
		public static PPSArtikelBedarfsAlgorithmus GetByID(int val)
		{
			return (PPSArtikelBedarfsAlgorithmus)GetByID(typeof(PPSArtikelBedarfsAlgorithmus),val);
		}

		/// <summary>
		/// Alle Werte zurückgeben
		/// </summary>
		/// <returns>Alle Werte</returns>
		public static PPSArtikelBedarfsAlgorithmus[] GetValues()
		{
			return (PPSArtikelBedarfsAlgorithmus[]) GetValues(typeof(PPSArtikelBedarfsAlgorithmus));
		}

		public static readonly PPSArtikelBedarfsAlgorithmus NormBestand=new PPSArtikelBedarfsAlgorithmus(1,"Normbestand");
		public static readonly PPSArtikelBedarfsAlgorithmus MinBestand=new PPSArtikelBedarfsAlgorithmus(2,"Mindestbestand");
		public static readonly PPSArtikelBedarfsAlgorithmus NullBestand=new PPSArtikelBedarfsAlgorithmus(3,"Nullbestand");
		/// <summary>
		/// BestellMengenVorschlag has no branch of its own for this value and treats it like
		/// NullBestand.
		/// </summary>
		public static readonly PPSArtikelBedarfsAlgorithmus NurNachAufträgen=new PPSArtikelBedarfsAlgorithmus(4,"Nur nach Aufträgen");
	}
}
