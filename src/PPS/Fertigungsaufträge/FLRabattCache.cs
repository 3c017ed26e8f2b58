/*
 * Snapshots the supplier discounts of an external-service technology position for a production
 * order (fapID), archives them in the fremdleistungrabattearchiv table, and later reads them back
 * to rebuild discounts. GetRabattDaten builds one entry per Rabatt from the position's staggered
 * prices, or a single entry holding only article data, and InArchiviertenEintragUmwandeln inserts
 * each entry and keeps the returned row ID. FremdleistungTechPosWiederherstellen loads an order's
 * archived rows, drops entries whose supplier no longer exists, clears unknown supplier-article
 * references and deletes the archive rows. RabattWiederherstellen then turns each remaining entry
 * into a saved Rabatt, and Exists caches row lookups per ID in a Hashtable.
 */
using System;
using System.Collections;
using Benutzerverwaltung;
using PPS.Planung.Technologien;
using ArtikelModul.Rabatte;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// All constructors are private, so instances come only from GetRabattDaten or
	/// FremdleistungTechPosWiederherstellen.
	/// </summary>
	internal class FLRabattCache
	{
		/// <summary>
		/// Archive row ID; 0 means not yet archived, which InArchiviertenEintragUmwandeln relies on
		/// before inserting.
		/// </summary>
		private int id;
		public int ID
		{
			get
			{
				return id;
			}
		}
		private int variantenID;
		public int VariantenID
		{
			get
			{
				return variantenID;
			}
		}
		private int lieferantID;
		public int LieferantID
		{
			get
			{
				return lieferantID;
			}
		}
		private int lieferantenArtikelID;
		public int LieferantenArtikelID
		{
			get
			{
				return lieferantenArtikelID;
			}
		}
		private int fapID;
		public int FapID
		{
			get
			{
				return fapID;
			}
		}
		private string bezeichnung = "";
		public string Bezeichnung 
		{
			get
			{
				return bezeichnung;
			}
		}
		private string beschreibung = "";
		public string Beschreibung 
		{
			get
			{
				return beschreibung; 
			}
		}
		private string kurztext = "";
		public string Kurztext
		{
			get
			{
				return kurztext;
			}
		}
		private decimal preis;
		public decimal Preis
		{
			get
			{
				return preis;
			}
		}
		/// <summary>
		/// The Lieferzeit getter recreates this same zero default whenever a null was assigned from
		/// a Rabatt or from the reader.
		/// </summary>
		private WindowsControlLibrary.WertEinheit lieferzeit = new WindowsControlLibrary.WertEinheit(0, WindowsControlLibrary.Einheiten.GetEinheitByID(14));
		/// <summary>
		/// The default DateTime (DateTime.MinValue) marks a missing date; RabattWiederherstellen
		/// sets DateVon and DateBis only when the value differs from it.
		/// </summary>
		private DateTime von = new DateTime();
		public DateTime Von
		{
			get
			{
				return von;
			}
		}
		private DateTime bis = new DateTime();
		public DateTime Bis
		{
			get
			{
				return bis;
			}
		}
		private RabattTyp typ = RabattTyp.FestpreisAbMenge;
		public RabattTyp Typ
		{
			get
			{
				return typ;
			}
		}
		private string artikelNummer = "";
		public string ArtikelNummer
		{
			get
			{
				return artikelNummer;
			}
		}
		/// <summary>
		/// Replaces a null delivery time with the zero default on first read, so the archive insert
		/// and RabattWiederherstellen can read Wert and AktEinheit or pass it on without null
		/// checks.
		/// </summary>
		public WindowsControlLibrary.WertEinheit Lieferzeit
		{
			get
			{
				if (lieferzeit == null)
				{
					lieferzeit = new WindowsControlLibrary.WertEinheit(0, WindowsControlLibrary.Einheiten.GetEinheitByID(14));
				}
				return lieferzeit;
			}
		}
		/// <summary>
		/// Builds the template entry from the position's article data only; lieferantID -1 marks no
		/// supplier, and this entry is returned alone when the position has no discounts.
		/// </summary>
		private FLRabattCache(int fapID, FremdleistungTechPos flTechPos)
		{
			this.fapID  = fapID;
			variantenID = flTechPos.VariantenID;
			artikelNummer = flTechPos.ArtikelNummer;
			bezeichnung   = flTechPos.ArtikelBezeichnung;
			beschreibung  = flTechPos.ArtikelBezeichnung2;
			kurztext      = flTechPos.ArtikelBemerkung;
			lieferantID   = -1;
		}
		/// <summary>
		/// Copies only order, variant and text fields; supplier, price, delivery time, dates and
		/// type stay at their defaults until GetRabattDaten fills them from a Rabatt, and id stays
		/// 0 so the copy can be archived.
		/// </summary>
		private FLRabattCache(FLRabattCache src)
		{
			fapID        = src.fapID;
			variantenID  = src.variantenID;
			bezeichnung  = src.bezeichnung;
			beschreibung = src.beschreibung;
			kurztext     = src.kurztext;
		}
		/// <summary>
		/// Reads one row of the archive join; because id is taken from RabatteArchivID,
		/// InArchiviertenEintragUmwandeln treats such entries as already archived. aartikelnummer
		/// comes from the LEFT JOIN and may have no matching variant row.
		/// </summary>
		private FLRabattCache(WindowsControlLibrary.IDataReaderEx rd)
		{
			id                 = rd.GetInt32("RabatteArchivID");
			fapID              = rd.GetInt32("fapid");
			variantenID        = rd.GetNullsafeInt("VariantenID");
			lieferantID        = rd.GetNullsafeInt("LieferantID");
			lieferantenArtikelID = rd.GetNullsafeInt("LieferantenArtikelID");
			bezeichnung        = rd.GetString("aBezeichnung");
			beschreibung       = rd.GetString("aBeschreibung");
			kurztext           = rd.GetString("aKurztext");
			preis              = rd.GetDecimal("fpPreis");
			lieferzeit         = WindowsControlLibrary.WE.GetWertEinheit(rd, "Lieferzeit");
			von                = rd.GetDateTime("dateVon");
			bis                = rd.GetDateTime("dateBis");
			typ                = RabattTyp.GetByID(rd.GetInt32("Rabatttyp"));
			artikelNummer      = rd.GetNullsafeString("aartikelnummer");
		}
	
		/// <summary>
		/// Returns null when the position has no external-service data in the database; otherwise
		/// one entry per staggered-price Rabatt, or just the template entry when there are none, so
		/// a non-null list always holds at least one element.
		/// </summary>
		public static ArrayList GetRabattDaten(int fapID, TechnologiePosition techPos)
		{
			FremdleistungTechPos flTechPos = techPos.GetFLTechPosAusDB();

			if (flTechPos == null)
			{
				return null;
			}

			ArrayList result = new ArrayList();
			FLRabattCache minRes = new FLRabattCache(fapID, flTechPos);

			RabattCollection row = RabattCollection.TechnologiePositionStaffelpreise(techPos.ID);

			foreach (Rabatt rabatt in row.Rabatte)
			{
				FLRabattCache fl = new FLRabattCache(minRes);	
			
				fl.lieferantID        = rabatt.LieferantID;
				fl.lieferantenArtikelID = rabatt.lieferantenartikelID;
				// Only the first price of the list is kept, and RabattWiederherstellen writes that
				// single value into every slot: a list of 10, 9, 8 is archived as 10 and restored
				// as 10, 10, 10.
				fl.preis              = rabatt.Preisliste[0];
				fl.lieferzeit         = rabatt.Lieferzeit;
				if (rabatt.DateVon != null)
				{
					// Only the date part is kept, dropping any time of day.
					fl.von = rabatt.DateVon.Date;
				}
				if (rabatt.DateBis != null)
				{
					fl.bis = rabatt.DateBis.Date;
				}
				fl.typ = rabatt.RabattTyp;
				result.Add(fl);	
			}

			if (result.Count == 0)
			{
				result.Add(minRes);
			}

			return result;
		}

		/// <summary>
		/// Inserts this entry as an archive row and stores the generated key in id.
		/// </summary>
		public void InArchiviertenEintragUmwandeln()
		{
			// nicht (wieder) umwandeln, wenn die ID schon gesetzt ist
			if (id != 0)
			{
				return;
			}

			// Nullable IDs go through NullsafeInt, the delivery time is split into value and unit
			// ID, and the Lieferzeit property is read instead of the field so a null delivery time
			// is archived as the zero default.
			WindowsControlLibrary.Parameter[] ps =
				{
					new WindowsControlLibrary.Parameter("VariantenID", WindowsControlLibrary.DB_Connection.NullsafeInt(variantenID)),
					new WindowsControlLibrary.Parameter("LieferantID", WindowsControlLibrary.DB_Connection.NullsafeInt(lieferantID)),										
					new WindowsControlLibrary.Parameter("LieferantenArtikelID", WindowsControlLibrary.DB_Connection.NullsafeInt(lieferantenArtikelID)),
					new WindowsControlLibrary.Parameter("Lieferzeit", Lieferzeit.Wert),										
					new WindowsControlLibrary.Parameter("LieferzeitWE", Lieferzeit.AktEinheit.ID),	
					new WindowsControlLibrary.Parameter("fpPreis", preis),
					new WindowsControlLibrary.Parameter("Rabatttyp", typ.ID),
					new WindowsControlLibrary.Parameter("dateVon", von),
					new WindowsControlLibrary.Parameter("dateBis", bis),
					new WindowsControlLibrary.Parameter("FAPID"  , fapID),
					new WindowsControlLibrary.Parameter("aBezeichnung",   bezeichnung),
					new WindowsControlLibrary.Parameter("aBeschreibung",  beschreibung),	
					new WindowsControlLibrary.Parameter("aKurztext",      kurztext)      };

			id = User.Current.Datenbankverbindung.InsertValues_ID("fremdleistungrabattearchiv", ps);
		}
		/// <summary>
		/// Reports whether query + id returns any row, caching each answer in ht under id so
		/// entries sharing a supplier cost one query; query must be written so that appending the
		/// number completes it, as the callers' "... = " strings are.
		/// </summary>
		private static bool Exists(Hashtable ht, string query, int id)
		{
			if (ht.ContainsKey(id))
			{
				return (bool)(ht)[id];
			}
			else
			{
				WindowsControlLibrary.IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(query + id);
				bool ex;
				ex = rd.Read();
				rd.Close();
				ht.Add(id, ex);
				return ex;
			}
		}

		/// <summary>
		/// Creates a new Rabatt in rcol from this entry and saves it, filling every price slot with
		/// the single archived price and leaving dates unset when they still hold the default
		/// DateTime.
		/// </summary>
		public void RabattWiederherstellen(RabattCollection rcol)
		{
			Rabatt row = new Rabatt(rcol);

			for (int i=0; i<row.Preisliste.Length; i++)
			{
				row.Preisliste[i] = preis;
			}
		
			row.LieferantID = lieferantID;
			row.lieferantenartikelID = lieferantenArtikelID;

			row.Lieferzeit  = Lieferzeit;
			row.RabattTyp   = typ;
			if (von != new DateTime())
			{
				row.DateVon = new WindowsControlLibrary.FenvitoDate(von);
			}
			if (bis != new DateTime())
			{
				row.DateBis = new WindowsControlLibrary.FenvitoDate(bis);
			}

			row.SaveNoMultiWarning();
		}

		/// <summary>
		/// Returns an empty list, without checks or deletion, when the order has no archived rows;
		/// otherwise returns the filtered entries for the caller to restore one by one with
		/// RabattWiederherstellen.
		/// </summary>
		public static ArrayList FremdleistungTechPosWiederherstellen(int fapID, TechnologiePosition techPos)
		{
			ArrayList ars = new ArrayList();

			WindowsControlLibrary.IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT f.*, v.aartikelnummer FROM fremdleistungrabattearchiv f LEFT JOIN varianten v ON v.variantenid = f.variantenid WHERE fapid = " + fapID);

			while (rd.Read())
			{
				ars.Add(new FLRabattCache(rd));
			}
			rd.Close();

			if (ars.Count == 0)
			{
				return ars;
			}

			FremdleistungTechPos flTechPos = new FremdleistungTechPos(techPos.Technologie);
			flTechPos.ArtikelNummer      = ((FLRabattCache)ars[0]).artikelNummer;
			flTechPos.ArtikelBezeichnung = ((FLRabattCache)ars[0]).bezeichnung;
			flTechPos.ArtikelBezeichnung2= ((FLRabattCache)ars[0]).beschreibung;
			flTechPos.ArtikelBemerkung   = ((FLRabattCache)ars[0]).kurztext;

			bool save = techPos.CanFremdleistung;
			techPos.CanFremdleistung = true;
			techPos.CanFremdleistung = save;

			// löschen, wenn lieferantID 0 ist oder keine entsprechende ID/zeile gefunden wird
			Hashtable hk = new Hashtable();
			// Walks backwards so RemoveAt never shifts an entry still to be visited: with three
			// entries, removing index 2 leaves indexes 0 and 1 in place.
			for (int i = ars.Count - 1; i >= 0; i--)
			{
				FLRabattCache c = (FLRabattCache)ars[i];
				if (c.lieferantID == 0 || !Exists(hk, "SELECT kundenid FROM kunden WHERE kundenID = ", c.lieferantID))
				{
					ars.RemoveAt(i);
				}
			}

			// lieferantenArtikelID löschen, wenn keine entsprechende ID/zeile gefunden wird
			hk = new Hashtable();
			// A fresh cache is used because these IDs are looked up in another table; only
			// positive IDs are checked, and an unknown one is reset to 0 instead of removing the
			// entry.
			foreach (FLRabattCache c in ars)
			{
				if (c.lieferantenArtikelID > 0 && !Exists(hk, "SELECT lieferantenartikelstammid FROM lieferantenartikelstamm WHERE lieferantenartikelstammID = ", c.lieferantenArtikelID))
				{
					c.lieferantenArtikelID = 0;
				}
			}
			
			// Alle Rabatte löschen
			User.Current.Datenbankverbindung.nonquery("DELETE FROM fremdleistungrabattearchiv WHERE fapid = " + fapID);

			// By now the order's archive rows are deleted from the table, so the caller must
			// restore from this list.
			return ars;
		}
	}
}
