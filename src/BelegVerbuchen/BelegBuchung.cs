/*
 * Posts closed purchase and sales documents into financial accounting, using one database
 * transaction per document. VerbuchenEinzelbeleg runs a fixed sequence: ArtikelzuBuchungListe
 * groups the positions, and BuchungsKopfVerbuchen builds and stores the booking header and picks
 * the accounts. Then BuchenEinzeln or BuchenZusammengefasst, chosen by a FiBu parameter, posts the
 * partner, position, tax and rounding lines, and finally the open item. These steps pass almost
 * nothing as arguments; they share the fields aktBeleg, aktBuchung, BuchungListe, the account
 * fields and kontoSeite, and each step reads what the earlier one left there. The caller must set
 * the public aktSitzung before any posting, because the header takes its period and session ID
 * from it.
 */
using BuchungModul;
using BelegeModul;
using FiBuModul;
using Benutzerverwaltung;
using WindowsControlLibrary;
using static WindowsControlLibrary.FMath;
using static WindowsControlLibrary.DatensatzToolkit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelegVerbuchen
{
	/// <summary>
	/// Beschreibt die Klasse, die das Einbuchen von WaWi-Daten in die FiBu steuert
	/// </summary>
	public class BelegBuchung
	{
		#region Member

		/// <summary>
		/// Groups of positions built by ArtikelzuBuchungListe for the current document. The list is
		/// cleared and rebuilt for each document, and BuchungsKopfVerbuchen and
		/// BuchenZusammengefasst read it.
		/// </summary>
		List<Zuordnung> BuchungListe = new List<Zuordnung>();
		/// <summary>
		/// Taken from the user in the constructor. Every transaction begin, commit and rollback and
		/// the document ID queries go through this connection.
		/// </summary>
		WindowsControlLibrary.DB_Connection dbConn = null;
		Benutzerverwaltung.User user = null;
		/// <summary>
		/// The document being posted. VerbuchenEinzelbeleg or AlleBelegeVerbuchen sets it and every
		/// helper step reads it, so one instance handles only one document at a time.
		/// </summary>
		BelegeModul.IBeleg aktBeleg = null;
		/// <summary>
		/// The group that ArtikelzuBuchungListe last created or matched. After its loop, this is
		/// the group whose total is overwritten when only one group exists.
		/// </summary>
		Zuordnung aktZuordnung = null;
		/// <summary>
		/// Booking header created by BuchungsKopfVerbuchen; every later line posting receives it.
		/// </summary>
		BuchungModul.Standardbuchung aktBuchung = null;
		/// <summary>
		/// The partner's person account, loaded in BuchungsKopfVerbuchen from the partner's
		/// KontoID. Every line posting uses it as its second account.
		/// </summary>
		FiBuModul.IKontoInterface Personkonto = null;
		/// <summary>
		/// SammelkontenLaden refreshes only one of Verbindlichkeiten and Forderungen per document,
		/// depending on whether it is a purchase document.
		/// </summary>
		FiBuModul.IKontoInterface Verbindlichkeiten = null;
		FiBuModul.IKontoInterface Forderungen = null;
		/// <summary>
		/// Counter account chosen in BuchungsKopfVerbuchen. BelegArtSetzen uses it for the partner
		/// lines, and both posting methods book the final rounding remainder on it.
		/// </summary>
		FiBuModul.IKontoInterface BuchungKonto = null;
		/// <summary>
		/// Loaded once in the constructor; it stays null if loading threw an ApplicationException
		/// there.
		/// </summary>
		FiBuParameter aktParameter = null;
		/// <summary>
		/// Copied from the FiBu parameters; for sales tax lines it selects MwStKonto when true and
		/// MwStNFKonto otherwise.
		/// </summary>
		bool sollVersteuerung = false;

		/// <summary>
		/// Die aktuelle Buchungssitzung
		/// </summary>
		public BuchungModul.Sitzung aktSitzung;
		/// <summary>
		/// String, um Fehlermeldungen einzelner Buchungsvorgänge zwischenzuspeichern.
		/// </summary>
		public string Fehler;

		/// <summary>
		/// Side handed to every Buchungsvorgang. BelegArtSetzen sets it per document type, and the
		/// rounding corrections toggle it for negative amounts. Each toggle stays in effect for all
		/// lines posted after it.
		/// </summary>
		KontoSeite kontoSeite;
		#endregion Member

		#region Konstruktoren
		/// <summary>
		/// Dieser Konstruktor ist der Standradkonstruktor
		/// </summary>
		/// <param name="user">Instanz von Benutzerverwaltung.User</param>
		public BelegBuchung(Benutzerverwaltung.User user)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			// Only ApplicationException is caught here: it is shown in a message box and the
			// object is still created. aktParameter, sollVersteuerung and Fehler then keep their
			// defaults, so Fehler stays null rather than empty.
			try
			{
				this.aktParameter = FiBuParameter.GetFibuParameter(user);
				this.sollVersteuerung = aktParameter.SollBesteuerung;
				this.Fehler = "";
			}
			catch (ApplicationException ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, Fenvito.Globalization.Sprachtools.Translate("Achtung"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
		}
		#endregion Konstruktoren

		/// <summary>
		/// Hier wird versucht, einen einzelnen Beleg zu verbuchen
		/// </summary>
		/// <param name="AktBeleg">Der zu verbuchende Beleg</param>
		public void VerbuchenEinzelbeleg(BelegeModul.IBeleg AktBeleg)
		{
			try
			{
				this.aktBeleg = AktBeleg;
				// Locks the document for editing before any check. Any failure is traced and
				// rethrown, so the outer handlers roll back and the finally block still releases
				// the locks.
				try
				{
					((WindowsControlLibrary.ILockableDatensatz)aktBeleg).QueryEditmode();
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.Message, "TODO");
					throw;
				}

				// Belegstatus prüfen...
				if (!aktBeleg.Abgeschlossen)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Beleg {0} ist nicht abgeschlossen", new object[1] { aktBeleg.BelegNummer }));
				// A document must be closed, not yet posted and not a pro forma invoice. Each
				// violation throws an ApplicationException, which the outer handler turns into a
				// rollback and a wrapped message.
				if (aktBeleg.Verbucht)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Der Beleg {0} ist bereits gebucht", new object[1] { aktBeleg.BelegNummer }));
				// Proformarechnungen
				if (aktBeleg.BelegTyp == BelegeModul.BelegTyp.Einkaufsrechnung_Proforma || aktBeleg.BelegTyp == BelegeModul.BelegTyp.Verkaufsrechnung_Proforma)
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Proformarechnung {0} kann nicht gebucht werden", new object[1] { aktBeleg.BelegNummer }));

				// The transaction opens only after the checks. All header, line, cost centre and
				// open item writes below therefore commit or roll back together.
				dbConn.BeginTransaction();

				// Both branches keep the same order. Grouping comes first because
				// BuchungsKopfVerbuchen reads BuchungListe to choose the counter account, and the
				// header must exist before any line is posted to it. Only the single-line branch
				// also releases the partner's edit lock before saving.
				if (this.aktParameter.BelegeEinzelnVerbuchen)
				{
					this.ArtikelzuBuchungListe();
					this.BuchungsKopfVerbuchen();
					this.BuchenEinzeln();
					// Verbucht is set and saved inside the transaction, so the flag commits or
					// rolls back with the postings. A later call for the same document is then
					// rejected by the check above.
					aktBeleg.Verbucht = true;
					aktBeleg.Geschäftspartner.LeaveEditmode();
					((WindowsControlLibrary.IDatensatz)aktBeleg).Save();
				}
				else
				{
					this.ArtikelzuBuchungListe();
					this.BuchungsKopfVerbuchen();
					this.BuchenZusammengefasst();
					aktBeleg.Verbucht = true;
					((WindowsControlLibrary.IDatensatz)aktBeleg).Save();
				}

				dbConn.Commit();
			}
			catch (ApplicationException ex)
			{
				// Business errors are rolled back and rethrown as a new ApplicationException whose
				// message starts with a line break; VerbuchenBelegListe appends that text to
				// Fehler.
				dbConn.Rollback();
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("\n{0}", new object[1] { ex.Message }));
			}
			catch (Exception ex)
			{
				// Any other exception is traced, rolled back and rethrown. It is not collected by
				// VerbuchenBelegListe and ends its loop.
				System.Diagnostics.Trace.WriteLine(ex.Message);
				dbConn.Rollback();
				throw ex;
			}
			finally
			{
				// Runs on success and failure alike and releases the partner lock and the document
				// lock.
				aktBeleg.Geschäftspartner.LeaveEditmode();
				((WindowsControlLibrary.ILockableDatensatz)aktBeleg).LeaveEditmode();
			}
		}

		/// <summary>
		/// Hier wird eine Liste von Belegen verbucht
		/// </summary>
		public List<IBeleg> VerbuchenBelegListe(System.Collections.Generic.List<IBeleg> BelegListe)
		{
			// Returns only the documents whose posting finished without exception; a null or empty
			// input returns an empty list.
			var resultList = new List<IBeleg>();
			if (BelegListe != null && BelegListe.Count > 0)
			{
				// Cost centre caching is switched on for the whole batch. The finally block
				// restores the caller's setting even when a non-business exception ends the loop.
				var cacheSetting = Kostenstelle.CacheDataFromDB_Kostenstelle;
				Kostenstelle.CacheDataFromDB_Kostenstelle = true;
				try
				{
					foreach (IBeleg aktBeleg in BelegListe)
					{
						try
						{
							// Each document is posted in its own transaction, so a failure leaves
							// the documents posted before it committed.
							VerbuchenEinzelbeleg(aktBeleg);
							resultList.Add(aktBeleg);
						}
						catch (ApplicationException ex)
						{
							// Business errors do not stop the batch; their text is appended to
							// Fehler. The heading is added only while Fehler is still empty, and
							// Fehler is not reset here, so texts from earlier calls remain.
							if (Fehler == "")
								Fehler = "Fehler beim Buchen :\r\n ";
							Fehler += "Beleg Nr. " + aktBeleg.BelegNummer + "\n" + ex.Message + "\r\n";
						}
					}
				}
				finally
				{
					Kostenstelle.CacheDataFromDB_Kostenstelle = cacheSetting;
				}
			}
			return resultList;
		}
		/// <summary>
		/// Hier wird der Buchungskopf aus dem aktuellen Beleg erstellt und gespeichert
		/// </summary>
		public void BuchungsKopfVerbuchen()
		{
			try
			{
				// Needs aktBeleg, aktSitzung and the BuchungListe of the same document. The
				// purchase flag decides the origin, the number shown in the booking text and the
				// account pair.
				bool einkauf = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp);
				this.aktBuchung = new BuchungModul.Standardbuchung(this.user);
				aktBuchung.AktPeriode = aktSitzung.AktPeriode;
				// Beleg muss immer aufgeteilt werden. Wird der Wert für das Personenkonto mit der 
				// Differenz aus Nachkommastellen und 2 Werten belastet (oder entsp. gutgeschrieben).
				// Im Falle, dass der Wert für den Geschäftspartner und die Steuer etc. nicht in der Buchungswährung 
				// berechnet werden konnte, würde man sonst fehlerhafte Werte erhalten.
				aktBuchung.Aufteilen = true;
				aktBuchung.PeriodischVerbuchen = false;
				// The header amount is the gross total, net plus tax. Both posting methods compare
				// everything they post against this value to find rounding differences.
				aktBuchung.Betrag = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag;
				aktBuchung.Währung = aktBeleg.Währung;
				aktBuchung.Kurs = aktBeleg.Kurs;
				aktBuchung.SitzungID = this.aktSitzung.ID;
				aktBuchung.Herkunft = einkauf ? Herkunft.Einkauf : Herkunft.Verkauf;
				// The booking date is the database server's date, while the document date is taken
				// without its time part.
				aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDate();
				aktBuchung.UrBelegID = ((IDatabaseRow)aktBeleg).ID;
				aktBuchung.Belegdatum = aktBeleg.BelegDatum.Date;
				aktBuchung.Zahlungsbedingung = aktBeleg.Zahlungsbedingung;
				// Purchase documents show BelegNummer2 in the booking text; sales documents show
				// their own BelegNummer.
				string belegNr = einkauf ? aktBeleg.BelegNummer2 : aktBeleg.BelegNummer.ToString();
				aktBuchung.BuchungText = BelegeToolkit.BelegTypKurzzeichen(aktBeleg.BelegTyp) + ' ' + belegNr + ' ' + aktBeleg.BelegDatum.Date.ToShortDateString() + ' ' + aktBeleg.Geschäftspartner.PersonKonto.KontoArt.Bezeichnung + ' ' + aktBeleg.Geschäftspartner.Nummer;
				aktBuchung.Belegnummer1 = aktBeleg.BelegNummer.ToString();
				aktBuchung.Belegnummer2 = aktBeleg.BelegNummer2;
				// Steuerschlüssel
				if (aktBeleg.Steuerschlüssel[0] != null)
				{
					// The header expects the first used tax key in position 0. When slot 0 is
					// filled, the key, amount and value arrays are taken as they are, and missing
					// keys get rate 0.
					aktBuchung.AktStSchl = aktBeleg.Steuerschlüssel[0];
					aktBuchung.SteuerBetrag = aktBeleg.SteuerschlüsselSteuerBetrag;
					aktBuchung.StSchlWert = aktBeleg.SteuerschlüsselGesamtWert;
					aktBuchung.Steuerschlüssel = aktBeleg.Steuerschlüssel.ToArray();
					for (int i = 0; i < aktBuchung.Steuerschlüssel.Length; i++)
					{
						if (aktBuchung.Steuerschlüssel[i] != null)
							aktBuchung.Steuersatz[i] = aktBuchung.Steuerschlüssel[i].Steuersatz;
						else
							aktBuchung.Steuersatz[i] = 0.00M;
					}
				}
				else if (aktBeleg.Steuerschlüssel[1] != null)
				{
					// Slot 0 is empty here, so slot 1 moves to position 0 and the empty slot 0
					// lands in position 1. For document slots [null, A, B] the header gets keys
					// [A, null, B] with rates [A, 0, B].
					aktBuchung.AktStSchl = aktBeleg.Steuerschlüssel[1];
					aktBuchung.SteuerBetrag[0] = aktBeleg.SteuerschlüsselSteuerBetrag[1];
					aktBuchung.Steuersatz[0] = aktBeleg.Steuerschlüssel[1].Steuersatz;
					aktBuchung.StSchlWert[0] = aktBeleg.SteuerschlüsselGesamtWert[1];
					aktBuchung.Steuerschlüssel[1] = aktBeleg.Steuerschlüssel[0];
					aktBuchung.Steuerschlüssel[2] = aktBeleg.Steuerschlüssel[2];
					aktBuchung.StSchlWert[1] = aktBeleg.SteuerschlüsselGesamtWert[0];
					aktBuchung.StSchlWert[2] = aktBeleg.SteuerschlüsselGesamtWert[2];
					aktBuchung.Steuersatz[1] = aktBuchung.Steuerschlüssel[0] != null ? aktBuchung.Steuerschlüssel[0].Steuersatz : 0.00M;
					aktBuchung.Steuersatz[2] = aktBuchung.Steuerschlüssel[2] != null ? aktBuchung.Steuerschlüssel[2].Steuersatz : 0.00M;
				}
				else if (aktBeleg.Steuerschlüssel[2] != null)
				{
					// Only slot 2 is filled here, because slots 0 and 1 are both null. Slot 2
					// moves to position 0, and positions 1 and 2 receive the empty slots.
					aktBuchung.AktStSchl = aktBeleg.Steuerschlüssel[2];
					aktBuchung.SteuerBetrag[0] = aktBeleg.SteuerschlüsselSteuerBetrag[2];
					aktBuchung.StSchlWert[0] = aktBeleg.SteuerschlüsselGesamtWert[2];
					aktBuchung.Steuersatz[0] = aktBeleg.Steuerschlüssel[2].Steuersatz;
					aktBuchung.Steuerschlüssel[1] = aktBeleg.Steuerschlüssel[0];
					aktBuchung.Steuerschlüssel[2] = aktBeleg.Steuerschlüssel[1];
					aktBuchung.StSchlWert[1] = aktBeleg.SteuerschlüsselGesamtWert[0];
					aktBuchung.StSchlWert[2] = aktBeleg.SteuerschlüsselGesamtWert[2];
					aktBuchung.Steuersatz[1] = aktBuchung.Steuerschlüssel[0] != null ? aktBuchung.Steuerschlüssel[0].Steuersatz : 0.00M;
					aktBuchung.Steuersatz[2] = aktBuchung.Steuerschlüssel[1] != null ? aktBuchung.Steuerschlüssel[1].Steuersatz : 0.00M;
				}
				else
					aktBuchung.AktStSchl = new FiBuModul.Steuerschlüssel(user, 0);
				// Periode muss in diesem Fall wohl nachträglich gesetzt werden
				this.aktBuchung.AktPeriode = this.aktSitzung.AktPeriode;

				// The counter account is chosen as follows. If all positions fall into one group
				// with an account, that group's account is used. Otherwise, if any two of the
				// three tax key slots are empty (at most one key used), that key's cost or revenue
				// account is used. In every other case the default account from the FiBu
				// parameters is used.
				if (einkauf)
				{
					if (BuchungListe != null && BuchungListe.Count == 1 && BuchungListe[0].FiBuKonto != null)
						this.BuchungKonto = BuchungListe[0].FiBuKonto;
					else if ((aktBeleg.Steuerschlüssel[1] == null && aktBeleg.Steuerschlüssel[2] == null) || (aktBeleg.Steuerschlüssel[0] == null && aktBeleg.Steuerschlüssel[1] == null) || (aktBeleg.Steuerschlüssel[0] == null && aktBeleg.Steuerschlüssel[2] == null))
						this.BuchungKonto = aktBuchung.AktStSchl.Kostenkonto;
					else
						this.BuchungKonto = aktParameter.Kostenkonto;
					this.Personkonto = new FiBuModul.PersonKonto(user, aktBeleg.Geschäftspartner.KontoID);
					// A purchase invoice debits the counter account and credits the supplier; a
					// purchase credit note swaps the two. Other purchase types leave the header
					// sides unset here.
					if (aktBeleg.BelegTyp == BelegeModul.BelegTyp.Einkaufsrechnung)
					{
						aktBuchung.KontoSoll = this.BuchungKonto;
						aktBuchung.KontoHaben = this.Personkonto;
					}
					else if (aktBeleg.BelegTyp == BelegTyp.Einkaufsgutschrift)
					{
						aktBuchung.KontoSoll = this.Personkonto;
						aktBuchung.KontoHaben = this.BuchungKonto;
					}
				}
				else
				{
					if (BuchungListe != null && BuchungListe.Count == 1 && BuchungListe[0].FiBuKonto != null)
						this.BuchungKonto = BuchungListe[0].FiBuKonto;
					else if ((aktBeleg.Steuerschlüssel[1] == null && aktBeleg.Steuerschlüssel[2] == null) || (aktBeleg.Steuerschlüssel[0] == null && aktBeleg.Steuerschlüssel[1] == null) || (aktBeleg.Steuerschlüssel[0] == null && aktBeleg.Steuerschlüssel[2] == null))
						this.BuchungKonto = aktBuchung.AktStSchl.Erlöskonto;
					else
						this.BuchungKonto = aktParameter.Erlöskonto;
					this.Personkonto = new FiBuModul.PersonKonto(user, aktBeleg.Geschäftspartner.KontoID);
					// A sales invoice, or a sales pro forma invoice, debits the customer and
					// credits the counter account; a credit note swaps the two.
					if ((aktBeleg.BelegTyp == BelegTyp.Ausgangsrechnung) || (aktBeleg.BelegTyp == BelegTyp.Verkaufsrechnung_Proforma))
					{
						aktBuchung.KontoSoll = this.Personkonto;
						aktBuchung.KontoHaben = this.BuchungKonto;
					}
					else if (aktBeleg.BelegTyp == BelegTyp.Gutschrift)
					{
						aktBuchung.KontoHaben = this.Personkonto;
						aktBuchung.KontoSoll = this.BuchungKonto;
					}
				}
				// KontoKopf verbuchen
				aktBuchung.BuchungVerbuchen();
				// Falls der aktuelle Monat bereits abgeschlossen ist. Wert für Übernahme in den aktuellen Monat
				// einbuchen
				if (aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
				{
					// When the period is the last month of the previous year, or the year-end
					// closing is provisional, a second booking is derived from the header and
					// posted together with its lines. Its side is Haben unless the credit account
					// is a Sachkonto.
					Standardbuchung buchung;
					if (aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto)
						buchung = new Standardbuchung(this.aktBuchung, KontoSeite.Haben);
					else
						buchung = new Standardbuchung(this.aktBuchung, KontoSeite.Soll);
					buchung.BuchungVerbuchen();
					buchung.BuchungsvorgängeBuchen();
				}
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Hier werden die Belegdaten zu einer Buchung zusammengefaßt
		/// </summary>
		public void BuchenZusammengefasst()
		{
			try
			{
				// BuchungListe is created with the object and is only ever cleared, so this block
				// runs for every document.
				if (BuchungListe != null)
				{
					// Must run before the position lines: BelegArtSetzen posts the two gross
					// partner lines and leaves kontoSeite on the side that the net and tax lines
					// below need.
					this.SammelkontenLaden();
					this.BelegArtSetzen();
					decimal gesamt = 0.00M;
					FiBuModul.BuchungPeriode aktPeriode = this.aktBuchung.AktPeriode;
					bool einkaufbeleg = BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp);
					FiBuModul.Steuerschlüssel aktStSchl;
					decimal[] differenz = new decimal[3];
					// Keyed by tax key ID. SummeNachSteuerschlüsseln collects the net amounts
					// actually posted, SummeArtikel collects the tax amounts posted, and the
					// rounding loop compares the two.
					System.Collections.Generic.Dictionary<int, decimal> SummeNachSteuerschlüsseln = new System.Collections.Generic.Dictionary<int, decimal>(3);
					System.Collections.Generic.Dictionary<int, decimal> SummeArtikel = new System.Collections.Generic.Dictionary<int, decimal>(3);
					System.Collections.Generic.Dictionary<int, decimal> HelperStSchl = new System.Collections.Generic.Dictionary<int, decimal>(3);
					// Nach Steuerschlüsseln in Belegwährung
					for (int i = 0; i < 3; i++)
					{
						aktStSchl = aktBeleg.Steuerschlüssel[i];
						if (aktStSchl != null)
						{
							HelperStSchl.Add(aktBeleg.Steuerschlüssel[i].ID, 0.00M);
							SummeNachSteuerschlüsseln.Add(aktBeleg.Steuerschlüssel[i].ID, 0.00M);
						}
					}
					// Every position's tax key must be one of the document's three keys; otherwise
					// the dictionary lookup throws, and that exception is not an
					// ApplicationException.
					foreach (IArtikelPosition pos in aktBeleg.ArtikelPositionen)
						HelperStSchl[pos.Steuerschlüssel.ID] += pos.GesamtPreisNetto;
					IBeleg curBeleg = aktBeleg.ArtikelPositionen[0].Beleg;
					// Kontrollrechnung für Buchungswährung erstellen, um Differenzen durch erneute Steuerberechnung
					// auszugleichen
					if (user.Mandant.Währung.ID != curBeleg.Währung.ID)
					{
						decimal kurs = aktBeleg.Kurs;
						for (int i = 0; i < 3; i++)
						{
							aktStSchl = aktBeleg.Steuerschlüssel[i];
							if (aktStSchl != null)
							{
								decimal alterGesamtNetto = HelperStSchl[aktStSchl.ID];
								decimal neuGesamtNetto = curBeleg.Wert_BW2MW(alterGesamtNetto, 2, null);
								decimal alterBruttoBetrag = Round(NettoSteuernAufschlagen(alterGesamtNetto, aktStSchl.Steuersatz));
								decimal neuBruttoBetrag = Round(NettoSteuernAufschlagen(neuGesamtNetto, aktStSchl.Steuersatz));
								differenz[i] = Math.Round(alterBruttoBetrag / kurs, 2) - neuBruttoBetrag;
							}
						}
					}
					// Posts one line per group for its net total. The cost centre and cost unit
					// receive the same amount, as expense for purchases or as revenue for sales;
					// that call requires the group's account to be a SachKonto.
					foreach (Zuordnung curZurodnung in this.BuchungListe)
					{
						string buchungstext = aktBuchung.BuchungText + ' ' + curZurodnung.ArtikelListe.Count + " Pos.";
						this.BuchungsvorgängeErstellen(curZurodnung.FiBuKonto, this.Personkonto, this.aktBuchung, curZurodnung.Kostenstelle, curZurodnung.Kostenträger, curZurodnung.Steuerschlüssel, curZurodnung.GesamtNettoWert, buchungstext);
						SummeNachSteuerschlüsseln[curZurodnung.Steuerschlüssel.ID] += curZurodnung.GesamtNettoWert;
						gesamt += curZurodnung.GesamtNettoWert;
						if (curZurodnung.Kostenstelle != null)
						{
							var KST = curZurodnung.Kostenstelle;
							if (einkaufbeleg)
								KST.UmsatzBuchen((SachKonto)curZurodnung.FiBuKonto, curZurodnung.GesamtNettoWert, 0, aktPeriode);
							else
								KST.UmsatzBuchen((SachKonto)curZurodnung.FiBuKonto, 0, curZurodnung.GesamtNettoWert, aktPeriode);
						}
						if (curZurodnung.Kostenträger != null)
						{
							var KTR = curZurodnung.Kostenträger;
							if (einkaufbeleg)
								KTR.UmsatzBuchen((SachKonto)curZurodnung.FiBuKonto, curZurodnung.GesamtNettoWert, 0, aktPeriode);
							else
								KTR.UmsatzBuchen((SachKonto)curZurodnung.FiBuKonto, 0, curZurodnung.GesamtNettoWert, aktPeriode);
						}
					}
					// Steuerbuchungen
					for (int i = 0; i < aktBeleg.Steuerschlüssel.Length; i++)
					{
						aktStSchl = aktBeleg.Steuerschlüssel[i];
						if (aktStSchl != null && aktBeleg.SteuerschlüsselSteuerBetrag[i] != 0.00M)
						{
							// Purchase tax goes to the input tax account. Sales tax goes to
							// MwStKonto under accrual taxation and to MwStNFKonto otherwise. Keys
							// with zero tax get no line.
							if (einkaufbeleg)
								BuchungsvorgängeErstellen(aktStSchl.VstKonto, Personkonto, aktBuchung, null, null, aktStSchl, aktBeleg.SteuerschlüsselSteuerBetrag[i], "VSt.aus " + aktBuchung.BuchungText);
							else
								BuchungsvorgängeErstellen(sollVersteuerung ? aktStSchl.MwStKonto : aktStSchl.MwStNFKonto, Personkonto, aktBuchung, null, null, aktStSchl, aktBeleg.SteuerschlüsselSteuerBetrag[i], "MwSt.aus " + aktBuchung.BuchungText);
							gesamt += aktBeleg.SteuerschlüsselSteuerBetrag[i];
							// SummeArtikel gets an entry only for keys with a nonzero tax amount;
							// the correction loop counts a missing key as tax 0.
							SummeArtikel[aktStSchl.ID] = aktBeleg.SteuerschlüsselSteuerBetrag[i];
						}
					}
					// Rundungsdifferenzen automatisch verbuchen
					decimal rundungsdifferenz = aktBuchung.Betrag - gesamt;
					decimal korrektur = 0; // Restbetrag im aktuellen Steuerschlüssel
					// Places the difference between the gross header amount and all posted net and
					// tax lines on a tax key whose tax stays unchanged when the difference is
					// added to its net sum. Example: net 100.00 at 19 %, tax 19.00, header 119.02,
					// posted 119.00, so the difference is 0.02. Since 100.02 × 0.19 = 19.0038
					// rounds to 19.00, the 0.02 goes to that key's revenue account.
					if (rundungsdifferenz != 0.00M)
					{
						// Instabile Barriere von 10 Durchläufen. Evtl, muss dieser Wert erhöht werden, warum ich ihn allerdings für
						// sinnvoll halte, ist folgendes: Treten zum Beispiel Rundungsprobleme mit 3 Steuerschlüsseln auf, kann nicht
						// immer der selbe Steuerschlüssel zurück kommen, solange noch nicht alles verbucht ist.
						for (int z = 0; z < 10; z++)
						{
							// The first key that fits takes the whole difference and ends the key
							// scan. If no key fits, 0.01 is moved into korrektur and the smaller
							// remainder is tried on the next pass.
							for (int i = 0; i < 3; i++)
							{
								aktStSchl = aktBeleg.Steuerschlüssel[i];
								if (aktStSchl != null)
								{
									decimal Berechnet = Round(((SummeNachSteuerschlüsseln[aktStSchl.ID] + rundungsdifferenz) * (aktStSchl.Steuersatz / 100.00M)), 2);
									if (Berechnet == (SummeArtikel.ContainsKey(aktStSchl.ID) ? SummeArtikel[aktStSchl.ID] : 0.00M))
									{
										// Falls negativ müssen Soll und Haben vertauscht werden
										if (rundungsdifferenz < 0)
											kontoSeite = kontoSeite == KontoSeite.Soll ? KontoSeite.Haben : KontoSeite.Soll;
										this.BuchungsvorgängeErstellen(einkaufbeleg ? aktStSchl.Kostenkonto : aktStSchl.Erlöskonto, this.Personkonto, this.aktBuchung, null, null, aktStSchl, Math.Abs(rundungsdifferenz), aktBuchung.BuchungText + " [Korr.]");
										SummeNachSteuerschlüsseln[aktStSchl.ID] += rundungsdifferenz;
										rundungsdifferenz = 0.00M;
										break;
									}
								}
							}
							// A remainder of exactly ±0.01 that fits no key ends the passes. After
							// a successful placement, a pending korrektur becomes the new
							// difference; with nothing pending, the loop ends. Example: 0.03 fits
							// nowhere and becomes 0.02 plus korrektur 0.01; if 0.02 fits, the next
							// pass tries the 0.01.
							if (rundungsdifferenz != 0.00M)
							{
								if (rundungsdifferenz > 0.01M)
								{
									rundungsdifferenz -= 0.01M;
									korrektur += 0.01M;
								}
								else if (rundungsdifferenz < -0.01M)
								{
									rundungsdifferenz += 0.01M;
									korrektur -= 0.01M;
								}
								else
									break;
							}
							else
							{
								if (korrektur == 0.00M)
									break;
								rundungsdifferenz = korrektur;
								korrektur = 0.00M;
							}
						}
					}
					// Whatever the passes could not place, including an unplaced korrektur, is
					// booked below on the counter account as [Ausgleich].
					rundungsdifferenz += korrektur;
					// Restbetrag für Ausgleich im Buchungskonto
					if (rundungsdifferenz != 0.00M)
					{
						// Falls negativ müssen Soll und Haben vertauscht werden
						if (rundungsdifferenz < 0)
							kontoSeite = kontoSeite == KontoSeite.Soll ? KontoSeite.Haben : KontoSeite.Soll;
						BuchungsvorgängeErstellen(BuchungKonto, Personkonto, aktBuchung, null, null, aktBuchung.AktStSchl, Math.Abs(rundungsdifferenz), aktBuchung.BuchungText + " [Ausgleich]");
					}

				}
				// The open item is created after all lines.
				this.OPzuBelegVerbuchen();
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Hier wird der Beleg einzeln gebucht, also nicht nach Kontonummern zusammengefaßt.
		/// </summary>
		public void BuchenEinzeln()
		{
			try
			{
				// Same order rule as in BuchenZusammengefasst: the collective accounts and the
				// gross partner lines come first and set kontoSeite for the lines below.
				this.SammelkontenLaden();
				this.BelegArtSetzen();
				bool einkaufbeleg = BelegeModul.BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp);
				decimal gesamt = 0.00M;
				FiBuModul.Steuerschlüssel aktStSchl;
				decimal[] differenz = new decimal[3];
				// All three dictionaries are keyed by tax key ID. SummeNachSteuerschlüsseln
				// collects the net amounts posted per position, steuerSchlüsselBetragPortioniert
				// holds each key's document tax amount, and SummeArtikel collects each key's
				// unconverted net total.
				System.Collections.Generic.Dictionary<int, decimal> SummeNachSteuerschlüsseln = new System.Collections.Generic.Dictionary<int, decimal>(3);
				System.Collections.Generic.Dictionary<int, decimal> steuerSchlüsselBetragPortioniert = new System.Collections.Generic.Dictionary<int, decimal>(3);
				System.Collections.Generic.Dictionary<int, decimal> SummeArtikel = new System.Collections.Generic.Dictionary<int, decimal>(3);
				for (int i = 0; i < 3; i++)
				{
					if (aktBeleg.Steuerschlüssel[i] != null)
					{
						SummeNachSteuerschlüsseln.Add(aktBeleg.Steuerschlüssel[i].ID, 0.00M);
						steuerSchlüsselBetragPortioniert[aktBeleg.Steuerschlüssel[i].ID] = aktBeleg.SteuerschlüsselSteuerBetrag[i];
						SummeArtikel.Add(aktBeleg.Steuerschlüssel[i].ID, 0.00M);
					}
				}
				foreach (IArtikelPosition pos in aktBeleg.ArtikelPositionen)
					SummeArtikel[pos.Steuerschlüssel.ID] += pos.GesamtPreisNetto;
				// Kontrollrechnung für Buchungswährung erstellen, um Differenzen durch erneute Steuerberechnungg
				// auszugleichen
				for (int i = 0; i < 3; i++)
				{
					aktStSchl = aktBeleg.Steuerschlüssel[i];
					if (aktStSchl != null)
					{
						// differenz[i] starts as the key's net total passed once through
						// Wert_BW2MW with two decimals. After the tax lines, the sum of the
						// per-position values is subtracted, leaving only the rounding gap.
						// Example: two positions giving 6.67 each against a total giving 13.33
						// leave -0.01.
						decimal alterGesamtNetto = SummeArtikel[aktStSchl.ID];
						decimal neuGesamtNetto = aktBeleg.ArtikelPositionen[0].Beleg.Wert_BW2MW(alterGesamtNetto, 2, null);
						differenz[i] = neuGesamtNetto;
					}
				}
				#region Artikelpositionen nach einzelnen Steuerschlüsseln und Konten zusammenfassen und buchen
				// Each position is posted on its own with the amount returned by Wert_BW2MW. A
				// position without its own account falls back to its tax key's cost account for
				// purchases or its revenue account for sales.
				foreach (IArtikelPosition pos in aktBeleg.ArtikelPositionen)
				{
					IBeleg curBeleg = pos.Beleg;
					decimal nettowertBelegWährung = curBeleg.Wert_BW2MW(pos.GesamtPreisNetto, 2, null);
					aktStSchl = pos.Steuerschlüssel;
					FiBuModul.IKontoInterface curKonto;
					if (pos.FiBuKonto == null)
					{
						if (einkaufbeleg)
							curKonto = aktStSchl.Kostenkonto;
						else
							curKonto = aktStSchl.Erlöskonto;
					}
					else
						curKonto = pos.FiBuKonto;
					this.BuchungsvorgängeErstellen(curKonto, this.Personkonto, this.aktBuchung, pos.Kostenstelle, pos.Kostenträger, aktStSchl, nettowertBelegWährung, aktBuchung.BuchungText);
					gesamt += nettowertBelegWährung;
					SummeNachSteuerschlüsseln[aktStSchl.ID] += nettowertBelegWährung;
					// Kostenstelle Kostenstellenumsatz buchen
					if (pos.Kostenstelle != null)
					{
						var KST = pos.Kostenstelle;
						if (einkaufbeleg)
							KST.UmsatzBuchen((SachKonto)curKonto, nettowertBelegWährung, 0, aktBuchung.AktPeriode);
						else
							KST.UmsatzBuchen((SachKonto)curKonto, 0, nettowertBelegWährung, aktBuchung.AktPeriode);
					}

					// Kostenträger Kostenträgerumsatz buchen
					if (pos.Kostenträger != null)
					{
						var KTR = pos.Kostenträger;
						if (einkaufbeleg)
							KTR.UmsatzBuchen((SachKonto)curKonto, nettowertBelegWährung, 0, aktBuchung.AktPeriode);
						else
							KTR.UmsatzBuchen((SachKonto)curKonto, 0, nettowertBelegWährung, aktBuchung.AktPeriode);
					}
				}

				#endregion Artikelpositionen nach einzelnen Steuerschlüsseln und Konten zusammenfassen und buchen
				// Steuerbuchungen
				for (int i = 0; i < aktBeleg.Steuerschlüssel.Length; i++)
				{
					aktStSchl = aktBeleg.Steuerschlüssel[i];
					// Only keys with a nonzero tax amount get a tax line and have their posted net
					// subtracted from differenz. For a key with zero tax, differenz keeps the full
					// total from above.
					if ((aktStSchl != null) && (aktBeleg.SteuerschlüsselSteuerBetrag[i] != 0.00M))
					{
						if (einkaufbeleg)
							this.BuchungsvorgängeErstellen(aktStSchl.VstKonto, this.Personkonto, this.aktBuchung, null, null, aktStSchl, aktBeleg.SteuerschlüsselSteuerBetrag[i], "VSt.aus " + aktBuchung.BuchungText);
						else
							this.BuchungsvorgängeErstellen(sollVersteuerung ? aktStSchl.MwStKonto : aktStSchl.MwStNFKonto, this.Personkonto, this.aktBuchung, null, null, aktStSchl, aktBeleg.SteuerschlüsselSteuerBetrag[i], "MwSt.aus " + aktBuchung.BuchungText);
						gesamt += aktBeleg.SteuerschlüsselSteuerBetrag[i];
						differenz[i] -= SummeNachSteuerschlüsseln[aktStSchl.ID];
					}
				}
				// Rundungsdifferenzen automatisch verbuchen
				decimal rundungsdifferenz = aktBuchung.Betrag - gesamt;
				// Corrections are tried for each key slot with a nonzero differenz. The amount is
				// booked on the key's cost or revenue account only if adding it keeps the computed
				// tax equal to the document tax; it is then subtracted from the overall
				// difference, and the scan stops once that reaches zero.
				if (rundungsdifferenz != 0.00M)
				{
					for (int i = 0; i < differenz.Length; i++)
					{
						aktStSchl = aktBeleg.Steuerschlüssel[i];
						if (differenz[i] != 0.00M)
						{
							decimal Berechnet = Round(((SummeNachSteuerschlüsseln[aktStSchl.ID] + differenz[i]) * (aktStSchl.Steuersatz / 100.00M)), 2);
							if (Berechnet == steuerSchlüsselBetragPortioniert[aktStSchl.ID])
							{
								// Falls negativ müssen Soll und Haben vertauscht werden
								if (differenz[i] < 0)
									kontoSeite = kontoSeite == KontoSeite.Soll ? KontoSeite.Haben : KontoSeite.Soll;
								this.BuchungsvorgängeErstellen(einkaufbeleg ? aktStSchl.Kostenkonto : aktStSchl.Erlöskonto, Personkonto, aktBuchung, null, null, aktStSchl, Math.Abs(differenz[i]), aktBuchung.BuchungText + " [Korr.]");
								rundungsdifferenz -= differenz[i];
								if (rundungsdifferenz == 0.00M)
									break;
							}
						}
					}
				}
				// Whatever remains is balanced on the counter account with its absolute value. A
				// negative amount toggles kontoSeite first.
				if (rundungsdifferenz != 0.00M)
				{
					// Falls negativ müssen Soll und Haben vertauscht werden
					if (rundungsdifferenz < 0)
						kontoSeite = kontoSeite == KontoSeite.Soll ? KontoSeite.Haben : KontoSeite.Soll;
					// Restbetrag für Ausgleich im Buchungskonto
					this.BuchungsvorgängeErstellen(this.BuchungKonto, this.Personkonto, aktBuchung, null, null, aktBuchung.AktStSchl, Math.Abs(rundungsdifferenz), aktBuchung.BuchungText + " [Ausgleich]");
				}
				this.OPzuBelegVerbuchen();
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Lädt die Sammelkonten aus den Parametern, die in der FiBu definiert sind.
		/// holt also das PK oder VB bzw. FG.
		/// </summary>
		void SammelkontenLaden()
		{
			// Only the collective account for the document's side is refreshed; the other field
			// keeps its value from an earlier document.
			if (BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp))
				this.Verbindlichkeiten = aktParameter.Verbindlichkeitenkonto;
			else
				this.Forderungen = aktParameter.Forderungenkonto;
		}

		/// <summary>
		/// Bestimmte Einstellungen hängen von der aktuellen Beleg-Art ab. Soll- oder Haben-Seite, Personenkonkto
		/// </summary>
		void BelegArtSetzen()
		{
			// For each type handled, two gross lines are posted against the counter account: one
			// on the partner account and one on the payables or receivables account, both on the
			// partner's side. kontoSeite is then switched to the opposite side for the following
			// lines. Example: a purchase invoice posts both lines on Haben and leaves Soll. Other
			// types post nothing and leave kontoSeite unchanged.
			if (BelegeModul.BelegTypen.IsEinkaufbeleg(aktBeleg.BelegTyp))
			{
				if ((aktBeleg.BelegTyp == BelegeModul.BelegTyp.Einkaufsrechnung) || (aktBeleg.BelegTyp == BelegeModul.BelegTyp.Einkaufsrechnung_Proforma))
				{
					this.kontoSeite = KontoSeite.Haben;
					this.BuchungsvorgängeErstellen(this.Personkonto, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.BuchungsvorgängeErstellen(this.Verbindlichkeiten, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.kontoSeite = KontoSeite.Soll;
				}
				else if (aktBeleg.BelegTyp == BelegTyp.Einkaufsgutschrift)
				{
					this.kontoSeite = KontoSeite.Soll;
					this.BuchungsvorgängeErstellen(this.Personkonto, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.BuchungsvorgängeErstellen(this.Verbindlichkeiten, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.kontoSeite = KontoSeite.Haben;
				}
			}
			else
			{
				if ((aktBeleg.BelegTyp == BelegTyp.Ausgangsrechnung) || (aktBeleg.BelegTyp == BelegTyp.Verkaufsrechnung_Proforma))
				{
					this.kontoSeite = KontoSeite.Soll;
					this.BuchungsvorgängeErstellen(this.Personkonto, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.BuchungsvorgängeErstellen(this.Forderungen, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.kontoSeite = KontoSeite.Haben;
				}
				else if (aktBeleg.BelegTyp == BelegTyp.Gutschrift)
				{
					this.kontoSeite = KontoSeite.Haben;
					this.BuchungsvorgängeErstellen(this.Personkonto, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.BuchungsvorgängeErstellen(this.Forderungen, this.BuchungKonto, this.aktBuchung, null, null, this.aktBuchung.AktStSchl, this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag, this.aktBuchung.BuchungText);
					this.kontoSeite = KontoSeite.Soll;
				}
			}
		}

		/// <summary>
		/// Der Wrapper zum Erstellen eines einfachen Buchungsvorganges.
		/// </summary>
		/// <param name="KontoSoll">Sollkonto</param>
		/// <param name="KontoHaben">Habenkonto</param>
		/// <param name="aktBuchung">Aktueller Buchungskopf</param>
		/// <param name="kst">optionale Kostenstelle</param>
		/// <param name="ktr">optionaler Kostenträger</param>
		/// <param name="stschl">optionaler Steuerschlüssel</param>
		/// <param name="betrag">Buchungsbetrag</param>
		/// <param name="Buchungstext">Buchungstext</param>
		void BuchungsvorgängeErstellen(FiBuModul.IKontoInterface KontoSoll, FiBuModul.IKontoInterface KontoHaben, BuchungModul.Standardbuchung aktBuchung, FiBuModul.Kostenstelle kst, FiBuModul.Kostenstelle ktr, FiBuModul.Steuerschlüssel stschl, decimal betrag, string Buchungstext)
		{
			try
			{
				// The new Buchungsvorgang is not kept here, so the posting happens only through
				// what its constructor does with aktBuchung. The side is read from kontoSeite at
				// call time, which is why callers set or toggle it beforehand.
				new BuchungModul.Buchungsvorgang(aktBuchung, KontoSoll, KontoHaben, betrag, this.kontoSeite, kst, ktr, stschl, Buchungstext);
			}
			catch (ApplicationException ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Hier wird ggf. ein neuer Offener Posten erstellt und der war in der Buchung belegt.
		/// </summary>
		void OPzuBelegVerbuchen()
		{
			BuchungModul.OffenePosten newOP;
			// The open item is opened on the partner's supplier or customer account, looked up by
			// partner number, not on Personkonto.
			if (BelegeModul.BelegTypen.IsEinkaufbeleg(this.aktBeleg.BelegTyp))
			{
				// Geschäftspartnerkonto holen:
				FiBuModul.IKontoInterface Gp = FiBuModul.KontoFactory.CreateKonto(this.user, this.aktBeleg.Geschäftspartner.Nummer, KontoArt.Lieferant);
				newOP = new BuchungModul.OffenePosten(this.user, this.aktBuchung, Gp);

				// Purchase invoices and purchase pro forma invoices carry the gross amount on
				// Haben, and purchase credit notes on Soll. Any other type becomes a transfer with
				// no amount set here.
				if (aktBeleg.BelegTyp == BelegeModul.BelegTyp.Einkaufsrechnung)
				{
					newOP.OffenerPostenTyp = OPTyp.Rechnung;
					newOP.UmsatzHaben = this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag;
				}
				else if (aktBeleg.BelegTyp == BelegTyp.Einkaufsgutschrift)
				{
					newOP.OffenerPostenTyp = OPTyp.Gutschrift;
					newOP.UmsatzSoll = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag;
				}
				else if (aktBeleg.BelegTyp == BelegeModul.BelegTyp.Einkaufsrechnung_Proforma)
				{
					newOP.OffenerPostenTyp = OPTyp.ProformaRechnung;
					newOP.UmsatzHaben = this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag;
				}
				else
					newOP.OffenerPostenTyp = OPTyp.Umbuchung;
			}
			else
			{
				// Geschäftspartnerkonto holen:
				FiBuModul.IKontoInterface Gp = FiBuModul.KontoFactory.CreateKonto(this.user, this.aktBeleg.Geschäftspartner.Nummer, KontoArt.Kunde);
				newOP = new BuchungModul.OffenePosten(this.user, this.aktBuchung, Gp);
				// Sales invoices and sales pro forma invoices carry the gross amount on Soll, and
				// credit notes on Haben. Any other type becomes a transfer with no amount set
				// here.
				if (this.aktBeleg.BelegTyp == BelegTyp.Ausgangsrechnung)
				{
					newOP.OffenerPostenTyp = OPTyp.Rechnung;
					newOP.UmsatzSoll = this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag;
				}
				else if (this.aktBeleg.BelegTyp == BelegTyp.Gutschrift)
				{
					newOP.OffenerPostenTyp = OPTyp.Gutschrift;
					newOP.UmsatzHaben = this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag;
				}
				else if (this.aktBeleg.BelegTyp == BelegTyp.Verkaufsrechnung_Proforma)
				{
					newOP.OffenerPostenTyp = OPTyp.ProformaRechnung;
					newOP.UmsatzSoll = this.aktBeleg.NettoGesamtWert + this.aktBeleg.SteuerBetrag;
				}
				else
					newOP.OffenerPostenTyp = OPTyp.Umbuchung;
			}
			// Allgemeine Daten des OP
			newOP.Zahlungsbedingung = this.aktBeleg.Zahlungsbedingung;
			newOP.ZahlungsArt = this.aktBeleg.Zahlungsart;
			newOP.BelegNr1 = this.aktBeleg.BelegNummer.ToString();
			newOP.BelegNr2 = this.aktBeleg.BelegNummer2.ToString();
			newOP.Kurs = this.aktBeleg.Kurs;
			newOP.Währung = this.aktBeleg.Währung;
			// The discount dates are derived from the payment terms and the document's due date
			// before the discount amounts are set. OPVerbuchen stores the item last.
			newOP.SkontoDatumAbweichendFällig(this.aktBeleg.Zahlungsbedingung, this.aktBeleg.FälligkeitsDatum.Date);
			newOP.SkontoBetrag1 = this.aktBeleg.Skontobetrag1;
			newOP.SkontoBetrag2 = this.aktBeleg.Skontobetrag2;
			newOP.OPVerbuchen();
		}
		/// <summary>
		/// Hier wird die Artikelpositionenliste des aktuellen Beleg's nach Konto, Steuerschlüssel und
		/// Kosten-/Kostenträger zusammengefaßt
		/// </summary>
		public void ArtikelzuBuchungListe()
		{
			bool schon_vorhanden = false;
			// The list is rebuilt from scratch for each document, so groups from an earlier
			// document do not carry over.
			BuchungListe.Clear();
			int i;
			foreach (BelegeModul.IArtikelPosition curPos in aktBeleg.ArtikelPositionen)
			{
				i = 0;
				if (!(BuchungListe.Count > 0))
				{
					// The first position always opens the first group.
					this.aktZuordnung = new Zuordnung(curPos);
					BuchungListe.Add(aktZuordnung);
				}
				else
				{
					// Suchen, ob in BuchungListe die Position schon vorhanden ist. Wenn ja > Pos. hinzufügen
					// Nur Zwischensummenbuchungsart
					while (i <= BuchungListe.Count)
					{
						foreach (Zuordnung curZuordnung in BuchungListe)
						{
							// A position joins a group when the accounts match and the tax key,
							// cost centre and cost unit also match. Accounts match when the
							// group's account equals the position's own account, or when the
							// position has none and the group's account is its tax key's cost or
							// revenue account.
							if ((curPos.FiBuKonto == null && (Vergleich((IDatabaseRow)curZuordnung.FiBuKonto, (IDatabaseRow)curPos.Steuerschlüssel.Kostenkonto) || Vergleich((IDatabaseRow)curZuordnung.FiBuKonto, (IDatabaseRow)curPos.Steuerschlüssel.Erlöskonto))) || Vergleich((IDatabaseRow)curZuordnung.FiBuKonto, (IDatabaseRow)curPos.FiBuKonto))
							{
								if ((Vergleich((IDatabaseRow)curZuordnung.Steuerschlüssel, (IDatabaseRow)curPos.Steuerschlüssel)) && (Vergleich((IDatabaseRow)curZuordnung.Kostenstelle, (IDatabaseRow)curPos.Kostenstelle)) && (Vergleich((IDatabaseRow)curZuordnung.Kostenträger, (IDatabaseRow)curPos.Kostenträger)))
								{
									schon_vorhanden = true;
									this.aktZuordnung = curZuordnung;
									break;
								}
							}
							// Each non-matching group resets the flag. A match leaves the loop
							// before reaching this line, so the flag is true only right after a
							// hit.
							schon_vorhanden = false;
							i++;
						}
						if (schon_vorhanden)
						{
							i = BuchungListe.Count;
							break;
						}
					}
					if (schon_vorhanden)
					{
						// A matched position is added to the group's item list and passed to
						// Add_THIS together with its document.
						this.aktZuordnung.ArtikelListe.Add(curPos);
						aktZuordnung.Add_THIS(curPos.Beleg, curPos);
					}
					else
					{
						this.aktZuordnung = new Zuordnung(curPos);
						BuchungListe.Add(aktZuordnung);
					}
				} // if
			}
			// With a single group, its total is replaced by the document's net total, so the one
			// net line equals the document value.
			if (BuchungListe.Count == 1)
				aktZuordnung.GesamtNettoWert = aktBeleg.NettoGesamtWert;
		}
		/// <summary>
		/// Hier wird für alle Monate bis zum inkl. jetzigem Monat alle Belege verbucht.
		/// </summary>
		/// <param name="wawiBereich">WindowsControlLibrary.WaWiBereich; Verkauf oder Einkauf Parameter</param>
		public void AlleBelegeVerbuchen(WindowsControlLibrary.WaWiBereich wawiBereich)
		{
			System.Collections.IList BelegListe = new System.Collections.ArrayList();
			System.Collections.IList VerbuchteBelegListe = new System.Collections.ArrayList();
			string sqlBelegSuche = "";
			if (wawiBereich == WindowsControlLibrary.WaWiBereich.Einkauf)
			{
				// Selects unposted, booked invoices and credit notes whose dateAusgang falls in
				// the session period's month and year. Unless NullBelegeVerbuchen is set,
				// documents with a gross total of zero are excluded.
				sqlBelegSuche = "select BelegID from EinkaufBeleg  where bverbucht = 0 and bGebucht = 1 and ( BelegTyp=" + (int)BelegTyp.Einkaufsrechnung + " or BelegTyp=" + (int)BelegTyp.Einkaufsgutschrift + ") and MONTH(dateAusgang)=" + aktSitzung.AktPeriode.Monat + " and YEAR(dateAusgang) = " + aktSitzung.AktPeriode.Jahr;
				if (!FiBuParameter.GetFibuParameter(Benutzerverwaltung.User.Current).NullBelegeVerbuchen)
					sqlBelegSuche += " and fpGesamtwert+fpSteuerBetrag <> 0";
			}
			if (wawiBereich == WindowsControlLibrary.WaWiBereich.Verkauf)
			{
				sqlBelegSuche = "select BelegID from EinkaufBeleg where bverbucht = 0 and bGebucht = 1 and (BelegTyp=" + (int)BelegTyp.Ausgangsrechnung + " or BelegTyp=" + (int)BelegTyp.Gutschrift + ") and MONTH(dateAusgang)=" + aktSitzung.AktPeriode.Monat + " and YEAR(dateAusgang) = " + aktSitzung.AktPeriode.Jahr;
				if (!FiBuParameter.GetFibuParameter(Benutzerverwaltung.User.Current).NullBelegeVerbuchen)
					sqlBelegSuche += " and fpGesamtwert+fpSteuerBetrag <> 0";
			}

			BelegListe = dbConn.getSingleColumn(sqlBelegSuche);
			// An empty result raises an ApplicationException naming the month and year.
			if (BelegListe.Count == 0)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Keine zu buchenden Belege für den Zeitraum ({0} / {1}) vorhanden!", new object[2] { aktSitzung.AktPeriode.Monat, aktSitzung.AktPeriode.Jahr }));
			// Each element is read as a string and parsed as an integer ID. The document lock is
			// taken here and again inside VerbuchenEinzelbeleg, and it is released in both places.
			foreach (string belID in BelegListe)
			{
				try
				{
					// Den Beleg erzeugen...
					this.aktBeleg = BelegeModul.Belege.BelegLaden(this.user, int.Parse(belID));
					((WindowsControlLibrary.ILockableDatensatz)aktBeleg).QueryEditmode();
					// Buchvorgang umsetzen
					this.VerbuchenEinzelbeleg(this.aktBeleg);
					VerbuchteBelegListe.Add(aktBeleg.BelegNummer);
				}
				catch (ApplicationException ex)
				{
					// The first business error ends the run. Documents posted before it stay
					// committed, because each one has its own transaction.
					throw ex;
				}
				finally
				{
					((WindowsControlLibrary.ILockableDatensatz)aktBeleg).LeaveEditmode();
				}
			}
		}
		/// <summary>
		/// Enthält eine Liste aller nicht gebuchten und noch nicht verbuchten Belegen.
		/// </summary>
		public static System.Collections.IList AlleBelege()
		{
			// Static, so it uses the current user's connection instead of an instance. It returns
			// the IDs of all unposted, booked documents of the six listed types, regardless of
			// period; this includes the pro forma types that VerbuchenEinzelbeleg rejects.
			System.Collections.IList belegListe = new System.Collections.ArrayList();
			string sqlBelegSuche = "SELECT BelegID FROM EinkaufBeleg WHERE bVerbucht=0 AND bGebucht=1 AND (BelegTyp=" + (int)BelegTyp.Ausgangsrechnung + " OR BelegTyp=" + (int)BelegTyp.Einkaufsrechnung + " OR BelegTyp=" + (int)BelegTyp.Gutschrift + " OR BelegTyp=" + (int)BelegTyp.Einkaufsgutschrift + " OR BelegTyp=" + (int)BelegTyp.Einkaufsrechnung_Proforma + " OR BelegTyp=" + (int)BelegTyp.Verkaufsrechnung_Proforma + ")";
			WindowsControlLibrary.DB_Connection dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
			belegListe = dbConn.getSingleColumn(sqlBelegSuche);
			return belegListe;
		}
	}
}
