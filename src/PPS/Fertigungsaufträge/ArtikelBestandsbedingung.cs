/*
 * Holds one stock requirement for an article: partner, quantities, two delivery deadlines and the
 * originating document, as passed to the constructor. Bezeichnung, BelegID, Geschäftspartner and
 * Beleg call DatenLaden before answering. DatenLaden queries only when the constructor's partner
 * ID is not valid and LagerplanungID is, and then fills partner, document and label from the
 * purchase document tied to that planning ID. LagerplanungID therefore has to be set before those
 * accessors are read. Partner, article and document objects are loaded on first access and then
 * kept.
 */
using Benutzerverwaltung;
using WindowsControlLibrary;
using BelegeModul;
using GeschäftspartnerModul;

using ArtikelModul;

namespace PPS.Fertigungsaufträge
{
	public class ArtikelBestandsbedingung
	{
        private Geschäftspartner gp;
        public int GeschäftspartnerNummer;
        public string GeschäftspartnerToString;
        private Artikel artikel;
        private decimal menge;
        private WertEinheit mengeProd;
        private WertEinheit restmenge;
        private IBeleg beleg;
        private FenvitoDate lieferfrist;
        private FenvitoDate lieferfrist2;
        private int belegID;
        public long BelegNummer;
        public BelegTyp BelegTyp;
        private int gpID;
        private int artikelID;
        private int bestellungArtikelPositionenID;
        private string bezeichnung;
        private int chance;
        public bool Abrufauftrag;
        public int LagerplanungID;
        /// <summary>
        /// Can be null, because DatenLaden assigns the label only when it actually queries; with a
        /// valid partner ID from the constructor, or no valid LagerplanungID, the field is never
        /// assigned.
        /// </summary>
        public string Bezeichnung
        {
            get { DatenLaden(); return bezeichnung; }
        }
        
        public int Chance
        {
            get { return chance; }
            set { chance = value; }
        }

        /// <summary>
        /// A single match is cached through gpID, so later calls return at once. With several
        /// matches gpID stays invalid and the query runs again on every call.
        /// </summary>
        public void DatenLaden(){
            if (!DatensatzToolkit.IsValidID(this.LagerplanungID))
                return;
            if (DatensatzToolkit.IsValidID(gpID))
                return;
            // The four unioned selects find purchase documents whose order positions reference the
            // planning ID in one of four ways: directly, through a parts-list position of art 10,
            // through an art 20 position whose artikelID names a list holding an art 10 position,
            // or through a production order's withdrawal proposal with matching reservID. UNION
            // drops duplicate rows, so one document reached by several paths counts once.
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(
                @"(select BelegID, GeschaeftspartnerID, aLieferantenBez
				from einkaufbeleg b,bestellungartikelpositionen bap
				where bap.BestellungID=b.BelegID and bap.lagerplanungID="+LagerplanungID+@")union(

				select BelegID, GeschaeftspartnerID, aLieferantenBez
				from einkaufbeleg b,bestellungartikelpositionen bap,stklst_positionen spos
				where spos.StuecklistenID=bap.StuecklisteID and bap.BestellungID=b.BelegID 
				and spos.art="+10+@" and spos.lagerplanungID="+LagerplanungID+@")union(

				select BelegID, GeschaeftspartnerID, aLieferantenBez
				from (einkaufbeleg b, bestellungartikelpositionen bap)	
				join stklst_positionen sp1 on sp1.StuecklistenID=bap.StuecklisteID and sp1.art="+20+@" join stklst_positionen sp2 on sp2.StuecklistenID=sp1.artikelID and sp2.art="+10+@" where bap.BestellungID=b.BelegID and sp2.lagerplanungID="+LagerplanungID+@")union(

				select BelegID, GeschaeftspartnerID, aLieferantenBez from 
				einkaufbeleg b
				left join FeAuftragBelegZuordnung fabz on b.belegID=fabz.wawiBelegID
				join fertigungsauftrag feau on feau.auftragID=fabz.feAuftragID
				join fertigungsauftragsposition fap on fap.barchiv=0 AND fap.AuftragID=feau.AuftragID and fap.fapgeloeschtid IS NULL
				join Entnahmevorschlag ev on ev.fapID=fap.PositionID and reservID = "+LagerplanungID+@")"))
            {
                // Several rows give the label Mehrere Kunden without setting gpID or belegID;
                // exactly one row sets all three fields from that row.
                if (r.Rows > 1)
                {
                    bezeichnung = "Mehrere Kunden";
                    return;
                }
                else if (r.Read())
                {
                    gpID = r.GetInt32("GeschaeftspartnerID");
                    belegID = r.GetInt32("BelegID");
                    bezeichnung = r.GetString("aLieferantenBez");
                    return;
                }
            }
            // Reached only when the query returns no row.
            bezeichnung = "Lagerauftrag";
        }
		/// <summary>
		/// Production quantity and remaining quantity both start at the full requested quantity;
		/// their setters change them independently afterwards.
		/// </summary>
		public ArtikelBestandsbedingung(int gpID, int gpNummer, string gpBez, int artikelID, WertEinheit menge, FenvitoDate lieferfrist, FenvitoDate lieferfrist2, int belegID, long belegNummer, BelegTyp belegTyp, int bestellungArtikelPositionenID)
		{
            this.gpID = gpID;
            this.GeschäftspartnerNummer = gpNummer;
            this.GeschäftspartnerToString = gpBez;
            this.artikelID = artikelID;
            this.menge = menge;
            this.mengeProd = menge;
            this.lieferfrist = lieferfrist;
            this.lieferfrist2 = lieferfrist2;
            this.belegID = belegID;
            this.BelegNummer = belegNummer;
            this.BelegTyp = belegTyp;
            this.restmenge = menge;
            this.bestellungArtikelPositionenID = bestellungArtikelPositionenID;
		}
        public int BestellungArtikelPositionenID
        {
            get { return bestellungArtikelPositionenID; }
        }
        public int BelegID
        {
            get
            {
                DatenLaden();
                return belegID;
            }
        }
        
        /// <summary>
        /// Loaded once gpID is valid, either from the constructor or after DatenLaden found exactly
        /// one match; otherwise null is returned.
        /// </summary>
        public Geschäftspartner Geschäftspartner
        {
            get{
                DatenLaden();
                if (DatensatzToolkit.IsValidID(this.gpID) && gp == null)
				    gp = Geschäftspartner.GeschäftspartnerLaden(gpID);
				return gp;
			}
		}

        public Artikel Artikel
        {
            get
            {
                if (artikel == null && DatensatzToolkit.IsValidID(this.artikelID))
                    artikel = Artikel.Load(artikelID);
                return artikel;
            }
        }
        public int ArtikelID
        {
            get { return artikelID; }
        }

		    public decimal Menge
        {
            get{
                return this.menge;
            }
        }

        public WertEinheit ProduktionMenge
        {
            get { return this.mengeProd; }
            set { this.mengeProd = value; }
        }
        public WertEinheit Restmenge
        {
            get{ return this.restmenge; }
            set { this.restmenge = value; }
        }
        /// <summary>
        /// An object assigned through the setter takes precedence; otherwise the document is loaded
        /// for the current user when belegID is non-zero and kept for later reads.
        /// </summary>
        public IBeleg Beleg
        {
            get {
                DatenLaden();
                if (beleg != null) return beleg;
                if (this.belegID != 0) 
                {
                    return beleg = Belege.BelegLaden (Benutzerverwaltung.User.Current, this.belegID);
                }
                else
                    return null;
            }
            set
            {
                this.beleg = value; 
            }
        }
        public FenvitoDate Lieferfrist
        {
            get{
                return lieferfrist;
            }
        }
        public FenvitoDate Lieferfrist2
        {
            get
            {
                return lieferfrist2;
            }
        }
	}
}
