/*
 * Holds one production proposal: the technology to build, the quantity, the customer, the
 * deadlines and a collection of document assignments linking each demand to the quantity it
 * contributes. Either constructor creates the first assignment. Later demands are merged through
 * AddBelegZuordungForProduktionsvorschlag, which also pulls the relevant deadline forward to the
 * nearest future one. CreateFertigungsauftrag then hands the assignments and the proposal itself
 * to Fertigungsauftrag to build the order.
 */
using System;
using System.Windows.Forms;

using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// eine Datenstruktur zum Vorschlagen von Fertigungsaufträgen aufgrund von Bedarfen basierend auf Besstellungen
	/// </summary>
	public class Produktionsvorschlag : VorschlagBase
	{
		BelegZuordnungCollection bzColl = null;

		public BelegZuordnungCollection BelegZuordnungCollection
		{
			get { return this.bzColl; }
		}

		public int FaID = 0;

		/// <summary>
		/// ProduktionsvorschlagCollection.Add sets this from a counter that starts at 1 and is
		/// incremented first, so the first proposal added gets 2.
		/// </summary>
		public int InterneID = 0;

		// ob der Vorschlag einen neuen FA oder einen ungültigen OFA erweitert -> NertoAnz setzen
		public bool ExtendsVorschlag = false;
		public ProduktionvorschlagArt PVArt = ProduktionvorschlagArt.keineAngabe;

		private PPS.Planung.Technologien.Technologie prodTech = null;
		public PPS.Planung.Technologien.Technologie ProduzierteTechnologie
		{
			get { return this.prodTech; }
		}

		private WertEinheit menge;
		public WertEinheit ProduzierendeMenge
		{
			get { return this.menge; }
			set { this.menge = value; }
		}

		private WertEinheit zusatzMenge;
		public WertEinheit ZusatzMenge
		{
			get { return this.zusatzMenge; }
			set { this.zusatzMenge = value; }
		}

		public Fertigungsauftrag ÄnderungsAuftrag;

		// Kunde
		private GeschäftspartnerModul.Geschäftspartner aktKunde = null;
		public GeschäftspartnerModul.Geschäftspartner Kunde
		{
			get
			{
				return this.aktKunde;
			}
		}

		private FenvitoDate lieferfrist;
		public FenvitoDate Lieferfrist 
		{
			get { return this.lieferfrist; }
			set { lieferfrist = value; }
		}

		private FenvitoDate angebotsfrist;
		public FenvitoDate Angebotsfrist
		{
			get { return this.angebotsfrist; }
			set { this.angebotsfrist = value; }
		}

		private bool raffen = false;

		/// <summary>
		/// Decides whether AddBelegZuordungForProduktionsvorschlag moves the offer deadline or the
		/// delivery deadline.
		/// </summary>
		private bool isAngebot = false;

		/// <summary>
		/// Konstruktor für eine Kundenauftrag Position / für Kundenbestelung
		/// </summary>
		/// <param name="gewTechnologie">das Technologiemodul</param>
		/// <param name="menge">welche Mange</param>
		/// <param name="beleg">welcher Beleg</param>
		/// <param name="kunde">der Kunde</param>
		/// <param name="raffen">ob die Mengen zusammengefasst werden sollen</param>
		/// <param name="lieferfrist">Die Lieferfrist</param>
		public Produktionsvorschlag(PPS.Planung.Technologien.Technologie gewTechnologie, int variantenID, WertEinheit menge, 
			BelegeModul.IBeleg beleg, GeschäftspartnerModul.Geschäftspartner kunde, bool raffen, FenvitoDate lieferfrist, 
			FenvitoDate lieferfrist2, int bestellArtikelPositionID)
		{
			this.prodTech = gewTechnologie;
			this.menge = menge;
			this.aktKunde = kunde;		
			this.raffen = raffen;
			this.isnew = true;
			bzColl = new BelegZuordnungCollection();

			// With a second deadline the proposal is an offer: the first value becomes the offer
			// deadline and the second the delivery deadline.
			if(lieferfrist2 != null)
			{
				this.angebotsfrist = lieferfrist;
				this.lieferfrist = lieferfrist2;

				isAngebot = true;
			}
			else
			{
				this.lieferfrist = lieferfrist;
			}

			// The first assignment has no additional quantity and records the lieferfrist
			// argument, which in the offer case is the offer deadline. Beleg and kunde are
			// dereferenced, so neither may be null.
			bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge, null, beleg.BelegNummer, ((IDatabaseRow)beleg).ID, variantenID, kunde.ID, kunde.Nummer, 
				kunde.FirmBez1, 0, lieferfrist));
		}


		/// <summary>
		/// Konstruktor des Script-accessierbaren Produktionsvorschlages.
		/// </summary>
		/// <param name="bed">Artikelbestandsbedingung der zu Produzierenden Menge.</param>
		/// <param name="menge"></param>
		public Produktionsvorschlag(ArtikelBestandsbedingung bed, WertEinheit menge, WertEinheit zusatz, int bestellArtikelPositionID)
		{
			this.menge = menge;
			this.aktKunde = bed.Geschäftspartner;
			// The technology is loaded from the article's TechnologieID rather than passed in.
			this.prodTech = new PPS.Planung.Technologien.Technologie(bed.Artikel.TechnologieID);
			this.zusatzMenge = zusatz;
			
			if(bed.Lieferfrist2 != null)
			{
				this.angebotsfrist = bed.Lieferfrist;
				this.lieferfrist = bed.Lieferfrist2;

				isAngebot = true;
			}
			else
			{
				this.lieferfrist = bed.Lieferfrist;
			}

			if (bzColl == null) bzColl = new BelegZuordnungCollection();

			// A BelegID of 0 means no source document, so the assignment gets zero document number
			// and ID. Without a business partner, the customer fields become zero and empty.
			if (bed.BelegID != 0)
			{
				if(bed.Geschäftspartner == null)
					bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge, zusatz, bed.Beleg.BelegNummer, ((IDatabaseRow)bed.Beleg).ID, bed.Artikel.ID,0,0,"",0,bed.Lieferfrist));
				else
					bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge, zusatz, bed.Beleg.BelegNummer, ((IDatabaseRow)bed.Beleg).ID, bed.Artikel.ID, bed.Geschäftspartner.ID, bed.Geschäftspartner.Nummer,
						bed.Geschäftspartner.FirmBez1, 0, bed.Lieferfrist));
			}
			else
			{
				bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge, zusatz, 0, 0, bed.Artikel.ID, 0, 0, "", 0, bed.Lieferfrist));
			}
		}

		public void AddBelegZuordungForProduktionsvorschlag(ArtikelBestandsbedingung bed, WertEinheit menge, WertEinheit mengezusatz, int bestellArtikelPositionID)
		{
			// Only a deadline strictly after now and earlier than the current one is taken.
			// Example: a current deadline ten days out and a new demand five days out moves it to
			// five days out, while a past date is ignored.
			if(isAngebot)
			{
				if(bed.Lieferfrist != null && bed.Lieferfrist.Date > DateTime.Now && (angebotsfrist == null || angebotsfrist.Date > bed.Lieferfrist.Date))
					this.angebotsfrist = new FenvitoDate(bed.Lieferfrist.Date);
			}
			else
			{
				if(bed.Lieferfrist != null && bed.Lieferfrist.Date > DateTime.Now)
				{
					if((lieferfrist == null || lieferfrist.Date > bed.Lieferfrist.Date))
						this.lieferfrist = new FenvitoDate(bed.Lieferfrist.Date);
				}
			}
			if (bzColl != null)
			{
				// Same branching as the second constructor, but with mengezusatz as the additional
				// quantity.
				if (bed.BelegID != 0)
				{
					if (bed.Geschäftspartner == null)
						bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge, mengezusatz, bed.Beleg.BelegNummer, ((IDatabaseRow)bed.Beleg).ID, bed.Artikel.ID, 0, 0, "", 0, bed.Lieferfrist));
					else
						bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge, mengezusatz, bed.Beleg.BelegNummer, ((IDatabaseRow)bed.Beleg).ID, bed.Artikel.ID, bed.Geschäftspartner.ID, bed.Geschäftspartner.Nummer, bed.Geschäftspartner.FirmBez1, 0, bed.Lieferfrist));
				}
				else
					bzColl.Add(new BelegZuordnung(bestellArtikelPositionID, menge, mengezusatz, 0, 0, bed.Artikel.ID, 0, 0, "", 0, bed.Lieferfrist));
			}
		}

		public Fertigungsauftrag CreateFertigungsauftrag(FertigungsauftragTyp typ)
		{
			try
			{	
				// The order type is reduced to a flag that is true only for Produktion.
				return Fertigungsauftrag.CreateFertigungsauftrag(this.BelegZuordnungCollection, this, typ == FertigungsauftragTyp.Produktion);
			}
			catch (Exception ex)
			{           
				// Any failure is reported and turned into null, so callers must check the result.
				FenvitoEvents.Notification(ex);
				return null;
			}
		}
	}
}
