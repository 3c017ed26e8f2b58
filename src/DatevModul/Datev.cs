/*
 * Turns business partners, accounts, documents and bookings into saved export records, and writes
 * those records to a file through the SELF32Lib COM writer. The CreateStammsatz and CreateBewegung
 * methods build and save DatevStammdaten or DatevBewegungsdaten objects, return them as lists, and
 * set the bDatevAusgelagert flag on the source row. Writing has a fixed order on one instance. A
 * Start method opens obj_write, writes the header and version records and leaves the record type
 * for the body open. A per-record method is then called once for each record. An Abschluss method
 * writes the closing records, closes the writer, collects its error list into Fehler and
 * DATEV_Error.txt, and sets obj_write to null. The typ field is shared by both halves: the Create
 * methods set it, and StartOPOS and StartFBOP read it for the Abrechnungsnummer prefix.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.IO;
using System.Text;
using Geschäftspartner = GeschäftspartnerModul.Geschäftspartner;
using Datev = DatevModul.Datev;
using BelegZuordnung = DatevModul.BelegZuordnung;

using DB_Connection = WindowsControlLibrary.DB_Connection;
using FenvitoDate = WindowsControlLibrary.FenvitoDate;
using Ansprechpartner = GeschäftspartnerModul.Ansprechpartner;
using Bankverbindung = BankenModul.Bankverbindung;
using Sprachtools = Fenvito.Globalization.Sprachtools;

namespace DatevModul
{
	/// <summary>
	/// Keeps writer state in fields between calls, so one instance should drive only one export at
	/// a time, and its Start, record and Abschluss calls must not be interleaved with another
	/// export.
	/// </summary>
	public class Datev
	{
		/// <summary>
		/// Return codes that the Start methods check after Open. Any other value counts as success.
		/// SELF_NOT_FOUND is also checked after the header CreateTempSet in StartOPOS.
		/// </summary>
		private const int SELF_OPEN_ERROR		= 1; 
		private const int SELF_NOT_FOUND		= 12; 
		private const int SELF_NOT_VALID_TABLE	= 7; 
		private const int SELF_WRITE_OPEN_ERROR = 50;

		private Benutzerverwaltung.User user;
		private WindowsControlLibrary.DB_Connection dbConn;

		/// <summary>
		/// Groupings built by ArtikelzuBuchungListe and read by CreateBewegung(beleg). The list
		/// lives as long as the instance and is cleared at the start of each grouping run.
		/// </summary>
		private IList BuchungListe = new ArrayList();
		private IList tmpListe = new ArrayList();
		/// <summary>
		/// The grouping that the current article position was merged into or created as. After the
		/// loop it is the last grouping touched, which is the only grouping when the list has one
		/// entry, and that is the case the rounding adjustment relies on.
		/// </summary>
		private BelegZuordnung aktZuordnung;

		/// <summary>
		/// Selects the schema of the records being built. The Create methods overwrite it,
		/// StammsatzOPOS drops empty values only for StammDebKred, and the Start methods choose the
		/// Abrechnungsnummer prefix from its value at the time they are called.
		/// </summary>
		public DatevSchema typ;

		/// <summary>
		/// Writer opened by StartOPOS or StartFBOP and used by every field and record call until an
		/// Abschluss method closes it and sets it to null.
		/// </summary>
		private SELF32Lib.SELFWrite obj_write;
		/// <summary>
		/// Latest writer return code. SetField also stores into it, so after any call it holds the
		/// most recent result, and the Start catch blocks include it in their message.
		/// </summary>
		private int int_rc = 0;
		/// <summary>
		/// Receives the error out-value of SetField and WriteTempSet. The Abschluss methods reuse
		/// it to hold the writer's error count.
		/// </summary>
		private int int_Fehler = 0;
		/// <summary>
		/// Out-slots filled by GetErrorAt for one error entry at a time. They are overwritten on
		/// each loop pass before they are appended to Fehler.
		/// </summary>
		private int int_Fehlernummer = 0;
		private int int_SatzNr = 0;
		private int int_Kategorie = 0;
		private int int_Korrigiert = 0;
		private string str_Feldname = "" ;
		private string str_Beschreibung = "" ;
		private string str_Wert = "";
		private string str_WertKorrigiert = "";

		/// <summary>
		/// Index of the error entry being read in the Abschluss loops. It is reset to 0 before each
		/// loop.
		/// </summary>
		private int int_Zaehler = 0;

		/// <summary>
		/// Error report returned by the Abschluss methods. It starts null, and only those methods
		/// append to it, so a run without writer errors returns null unless earlier text is already
		/// present.
		/// </summary>
		public string Fehler;

		/// <summary>DATEV amounts are written without their decimal comma, so they are formatted German.</summary>
		private static readonly System.Globalization.CultureInfo Deutsch = new System.Globalization.CultureInfo("de-DE");

		/// <summary>
		/// Takes the database connection from the current user once. Every flag update, count and
		/// delete on this instance uses that connection.
		/// </summary>
		public Datev(DatevSchema typ)
		{
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.typ = typ;
		}

		/// <summary>
		/// Builds the master-data lines for one partner, in a fixed order of Kennziffern. Each line
		/// is saved and appended to the returned list by the private StammsatzOPOS. Setting typ to
		/// StammDebKred makes empty values drop out instead of producing empty lines. After all
		/// lines exist, the partner's Kunden row is flagged as exported. Mahnstufe_Override must be
		/// a single space to derive the dunning key from gp.MahnStufe. Any other string, even an
		/// empty one, is passed as the key itself.
		/// </summary>
		public IList CreateStammsatzDK(GeschäftspartnerModul.Geschäftspartner gp, string Mahnstufe_Override)
		{
			IList l = new ArrayList();

			// This also fixes the Abrechnungsnummer prefix that a later StartOPOS on this instance
			// writes.
			this.typ = DatevSchema.StammDebKred;
			this.StammsatzOPOS((long)KennzifferOPOS.Ersteingabe.ID, "1", KennzifferOPOS.Ersteingabe.Bezeichnung, l);
			this.StammsatzOPOS(KennzifferOPOS.Kontonummer.ID, gp.Nummer.ToString(), KennzifferOPOS.Kontonummer.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.Name.ID, gp.FirmBez1, KennzifferOPOS.Name.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.Kundennummer.ID, gp.EigeneNummer, KennzifferOPOS.Kundennummer.Bezeichnung, l);
			// One Anschrift is read here for city, postcode and street. Postfach and LandID are
			// read again later through gp.Anschrift.
			WindowsControlLibrary.Anschrift anschrift = gp.Anschrift;
			this.StammsatzOPOS((long)KennzifferOPOS.Ort.ID, anschrift.Ort, KennzifferOPOS.Ort.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.Postleitzahl.ID, anschrift.Plz, KennzifferOPOS.Postleitzahl.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.Straße.ID, anschrift.Straße, KennzifferOPOS.Straße.Bezeichnung, l);
			Ansprechpartner ansp;
			// A customer's preselected contact comes from the outgoing-invoice document type.
			// Every other partner type uses the incoming-invoice type.
			if (gp.Typ == WindowsControlLibrary.GeschäftspartnerTyp.Kunde)
				ansp = BelegeModul.Belege.AnspVorauswahl(BelegeModul.BelegTyp.Ausgangsrechnung, gp);
			else
				ansp = BelegeModul.Belege.AnspVorauswahl(BelegeModul.BelegTyp.Eingangsrechnung, gp);

			// Without a preselected contact, the partner gets no language and no salutation line
			// at all.
			if (ansp != null)
			{
				// Maps the contact's language text to a code: Deutsch 1, Französisch 4, Englisch
				// 5, Spanisch 10, Italienisch 19. Any other text, or an exact spelling mismatch,
				// writes no language line.
				if (ansp.Sprache == "Deutsch")
					this.StammsatzOPOS((long)KennzifferOPOS.Sprache.ID, "1", KennzifferOPOS.Sprache.Bezeichnung, l);
				else if (ansp.Sprache == "Französisch")
					this.StammsatzOPOS((long)KennzifferOPOS.Sprache.ID, "4", KennzifferOPOS.Sprache.Bezeichnung, l);
				else if (ansp.Sprache == "Englisch")
					this.StammsatzOPOS((long)KennzifferOPOS.Sprache.ID, "5", KennzifferOPOS.Sprache.Bezeichnung, l);
				else if (ansp.Sprache == "Spanisch")
					this.StammsatzOPOS((long)KennzifferOPOS.Sprache.ID, "10", KennzifferOPOS.Sprache.Bezeichnung, l);
				else if (ansp.Sprache == "Italienisch")
					this.StammsatzOPOS((long)KennzifferOPOS.Sprache.ID, "19", KennzifferOPOS.Sprache.Bezeichnung, l);

				// Salutations from this group first add an Anrede line with value 1, and one of
				// the checks below then adds a second line. For example, "Frau" produces Anrede 1
				// followed by Anrede 3. "Eheleute" and "Herrn und Frau" skip this line and produce
				// only 6 or 7.
				if (ansp.Anrede == "Herrn"
					|| ansp.Anrede == "Herr" 
					|| ansp.Anrede == "Frau"
					|| ansp.Anrede =="Fräulein"
					|| ansp.Anrede == "Firma"
					|| ansp.Anrede == "Fa."
					|| ansp.Anrede == "Frl.")

					this.StammsatzOPOS((long)KennzifferOPOS.Anrede.ID, "1", KennzifferOPOS.Anrede.Bezeichnung, l);

				// "Herrn" and "Herr" both map to 2, and any other spelling gets no specific key.
				if (ansp.Anrede == "Herrn" || ansp.Anrede == "Herr")
					this.StammsatzOPOS((long)KennzifferOPOS.Anrede.ID, "2", KennzifferOPOS.Anrede.Bezeichnung, l);

				if (ansp.Anrede == "Frau")
					this.StammsatzOPOS((long)KennzifferOPOS.Anrede.ID, "3", KennzifferOPOS.Anrede.Bezeichnung, l);

				if (ansp.Anrede == "Frl." || ansp.Anrede =="Fräulein")
					this.StammsatzOPOS((long)KennzifferOPOS.Anrede.ID, "4", KennzifferOPOS.Anrede.Bezeichnung, l);

				if (ansp.Anrede == "Firma" || ansp.Anrede == "Fa.")
					this.StammsatzOPOS((long)KennzifferOPOS.Anrede.ID, "5", KennzifferOPOS.Anrede.Bezeichnung, l);

				if (ansp.Anrede == "Eheleute")
					this.StammsatzOPOS((long)KennzifferOPOS.Anrede.ID, "6", KennzifferOPOS.Anrede.Bezeichnung, l);

				if (ansp.Anrede == "Herrn und Frau")
					this.StammsatzOPOS((long)KennzifferOPOS.Anrede.ID, "7", KennzifferOPOS.Anrede.Bezeichnung, l);
			}
			// Only partners of type Kunde take the debtor branch. Every other type is filled as a
			// creditor.
			if (gp.Typ == WindowsControlLibrary.GeschäftspartnerTyp.Kunde)
			{
				// Stammsatz füllen für Debitoren
				if (gp.Zahlungsbedingung != null)
				{
					// Fälligkeit der Forderung (Debitoren-OPOS: Sollstellung)
					this.StammsatzOPOS((long)KennzifferOPOS.FälligkeitInTagen.ID, gp.Zahlungsbedingung.NettoTage.ToString(), KennzifferOPOS.FälligkeitInTagen.Bezeichnung, l);

					// The discount rate is rounded to one decimal and printed in German format
					// with the comma removed. For example, 2.5 becomes "2,5" and then "25", and 3
					// becomes "3,0" and then "30".
					this.StammsatzOPOS(KennzifferOPOS.SkontoInProzent.ID, Math.Round(gp.Zahlungsbedingung.SkontoSatz,1).ToString("n1", Deutsch).Replace(",", ""), KennzifferOPOS.SkontoInProzent.Bezeichnung, l);
				}
				// nicht mahnen Schlüssel
				
				if (Mahnstufe_Override == " ")
				{
					// Dunning level 0 writes key 9, 1 writes 1, 2 writes 3 and 3 writes 7. A level
					// outside 0 to 3 writes no Mahnschlüssel line.
					if(gp.MahnStufe == 0) this.StammsatzOPOS((long)KennzifferOPOS.Mahnschlüssel.ID, "9", KennzifferOPOS.Mahnschlüssel.Bezeichnung, l);
					if(gp.MahnStufe == 1) this.StammsatzOPOS((long)KennzifferOPOS.Mahnschlüssel.ID, "1", KennzifferOPOS.Mahnschlüssel.Bezeichnung, l);
					if(gp.MahnStufe == 2) this.StammsatzOPOS((long)KennzifferOPOS.Mahnschlüssel.ID, "3", KennzifferOPOS.Mahnschlüssel.Bezeichnung, l);
					if(gp.MahnStufe == 3) this.StammsatzOPOS((long)KennzifferOPOS.Mahnschlüssel.ID, "7", KennzifferOPOS.Mahnschlüssel.Bezeichnung, l);
					
				}
				else this.StammsatzOPOS((long)KennzifferOPOS.Mahnschlüssel.ID, Mahnstufe_Override, KennzifferOPOS.Mahnschlüssel.Bezeichnung, l);

				// Constant value 1 for every debtor.
				this.StammsatzOPOS((long)KennzifferOPOS.Kontoauszug.ID, "1", KennzifferOPOS.Kontoauszug.Bezeichnung, l);

				// The minimum dunning amount uses "F2" without the comma, so 5.00 is written as
				// "500".
				this.StammsatzOPOS(KennzifferOPOS.MahnlimitBetrag.ID, FiBuModul.FiBuParameter.GetFibuParameter().MinBetrag.ToString("F2", Deutsch).Replace(",", ""), KennzifferOPOS.MahnlimitBetrag.Bezeichnung, l);

				// Fixed value "001" for every debtor. The leading zeros are kept because the value
				// is passed as text.
				this.StammsatzOPOS((long)KennzifferOPOS.MahnlimitInProzent.ID, "001", KennzifferOPOS.MahnlimitInProzent.Bezeichnung, l);

// Auskunftswert
				this.StammsatzOPOS(KennzifferOPOS.VorgabewertFürDebitorenanalyse.ID, gp.OffenePosten.ToString("F2", Deutsch).Replace(",", ""), KennzifferOPOS.VorgabewertFürDebitorenanalyse.Bezeichnung, l);

				// Kreditlimit
				if (gp.Bonitaet != null && gp.Bonitaet.Kreditlimit != 0 && gp.Typ == WindowsControlLibrary.GeschäftspartnerTyp.Lieferant)
				
					this.StammsatzOPOS((long)KennzifferOPOS.Kreditlimit.ID, gp.Bonitaet.Kreditlimit.ToString("n1", Deutsch).Replace(",", ""), KennzifferOPOS.Kreditlimit.Bezeichnung, l);
				
				// diverses Konto
				this.StammsatzOPOS((long)KennzifferOPOS.DiverseKonto.ID, "0", KennzifferOPOS.DiverseKonto.Bezeichnung, l);

				// Lastschrift writes 1. Every other payment type writes 9.
				if (gp.ZahlungsArt == WindowsControlLibrary.ZahlungsArt.Lastschrift)
				
					this.StammsatzOPOS((long)KennzifferOPOS.Lastschriftverfahren.ID, "1", KennzifferOPOS.Lastschriftverfahren.Bezeichnung, l);
				
				else
				
					this.StammsatzOPOS((long)KennzifferOPOS.Lastschriftverfahren.ID, "9", KennzifferOPOS.Lastschriftverfahren.Bezeichnung, l);
				
				// The interest lines depend on the configured start level. A start level of 1 or
				// below writes the rate for all three dunning levels, 2 writes levels 2 and 3, 3
				// writes only level 3, and anything above 3 writes none. The same Zinssatz goes
				// into each line, so 8.12 is written as "812".
				if (FiBuModul.FiBuParameter.GetFibuParameter().ZinsenMahnStufe <= 1)
				
					this.StammsatzOPOS(KennzifferOPOS.ZinssatzMahnung1.ID, FiBuModul.FiBuParameter.GetFibuParameter().Zinssatz.ToString("F2", Deutsch).Replace(",", ""), KennzifferOPOS.ZinssatzMahnung1.Bezeichnung, l);
				
				if (FiBuModul.FiBuParameter.GetFibuParameter().ZinsenMahnStufe <= 2)
				
					this.StammsatzOPOS(KennzifferOPOS.ZinssatzMahnung2.ID, FiBuModul.FiBuParameter.GetFibuParameter().Zinssatz.ToString("F2", Deutsch).Replace(",", ""), KennzifferOPOS.ZinssatzMahnung2.Bezeichnung, l);
				
				if (FiBuModul.FiBuParameter.GetFibuParameter().ZinsenMahnStufe <= 3)
				
					this.StammsatzOPOS(KennzifferOPOS.ZinssatzMahnung3.ID, FiBuModul.FiBuParameter.GetFibuParameter().Zinssatz.ToString("F2", Deutsch).Replace(",", ""), KennzifferOPOS.ZinssatzMahnung3.Bezeichnung, l);
			}
			else
			{
				// Stammsatz füllen für Kreditoren
				if (gp.Zahlungsbedingung != null)
				{
					// Fälligkeit der Verbindlichkeit (Kreditoren-OPOS: Sollstellung)
					if (gp.Zahlungsbedingung.SkontoSatz < 10)
						this.StammsatzOPOS(KennzifferOPOS.KreditorenZiel1.ID, gp.Zahlungsbedingung.SkontoTage.ToString()+Math.Round(gp.Zahlungsbedingung.SkontoSatz,1).ToString("n1", Deutsch).Replace(",", ""), KennzifferOPOS.KreditorenZiel1.Bezeichnung, l);
					else
						this.StammsatzOPOS(KennzifferOPOS.KreditorenZiel4.ID, gp.Zahlungsbedingung.SkontoTage.ToString()+Math.Round(gp.Zahlungsbedingung.SkontoSatz,2).ToString("F2", Deutsch).Replace(",", ""), KennzifferOPOS.KreditorenZiel4.Bezeichnung, l);
					
					// Each discount term is the discount days followed by the rate with its comma
					// removed. A rate below 10 uses the one-decimal slot, so 14 days at 2 gives
					// "14" + "20" = "1420". A rate of 10 or more uses the two-decimal slot, so 14
					// days at 10 gives "14" + "1000" = "141000". The first term above follows the
					// same rule with Ziel1 and Ziel4.
					if (gp.Zahlungsbedingung.SkontoSatz2 < 10)
						this.StammsatzOPOS(KennzifferOPOS.KreditorenZiel2.ID, gp.Zahlungsbedingung.SkontoTage2.ToString()+Math.Round(gp.Zahlungsbedingung.SkontoSatz2,1).ToString("n1", Deutsch).Replace(",", ""), KennzifferOPOS.KreditorenZiel2.Bezeichnung, l);
					else
						this.StammsatzOPOS(KennzifferOPOS.KreditorenZiel5.ID, gp.Zahlungsbedingung.SkontoTage2.ToString()+Math.Round(gp.Zahlungsbedingung.SkontoSatz2,2).ToString("F2", Deutsch).Replace(",", ""), KennzifferOPOS.KreditorenZiel5.Bezeichnung, l);

					// The net payment days are written without a discount rate.
					this.StammsatzOPOS((long)KennzifferOPOS.KreditorenZielBrutto.ID, gp.Zahlungsbedingung.NettoTage.ToString(), KennzifferOPOS.KreditorenZielBrutto.Bezeichnung, l);
				}
				// Payment carrier: Überweisung writes 1, Scheck writes 5, and every other payment
				// type writes 9.
				if(gp.ZahlungsArt == WindowsControlLibrary.ZahlungsArt.Überweisung)
					this.StammsatzOPOS((long)KennzifferOPOS.Zahlungsträger.ID, "1", KennzifferOPOS.Zahlungsträger.Bezeichnung, l);
				else if(gp.ZahlungsArt == WindowsControlLibrary.ZahlungsArt.Scheck)
					this.StammsatzOPOS((long)KennzifferOPOS.Zahlungsträger.ID, "5", KennzifferOPOS.Zahlungsträger.Bezeichnung, l);
				else 
					this.StammsatzOPOS((long)KennzifferOPOS.Zahlungsträger.ID, "9", KennzifferOPOS.Zahlungsträger.Bezeichnung, l);
			}
			// zahlungskondition
			this.StammsatzOPOS(KennzifferOPOS.Zahlungskondition.ID, gp.ZahlungsArt.ID.ToString(), KennzifferOPOS.Zahlungskondition.Bezeichnung, l);
			// Bankkennung 1-5 füllen
			int i = 0;
			// Bank lines are written only when the collection has a default account. The
			// collection is then walked in its own order, not starting from the default account.
			if (gp.Bankverbindungen != null && gp.Bankverbindungen.DefaultKonto != null)
			{
				// i counts every connection, including those without a Bank. A connection with a
				// null Bank still uses up its slot number and leaves that slot empty.
				foreach (Bankverbindung bankverb in gp.Bankverbindungen)
				{
					i++;
					// Slot 1 takes bank name, account number, BLZ, IBAN and SWIFT. The country
					// code is written only when the bank has an address with a valid LandID, and
					// it is read from a Land loaded for that ID.
					if (i == 1 && bankverb.Bank != null)
					{
						this.StammsatzOPOS((long)KennzifferOPOS.Bankbezeichnung1.ID, bankverb.Bank.Name, KennzifferOPOS.Bankbezeichnung1.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.BankKontonummer1.ID, bankverb.Kontonummer, KennzifferOPOS.BankKontonummer1.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.Bankleitzahl1.ID, bankverb.Bank.BLZ, KennzifferOPOS.Bankleitzahl1.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.IBAN1.ID, bankverb.IBAN, KennzifferOPOS.IBAN1.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.SWIFT1.ID, bankverb.SWIFT, KennzifferOPOS.SWIFT1.Bezeichnung, l);
						if (bankverb.Bank.Anschrift != null && WindowsControlLibrary.DatensatzToolkit.IsValidID(bankverb.Bank.Anschrift.LandID))
						{
							Stammdaten.Länder.Land land = new Stammdaten.Länder.Land(bankverb.Bank.Anschrift.LandID);
							this.StammsatzOPOS((long)KennzifferOPOS.LänderKZ1.ID, land.KurzZeichen, KennzifferOPOS.LänderKZ1.Bezeichnung, l);
						}
					}
					// Slots 2 to 5 repeat the slot-1 fields with their own Kennziffern.
					if (i == 2 && bankverb.Bank != null)
					{
						this.StammsatzOPOS((long)KennzifferOPOS.Bankbezeichnung2.ID, bankverb.Bank.Name, KennzifferOPOS.Bankbezeichnung2.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.BankKontonummer2.ID, bankverb.Kontonummer, KennzifferOPOS.BankKontonummer2.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.Bankleitzahl2.ID, bankverb.Bank.BLZ, KennzifferOPOS.Bankleitzahl2.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.IBAN2.ID, bankverb.IBAN, KennzifferOPOS.IBAN2.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.SWIFT2.ID, bankverb.SWIFT, KennzifferOPOS.SWIFT2.Bezeichnung, l);
						if (bankverb.Bank.Anschrift != null && WindowsControlLibrary.DatensatzToolkit.IsValidID(bankverb.Bank.Anschrift.LandID))
						{
							Stammdaten.Länder.Land land = new Stammdaten.Länder.Land(bankverb.Bank.Anschrift.LandID);
							this.StammsatzOPOS((long)KennzifferOPOS.LänderKZ2.ID, land.KurzZeichen, KennzifferOPOS.LänderKZ2.Bezeichnung, l);
						}
					}
					if (i == 3 && bankverb.Bank != null)
					{
						this.StammsatzOPOS((long)KennzifferOPOS.Bankbezeichnung3.ID, bankverb.Bank.Name, KennzifferOPOS.Bankbezeichnung3.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.BankKontonummer3.ID, bankverb.Kontonummer, KennzifferOPOS.BankKontonummer3.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.Bankleitzahl3.ID, bankverb.Bank.BLZ, KennzifferOPOS.Bankleitzahl3.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.IBAN3.ID, bankverb.IBAN, KennzifferOPOS.IBAN3.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.SWIFT3.ID, bankverb.SWIFT, KennzifferOPOS.SWIFT3.Bezeichnung, l);
						if (bankverb.Bank.Anschrift != null && WindowsControlLibrary.DatensatzToolkit.IsValidID(bankverb.Bank.Anschrift.LandID))
						{
							Stammdaten.Länder.Land land = new Stammdaten.Länder.Land(bankverb.Bank.Anschrift.LandID);
							this.StammsatzOPOS((long)KennzifferOPOS.LänderKZ3.ID, land.KurzZeichen, KennzifferOPOS.LänderKZ3.Bezeichnung, l);
						}
					}
					if (i == 4 && bankverb.Bank != null)
					{
						this.StammsatzOPOS((long)KennzifferOPOS.Bankbezeichnung4.ID, bankverb.Bank.Name, KennzifferOPOS.Bankbezeichnung4.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.BankKontonummer4.ID, bankverb.Kontonummer, KennzifferOPOS.BankKontonummer4.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.Bankleitzahl4.ID, bankverb.Bank.BLZ, KennzifferOPOS.Bankleitzahl4.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.IBAN4.ID, bankverb.IBAN, KennzifferOPOS.IBAN4.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.SWIFT4.ID, bankverb.SWIFT, KennzifferOPOS.SWIFT4.Bezeichnung, l);
						if (bankverb.Bank.Anschrift != null && WindowsControlLibrary.DatensatzToolkit.IsValidID(bankverb.Bank.Anschrift.LandID))
						{
							Stammdaten.Länder.Land land = new Stammdaten.Länder.Land(bankverb.Bank.Anschrift.LandID);
							this.StammsatzOPOS((long)KennzifferOPOS.LänderKZ4.ID, land.KurzZeichen, KennzifferOPOS.LänderKZ4.Bezeichnung, l);
						}
					}
					// Slot 5 is the last one. From the sixth connection on, i matches no branch
					// and nothing further is written.
					if (i == 5 && bankverb.Bank != null)
					{
						this.StammsatzOPOS((long)KennzifferOPOS.Bankbezeichnung5.ID, bankverb.Bank.Name, KennzifferOPOS.Bankbezeichnung5.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.BankKontonummer5.ID, bankverb.Kontonummer, KennzifferOPOS.BankKontonummer5.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.Bankleitzahl5.ID, bankverb.Bank.BLZ, KennzifferOPOS.Bankleitzahl5.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.IBAN5.ID, bankverb.IBAN, KennzifferOPOS.IBAN5.Bezeichnung, l);
						this.StammsatzOPOS((long)KennzifferOPOS.SWIFT5.ID, bankverb.SWIFT, KennzifferOPOS.SWIFT5.Bezeichnung, l);
						if (bankverb.Bank.Anschrift != null && WindowsControlLibrary.DatensatzToolkit.IsValidID(bankverb.Bank.Anschrift.LandID))
						{
							Stammdaten.Länder.Land land = new Stammdaten.Länder.Land(bankverb.Bank.Anschrift.LandID);
							this.StammsatzOPOS((long)KennzifferOPOS.LänderKZ5.ID, land.KurzZeichen, KennzifferOPOS.LänderKZ5.Bezeichnung, l);
						}
					}
				}
			}
			// Bankkennung für Zahlungsempfänger
			this.StammsatzOPOS((long)KennzifferOPOS.Mandantenbank.ID, "0", KennzifferOPOS.Mandantenbank.Bezeichnung, l);
			// One Ansprechpartner line is written per contact, all with the same Kennziffer. The
			// line is Anrede, Vorname and Nachname joined by single spaces, or only Vorname and
			// Nachname when Anrede is empty. A blank part at either end is trimmed away later by
			// StammsatzOPOS.
			if (gp.Ansprechpartner != null)
			{
				foreach (Ansprechpartner ansprechpartner in gp.Ansprechpartner)
				{
					this.StammsatzOPOS(KennzifferOPOS.Ansprechpartner.ID, ansprechpartner.Anrede != "" ? ansprechpartner.Anrede + " " + ansprechpartner.Vorname + " " + ansprechpartner.Nachname : ansprechpartner.Vorname + " " + ansprechpartner.Nachname, KennzifferOPOS.Ansprechpartner.Bezeichnung, l);
				}
			}

			// Fixed settings written for every partner: Einzelkontenverdichtung 3 and
			// Währungssteuerung 2.
			this.StammsatzOPOS((long)KennzifferOPOS.Einzelkontenverdichtung.ID, "3", KennzifferOPOS.Einzelkontenverdichtung.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.Währungssteuerung.ID, "2", KennzifferOPOS.Währungssteuerung.Bezeichnung, l);
			// Name2 and the VAT ID are passed unchecked. Null or blank values disappear in
			// StammsatzOPOS because typ is StammDebKred.
			this.StammsatzOPOS((long)KennzifferOPOS.Name2.ID, gp.FirmBez2, KennzifferOPOS.Name2.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.UStIDNr.ID, gp.UST, KennzifferOPOS.UStIDNr.Bezeichnung, l);
			
			this.StammsatzOPOS((long)KennzifferOPOS.Postfach.ID, gp.Anschrift.Postfach, KennzifferOPOS.Postfach.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.EMail.ID, gp.Email, KennzifferOPOS.EMail.Bezeichnung, l);
			// Phone numbers are written as the prefix in parentheses, a space, then the number,
			// for example "(0123) 456789". The line is skipped only when the number is empty, so
			// an empty prefix still yields "() 456789".
			if (gp.Mobil != "")
			{
				this.StammsatzOPOS((long)KennzifferOPOS.Mobiltelefon.ID, "(" + gp.MobilVorw + ") " + gp.Mobil, KennzifferOPOS.Mobiltelefon.Bezeichnung, l);
			}
			// Only LandID 4 produces a nationality line, with the value "D". Every other LandID
			// writes none.
			if (gp.Anschrift.LandID == 4)
			{
				this.StammsatzOPOS((long)KennzifferOPOS.NationalitätsKZ.ID, "D", KennzifferOPOS.NationalitätsKZ.Bezeichnung, l);
			}
			// Fax follows the same "(prefix) number" rule as the mobile number.
			if (gp.Fax != "")
			{
				this.StammsatzOPOS((long)KennzifferOPOS.Telefax.ID, "(" + gp.FaxVorw + ") " + gp.Fax, KennzifferOPOS.Telefax.Bezeichnung, l);
			}
			if (gp.Telefon != "")
				this.StammsatzOPOS((long)KennzifferOPOS.Telefon.ID, "(" + gp.TelefonVorw + ") " + gp.Telefon, KennzifferOPOS.Telefon.Bezeichnung, l);
			this.StammsatzOPOS((long)KennzifferOPOS.URL.ID, gp.Web, KennzifferOPOS.URL.Bezeichnung, l);

			// The partner is flagged only after every line has been built. An exception earlier in
			// the method leaves the Kunden flag unchanged.
			dbConn.UpdateValues("Kunden", "KundenID =" + gp.ID, new WindowsControlLibrary.Parameter("bDatevAusgelagert", true));
			
			return l;
		}

		/// <summary>
		/// Checks the Values and creates Stammsatz OP-OS into the dataset
		/// </summary>
		public IList CreateStammsatzKonten(long kz, string wert, string bezeichnung)
		{
			// Builds a single account master line under StammKonten. With that type, an empty
			// value is still saved instead of skipped.
			IList l = new ArrayList();

			this.typ = DatevSchema.StammKonten;
			this.StammsatzOPOS(kz, wert, bezeichnung, l);

			return l;
		}

		/// <summary>
		/// Sets the values for an StammsatzOPOS
		/// </summary>
		/// <param name="kz"></param>
		/// <param name="wert"></param>
		private void StammsatzOPOS(long kz, string wert, string bezeichnung, IList list)
		{
			// Normalizes the value before saving. Null becomes an empty string, and surrounding
			// whitespace is trimmed before both the empty check and the length limit.
			if (wert == null) wert = "";
			wert = wert.Trim();
			// Empty values are dropped only for partner master data. Account master data keeps an
			// empty line.
			if (wert == "" && this.typ == DatevSchema.StammDebKred) return;

			DatevStammdaten stammdaten = new DatevStammdaten(this.typ);
			stammdaten.Kennzeichen = kz;
			// Values longer than 40 characters keep their first 40. For example, a 45-character
			// street name loses its last 5 characters.
			if (wert.Length > 40) wert = wert.Substring(0,40);
			stammdaten.Wert = wert;
			stammdaten.KennzeichenBezeichnung = bezeichnung;
			stammdaten.Typ = this.typ;
			// The record is saved before it is added, so every entry in the returned list has
			// already been stored.
			stammdaten.Save();
			list.Add(stammdaten);
		}
		
		/// <summary>
		/// Registration hint appended to every load failure message raised by
		/// CreateSELFWriteInstance.
		/// </summary>
		private string GetHelpString()
		{
			return Sprachtools.Translate(
				"\r\n" +
				"Bitte wenden sie sich an ihren Administrator, um die Datei neu " +
				"registrieren zu lassen:" +
				"\r\n" +
				"\r\n" +
				"  regsvr32 <FENVITO Programmordner>\\SELF32.DLL"
			);
		}

		/// <summary>
		/// Creates the COM writer and turns its load failures into ApplicationException, so the
		/// Start methods catch them like any other header error. An unregistered class, a missing
		/// interface and an unknown COM code (shown as eight hex digits) each get their own
		/// message.
		/// </summary>
		private SELF32Lib.SELFWriteClass CreateSELFWriteInstance()
		{
			try
			{
				return new SELF32Lib.SELFWriteClass();
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				//
				// E_CLASSNOTREG
				//
				if (ex.ErrorCode == -2147221164)
					throw new ApplicationException(
						Sprachtools.Translate(
							"Die DATEV-Datei 'SELF32.DLL' wurde noch nicht registriert (E: Klasse)."
						) + this.GetHelpString()
					);
				
				//
				// E_NOINTERFACE
				//
				else if (ex.ErrorCode == -2147221163)
					throw new ApplicationException(
						Sprachtools.Translate(
							"Die DATEV-Datei 'SELF32.DLL' wurde noch nicht registriert (E: Schnittstelle)."
						) + this.GetHelpString()
					);

				//
				// Sonstiges unbekantes Problem
				//
				else
					throw new ApplicationException(
						Sprachtools.Translate(
							"Die DATEV-Datei 'SELF32.DLL' hat eine Ausnahme verursacht (E: {0}).",
							string.Format("0x{0:X8}", ex.ErrorCode)
						) + this.GetHelpString()
					);
			}
			catch (FileNotFoundException)
			{
				// Raised when the COM library file itself cannot be loaded. It gets the same
				// registration hint as the COM failures.
				throw new ApplicationException(
					Sprachtools.Translate(
						"Die DATEV-Datei 'SELF32.DLL' konnte nicht geladen werden."
					) + this.GetHelpString()
				);
			}
		}


		/// <summary>
		/// Checks the Values and creates Kurzvorlaufsatz OP-OS into the dataset
		/// </summary>
		public void StartOPOS(DatevEinrichtung einrichtung)
		{

			// Opens the open-items master-data export and writes the short header record and the
			// version record. It then leaves the "Datev-Stammsatz-KNE" record type open, so each
			// later StammsatzOPOS(kz, wert) call writes one master line into it. AbschlussOPOS
			// must follow to close the file.
			try
			{
				// If creation throws, obj_write keeps its earlier value, null on a new instance or
				// after an Abschluss. The catch below then closes nothing.
				this.obj_write = this.CreateSELFWriteInstance();

				if (this.obj_write == null)
				{
					return;
				}

				// Opens the named format from the writer's INI setup, with output in
				// einrichtung.DokumentenPfad. The checks below turn the four known failure codes
				// into messages.
				this.int_rc = this.obj_write.Open("Datev-OPOS-ST-KNE", "", einrichtung.DokumentenPfad, 2, 16224); // Ausgabecode=2=ANSI

				if (this.int_rc == SELF_OPEN_ERROR)
				{
					throw new ApplicationException(Sprachtools.Translate("Beim Lesen der INI-Datei ist ein Fehler aufgetreten!"));
				}
				else

					if (int_rc == SELF_NOT_FOUND)
				{
					throw new ApplicationException(Sprachtools.Translate("In der INI-Datei existiert kein Format mit Namen 'Datev-OPOS-ST-KNE'."));
				}
				else

					if (int_rc == SELF_NOT_VALID_TABLE)
				{
					throw new ApplicationException(Sprachtools.Translate("Es konnten keine Satzarten eingerichtet werden!"));
				}
				else

					if (int_rc == SELF_WRITE_OPEN_ERROR)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Zieldatei kann nicht geöffnet werden!"));
				}

				// ------------------------------------------------------- Versorgen Vorlaufsatz
				int_rc = this.obj_write.CreateTempSet("Datev-OPOS-Kurzvorlauf-KNE");

				// The header record type must exist. Only SELF_NOT_FOUND is treated as an error
				// here.
				if (int_rc == SELF_NOT_FOUND)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Satzart wurde nicht gefunden."));
				}

				//'Musswerte-Kurzvorlauf
				int_rc = this.SetField("Datentraegernummer", "A01", out int_Fehler);
				// A missing DFV-Kennzeichen is sent as two spaces and a missing Passwort as four
				// spaces, so both fields are always filled.
				if (einrichtung.DFVKennzeichen == null || einrichtung.DFVKennzeichen == "")
				{
					int_rc = this.SetField("DFV-Kennzeichen", "  ", out int_Fehler);
				}
				else
				{
					int_rc = this.SetField("DFV-Kennzeichen", einrichtung.DFVKennzeichen, out int_Fehler);
				}
				int_rc = this.SetField("Berater", einrichtung.Beraternummer.ToString(), out int_Fehler);
				// A Mandantennummer of 0 or below is sent as Mandant "1".
				if (einrichtung.Mandantennummer > 0)
				{
					int_rc = this.SetField("Mandant", einrichtung.Mandantennummer.ToString(), out int_Fehler);
				}
				else
				{
					int_rc = this.SetField("Mandant", "1", out int_Fehler);
				}
				// The Abrechnungsnummer is a four-digit prefix chosen by typ plus characters 3 and
				// 4 of the year text. A year printed with fewer than four characters makes
				// Substring throw ArgumentOutOfRangeException, which the ApplicationException
				// catch does not handle.
				if (this.typ == DatevSchema.StammDebKred)
					int_rc = this.SetField("Abrechnungsnummer", "0189" + einrichtung.Jahr.ToString().Substring(2,2), out int_Fehler);
				else if (this.typ == DatevSchema.StammKonten)
					int_rc = this.SetField("Abrechnungsnummer", "0099" + einrichtung.Jahr.ToString().Substring(2,2), out int_Fehler);
				else
					int_rc = this.SetField("Abrechnungsnummer", "0001" + einrichtung.Jahr.ToString().Substring(2,2), out int_Fehler);

				if (einrichtung.Passwort == null || einrichtung.Passwort == "")
				{
					int_rc = this.SetField("Passwort", "    ", out int_Fehler);
				}
				else
				{
					int_rc = this.SetField("Passwort", einrichtung.Passwort, out int_Fehler);
				}

				// Writes the filled header record.
				int_rc = this.obj_write.WriteTempSet(out int_Fehler);

				// ------------------------------------------------------- Versorgen Versionssatz
				int_rc = this.obj_write.CreateTempSet("Datev-OPOS-Versionssatz");
				// The version identifier repeats the account-length setting ID twice, so an ID of
				// 8 gives "1,8,8,SELF".
				int_rc = this.SetField("Versionskennzeichen", "1," + einrichtung.Kontonummern.ID.ToString() + "," + einrichtung.Kontonummern.ID.ToString() + ",SELF", out int_Fehler);
				int_rc = this.obj_write.WriteTempSet(out int_Fehler);

				// ------------------------------------------------------- Versorgen Stammdaten
				int_rc = this.obj_write.CreateTempSet("Datev-Stammsatz-KNE");
			}
			catch (ApplicationException E)
			{
				// On a header failure the writer is closed before the wrapped exception is thrown.
				// The message includes the int_rc of the last writer call.
				if (this.obj_write != null)
				{
					this.obj_write.Close();
				}
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler aufgetreten Nr.: {0}\r\n\r\n{1}", int_rc, E.Message));
			}
		}

		/// <summary>
		/// Writes one master line into the record type that StartOPOS left open. The return codes
		/// of both field writes and the record write are added up, and any positive total throws
		/// with the Kennziffer and value. Unlike BewegungssatzFBOP, it does not reset the record
		/// afterwards.
		/// </summary>
		public void StammsatzOPOS(string kz, string wert)
		{
			int_rc = 0;
			int_rc = SetField("Kennziffer", kz, out int_Fehler);
			int_rc += SetField("Wert", wert, out int_Fehler); 
			int_rc += obj_write.WriteTempSet(out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz KZ: {0} Wert: {1} aufgetreten!", kz, wert));
			}
		}
		
		/// <summary>
		/// Checks the Values and creates Abschluss OP-OS into the dataset
		/// </summary>
		public string AbschlussOPOS(DatevEinrichtung einrichtung)
		{

			// -------------------------------------------------------Abschluss Nachlaufsatz-Mandantenende
			int_rc = obj_write.CreateTempSet("Datev-Mandantenende");
			// The closing record is written before Close. After Close, only the error list is
			// queried.
			int_rc = obj_write.WriteTempSet(out int_Fehler);

			// ------------------------------------------------------- File Close

			int_rc = obj_write.Close();

			// ---------------------------------------- Tabelle der entdeckten Fehler ausgeben
			int_Zaehler = 0;
			// Reuses int_Fehler to hold the number of errors the writer collected.
			int_rc = obj_write.GetErrorCount(out int_Fehler);

			if (int_Fehler > 0)
			{
				// The error file is created, or overwritten, in the document path only when errors
				// exist, using the system default ANSI encoding. A run without errors leaves any
				// earlier DATEV_Error.txt in place.
				StreamWriter sw = new StreamWriter(einrichtung.DokumentenPfad + "\\DATEV_Error.txt", false, System.Text.Encoding.Default);
				// Reads each error index from 0 to count-1 and appends one block of fields per
				// error, followed by a separator line.
				while (int_Zaehler < int_Fehler)
				{
					// -------------------------------------------GEtErrorAt stellt Aktuellen Satz zu Verfügung
					int_rc = obj_write.GetErrorAt(int_Zaehler, out int_Fehlernummer, out int_SatzNr,
						out int_Kategorie, out int_Korrigiert,
						out str_Feldname, out str_Beschreibung,
						out str_Wert, out str_WertKorrigiert);

					Fehler += "\nFehlerindex: " + int_Zaehler +
						"\nFehlernummer: " + int_Fehlernummer +
						"\nSatznummer: " + int_SatzNr +
						"\nKategorie: " + int_Kategorie +
						"\nKorrigiert: " + int_Korrigiert +
						"\n\nFeldname: " + str_Feldname +
						"\nBeschreibung: " + str_Beschreibung +
						"\nWert: " + str_Wert +
						"\nWert korrigiert: " + str_WertKorrigiert +
						"\n--------------------------------------------------------------";
					int_Zaehler = int_Zaehler + 1;
				}
				// The whole accumulated Fehler text is written in one call, including any text
				// already present before this run.
				sw.WriteLine(Fehler);
				sw.Close();
			}

			// ------------------------------------------------------- DATEV-Objekt wieder freigeben
			
			obj_write = null;

		// Returns the same text that went to the file, or null when the writer reported no errors
		// and Fehler was empty.
		return Fehler;
		
		}

		#region Buchungssätze

		/// <summary>
		/// Opens the booking export in the same way as StartOPOS, with a full header that also
		/// carries the date range and a PN page. It then leaves the "Datev-FBOP-Buchungssatz-KNE"
		/// record type open for BewegungssatzFBOP, and AbschlussFBOP must close it.
		/// </summary>
		public void StartFBOP(DatevEinrichtung einrichtung)
		{

			try
			{
				this.obj_write = CreateSELFWriteInstance();

				if (this.obj_write == null)
				{
					return;
				}

				// Uses the same Open arguments as StartOPOS, but with the booking format name.
				this.int_rc = this.obj_write.Open("Datev-FBOP-BW-KNE", "", einrichtung.DokumentenPfad, 2, 16224); // 2= ANSI; Laufwerkbezeichung

				if (this.int_rc == SELF_OPEN_ERROR)
				{
					throw new ApplicationException(Sprachtools.Translate("Beim Lesen der INI-Datei ist ein Fehler aufgetreten!"));
				}
				else if (int_rc == SELF_NOT_FOUND)
				{
					throw new ApplicationException(Sprachtools.Translate("In der INI-Datei kein Format mit Namen 'Datev-FBOP-BW-KNE' existiert."));
				}
				else

					if (int_rc == SELF_NOT_VALID_TABLE)
				{
					throw new ApplicationException(Sprachtools.Translate("Keine Satzarten konnten eingerichtet werden!"));
				}
				else

					if (int_rc == SELF_WRITE_OPEN_ERROR)
				{
					throw new ApplicationException(Sprachtools.Translate("Die Zieldatei kann nicht geöffnet werden!"));
				}

				// ------------------------------------------------------- Versorgen Vollvorlaufsatz
				int_rc = this.obj_write.CreateTempSet("Datev-FBOP-Vollvorlauf-KNE");

				//'Musswerte-Kurzvorlauf Vollvorlaufsatz 281
				//'Musswerte-Kurzvorlauf
				int_rc = this.SetField("Datentraegernummer", "A01", out int_Fehler);
				if (einrichtung.DFVKennzeichen == null || einrichtung.DFVKennzeichen == "")
				{
					int_rc = this.SetField("DFV-Kennzeichen", "  ", out int_Fehler);
				}
				else
				{
					int_rc = this.SetField("DFV-Kennzeichen", einrichtung.DFVKennzeichen, out int_Fehler);
				}
				int_rc = this.SetField("Berater", einrichtung.Beraternummer.ToString(), out int_Fehler);
				if (einrichtung.Mandantennummer > 0)
				{
					int_rc = this.SetField("Mandant", einrichtung.Mandantennummer.ToString(), out int_Fehler);
				}
				else
				{
					int_rc = this.SetField("Mandant", "1", out int_Fehler);
				}
				// The prefix rule is the same as in StartOPOS. Because it reads typ, it depends on
				// which Create method ran last on this instance.
				if (this.typ == DatevSchema.StammDebKred)
					int_rc = this.SetField("Abrechnungsnummer", "0189" + einrichtung.Jahr.ToString().Substring(2,2), out int_Fehler);
				else if (this.typ == DatevSchema.StammKonten)
					int_rc = this.SetField("Abrechnungsnummer", "0099" + einrichtung.Jahr.ToString().Substring(2,2), out int_Fehler);
				else
					int_rc = this.SetField("Abrechnungsnummer", "0001" + einrichtung.Jahr.ToString().Substring(2,2), out int_Fehler);

				// Dates are written as ddMMyy. For example, day 5 of month 3 gives "0503" followed
				// by the last two digits of the year.
				int_rc = this.SetField("Datum-von", einrichtung.DatumVon.Date.ToString("ddMMyy"), out int_Fehler);
				int_rc = this.SetField("Datum-bis", einrichtung.DatumBis.Date.ToString("ddMMyy"), out int_Fehler);
				//Kurzvorlauf
				int_rc = this.SetField("PN-Seite", "001", out int_Fehler);
				if (einrichtung.Passwort == null || einrichtung.Passwort == "")
				{
					int_rc = this.SetField("Passwort", "    ", out int_Fehler);
				}
				else
				{
					int_rc = this.SetField("Passwort", einrichtung.Passwort, out int_Fehler);
				}

				int_rc = this.obj_write.WriteTempSet(out int_Fehler);

				// ------------------------------------------------------- Versorgen Versionssatz
				int_rc = this.obj_write.CreateTempSet("Datev-FBOP-Versionssatz");
				// The version record is built the same way as in StartOPOS.
				int_rc = this.SetField("Versionskennzeichen", "1," + einrichtung.Kontonummern.ID.ToString() + "," + einrichtung.Kontonummern.ID.ToString() + ",SELF", out int_Fehler);
				int_rc = this.obj_write.WriteTempSet(out int_Fehler);

				// ------------------------------------------------------- Versorgen Buchungssätze
				int_rc = obj_write.CreateTempSet("Datev-FBOP-Buchungssatz-KNE");
			}
			catch (ApplicationException E)
			{
				if (obj_write != null)
				{
					obj_write.Close();
				}
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler aufgetreten Nr.: {0}\r\n\r\n{1}", int_rc, E.Message));
			}
		}

		/// <summary>
		/// Writes one booking into the open record type. Each field's return code is added to
		/// int_rc, and each check throws on a positive total, so a failed field stops the booking
		/// at the next check. The message names the account, contra account and amount. After the
		/// record is written, ResetTempSet clears it so that optional fields left unset in the next
		/// booking do not carry over.
		/// </summary>
		public void BewegungssatzFBOP(DatevBewegungsdaten bewegung)
		{
			int_rc = 0;
			// A zero amount writes nothing and leaves the record type untouched.
			if (bewegung.Umsatz == 0)
			{
				return;
			}
			// Falls Umsatz zwischen 1 und -1 dann muss die führende Null entfernt werden
			if (Math.Abs(bewegung.Umsatz) < 1)
			{
				// Only the absolute amount is written, and the sign comes from Umsatzkennzeichen.
				// Below 1, the leading zero is cut off, so 0.45 becomes "045", then "45", and is
				// sent as "+45".
				int_rc += SetField("Umsatz", bewegung.Umsatzkennzeichen + Math.Abs(bewegung.Umsatz).ToString("F2", Deutsch).Replace(",", "").Substring(1, 2), out int_Fehler);
			}
			else
			{
				// 1234.5 prints as "1234,50" under "F2" and is sent as "+123450".
				int_rc += SetField("Umsatz", bewegung.Umsatzkennzeichen + Math.Abs(bewegung.Umsatz).ToString("F2", Deutsch).Replace(",", ""), out int_Fehler);
			}
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Gegenkonto", bewegung.Gegenkonto.ToString(), out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Belegfeld1", bewegung.Belegfeld1, out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Belegfeld2", bewegung.Belegfeld2, out int_Fehler);
			// The BU key is sent only when it is above 0. Key 0 leaves the field empty.
			if (bewegung.Buchungsschlüssel > 0)
			{
				int_rc += SetField("BU-Schluessel", bewegung.Buchungsschlüssel.ToString(), out int_Fehler);
			}
			// The day is written without padding and the month with two digits, so day 5 of month
			// 3 gives "503" and day 15 gives "1503".
			string datum = bewegung.Datum.Date.Day + (bewegung.Datum.Date.Month < 10? "0" + bewegung.Datum.Date.Month : bewegung.Datum.Date.Month.ToString());
			int_rc += SetField("Datum", datum, out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Konto", bewegung.Konto.ToString(), out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Text", bewegung.Buchungstext, out int_Fehler);
			// Optional numeric fields are sent only when they are not zero, each in German "F2"
			// format with the comma removed.
			if (bewegung.KOSTMenge != 0)
			{
				int_rc += SetField("Kost-Menge", bewegung.KOSTMenge.ToString("F2", Deutsch).Replace(",", ""), out int_Fehler);
			}
			int_rc += SetField("Kost1", bewegung.KOST1, out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Kost2", bewegung.KOST2, out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Waehrungskennung", bewegung.WährungsKZUmsatz, out int_Fehler);
			if (bewegung.Währungskurs != 0)
			{
				// The exchange rate keeps six decimals with the comma removed, so 1.0856 becomes
				// "1085600".
				int_rc += SetField("Kurs", bewegung.Währungskurs.ToString("F6", Deutsch).Replace(",", ""), out int_Fehler);
			}
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			if (bewegung.Basiswährungsbetrag != 0)
			{
				int_rc += SetField("Basiswaehrungsbetrag", bewegung.Basiswährungsbetrag.ToString("F2", Deutsch).Replace(",", ""), out int_Fehler);
			}
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			if (bewegung.Skonto != 0)
			{
				int_rc += SetField("Skonto", bewegung.Skonto.ToString("F2", Deutsch).Replace(",", ""), out int_Fehler);
			}
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			if (bewegung.EuSteuersatz != 0)
			{
				int_rc += SetField("Steuersatz", bewegung.EuSteuersatz.ToString("F2", Deutsch).Replace(",", ""), out int_Fehler);
			}
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			if (bewegung.UStIDNummer != "")
			{
				// Spaces are removed from the VAT ID, so "AB 12 34" becomes "AB1234".
				int_rc += SetField("EG-ID", bewegung.UStIDNummer.Replace(" ", ""), out int_Fehler);
			}
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			int_rc += SetField("Waehrungskennung-BW", bewegung.WährungsKZBasiswährung, out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			// The record is written only after every field check has passed.
			int_rc += obj_write.WriteTempSet(out int_Fehler);
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
			// Clears the record type for the next booking.
			int_rc += obj_write.ResetTempSet();
			if (int_rc > 0)
			{
				throw new ApplicationException(Sprachtools.Translate("Es ist ein Fehler im Datensatz Konto: {0} Gegenkonto: {1} Umsatz: {2} aufgetreten!", bewegung.Konto, bewegung.Gegenkonto, bewegung.Umsatz.ToString("n2")));
			}
		}
		
		/// <summary>
		/// Checks the Values and creates Abschluss FBOP into the dataset
		/// </summary>
		public string AbschlussFBOP(decimal summe, DatevEinrichtung einrichtung)
		{
			// Writes the group-sum record before the closing record. The sign is placed in front
			// of the amount, so 1234.56 is written as "+123456".
			int_rc = obj_write.CreateTempSet("Datev-FIBU-KNE-Gruppensumme");
			string summeWert = summe < 0 ? "-" : "+";
			summeWert += summe.ToString("F2", Deutsch).Replace(",", "");
			int_rc = SetField("Summe", summeWert, out int_Fehler);
			int_rc = obj_write.WriteTempSet(out int_Fehler);
			// -------------------------------------------------------Abschluss Nachlaufsatz-Mandantenende
			int_rc = obj_write.CreateTempSet("Datev-Mandantenende");
			// From here on, the closing matches AbschlussOPOS: closing record, Close, then the
			// error list.
			int_rc = obj_write.WriteTempSet(out int_Fehler);
			// ------------------------------------------------------- File Close
			int_rc = obj_write.Close();
			// ---------------------------------------- Tabelle der entdeckten Fehler ausgeben
			int_Zaehler = 0;
			// Reads the error count after Close, as AbschlussOPOS does.
			int_rc = obj_write.GetErrorCount(out int_Fehler);
			if (int_Fehler > 0)
			{
				// Overwrites DATEV_Error.txt in the document path, only when errors exist.
				StreamWriter sw = new StreamWriter(einrichtung.DokumentenPfad + "\\DATEV_Error.txt", false, System.Text.Encoding.Default);
				while (int_Zaehler < int_Fehler)
				{
					// -------------------------------------------GEtErrorAt stellt Aktuellen Satz zu Verfügung
					int_rc = obj_write.GetErrorAt(int_Zaehler, out int_Fehlernummer, out int_SatzNr,
						out int_Kategorie, out int_Korrigiert,
						out str_Feldname, out str_Beschreibung,
						out str_Wert, out str_WertKorrigiert);

					// Appends one block per writer error, with the same layout as AbschlussOPOS.
					Fehler += "\nFehlerindex: " + int_Zaehler +
						"\nFehlernummer: " + int_Fehlernummer +
						"\nSatznummer: " + int_SatzNr +
						"\nKategorie: " + int_Kategorie +
						"\nKorrigiert: " + int_Korrigiert +
						"\n\nFeldname: " + str_Feldname +
						"\nBeschreibung: " + str_Beschreibung +
						"\nWert: " + str_Wert +
						"\nWert korrigiert: " + str_WertKorrigiert +
						"\n--------------------------------------------------------------";
					int_Zaehler = int_Zaehler + 1;
				}
				sw.WriteLine(Fehler);
				sw.Close();
			}
			// ------------------------------------------------------- DATEV-Objekt wieder freigeben
			obj_write = null;
		
		// Returns the accumulated error text, or null when none was collected.
		return Fehler;

		}

		/// <summary>
		/// Returns "-" for a negative value and "+" for zero or a positive value. The ref argument
		/// is only read.
		/// </summary>
		private string GetUmsatzKennzeichen(ref decimal Wert)
		{
			if (Wert < 0)
				return "-";
			return "+";
		}

		/// <summary>
		/// Builds the booking records for one document. Positions are first grouped by account, tax
		/// key and cost center. Each grouping then gets one saved record whose sign depends on the
		/// document type. A final balancing record absorbs any gap between the document gross and
		/// the groupings. The Einkaufbeleg row with the document's ID is then flagged as exported.
		/// </summary>
		public IList CreateBewegung(BelegeModul.IBeleg beleg)
		{
			IList l = new ArrayList();
			this.typ = DatevSchema.Bewegungsdaten;
			try
			{
				this.ArtikelzuBuchungListe(beleg);
				if (this.BuchungListe == null)
					return null;

				// A document with zero gross throws before anything is saved or flagged. The catch
				// below passes this message on to the caller.
				if (beleg.BruttoGesamtWert  == 0 )

					throw new ApplicationException(Sprachtools.Translate("Beleg {0} übersprungen da Gesamtwert=0",beleg.BelegNummer));

					int gegenkonto;

					// Chooses the contra account used only by the balancing record. A single
					// grouping with its own FiBu account uses that account. Otherwise the first
					// tax key slot from 0 to 2 that is not null supplies its cost account
					// (purchases) or revenue account (sales), and the FiBu parameter default is
					// the last fallback.
					if (BelegeModul.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
					{
						if (this.BuchungListe != null && this.BuchungListe.Count == 1 && ((BelegZuordnung) this.BuchungListe[0]).FiBuKonto != null)
							gegenkonto = ((BelegZuordnung) this.BuchungListe[0]).FiBuKonto.KontoNr;
						else if(beleg.Steuerschlüssel[0] != null)
							gegenkonto = beleg.Steuerschlüssel[0].Kostenkonto.KontoNr;
						else if (beleg.Steuerschlüssel[1] != null)
							gegenkonto = beleg.Steuerschlüssel[1].Kostenkonto.KontoNr;
						else if (beleg.Steuerschlüssel[2] != null)
							gegenkonto = beleg.Steuerschlüssel[2].Kostenkonto.KontoNr;
						else
							gegenkonto = FiBuModul.FiBuParameter.GetFibuParameter().Kostenkonto.KontoNr;
					}
					else
					{
						if (this.BuchungListe != null && this.BuchungListe.Count == 1 && ((BelegZuordnung) this.BuchungListe[0]).FiBuKonto != null)
							gegenkonto = ((BelegZuordnung) this.BuchungListe[0]).FiBuKonto.KontoNr;
						else if(beleg.Steuerschlüssel[0] != null)
							gegenkonto = beleg.Steuerschlüssel[0].Erlöskonto.KontoNr;
						else if (beleg.Steuerschlüssel[1] != null)
							gegenkonto = beleg.Steuerschlüssel[1].Erlöskonto.KontoNr;
						else if (beleg.Steuerschlüssel[2] != null)
							gegenkonto = beleg.Steuerschlüssel[2].Erlöskonto.KontoNr;
						else
							gegenkonto = FiBuModul.FiBuParameter.GetFibuParameter().Erlöskonto.KontoNr;
					}

					// Unsigned sum of net plus tax over all groupings, compared with the document
					// gross below.
					decimal gesamtSumme = 0;

					foreach (BelegZuordnung zuordnung in this.BuchungListe)
					{
						FiBuModul.IKontoInterface fiBuKontoInterface = null;
						DatevBewegungsdaten bewegung = new DatevBewegungsdaten();
						bewegung.Typ = this.typ;
						bewegung.Belegfeld1 = beleg.BelegNummer.ToString();
						// Belegfeld2 carries the due date, which is Erstellt plus the net days.
						// For example, day 1 of month 6 plus 30 days gives "0107" and two year
						// digits. It stays unset when there is no payment term.
						if (beleg.Zahlungsbedingung != null)
							bewegung.Belegfeld2 = beleg.Erstellt.Date.AddDays(beleg.Zahlungsbedingung.NettoTage).ToString("ddMMyy");
						bewegung.Datum = beleg.BelegDatum;
						// The booking text is the type abbreviation, the document number, the
						// short date, the partner account type and the partner number, separated
						// by spaces.
						bewegung.Buchungstext = BelegeModul.BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + " " + beleg.BelegNummer + " " + beleg.BelegDatum.Date.ToShortDateString() + " " + beleg.Geschäftspartner.PersonKonto.KontoArt.Bezeichnung + " " + beleg.Geschäftspartner.Nummer;
						// Only LandID 4 sets EULand to "D". Every other LandID sets an empty
						// string.
						if (beleg.Geschäftspartner.Anschrift.LandID == 4)
						{
							bewegung.EULand = "D";
						}
						else
						{
							bewegung.EULand = "";
						}

						// For a foreign-currency document, every grouping record carries the whole
						// document gross as the base amount, the document currency code and the
						// rate. Otherwise the currency code goes into the Umsatz currency field
						// instead.
						if (beleg.IsFremdwährung)
						{
							bewegung.Basiswährungsbetrag = beleg.BruttoGesamtWert;
							bewegung.WährungsKZBasiswährung = beleg.Währung.Kurzbez;
							bewegung.Währungskurs = beleg.Kurs;
						}
						else
						{
							bewegung.WährungsKZUmsatz = beleg.Währung.Kurzbez;
						}

						bewegung.UStIDNummer = beleg.Geschäftspartner.UST;

						// A cost center makes the grouping's gross the cost quantity as well.
						if (zuordnung.Kostenstelle != null)
						{
							bewegung.KOST1 = zuordnung.Kostenstelle.Nummer.ToString();
							bewegung.KOSTMenge = zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag;
						}
						if (zuordnung.Kostenträger != null)
						{
							bewegung.KOST2 = zuordnung.Kostenträger.Nummer.ToString();
						}
						// For purchase documents the partner number is the account. An incoming
						// invoice is negated, so net 100 plus tax 19 gives Umsatz -119 with "-". A
						// Baueinkauf stays positive. Any other purchase type sets no Umsatz here.
						if (BelegeModul.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
						{
							bewegung.Konto = beleg.Geschäftspartner.Nummer;

							if (beleg.BelegTyp == BelegeModul.BelegTyp.Eingangsrechnung)
							{
								decimal tmpWert = -(zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag);
								bewegung.Umsatzkennzeichen = this.GetUmsatzKennzeichen(ref tmpWert);
								bewegung.Umsatz = tmpWert;
							}
							else if (beleg.BelegTyp == BelegeModul.BelegTyp.Baueinkauf) 
							{
								decimal tmpWert = zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag;
								bewegung.Umsatzkennzeichen = this.GetUmsatzKennzeichen(ref tmpWert);
								bewegung.Umsatz = zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag;
							}

							// The grouping's own FiBu account wins. Otherwise the cost account of
							// the grouping's tax key is the contra account.
							if (zuordnung.FiBuKonto != null)
							{
								bewegung.Gegenkonto = zuordnung.FiBuKonto.KontoNr;
								fiBuKontoInterface = zuordnung.FiBuKonto;
							}
							else
							{
								bewegung.Gegenkonto = zuordnung.Steuerschlüssel.Kostenkonto.KontoNr;
								fiBuKontoInterface = zuordnung.Steuerschlüssel.Kostenkonto;
							}
							
							// Adds the unsigned grouping total that the gap check uses.
							gesamtSumme += zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag;
						}
						else
						{
							bewegung.Konto = beleg.Geschäftspartner.Nummer;

							// For sales documents an outgoing invoice stays positive and a
							// Gutschrift is negated. Any other sales type sets no Umsatz here.
							if (beleg.BelegTyp == BelegeModul.BelegTyp.Ausgangsrechnung)
							{
								decimal tmpWert = zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag;
								bewegung.Umsatzkennzeichen = this.GetUmsatzKennzeichen(ref tmpWert);
								bewegung.Umsatz = tmpWert;
							}
							else if (beleg.BelegTyp == BelegeModul.BelegTyp.Gutschrift)
							{
								decimal tmpWert = -(zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag);
								bewegung.Umsatzkennzeichen = this.GetUmsatzKennzeichen(ref tmpWert);
								bewegung.Umsatz = tmpWert;
							}

							// For sales the fallback contra account is the revenue account of the
							// tax key.
							if (zuordnung.FiBuKonto != null)
							{
								bewegung.Gegenkonto = zuordnung.FiBuKonto.KontoNr;
								fiBuKontoInterface = zuordnung.FiBuKonto;
							}
							else
							{
								bewegung.Gegenkonto = zuordnung.Steuerschlüssel.Erlöskonto.KontoNr;
								fiBuKontoInterface = zuordnung.Steuerschlüssel.Erlöskonto;
							}

							gesamtSumme += zuordnung.GesamtNettoWert + zuordnung.SteuerBetrag;
						}

						// An automatic contra account gets BU key 0, so BewegungssatzFBOP leaves
						// the key field empty. Otherwise the key is the tax key's Datev code.
						if (fiBuKontoInterface.Automatikkonto)
						{
							bewegung.Buchungsschlüssel = 0;
						}
						else
						{
							bewegung.Buchungsschlüssel = zuordnung.Steuerschlüssel.Datev;
						}
						// Each grouping record is saved before the next one is built.
						bewegung.Save();
						l.Add(bewegung);
					}

					// Any gap between the document gross and the sum of the groupings is booked to
					// the fallback contra account with key 0. For example, a gross of 119.00
					// against groupings of 118.99 gives one extra line of +0.01 (-0.01 for
					// incoming invoices and credit notes, whose lines are negated).
					decimal diffBetrag = beleg.BruttoGesamtWert - gesamtSumme;
					if (beleg.BelegTyp == BelegeModul.BelegTyp.Eingangsrechnung || beleg.BelegTyp == BelegeModul.BelegTyp.Gutschrift)
						diffBetrag = -diffBetrag;

					// No balancing record is created when the groupings add up exactly to the
					// gross.
					if (diffBetrag != 0)
					{
						DatevBewegungsdaten bewegung = new DatevBewegungsdaten();
						bewegung.Typ = this.typ;
						bewegung.Belegfeld1 = beleg.BelegNummer.ToString();
						if (beleg.Zahlungsbedingung != null)
							bewegung.Belegfeld2 = beleg.Erstellt.Date.AddDays(beleg.Zahlungsbedingung.NettoTage).ToString("ddMMyy");
						bewegung.Datum = beleg.BelegDatum;
						// The balancing record always uses key 0 and the fallback contra account
						// chosen above. It copies the text, date, currency and VAT fields of the
						// grouping records.
						bewegung.Buchungsschlüssel = 0;
						bewegung.Buchungstext = BelegeModul.BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + " " + beleg.BelegNummer + " " + beleg.BelegDatum.Date.ToShortDateString() + " " + beleg.Geschäftspartner.PersonKonto.KontoArt.Bezeichnung + " " + beleg.Geschäftspartner.Nummer;
						if (beleg.Geschäftspartner.Anschrift.LandID == 4)
						{
							bewegung.EULand = "D";
						}
						else
						{
							bewegung.EULand = "";
						}

						if (beleg.IsFremdwährung)
						{
							bewegung.Basiswährungsbetrag = beleg.BruttoGesamtWert;
							bewegung.WährungsKZBasiswährung = beleg.Währung.Kurzbez;
							bewegung.Währungskurs = beleg.Kurs;
						}
						else
						{
							bewegung.WährungsKZUmsatz = beleg.Währung.Kurzbez;
						}
						bewegung.UStIDNummer = beleg.Geschäftspartner.UST;
						// Umsatz keeps the sign of the difference, and the sign character matches
						// it.
						bewegung.Umsatz = diffBetrag;
						bewegung.Umsatzkennzeichen = diffBetrag > 0 ? "+" : "-";
						bewegung.Konto = beleg.Geschäftspartner.Nummer;
						bewegung.Gegenkonto = gegenkonto;

						bewegung.Save();
						l.Add(bewegung);
					}
				

				// Flags the Einkaufbeleg row with this document's BelegID. This happens only after
				// every record was saved.
				dbConn.UpdateValues("Einkaufbeleg", "BelegID =" + beleg.ID, new WindowsControlLibrary.Parameter("bDatevAusgelagert", true));
			}
			catch (ApplicationException E)
			{
				throw E;
			}

			return l;
		}

		/// <summary>
		/// Builds booking records from a standard booking. A sales or purchase booking with a valid
		/// source document is exported through that document's full grouping logic, and both the
		/// document and the booking are flagged. Any other booking becomes exactly one record from
		/// debit account to credit account.
		/// </summary>
		public IList CreateBewegung(BuchungModul.Standardbuchung buchung)
		{
			IList l = new ArrayList();
			this.typ = DatevSchema.Bewegungsdaten;

			if ((buchung.Herkunft == WindowsControlLibrary.Herkunft.Verkauf || buchung.Herkunft == WindowsControlLibrary.Herkunft.Einkauf)
				&& WindowsControlLibrary.DatensatzToolkit.IsValidID(buchung.UrBelegID))
			{
				BelegeModul.IBeleg beleg = BelegeModul.Belege.BelegLaden(Benutzerverwaltung.User.Current, buchung.UrBelegID);
				l = this.CreateBewegung(beleg);
				dbConn.UpdateValues("Buchung", "BuchungID =" + buchung.ID, new WindowsControlLibrary.Parameter("bDatevAusgelagert", true));
				return l;
			}

			DatevBewegungsdaten bewegung = new DatevBewegungsdaten();

			bewegung.Typ = this.typ;
			// Belegfeld1 is Belegnummer1 unless that is "" or "0". In that case Belegnummer2 is
			// used when it is not empty, and otherwise the empty or "0" Belegnummer1 remains.
			if (buchung.Belegnummer1 == "" || buchung.Belegnummer1 == "0")
			{
				if (buchung.Belegnummer2 != "")
					bewegung.Belegfeld1 = buchung.Belegnummer2;
				else
					bewegung.Belegfeld1 = buchung.Belegnummer1;
			}
			else
				bewegung.Belegfeld1 = buchung.Belegnummer1;
			
			// Key 0 is used when either account is an automatic account. Otherwise the booking's
			// own key is used.
			if (buchung.KontoSoll.Automatikkonto || buchung.KontoHaben.Automatikkonto)
			{
				bewegung.Buchungsschlüssel = 0;
			}
			else
			{
				bewegung.Buchungsschlüssel = buchung.DatevSchl;
			}
			// The due date is Belegdatum plus the net days, written as ddMMyy.
			if (buchung.Zahlungsbedingung != null)
				bewegung.Belegfeld2 = buchung.Belegdatum.AddDays(buchung.Zahlungsbedingung.NettoTage).ToString("ddMMyy");
			
			bewegung.Datum = new WindowsControlLibrary.FenvitoDate(buchung.Belegdatum);
			bewegung.Buchungstext = buchung.BuchungText;

			// Uses currency "EUR", sign "+", debit account as Konto and credit account as
			// Gegenkonto for every booking of this kind.
			bewegung.WährungsKZUmsatz = "EUR";
			bewegung.Umsatz = buchung.Betrag;
			bewegung.Konto = buchung.KontoSoll.KontoNr;
			bewegung.Skonto = buchung.SkontoBetrag;
			bewegung.Umsatzkennzeichen = "+";
			bewegung.Gegenkonto = buchung.KontoHaben.KontoNr;

			// A cost center text also sets the cost quantity to the booking amount. Null and empty
			// texts are both skipped.
			if (buchung.Kostenstelle != null && buchung.Kostenstelle != "")
			{
				bewegung.KOST1 = buchung.Kostenstelle;
				bewegung.KOSTMenge = buchung.Betrag;
			}
			if (buchung.Kostenträger != null && buchung.Kostenträger != "")
			{
				bewegung.KOST2 = buchung.Kostenträger;
			}

			bewegung.Save();
			l.Add(bewegung);

			// Flags the booking row after the record is saved.
			dbConn.UpdateValues("Buchung", "BuchungID =" + buchung.ID, new WindowsControlLibrary.Parameter("bDatevAusgelagert", true));
			
			return l;
		}

		/// <summary>
		/// Groups the document's article positions into BelegZuordnung entries. A position joins an
		/// existing grouping when the accounts match and the tax key and cost center are the same.
		/// A position without its own FiBu account matches on its tax key's cost or revenue
		/// account, and otherwise the position's FiBu account is compared. A position that matches
		/// nothing starts a new grouping.
		/// </summary>
		public void ArtikelzuBuchungListe(BelegeModul.IBeleg beleg)
		{
			bool isFound = false;
			this.BuchungListe.Clear();
			foreach (BelegeModul.IArtikelPosition artikelPos in beleg.ArtikelPositionen)
			{
				// The search ends either on a match, with isFound true, or once i, which counts
				// every grouping compared, has risen above the number of groupings.
				int i = 0;
				if (this.BuchungListe.Count == 0)
				{
					// The first position always opens the first grouping without any comparison.
					this.aktZuordnung = new BelegZuordnung(artikelPos);
					this.BuchungListe.Add(this.aktZuordnung);
				}
				else
				{
					while (i <= this.BuchungListe.Count)
					{
						foreach (BelegZuordnung zuordnung in this.BuchungListe)
						{
							if ((artikelPos.FiBuKonto == null && (
								WindowsControlLibrary.DatensatzToolkit.Vergleich(zuordnung.FiBuKonto, artikelPos.Steuerschlüssel.Kostenkonto)
								|| WindowsControlLibrary.DatensatzToolkit.Vergleich(zuordnung.FiBuKonto, artikelPos.Steuerschlüssel.Erlöskonto))
								) || WindowsControlLibrary.DatensatzToolkit.Vergleich(zuordnung.FiBuKonto, artikelPos.FiBuKonto))
							{
								if (WindowsControlLibrary.DatensatzToolkit.Vergleich(zuordnung.Steuerschlüssel, artikelPos.Steuerschlüssel)
									&& WindowsControlLibrary.DatensatzToolkit.Vergleich(zuordnung.Kostenstelle, artikelPos.Kostenstelle))
								{
									isFound = true;
									this.aktZuordnung = zuordnung;
									break;
								}
							}
							// Reached only when the current grouping did not match, so isFound is
							// false again before the next grouping is compared.
							isFound = false;
							i++;
						}

						if (isFound)
						{
							i = this.BuchungListe.Count;
							break;
						}
						else if (i > this.BuchungListe.Count)
							break;
					}
					// Merging adds the position to the grouping and recalculates its totals from
					// the running sum, not per position, so rounding happens once per grouping.
					if (isFound)
					{
						this.aktZuordnung.ArtikelListe.Add(artikelPos);
						// Net documents: the net amounts are added, the gross is rounded from the
						// net sum at the tax key's rate, and the tax is that gross minus the net.
						// A grouping without a tax key uses rate 0.
						if (beleg.BruttoNetto == WindowsControlLibrary.BruttoNetto.Netto)
						{
							this.aktZuordnung.GesamtNettoWert += artikelPos.GesamtPreisNetto;
							this.aktZuordnung.SteuerBetrag = WindowsControlLibrary.FMath.Round(WindowsControlLibrary.FMath.NettoSteuernAufschlagen(this.aktZuordnung.GesamtNettoWert, this.aktZuordnung.Steuerschlüssel == null ? 0 : this.aktZuordnung.Steuerschlüssel.Steuersatz)) - this.aktZuordnung.GesamtNettoWert;
							// wenn von Ust auf Netto umgestellt wurde, wird der Wert durch runden in der Datenbank verfälscht, daher Betrag Bruttoergebnis - Netto.
							this.aktZuordnung.GesamtBruttoWert = this.aktZuordnung.GesamtNettoWert + this.aktZuordnung.SteuerBetrag;
						}
						else
						{
							// Gross documents: the gross amounts are added, the net is rounded
							// from the gross sum, and the tax is the difference.
							this.aktZuordnung.GesamtBruttoWert += artikelPos.GesamtPreisBrutto;
							this.aktZuordnung.SteuerBetrag = this.aktZuordnung.GesamtBruttoWert - WindowsControlLibrary.FMath.Round(WindowsControlLibrary.FMath.BruttoSteuernAbschlagen(this.aktZuordnung.GesamtBruttoWert, this.aktZuordnung.Steuerschlüssel == null ? 0 : this.aktZuordnung.Steuerschlüssel.Steuersatz));
							this.aktZuordnung.GesamtNettoWert = this.aktZuordnung.GesamtBruttoWert - this.aktZuordnung.SteuerBetrag;
						}

					}
					else
					{
						this.aktZuordnung = new BelegZuordnung(artikelPos);
						this.BuchungListe.Add(this.aktZuordnung);
					}
				}
			}

			// überprüfen um ggf. Rundungsdifferenzen auszugleichen
			if (this.BuchungListe.Count == 1)
			{
				// With a single grouping, its net and tax are replaced by the document totals, so
				// rounding cannot create a difference. GesamtBruttoWert is not updated, but
				// CreateBewegung reads only net plus tax.
				this.aktZuordnung.GesamtNettoWert = beleg.NettoGesamtWert;
				this.aktZuordnung.SteuerBetrag = beleg.SteuerBetrag;
			}
		}

		/// <summary>
		/// Rechnet die Preise eines Belegs in Fremdwährung mit dem Kurs um
		/// </summary>
		/// <param name="beleg">Einkaufs- oder Verkaufsbeleg</param>
		/// <param name="kurs">Umrechnungskurs</param>
		private void BelegVonDmInEuroUmrechnen(BelegeModul.IBeleg beleg, decimal kurs)
		{
			if (beleg.IsFremdwährung)
			{
				beleg.QueryEditmode();
				beleg.SetModified();
				foreach (BelegeModul.IArtikelPosition artikelPos in beleg.ArtikelPositionen)
				{
					artikelPos.EinzelPreis = WindowsControlLibrary.FMath.Round((artikelPos.EinzelPreis / kurs), BelegeModul.Belege.AnzahlEinzelpreisNKS);
					artikelPos.EKP = WindowsControlLibrary.FMath.Round(artikelPos.EKP / kurs);	
					artikelPos.Save();
				}
				beleg.IsFremdwährung = false;
				beleg.Save();
				beleg.LeaveEditmode();
				beleg.Umgerechnet = true;
			}
		}

		#endregion

		#region Informationen

		/// <summary>
		/// Gibt die Anzahl der Stammsätze und der für die DATEV-Exportschnittstelle bestimmten Buchungsätze
		/// </summary>
		public int GetCount(DatevSchema typ, WindowsControlLibrary.FenvitoDate dateVon, WindowsControlLibrary.FenvitoDate dateBis)
		{
			// For booking data, counts records not yet exported whose stored range lies within
			// dateVon to dateBis. For master data, counts every record of that type not yet
			// exported and ignores the dates. A null query result counts as 0.
			string result;
			if (typ == DatevSchema.Bewegungsdaten)
			{
				result = this.dbConn.gettext(string.Format("select count(*) from Datevbewegungsdaten where bAusgelagert=0 and eDatenTyp={0} and dateDatumVon>='{1}' and dateDatumBis<='{2}'", (int) typ, dateVon.ToString(), dateBis.ToString()));
			}
			else
			{
				result = this.dbConn.gettext("select count(*) from Datevstammdaten where bAusgelagert=0 and eDatenTyp= " + (int) typ);
			}

			if (result == null) return 0; else return int.Parse(result);
		}

		/// <summary>
		/// Deletes the records not yet exported that GetCount would count for the same arguments.
		/// Exported records are kept.
		/// </summary>
		public void AuslagerungLöschen(DatevSchema typ, WindowsControlLibrary.FenvitoDate dateVon, WindowsControlLibrary.FenvitoDate dateBis)
		{
			if (typ == DatevSchema.Bewegungsdaten)
			{
				this.dbConn.nonquery(string.Format("delete from Datevbewegungsdaten where bAusgelagert=0 and eDatenTyp={0} and dateDatumVon>='{1}' and dateDatumBis<='{2}'", (int) typ, dateVon.ToString(), dateBis.ToString()));
			}
			else
			{
				this.dbConn.nonquery("delete from Datevstammdaten where bAusgelagert=0 and eDatenTyp=" + (int) typ);
			}
		}

		/// <summary>
		/// DATEV-Daten komplett löschen
		/// </summary>
		public void Reset(DatevSchema typ)
		{
			try
			{
				dbConn.BeginTransaction();
				if (typ == DatevSchema.Bewegungsdaten)
				{
					this.dbConn.nonquery(@"delete from Datevbewegungsdaten where eDatenTyp=" + (int) typ);
					this.dbConn.nonquery(@"update Buchung set bDatevAusgelagert=0");
					this.dbConn.nonquery(@"update Einkaufbeleg set bDatevAusgelagert=0");
				}
				else
				{
					this.dbConn.nonquery(@"delete from Datevstammdaten where eDatenTyp=" + (int) typ);
					this.dbConn.nonquery(@"update Kunden set bDatevAusgelagert=0");
				}
				dbConn.Commit();
			}
			catch
			{
				dbConn.Rollback();
				throw;
			}
		}

		#endregion

		private void Error_Handler()
		{
			MessageBox.Show(Sprachtools.Translate("Es ist ein Fehler aufgetreten Nr.: {0}", int_rc));
		}

		/// <summary>
		/// Forwards to the writer and mirrors the code into int_rc, so callers that assign the
		/// result again keep the same value. The out parameter shares the field's name, and callers
		/// pass the field in.
		/// </summary>
		private int SetField(string feld, string wert, out int int_Fehler)
		{
			int_rc = this.obj_write.SetField(feld, wert, out int_Fehler);
			return int_rc;
		}
	}
}
