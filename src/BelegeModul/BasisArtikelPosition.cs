using System;
using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;

namespace BelegeModul
{
	/// <summary>
	/// An article line of a document (the lines of order-type documents in bestellungartikelpositionen,
	/// those of follow-up documents in einkaufartikelpositionen: see Tabelle): article, quantity and unit, prices, due date, delivery
	/// address, the customer's order data, the account and tax key it is booked with, cost centre
	/// and cost unit. A new line gets its row on its first Save.
	/// </summary>
	public class BasisArtikelPosition : IArtikelPosition
	{
		private readonly User user;
		private readonly IBeleg beleg;
		private int id;
		private PositionsTyp positionsTyp;
		private int sachkontoID;
		private int steuerschlüsselID;
		private int kostenstelleID;
		private int kostenträgerID;
		private decimal menge;
		private decimal einzelPreis;
		private decimal ekp;
		private string belegPositionsNummer = "";
		private int artikelID;
		private ArtikelModul.Artikel artikel;
		private int lieferanschriftID;
		private Lieferanschrift lieferanschrift;
		private int projektID;

		/// <summary>
		/// Whether documents of this kind keep their lines in bestellungartikelpositionen (BestellungID,
		/// ArtikelID, BestellungArtikelPositionenID): offers, customer orders, purchase orders,
		/// inquiries, price requests and call-offs, as capacity planning, outsourcing and the
		/// follow-up documents' links (einkaufartikelpositionen.BestellungArtikelPositionenID) read them.
		/// </summary>
		public static bool InBestellungTabelle(BelegTyp typ)
		{
			return typ == BelegTyp.Angebot || typ == BelegTyp.Auftrag || typ == BelegTyp.Bestellung || typ == BelegTyp.Anfrage
				|| typ == BelegTyp.Lieferantenanfrage || typ == BelegTyp.CallOff || typ == BelegTyp.Order;
		}

		/// <summary>The table, key, document column, variant column and due-date column of the lines of a document of this kind.</summary>
		public static string Tabelle(BelegTyp typ) { return InBestellungTabelle(typ) ? "bestellungartikelpositionen" : "einkaufartikelpositionen"; }
		public static string Schlüssel(BelegTyp typ) { return InBestellungTabelle(typ) ? "BestellungArtikelPositionenID" : "EinkaufArtikelPositionenID"; }
		public static string BelegSpalte(BelegTyp typ) { return InBestellungTabelle(typ) ? "BestellungID" : "BelegID"; }
		private static string ArtikelSpalte(BelegTyp typ) { return InBestellungTabelle(typ) ? "ArtikelID" : "VariantenID"; }
		private static string FälligSpalte(BelegTyp typ) { return InBestellungTabelle(typ) ? "dateLieferfrist" : "dateFaellig"; }

		/// <summary>A new line of the document, not stored yet.</summary>
		public BasisArtikelPosition(IBeleg beleg, PositionsTyp typ)
		{
			user = User.Current;
			this.beleg = beleg;
			positionsTyp = typ;
		}

		/// <summary>The stored line with this key.</summary>
		protected BasisArtikelPosition(User user, IBeleg beleg, int id)
		{
			this.user = user;
			this.beleg = beleg;
			this.id = id;
			int katalogID;
			using (IDataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM " + Tabelle(beleg.BelegTyp) + " WHERE " + Schlüssel(beleg.BelegTyp) + "=@id", new Parameter("id", id)))
			{
				if (!rd.Read())
					throw new FenvitoRecordNotFoundException(Fenvito.Globalization.Sprachtools.Translate("Position {0} nicht gefunden", id));
				positionsTyp = (PositionsTyp)rd.GetInt32("ePositionsTyp");
				sachkontoID = rd.GetInt32("SachkontoID");
				steuerschlüsselID = rd.GetInt32("SteuerschluesselID");
				kostenstelleID = rd.GetInt32("KostenstelleID");
				kostenträgerID = rd.GetInt32("KostentraegerID");
				menge = rd.GetDecimal("fpMenge");
				einzelPreis = rd.GetDecimal("fpEinzelPreis");
				ekp = rd.GetDecimal("fpEKP");
				belegPositionsNummer = rd.GetString("aBelegPositionsNummer");
				Rabatt = rd.GetDecimal("fpRabatt");
				Skontierbar = rd.GetBoolean("bSkontierbar");
				PreisProMenge = rd.GetDecimal("fpPreisProMenge");
				MaxMenge = rd.GetDecimal("fpMaxMenge");
				EinheitUmrechnungsFaktor = rd.GetDecimal("fpEinheitUmrechnungsFaktor");
				KurzText = rd.GetNullsafeString("aKurzText");
				LangText = rd.GetNullsafeString("aLangText");
				projektID = rd.GetNullsafeInt("ProjektID");
				artikelID = rd.GetInt32(ArtikelSpalte(beleg.BelegTyp));
				ArtikelNummer = rd.GetString("aArtikelNummer");
				ArtikelNummer2 = rd.GetString("aArtikelNummer2");
				Bezeichnung1 = rd.GetString("aBez1");
				Bezeichnung2 = rd.GetString("aBez2");
				Version = rd.GetString("aVersion");
				Zeichnungsnummer = rd.GetString("aZeichnungsnummer");
				Einheit = rd.GetString("aEinheit");
				FälligkeitsDatum = rd.GetFenvitoDate(FälligSpalte(beleg.BelegTyp));
				FälligkeitsDatum2 = rd.IsDBNull("dateFaellig2") ? null : rd.GetFenvitoDate("dateFaellig2");
				lieferanschriftID = rd.GetInt32("LieferanschriftID");
				Bestellnummer = rd.GetString("aBestellnummer");
				ZeichenKunde = rd.GetString("aZeichenKunde");
				LagerKunde = rd.GetString("aLagerKunde");
				VDAverwSchl = (VDA.VDAverwendungsschlüssel)rd.GetInt32("eVDAverwSchl");
				Notizen = rd.GetString("aNotizen");
				katalogID = InBestellungTabelle(beleg.BelegTyp) ? rd.GetNullsafeInt("LieferantenArtikelstammID") : 0;
			}
			if (katalogID != 0)
				Lieferantenartikel = new LieferantenkatalogModul.Lieferantenkatalog(katalogID);
		}

		/// <summary>A copy of another line (stored at once), in the document given.</summary>
		protected BasisArtikelPosition(User user, IBeleg beleg, IArtikelPosition quelle)
		{
			this.user = user;
			this.beleg = beleg;
			BasisArtikelPosition q = quelle as BasisArtikelPosition;
			if (q != null)
			{
				positionsTyp = q.positionsTyp;
				sachkontoID = q.sachkontoID;
				steuerschlüsselID = q.steuerschlüsselID;
				kostenstelleID = q.kostenstelleID;
				kostenträgerID = q.kostenträgerID;
				menge = q.menge;
				artikelID = q.artikelID;
				ArtikelNummer = q.ArtikelNummer;
				ArtikelNummer2 = q.ArtikelNummer2;
				Bezeichnung1 = q.Bezeichnung1;
				Bezeichnung2 = q.Bezeichnung2;
				Version = q.Version;
				Zeichnungsnummer = q.Zeichnungsnummer;
				Einheit = q.Einheit;
				FälligkeitsDatum = q.FälligkeitsDatum;
				Bestellnummer = q.Bestellnummer;
				ZeichenKunde = q.ZeichenKunde;
				LagerKunde = q.LagerKunde;
				VDAverwSchl = q.VDAverwSchl;
				Notizen = q.Notizen;
			}
			einzelPreis = quelle.EinzelPreis;
			ekp = quelle.EKP;
			vorgängerID = q == null ? 0 : q.id;
			vorgängerInBestellung = q != null && q.beleg != null && InBestellungTabelle(q.beleg.BelegTyp);
			Save();
		}

		private int vorgängerID;
		private bool vorgängerInBestellung;

		public int ID { get { return id; } }
		public IBeleg Beleg { get { return beleg; } }
		public PositionsTyp PositionsTyp { get { return positionsTyp; } }

		/// <summary>The line's number as shown on the document.</summary>
		public string BelegPositionsNummer { get { return belegPositionsNummer; } set { belegPositionsNummer = value ?? ""; } }

		public decimal Rabatt { get; set; }
		public bool Skontierbar { get; set; }
		public decimal PreisProMenge { get; set; }
		public decimal MaxMenge { get; set; }
		public decimal EinheitUmrechnungsFaktor { get; set; }
		public string KurzText { get; set; }
		public string LangText { get; set; }

		public ProjektModul.Projekt Projekt
		{
			get { return DatensatzToolkit.IsValidID(projektID) ? new ProjektModul.Projekt(projektID) : null; }
			set { projektID = value == null ? 0 : value.ID; }
		}

		public int BelegPosition
		{
			get
			{
				int n;
				return int.TryParse(belegPositionsNummer, out n) ? n : 0;
			}
			set { belegPositionsNummer = value.ToString(); }
		}

		public IKontoInterface FiBuKonto
		{
			get { return DatensatzToolkit.IsValidID(sachkontoID) ? KontoFactory.CreateKonto(sachkontoID, KontoArt.Sachkonto) : null; }
		}

		public Steuerschlüssel Steuerschlüssel
		{
			get { return DatensatzToolkit.IsValidID(steuerschlüsselID) ? new Steuerschlüssel(user, steuerschlüsselID) : null; }
			set { steuerschlüsselID = value == null ? 0 : value.ID; }
		}

		public Kostenstelle Kostenstelle
		{
			get { return DatensatzToolkit.IsValidID(kostenstelleID) ? new Kostenstelle(user, kostenstelleID) : null; }
			set { kostenstelleID = value == null ? 0 : value.ID; }
		}

		public Kostenstelle Kostenträger
		{
			get { return DatensatzToolkit.IsValidID(kostenträgerID) ? new Kostenstelle(user, kostenträgerID) : null; }
			set { kostenträgerID = value == null ? 0 : value.ID; }
		}

		/// <summary>Quantity times unit price, rounded to cents.</summary>
		public decimal GesamtPreisNetto { get { return FMath.Round(menge * einzelPreis); } }

		/// <summary>The line's total (net, as GesamtPreisNetto).</summary>
		public decimal GesamtPreis { get { return GesamtPreisNetto; } }

		public decimal GesamtPreisBrutto
		{
			get
			{
				Steuerschlüssel st = Steuerschlüssel;
				return st == null ? GesamtPreisNetto : FMath.Round(FMath.NettoSteuernAufschlagen(GesamtPreisNetto, st.Steuersatz));
			}
		}

		public decimal EinzelPreis { get { return einzelPreis; } set { einzelPreis = value; } }
		public decimal EKP { get { return ekp; } set { ekp = value; } }
		public decimal Menge { get { return menge; } set { menge = value; } }

		public ArtikelModul.Artikel Artikel
		{
			get
			{
				if (artikel == null && DatensatzToolkit.IsValidID(artikelID))
					artikel = ArtikelModul.Artikel.Load(artikelID);
				return artikel;
			}
			set
			{
				artikel = value;
				artikelID = value == null ? 0 : value.ID;
			}
		}

		public int ArtikelID { get { return artikelID; } }
		public string ArtikelNummer { get; set; } = "";
		public string ArtikelNummer2 { get; set; } = "";
		public string Bezeichnung1 { get; set; } = "";
		public string Bezeichnung2 { get; set; } = "";
		public string Version { get; set; } = "";
		public string Zeichnungsnummer { get; set; } = "";
		public string Einheit { get; set; } = "";
		public FenvitoDate FälligkeitsDatum { get; set; }
		/// <summary>The supplier's confirmed due date (dateFaellig2; null: not confirmed).</summary>
		public FenvitoDate FälligkeitsDatum2 { get; set; }
		public string Bestellnummer { get; set; } = "";
		/// <summary>The supplier's catalogue article of a catalogue line, or null.</summary>
		public LieferantenkatalogModul.Lieferantenkatalog Lieferantenartikel { get; set; }
		/// <summary>The storage places the line's goods go to and come from, or null.</summary>
		public LagerModul.LagerPlatz ZielLager { get; set; }
		public LagerModul.LagerPlatz Ausgangslager { get; set; }
		public string ZeichenKunde { get; set; } = "";
		public string LagerKunde { get; set; } = "";
		public VDA.VDAverwendungsschlüssel VDAverwSchl { get; set; }
		public string Notizen { get; set; } = "";
		public bool Markiert { get; set; }

		/// <summary>The outsourcing assignment's mark of the line (not stored).</summary>
		public int FremdleistungFlag { get; set; }

		public Lieferanschrift Lieferanschrift
		{
			get
			{
				if (lieferanschrift == null && DatensatzToolkit.IsValidID(lieferanschriftID))
					lieferanschrift = Lieferanschrift.Laden(beleg, lieferanschriftID);
				return lieferanschrift;
			}
			set
			{
				lieferanschrift = value;
				lieferanschriftID = value == null ? 0 : value.ID;
			}
		}

		/// <summary>The document's partner.</summary>
		public GeschäftspartnerModul.Geschäftspartner ZugeordneterGeschäftspartner
		{
			get { return beleg == null ? null : beleg.Geschäftspartner; }
		}

		public bool HatFolgeposition
		{
			get
			{
				return id != 0 && user.Datenbankverbindung.gettext(
					"SELECT EinkaufArtikelPositionenID FROM einkaufartikelpositionen WHERE " + FolgeSpalte + "=@id LIMIT 1",
					new Parameter("id", id)) != null;
			}
		}

		public decimal InRechnung
		{
			get { return Folgemenge(" AND b.BelegTyp=" + (int)BelegTyp.Ausgangsrechnung); }
		}

		public decimal AbgerufeneMenge
		{
			get { return Folgemenge(""); }
		}

		/// <summary>The column of a follow-up document's line that names this line: an order line's key, else the predecessor's.</summary>
		private string FolgeSpalte
		{
			get { return InBestellungTabelle(beleg.BelegTyp) ? "BestellungArtikelPositionenID" : "VorgaengerPositionID"; }
		}

		private decimal Folgemenge(string bedingung)
		{
			if (id == 0)
				return 0;
			return Convert.ToDecimal(user.Datenbankverbindung.gettext(
				"SELECT IFNULL(SUM(p.fpMenge),0) FROM einkaufartikelpositionen p JOIN einkaufbeleg b ON b.BelegID=p.BelegID WHERE p." + FolgeSpalte + "=@id" + bedingung,
				new Parameter("id", id)));
		}

		/// <summary>
		/// Books the line's goods in or out of stock. Only delivery documents move goods; the
		/// document kinds there are (orders, invoices, purchase documents) book nothing here.
		/// </summary>
		public void LagerBebuchen()
		{
		}

		/// <summary>Deletes the line's row.</summary>
		/// <param name="lagerbuchungenStornieren">Reverse its stock bookings (it has none: see LagerBebuchen).</param>
		/// <param name="nachfragen">Ask first (nothing is asked here).</param>
		/// <param name="ausBelegEntfernen">Also take it out of its document's positions.</param>
		public void Delete(bool lagerbuchungenStornieren, bool nachfragen, bool ausBelegEntfernen)
		{
			if (id != 0)
				user.Datenbankverbindung.nonquery("DELETE FROM " + Tabelle(beleg.BelegTyp) + " WHERE " + Schlüssel(beleg.BelegTyp) + "=@id", new Parameter("id", id));
			id = 0;
			if (ausBelegEntfernen && beleg != null)
				beleg.Positionen.Remove(this);
		}

		/// <summary>Writes the line (a new one gets its row).</summary>
		public void Save()
		{
			DB_Connection db = user.Datenbankverbindung;
			BelegTyp typ = beleg.BelegTyp;
			// The predecessor: a line of the same table by its predecessor column, an order line by its key.
			if (id == 0)
				id = db.InsertValues_ID(Tabelle(typ), new Parameter(BelegSpalte(typ), beleg.ID),
					new Parameter(InBestellungTabelle(typ) ? "VorgaengerArtikelPositionenID" : vorgängerInBestellung ? "BestellungArtikelPositionenID" : "VorgaengerPositionID",
						DB_Connection.NullsafeInt(vorgängerID)));
			// A line of a purchase order or price request goes to the document's delivery address,
			// else to the tenant's own address, made the document's (the outsourced-orders report
			// joins the line's address and purchase factor).
			bool einkauf = typ == BelegTyp.Bestellung || typ == BelegTyp.Lieferantenanfrage || typ == BelegTyp.Order;
			if (einkauf && lieferanschrift == null && lieferanschriftID == 0)
			{
				System.Collections.Generic.List<Lieferanschrift> anschriften = Lieferanschrift.LadeAlle(beleg);
				lieferanschrift = anschriften.Count > 0 ? anschriften[0] : new Lieferanschrift(beleg, user.Mandant.Anschrift);
				if (lieferanschrift.ID == 0)
					lieferanschrift.Save();
			}
			if (lieferanschrift != null)
				lieferanschriftID = lieferanschrift.ID;
			// The purchase factor of the line's unit (price quantity, unit, conversion factor), made where there is none like it.
			if (einkauf && !string.IsNullOrEmpty(Einheit))
				db.UpdateValues(Tabelle(typ), Schlüssel(typ) + "=" + id,
					new Parameter("EKFaktorID", ArtikelModul.EinkaufFaktor.GetEinkaufFaktorID(PreisProMenge, EinheitUmrechnungsFaktor, Einheit)));
			// The supplier's catalogue article of a catalogue line (the planning board and the outsourcing evaluation join it for its factor).
			if (Lieferantenartikel != null)
				db.UpdateValues(Tabelle(typ), Schlüssel(typ) + "=" + id, new Parameter("LieferantenArtikelstammID", Lieferantenartikel.ID));
			db.UpdateValues(Tabelle(typ), Schlüssel(typ) + "=" + id,
				new Parameter("ePositionsTyp", (int)positionsTyp),
				new Parameter("SachkontoID", DB_Connection.NullsafeInt(sachkontoID)),
				new Parameter("SteuerschluesselID", DB_Connection.NullsafeInt(steuerschlüsselID)),
				new Parameter("KostenstelleID", DB_Connection.NullsafeInt(kostenstelleID)),
				new Parameter("KostentraegerID", DB_Connection.NullsafeInt(kostenträgerID)),
				new Parameter("fpMenge", menge), new Parameter("fpEinzelPreis", einzelPreis), new Parameter("fpEKP", ekp),
				new Parameter("fpGesamtpreis", GesamtPreisNetto),
				new Parameter("aBelegPositionsNummer", belegPositionsNummer),
				new Parameter(ArtikelSpalte(typ), DB_Connection.NullsafeInt(artikelID)),
				new Parameter("aArtikelNummer", ArtikelNummer ?? ""), new Parameter("aArtikelNummer2", ArtikelNummer2 ?? ""),
				new Parameter("aBez1", Bezeichnung1 ?? ""), new Parameter("aBez2", Bezeichnung2 ?? ""),
				new Parameter("aVersion", Version ?? ""), new Parameter("aZeichnungsnummer", Zeichnungsnummer ?? ""),
				new Parameter("aEinheit", Einheit ?? ""),
				new Parameter(FälligSpalte(typ), FälligkeitsDatum == null ? (object)DBNull.Value : FälligkeitsDatum.Date),
				new Parameter("LieferanschriftID", DB_Connection.NullsafeInt(lieferanschriftID)),
				new Parameter("aBestellnummer", Bestellnummer ?? ""), new Parameter("aZeichenKunde", ZeichenKunde ?? ""),
				new Parameter("aLagerKunde", LagerKunde ?? ""), new Parameter("eVDAverwSchl", (int)VDAverwSchl),
				new Parameter("aNotizen", Notizen ?? ""),
				new Parameter("fpRabatt", Rabatt), new Parameter("bSkontierbar", Skontierbar),
				new Parameter("fpPreisProMenge", PreisProMenge), new Parameter("fpMaxMenge", MaxMenge),
				new Parameter("fpEinheitUmrechnungsFaktor", EinheitUmrechnungsFaktor),
				new Parameter("aKurzText", KurzText ?? ""), new Parameter("aLangText", LangText ?? ""),
				new Parameter("ProjektID", DB_Connection.NullsafeInt(projektID)));
		}
	}
}
