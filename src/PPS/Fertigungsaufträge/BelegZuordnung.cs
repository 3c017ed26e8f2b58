using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using BelegeModul;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Zusammenfassung für BelegZuordnung.
	/// </summary>
	public class BelegZuordnungCollection
	{
		#region Felder
		private ArrayList liste = null;
		#endregion

		#region Eigenschaften
		public int Count
		{
			get
			{
				return liste.Count;
			}
		}
		 
		private ArrayList ZuordnungListe
		{
		
			get
			{
				return liste;
			}
		}
		#endregion

		#region Init
		/// <summary>
		/// Lädt die Belegzuordnungen aus der Datenbank
		/// </summary>
		/// <param name="feauID"></param>
		public static BelegZuordnungCollection GetBelegzuordnungenByFeAUID(int feauID)
		{
			BelegZuordnungCollection coll = new BelegZuordnungCollection();

			string strSQL = "";
			strSQL += "SELECT fabz.*, bap.dateLieferfrist, eb.belegnummer, kd.KundenID, kd.Nummer, kd.aFirm1 ";
			strSQL += "FROM feauftragbelegzuordnung fabz ";
			strSQL += "JOIN bestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = fabz.BestellungArtikelPositionenID ";
			strSQL += "JOIN einkaufbeleg eb ON bap.bestellungID = eb.belegID ";
			strSQL += "JOIN kunden kd ON eb.geschaeftspartnerID = kd.kundenID ";
			strSQL += "WHERE fabz.FEAUftragID = " + feauID;

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
			{			
				while(reader.Read())
				{
					// Column names must match the SELECT. fabz.* provides the position, quantity,
					// document, variant and order columns, and the joins add the delivery date,
					// document number and customer fields.
					BelegZuordnung bz = new BelegZuordnung(reader.GetInt32("bestellungArtikelPositionenID"), WE.GetWertEinheit(reader, "fpMenge"),
						WE.GetWertEinheit(reader, "fpMengeZusatz"), reader.GetInt64("belegnummer"),
						reader.GetInt32("wawiBelegID"), reader.GetInt32("variantenID"),
						reader.GetInt32("kundenID"), reader.GetInt32("nummer"), reader.GetString("aFirm1"), 
						reader.GetInt32("FeAuftragID"), reader.GetFenvitoDate("dateLieferfrist"));
					// Rows loaded from the database are marked as not new. Objects created
					// directly keep the default value true.
					bz.IsNew = false;
					coll.Add(bz);
				}
			}

			return coll;
		}
		#endregion

		public void SaveCollection(int feauID)
		{
			return;
		}


		#region constructors
		public BelegZuordnungCollection()
		{
			liste = new ArrayList();
		}
		#endregion

		#region methods

		/// <summary>
		/// Gibt den Enumerator zurück
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}

		/// <summary>
		/// Fügt eine Belegzuordnung der Liste hinzu
		/// </summary>
		/// <param name="bz"></param>
		public void Add(BelegZuordnung bz)
		{
			// ArrayList.Contains compares with Equals. BelegZuordnung does not override Equals, so
			// a duplicate is only the same instance, and an equal copy is still added.
			if(liste != null && !liste.Contains(bz))
			{
				liste.Add(bz);
			}
		}

		/// <summary>
		/// löscht eine Belegzuordnung aus der Liste
		/// </summary>
		/// <param name="bz"></param>
		public void Remove(BelegZuordnung bz)
		{
			// Unlike Add, which silently skips duplicates, Remove throws if the entry is not in
			// the list.
			if (liste != null&&liste.Contains(bz))
			{
				liste.Remove(bz);
				return;
			}
			throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Zuordnungsliste enthält diese Belegzuordnung nicht!"));
		}
		#endregion

		/// <summary>
		/// überschreibt den Index
		/// </summary>
		public BelegZuordnung this[int index]
		{
			get
			{
				// For an empty list (Count 0) every index throws here.
				if(index < 0 || index > (Count-1))
				{
					throw new System.IndexOutOfRangeException(Fenvito.Globalization.Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				return (BelegZuordnung)liste[index];
			}
		}
	}

	/// <summary>
	/// Datencontainer für die Zuordnung der Bestellungen zu Fertigungsaufträgen
	/// </summary>
	public class BelegZuordnung
	{
		#region Eigenschaften
		private bool isnew = true;
		private WertEinheit menge;
		private WertEinheit zusatzmenge;

		/// <summary>
		/// Id des zugeordneten Beleges
		/// </summary>
		private int belegID;
		/// <summary>
		/// Nummer des zugeordneten Beleges
		/// </summary>
		private long belegNummer;
		/// <summary>
		/// Beleg
		/// </summary>
		private IBeleg beleg;
		/// <summary>
		/// KundenID der zugeordneten Bestellung
		/// </summary>
		private int kundenID;

		private int kundenNummer;
		private string kundenBezeichnung;
		/// <summary>
		/// Fertigungsauftrag
		/// </summary>
		private Fertigungsauftrag feau;
		/// <summary>
		/// AufrtagsID in der Datenbank
		/// </summary>
		private int feauID;
		/// <summary>
		/// Varianten ID der zugeordneten Position
		/// </summary>
		private int variantenID;
		/// <summary>
		/// die BestellungArtikelPositionenID
		/// </summary>
		private int bestellungArtikelPositionenID;
		private FenvitoDate angebotLieferFrist;
		private bool isDummy;
		#endregion

		#region Properties
		public int BestellungArtikelPositionenID
		{
			get
			{
				return bestellungArtikelPositionenID;
			}
		}

		/// <summary>
		/// beschafft den Mitnahmemengen der Zuordnung
		/// </summary>
		public WertEinheit Menge
		{
			get
			{
				return menge;
			}
			set
			{
				menge = value;
			}
		}

		public WertEinheit ZusatzMenge
		{
			get
			{
				return zusatzmenge;
			}
			set
			{
				zusatzmenge = value;
			}
		}

		public IBeleg Beleg
		{
			get
			{
				// The document is loaded once on first access and cached in the field.
				if (beleg == null&&belegID != 0)
				{
					return beleg = Belege.BelegLaden(User.Current,belegID);
				}
				return beleg;
			}
		}

		public BelegTyp BelegTyp
		{
			get
			{
				// If the document is not loaded yet, only the type column is read instead of
				// loading the whole document. The result is not cached, so each call runs a query.
				if (beleg == null)
				{
					if (belegID != 0)
					{
						using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT belegtyp FROM einkaufbeleg WHERE belegid = "+BelegID))
						{
							if (reader.Read())
								return (BelegTyp)reader.GetInt32("belegtyp");
						}
					}
					return BelegTyp.Undefiniert;
				}
				return beleg.BelegTyp;
			}
		}
		
		/// <summary>
		/// gibt die BelegNummer zurück
		/// </summary>
		public long BelegNummer
		{
			get
			{
				return belegNummer;
			}
		}

		/// <summary>
		/// gibt die BelegID zurück
		/// </summary>
		public int BelegID
		{
			get
			{
				return belegID;
			}
		}

		/// <summary>
		/// Gibt die LieferFrist zurück
		/// </summary>
		public FenvitoDate AngebotLieferFrist
		{
			get
			{
				return angebotLieferFrist;
			}
		}

		/// <summary>
		/// gibt die VarianteID zurück
		/// </summary>
		public int VarianteID
		{
			get
			{
				return variantenID;
			}
		}

		/// <summary>
		/// gibt die KundenID zurück
		/// </summary>
		public int KundenID
		{
			get
			{
				return kundenID;
			}
		}

		/// <summary>
		/// gibt die KundenNummer zurück
		/// </summary>
		public int KundenNummer
		{
			get
			{
				return kundenNummer;
			}
		}
		/// <summary>
		/// gibt die KundenBezeichnung zurück
		/// </summary>
		public string KundenBez
		{
			get
			{
				return kundenBezeichnung;
			}
		}

		/// <summary>
		/// gibt den FertigungsAuftrag der Zuordnung zurück
		/// </summary>
		public Fertigungsauftrag FertAuftrag
		{
			get
			{
				// The manufacturing order is created from its ID on first access and cached.
				if(feau == null && feauID != 0)
				{
					return feau = new Fertigungsauftrag(feauID);
				}
				return feau;
			}
		}

		public int FertAuftragID
		{
			get
			{
				return this.feauID;
			}
			set
			{
				this.feauID = value;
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

		public bool IsDummy
		{
			get
			{
				return this.isDummy;
			}
		}
		#endregion

		#region constructors
		/// <summary>The document's number as the document gives it (digits).</summary>
		public BelegZuordnung(int bestellungArtikelPositionenID, WertEinheit menge, WertEinheit zusatzmenge, string belegnummer, int belegID, int variantenID, int kundenID, int kundenNummer, string kundenBez, int auftragID, FenvitoDate angebotLieferFrist)
			: this(bestellungArtikelPositionenID, menge, zusatzmenge, long.Parse(belegnummer), belegID, variantenID, kundenID, kundenNummer, kundenBez, auftragID, angebotLieferFrist)
		{
		}

		public BelegZuordnung(int bestellungArtikelPositionenID, WertEinheit menge, WertEinheit zusatzmenge, long belegnummer, int belegID, int variantenID, int kundenID, int kundenNummer, string kundenBez, int auftragID, FenvitoDate angebotLieferFrist)
		{
			this.bestellungArtikelPositionenID = bestellungArtikelPositionenID;
			this.menge = menge;
			this.zusatzmenge = zusatzmenge;
			belegNummer = belegnummer;
			this.belegID = belegID;
			this.variantenID = variantenID;
			this.kundenID = kundenID;
			this.kundenNummer = kundenNummer;
			kundenBezeichnung = kundenBez;
			this.feauID = auftragID;
			this.angebotLieferFrist = angebotLieferFrist;
			// A zero document ID marks a dummy assignment with no document. Beleg then stays null
			// and BelegTyp returns Undefiniert without a query.
			this.isDummy = belegID == 0;
		}
		#endregion

		#region methodes public
		public bool TrySet(Fertigungsauftrag auftrag)
		{
			// Attaches an already loaded order only if none is cached yet and the IDs match. This
			// saves a later load in FertAuftrag. Returns false if the object was not taken.
			if(this.feau == null&& auftrag != null && feauID == auftrag.ID)
			{
				this.feau = auftrag;
				return true;
			}
			return false;
		}
		
		public bool TrySet(IBeleg beleg)
		{
			// Same rule as for the order: only fills an empty cache, and only with the document
			// whose ID matches.
			if(this.beleg == null && beleg != null && this.belegID == beleg.ID)
			{
				this.beleg = beleg;
				return true;
			}
			return false;
		}
		#endregion
		
	}

}
