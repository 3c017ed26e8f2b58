/*
 * Holds one document row of einkaufbeleg together with its article and text lines, and writes them
 * back. A constructor either loads an existing key or inserts a new row numbered by its key and
 * then loads it. Laden fills the header, then the article lines from the kind's line table, then
 * the text lines, so Positionen lists article lines first. Totals and tax slots are not stored
 * fields; they are computed from the article lines on every read. Setters mark the document
 * modified, Save writes header and lines and clears the mark, and QueryEditmode and LeaveEditmode
 * take and release a row lock on the record.
 */
using System;
using System.Collections.Generic;
using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;
using GeschäftspartnerModul;
using WährungsModul;

namespace BelegeModul
{
	/// <summary>
	/// A document as stored: its row in einkaufbeleg (which holds sales and purchase documents,
	/// told apart by BelegTyp) and its lines in the table of its kind (BasisArtikelPosition.Tabelle). The amounts and the
	/// three tax slots are summed from the lines.
	/// </summary>
	public class Beleg_aus_DB : IBeleg
	{
		/// <summary>
		/// Used for every database access and returned as Bearbeiter. The loaded bearbeiterID is
		/// kept separately.
		/// </summary>
		private readonly User user;
		private int id;
		private BelegTyp belegTyp;
		private string belegNummer = "";
		private string belegNummer2 = "";
		private string lieferantenBez = "";
		private FenvitoDate belegDatum;
		private FenvitoDate erstellt;
		private FenvitoDate fälligkeitsDatum;
		private int geschäftspartnerID;
		private Geschäftspartner geschäftspartner;
		/// <summary>
		/// Set only by the constructor that creates a row. It makes Geschäftspartner hand out an
		/// empty partner instead of null.
		/// </summary>
		private bool neu;
		private int bearbeiterID;
		private int zahlungsbedingungID;
		private ZahlungsArt zahlungsart = ZahlungsArt.Kein;
		private BruttoNetto bruttoNetto = BruttoNetto.Netto;
		private FenvitoDate fälligkeitsDatum2;
		private int währungID;
		/// <summary>
		/// Laden overwrites this default from fpKurs. Wert_BW2MW treats a rate of 0 as 1.
		/// </summary>
		private decimal kurs = 1;
		private decimal skontobetrag1;
		private decimal skontobetrag2;
		private decimal proformarechnungBetrag;
		private int kostenstelleID;
		private int kostenträgerID;
		private int kostenstelle2ID;
		private int kostenstelle3ID;
		private int vertreter1ID;
		private int vertreter2ID;
		private decimal belegRabatt;
		private bool ausgedruckt;
		private bool barzahlung;
		private bool abgeschlossen;
		private bool verbucht;
		private bool bezahlt;
		private decimal bereitsBezahlt;
		private bool isDeleted;
		private bool modified;
		/// <summary>
		/// Null outside edit mode. It is created by the first QueryEditmode and dropped by
		/// LeaveEditmode.
		/// </summary>
		private DataRowLocker locker;
		/// <summary>
		/// Holds article lines in key order, then text lines, then any lines added by
		/// PositionÜbernehmen. Positionen hands out this list itself.
		/// </summary>
		private readonly List<IPosition> positionen = new List<IPosition>();
		/// <summary>
		/// The document's three tax slots. The Steuerschlüssel getter overwrites them whenever at
		/// least one article line carries a key.
		/// </summary>
		private readonly Steuerschlüssel[] steuerschlüssel = new Steuerschlüssel[3];
		private int preisListe;

		/// <summary>The stored document with this key (einkaufbeleg.BelegID).</summary>
		public Beleg_aus_DB(int belegID) : this(User.Current, belegID)
		{
		}

		public Beleg_aus_DB(User user, int belegID)
		{
			this.user = user;
			Laden(belegID);
		}

		/// <summary>A new document of this kind in the tenant's currency, stored at once (number = its key).</summary>
		public Beleg_aus_DB(User user, BelegTyp typ)
		{
			this.user = user;
			DB_Connection db = user.Datenbankverbindung;
			DateTime jetzt = db.GetDateTime();
			// The returned new BelegID is used as the document's number and as the key to load.
			int neu = db.InsertValues_ID("einkaufbeleg",
				new Parameter("BelegTyp", (int)typ),
				new Parameter("dateAusgang", jetzt.Date),
				new Parameter("dateErstellung", jetzt),
				new Parameter("BearbeiterID", user.ID),
				new Parameter("WaehrungID", user.Mandant.WährungID));
			// The number is stored as text and as a number, both equal to the key. For example,
			// key 1234 gives "1234" and 1234.
			db.UpdateValues("einkaufbeleg", "BelegID=" + neu, new Parameter("aBelegNummer", neu.ToString()), new Parameter("BelegNummer", neu));
			Laden(neu);
			this.neu = true;
		}

		private void Laden(int belegID)
		{
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM einkaufbeleg WHERE BelegID=@id", new Parameter("id", belegID)))
			{
				// A key without a row raises FenvitoRecordNotFoundException before any field is
				// touched.
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Beleg {0} nicht gefunden", belegID));
				id = belegID;
				belegTyp = (BelegTyp)rd.GetInt32("BelegTyp");
				belegNummer = rd.GetString("aBelegNummer");
				belegNummer2 = rd.GetString("aBelegNummer2");
				belegDatum = rd.GetFenvitoDate("dateAusgang");
				erstellt = rd.GetFenvitoDate("dateErstellung");
				fälligkeitsDatum = rd.GetFenvitoDate("dateFaellig");
				// A NULL second due date stays null; Save writes null back as DBNull.
				fälligkeitsDatum2 = rd.IsDBNull("dateFaellig2") ? null : rd.GetFenvitoDate("dateFaellig2");
				bruttoNetto = BruttoNetto.GetByID(rd.GetInt32("eBruttoNetto"));
				geschäftspartnerID = rd.GetInt32("GeschaeftspartnerID");
				lieferantenBez = rd.GetNullsafeString("aLieferantenBez");
				bearbeiterID = rd.GetInt32("BearbeiterID");
				zahlungsbedingungID = rd.GetInt32("ZahlungsbedingungID");
				zahlungsart = ZahlungsArt.GetByID(rd.GetInt32("eZahlungsart"));
				währungID = rd.GetInt32("WaehrungID");
				kurs = rd.GetDecimal("fpKurs");
				skontobetrag1 = rd.GetDecimal("fpSkontobetrag1");
				skontobetrag2 = rd.GetDecimal("fpSkontobetrag2");
				proformarechnungBetrag = rd.GetDecimal("fpProformaBetrag");
				kostenstelleID = rd.GetInt32("defaultkostenstelleID");
				kostenträgerID = rd.GetInt32("DefaultKostentraegerID");
				kostenstelle2ID = rd.GetInt32("defaultkostenstelleID2");
				kostenstelle3ID = rd.GetInt32("defaultkostenstelleID3");
				vertreter1ID = rd.GetInt32("defaultVertreterID1");
				vertreter2ID = rd.GetInt32("defaultVertreterID2");
				belegRabatt = rd.GetDecimal("fpBelegRabatt");
				ausgedruckt = rd.GetBoolean("bAusgedruckt");
				barzahlung = rd.GetBoolean("bBarzahlung");
				// Abgeschlossen is read from bGebucht, and Save writes it back to the same column.
				abgeschlossen = rd.GetBoolean("bGebucht");
				verbucht = rd.GetBoolean("bVerbucht");
				bezahlt = rd.GetBoolean("bBezahlt");
				bereitsBezahlt = rd.GetDecimal("fpBereitsBezahlt");
				preisListe = rd.GetInt32("ePreisliste");
			}
			// Clearing first keeps a reload from doubling the lines.
			positionen.Clear();
			// The keys are collected and this reader is closed before each line is built from its
			// key, so no line query runs while the reader is open.
			List<int> ids = new List<int>();
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT " + BasisArtikelPosition.Schlüssel(belegTyp) + " AS id FROM " + BasisArtikelPosition.Tabelle(belegTyp) + " WHERE "
				+ BasisArtikelPosition.BelegSpalte(belegTyp) + "=@id ORDER BY id",
				new Parameter("id", id)))
				while (rd.Read())
					ids.Add(rd.GetInt32("id"));
			foreach (int posID in ids)
				positionen.Add(new ArtikelPosition_aus_DB(user, this, posID));
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM belegtextpositionen WHERE BelegID=@id ORDER BY BelegTextPositionenID", new Parameter("id", id)))
				while (rd.Read())
					positionen.Add(new BestellungTextPosition(this, rd));
		}

		public int ID { get { return id; } }
		public BelegTyp BelegTyp { get { return belegTyp; } }
		public string BelegNummer { get { return belegNummer; } set { belegNummer = value ?? ""; modified = true; } }
		public int Lieferantennummer
		{
			get
			{
				// Reading through the property may load the partner and cache it.
				Geschäftspartner gp = Geschäftspartner;
				return gp == null ? 0 : gp.Nummer;
			}
		}

		public string LieferantenBez { get { return lieferantenBez; } }

		public string BelegNummer2 { get { return belegNummer2; } set { belegNummer2 = value ?? ""; modified = true; } }
		public FenvitoDate BelegDatum { get { return belegDatum; } set { belegDatum = value; modified = true; } }
		public FenvitoDate FälligkeitsDatum2 { get { return fälligkeitsDatum2; } set { fälligkeitsDatum2 = value; modified = true; } }
		public FenvitoDate Erstellt { get { return erstellt; } }

		/// <summary>The due date: as stored, else the document date plus the net days of its terms.</summary>
		public FenvitoDate FälligkeitsDatum
		{
			get
			{
				// A stored due date wins. Otherwise it is derived: with 30 net days it falls 30
				// days after the document date, and without terms it equals the document date.
				if (fälligkeitsDatum != null)
					return fälligkeitsDatum;
				if (belegDatum == null)
					return null;
				Zahlungsbedingung zb = Zahlungsbedingung;
				return new FenvitoDate(belegDatum.Date.AddDays(zb == null ? 0 : zb.NettoTage));
			}
			set { fälligkeitsDatum = value; modified = true; }
		}

		/// <summary>The partner's contact the document is addressed to (kept with the loaded document).</summary>
		public Ansprechpartner Ansprechpartner { get; set; }

		/// <summary>The tax key with this key (a document of any partner uses it as it is).</summary>
		public Steuerschlüssel SteuerschlüsselTest(int steuerschlüsselID)
		{
			// Builds a new key object on each call from the key alone, without checking the
			// document.
			return new Steuerschlüssel(user, steuerschlüsselID);
		}

		public Geschäftspartner Geschäftspartner
		{
			// The document keeps the partner it hands out, so a partner loaded into it (Load) becomes
			// the document's; a new document hands out an empty one to load into.
			get
			{
				// The partner is resolved once and then cached: loaded when the key is valid, an
				// empty partner for a newly created document, otherwise null.
				if (geschäftspartner == null)
					geschäftspartner = DatensatzToolkit.IsValidID(geschäftspartnerID) ? Geschäftspartner.CreateGeschäftspartner(geschäftspartnerID) : neu ? new Geschäftspartner() : null;
				return geschäftspartner;
			}
			set { geschäftspartner = value; geschäftspartnerID = value == null ? 0 : value.ID; modified = true; }
		}

		public int PreisListe { get { return preisListe; } set { preisListe = value; modified = true; } }

		public User Bearbeiter { get { return user; } }

		public Zahlungsbedingung Zahlungsbedingung
		{
			// Builds a new terms object on every read, so changes to it are not kept by the
			// document.
			get { return DatensatzToolkit.IsValidID(zahlungsbedingungID) ? new Zahlungsbedingung(user, zahlungsbedingungID) : null; }
			set { zahlungsbedingungID = value == null ? 0 : value.ID; modified = true; }
		}

		public ZahlungsArt Zahlungsart { get { return zahlungsart; } set { zahlungsart = value; modified = true; } }

		/// <summary>
		/// The up to three tax keys of the lines, in the order they first occur; while no line has
		/// one, the document's own (slot 0 set by whoever makes the document).
		/// </summary>
		public Steuerschlüssel[] Steuerschlüssel
		{
			get
			{
				Steuerschlüssel[] st = new Steuerschlüssel[3];
				int n = 0;
				// Collects up to three distinct keys by ID in the order they first appear. For
				// example, lines keyed A, B, A, C, D give slots A, B, C, and D is dropped.
				foreach (IArtikelPosition p in ArtikelPositionen)
				{
					if (p.Steuerschlüssel == null)
						continue;
					int i = Slot(st, p.Steuerschlüssel);
					if (i < 0 && n < 3)
						st[n++] = p.Steuerschlüssel;
				}
				if (n > 0)
					st.CopyTo(steuerschlüssel, 0);
				// Returns the field itself, so a caller writing into the array changes the
				// document's slots.
				return steuerschlüssel;
			}
		}

		/// <summary>
		/// Keys are matched by ID, not by reference; the result is -1 when the key is in no slot.
		/// </summary>
		private static int Slot(Steuerschlüssel[] st, Steuerschlüssel s)
		{
			for (int i = 0; i < st.Length; i++)
				if (st[i] != null && st[i].ID == s.ID)
					return i;
			return -1;
		}

		public decimal[] SteuerschlüsselGesamtWert
		{
			get
			{
				Steuerschlüssel[] st = Steuerschlüssel;
				decimal[] w = new decimal[3];
				// Net totals per slot. A line whose key missed the three slots, such as D above,
				// adds to no slot but still counts in NettoGesamtWert.
				foreach (IArtikelPosition p in ArtikelPositionen)
					if (p.Steuerschlüssel != null && Slot(st, p.Steuerschlüssel) >= 0)
						w[Slot(st, p.Steuerschlüssel)] += p.GesamtPreisNetto;
				return w;
			}
		}

		public decimal[] SteuerschlüsselSteuerBetrag
		{
			get
			{
				Steuerschlüssel[] st = Steuerschlüssel;
				decimal[] w = SteuerschlüsselGesamtWert;
				decimal[] t = new decimal[3];
				for (int i = 0; i < 3; i++)
					if (st[i] != null)
						t[i] = FMath.Round(w[i] * st[i].Steuersatz / 100);
				return t;
			}
		}

		public decimal NettoGesamtWert
		{
			get
			{
				decimal s = 0;
				foreach (IArtikelPosition p in ArtikelPositionen)
					s += p.GesamtPreisNetto;
				return s;
			}
		}

		public decimal SteuerBetrag
		{
			get
			{
				decimal s = 0;
				foreach (decimal t in SteuerschlüsselSteuerBetrag)
					s += t;
				return s;
			}
		}

		/// <summary>
		/// Gross is the net sum plus the slot taxes. Gesamtwert and the fpGesamtwert written by
		/// Save are the net sum.
		/// </summary>
		public decimal BruttoGesamtWert { get { return NettoGesamtWert + SteuerBetrag; } }
		public decimal Gesamtwert { get { return NettoGesamtWert; } }
		public decimal Skontobetrag1 { get { return skontobetrag1; } }
		public decimal Skontobetrag2 { get { return skontobetrag2; } }
		public decimal ProformarechnungBetrag { get { return proformarechnungBetrag; } }
		public BruttoNetto BruttoNetto { get { return bruttoNetto; } set { bruttoNetto = value; modified = true; } }

		public Währung Währung
		{
			get { return DatensatzToolkit.IsValidID(währungID) ? Währung.GetByID(währungID) : null; }
		}

		public decimal Kurs { get { return kurs; } }

		public bool IsFremdwährung
		{
			// Counts as foreign only when a valid currency differs from the tenant's. The setter
			// has no effect.
			get { return DatensatzToolkit.IsValidID(währungID) && währungID != user.Mandant.WährungID; }
			set { }
		}

		public bool Umgerechnet { get; set; }

		/// <summary>An amount in the document's currency in the tenant's: divided by the rate.</summary>
		public decimal Wert_BW2MW(decimal wert, int nachkommastellen, Währung währung)
		{
			// Divides by the rate and rounds midpoints away from zero. For example, 119 at rate
			// 1.19 with 2 places gives 100.00, and 0.125 rounds to 0.13.
			decimal k = kurs == 0 ? 1 : kurs;
			return Math.Round(wert / k, nachkommastellen, MidpointRounding.AwayFromZero);
		}

		/// <summary>The article lines of the document (a list of their own).</summary>
		public IList<IArtikelPosition> ArtikelPositionen
		{
			get
			{
				// Builds a new filtered list on each read, so adding to it adds nothing to the
				// document.
				List<IArtikelPosition> l = new List<IArtikelPosition>();
				foreach (IPosition p in positionen)
					if (p is IArtikelPosition)
						l.Add((IArtikelPosition)p);
				return l;
			}
		}

		public IList<IPosition> Positionen { get { return positionen; } }

		public IArtikelPosition GetArtikelPositionByID(int id)
		{
			// Only lines of type BasisArtikelPosition are matched by their ID; anything else
			// returns null.
			foreach (IArtikelPosition p in ArtikelPositionen)
				if (p is BasisArtikelPosition && ((BasisArtikelPosition)p).ID == id)
					return p;
			return null;
		}

		public Kostenstelle DefaultKostenstelle
		{
			get { return DatensatzToolkit.IsValidID(kostenstelleID) ? new Kostenstelle(user, kostenstelleID) : null; }
		}

		public Kostenstelle DefaultKostenträger
		{
			get { return DatensatzToolkit.IsValidID(kostenträgerID) ? new Kostenstelle(user, kostenträgerID) : null; }
		}

		public Kostenstelle DefaultKostenstelle2
		{
			get { return DatensatzToolkit.IsValidID(kostenstelle2ID) ? new Kostenstelle(user, kostenstelle2ID) : null; }
		}

		public Kostenstelle DefaultKostenstelle3
		{
			get { return DatensatzToolkit.IsValidID(kostenstelle3ID) ? new Kostenstelle(user, kostenstelle3ID) : null; }
		}

		public Vertreter DefaultVertreter1 { get { return Vertreter.Laden(user, vertreter1ID); } }
		public Vertreter DefaultVertreter2 { get { return Vertreter.Laden(user, vertreter2ID); } }
		public decimal BelegRabatt { get { return belegRabatt; } }
		public bool Ausgedruckt { get { return ausgedruckt; } }

		public bool Barzahlung { get { return barzahlung; } set { barzahlung = value; modified = true; } }
		public bool Abgeschlossen { get { return abgeschlossen; } set { abgeschlossen = value; modified = true; } }
		public bool Verbucht { get { return verbucht; } set { verbucht = value; modified = true; } }
		public bool Bezahlt { get { return bezahlt; } set { bezahlt = value; modified = true; } }
		public decimal BereitsBezahlt { get { return bereitsBezahlt; } set { bereitsBezahlt = value; modified = true; } }
		public bool IsDeleted { get { return isDeleted; } }
		public bool IsNew { get { return id == 0; } }
		public bool Modified { get { return modified; } }

		public void SetModified()
		{
			modified = true;
		}

		public bool QueryEditmode()
		{
			// The lock is created once and reused by later calls until LeaveEditmode drops it.
			if (locker == null)
				locker = new DataRowLocker(user, "einkaufbeleg", "BelegID", id);
			return locker.QueryEditmode();
		}

		public bool QueryEditmode(bool nachfragen)
		{
			return QueryEditmode();
		}

		public void LeaveEditmode()
		{
			if (locker != null)
				locker.LeaveEditmode();
			locker = null;
		}

		/// <summary>Writes numbers, dates, partner and its name, terms, payment kind, gross/net, price list, net total and tax, the status flags and what was paid, and the lines.</summary>
		public void Save()
		{
			long nummer;
			// A partner object set or loaded into the document overrides the stored key before
			// writing.
			if (geschäftspartner != null)
				geschäftspartnerID = geschäftspartner.ID;
			// The partner's name is refreshed only for a valid partner; otherwise the old name is
			// written back.
			if (DatensatzToolkit.IsValidID(geschäftspartnerID))
				lieferantenBez = Geschäftspartner.FirmBez1;
			user.Datenbankverbindung.UpdateValues("einkaufbeleg", "BelegID=" + id,
				new Parameter("aBelegNummer", belegNummer), new Parameter("BelegNummer", long.TryParse(belegNummer, out nummer) ? nummer : 0),
				new Parameter("aBelegNummer2", belegNummer2),
				new Parameter("dateAusgang", belegDatum == null ? (object)DBNull.Value : belegDatum.Date),
				new Parameter("dateFaellig", fälligkeitsDatum == null ? (object)DBNull.Value : fälligkeitsDatum.Date),
				new Parameter("dateFaellig2", fälligkeitsDatum2 == null ? (object)DBNull.Value : fälligkeitsDatum2.Date),
				new Parameter("ZahlungsbedingungID", DB_Connection.NullsafeInt(zahlungsbedingungID)),
				new Parameter("eZahlungsart", zahlungsart == null ? 0 : zahlungsart.ID),
				new Parameter("eBruttoNetto", bruttoNetto == null ? 0 : bruttoNetto.ID),
				new Parameter("GeschaeftspartnerID", DB_Connection.NullsafeInt(geschäftspartnerID)),
				new Parameter("aLieferantenBez", lieferantenBez),
				new Parameter("ePreisliste", preisListe),
				new Parameter("fpGesamtwert", Gesamtwert), new Parameter("fpSteuerBetrag", SteuerBetrag),
				new Parameter("bBarzahlung", barzahlung), new Parameter("bGebucht", abgeschlossen),
				new Parameter("bVerbucht", verbucht), new Parameter("bBezahlt", bezahlt),
				new Parameter("fpBereitsBezahlt", bereitsBezahlt));
			// Each line saves itself after the header has been written.
			foreach (IPosition p in positionen)
				p.Save();
			modified = false;
		}

		/// <summary>Deletes the document with its lines.</summary>
		public void Delete()
		{
			DB_Connection db = user.Datenbankverbindung;
			// The article lines of the kind's table are deleted before the header row.
			db.nonquery("DELETE FROM " + BasisArtikelPosition.Tabelle(belegTyp) + " WHERE " + BasisArtikelPosition.BelegSpalte(belegTyp) + "=@id", new Parameter("id", id));
			db.nonquery("DELETE FROM einkaufbeleg WHERE BelegID=@id", new Parameter("id", id));
			isDeleted = true;
		}

		public void Delete(bool mitPositionen)
		{
			Delete();
		}

		/// <summary>Adds a copy of the line to this document (stored at once).</summary>
		internal void PositionÜbernehmen(IArtikelPosition quelle)
		{
			// The copy is appended at the end of the list, after any text lines.
			positionen.Add(new ArtikelPosition_aus_DB(user, this, quelle));
		}

		internal void KopfÜbernehmen(IBeleg quelle)
		{
			// Only another Beleg_aus_DB supplies header values; any other document leaves this one
			// unchanged.
			Beleg_aus_DB q = quelle as Beleg_aus_DB;
			if (q == null)
				return;
			geschäftspartnerID = q.geschäftspartnerID;
			// Clearing the cache makes Geschäftspartner load the partner for the copied key.
			geschäftspartner = null;
			zahlungsbedingungID = q.zahlungsbedingungID;
			währungID = q.währungID;
			kurs = q.kurs;
			kostenstelleID = q.kostenstelleID;
			kostenträgerID = q.kostenträgerID;
			// Writes the copied fields to the row at once, without setting the modified mark.
			user.Datenbankverbindung.UpdateValues("einkaufbeleg", "BelegID=" + id,
				new Parameter("GeschaeftspartnerID", DB_Connection.NullsafeInt(geschäftspartnerID)),
				new Parameter("ZahlungsbedingungID", DB_Connection.NullsafeInt(zahlungsbedingungID)),
				new Parameter("WaehrungID", DB_Connection.NullsafeInt(währungID)),
				new Parameter("fpKurs", kurs),
				new Parameter("defaultkostenstelleID", DB_Connection.NullsafeInt(kostenstelleID)),
				new Parameter("DefaultKostentraegerID", DB_Connection.NullsafeInt(kostenträgerID)));
		}
	}
}
