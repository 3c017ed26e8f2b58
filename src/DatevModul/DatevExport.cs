/*
 * Declares two fixed sets of named codes and a class that prices one article position of a
 * document. DatevSchema holds three schema values and maps a raw schema ID to a billing number.
 * KennzifferOPOS holds the numeric field codes for master-data export. BelegZuordnung is built
 * from one article position and resolves its account, tax key, cost centres, and net, tax and
 * gross amounts. Its article list starts out holding that position.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary;
using BelegeModul;
using FiBuModul;
using Fenvito.Globalization;


namespace DatevModul
{
	/// <summary>
	/// A closed set of schema values built on EnumWrapper, with IDs 0, 1 and 2. Callers compare
	/// against the static instances or look one up with GetByID.
	/// </summary>
	public class DatevSchema : EnumWrapper
	{
		/// <summary>
		/// The private constructor means the three static fields below are the only DatevSchema
		/// instances. A new schema needs a new field here with its own ID.
		/// </summary>
		private DatevSchema(int id, string bez) : base(id, bez) { }
		public static readonly DatevSchema Bewegungsdaten    = new DatevSchema(0, "Bewegungsdaten"); 
		public static readonly DatevSchema StammKonten       = new DatevSchema(1, "Kontenbeschriftungen");  
		public static readonly DatevSchema StammDebKred      = new DatevSchema(2, "Stammdaten Debitoren / Kreditoren");  

		/// <summary>
		/// Delegates the lookup to EnumWrapper, keyed by this type. Whatever EnumWrapper does with
		/// an unknown ID passes straight through to the caller.
		/// </summary>
		public static DatevSchema GetByID(int val)
		{
			return (DatevSchema)EnumWrapper.GetByID(typeof(DatevSchema), val);
		}

		/// <summary>
		/// Takes a raw int rather than a DatevSchema. Only 0 gives 11; every other value gives 13,
		/// including 1, 2 and out-of-range numbers such as -5 or 99. Adding a schema with its own
		/// number needs a new case here.
		/// </summary>
		public static int GetAbrechnungsNr(int val)
		{
			switch (val)
			{
				case 0: return 11; 
				default: return 13;
			}
		}
		/// <summary>
		/// Returns the instances as a typed array by casting the EnumWrapper result.
		/// </summary>
		public static DatevSchema[] GetValues()
		{
			return (DatevSchema[])EnumWrapper.GetValues(typeof(DatevSchema));
		}
	}

	//Feldkennzeichen OPOS Verarbeitung
	public class KennzifferOPOS : EnumWrapper
	{
		private KennzifferOPOS(int id, string bez) : base(id, bez) { }
		/// <summary>
		/// IDs are not contiguous, so iterate with GetValues rather than counting up from 101. The
		/// bank fields after bank 1 follow a block pattern: for bank n from 2 to 5, the IDs run
		/// from 8n1 to 8n6. For bank 2 that is LänderKZ 821, Bankleitzahl 822, Bankbezeichnung 823,
		/// BankKontonummer 824, IBAN 825 and SWIFT 826. Bank 1 instead uses 130, 132 and 133, plus
		/// 811, 815 and 816.
		/// </summary>
		public static readonly KennzifferOPOS Ersteingabe	= new KennzifferOPOS(101, "Ersteingabe");
		public static readonly KennzifferOPOS Kontonummer	= new KennzifferOPOS(102, "Kontonummer");
		public static readonly KennzifferOPOS Name	= new KennzifferOPOS(103, "Name");
		public static readonly KennzifferOPOS Kundennummer	= new KennzifferOPOS(104, "Kundennummer");
		public static readonly KennzifferOPOS Postleitzahl	= new KennzifferOPOS(106, "Postleitzahl");
		public static readonly KennzifferOPOS Ort	= new KennzifferOPOS(107, "Ort");
		public static readonly KennzifferOPOS Straße	= new KennzifferOPOS(108, "Straße");
		public static readonly KennzifferOPOS Anrede	= new KennzifferOPOS(109, "Anrede");
		public static readonly KennzifferOPOS FälligkeitInTagen	= new KennzifferOPOS(110, "Fälligkeit in Tagen");
		public static readonly KennzifferOPOS Mahnschlüssel	= new KennzifferOPOS(111, "Mahnschlüssel");
		public static readonly KennzifferOPOS Kontoauszug	= new KennzifferOPOS(112, "Kontoauszug");
		public static readonly KennzifferOPOS MahnlimitBetrag	= new KennzifferOPOS(113, "Mahnlimit Betrag");
		public static readonly KennzifferOPOS MahnlimitInProzent	= new KennzifferOPOS(114, "Mahnlimit in Prozent");
		public static readonly KennzifferOPOS SkontoInProzent	= new KennzifferOPOS(116, "Skonto in Prozent");
		public static readonly KennzifferOPOS VorgabewertFürDebitorenanalyse	= new KennzifferOPOS(117, "Vorgabewert für Debitorenanalyse");
		public static readonly KennzifferOPOS Kreditlimit	= new KennzifferOPOS(118, "Kreditlimit");
		public static readonly KennzifferOPOS DiverseKonto	= new KennzifferOPOS(119, "Diverse-Konto");
		public static readonly KennzifferOPOS KreditorenZiel1	= new KennzifferOPOS(120, "Kreditoren - Ziel 1 in Tagen, Skonto1");
		public static readonly KennzifferOPOS KreditorenZiel2	= new KennzifferOPOS(121, "Kreditoren - Ziel 2 in Tagen, Skonto2");
		public static readonly KennzifferOPOS KreditorenZielBrutto	= new KennzifferOPOS(122, "Kreditoren - Ziel Brutto");
		public static readonly KennzifferOPOS Zahlungskondition	= new KennzifferOPOS(123, "Zahlungskondition");
		public static readonly KennzifferOPOS KreditorenZiel4	= new KennzifferOPOS(125, "Kreditoren - Ziel 4 in Tagen, Skonto1");
		public static readonly KennzifferOPOS KreditorenZiel5	= new KennzifferOPOS(126, "Kreditoren - Ziel 5 in Tagen, Skonto2");
		public static readonly KennzifferOPOS Zahlungsträger	= new KennzifferOPOS(127, "Zahlungsträger");
		public static readonly KennzifferOPOS Bankbezeichnung1	= new KennzifferOPOS(130, "Bankbezeichnung1");
		public static readonly KennzifferOPOS BankKontonummer1	= new KennzifferOPOS(132, "BankKontonummer1");
		public static readonly KennzifferOPOS Bankleitzahl1	= new KennzifferOPOS(133, "Bankleitzahl1");
		public static readonly KennzifferOPOS Mandantenbank	= new KennzifferOPOS(134, "Mandantenbank");
		public static readonly KennzifferOPOS Lastschriftverfahren	= new KennzifferOPOS(140, "Lastschriftverfahren");
		public static readonly KennzifferOPOS Einzelkontenverdichtung	= new KennzifferOPOS(150, "Einzelkontenverdichtung");
		public static readonly KennzifferOPOS Währungssteuerung	= new KennzifferOPOS(160, "Währungssteuerung");
		public static readonly KennzifferOPOS Name2	= new KennzifferOPOS(203, "Name2");
		public static readonly KennzifferOPOS UStIDNr	= new KennzifferOPOS(500, "UStIDNr");
		public static readonly KennzifferOPOS Postfach	= new KennzifferOPOS(700, "Postfach");
		public static readonly KennzifferOPOS NationalitätsKZ	= new KennzifferOPOS(702, "NationalitätsKZ");
		public static readonly KennzifferOPOS Sprache	= new KennzifferOPOS(703, "Sprache");
		public static readonly KennzifferOPOS Telefon	= new KennzifferOPOS(710, "Telefon");
		public static readonly KennzifferOPOS Telefax	= new KennzifferOPOS(711, "Telefax");
		public static readonly KennzifferOPOS EMail	= new KennzifferOPOS(712, "E-Mail");
		public static readonly KennzifferOPOS Ansprechpartner	= new KennzifferOPOS(730, "Ansprechpartner");
		public static readonly KennzifferOPOS Kurzbezeichnung	= new KennzifferOPOS(740, "Kurzbezeichnung");
		public static readonly KennzifferOPOS Mobiltelefon	= new KennzifferOPOS(802, "Mobiltelefon");
		public static readonly KennzifferOPOS URL	= new KennzifferOPOS(803, "URL");
		public static readonly KennzifferOPOS LänderKZ1	= new KennzifferOPOS(811, "LänderKZ1");
		public static readonly KennzifferOPOS IBAN1	= new KennzifferOPOS(815, "IBAN1");
		public static readonly KennzifferOPOS SWIFT1	= new KennzifferOPOS(816, "SWIFT1");
		public static readonly KennzifferOPOS Bankbezeichnung2	= new KennzifferOPOS(823, "Bankbezeichnung2");
		public static readonly KennzifferOPOS BankKontonummer2	= new KennzifferOPOS(824, "BankKontonummer2");
		/// <summary>
		/// Declared after BankKontonummer2 even though its ID 822 is lower. Any ordering that
		/// relies on declaration order does not match numeric order.
		/// </summary>
		public static readonly KennzifferOPOS Bankleitzahl2	= new KennzifferOPOS(822, "Bankleitzahl2");
		public static readonly KennzifferOPOS LänderKZ2	= new KennzifferOPOS(821, "LänderKZ2");
		public static readonly KennzifferOPOS IBAN2	= new KennzifferOPOS(825, "IBAN2");
		public static readonly KennzifferOPOS SWIFT2	= new KennzifferOPOS(826, "SWIFT2");
		public static readonly KennzifferOPOS Bankbezeichnung3	= new KennzifferOPOS(833, "Bankbezeichnung3");
		public static readonly KennzifferOPOS BankKontonummer3	= new KennzifferOPOS(834, "BankKontonummer3");
		public static readonly KennzifferOPOS Bankleitzahl3	= new KennzifferOPOS(832, "Bankleitzahl3");
		public static readonly KennzifferOPOS LänderKZ3	= new KennzifferOPOS(831, "LänderKZ3");
		public static readonly KennzifferOPOS IBAN3	= new KennzifferOPOS(835, "IBAN3");
		public static readonly KennzifferOPOS SWIFT3	= new KennzifferOPOS(836, "SWIFT3");
		public static readonly KennzifferOPOS Bankbezeichnung4	= new KennzifferOPOS(843, "Bankbezeichnung4");
		public static readonly KennzifferOPOS BankKontonummer4	= new KennzifferOPOS(844, "BankKontonummer4");
		public static readonly KennzifferOPOS Bankleitzahl4	= new KennzifferOPOS(842, "Bankleitzahl4");
		public static readonly KennzifferOPOS LänderKZ4	= new KennzifferOPOS(841, "LänderKZ4");
		public static readonly KennzifferOPOS IBAN4	= new KennzifferOPOS(845, "IBAN4");
		public static readonly KennzifferOPOS SWIFT4	= new KennzifferOPOS(846, "SWIFT4");
		public static readonly KennzifferOPOS Bankbezeichnung5	= new KennzifferOPOS(853, "Bankbezeichnung5");
		public static readonly KennzifferOPOS BankKontonummer5	= new KennzifferOPOS(854, "BankKontonummer5");
		public static readonly KennzifferOPOS Bankleitzahl5	= new KennzifferOPOS(852, "Bankleitzahl5");
		public static readonly KennzifferOPOS LänderKZ5	= new KennzifferOPOS(851, "LänderKZ5");
		public static readonly KennzifferOPOS IBAN5	= new KennzifferOPOS(855, "IBAN5");
		public static readonly KennzifferOPOS SWIFT5	= new KennzifferOPOS(856, "SWIFT5");
		public static readonly KennzifferOPOS ZinssatzMahnung1 = new KennzifferOPOS(866, "Zinssatz ab 1. Mahnung");
		public static readonly KennzifferOPOS ZinssatzMahnung2 = new KennzifferOPOS(867, "Zinssatz ab 2. Mahnung");
		public static readonly KennzifferOPOS ZinssatzMahnung3 = new KennzifferOPOS(868, "Zinssatz ab 3. Mahnung");
		
		/// <summary>
		/// Resolves a field code number to its instance through EnumWrapper, as DatevSchema.GetByID
		/// does.
		/// </summary>
		public static KennzifferOPOS GetByID(int val)
		{
			return (KennzifferOPOS)EnumWrapper.GetByID(typeof(KennzifferOPOS), val);
		}
		public static KennzifferOPOS[] GetValues()
		{
			return (KennzifferOPOS[])EnumWrapper.GetValues(typeof(KennzifferOPOS));
		}

	}



	/// <summary>
	/// Pairs one article position with the booking data derived from it. The constructor fills
	/// every field from the position.
	/// </summary>
	public class BelegZuordnung
	{
		/// <summary>
		/// The target account. The constructor picks it by a fallback order rather than copying it
		/// straight from the position.
		/// </summary>
		public IKontoInterface FiBuKonto;
		public IArtikelPosition artikelPosition;
		public Steuerschlüssel Steuerschlüssel;
		public Kostenstelle Kostenstelle;
		public Kostenstelle Kostenträger;
		
		/// <summary>
		/// A non-generic list. After construction it holds exactly the position passed in.
		/// </summary>
		public IList ArtikelListe;
		
		/// <summary>
		/// The three amounts satisfy GesamtNettoWert + SteuerBetrag == GesamtBruttoWert in both
		/// pricing branches.
		/// </summary>
		public decimal GesamtBruttoWert;
		public decimal GesamtNettoWert;
		public decimal SteuerBetrag;
		
		public BelegZuordnung(IArtikelPosition artikelPosition)
		{
			try
			{
				ArtikelListe = new ArrayList();
				
				// The position's own account wins. Without one, a purchase document falls back to
				// the tax key's Kostenkonto, and any other document type falls back to its
				// Erlöskonto.
				if (artikelPosition.FiBuKonto != null) FiBuKonto = artikelPosition.FiBuKonto;
				else
				if (BelegTypen.IsEinkaufbeleg(artikelPosition.Beleg.BelegTyp)) FiBuKonto = artikelPosition.Steuerschlüssel.Kostenkonto;
				else FiBuKonto = artikelPosition.Steuerschlüssel.Erlöskonto;

				Steuerschlüssel = artikelPosition.Steuerschlüssel;

				// The document's BruttoNetto setting decides which stored price is taken as given.
				// The other two amounts are derived from that price.
				if (artikelPosition.Beleg.BruttoNetto == BruttoNetto.Netto)
				{
					GesamtNettoWert = artikelPosition.GesamtPreisNetto;
					// A missing tax key counts as a zero rate. Rounding is applied only to the
					// value with tax added. The tax is that rounded value minus the unrounded net,
					// so the net price stays exactly as stored and the tax absorbs any rounding.
					SteuerBetrag = FMath.Round(FMath.NettoSteuernAufschlagen(GesamtNettoWert, artikelPosition.Steuerschlüssel == null ? 0: artikelPosition.Steuerschlüssel.Steuersatz)) - GesamtNettoWert;
					GesamtBruttoWert = GesamtNettoWert + SteuerBetrag;
				}
				else
				{
					// The gross price is taken as given. The tax is gross minus the rounded net
					// computed from it, so the stored gross stays unchanged.
					GesamtBruttoWert = artikelPosition.GesamtPreisBrutto;
					SteuerBetrag = GesamtBruttoWert - FMath.Round(FMath.BruttoSteuernAbschlagen(GesamtBruttoWert, artikelPosition.Steuerschlüssel == null ? 0: artikelPosition.Steuerschlüssel.Steuersatz));
					// Net is recomputed from gross minus tax, which makes it equal to the rounded
					// net computed above.
					GesamtNettoWert = GesamtBruttoWert - SteuerBetrag;
				}

				Kostenstelle = artikelPosition.Kostenstelle;
				Kostenträger = artikelPosition.Kostenträger;

				if (!ArtikelListe.Contains(artikelPosition))
				{
					ArtikelListe.Add(artikelPosition);
				}
			}
			catch (ApplicationException)
			{
				// Only ApplicationException is replaced, by a translated generic message. Any
				// other exception type thrown while reading the position leaves the constructor
				// unchanged.
				throw new ApplicationException (Sprachtools.Translate("Fehler bei der Zuordnung der Artikelpositionen aufgetreten!"));
			}
		}
	}
}
