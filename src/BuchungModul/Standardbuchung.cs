/*
 * Models one booking with a Soll and a Haben account, a gross amount and up to three tax keys, and
 * writes it to the buchung table together with its booking lines, open items, payment records and
 * cost-centre turnover. A caller fills the public fields and properties and then calls one entry
 * point: StandardBuchungVerbuchen, OPBuchung, SaldenvortragsBuchung or AufteilenVerbuchen. Each of
 * these opens a transaction, inserts the header through BuchungVerbuchen to obtain BuchungID,
 * creates lines and open items that refer to that ID, runs the two consistency checks, and then
 * commits or rolls back. Load reads an existing booking, and a DataRowLocker guards it. Save
 * rewrites only texts and document numbers. Delete reverses lines, open items and payments and
 * then renumbers the later bookings of the same year. The account properties cache account objects
 * behind a stored number and kind, and the field aktBuchVorgang holds only the line created last.
 */
using System;
using System.Collections;

namespace BuchungModul
{
	using Benutzerverwaltung;
	using BelegeModul;
	using GeschäftspartnerModul;
	using FiBuModul;
	using Steuerschlüssel=FiBuModul.Steuerschlüssel;
	using Zahlungsbedingung=FiBuModul.Zahlungsbedingung;
	using WährungsModul;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Fenvito.Globalization;
	using FMath=WindowsControlLibrary.FMath;

	/// <summary>
	/// Stellt eine einfache Buchung (ohne UST) dar
	/// </summary>
	public class Standardbuchung: ILockableDatensatz
	{
		/// <summary>
		/// Prepares a new booking that is not yet in the database: the tenant's home currency, a
		/// rate of 100/100m (decimal 1), no tax keys, no period and no row locker. isnew and
		/// modified start true, and without a locker Editiermodus falls back to IsNew and reports
		/// true. BuchungID stays 0 until BuchungVerbuchen inserts the row. BuchungVerbuchen reads
		/// aktPeriode.JahrID directly, so a period must be assigned before that call.
		/// </summary>
		public Standardbuchung(User user)
		{
			this.user=user;
			dbConn=user.Datenbankverbindung;
			fibuParameter=FiBuParameter.GetFibuParameter(user);
			BuchungID=0;
			stapelKennzeichen=StapelKennzeichenTyp.KeinStapelkennzeichen;
			währungID=user.Mandant.WährungID;
			kurs=100/100m;
			isFremdwährung=false;
			// The caller fills OPs with open-item IDs before calling OPBuchung. The loops there
			// cast every entry to int, so an element of another type fails at that point.
			OPs=new ArrayList();
			isnew=true;
			modified=true;
			Aufteilen=false;
		}
		
		/// <summary>
		/// Reads an existing booking by its ID. Load throws ApplicationException when no row joins
		/// buchung with its period and its session.
		/// </summary>
		public Standardbuchung(User user,int BuchungID)
		{
			this.user=user;
			Aufteilen=false;
			fibuParameter=FiBuParameter.GetFibuParameter(user);
			dbConn=user.Datenbankverbindung;
			this.BuchungID=BuchungID;
			Load();
			// The locker is created only after a successful Load, so a failed read leaves no
			// locker behind. Without a locker, QueryEditmode and Save cannot work on this object.
			rowVersionInfo=CreateDataRowLocker();
		}
		
		/// <summary>
		/// Builds the balance carry-forward counterpart of an existing booking for one side. The
		/// account on the given side stays, and the other side becomes the carry-forward account
		/// that matches its kind: general ledger, customer, or supplier for every other kind. The
		/// object is only prepared here; it reaches the database when the caller runs
		/// BuchungVerbuchen and BuchungsvorgängeBuchen on it, which StandardBuchungVerbuchen,
		/// OPBuchung and SaldenvortragsBuchung do under the year-end condition.
		/// </summary>
		public Standardbuchung(Standardbuchung buchung,KontoSeite seite)
		{
			// The counterpart takes its user and connection from User.Current, not from the source
			// booking, but it copies the source's FiBu parameters.
			user=User.Current;
			dbConn=user.Datenbankverbindung;
			BuchungID=0;
			stapelKennzeichen=StapelKennzeichenTyp.KeinStapelkennzeichen;
			fibuParameter=buchung.fibuParameter;
			OPs=new ArrayList();

			// Reuses the session of the current period. If there is none, a session named
			// Vortragsbuchung is created, saved and released, and its AktPeriode then supplies the
			// period.
			Sitzung aktSitzung=Sitzung.SitzungAktPeriode();
			if (aktSitzung==null)
			{
				aktSitzung=new Sitzung(user);
				aktSitzung.QueryEditmode();
				aktSitzung.Bezeichnung="Vortragsbuchung";
				aktSitzung.Save();
				aktSitzung.LeaveEditmode();
			}

			SitzungID=aktSitzung.ID;
			aktPeriode=aktSitzung.AktPeriode;
			Herkunft=Herkunft.SaldenvortragBestandKons;
			VortragBuchung=true;
			BuchungText="Vortragsbuchung";
			BuchungDatum=buchung.BuchungDatum;
			Belegdatum=buchung.Belegdatum;
			Belegnummer1="SV "+buchung.Belegnummer1;
			Belegnummer2="SV "+buchung.Belegnummer2;
			kurs=buchung.Kurs;
			währungID=buchung.währungID;
			// A booking counts as foreign-currency whenever its currency ID differs from the
			// tenant's. The Währung setter and Load use the same comparison.
			isFremdwährung=!(währungID == User.Current.Mandant.WährungID);
			if (seite == KontoSeite.Soll)
			{
				KontoSoll=buchung.KontoSoll;
				if (kontoSoll.KontoArt == KontoArt.Sachkonto)
				{
					KontoHaben=fibuParameter.SaldenvortragSKkonto;
					// A general-ledger side takes the net amount when the source booking has a tax
					// key. For example, Betrag 119 with SteuerBetrag[0] 19 becomes 100. Customer
					// and supplier sides keep the gross 119.
					Betrag=(buchung.AktStSchl.ID==0)?buchung.Betrag:(buchung.Betrag-buchung.SteuerBetrag[0]);
				}
				else if (kontoSoll.KontoArt == KontoArt.Kunde)
				{
					KontoHaben=fibuParameter.SaldenvortragKukonto;
					Betrag=buchung.Betrag;
				}
					// lieferant:
				else 
				{
					// Every kind other than general ledger and customer falls through to the
					// supplier carry-forward account.
					KontoHaben=fibuParameter.SaldenvortragLikonto;
					Betrag=buchung.Betrag;
				}
			}
			else
			{
				// Mirror of the Soll case: the Haben account stays, and the carry-forward account
				// of its kind goes to the Soll side.
				KontoHaben=buchung.KontoHaben;
				if (kontoHaben.KontoArt == KontoArt.Sachkonto)
				{
					KontoSoll=fibuParameter.SaldenvortragSKkonto;
					Betrag=(buchung.AktStSchl.ID==0)?buchung.Betrag:(buchung.Betrag-buchung.SteuerBetrag[0]);
				}
				else if (kontoHaben.KontoArt == KontoArt.Kunde)
				{
					KontoSoll=fibuParameter.SaldenvortragKukonto;
					Betrag=buchung.Betrag;
				}
					// lieferant:
				else 
				{
					KontoSoll=fibuParameter.SaldenvortragLikonto;
					Betrag=buchung.Betrag;
				}
			}
			// Cost centres are cleared, so the carry-forward lines carry no cost centre. The
			// cost-bearer fields are never assigned here and stay null in this fresh object.
			kstHaben=null;
			kstSoll=null;
			bearbeiterID=buchung.bearbeiterID;
			// The DATEV key, the discount, SkontoEin and the recurring flag are copied.
			// BuchungsvorgängeBuchen on the counterpart therefore applies the same discount rule
			// as the source.
			DatevSchl=buchung.DatevSchl;
			SkontoBetrag=buchung.SkontoBetrag;
			SkontoEin=buchung.SkontoEin;
			PeriodischVerbuchen=buchung.PeriodischVerbuchen;
			datevAktiv=buchung.datevAktiv;
			// urBelegID 0 means no source document, so a later Delete of the counterpart does not
			// reset any document.
			urBelegID=0;
			// A key with ID 0 sends BuchungsvorgängeBuchen into its branch without tax lines.
			// Setting the key also refreshes the cached tax-related accounts through the AktStSchl
			// setter.
			AktStSchl=new Steuerschlüssel(user,0);
		}

		/// <summary>
		/// Liefert die BuchungID
		/// </summary>
		public int ID
		{
			get {return BuchungID;}
		}

		/// <summary>
		/// Liefert die Nummer der Buchung (pro Jahr)
		/// </summary>
		public int Nummer
		{
			// Parses the running number, which LaufendeNummer keeps as text. nummer is assigned
			// only by Load and by BuchungVerbuchen, so this property returns a value only for a
			// loaded or inserted booking.
			get {return Int32.Parse(nummer.Nummer);}
		}

		/// <summary>
		/// Liefert die aktuelle Periode
		/// </summary>
		public BuchungPeriode AktPeriode
		{
			get
			{
				// Loads the period lazily from periodeID, which Load fills, and uses User.Current
				// for it. Code that assigns the aktPeriode field directly, as VortragsBuchung
				// does, leaves periodeID unchanged.
				if ((aktPeriode == null) && DatensatzToolkit.IsValidID(periodeID))
				{
					aktPeriode=new BuchungPeriode(User.Current,periodeID);
				}
				return aktPeriode;
			}
			set
			{
				// Keeps periodeID in step with the period object. A null period sets it to 0.
				aktPeriode=value;
				if (aktPeriode != null)
				{
					periodeID=aktPeriode.ID;
				}
				else
				{
					periodeID=0;
				}
			}
		}

		/// <summary>
		/// Ermittelt den/die zur Buchung gehörigen Urbeleg/e
		/// </summary>
		public int UrBelegID
		{
			get {return urBelegID;}
			set {urBelegID=value;}
		}

		/// <summary>
		/// Liefert true,falls die DATEV-Schnittstelle bei
		/// der Buchung aktiv war.
		/// </summary>
		public bool DatevAktiv
		{
			// Set by Load and copied by the carry-forward constructor. BuchungVerbuchen writes
			// bDatevAktiv from the FiBu parameters but does not update this field.
			get {return datevAktiv;}
		}

		/// <summary>
		/// Liefert den Bearbeiter der Buchung
		/// </summary>
		public string Bearbeiter
		{
			get 
			{
				// Returns an empty string for an ID that DatensatzToolkit rejects. Otherwise a
				// User object is loaded on every read to get the full name.
				if (!DatensatzToolkit.IsValidID(bearbeiterID))
					return "";

				return new User(user,bearbeiterID).VollName;
			}
		}

		/// <summary>
		/// Liefert/setzt den Buchungstext
		/// </summary>
		public string BuchungText="";

		/// <summary>
		/// Liefert/setzt den Buchungstext für den Gegenvorgang (nur gesetzt bei Rückbuchungen in der Zahlung z.B. 
		/// Rückzahlung von Kreditor an Debitor)
		/// </summary>
		public string AusgangBuchText="";

		/// <summary>
		/// Liefert/setzt die 1. Belegnummer
		/// </summary>
		public string Belegnummer1="";

		/// <summary>
		/// Liefert/setzt die 2. Belegnummer
		/// </summary>
		public string Belegnummer2="";

		/// <summary>
		/// Aktuelle nach Nachkommastelle
		/// </summary>
		private int NachkommaStelle
		{
			// Number of decimal places from the FiBu parameters. SkontoVerbuchen, SteuernErmitteln
			// and the foreign-currency conversion in BuchungsvorgängeBuchen(OffenePosten) round
			// with it.
			get {return fibuParameter.NachkommaStelle;}
		}

		/// <summary>
		/// Liefert das Stapelkennzeichen der Buchung
		/// </summary>
		public StapelKennzeichenTyp StapelKennzeichen
		{
			// Filled by Load. Delete rereads the column before it decides, and BuchungVerbuchen
			// always inserts the value for no batch flag.
			get {return stapelKennzeichen;}
		}

		/// <summary>
		/// Liefert/setzt die zu verwendende Zahlungsart
		/// </summary>
		public ZahlungsArt ZahlungsArt
		{
			get {return zahlungsArt;}
			set {zahlungsArt=value;}
		}

		/// <summary>
		/// Liefert die zu verwendende Zahlungsbedingungs
		/// </summary>
		public Zahlungsbedingung Zahlungsbedingung
		{
			get {return aktZahlungsbedingung;}
			set {aktZahlungsbedingung=value;}
		}

		/// <summary>
		/// Liefert/setzt das Habenkonto
		/// </summary>
		public IKontoInterface KontoHaben
		{
			// Rebuilds the account through KontoFactory when nothing is cached, or when the cached
			// general-ledger or person account reports that its row locker changed. Reading the
			// property can therefore return a new object. When the number is not a valid ID or the
			// kind is missing, the cache is dropped and null is returned.
			get 
			{
				// Geaendertes Konto wird neu geladen
				if (DatensatzToolkit.IsValidID(kontoHabenNr) && kontoArtHaben !=null)
				{
					if ((kontoHaben == null) || 
						(kontoHaben is SachKonto && (kontoHaben as SachKonto).DataRowLocker_Changed) ||
						(kontoHaben is PersonKonto && (kontoHaben as PersonKonto).DataRowLocker_Changed))
						kontoHaben=KontoFactory.CreateKonto(user,kontoHabenNr,kontoArtHaben);
				}
				else
				{
					kontoHaben=null;
				}

				return kontoHaben;
			}
			set 
			{
				// Also stores the account number and kind, because the getter rebuilds the account
				// from exactly these two values. A null account clears both, and the next read
				// then returns null.
				kontoHaben=value;
				if (kontoHaben!=null)
				{
					kontoHabenNr=kontoHaben.KontoNr;
					kontoArtHaben=kontoHaben.KontoArt;
				}
				else
				{
					kontoHabenNr=0;
					kontoArtHaben=null;
				}
			}
		}

		/// <summary>
		/// Liefert/setzt das Sollkonto
		/// </summary>
		public IKontoInterface KontoSoll
		{
			// Same caching rule as KontoHaben: reloaded when missing or when its locker reports a
			// change, and null when the number or the kind is not usable.
			get
			{
				// Geaendertes Konto wird neu geladen
				if (DatensatzToolkit.IsValidID(kontoSollNr) && kontoArtSoll!=null)
				{
					if ((kontoSoll == null) || 
						(kontoSoll is SachKonto && (kontoSoll as SachKonto).DataRowLocker_Changed) ||
						(kontoSoll is PersonKonto && (kontoSoll as PersonKonto).DataRowLocker_Changed))
						kontoSoll=KontoFactory.CreateKonto(user,kontoSollNr,kontoArtSoll);
				}
				else
				{
					kontoSoll=null;
				}
				
				return kontoSoll;
			}
			set 
			{
				// Mirror of the KontoHaben setter; the stored number and kind drive the getter.
				kontoSoll=value;
				if (kontoSoll!=null)
				{
					kontoSollNr=kontoSoll.KontoNr;
					kontoArtSoll=kontoSoll.KontoArt;
				}
				else
				{
					kontoSollNr=0;
					kontoArtSoll=null;
				}
			}
		}

		/// <summary>
		/// Liefert/setzt den Steuerschlüssel
		/// </summary>
		public Steuerschlüssel AktStSchl
		{
			// Reading the key also refreshes the five cached accounts from slot 0: revenue, cost,
			// input tax, discount and VAT. Under accrual taxation (SollBesteuerung) the VAT
			// account is MwStKonto, otherwise MwStNFKonto. BuchungsvorgängeBuchen and
			// VerstAnzahlungBuchen read AktStSchl before they use MwstKonto or VStKonto, and that
			// read is what fills those two fields.
			get 
			{
				if (stSchl[0] == null)
				{
					stSchl[0]=new Steuerschlüssel(user,0);
				}

				ErlösKonto=stSchl[0].Erlöskonto;
				KostenKonto=stSchl[0].Kostenkonto;
				VStKonto=stSchl[0].VstKonto;
				SkontoKonto=stSchl[0].SkontoKonto;
				if (fibuParameter.SollBesteuerung)
					MwstKonto=stSchl[0].MwStKonto;
				else
					MwstKonto=stSchl[0].MwStNFKonto;

				return stSchl[0];
			}
			set
			{
				// A null key is replaced by the key with ID 0. The cached accounts are then
				// refreshed exactly as in the getter.
				if (value == null)
					stSchl[0]=new Steuerschlüssel(user,0);
				else
					stSchl[0]=value;

				ErlösKonto=stSchl[0].Erlöskonto;
				KostenKonto=stSchl[0].Kostenkonto;
				VStKonto=stSchl[0].VstKonto;
				SkontoKonto=stSchl[0].SkontoKonto;
				if (fibuParameter.SollBesteuerung)
					MwstKonto=stSchl[0].MwStKonto;
				else
					MwstKonto=stSchl[0].MwStNFKonto;
			}
		}

		/// <summary>
		/// Liefert/setzt  die Steuerschlüssel
		/// </summary>
		public Steuerschlüssel[] Steuerschlüssel
		{
			// Returns the internal array itself, so a caller that changes an entry changes the
			// booking's keys. The setter, and AufteilenVerbuchen, replace the whole array.
			get {return stSchl;}
			set {stSchl=value;}
		}

		/// <summary>
		/// Liefert/setzt die Kostenstelle für Soll
		/// </summary>
		public Kostenstelle KSTSoll
		{
			get {return kstSoll;}
			set {kstSoll=value;}
		}

		/// <summary>
		/// Liefert/setzt die Kostenstelle für Haben
		/// </summary>
		public Kostenstelle KSTHaben
		{
			get {return kstHaben;}
			set {kstHaben=value;}
		}

		/// <summary>
		/// Liefert/setzt die Kostenträger für Soll
		/// </summary>
		public Kostenstelle KTRSoll
		{
			// Cost bearers share the Kostenstelle type with cost centres. KostenstellenVerbuchen
			// books both through the same UmsatzBuchen call.
			get {return ktrSoll;}
			set {ktrSoll=value;}
		}

		/// <summary>
		/// Liefert/setzt die Kostenträger für Haben
		/// </summary>
		public Kostenstelle KTRHaben
		{
			get {return ktrHaben;}
			set {ktrHaben=value;}
		}

		/// <summary>
		/// Liefert die Kostenstelle als String
		/// </summary>
		public string Kostenstelle
		{
			// Text form of the cost centre, read from the column by Load. BuchungVerbuchen
			// overwrites it with the cost-centre number, using the Soll side when it is present
			// and otherwise the Haben side.
			get {return kostenstelle;}
		}

		/// <summary>
		/// Liefert den Kostenträger als String
		/// </summary>
		public string Kostenträger
		{
			get {return kostenträger;}
		}

		/// <summary>
		/// Liefert/setzt die Herkunft der Buchung
		/// </summary>
		public Herkunft Herkunft;

		/// <summary>
		/// Liefert/setzt die zu verwendende Wechselkurs
		/// </summary>
		public decimal Kurs
		{
			// Exchange rate of the booking. WertAnzeigen multiplies by it and WertEingeben divides
			// by it for foreign-currency bookings, and OPBuchung hands it to payments and open
			// items as the payment rate.
			get {return kurs;}
			set {kurs=value;}
		}

		/// <summary>
		/// Liefert die zu verwendende Währung
		/// </summary>
		public Währung Währung
		{
			get 
			{
				// Loaded lazily by currency ID. Load sets only währungID, so the currency object
				// appears on the first read.
				if (währung == null)
				{
					währung=Währung.GetByID(währungID);
				}
				return währung;
			}
			set 
			{
				// A null currency stores ID 0. The foreign-currency flag is recomputed on every
				// assignment.
				währung=value;
				währungID=(value!=null)?value.ID:0;

				//Fremdwährung ermitteln
				isFremdwährung=!(währungID == User.Current.Mandant.WährungID);
			}
		}

		/// <summary>
		/// Liefert Information, ob es sich um eine Fremdwährungsbuchung handelt.
		/// </summary>
		public bool IsFremdwährung
		{
			get {return isFremdwährung;}
		}

		/// <summary>
		/// Liefert/setzt das 'Aufteilen'-Attribut. 
		/// Wichtig: muss vor der Buchung aktiviert und nach der Buchung auf false gesetzt werden.
		/// </summary>
		public bool Aufteilen
		{
			// When true, BuchungVerbuchen skips SteuernErmitteln, and StandardBuchungVerbuchen
			// skips the standard lines, the cost-centre turnover and the carry-forward bookings.
			// The entry points set it back to false after a successful commit, and several of
			// their catch blocks reset it as well.
			get {return aufteilen;}
			set {aufteilen=value;}
		}

		/// <summary>
		/// Liefert/setzt, ob das Skonto in den Betrag einberechnet wird. 
		/// </summary>
		public bool SkontoEin;

		/// <summary>
		/// Liefert/setzt das 'AlsVortagsbuchung'-Attribut. 
		/// </summary>
		public bool VortragBuchung;
		
		/// <summary>
		/// Gibt an, ob das Datensatz in der Datenbank angelegt werden muss
		/// </summary>
		public bool IsNew
		{
			// True from the new-booking constructor until an entry point commits. Reject also
			// clears it.
			get {return isnew;}
		}

		/// <summary>
		/// Gibt an, ob das Datensatz modifiziert wurde
		/// </summary>
		public bool Modified
		{
			get {return modified;}
		}

		/// <summary>
		/// Gibt an, ob das Datensatz gelöscht wurde
		/// </summary>
		public bool Deleted
		{
			// Set by Delete just before it commits. A second Delete on the same object then
			// throws.
			get {return deleted;}
		}

		/// <summary>
		/// Erzwingt, dass das Datensatz als modifiziert markiert wird.
		/// </summary>
		public void SetModified()
		{
			modified=true;
		}

		/// <summary>
		/// Speichert die Buchung in der Datenbank
		/// </summary>
		public void Save()
		{
			// Updates only the document date, the text and both document numbers of the existing
			// row, all within one transaction. Each booking line then rewrites its correction with
			// the new text, and each open item of the booking rewrites its own correction. Amounts
			// and accounts are not touched.
			try
			{
				dbConn.BeginTransaction();

				dbConn.UpdateValues("buchung","BuchungID="+ID,
					new Parameter("dateBelegdatum",Belegdatum),
					new Parameter("aBuchungText",BuchungText),
					new Parameter("aBelegnr1",Belegnummer1),
					new Parameter("aBelegnr2",Belegnummer2));
	
				// Buchungsvorgang[] korrigieren
				System.Collections.IList list;
				// The line IDs arrive as strings and are parsed one by one. Each correction loads
				// its own line object.
				list=dbConn.getSingleColumn("select BuchungvorgangID from Buchungsvorgang where buchungID = "+ID);
				foreach (string strID in list)
				{
					Buchungsvorgang bvg=new Buchungsvorgang(user,Int32.Parse(strID));
					bvg.SpeichernKorrektur(BuchungText);
				}
				// Offene_Posten[] korrigieren
				list=dbConn.getSingleColumn("select opID from offene_posten where buchungID = "+ID);
				foreach (string strID in list)
				{
					// Every open item that refers to this booking saves its correction without
					// arguments.
					OffenePosten op=new OffenePosten(user,Int32.Parse(strID));
					op.SpeichernKorrektur();
				}

				modified=false;
				isnew=false;
				// The row locker records the change inside the transaction, before the commit.
				rowVersionInfo.Modify();
				dbConn.Commit();
			}
			catch (Exception e)
			{
				// A failure undoes the header update and all corrections together before the
				// exception is rethrown.
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Verwirft alle Änderungen, die im lokalen Datensatz vorgenommen wurden.
		/// </summary>
		public void Reject()
		{
			// Clears the flags only; no field is reloaded from the database. A new record becomes
			// neither new nor modified.
			if (isnew)
			{
				modified=false;
				isnew=false;
			}
			modified=false;
		}

		/// <summary>
		/// Löscht die Buchung
		/// </summary>
		public void Delete()
		{
			// Stapelkennzeichen prüfen
			stapelKennzeichen=(StapelKennzeichenTyp)(Int32.Parse(dbConn.gettext("select eStapelKennzeichen from Buchung where BuchungID="+ID)));
			// Delete checks three conditions first: the batch flag, read fresh from the database,
			// must not be printed; the object must not already be deleted; and the year-end rule
			// must allow it. It then reverses everything in one transaction. A printed batch flag
			// blocks deletion with the message that the session is closed.
			if (stapelKennzeichen == StapelKennzeichenTyp.StapelKennzeichenGedruckt)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits geschlossen!"));
			}

			// The in-memory flag prevents deleting the same object twice.
			if (Deleted)
			{
				throw new ApplicationException(Sprachtools.Translate("Die Buchung ist bereits gelöscht!"));
			}

			// Prüfung ob Jahresabschluss für das Jahr bereits durchgeführt wurde.
			if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || 
                AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
			{
				// In the last month of the prior year, or under a provisional year-end closing, a
				// booking that touches an account with balance carry-over cannot be deleted. This
				// is the same condition under which the booking methods add carry-forward
				// bookings.
				if (KontoSoll.Saldoübernahme || KontoHaben.Saldoübernahme)
				{
					throw new FenvitoIllegalOperationException(
						Sprachtools.Translate("Die Buchung Nr.{0} kann nicht gelöscht werden\nda sie im Vorjahr liegt!",nummer));
				}
			}

			// Runs before the transaction. If the row changed since loading, it reloads all fields
			// so the deletion uses current values. A lock held by another user arrives here as
			// ApplicationException.
			QueryEditmode();

            try
            {
                dbConn.BeginTransaction();

                // The lines are reversed first. Then the origin decides the rest: cash and
                // carry-forward bookings lose their open item and, when recurring, their recurring
                // booking; bank and payment bookings undo their payment; creditor and debtor
                // bookings lose their open item. Any other origin does nothing further.
                BuchungsvorgängeLöschen();
                if (Herkunft == Herkunft.Kasse ||
                    Herkunft == Herkunft.SaldenvortragBestandKons)
                {
                    OffenePostenLöschen();
                    if (PeriodischVerbuchen)
                        WiederkehrendeBuchungLöschen();
                }
                else if (Herkunft == Herkunft.Bank ||
                         Herkunft == Herkunft.Zahlung)
                {
                    ZahlungLöschen();
                }
                else if (Herkunft == Herkunft.Kreditoren ||
                         Herkunft == Herkunft.Debitoren)
                {
                    OffenePostenLöschen();
                }

                // A source document linked by urBelegID is set back to not posted and saved.
                // LeaveEditmode runs in finally even when the save throws.
                if (urBelegID != 0)
                {
                    IBeleg beleg = new Beleg_aus_DB(urBelegID);

                    try
                    {
                        beleg.QueryEditmode();
                        try
                        {
                            beleg.Verbucht = false;
                            beleg.Save();
                        }
                        catch (ApplicationException ae)
                        {
                            throw ae;
                        }
                    }
                    finally
                    {
                        beleg.LeaveEditmode();
                    }
                }

                // gettext yields null when the booking has no cash receipt. Otherwise the receipt
                // is unlinked (BuchungID 0), marked not posted and saved.
                string kbID = dbConn.gettext("select  kassenbelegID from Kassenbeleg where buchungID =" + ID);
                if (kbID != null)
                {
                    Kassenbeleg kb = new Kassenbeleg(user, Int32.Parse(kbID));
                    try
                    {
                        kb.Verbucht = false;
                        kb.BuchungID = 0;
                        kb.Save();
                    }
                    catch (ApplicationException ae)
                    {
                        throw ae;
                    }
                }

                // The header row is deleted last, after the lines, open items, payments and
                // documents that refer to it.
                dbConn.nonquery("delete from Buchung where BuchungID=" + ID);

                // After the deletion, each person account's balance must still equal the sum of
                // its open items. Otherwise the whole deletion is rolled back.
                if (!KonsistenzPrüfungOPSumme())
                    throw new FenvitoIllegalOperationException(KonsistenzWarnung_OPSumme);

                // Renumbering runs before the commit, so the numbers stay gapless within the year.
                // For example, deleting number 5 turns the later numbers 6, 7 and 8 into 5, 6 and
                // 7.
                NummernAktualisieren();

                deleted = true;

                dbConn.Commit();
            }
            catch (Exception e)
            {
                // Every failure resets Aufteilen, rolls back and releases the lock. Constraint
                // violations become a message about existing follow-up documents. Edit-mode and
                // illegal-operation errors are wrapped with the booking number, and any other
                // exception is rethrown unchanged.
                Aufteilen = false;
                dbConn.Rollback();
                LeaveEditmode();
                if (e is FenvitoConstraintException)
                {
                    throw new ApplicationException(
                        Sprachtools.Translate
                        ("Die Buchung Nr.{0} kann nicht gelöscht werden.\n" +
                        "Es sind bereits Folgebelege (Mahnung, Zahlung usw.) vorhanden!", nummer));
                }
                else if (e is EditmodeFailedException)
                {
                    throw new ApplicationException(
                        Sprachtools.Translate("Die Buchung Nr.{0} kann nicht gelöscht werden.\n{1}", nummer,e.Message));
                }
                else if (e is FenvitoIllegalOperationException)
                {
                    throw new ApplicationException(
                        Sprachtools.Translate("Die Buchung Nr.{0} kann nicht gelöscht werden.\n{1}", nummer,e.Message));
                }
                else
                    throw e;
            }
		}

		/// <summary>
		/// Lädt die Buchung aus der Datenbank anhand der ID
		/// </summary>
		private void Load()
		{
			// The join with period and session means that a booking whose period or session row is
			// missing is reported as not found.
			using (IDataReaderEx datareader=dbConn.getResultReaderEx("SELECT * FROM buchung bu, buchungsperiode p, sitzung si " + 
				"WHERE si.SitzungID=bu.SitzungID AND p.PeriodeID=bu.PeriodeID AND bu.BuchungID="+BuchungID))
			{
				if (!datareader.Read())
				{
					throw new ApplicationException(Sprachtools.Translate
						("Der Datensatz konnte nicht gefunden werden"));
				}

				BuchungText=datareader.GetString("aBuchungText");
				// The origin, and further below the batch flag, are stored as integers and cast to
				// their enums.
				Herkunft=(Herkunft) datareader.GetInt32("eHerkunft");
				BuchungDatum=datareader.GetDateTime("dateaktDatum");
				Belegdatum=datareader.GetDateTime("dateBelegDatum");
				Belegnummer1=datareader.GetString("aBelegnr1");
				Belegnummer2=datareader.GetString("aBelegnr2");
				kontoHabenNr=datareader.GetInt32("KontoHaben");
				kontoSollNr=datareader.GetInt32("KontoSoll");
				kostenstelle=datareader.GetString("Kostenstelle");
				kostenträger=datareader.GetString("Kostentraeger");
				bearbeiterID=datareader.GetInt32("BearbeiterID");
				DatevSchl=datareader.GetInt32("DatevSteuerschluessel");
				Betrag=datareader.GetDecimal("fpBetrag");
				SkontoBetrag=datareader.GetDecimal("fpSkonto");
				periodeID=datareader.GetInt32("PeriodeID");
				SitzungID=datareader.GetInt32("sitzungID");
				PeriodischVerbuchen=datareader.GetBoolean("bPeriodischVerbuchen");
				datevAktiv=datareader.GetBoolean("bDatevAktiv");
				BuchungID=datareader.GetInt32("BuchungID");
				// Only the account numbers and kinds are read. The account objects themselves are
				// built lazily by the KontoSoll and KontoHaben getters.
				kontoArtHaben=KontoArt.GetByID(datareader.GetInt32("eKontoArtHaben"));
				kontoArtSoll=KontoArt.GetByID(datareader.GetInt32("eKontoArtSoll"));
				stapelKennzeichen=(StapelKennzeichenTyp) datareader.GetInt32("eStapelKennzeichen");
				urBelegID=datareader.GetNullsafeInt("urBelegID");
				nummer=new LaufendeNummer(datareader.GetString("Nummer"));
				kurs=datareader.GetDecimal("fpKurs");
				währungID=datareader.GetInt32("waehrungID");
				// Foreign currency is decided again from the loaded currency ID. The Währung
				// getter loads the currency object later.
				isFremdwährung=!(währungID == User.Current.Mandant.WährungID);

				string index;
				// The numbered columns 1 to 3 fill array slots 0 to 2. For example, i = 0 reads
				// SteuerschluesselID1, fpSteuerBetrag1, fpSteuersatz1 and fpStSchlWert1.
				for (int i=0;i<stSchlIDs.Length;++i)
				{
					index=(i+1).ToString();
					stSchlIDs[i]=DB_Connection.DBToInt(datareader.GetValue("SteuerschluesselID"+index));
					SteuerBetrag[i]=datareader.GetDecimal("fpSteuerBetrag"+index);
					Steuersatz[i]=datareader.GetDecimal("fpSteuersatz"+index);
					StSchlWert[i]=datareader.GetDecimal("fpStSchlWert"+index);
				}
				datareader.Close();
			}

			// Steuerschluessel einlesen
			for (int i=0;i<stSchlIDs.Length;++i)
			{
				// Tax-key objects are created only after the reader is closed. A slot whose stored
				// ID is -1 stays null, and AktStSchl later fills a null slot 0 with key 0.
				stSchl[i]=(stSchlIDs[i]==-1)?null:
					new Steuerschlüssel(user,stSchlIDs[i]);
			}
		}

		/// <summary>
		/// Verbucht die Standardbuchung
		/// </summary>
		public bool StandardBuchungVerbuchen()
		{
			// The order matters. BuchungVerbuchen inserts the header and sets BuchungID, on which
			// the recurring booking, the open item, the lines and both checks depend. The
			// recurring booking receives the standard payment term when WiederkehrendeZBEDID is
			// -1.
			try
			{
				dbConn.BeginTransaction();

				BuchungVerbuchen();
				if (PeriodischVerbuchen)
				{
					WiederkehrendeBuchung wBuchung=new WiederkehrendeBuchung(user,this,Konten);

					wBuchung.wdhZahlbedingungID=(WiederkehrendeZBEDID==-1)? 
                        Zahlungsbedingung.GetStandardZBedingung(user).ID:WiederkehrendeZBEDID;
					wBuchung.SollBesteuerung=fibuParameter.SollBesteuerung;
					wBuchung.Save();
				}
				// Creates an open item when either side is a customer or a supplier. For two
				// general-ledger accounts nothing is created.
				OPVerbuchen();
				// With Aufteilen set, no lines, cost-centre turnover or carry-forward bookings are
				// created here.
				if (!aufteilen)
				{
					BuchungsvorgängeBuchen();
					KostenstellenVerbuchen();

					// JA: Vortrag (Bilanz + gu+v) vorbereiten
					if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || 
                        AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
					{
						if (KontoSoll.Saldoübernahme)
						{
							// The carry-forward counterpart becomes a second booking row with its
							// own number and lines, inside the same transaction. It runs only
							// BuchungVerbuchen and BuchungsvorgängeBuchen, so it gets no open item
							// and no cost-centre turnover.
							Standardbuchung sb=new Standardbuchung(this,KontoSeite.Soll);
							sb.BuchungVerbuchen();
							sb.BuchungsvorgängeBuchen();
						}
					}
					if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || 
                        AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
					{
						if (KontoHaben.Saldoübernahme)
						{
							// Same for the Haben side. When both accounts carry their balance
							// over, two counterparts are created.
							Standardbuchung sb=new Standardbuchung(this,KontoSeite.Haben);
							sb.BuchungVerbuchen();
							sb.BuchungsvorgängeBuchen();
						}
					}
				}

				// Abschließende Prüfungen
				if (!KonsistenzPrüfungSumme())
					throw new FenvitoIllegalOperationException(KonsistenzWarnung_Summe);

				if (!KonsistenzPrüfungOPSumme())
					throw new FenvitoIllegalOperationException(KonsistenzWarnung_OPSumme);

				// Both checks passed, so the commit covers the header, lines, open item, recurring
				// booking and any counterparts. The flags are reset only after the commit.
				dbConn.Commit();
				aufteilen=false;	//rücksetzen
				isnew=false;
				modified=false;
				return true;
			}
			catch (ApplicationException a)
			{
				// Application errors are rolled back and rethrown with a translated prefix. Any
				// other exception also resets aufteilen before the rollback.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}",a.Message));
			}
			catch (Exception e)
			{
				aufteilen=false;	//rücksetzen
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Falls es sich um einen OP-Vorgang handelt, wird automatisch ein neuer Offener Posten angelegt.
		/// </summary>
		/// <returns>OffenerPosten falls es sich um einen OP-Vorgang handelte, sonst null</returns>
		public OffenePosten OPVerbuchen()
		{
			// The Soll side is tested first. A customer or supplier there gets an open item with
			// the amount as Soll turnover and a negative remaining amount, for example -100 for
			// Betrag 100. The result is null when neither side is a person account.
			if (KontoSoll.KontoArt == KontoArt.Kunde ||
				KontoSoll.KontoArt == KontoArt.Lieferant)
			{
				OffenePosten op=new OffenePosten(user,this,KontoSoll);
				op.UmsatzSoll=Betrag;
				op.Restbetrag=-Betrag;
				op.SkontoAusrechnen();
				op.Währung=Währung;
				op.Kurs=Kurs;
				op.OPVerbuchen();
				return op;
			}
			else if (KontoHaben.KontoArt == KontoArt.Kunde ||
					 KontoHaben.KontoArt == KontoArt.Lieferant)
			{
				
				// Haben side: the amount is Haben turnover and the remaining amount is positive,
				// for example 100. Because of the else branch, only one open item is created even
				// when both sides are person accounts.
				OffenePosten op=new OffenePosten(user,this,KontoHaben);
				op.UmsatzHaben=Betrag;
				op.Restbetrag=Betrag;
				op.Währung=Währung;
				op.Kurs=Kurs;
				op.SkontoAusrechnen();
				op.OPVerbuchen();
				return op;
			}
			return null;
		}

		/// <summary>
		/// Erstellt die den Skonto betreffenden Zeilen für Vorsteuer (bzw. MwSt.) und Skontoaufwand/ertrag
		/// </summary>
		/// <param name="aktOP"></param>
		private void SkontoVerbuchen(OffenePosten aktOP)
		{
			// The prefix words are removed from the booking text. For example, "Zahlung Rechnung
			// 12" becomes "Skonto Rechnung 12".
			string text="Skonto "+BuchungText
				.Replace("Zahlung ","")
				.Replace("Gutschrift ","");

			// Without a discount deduction on the item, no lines are created.
			if (aktOP.SkontoAbzug != 0)
			{
				// A null key on the item's own booking is replaced by the purchase key when either
				// side is a supplier, and by the sales key when either side is a customer. The key
				// is set on the open item's booking, whose setter refreshes that booking's tax
				// accounts.
				if (aktOP.AktBuchung.AktStSchl.Schlüsselart ==SchlüsselArt.NullSchlüssel)
				{
					if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
						aktOP.AktBuchung.AktStSchl=new Steuerschlüssel(user,fibuParameter.StSchlEinkaufID);
					else if (KontoHaben.KontoArt == KontoArt.Kunde || KontoSoll.KontoArt == KontoArt.Kunde)
						aktOP.AktBuchung.AktStSchl=new Steuerschlüssel(user,fibuParameter.StSchlVerkaufID);					
					else
						aktOP.AktBuchung.AktStSchl=aktOP.AktBuchung.AktStSchl;
				}
				else
					aktOP.AktBuchung.AktStSchl=aktOP.AktBuchung.AktStSchl;

				Steuerschlüssel sts=aktOP.AktBuchung.AktStSchl;

				//Steuerberechnung
				decimal steuersatz=sts.Steuersatz;

				// The tax share is the discount minus its net value. For example, a net result of
				// 10.00 for a discount of 11.90 gives SkontoSteuer 1.90, rounded to
				// NachkommaStelle. The net line then books 11.90 - 1.90 = 10.00.
				decimal tmp=aktOP.SkontoAbzug-WindowsControlLibrary.FMath.BruttoSteuernAbschlagen(aktOP.SkontoAbzug,steuersatz);
				SkontoSteuer=Math.Round(tmp,NachkommaStelle);

				IKontoInterface kontoVSt=sts.VstKonto;
				IKontoInterface kontoMwSt=sts.MwStKonto;
				IKontoInterface kontoSkonto=sts.SkontoKonto;

				KontoArt kontoSollArt=KontoSoll.KontoArt;
				KontoArt kontoHabenArt=KontoHaben.KontoArt;
				
				// Picks the direction. A person account on Soll with a positive remaining amount,
				// or on Haben with a negative one, uses this branch; every other case uses the
				// reversed sides in the else branch. Each block below runs when its account kind
				// matches, and each writes a net line and a tax line with the item's document
				// numbers.
				if ((kontoSollArt == KontoArt.Kunde 
					&& aktOP.Restbetrag > 0)  ||
					(kontoSollArt == KontoArt.Lieferant 
					&& aktOP.Restbetrag > 0)  ||
					(kontoHabenArt == KontoArt.Lieferant
					&& aktOP.Restbetrag < 0)  ||
					(kontoHabenArt == KontoArt.Kunde
					&& aktOP.Restbetrag < 0))
				{
					// Supplier on Soll: for example, 10.00 goes to the discount account and 1.90
					// to the input-tax account, both on the Haben side against KontoHaben.
					if (kontoSollArt == KontoArt.Lieferant)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoHaben,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Haben,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoVSt,KontoHaben,
							SkontoSteuer,KontoSeite.Haben,null,null,sts,"VSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					// Customer on Haben: the discount net and the VAT are booked on the Soll side
					// against KontoSoll, using the key's VAT account.
					if (kontoHabenArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoSoll,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Soll,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoMwSt,KontoSoll,
							SkontoSteuer,KontoSeite.Soll,null,null,sts,"MwSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (kontoHabenArt == KontoArt.Lieferant)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoSoll,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Soll,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoVSt,KontoSoll,
							SkontoSteuer,KontoSeite.Soll,null,null,sts,"VSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (kontoSollArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoHaben,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Haben,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoMwSt,KontoHaben,
							SkontoSteuer,KontoSeite.Haben,null,null,sts,"MwSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
				}
				else	//falls der Restbetrag bereits vorhanden und auszubuchen ist
				{
					// Reversed direction: the same four account-kind cases with the sides swapped.
					// For example, a supplier on Soll now gets Soll lines on the discount and
					// input-tax accounts.
					if (kontoSollArt == KontoArt.Lieferant)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoHaben,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Soll,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoVSt,KontoHaben,
							SkontoSteuer,KontoSeite.Soll,null,null,sts,"VSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (kontoHabenArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoSoll,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Haben,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoMwSt,KontoSoll,
							SkontoSteuer,KontoSeite.Haben,null,null,sts,"MwSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (kontoHabenArt == KontoArt.Lieferant)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoSoll,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Haben,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoVSt,KontoSoll,
							SkontoSteuer,KontoSeite.Haben,null,null,sts,"VSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (kontoSollArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,kontoSkonto,KontoHaben,
							aktOP.SkontoAbzug-SkontoSteuer,KontoSeite.Soll,null,null,sts,text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,kontoMwSt,KontoHaben,
							SkontoSteuer,KontoSeite.Soll,null,null,sts,"MwSt.aus "+text);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
				}
			}
		}
        
		/// <summary>
		/// Kümmert sich um die Zahlungsposition und OPZahlungszuordnung
		/// restbetrag=OP-Offener Posten bezahlt, OP-Skonto gezogen
		/// OP-Offener Posten bezahlt nicht möglich
		/// RestbetragTeilzahlung=OP-Offener Posten noch nicht bezahlt, OP-Skonto noch nicht gezogen, ist aber möglich
		/// restbetrag=OP-Offener Posten bezahlt, OP-Skonto gezogen
		/// OP-Offener Posten manuell ausgleichen nicht möglich
		/// Es wird noch Buchungsvorgang, Kunde oder Lieferant erstellt und eine Zahlung 
		/// vom Typ 0 (Kein) angelegt.
		/// </summary>
		/// <returns>true bei erfolgreicher Buchung</returns>
		public bool OPBuchung(RestbetragDialogResult restbetrag,ZahlungsArt zahlungsart,decimal OPrestbetrag,bool bezahlt)
		{
			// Settles open items through a payment, according to the dialog result. The header is
			// always inserted first, and the case then decides which lines, open items and payment
			// records follow. rückbuchung is used only in the OKStandard case, where it marks an
			// item with a negative remaining amount.
			bool rückbuchung=false;
			try
			{
				dbConn.BeginTransaction();

				BuchungVerbuchen();

				switch(restbetrag)
				{
						//Einzelzahlung
					case RestbetragDialogResult.UnbezahltBrutto:
					{
						// Single payment: the booking's own lines and open item are created,
						// followed by a payment of type Kein with one position. The assignment
						// covers the item's whole remaining amount with no discount, and the item
						// is then blocked for payment.
						BuchungsvorgängeBuchen();
						// OPStatus ändern
						OffenePosten aktOPBuchung=OPVerbuchen();
						// This case relies on one side being a customer or a supplier, because
						// OPVerbuchen returns null otherwise.
						aktOPBuchung.QueryEditmode();

						Zahlung aktZahlung=new Zahlung(user, ZahlungsArt.Kein);
						aktZahlung.Währung=Währung;
						aktZahlung.Kurs=Kurs;
						aktZahlung.QueryEditmode();

						Zahlungsposition aktPosition=new Zahlungsposition(user,aktZahlung);

						OPZahlungZuordnung opZahlungZuordnung=new OPZahlungZuordnung(user,aktPosition,aktOPBuchung);
						// The assignment is the absolute remaining amount. For example, -100 on a
						// Soll-side item is assigned as 100.
						opZahlungZuordnung.ZahlungsBetrag=Math.Abs(aktOPBuchung.Restbetrag);
						opZahlungZuordnung.SkontoAbzug=0m;
						opZahlungZuordnung.Save();

						aktPosition.SkontoBetrag=aktOPBuchung.SkontoAbzug;
						aktPosition.OPBetrag=aktOPBuchung.Restbetrag;
						aktPosition.KundenNummer=aktOPBuchung.Geschäftspartner.KontoArt.Bezeichnung+" "+
							aktOPBuchung.Geschäftspartner.KontoNr;
						aktPosition.KundenOrt=aktOPBuchung.Geschäftspartner.Anschrift.Ort;
						aktPosition.Firmenname=aktOPBuchung.Geschäftspartner.FirmBez1;
						aktPosition.Firmenname2=aktOPBuchung.Geschäftspartner.FirmBez2;
						aktPosition.Betrag=Betrag;
						aktPosition.Save();

						// The new item is blocked for payment; the assignment above already covers
						// its full remaining amount.
						aktOPBuchung.ZahlungGesperrt=true;
						aktOPBuchung.Save();
						aktOPBuchung.LeaveEditmode();

						// The total is the absolute booking amount with one record. For example,
						// Betrag -50 gives a total of 50.
						aktZahlung.GesamtBetrag=Math.Abs(Betrag);
						aktZahlung.AnzahlDatensätze=1;
						aktZahlung.BuchungID=this.ID;
						aktZahlung.Herkunft=Herkunft.Zahlung;
						aktZahlung.Verbucht=true;
						aktZahlung.Save();

						aktZahlung.LeaveEditmode();



						//Beleg
						if (urBelegID != 0)
						{
							// This booking's source document is marked posted and closed, and also
							// paid when the caller passes bezahlt. LeaveEditmode always runs.
							IBeleg beleg=new Beleg_aus_DB(urBelegID);

							try
							{
								beleg.QueryEditmode();

								//Falls das ein Kassenbeleg war
								if (bezahlt)
								{
									beleg.Bezahlt=true;
								}
								beleg.Verbucht=true;
								beleg.Abgeschlossen=true;
								// BereitsBezahlt sums the stored assignments of the item, and
								// these already include the one saved above.
								beleg.BereitsBezahlt=BereitsBezahlt(aktOPBuchung);

								beleg.Save();
							}
							catch (ApplicationException ae)
							{
								throw ae;
							}
							finally
							{
								beleg.LeaveEditmode();
							}
						}
					}
						break;

						//selektierte Offene Posten ausbuchen
					case RestbetragDialogResult.OKStandard:
					{
						// Settles each selected item completely. The item's payment is set to its
						// remaining amount, lines and discount lines follow, and a position with
						// an assignment is created. The item is then closed, exchange differences
						// are booked, and the signed payment total is updated.
						Zahlung aktZahlung=new Zahlung(user,zahlungsart);
						aktZahlung.Währung=Währung;
						aktZahlung.Kurs=Kurs;
						aktZahlung.QueryEditmode();


						//OP-Buchungen werden bearbeitet
						foreach(int OPID in OPs)
						{
							OffenePosten aktOPBuchung=new OffenePosten(user,OPID);

							// Items flagged ZVSammel throw here. The catch rolls back everything
							// done for earlier items in the same loop.
							if (aktOPBuchung.ZVSammel)
							{
								throw new ApplicationException(
									Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. " +
									"Es ist die Funktion 'Zahlungen buchen' zu verwenden"));
							}

							aktOPBuchung.QueryEditmode();
							// The item records a payment of its whole remaining amount at this
							// booking's rate before its lines are created.
							aktOPBuchung.ZahlungsBetrag=aktOPBuchung.Restbetrag;
							aktOPBuchung.Zahlungskurs=Kurs;
							aktOPBuchung.Save();
							aktOPBuchung.LeaveEditmode();

							// The lines for this item use its remaining amount, converted when
							// currency and rates differ. SkontoVerbuchen then adds the discount
							// net and tax lines.
							BuchungsvorgängeBuchen(aktOPBuchung);
							SkontoVerbuchen(aktOPBuchung);

							Zahlungsposition aktPosition=new Zahlungsposition(user,aktZahlung);
							aktPosition.SkontoBetrag=aktOPBuchung.SkontoAbzug;
							aktPosition.OPBetrag=aktOPBuchung.Restbetrag;
							aktPosition.KundenNummer=aktOPBuchung.Geschäftspartner.KontoArt.Bezeichnung+" "+
								aktOPBuchung.Geschäftspartner.KontoNr;
							aktPosition.KundenOrt=aktOPBuchung.Geschäftspartner.Anschrift.Ort;
							aktPosition.Firmenname=aktOPBuchung.Geschäftspartner.FirmBez1;
							aktPosition.Firmenname2=aktOPBuchung.Geschäftspartner.FirmBez2;

							OPZahlungZuordnung opZahlungZuordnung=new OPZahlungZuordnung(user,aktPosition,aktOPBuchung);
							// Payment without the discount. For example, a remaining amount of
							// -119 with a discount of 2.38 gives 116.62, and the discount is
							// stored separately on the assignment.
							opZahlungZuordnung.ZahlungsBetrag=Math.Abs(aktOPBuchung.Restbetrag)-aktOPBuchung.SkontoAbzug;
							opZahlungZuordnung.SkontoAbzug=aktOPBuchung.SkontoAbzug;
							opZahlungZuordnung.Save();

							// Items with a negative remaining amount reduce the total and the
							// others increase it. For example, 100 and -30, both without discount,
							// give 70.
							rückbuchung=(aktOPBuchung.Restbetrag<0);
							aktPosition.Betrag=Math.Abs(aktOPBuchung.Restbetrag)-aktOPBuchung.SkontoAbzug;
							// The item is closed with the document date only after the position
							// amount and the assignment have read its remaining amount.
							aktOPBuchung.OPAusbuchen(new FenvitoDate(Belegdatum));

							if (rückbuchung)
							{
								aktZahlung.GesamtBetrag-=aktPosition.Betrag;
							}
							else
							{
								aktZahlung.GesamtBetrag+=aktPosition.Betrag;
							}

							aktZahlung.AnzahlDatensätze+=1;

							// Exchange differences are booked per item against this booking.
							aktZahlung.KursDifferenzBuchen(this,aktOPBuchung);
							aktPosition.Save();

							//Falls das ein Beleg war
							if (aktOPBuchung.AktBuchung.urBelegID != 0)
							{
								// The item's own source document, found through the item's
								// booking, is marked paid; this booking's document is not.
								IBeleg beleg=new Beleg_aus_DB(aktOPBuchung.AktBuchung.urBelegID);

								try
								{
									beleg.QueryEditmode();

									beleg.Bezahlt=true;
									beleg.BereitsBezahlt=BereitsBezahlt(aktOPBuchung);

									beleg.Save();
								}
								catch (ApplicationException ae)
								{
									throw ae;
								}
								finally
								{
									beleg.LeaveEditmode();
								}
							}

						}
						// The signed sum is made positive at the end. For example, -70 becomes 70.
						aktZahlung.GesamtBetrag=Math.Abs(aktZahlung.GesamtBetrag);
						aktZahlung.Herkunft=Herkunft.Zahlung;
						aktZahlung.BuchungID=this.ID;
						aktZahlung.Verbucht=true;
						aktZahlung.Save();

						aktZahlung.LeaveEditmode();
					}
						break;

						//Zahlungsmodus Unbezahlt Netto bzw. Teilzahlung unpassende Restbetraege 
					case RestbetragDialogResult.UnbezahltNetto:
					{
						// Partial payment: the booking's own lines are created once, then each
						// selected item gets discount lines, a position and an assignment. Each
						// item's payment and remaining amount are converted into its own currency.
						BuchungsvorgängeBuchen();
						Zahlung aktZahlung=new Zahlung(user,zahlungsart);
						aktZahlung.Währung=Währung;
						aktZahlung.Kurs=Kurs;
						aktZahlung.QueryEditmode();
						
						foreach(int OPID in OPs)
						{
							OffenePosten aktOPBuchung=new OffenePosten(user,OPID);

							if (aktOPBuchung.ZVSammel)
							{
								throw new ApplicationException(
									Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. "
									+"Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
							}

							aktOPBuchung.QueryEditmode();

							SkontoVerbuchen(aktOPBuchung);

							Zahlungsposition aktPosition=new Zahlungsposition(user,aktZahlung);
							aktPosition.SkontoBetrag=aktOPBuchung.SkontoAbzug;
							aktPosition.OPBetrag=aktOPBuchung.Restbetrag;
							aktPosition.KundenNummer=aktOPBuchung.Geschäftspartner.KontoArt.Bezeichnung+" "+
								aktOPBuchung.Geschäftspartner.KontoNr;
							aktPosition.KundenOrt=aktOPBuchung.Geschäftspartner.Anschrift.Ort;
							aktPosition.Firmenname=aktOPBuchung.Geschäftspartner.FirmBez1;
							aktPosition.Firmenname2=aktOPBuchung.Geschäftspartner.FirmBez2;

							OPZahlungZuordnung opZahlungZuordnung=new OPZahlungZuordnung(user,aktPosition,aktOPBuchung);
							// Every item receives the full booking amount as its assignment and
							// position, and the payment total grows by Betrag for each item. Two
							// items therefore give a total of twice Betrag.
							opZahlungZuordnung.ZahlungsBetrag=Betrag;
							opZahlungZuordnung.SkontoAbzug=aktOPBuchung.SkontoAbzug;
							opZahlungZuordnung.Save();

							aktPosition.Betrag=Betrag;
							
							//ZahlungsBetrag=Betrag in der Bezahlwährung über den Kurs in die Währung des OP umgerechnet
							aktOPBuchung.ZahlungsBetrag=WindowsControlLibrary.FMath.Round(
								WindowsControlLibrary.FMath.Round(Betrag*Kurs)/aktOPBuchung.Kurs);
							// ZahlungsBetrag above converts Betrag with two roundings. For
							// example, Betrag 100 at Kurs 1.10 with an item rate of 1.00 gives
							// 110.
							aktOPBuchung.Zahlungskurs=Kurs;
							
							//Restbetrag=Restbetrag in der Bezahlwährung über den Kurs in die Währung des OP umgerechnet
							aktOPBuchung.Restbetrag=WindowsControlLibrary.FMath.Round(
								WindowsControlLibrary.FMath.Round(OPrestbetrag*Kurs)/aktOPBuchung.Kurs);

							// Restbetrag above is the caller's OPrestbetrag converted the same
							// way. For example, 20 at Kurs 1.10 with an item rate of 1.00 gives
							// 22.
							aktOPBuchung.Save();
							aktOPBuchung.LeaveEditmode();

							aktZahlung.GesamtBetrag+=Betrag;
							aktZahlung.AnzahlDatensätze+=1;

							aktZahlung.KursDifferenzBuchen(this,aktOPBuchung);
							aktPosition.Save();

							if (aktOPBuchung.AktBuchung.urBelegID != 0)
							{
								IBeleg beleg=new Beleg_aus_DB(aktOPBuchung.AktBuchung.urBelegID);

								try
								{
									beleg.QueryEditmode();

									// The item stays partly open, so its source document is marked
									// not paid, while BereitsBezahlt still records what has been
									// assigned so far.
									beleg.Bezahlt=false;
									beleg.BereitsBezahlt=BereitsBezahlt(aktOPBuchung);

									beleg.Save();
								}
								catch (ApplicationException ae)
								{
									throw ae;
								}
								finally
								{
									beleg.LeaveEditmode();
								}
							}
						}
						aktZahlung.Herkunft=Herkunft.Zahlung;
						aktZahlung.BuchungID=this.ID;
						aktZahlung.Verbucht=true;
						aktZahlung.Save();

						aktZahlung.LeaveEditmode();

                    break;
					}
						//Zahlungsmodus Unbezahlt (0) bzw alle OP-Buchung
					case RestbetragDialogResult.OKAlle:
					{
						// Settles all listed items as in OKStandard, but always adds each position
						// amount to the total. Afterwards it creates this booking's own open item
						// and lines, with a position for the full Betrag.
						Zahlung aktZahlung=new Zahlung(user,zahlungsart);
						aktZahlung.Währung=Währung;
						aktZahlung.Kurs=Kurs;
						aktZahlung.QueryEditmode();

						//OP-Buchungen werden bearbeitet
						foreach(int OPID in OPs)
						{
							// Uses the class field aktOPBuchung, which after the loop holds the new
							// open item that OPVerbuchen makes of the booking itself.
							aktOPBuchung=new OffenePosten(user,OPID);
							if (aktOPBuchung.ZVSammel)
							{
								throw new ApplicationException("Der Offene Posten kann nicht mehr manuell " +
									"ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden");
							}
							aktOPBuchung.QueryEditmode();
							aktOPBuchung.ZahlungsBetrag=aktOPBuchung.Restbetrag;
							aktOPBuchung.Zahlungskurs=Kurs;
							aktOPBuchung.Save();
							aktOPBuchung.LeaveEditmode();

							BuchungsvorgängeBuchen(aktOPBuchung);
							SkontoVerbuchen(aktOPBuchung);

							Zahlungsposition aktPosition=new Zahlungsposition(user,aktZahlung);
							aktPosition.SkontoBetrag=aktOPBuchung.SkontoAbzug;
							aktPosition.OPBetrag=aktOPBuchung.Restbetrag;
							aktPosition.KundenNummer=aktOPBuchung.Geschäftspartner.KontoArt.Bezeichnung+" "+
								aktOPBuchung.Geschäftspartner.KontoNr;
							aktPosition.KundenOrt=aktOPBuchung.Geschäftspartner.Anschrift.Ort;
							aktPosition.Firmenname=aktOPBuchung.Geschäftspartner.FirmBez1;
							aktPosition.Firmenname2=aktOPBuchung.Geschäftspartner.FirmBez2;

							OPZahlungZuordnung opZahlungZuordnung=new OPZahlungZuordnung(user,aktPosition,aktOPBuchung);
							opZahlungZuordnung.ZahlungsBetrag=Math.Abs(aktOPBuchung.Restbetrag)-aktOPBuchung.SkontoAbzug;
							opZahlungZuordnung.SkontoAbzug=aktOPBuchung.SkontoAbzug;
							opZahlungZuordnung.Save();

							aktPosition.Betrag=Math.Abs(aktOPBuchung.Restbetrag)-aktOPBuchung.SkontoAbzug;
							aktOPBuchung.OPAusbuchen(new FenvitoDate(Belegdatum));

							aktZahlung.GesamtBetrag+=aktPosition.Betrag;
							aktZahlung.AnzahlDatensätze+=1;

							aktZahlung.KursDifferenzBuchen(this,aktOPBuchung);
							aktPosition.Save();
							
							//Falls das ein Beleg war
							if (aktOPBuchung.AktBuchung.urBelegID != 0)
							{
								IBeleg beleg=new Beleg_aus_DB(aktOPBuchung.AktBuchung.urBelegID);

								try
								{
									beleg.QueryEditmode();

									beleg.Bezahlt=true;
									beleg.BereitsBezahlt=BereitsBezahlt(aktOPBuchung);

									beleg.Save();
								}
								catch (ApplicationException ae)
								{
									throw ae;
								}
								finally
								{
									beleg.LeaveEditmode();
								}
							}

						}aktOPBuchung=OPVerbuchen();
						// Jetzt noch OP-Buchung selbst
						aktOPBuchung.QueryEditmode();
						// Runs after all listed items are settled. The booking's own lines are
						// created only now, and the new open item is blocked for payment further
						// below.
						BuchungsvorgängeBuchen();
						
						Zahlungsposition aktPos=new Zahlungsposition(user,aktZahlung);
						OPZahlungZuordnung aktZ=new OPZahlungZuordnung(user,aktPos,aktOPBuchung);
						
						aktPos.SkontoBetrag=aktOPBuchung.SkontoAbzug;
						aktPos.OPBetrag=aktOPBuchung.Restbetrag;
						aktPos.KundenNummer=aktOPBuchung.Geschäftspartner.KontoArt.Bezeichnung+" "+
							aktOPBuchung.Geschäftspartner.KontoNr;
						aktPos.KundenOrt=aktOPBuchung.Geschäftspartner.Anschrift.Ort;
						aktPos.Firmenname=aktOPBuchung.Geschäftspartner.FirmBez1;
						aktPos.Firmenname2=aktOPBuchung.Geschäftspartner.FirmBez2;

						aktPos.Betrag=Betrag;
						aktPos.Save();

						aktOPBuchung.ZahlungGesperrt=true;
						aktOPBuchung.Save();
						aktOPBuchung.LeaveEditmode();

						// The total is overwritten with Betrag, replacing the sum built in the
						// loop.
						aktZahlung.GesamtBetrag=Betrag;
						aktZahlung.Herkunft=Herkunft.Zahlung;
						aktZahlung.BuchungID=this.ID;
						aktZahlung.Verbucht=true;
						aktZahlung.Save();

						aktZahlung.LeaveEditmode();

						if (urBelegID != 0)
						{
							// This booking's source document is touched only when the caller
							// passes bezahlt, and it is then set back to not paid.
							if (bezahlt)
							{
								IBeleg beleg=new Beleg_aus_DB(urBelegID);

								try
								{
									beleg.QueryEditmode();

									//Falls das ein Kassenbeleg war an dem vorher "bezahlt" angekreuzt wurde
									beleg.Bezahlt=false;
									beleg.BereitsBezahlt=BereitsBezahlt(aktOPBuchung);

									beleg.Save();
								}
								catch (ApplicationException ae)
								{
									throw ae;
								}
								finally
								{
									beleg.LeaveEditmode();
								}
							}
						}
						break;
					}
				}
			// JA: Vortrag (Bilanz + gu+v) vorbereiten
			if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || 
                AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
			{
			
				// The year-end carry-forward bookings follow for every dialog result, with the
				// same condition as in StandardBuchungVerbuchen.
				if (KontoSoll.Saldoübernahme)
				{
					Standardbuchung sb=new Standardbuchung(this,KontoSeite.Soll);
					sb.BuchungVerbuchen();
					sb.BuchungsvorgängeBuchen();
				}
			}

			if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || 
                AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
			{
				if (KontoHaben.Saldoübernahme)
				{
					Standardbuchung sb=new Standardbuchung(this,KontoSeite.Haben);
					sb.BuchungVerbuchen();
					sb.BuchungsvorgängeBuchen();
				}
			}

				// Abschließende Prüfungen
				if (!KonsistenzPrüfungSumme())
					throw new FenvitoIllegalOperationException(KonsistenzWarnung_Summe);

				if (!KonsistenzPrüfungOPSumme())
					throw new FenvitoIllegalOperationException(KonsistenzWarnung_OPSumme);

				// Both checks passed for this booking, so the commit covers the header, lines,
				// open items, payments and any carry-forward bookings.
				dbConn.Commit();

				isnew=false;
				modified=false;
				aufteilen=false;	//rücksetzen
				return true;
			}
			catch (ApplicationException e)
			{
				// Application errors are rolled back and rethrown with a translated prefix; other
				// exceptions also reset aufteilen.
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten.\n{0}",e.Message));
			}
			catch (Exception e)
			{
				aufteilen=false;	//rücksetzen
				dbConn.Rollback();
				throw e;
			}

		}

        /// <summary>
        /// Verbuchen von Saldenvorträgen
        /// </summary>
        /// <returns></returns>
        public bool SaldenvortragsBuchung()
        {
            // Books a balance carry-forward: header, standard lines, open item and, under the
            // year-end condition, counterparts. Everything runs in one transaction with the two
            // final checks.
            try
            {
                dbConn.BeginTransaction();

                BuchungVerbuchen();
                BuchungsvorgängeBuchen();
                // Here the open item is created after the lines, whereas StandardBuchungVerbuchen
                // creates it before them.
                OPVerbuchen();

                // JA: Vortrag (Bilanz + gu+v) vorbereiten
                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr ||
                    AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoSoll.Saldoübernahme)
                    {
                        Standardbuchung sb = new Standardbuchung(this, KontoSeite.Soll);
                        sb.BuchungVerbuchen();
                        sb.BuchungsvorgängeBuchen();
                    }
                }
                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr ||
                    AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoHaben.Saldoübernahme)
                    {
                        Standardbuchung sb = new Standardbuchung(this, KontoSeite.Haben);
                        sb.BuchungVerbuchen();
                        sb.BuchungsvorgängeBuchen();
                    }
                }

                // Abschließende Prüfungen
                if (!KonsistenzPrüfungSumme())
                    throw new FenvitoIllegalOperationException(KonsistenzWarnung_Summe);

                if (!KonsistenzPrüfungOPSumme())
                    throw new FenvitoIllegalOperationException(KonsistenzWarnung_OPSumme);

                dbConn.Commit();
                aufteilen = false;	//rücksetzen
                isnew = false;
                modified = false;
                return true;
            }
            catch (ApplicationException a)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}", a.Message));
            }
            catch (Exception e)
            {
                aufteilen = false;	//rücksetzen
                dbConn.Rollback();
                throw e;
            }
        }



		/// <summary>
		/// Legt den Buchungsdatensatz mit Steuern, Kostenstellen und laufender Nummer an
		/// </summary>
		public void BuchungVerbuchen()
		{
			// Inserts only the header row and sets BuchungID. It opens no transaction of its own,
			// so it runs inside the caller's. Both accounts must be set; otherwise
			// ApplicationException is thrown before anything is written.
			try
			{
				if (KontoSoll==null)
				{
					throw new ApplicationException(Sprachtools.Translate("Konto Soll ist nicht definiert"));
				}
				if (KontoHaben==null)
				{
					throw new ApplicationException(Sprachtools.Translate("Konto Haben ist nicht definiert"));
				}

				// Without Aufteilen, the taxes are recomputed from Betrag and key slot 0, and
				// slots 1 and 2 are zeroed. With Aufteilen, the arrays filled by the caller are
				// kept.
				if (!aufteilen)
				{
					SteuernErmitteln(Betrag);
				}	

				// When both sides have a cost centre, the Soll number wins because it is assigned
				// last. Cost bearers follow the same rule.
				if (kstHaben!=null)
					kostenstelle=kstHaben.Nummer.ToString();
				if (kstSoll!=null)
					kostenstelle=kstSoll.Nummer.ToString();
				if (ktrHaben!=null)
					kostenträger=ktrHaben.Nummer.ToString();
				if (ktrSoll!=null)
					kostenträger=ktrSoll.Nummer.ToString();

				//lfd. Nummern vergeben
				nummer=new LaufendeNummer(dbConn,false,"Buchung b left join buchungsperiode bp on bp.periodeID=b.periodeID",
					"b.Nummer","jahrID ="+aktPeriode.JahrID);
				// The running number is drawn per fiscal year through aktPeriode.JahrID. The
				// insert returns the new BuchungID, which lines, open items and checks use
				// afterwards. The batch flag starts as none, the processor is the current user,
				// and bDatevAktiv is true only when the DATEV interface is set for all bookings.
				BuchungID=dbConn.InsertValues_ID("buchung",
					new Parameter("PeriodeID",aktPeriode.ID),
					new Parameter("SitzungID",SitzungID),
					new Parameter("Nummer",nummer),
					new Parameter("KontoSoll",KontoSoll.KontoNr),
					new Parameter("KontoHaben",KontoHaben.KontoNr),
					new Parameter("fpBetrag",Betrag),
					new Parameter("SteuerschluesselID1",stSchl[0]),
					new Parameter("SteuerschluesselID2",stSchl[1]),
					new Parameter("SteuerschluesselID3",stSchl[2]),
					new Parameter("fpSteuersatz1",Steuersatz[0]),
					new Parameter("fpSteuersatz2",Steuersatz[1]),
					new Parameter("fpSteuersatz3",Steuersatz[2]),
					new Parameter("fpSteuerBetrag1",SteuerBetrag[0]),
					new Parameter("fpSteuerBetrag2",SteuerBetrag[1]),
					new Parameter("fpSteuerBetrag3",SteuerBetrag[2]),
					new Parameter("fpStSchlWert1",StSchlWert[0]),
					new Parameter("fpStSchlWert2",StSchlWert[1]),
					new Parameter("fpStSchlWert3",StSchlWert[2]),
					new Parameter("dateAktDatum",BuchungDatum),
					new Parameter("dateBelegdatum",Belegdatum),
					new Parameter("aBuchungText",BuchungText),
					new Parameter("eHerkunft",Herkunft),
					new Parameter("UrBelegID",DB_Connection.NullsafeInt(UrBelegID)),
					new Parameter("aBelegnr1",Belegnummer1),
					new Parameter("aBelegnr2",Belegnummer2),
					new Parameter("eKontoArtSoll",KontoSoll.KontoArt),
					new Parameter("eKontoArtHaben ",KontoHaben.KontoArt),
					new Parameter("eStapelKennzeichen ",StapelKennzeichenTyp.KeinStapelkennzeichen),
					new Parameter("BearbeiterID",user.ID),
					new Parameter("bPeriodischVerbuchen",PeriodischVerbuchen),
					new Parameter("Kostenstelle",kostenstelle),
					new Parameter("Kostentraeger",kostenträger),
					new Parameter("DatevSteuerSchluessel",DatevSchl),
					new Parameter("fpSkonto",SkontoBetrag),
					new Parameter("bDatevAktiv",(fibuParameter.DatevSchnittstelle==DatevSchnittstelle.alleBuchungen)),
					new Parameter("bSollbesteuerung",fibuParameter.SollBesteuerung),
					new Parameter("fpKurs",Kurs),
					new Parameter("WaehrungID",Währung));
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Die Steuerschlüssel dürfen nicht gemischt sein, da es den
		/// Buchungsvorgängen sonst nicht auffallen würde, ob eine SteuerART fehlt bzw. zuviel vorhanden ist.
		/// </summary>
		/// <param name="Steuerschlüssel">Steuerschlüssel</param>
		/// <param name="Konten">Liste der gültigen Hilfskonten</param>
		public void AufteilenVerbuchen(Steuerschlüssel[] Steuerschlüssel,IList Konten)
		{
			// Assigning the accounts through their own properties runs the getters, which reload a
			// changed account, and the setters, which store its number and kind again.
			this.KontoSoll=KontoSoll;
			this.KontoHaben=KontoHaben;
			this.Konten=Konten;
			// The given array replaces the booking's tax keys. BuchungVerbuchen writes its slots 0
			// to 2 into the three header columns.
			this.stSchl=Steuerschlüssel;

            //erstelle leeres Gegenkonto
            IKontoInterface leerKonto = KontoFactory.CreateKonto(user, 0, KontoArt.Sachkonto);

			try
			{
				dbConn.BeginTransaction();

				//Steuern zurücksetzen
				for (int i=0;i<this.Steuerschlüssel.Length;++i)
				{
					// Only as many slots as the given array has are reset. Steuersatz and
					// SteuerBetrag have StSchlCount (3) entries, so the array must not be longer
					// than that.
					Steuersatz[i]=0.00m;
					SteuerBetrag[i]=0.00m;
				}

				//Steuern einsammeln
				foreach(Hilfskonto hkonto in Konten)
				{
					for (int i=0;i<this.Steuerschlüssel.Length;++i)
					{
						// Each helper account adds its tax (gross minus net) to the slot whose key
						// matches, and the rate is taken from the key. For example, two helpers
						// with the slot-0 key, 119/100 and 59.50/50, give SteuerBetrag[0] 28.50.
						if (DatensatzToolkit.Vergleich(hkonto.Steuerschlüssel,Steuerschlüssel[i]))
						{
							Steuersatz[i]=hkonto.Steuerschlüssel.Steuersatz;
							SteuerBetrag[i]=SteuerBetrag[i]+hkonto.BruttoBetrag-hkonto.NettoBetrag;
						}
					}
				}

				// The header uses the collected tax arrays only when Aufteilen is set, as the
				// property's remark requires. Otherwise SteuernErmitteln recomputes slot 0 and
				// zeroes slots 1 and 2.
				BuchungVerbuchen();
				if (PeriodischVerbuchen)
				{
					WiederkehrendeBuchung wBuchung=new WiederkehrendeBuchung(user,this,this.Konten);
					wBuchung.wdhZahlbedingungID=(WiederkehrendeZBEDID==-1)? 
                        Zahlungsbedingung.GetStandardZBedingung(user).ID:WiederkehrendeZBEDID;
					wBuchung.SollBesteuerung=fibuParameter.SollBesteuerung;
					wBuchung.Save();
				}
				OPVerbuchen();

	            decimal betrag;
                decimal steuerBetrag;


				// Alle Konten durchgehen und Buchungen machen.	
                foreach (Hilfskonto hkonto in Konten)
                {
                    // Person accounts and collective accounts use AusgangBuchText, and other
                    // helpers use their own text. The BuchungText field itself is overwritten, so
                    // after the loop it holds the text of the last helper.
                    if (hkonto.Konto.KontoArt == KontoArt.Kunde ||
                        hkonto.Konto.KontoArt == KontoArt.Lieferant ||
                        hkonto.Konto.Funktion == KontoFunktion.Sammelkonto)
                    {
                        BuchungText = AusgangBuchText;
                    }
                    else
                    {
                        BuchungText = hkonto.BuchungText;
                    }

                    // Every helper line is booked against an empty general-ledger account with
                    // number 0. On the Soll side, cost-centre and cost-bearer turnover receive the
                    // helper amount as debit in the current period.
                    if (hkonto.KontoSeite == KontoSeite.Soll)
                    {
                        if (hkonto.Kostenstelle != null)
                        {
                            hkonto.Kostenstelle.UmsatzBuchen((SachKonto)hkonto.Konto, hkonto.Betrag, 0, aktPeriode);
                        }

                        if (hkonto.Kostenträger != null)
                        {
                            hkonto.Kostenträger.UmsatzBuchen((SachKonto)hkonto.Konto, hkonto.Betrag, 0, aktPeriode);
                        }

                        // A taxed helper books its net amount and an untaxed one books its gross
                        // amount. For example, gross 119 and net 100 give a line of 100.
                        if (hkonto.Steuerschlüssel.ID != 0)
                        {
                            //reine Nettobuchung zeilenweise
                            aktBuchVorgang = new Buchungsvorgang(this, hkonto.Konto, leerKonto, hkonto.NettoBetrag,
                                KontoSeite.Soll, hkonto.Kostenstelle, hkonto.Kostenträger, hkonto.Steuerschlüssel, BuchungText);
                        }
                        else
                        {
                            //reine Nettobuchung zeilenweise (ohne Steuer!)
                            aktBuchVorgang = new Buchungsvorgang(this, hkonto.Konto, leerKonto, hkonto.BruttoBetrag,
                                KontoSeite.Soll, hkonto.Kostenstelle, hkonto.Kostenträger, hkonto.Steuerschlüssel, BuchungText);
                        }

                        // A customer or supplier helper adds a line with hkonto.Betrag on the
                        // receivables or payables account taken from the parameters.
                        if (hkonto.Konto.KontoArt == KontoArt.Kunde)
                        {
                            //z.B. Bank an Forderungen
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Forderungenkonto, leerKonto, hkonto.Betrag,
                                KontoSeite.Soll, null, null, hkonto.Steuerschlüssel, BuchungText);
                        }

                        if (hkonto.Konto.KontoArt == KontoArt.Lieferant)
                        {
                            //z.B. Verbindlichkeiten an Bank
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Verbindlichkeitenkonto, leerKonto, hkonto.Betrag,
                                KontoSeite.Soll, null, null, hkonto.Steuerschlüssel, BuchungText);
                        }

                        //eigentliche Steuerbuchung
                        if (hkonto.Steuerschlüssel.ID != 0)
                        {
                            // A tax line is added only for helper accounts whose function is VAT
                            // or input tax. Its amount is gross minus net, for example 119 - 100 =
                            // 19.
                            betrag = hkonto.BruttoBetrag - hkonto.NettoBetrag;

                            if (hkonto.Konto.Funktion == KontoFunktion.Mehrwertst)
                            {
                                // Buchung der MWST MwSt Konto an Leerkonto,
                                aktBuchVorgang = new Buchungsvorgang(
                                    this, hkonto.Steuerschlüssel.MwStKonto, leerKonto,
                                    betrag, KontoSeite.Soll, null, null,
                                    hkonto.Steuerschlüssel, "MwSt. " + hkonto.BuchungText);
                            }
                            else if (hkonto.Konto.Funktion == KontoFunktion.Vorst)
                            {
                                // Buchung der VST VstKonto an Leerkonto,
                                aktBuchVorgang = new Buchungsvorgang(
                                    this, hkonto.Steuerschlüssel.VstKonto, leerKonto,
                                    betrag, KontoSeite.Soll, null, null,
                                    hkonto.Steuerschlüssel, "VorSt. " + hkonto.BuchungText);
                            }
                        }
                    }
                    else if (hkonto.KontoSeite == KontoSeite.Haben)
                    {
                        // Mirror for the Haben side: turnover is booked as credit, and the lines
                        // go on the Haben side.
                        if (hkonto.Kostenstelle != null)
                        {
                            hkonto.Kostenstelle.UmsatzBuchen((SachKonto)hkonto.Konto, 0, hkonto.Betrag, aktPeriode);
                        }

                        if (hkonto.Kostenträger != null)
                        {
                            hkonto.Kostenträger.UmsatzBuchen((SachKonto)hkonto.Konto, 0, hkonto.Betrag, aktPeriode);
                        }

                        if (hkonto.Steuerschlüssel.ID != 0)
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, hkonto.Konto, leerKonto, hkonto.NettoBetrag,
                                KontoSeite.Haben, hkonto.Kostenstelle, hkonto.Kostenträger, hkonto.Steuerschlüssel, BuchungText);
                        }
                        else
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, hkonto.Konto, leerKonto, hkonto.BruttoBetrag,
                                KontoSeite.Haben, hkonto.Kostenstelle, hkonto.Kostenträger, hkonto.Steuerschlüssel, BuchungText);
                        }

                        if (hkonto.Konto.KontoArt == KontoArt.Kunde)
                        {
                            //z.B. Forderungen an Bank
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Forderungenkonto, leerKonto, hkonto.Betrag,
                                KontoSeite.Haben, null, null, hkonto.Steuerschlüssel, BuchungText);
                        }

                        if (hkonto.Konto.KontoArt == KontoArt.Lieferant)
                        {
                            //z.B. Bank an Verbindlichkeiten
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Verbindlichkeitenkonto, leerKonto, hkonto.Betrag,
                                KontoSeite.Haben, null, null, hkonto.Steuerschlüssel, BuchungText);
                        }

                        //eigentliche Steuerbuchung
                        if (hkonto.Steuerschlüssel.ID != 0)
                        {
                            steuerBetrag = hkonto.BruttoBetrag - hkonto.NettoBetrag;

                            if (hkonto.Konto.Funktion == KontoFunktion.Mehrwertst)
                            {
                                // Buchung der MWST MwSt Konto an Leerkonto,
                                BuchungText = hkonto.BuchungText;
                                // Here BuchungText itself is set to the helper's text, which the
                                // next iteration replaces at the top of the loop.
                                aktBuchVorgang = new Buchungsvorgang(
                                    this, hkonto.Steuerschlüssel.MwStKonto, leerKonto,
                                    steuerBetrag, KontoSeite.Haben, null, null,
                                    hkonto.Steuerschlüssel, "MwSt. " + BuchungText);
                            }
                            else if (hkonto.Konto.Funktion == KontoFunktion.Vorst)
                            {
                                // Buchung der VST VstKonto an Leerkonto,
                                BuchungText = hkonto.BuchungText;
                                aktBuchVorgang = new Buchungsvorgang(
                                    this, hkonto.Steuerschlüssel.VstKonto, leerKonto,
                                    steuerBetrag, KontoSeite.Haben, null, null,
                                    hkonto.Steuerschlüssel, "VorSt. " + BuchungText);
                            }
                            
                        }
                    }
				}

				// Abschließende Prüfungen
				if (!KonsistenzPrüfungSumme())
					throw new FenvitoIllegalOperationException(KonsistenzWarnung_Summe);

				if (!KonsistenzPrüfungOPSumme())
					throw new FenvitoIllegalOperationException(KonsistenzWarnung_OPSumme);

				// Aufteilen is reset only after a successful commit.
				dbConn.Commit();
				aufteilen=false;	//rücksetzen
				isnew=false;
				modified=false;
			}
			catch (ApplicationException a)
			{
				dbConn.Rollback();
				throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}",a.Message));
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Wird im Zusammenhang mit AusgangsrechnungErfassen der Wert für die Vorsteuer engetragen, beim Zahlen wird
		/// zusätzlich das Forderungenkonto belastet damit beide Vorgänge sich ausgleichen.
		/// </summary>
		public void VerstAnzahlungBuchen()
		{
			//wir wissen genau welche Seite was ist beim VerstAnzahlungBuchen
			IKontoInterface forderungenkonto=fibuParameter.Forderungenkonto;
			// The customer accounts are the default and a supplier side replaces them. The counter
			// account and the down-payment account are loaded as general-ledger accounts by fixed
			// numbers, and a different pair is used for suppliers. No transaction or header insert
			// happens here, so the lines belong to the booking already inserted.
			IKontoInterface saldoKonto=fibuParameter.SaldenvortragKukonto;
			IKontoInterface gegenkonto=SachKonto.SachKontoLaden(user,1717);
			IKontoInterface anzahlungskonto=SachKonto.SachKontoLaden(user,1593);

			decimal betrag=Betrag;
			KontoArt kontoArtSoll=KontoSoll.KontoArt;
			KontoArt kontoArtHaben=KontoHaben.KontoArt;	
			if (kontoArtSoll == KontoArt.Lieferant ||
				kontoArtHaben == KontoArt.Lieferant)
			{
				forderungenkonto=fibuParameter.Verbindlichkeitenkonto;
				saldoKonto=fibuParameter.SaldenvortragLikonto;
				gegenkonto=SachKonto.SachKontoLaden(user,1510);
				anzahlungskonto=SachKonto.SachKontoLaden(user,1793);
			}
			else if (kontoArtSoll == KontoArt.Kunde ||
				kontoArtHaben == KontoArt.Kunde)
			{
				forderungenkonto=fibuParameter.Forderungenkonto;
				saldoKonto=fibuParameter.SaldenvortragKukonto;
				gegenkonto=SachKonto.SachKontoLaden(user,1717);
				anzahlungskonto=SachKonto.SachKontoLaden(user,1593);
			}
			// Both main lines carry the full amount, with cost centres and bearers of their own
			// side.
			aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag,
				KontoSeite.Soll,kstSoll,ktrSoll,AktStSchl,BuchungText);
			aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag,
				KontoSeite.Haben,kstHaben,ktrHaben,AktStSchl,BuchungText);
			// Each person side adds a clearing line on the receivables or payables account, using
			// that person account's own tax key.
			if (kontoArtSoll == KontoArt.Lieferant || kontoArtSoll == KontoArt.Kunde)
			{
				aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoHaben,betrag,
					KontoSeite.Soll,kstSoll,ktrSoll,KontoSoll.Steuerschlüssel,BuchungText);
			}
			if (kontoArtHaben == KontoArt.Lieferant || kontoArtHaben == KontoArt.Kunde)
			{
				aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoSoll,betrag,
					KontoSeite.Haben,kstHaben,ktrHaben,KontoHaben.Steuerschlüssel,BuchungText);
			}

			// Without a tax key, the down-payment account and the counter account are booked
			// against each other with the full amount on both sides.
			if (AktStSchl.ID==0)
			{
				aktBuchVorgang=new Buchungsvorgang(this,anzahlungskonto,gegenkonto,betrag,
					KontoSeite.Soll,null,null,AktStSchl,BuchungText);
				aktBuchVorgang=new Buchungsvorgang(this,gegenkonto,anzahlungskonto,betrag,
					KontoSeite.Haben,null,null,AktStSchl,BuchungText);
			}
			else
			{
				if (AktStSchl.Schlüsselart == SchlüsselArt.Mehrwertsteuer)
				{
					aktBuchVorgang=new Buchungsvorgang(this,anzahlungskonto,gegenkonto,betrag,
						KontoSeite.Soll,null,null,AktStSchl,BuchungText);
					// With a VAT key the counter account receives the net amount and the VAT
					// account the tax. For example, 119 with SteuerBetrag[0] 19 gives 100 and 19
					// on the Haben side.
					aktBuchVorgang=new Buchungsvorgang(this,gegenkonto,anzahlungskonto,
						betrag-SteuerBetrag[0],KontoSeite.Haben,
						kstHaben,ktrHaben,AktStSchl,BuchungText);
					aktBuchVorgang=new Buchungsvorgang(this,MwstKonto,anzahlungskonto,SteuerBetrag[0],
						KontoSeite.Haben,null,null,AktStSchl,"MwSt. "+BuchungText);
				}
				else
				{
					aktBuchVorgang=new Buchungsvorgang(this,anzahlungskonto,gegenkonto,betrag,
						KontoSeite.Soll,null,null,AktStSchl,BuchungText);
					aktBuchVorgang=new Buchungsvorgang(this,gegenkonto,anzahlungskonto,
						betrag-SteuerBetrag[0],KontoSeite.Haben,
						kstHaben,ktrHaben,AktStSchl,BuchungText);
					// Any other key splits the amount the same way, with the tax line on the
					// input-tax account cached by AktStSchl.
					aktBuchVorgang=new Buchungsvorgang(this,VStKonto,anzahlungskonto,SteuerBetrag[0],
						KontoSeite.Haben,null,null,AktStSchl,"VorSt. "+BuchungText);
				}
			}
		}
		
		/// <summary>
		/// Erstellt die die Buchungsvorgänge von OP-Buchungen 
		/// Die Buchung ist immer mit OP verbunden, sonst ist die Methode
		/// falsch am geschriebenen Programmpunkt.
		/// Es wird nach Verschiedenem aussortiert:
		/// 1)Steuerschlüssel steht auf keinen Zahlungsweg
		/// 2)Steuerschlüssel steht auf einen Zahlungsweg
		/// </summary>
		public void BuchungsvorgängeBuchen()
		{
			// Selects the clearing account: payables when a supplier is involved, receivables
			// otherwise. The customer and fallback branches assign the same values.
			IKontoInterface forderungenkonto=fibuParameter.Forderungenkonto;
			IKontoInterface saldoKonto=fibuParameter.SaldenvortragKukonto;

			decimal betrag=Betrag;
			KontoArt kontoArtSoll=KontoSoll.KontoArt;
			KontoArt kontoArtHaben=KontoHaben.KontoArt;	
			if (kontoArtSoll == KontoArt.Lieferant ||
				kontoArtHaben == KontoArt.Lieferant)
			{
				forderungenkonto=fibuParameter.Verbindlichkeitenkonto;
				saldoKonto=fibuParameter.SaldenvortragLikonto;
			}
			else if (kontoArtSoll == KontoArt.Kunde ||
				kontoArtHaben == KontoArt.Kunde)
			{
				forderungenkonto=fibuParameter.Forderungenkonto;
				saldoKonto=fibuParameter.SaldenvortragKukonto;
			}
			else
			{
				forderungenkonto=fibuParameter.Forderungenkonto;
				saldoKonto=fibuParameter.SaldenvortragKukonto;
			}
			
			// Without a tax key, the two main lines and a clearing line for each person side are
			// written.
			if (AktStSchl.ID==0)
			{
				//Skonto einberechnen?
				if (SkontoEin)
				{
					// With SkontoEin, a person account, or in a carry-forward booking a
					// carry-forward account other than the general-ledger one, is booked with the
					// discount added and with its own account key. For example, Betrag 97 and
					// SkontoBetrag 3 give 100, while a plain general-ledger side gets 97.
					if (kontoArtSoll != KontoArt.Sachkonto || 
						(VortragBuchung && KontoSoll.Saldenvortragkonto &&
						KontoSoll.ID != fibuParameter.SaldenvortragSKkonto.ID))
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag+SkontoBetrag,KontoSeite.Soll,
							kstSoll,ktrSoll,KontoSoll.Steuerschlüssel,BuchungText);
					else
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag,KontoSeite.Soll,
							kstSoll,ktrSoll,AktStSchl,BuchungText);
				}
				else
					aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag,KontoSeite.Soll,
						kstSoll,ktrSoll,AktStSchl,BuchungText);

				if (SkontoEin)
				{
					if (kontoArtHaben != KontoArt.Sachkonto ||  
						(VortragBuchung && KontoHaben.Saldenvortragkonto &&
						KontoHaben.ID != fibuParameter.SaldenvortragSKkonto.ID))
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag+SkontoBetrag,KontoSeite.Haben,
							kstHaben,ktrHaben,KontoHaben.Steuerschlüssel,BuchungText);
					else
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag,KontoSeite.Haben,
							kstHaben,ktrHaben,AktStSchl,BuchungText);
				}
				else
					aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag,KontoSeite.Haben
						,kstHaben,ktrHaben,AktStSchl,BuchungText);
				
				// From here on, the clearing lines also use the amount that includes the discount.
				if (SkontoEin)
					betrag=Betrag+SkontoBetrag;

				// Each person side gets a clearing line against the other side's account.
				if (kontoArtSoll == KontoArt.Lieferant || kontoArtSoll == KontoArt.Kunde)
				{
					aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoHaben,betrag,KontoSeite.Soll,
						kstSoll,ktrSoll,KontoSoll.Steuerschlüssel,BuchungText);
				}
				if (kontoArtHaben == KontoArt.Lieferant || kontoArtHaben == KontoArt.Kunde)
				{
					aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoSoll,betrag,KontoSeite.Haben,
						kstHaben,ktrHaben,KontoHaben.Steuerschlüssel,BuchungText);
				}
			}
			else 
			{
				// With a VAT key, the side whose account has the VAT function receives the net
				// amount, and the other side receives the full amount. The tax goes to the cached
				// VAT account on the net side.
				if (AktStSchl.Schlüsselart == SchlüsselArt.Mehrwertsteuer)
				{
					if (KontoHaben.Funktion == KontoFunktion.Mehrwertst)
					{
						// For example, with Betrag 119 and tax 19 the lines are Soll 119, Haben
						// 100 and VAT 19 on Haben, so both sides total 119.
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag,KontoSeite.Soll,
							null,null,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag-SteuerBetrag[0],KontoSeite.Haben,
							kstHaben,ktrHaben,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,MwstKonto,KontoSoll,SteuerBetrag[0],
							KontoSeite.Haben,null,null,AktStSchl,"MwSt. "+BuchungText);

						if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
						{
							aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoHaben,betrag,KontoSeite.Soll,
								null,null,KontoSoll.Steuerschlüssel,BuchungText);
						}
					}
					else
					{
						// Otherwise the Soll side receives the net amount and the VAT line, and
						// the Haben side the full amount.
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,Betrag,KontoSeite.Haben,
							null,null,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag-SteuerBetrag[0],KontoSeite.Soll,
							kstSoll,ktrSoll,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,MwstKonto,KontoHaben,SteuerBetrag[0],
							KontoSeite.Soll,null,null,AktStSchl,"MwSt. "+BuchungText);

						if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
						{
							aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoSoll,betrag,KontoSeite.Haben,
								null,null,KontoHaben.Steuerschlüssel,BuchungText);
						}
					}
				}
				else
				{
					// With an input-tax key, a Soll account with the input-tax function receives
					// the net amount and the tax line. Otherwise the Haben side does, and the tax
					// goes to the cached input-tax account.
					if (KontoSoll.Funktion == KontoFunktion.Vorst) 
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag,KontoSeite.Haben,
							null,null,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag-SteuerBetrag[0],KontoSeite.Soll,
							kstSoll,ktrSoll,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,VStKonto,KontoHaben,SteuerBetrag[0],
							KontoSeite.Soll,null,null,AktStSchl,"VorSt. "+BuchungText);
						if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
						{
							aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoSoll,betrag,KontoSeite.Haben,
								null,null,KontoHaben.Steuerschlüssel,BuchungText);
						}
					}
					else
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag,KontoSeite.Soll,
							null,null,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag-SteuerBetrag[0],KontoSeite.Haben,
							kstHaben,ktrHaben,AktStSchl,BuchungText);
						aktBuchVorgang=new Buchungsvorgang(this,VStKonto,KontoSoll,SteuerBetrag[0],
							KontoSeite.Haben,null,null,AktStSchl,"VorSt. "+BuchungText);

						if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
						{
							aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoHaben,betrag,KontoSeite.Soll,
								null,null,KontoSoll.Steuerschlüssel,BuchungText);
						}
					}
				}
			}
		}

		/// <summary>
		/// zzgl. Steuerbuchungen bei Saldovorträgen
		/// </summary>
		public void VortragBuchungsvorgängeBuchen()
		{
			// Writes the carry-forward lines that accompany a booking, using the short line
			// constructor without cost centres, keys or text. A general-ledger side with
			// carry-over is paired with the general-ledger carry-forward account. A person side
			// gets three lines between clearing account, general-ledger carry-forward account and
			// person carry-forward account.
			IKontoInterface forderungenkonto=fibuParameter.Forderungenkonto;
			IKontoInterface saldoKontoPerson=fibuParameter.SaldenvortragKukonto;
			IKontoInterface saldoKontoSachkonto=fibuParameter.SaldenvortragSKkonto;

			decimal betrag=Betrag;
			KontoArt kontoArtSoll=KontoSoll.KontoArt;
			KontoArt kontoArtHaben=KontoHaben.KontoArt;	
			if (kontoArtSoll == KontoArt.Lieferant ||
				kontoArtHaben == KontoArt.Lieferant)
			{
				forderungenkonto=fibuParameter.Verbindlichkeitenkonto;
				saldoKontoPerson=fibuParameter.SaldenvortragLikonto;
			}
			else if (kontoArtSoll == KontoArt.Kunde ||
				kontoArtHaben == KontoArt.Kunde)
			{
				forderungenkonto=fibuParameter.Forderungenkonto;
				saldoKontoPerson=fibuParameter.SaldenvortragKukonto;
			}

			// Each side that carries its balance over gets a matching pair, so its amount appears
			// once on the account and once, on the opposite side, on the carry-forward account.
			if (kontoArtSoll == KontoArt.Sachkonto && KontoSoll.Saldoübernahme)
			{
				aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,saldoKontoSachkonto,betrag,KontoSeite.Soll);
				aktBuchVorgang=new Buchungsvorgang(this,saldoKontoSachkonto,KontoSoll,betrag,KontoSeite.Haben);
			}
			if (kontoArtHaben == KontoArt.Sachkonto && KontoHaben.Saldoübernahme)
			{
				aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,saldoKontoSachkonto,betrag,KontoSeite.Haben);
				aktBuchVorgang=new Buchungsvorgang(this,saldoKontoSachkonto,KontoHaben,betrag,KontoSeite.Soll);
			}

			// Person-side lines include the discount when SkontoEin is set. For example, 97 plus 3
			// gives 100.
			if (SkontoEin)
				betrag=Betrag+SkontoBetrag;

			// A customer on Soll gets clearing Soll against the general-ledger carry-forward,
			// person carry-forward Haben against clearing, and the customer Soll against the
			// person carry-forward, all with the same amount.
			if (kontoArtSoll == KontoArt.Lieferant || kontoArtSoll == KontoArt.Kunde)
			{
				aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,saldoKontoSachkonto,betrag,KontoSeite.Soll);
				aktBuchVorgang=new Buchungsvorgang(this,saldoKontoPerson,forderungenkonto,betrag,KontoSeite.Haben);
				aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,saldoKontoPerson,betrag,KontoSeite.Soll);
			}
			if (kontoArtHaben == KontoArt.Lieferant || kontoArtHaben == KontoArt.Kunde)
			{
				aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,saldoKontoSachkonto,betrag,KontoSeite.Haben);
				aktBuchVorgang=new Buchungsvorgang(this,saldoKontoPerson,forderungenkonto,betrag,KontoSeite.Soll);
				aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,saldoKontoPerson,betrag,KontoSeite.Haben);
			}
		}

		/// <summary>
		/// Erstellt die die Buchungsvorgänge von OP-Buchungen 
		/// Die Buchung ist immer mit OP verbunden, sonst ist die Methode
		/// falsch am geschriebenen Programmpunkt.
		/// Es wird nach Verschiedenem aussortiert:
		/// 1)Steuerschlüssel steht auf keinen Zahlungsweg
		/// 2)Steuerschlüssel steht auf einen Zahlungsweg
		/// </summary>
		public void BuchungsvorgängeBuchen(OffenePosten aktOP)
		{
			// Writes the lines that settle one given open item. Lines are created only when this
			// booking has the null key; with any other key nothing is written. Each line receives
			// the item's document numbers.
			IKontoInterface forderungenkonto=fibuParameter.Forderungenkonto;
			IKontoInterface saldoKonto=fibuParameter.SaldenvortragKukonto;

			if (KontoSoll.KontoArt == KontoArt.Lieferant ||
				KontoHaben.KontoArt == KontoArt.Lieferant)
			{
				forderungenkonto=fibuParameter.Verbindlichkeitenkonto;
				saldoKonto=fibuParameter.SaldenvortragLikonto;
			}
			else if (KontoSoll.KontoArt == KontoArt.Kunde ||
				KontoHaben.KontoArt == KontoArt.Kunde)
			{
				forderungenkonto=fibuParameter.Forderungenkonto;
				saldoKonto=fibuParameter.SaldenvortragKukonto;
			}
			
			// Null-kdSteuerschl.
			if (AktStSchl.ID==0)
			{
				//bei Fremdwährugen wird die Fremdwährung (Zahlungswährung) 'runtergerechnet
				decimal betrag;
				// The remaining amount is used unsigned; its sign only chooses the direction
				// further below.
				decimal opRestbetrag=Math.Abs(aktOP.Restbetrag);
				
				// Revaluation applies only when this booking is in foreign currency, the item is
				// in that same non-home currency, and the rates differ. For example, |Restbetrag|
				// 100, item rate 1.10 and payment rate 1.00 give betrag 110.
				if ((isFremdwährung) &&	(aktOP.Kurs != kurs)
					&& (aktOP.Währung.ID == währung.ID)
					&& (aktOP.Währung.ID != User.Current.Mandant.WährungID))
				{
					betrag=WindowsControlLibrary.FMath.Round(WindowsControlLibrary.FMath.Round(opRestbetrag*aktOP.Kurs,NachkommaStelle)/aktOP.Zahlungskurs,NachkommaStelle);

					// The sign of the exchange result starts true for a credit note and flips for
					// negative turnover and again for a supplier. For example, a customer invoice
					// with positive turnover stays false, so KursGuV = 110 - 100 = 10.
					bool textgutschrift= (aktOP.OffenerPostenTyp == OPTyp.Gutschrift);
					if ((aktOP.UmsatzSoll < 0 ) || (aktOP.UmsatzHaben <0))
						textgutschrift=!textgutschrift;
					if ((KontoSoll.KontoArt == KontoArt.Lieferant) ||
						(KontoHaben.KontoArt == KontoArt.Lieferant))
						textgutschrift=!textgutschrift;

					if (textgutschrift) 
						aktOP.KursGuV=opRestbetrag-betrag;
					else 
						aktOP.KursGuV=betrag-opRestbetrag;

				}
				else
				{
					// Without revaluation, the item's remaining amount is booked as it is and no
					// exchange result is recorded.
					betrag=opRestbetrag;
					aktOP.KursGuV=0;
				}

				// The same direction rule as in SkontoVerbuchen: a person account on Soll with a
				// positive remaining amount, or on Haben with a negative one, books the usual
				// sides.
				if ((KontoSoll.KontoArt == KontoArt.Lieferant
					&& aktOP.Restbetrag > 0)  ||
					(KontoHaben.KontoArt == KontoArt.Lieferant
					&& aktOP.Restbetrag < 0) ||
					(KontoHaben.KontoArt == KontoArt.Kunde
					&& aktOP.Restbetrag < 0)  ||
					(KontoSoll.KontoArt == KontoArt.Kunde
					&& aktOP.Restbetrag > 0))
				{
					// With a discount, the person side is booked at the full amount with its own
					// account key, and a general-ledger side at the amount minus the discount. For
					// example, 119 and 116.62; SkontoVerbuchen books the 2.38 difference.
					if (aktOP.SkontoAbzug!=0 && KontoSoll.KontoArt != KontoArt.Sachkonto)
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag,
							KontoSeite.Soll,kstSoll,ktrSoll,KontoSoll.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					else
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag-aktOP.SkontoAbzug,
							KontoSeite.Soll,kstSoll,ktrSoll,AktStSchl,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (aktOP.SkontoAbzug!=0 && KontoHaben.KontoArt != KontoArt.Sachkonto)
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag,KontoSeite.Haben,
							kstHaben,ktrHaben,KontoHaben.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					else
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag-aktOP.SkontoAbzug,KontoSeite.Haben,
							kstHaben,ktrHaben,AktStSchl,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}

					// Clearing lines carry the full amount without the discount deduction.
					if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoHaben,betrag,KontoSeite.Soll,
							kstSoll,ktrSoll,KontoSoll.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					
					}
					if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoSoll,betrag,KontoSeite.Haben,
							kstHaben,ktrHaben,KontoHaben.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
				}
				else
				{
					// Reversed direction: the same lines with Soll and Haben swapped.
					if (aktOP.SkontoAbzug!=0 && KontoSoll.KontoArt != KontoArt.Sachkonto)
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag,KontoSeite.Haben,
							kstSoll,ktrSoll,KontoSoll.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					else
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,KontoHaben,betrag-aktOP.SkontoAbzug,
							KontoSeite.Haben,kstSoll,ktrSoll,AktStSchl,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (aktOP.SkontoAbzug!=0 && KontoHaben.KontoArt != KontoArt.Sachkonto)
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag,KontoSeite.Soll,
							kstHaben,ktrHaben,KontoHaben.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					else
					{
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,KontoSoll,betrag-aktOP.SkontoAbzug,
							KontoSeite.Soll,kstHaben,ktrHaben,AktStSchl,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}

					if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoHaben,betrag,KontoSeite.Haben,
							kstSoll,ktrSoll,KontoSoll.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					
					}
					if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,KontoSoll,betrag,KontoSeite.Soll,
							kstHaben,ktrHaben,KontoHaben.Steuerschlüssel,BuchungText);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
				}
			}
		}

		/// <summary>
		/// Erstellt die die Buchungsvorgänge von OP-Buchungen 
		/// Die Buchung ist immer mit OP verbunden, sonst ist die Methode
		/// falsch am geschriebenen Programmpunkt.
		/// Es wird nach Verschiedenem aussortiert:
		/// 1)Steuerschlüssel steht auf keinen Zahlungsweg
		/// 2)Steuerschlüssel steht auf einen Zahlungsweg
		/// </summary>
		public void VortragBuchungsvorgängeBuchen(OffenePosten aktOP)
		{
			// Carry-forward lines for one open item, written only under the null key. They use the
			// item's unsigned remaining amount and its document numbers.
			IKontoInterface forderungenkonto=fibuParameter.Forderungenkonto;
			IKontoInterface saldoKontoPerson=fibuParameter.SaldenvortragKukonto;
			IKontoInterface saldoKontoSachkonto=fibuParameter.SaldenvortragSKkonto;

			if (KontoSoll.KontoArt == KontoArt.Lieferant ||
				KontoHaben.KontoArt == KontoArt.Lieferant)
			{
				forderungenkonto=fibuParameter.Verbindlichkeitenkonto;
				saldoKontoPerson=fibuParameter.SaldenvortragLikonto;
			}
			else if (KontoSoll.KontoArt == KontoArt.Kunde ||
				KontoHaben.KontoArt == KontoArt.Kunde)
			{
				forderungenkonto=fibuParameter.Forderungenkonto;
				saldoKontoPerson=fibuParameter.SaldenvortragKukonto;
			}
			
			// Null-kdSteuerschl.
			if (AktStSchl.ID==0)
			{
				// Calling this method clears the modified flag.
				modified=false;
				decimal betrag=Math.Abs(aktOP.Restbetrag);

				// The same direction rule as in BuchungsvorgängeBuchen(OffenePosten); the else
				// branch swaps every side.
				if ((KontoSoll.KontoArt == KontoArt.Lieferant
					&& aktOP.Restbetrag > 0)  ||
					(KontoHaben.KontoArt == KontoArt.Kunde
					&& aktOP.Restbetrag < 0)  ||
					(KontoHaben.KontoArt == KontoArt.Lieferant
					&& aktOP.Restbetrag < 0)  ||
					(KontoSoll.KontoArt == KontoArt.Kunde
					&& aktOP.Restbetrag > 0))
				{
					if (KontoSoll.KontoArt == KontoArt.Lieferant || 
						KontoSoll.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,saldoKontoSachkonto,
							betrag,KontoSeite.Soll);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,saldoKontoSachkonto,forderungenkonto,
							betrag,KontoSeite.Haben);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,saldoKontoPerson,
							betrag,KontoSeite.Soll);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (KontoHaben.KontoArt == KontoArt.Lieferant || 
						KontoHaben.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,saldoKontoSachkonto,
							betrag,KontoSeite.Haben);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,saldoKontoSachkonto,forderungenkonto,
							betrag,KontoSeite.Soll);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,saldoKontoPerson,
							betrag,KontoSeite.Haben);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
				}
				else
				{
					if (KontoSoll.KontoArt == KontoArt.Lieferant || 
						KontoSoll.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,saldoKontoSachkonto,
							betrag,KontoSeite.Haben);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,saldoKontoSachkonto,forderungenkonto,
							betrag,KontoSeite.Soll);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,KontoSoll,saldoKontoPerson,
							betrag,KontoSeite.Haben);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
					if (KontoHaben.KontoArt == KontoArt.Lieferant || 
						KontoHaben.KontoArt == KontoArt.Kunde)
					{
						aktBuchVorgang=new Buchungsvorgang(this,forderungenkonto,saldoKontoSachkonto,
							betrag,KontoSeite.Soll);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,saldoKontoSachkonto,forderungenkonto,
							betrag,KontoSeite.Haben);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
						aktBuchVorgang=new Buchungsvorgang(this,KontoHaben,saldoKontoPerson,
							betrag,KontoSeite.Soll);
						aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1,aktOP.BelegNr2);
					}
				}
			}
		}

		/// <summary>
		/// die Kosten/Ertrag der einzelnen Buchungsvorgänge werden auf der Kostenstelle festgehalten. 
		/// </summary>
		public void KostenstellenVerbuchen()
		{
			// Cost-centre and cost-bearer turnover is booked only for general-ledger sides, at the
			// net amount Betrag - SteuerBetrag[0]. For example, 119 - 19 = 100. A Haben side fills
			// the credit column and a Soll side the debit column. Each call loads a fresh
			// Kostenstelle by ID.
			if (kstHaben!=null)
			{
				if (KontoHaben.KontoArt == KontoArt.Sachkonto)
				{
					Kostenstelle k=new Kostenstelle(user,kstHaben.ID);
					k.UmsatzBuchen((SachKonto)KontoHaben,0,Betrag-SteuerBetrag[0],aktPeriode);
				}
			}
			if (kstSoll!=null)
			{
				if (KontoSoll.KontoArt == KontoArt.Sachkonto)
				{
					Kostenstelle k=new Kostenstelle(user,kstSoll.ID);
					k.UmsatzBuchen((SachKonto)KontoSoll,Betrag-SteuerBetrag[0],0,aktPeriode);
				}
			}
			if (ktrSoll!=null)
			{
				if (KontoSoll.KontoArt == KontoArt.Sachkonto)
				{
					Kostenstelle k=new Kostenstelle(user,ktrSoll.ID);
					k.UmsatzBuchen((SachKonto)KontoSoll,Betrag-SteuerBetrag[0],0,aktPeriode);
				}
			}
			if (ktrHaben!=null)
			{
				if (KontoHaben.KontoArt == KontoArt.Sachkonto)
				{
					Kostenstelle k=new Kostenstelle(user,ktrHaben.ID);
					k.UmsatzBuchen((SachKonto)KontoHaben,0,Betrag-SteuerBetrag[0],aktPeriode);
				}
			}
		}

		/// <summary>
		/// Ermittelt aus dem Bruttobetrag mit dem ersten Steuerschlüssel den Steuerbetrag
		/// und den Nettowert; die übrigen Steuerwerte werden zurückgesetzt.
		/// </summary>
		/// <param name="Betrag">Betrag</param>
		/// <returns>decimal, Berechneter Steuerbetrag</returns>
		public decimal SteuernErmitteln(decimal Betrag)
		{
			#region Setting
			// Also stores the given amount as this booking's Betrag. With a key in slot 0, the tax
			// is the gross amount minus its net value. For example, 119 with a net value of 100
			// gives SteuerBetrag 19 and StSchlWert 100. Without a key, slot 0 gets the null key
			// and zeros.
			this.Betrag=Betrag;

			if (Steuerschlüssel[0]!=null)
			{
				Steuersatz[0]=Steuerschlüssel[0].Steuersatz;
				SteuerBetrag[0]=Math.Round(Betrag-WindowsControlLibrary.FMath.BruttoSteuernAbschlagen(Betrag,
					Steuersatz[0]),NachkommaStelle);
				StSchlWert[0]=WindowsControlLibrary.FMath.Round(WindowsControlLibrary.FMath.BruttoSteuernAbschlagen(Betrag,
					Steuersatz[0]),NachkommaStelle);
			}
			else 
			{
				stSchl[0]=new Steuerschlüssel (user,0);
				Steuersatz[0]=0.00m;
				SteuerBetrag[0]=0.00m;
				StSchlWert[0]=0.00m;
			}

			// Slots 1 and 2 are always cleared. Only AufteilenVerbuchen fills more than one slot,
			// and it relies on Aufteilen to skip this method.
			Steuersatz[1]=0.00m;
			SteuerBetrag[1]=0.00m;
			StSchlWert[1]=0.00m;

			Steuersatz[2]=0.00m;
			SteuerBetrag[2]=0.00m;
			StSchlWert[2]=0.00m;
			#endregion

			return SteuerBetrag[0];
		}

		/// <summary>
		/// Aktualisiert die Nummer aller Buchungen ab aktueller Buchung
		/// </summary>
		private void NummernAktualisieren()
		{
			string maxID;
			string strSql;
			
			// Renumbers the later bookings of the same fiscal year only (numbers run per year).
			maxID=(dbConn.gettext("SELECT MAX(BuchungID) FROM buchung b LEFT JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID WHERE BuchungID>"
				+ID + " AND JahrID=" + AktPeriode.JahrID + " GROUP BY JahrID"));

			// Later bookings of the same year move down by one. maxID is null when no later
			// booking exists in that year, and the update then matches no row either.
			strSql = "UPDATE buchung SET Nummer=Nummer-1 WHERE BuchungID>" + ID
				+ " AND PeriodeID IN (SELECT PeriodeID FROM buchungsperiode WHERE JahrID=" + AktPeriode.JahrID + ")";
			
			if (maxID != null)
				strSql = strSql + " AND BuchungID<=" + maxID;

			dbConn.nonquery(strSql);
		}

		/// <summary>
		/// Wird immer beim Speichern aufgerufen um die Steuerschlüsselart automatisch 
		/// zu setzen
		/// </summary>
		public void SteuerschlüsselPrüfen()
		{
			// Derives a suggested tax key and kind from the two accounts. It writes them only into
			// tmpSteuerschlüssel and tmpSteuerschlüsselArt and does not change AktStSchl. It
			// returns early when an account is missing.
			if ((KontoSoll==null) || (KontoHaben==null))
				return;

			// A customer on Soll against a VAT account on Haben takes that account's key as VAT,
			// and every other Haben account gives the null key. A supplier on Soll works the same
			// way with input tax.
			if (KontoSoll.KontoArt == KontoArt.Kunde)
			{
				if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
					((SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst)
				{
					tmpSteuerschlüssel=KontoHaben.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=SchlüsselArt.Mehrwertsteuer;
				}
				else
				{
					tmpSteuerschlüssel=0;
					tmpSteuerschlüsselArt=SchlüsselArt.NullSchlüssel;
				}
			}
			else if (KontoSoll.KontoArt == KontoArt.Lieferant)
			{
				if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
					((SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst)
				{
					tmpSteuerschlüssel=KontoHaben.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=SchlüsselArt.Vorsteuer;
				}
				else
				{
					tmpSteuerschlüssel=0;
					tmpSteuerschlüsselArt=SchlüsselArt.NullSchlüssel;
				}
			}
			else if (KontoSoll.KontoArt == KontoArt.Sachkonto)
			{
				// A general-ledger account on Soll is tested in order: against a customer or a
				// supplier, a money account against a tax account on either side, and a
				// non-turnover account against a tax account. Anything else gives the null key.
				if (KontoHaben.KontoArt == KontoArt.Kunde &&
					((SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst)
				{
					tmpSteuerschlüssel=KontoSoll.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=SchlüsselArt.Mehrwertsteuer;
				}
				else if (KontoHaben.KontoArt == KontoArt.Lieferant &&
					((SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst)
				{
					tmpSteuerschlüssel=KontoSoll.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=SchlüsselArt.Vorsteuer;
				}
				else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
					((SachKonto)KontoSoll).Funktion == KontoFunktion.Geldkonto &&
					(((SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst ||
					((SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst))
				{
					// A money account on Soll against a tax account on Haben takes the key from
					// the tax account, and its function decides between VAT and input tax.
					tmpSteuerschlüssel=KontoHaben.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=(((SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst)?
						SchlüsselArt.Mehrwertsteuer:SchlüsselArt.Vorsteuer;
				}
				else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
					((SachKonto)KontoHaben).Funktion == KontoFunktion.Geldkonto &&
					(((SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ||
					((SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst))
				{
					tmpSteuerschlüssel=KontoSoll.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=(((SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst)?
						SchlüsselArt.Mehrwertsteuer:SchlüsselArt.Vorsteuer;
				}
				//keine Umsatzbuch. nur zus. mit (0) Keine-Kd zugelassen für EB, SaldoVortr.
				else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
					((SachKonto)KontoHaben).Funktion == KontoFunktion.KeineUmsatzbuchung &&
					(((SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ||
					((SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst))
				{
					tmpSteuerschlüssel=KontoSoll.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=(((SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst)?
						SchlüsselArt.Mehrwertsteuer:SchlüsselArt.Vorsteuer;
				}
				else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
					((SachKonto)KontoSoll).Funktion == KontoFunktion.KeineUmsatzbuchung &&
					(((SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst ||
					((SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst))
				{
					tmpSteuerschlüssel=KontoSoll.Steuerschlüssel.ID;
					tmpSteuerschlüsselArt=(((SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst)?
						SchlüsselArt.Mehrwertsteuer:SchlüsselArt.Vorsteuer;
				}
				else
				{
					tmpSteuerschlüssel=0;
					tmpSteuerschlüsselArt=SchlüsselArt.NullSchlüssel;
				}
			}
		}
		
		/// <summary>
		/// Speichert die BelegNr für alle Buchungsvorgänge dieser Buchung
		/// </summary>
		/// <param name="belegNr1">Belegnr. 1</param>
		/// <param name="belegNr2">Belegnr. 2</param>
		public void SpeichernBelegNr(string belegNr1,string belegNr2)
		{
			// Writes the document numbers into every line of this booking. The header fields
			// Belegnummer1 and Belegnummer2 stay unchanged.
			System.Collections.IList list=
				dbConn.getSingleColumn("SELECT BuchungvorgangID FROM Buchungsvorgang WHERE BuchungID="+ID);
			foreach (string strID in list)
			{
				Buchungsvorgang bvg=new Buchungsvorgang(user,Int32.Parse(strID));
				bvg.SpeichernBelegNr(belegNr1,belegNr2);
			}
		}

		/// <summary>
		/// Liefert zu einem Kassenbeleg die Summe aller geleisteten Zahlungen auf die Buchung
		/// z.B. bei einer Anzahlung.
		/// </summary>
		/// <param name="beleg">Beleg für den die bereits getätigten Zahlungen summiert werden sollen.</param>
		/// <returns>Summe der geleisteten Zahlungen</returns>
		public decimal BelegBezahlt(IBeleg beleg)
		{
			// Sums the remaining Haben minus Soll of every open item whose booking refers to the
			// document. When no row exists, gettext yields null and the sum is 0. On any error the
			// connection is rolled back before the exception is rethrown.
			try
			{
				decimal tmpSumme=0.00m;
				string tmp=dbConn.gettext("SELECT SUM(fpRestbetragHaben-fpRestbetragSoll) FROM offene_posten op LEFT JOIN " +
					"buchung b ON op.BuchungID=b.BuchungID WHERE urBelegID="+beleg.ID+" GROUP BY urBelegID");
				if (tmp != null)
				{
					tmpSumme=Decimal.Parse(tmp);
				}

				//Durch die üblichen Vorzeichenregelungen bei KdBelegen bei
				//aBezahlt noetig
				if (beleg.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant)
					tmpSumme=(-1)*tmpSumme;

				// The sign is flipped for suppliers. For example, a sum of -50 becomes 50.
				return tmpSumme;
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}			
		}

		/// <summary>
		/// Liefert die Summe aller Zahlungen, die bereits auf einen Offenen Posten geleistet wurden
		/// </summary>
		/// <param name="aktOP">Offenener Posten, dessen Summe der Zahlungen ermittelt werden soll.</param>
		/// <returns>Summe der bereits geleisteten Zahlungen.</returns>
		public decimal BereitsBezahlt(OffenePosten aktOP)
		{
			// Sums the payment amounts of all assignments of the item and returns the absolute
			// value. For example, -50 gives 50; with no assignments the result is 0.
			decimal tmpSumme=0.00m;

			string tmp=dbConn.gettext("SELECT SUM(fpZahlungsbetrag) FROM opzahlungzuordnung WHERE opID=" +
				aktOP.ID + " GROUP BY opID");

			if (tmp != null)
			{
				tmpSumme=Math.Abs(Decimal.Parse(tmp));
			}
			return tmpSumme;
		}

		/// <summary>
		/// Prüft ob die Buchung konsistent ist. Die Summe der Soll-Buchungen muss gleich 
		/// der der Haben-Buchungen sein.
		/// </summary>
		/// <returns>true wenn korrekt</returns>
		private bool KonsistenzPrüfungSumme()
		{
			// Only general-ledger lines of this booking count; person-account lines are excluded
			// by the kind filter. For example, 119 on Soll against 100 and 19 on Haben sums to 0,
			// which passes.
			decimal summe=decimal.Parse(dbConn.gettext(
				"SELECT SUM(fpUmsatzhaben-fpUmsatzsoll) "
				+"FROM buchungsvorgang "
				+"WHERE eKontoArtKonto="+KontoArt.Sachkonto.ID+" "
				+"AND BuchungID="+ID));

			return (summe==0);
		}

		/// <summary>
		/// Prüft ob die Buchung konsistent ist. Die Summe der Offenen Posten muss gleich 
		/// des Kontos sein.
		/// </summary>
		/// <returns>true wenn korrekt</returns>
		private bool KonsistenzPrüfungOPSumme()
		{
			// Compares the person account's current balance with the sum of its open items,
			// checking the Soll side first. When both sides are general-ledger accounts the check
			// always passes. The account is read again: the lines booked its turnover on a copy.
			if (KontoSoll.KontoArt != KontoArt.Sachkonto)
				return ((PersonKonto)KontoFactory.CreateKonto(user, KontoSoll.KontoNr, KontoSoll.KontoArt)).SaldoAktuell == ((PersonKonto)KontoSoll).OffenePosten;
			else
				return (KontoHaben.KontoArt == KontoArt.Sachkonto ||
						((PersonKonto)KontoFactory.CreateKonto(user, KontoHaben.KontoNr, KontoHaben.KontoArt)).SaldoAktuell == ((PersonKonto)KontoHaben).OffenePosten);
		}
		
		/// <summary>
		/// Berücksichtigt FW Buchung und rechnet wenn nötig um (für die anzuzeigenden Werte)
		/// </summary>
		public decimal WertAnzeigen(decimal wert,int währungsNKS)
		{
			//wenn wir in Fremdwärhung sind, in Fremdwährung anzeigen lassen
			if (isFremdwährung)
				return WindowsControlLibrary.FMath.Round(wert*Kurs,währungsNKS);
			else
				return wert;
		}

		/// <summary>
		/// Berücksichtigt FW Buchung und rechnet wenn nötig um (für die einzugebenden Werte)
		/// </summary>
		public decimal WertEingeben(decimal wert, int währungsNKS)
		{
			// Inverse of WertAnzeigen: foreign-currency input is divided by Kurs. For example, 110
			// at Kurs 1.10 gives 100.00 with two decimal places; home-currency values are returned
			// unchanged.
			if (isFremdwährung)
				return WindowsControlLibrary.FMath.Round(wert/Kurs,währungsNKS);
			else
				return wert;
		}

		/// <summary>
		/// Berücksichtigt FW Buchung und rechnet wenn nötig um (für die anzuzeigenden Werte)
		/// </summary>
		public decimal WertAnzeigen(decimal wert)
		{
			// Uses two decimal places.
			return WertAnzeigen(wert,2);
		}

		/// <summary>
		/// Berücksichtigt FW Buchung und rechnet wenn nötig um (für die einzugebenden Werte)
		/// </summary>
		public decimal WertEingeben(decimal wert)
		{
			// Uses two decimal places.
			return WertEingeben(wert,2);
		}

		/// <summary>
		/// Markiert alle Buchungen mit dem Stapelkennzeichen 'gedruckt' als gedruckt.
		/// </summary>
		public static void DruckStatusSetzen()
		{
			// Sets bGedruckt on every booking whose batch flag equals the printed value, across
			// the whole table. It uses the current user's connection and opens no transaction.
			try
			{
				User.Current.Datenbankverbindung.UpdateValues("buchung","eStapelKennzeichen = " +
					(int)StapelKennzeichenTyp.StapelKennzeichenGedruckt,
					new Parameter("bGedruckt",true));
			}
			catch(ApplicationException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Löscht die WiederkehrendeBuchung, die daran hängt
		/// </summary>
		private void WiederkehrendeBuchungLöschen()
		{
			// Delegates to WiederkehrendeBuchung, passing this booking.
			WiederkehrendeBuchung.Löschen(this);
		}

		/// <summary>
		/// Löscht für die Buchung die Buchungsvorgänge
		/// </summary>
		public void BuchungsvorgängeLöschen()
		{
			try
			{
				// aktBuchVorgang is cleared so it stays null when the booking has no lines.
				aktBuchVorgang=null;
				//Buchungsvorgang-ids sammeln
				System.Collections.IList list=dbConn.getSingleColumn("select BUCHUNGVORGANGID from Buchungsvorgang where BuchungID=" + ID);
				foreach (string strID in list)
				{
					// Every loaded line replaces aktBuchVorgang, so after the loop it holds the
					// last line, and only that line receives the Löschen call below.
					aktBuchVorgang=new Buchungsvorgang(user,Int32.Parse(strID));
					aktBuchVorgang.KorrekturKontenErstellen(this);

					// sonst würde doppelt gebucht werden
					if ((Herkunft != Herkunft.SaldenvortragBestandKons) && (Herkunft != Herkunft.Zahlung))
					{
						aktBuchVorgang.KSTBuchenLöschen(aktPeriode);
					}
				}

				//Achtung es kann auch null nur bei Konsistenzkorrekturen auftreten
				//wenn es null ist, wurden auch keine KontoHilfsVorgängeBuchen aufgerufen, die auch einen Korrekturvorg. 
				//erstellen (zumindest nicht bei Debitor/Kreditor mit Null-Steuerschlüssel), d.h. in diesem Fall
				//muss auch kein Löschen ausgelöst werden, der ebenfalls einen Korrekturvgang. erstellen würde.
				if (aktBuchVorgang!=null)
					aktBuchVorgang.Löschen(this);
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Löscht den Offenen Posten, der zu dieser Buchung gehört.
		/// ACHTUNG: dies ist wieder so ein across-Teil innerhalb einer Klasse.
		/// Falls ein Folgebeleg vorhanden ist muss eine Exception geworfen werden.
		/// </summary>
		private void OffenePostenLöschen()
		{
			// Runs only when at least one side is not a general-ledger account; the cached kind
			// fields are read, not the account objects. Only an open item with status offen may be
			// removed; any other status means follow-up documents exist and throws.
			if (kontoArtSoll != KontoArt.Sachkonto ||
				kontoArtHaben != KontoArt.Sachkonto)
			{
				//op-id ermitteln
				try
				{
					string opID=dbConn.gettext("SELECT OPID FROM offene_posten WHERE BuchungID=" + BuchungID);
					if (opID!=null)
					{
						OffenePosten op=new OffenePosten(user,Int32.Parse(opID));
						if (op.OPStatus==OPStatus.offen)
						{
							op.OPLöschen(this);
						}
						else
							throw new ApplicationException(Sprachtools.Translate("Es sind bereits Folgebelege vorhanden!"));
					}
				}
				catch (Exception e)
				{
					throw e;
				}
			}
		}

		/// <summary>
		/// Löscht die Zahlung bzw. setzt OPs auf Verbucht? = falsch
		/// ACHTUNG: dies ist wieder so ein across-Teil innerhalb einer Klasse
		/// </summary>
		private void ZahlungLöschen()
		{
			try
			{
				// Bank bookings made while the DATEV interface was active cannot be reversed.
				if (datevAktiv && Herkunft==Herkunft.Bank)
				{
					throw new FenvitoIllegalOperationException(
						Sprachtools.Translate("Die DATEV-Schnittstelle war beim Buchen aktiv!"));
				}
				
				//ZahlungsID ermitteln
				string ZahlungsID=dbConn.gettext("SELECT ZahlungID FROM zahlung z WHERE z.BuchungID=" + ID);

				// When the booking has no payment, nothing happens. Otherwise every assignment of
				// every position is undone item by item.
				if (ZahlungsID != null)
				{
					aktZahlung=new Zahlung(user,Int32.Parse(ZahlungsID));
					foreach (Zahlungsposition position in aktZahlung.Zahlungsposition)
					{
						foreach (OPZahlungZuordnung zuordnung in position.OPZahlungZuordnung)
						{
							OffenePosten op=new OffenePosten(user,zuordnung.OPID);

							//Falls der OP noch nicht von einer anderen Zahlung erledigt worden ist
							if (((op.OPStatus==OPStatus.offen) && (aktZahlung.Herkunft==Herkunft.Zahlung))	//wenn Offener Posten noch auf offen
								&& (op.Anzahl_ZahlungsZuordnungen== 1)	//Wenn an Offenem Posten nur diese Zuordnung hängt
								&& (op.UmsatzHaben-op.UmsatzSoll==op.Restbetrag))
							{
								// An item created by this payment is deleted together with its
								// assignment. Such an item is still open, belongs to an
								// origin-Zahlung payment, has only this one assignment, and its
								// remaining amount equals its turnover difference. Its source
								// document is then set to not paid.
								zuordnung.Delete();
								op.OPLöschen(this);

								//Wenn OP zu einer Beleg- Zahlung gehört wurde dessen Zustand zurückgesetzt (nicht bezahlt)
								if (op.AktBuchung.urBelegID != 0)
								{
									IBeleg beleg=new Beleg_aus_DB(op.AktBuchung.urBelegID);
									try
									{
										beleg.QueryEditmode();

										beleg.Bezahlt=false;
										beleg.BereitsBezahlt=BereitsBezahlt(op);

										beleg.Save();
									}
									catch (ApplicationException ae)
									{
										throw ae;
									}
									finally
									{
										beleg.LeaveEditmode();
									}
								}
							}
							else
							{
								// Any other item is reopened and gets the assigned payment plus
								// discount back onto its remaining amount.
								op.QueryEditmode();
								op.OPStatus=OPStatus.offen;
								if (aktZahlung.Herkunft==Herkunft.Zahlung)
								{
									// With several positions, the item's turnover sign chooses the
									// direction; with one position, the Haben kind of this booking
									// chooses it. For example, payment 97 plus discount 3 returns
									// 100.
									if (aktZahlung.Zahlungsposition.Count>1)
									{
										if (op.UmsatzHaben-op.UmsatzSoll>0)
											op.Restbetrag=op.Restbetrag+(zuordnung.ZahlungsBetrag+zuordnung.SkontoAbzug);
										else
											op.Restbetrag=op.Restbetrag-(zuordnung.ZahlungsBetrag+zuordnung.SkontoAbzug);
									}
									else
									{
										if (kontoArtHaben  == KontoArt.Sachkonto)
											op.Restbetrag=op.Restbetrag+(zuordnung.ZahlungsBetrag+zuordnung.SkontoAbzug);
										else
											op.Restbetrag=op.Restbetrag-(zuordnung.ZahlungsBetrag+zuordnung.SkontoAbzug);
									}
								}
								else
								{
									// For payments of another origin, the item's own stored
									// payment and discount are added back.
									if (op.ZahlungsBetrag>0)
										op.Restbetrag=op.Restbetrag+(op.ZahlungsBetrag+op.SkontoAbzug);
									else
										op.Restbetrag=op.Restbetrag+(op.ZahlungsBetrag-op.SkontoAbzug);
								}
								op.Save();
								op.LeaveEditmode();

								//Wenn OP zu einer Beleg- Zahlung gehört wurde dessen Zustand auf nicht mehr 
								//abgeschlossen gesetzt (wird durch die Löschung automatisch wieder abgeschlossen)
								//Bezahlt wurde auch zurückgesetzt
								if (op.AktBuchung.urBelegID != 0)
								{
									IBeleg beleg=new Beleg_aus_DB(op.AktBuchung.urBelegID);

									try
									{
										beleg.QueryEditmode();

										beleg.Bezahlt=false;
										// The assignment is still stored at this point, so its
										// amount is subtracted from the sum.
										beleg.BereitsBezahlt=BereitsBezahlt(op)-System.Math.Abs(zuordnung.ZahlungsBetrag);

										beleg.Save();
									}
									catch (ApplicationException ae)
									{
										throw ae;
									}
									finally
									{
										beleg.LeaveEditmode();
									}
								}
							}
						}
					}

					// Payments created by OPBuchung (origin Zahlung) are deleted. Payments of any
					// other origin stay in place, unlinked and marked not posted.
					if (aktZahlung.Herkunft==Herkunft.Zahlung)
					{
						aktZahlung.Delete();
					}
					else
					{
						aktZahlung.QueryEditmode();
						aktZahlung.Verbucht=false;
						aktZahlung.BuchungID=0;
						aktZahlung.Save();
						aktZahlung.LeaveEditmode();
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		#region ILockableDatensatz Member

		/// <summary>
		/// Prüft ob die Daten geändert wurden nach Laden des Datensatzes.
		/// Falls ja, wird true zurückgegeben und die geänderten Daten geladen.
		/// </summary>
		/// <returns>true, falls der Datensatz verändert wurde.</returns>
		public bool QueryEditmode()
		{
			try
			{
				// When the locker reports that the row changed since loading, all fields are
				// reloaded and true is returned. A lock held by another user becomes an
				// ApplicationException naming that user.
				if (rowVersionInfo.QueryEditmode())
				{
					Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException e)
			{
				throw new ApplicationException(Sprachtools.Translate
					("Diese Buchung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.",e.User.VollName));
			}
		}

		public bool Editiermodus
		{
			get
			{
				// With a locker, its state decides. Without one, only a new booking counts as
				// editable.
				if (rowVersionInfo != null)
				{
					return rowVersionInfo.Editiermodus;
				}

				if (this.IsNew == true)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Entpersistiert die Sperrung
		/// </summary>
		public void LeaveEditmode()
		{
			// New bookings have no locker, so there is nothing to release for them.
			if (rowVersionInfo != null)
			{
				rowVersionInfo.LeaveEditmode();
			}
		}

		private DataRowLocker CreateDataRowLocker()
		{
			// Locks the buchung row identified by BuchungID.
			return new DataRowLocker(user,"buchung","BuchungID",ID);
		}

		#endregion

		/// <summary>
		/// Durchsucht die JA-Vorbereitung und sorgt für neue Sitzung (falls vorhanden),
		/// in der die Salden aller relevanten Konten in den Gegenkonten gebucht werden.
		/// Nach dem Aufruf dieser Methode sind die o.g. Konten auf 0 gestellt.
		/// </summary>
		/// <returns>true, falls erfolgreich</returns>
		public static bool VortragsBuchung(Benutzerverwaltung.User user,BuchungPeriode aktPeriode,
			FiBuParameter fibuParameter)
		{
			
			// All carry-forward bookings run in one transaction: a snapshot of the provisional
			// closing, a new session, a booking per business partner, a booking per general-ledger
			// account with carry-over, and then the session is closed. Any failure rolls
			// everything back.
			DB_Connection dbConn=user.Datenbankverbindung;

			try
			{
				dbConn.BeginTransaction();

				//Änderungsdaten sichern der vorliegenden Kontosalden.
				aktPeriode.VorlJahresAbschluss(fibuParameter);

				//Neue Sitzung anlegen
				Sitzung aktSitzung=new Sitzung(user);
				aktSitzung.QueryEditmode();
				aktSitzung.Bezeichnung="Vortragsbuchung";
				aktSitzung.Save();
				aktSitzung.LeaveEditmode();


				// Vortrag Debitoren/Kreditoren
				System.Collections.IList list=dbConn.getSingleColumn("SELECT DISTINCT KundenID FROM offene_posten WHERE eStatus <> 0 " +
					"ORDER BY eKontoArt, dateBelegDatum");

				// Covers each business partner that has an open item with a status other than 0,
				// and books its prior-year balance against the carry-forward account of its type.
				foreach (string strKdID in list)
				{
					int kundenID=Int32.Parse(strKdID);
					Geschäftspartner KdBuch=Geschäftspartner.GeschäftspartnerLaden(kundenID);
					Standardbuchung sbuch=new Standardbuchung(user);
					sbuch.AktPeriode=aktSitzung.AktPeriode;
					sbuch.SitzungID=aktSitzung.ID;

					// Betrag is the absolute prior-year balance, and the sign decides the sides.
					sbuch.Betrag=Math.Abs(KdBuch.PersonKonto.SaldoVorJahr);
					
					if (KdBuch.Typ == GeschäftspartnerTyp.Kunde)
					{
						// For example, a customer with SaldoVorJahr -500 gets the customer on Soll
						// and the customer carry-forward account on Haben, with Betrag 500.
						if (KdBuch.PersonKonto.SaldoVorJahr < 0)
						{
							sbuch.KontoSoll=KdBuch.PersonKonto;
							sbuch.KontoHaben=sbuch.fibuParameter.SaldenvortragKukonto;
						}
						else
						{
							sbuch.KontoSoll=sbuch.fibuParameter.SaldenvortragKukonto;
							sbuch.KontoHaben=KdBuch.PersonKonto;
						}
					}
					else
					{
						// For a supplier with a positive prior-year balance, the supplier
						// carry-forward account goes to Soll and the supplier account to Haben.
						if (KdBuch.PersonKonto.SaldoVorJahr > 0)
						{
							sbuch.KontoSoll=sbuch.fibuParameter.SaldenvortragLikonto;
							sbuch.KontoHaben=KdBuch.PersonKonto;
						}
						else
						{
							sbuch.KontoSoll=KdBuch.PersonKonto;
							sbuch.KontoHaben=sbuch.fibuParameter.SaldenvortragLikonto;
						}
					}
					sbuch.AktStSchl=new Steuerschlüssel(user,0);
					sbuch.BuchungDatum=user.Datenbankverbindung.GetDate();
					sbuch.Belegdatum=user.Datenbankverbindung.GetDate();
					sbuch.BuchungText="Vortragsbuchung";
					sbuch.VortragBuchung=true;
					sbuch.Herkunft=Herkunft.SaldenvortragBestandKons;
					sbuch.UrBelegID=-1;
					sbuch.Belegnummer1="SV "+KdBuch.PersonKonto.KontoNr;
					sbuch.Belegnummer2="";

					sbuch.BuchungVerbuchen();

					sbuch.BuchungsvorgängeBuchen();

					// Each carry-forward booking is checked right after its lines, and any failure
					// rolls back the whole run.
					if (!sbuch.KonsistenzPrüfungSumme())
						throw new FenvitoIllegalOperationException(KonsistenzWarnung_Summe);

					if (!sbuch.KonsistenzPrüfungOPSumme())
						throw new FenvitoIllegalOperationException(KonsistenzWarnung_OPSumme);
				}

				//Vortrag GuV und Bilanz
				list=dbConn.getSingleColumn("SELECT DISTINCT Nummer FROM sachkonto WHERE SKRNummer = " 
					+FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID 
					+" AND bSaldouebernahme = 1");

				foreach (string strSKrNr in list)
				{
					// Covers each general-ledger account of the current chart with the carry-over
					// flag.
					IKontoInterface skonto=KontoFactory.CreateKonto(user,Int32.Parse(strSKrNr),KontoArt.Sachkonto);
					Standardbuchung sbuch=new Standardbuchung(user);
					sbuch.aktPeriode=aktSitzung.AktPeriode;
					sbuch.SitzungID=aktSitzung.ID;
					sbuch.Betrag=Math.Abs(skonto.SaldoVorJahr);
					// Accounts with a zero prior-year balance are skipped, and so are the
					// receivables and payables accounts from the parameters.
					if (sbuch.Betrag!=0)
					{
						if (skonto!=sbuch.fibuParameter.Forderungenkonto && skonto!=sbuch.fibuParameter.Verbindlichkeitenkonto)
						{				
							if (skonto.SaldoVorJahr < 0)
							{
								sbuch.KontoSoll=skonto;
								sbuch.KontoHaben=sbuch.fibuParameter.SaldenvortragSKkonto;
							}
							else
							{
								sbuch.KontoSoll=sbuch.fibuParameter.SaldenvortragSKkonto;
								sbuch.KontoHaben=skonto;
							}
							sbuch.AktStSchl=new Steuerschlüssel(user,0);
							sbuch.BuchungDatum=user.Datenbankverbindung.GetDate();
							sbuch.Belegdatum=user.Datenbankverbindung.GetDate();
							sbuch.BuchungText="Vortragsbuchung";
							sbuch.VortragBuchung=true;
							sbuch.Herkunft=Herkunft.SaldenvortragBestandKons;
							sbuch.UrBelegID=-1;
							sbuch.Belegnummer1="SV "+skonto.KontoNr;
							sbuch.Belegnummer2="";

							sbuch.BuchungVerbuchen();

							sbuch.BuchungsvorgängeBuchen();

							if (!sbuch.KonsistenzPrüfungSumme())
								throw new FenvitoIllegalOperationException(KonsistenzWarnung_Summe);
						}
					}
				}

				// The session is closed before the commit, inside the same transaction.
				Sitzung.SitzungBeenden(user,aktSitzung);   

                dbConn.Commit();
                return true;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }

        }

        //für Schlüssel

        public const int StSchlCount = 3;
        /// <summary>
        /// Connection of the booking's user; every method in the class runs its SQL and
        /// transactions on it.
        /// </summary>
        private DB_Connection dbConn;
        private Benutzerverwaltung.User user;
        /// <summary>
        /// Exists only for bookings read by ID. The new-booking and carry-forward constructors
        /// leave it null.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        /// <summary>
        /// Stays 0 until BuchungVerbuchen inserts the row, and Load rereads it from the row.
        /// </summary>
        private int BuchungID;
        public DateTime Belegdatum;
        public DateTime BuchungDatum;

        /// <summary>
        /// Holds only the line created last, because every new line overwrites it.
        /// BuchungsvorgängeLöschen relies on that.
        /// </summary>
        private Buchungsvorgang aktBuchVorgang;

        private FiBuParameter fibuParameter;
        private BuchungPeriode aktPeriode;

        /// <summary>
        /// Account number and kind are the source from which the getters rebuild the cached account
        /// objects.
        /// </summary>
        private int kontoHabenNr;
        private int kontoSollNr;

        private IKontoInterface kontoHaben;
        private IKontoInterface kontoSoll;

        private KontoArt kontoArtHaben;
        private KontoArt kontoArtSoll;

        /// <summary>
        /// Gross amount of the booking, written to fpBetrag and also overwritten by
        /// SteuernErmitteln.
        /// </summary>
        public decimal Betrag = 0;
        public decimal SkontoBetrag = 0;
        /// <summary>
        /// Tax share of the last discount computed by SkontoVerbuchen.
        /// </summary>
        public decimal SkontoSteuer = 0;

        private ZahlungsArt zahlungsArt;
        private Zahlungsbedingung aktZahlungsbedingung;
        /// <summary>
        /// Results of SteuerschlüsselPrüfen, kept apart from the active key.
        /// </summary>
        public int tmpSteuerschlüssel;
        public SchlüsselArt tmpSteuerschlüsselArt;

        public bool PeriodischVerbuchen = false;
        public int WiederkehrendeZBEDID;	// enthält bei aktualisieren die ZBED der wiederkehrBuch
        public FenvitoDate DatumletzteBuchung = null;
        public int AnzWiederholungen = 0;
        public bool OhneEndZeitpunkt = false;

        /// <summary>
        /// Session of the booking, inserted with the header.
        /// </summary>
        public int SitzungID;
        private int periodeID;
        private StapelKennzeichenTyp stapelKennzeichen;
        /// <summary>
        /// Backing field of Aufteilen; the entry points reset it.
        /// </summary>
        private bool aufteilen;

        private int urBelegID;
        private int bearbeiterID;
        /// <summary>
        /// Three key slots; slot 0 is the one AktStSchl and SteuernErmitteln work with.
        /// </summary>
        private Steuerschlüssel[] stSchl=new Steuerschlüssel[StSchlCount];

        /// <summary>
        /// The rate, net value and tax arrays run parallel to the key slots and are written to the
        /// numbered columns 1 to 3.
        /// </summary>
        public decimal[] Steuersatz=new decimal[StSchlCount];
        public decimal[] StSchlWert=new decimal[StSchlCount];
        public decimal[] SteuerBetrag=new decimal[StSchlCount];

        private Kostenstelle kstSoll;
        private Kostenstelle kstHaben;
        private Kostenstelle ktrSoll;
        private Kostenstelle ktrHaben;
        private string kostenstelle = "";
        private string kostenträger = "";
        /// <summary>
        /// Helper accounts for AufteilenVerbuchen, also passed on to the recurring booking.
        /// </summary>
        public IList Konten = new ArrayList{};
        /// <summary>
        /// Open-item IDs that OPBuchung settles; each entry must be an int.
        /// </summary>
        public IList OPs = new ArrayList {};


        /// <summary>
        /// Filled from slot 0 by every read and write of AktStSchl.
        /// </summary>
        private IKontoInterface KostenKonto;
        private IKontoInterface ErlösKonto;
        private IKontoInterface SkontoKonto;
        private IKontoInterface MwstKonto;
        private IKontoInterface VStKonto;
        public int DatevSchl = 0;
        /// <summary>
        /// Used by ZahlungLöschen; OPBuchung works with local payment variables instead.
        /// </summary>
        private Zahlung aktZahlung;
        private Zahlungsposition aktPosition;
        private OPZahlungZuordnung opZahlungZuordnung;
        /// <summary>
        /// Used by the OKAlle case of OPBuchung.
        /// </summary>
        private OffenePosten aktOPBuchung;
        /// <summary>
        /// Raw key IDs read by Load before the key objects are built.
        /// </summary>
        private int[] stSchlIDs=new int[StSchlCount];
        private LaufendeNummer nummer;
        private bool datevAktiv;
        /// <summary>
        /// Backing field of Kurs; the new-booking constructor sets it to 1.
        /// </summary>
        private decimal kurs;
        private int währungID;
        private WährungsModul.Währung währung;
        private bool isFremdwährung;

        //Modified-Flag (ob der Datensatz modifiziert wurde)
        private bool modified;

        //Deleted-Flag (ob der Datensatz gelöscht wurde)
        private bool deleted;

        //Isnew-Flag (ob der Datensatz neu erstellt wurde)
        private bool isnew;

        /// <summary>
        /// Message for an unbalanced booking, used by every consistency check on the Soll/Haben
        /// sums.
        /// </summary>
        public static string KonsistenzWarnung_Summe
        {
            get
            {
                return "Die Buchung ist inkonsistent.\nDie Summe der Soll-Buchungen" +
                    " entspricht nicht derjenigen der Haben-Buchungen!\n" +
                    "Es wird dringend empfohlen,\nden Vorgang abzubrechen und sich mit" +
                    " dem Systemverwalter in Verbindung zu setzen.";
            }
        }

        /// <summary>
        /// Message raised when a person account's balance differs from the sum of its open items.
        /// </summary>
        public static string KonsistenzWarnung_OPSumme
        {
            get
            {
                return "Die Gesamtsumme der Offenen Posten entspricht nicht dem Saldo!\n";
            }
        }
    }
}
