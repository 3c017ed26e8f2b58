using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BuchungModul;
using System.Data;
using WindowsControlLibrary;
using Benutzerverwaltung;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace BuchungModul
{
    /// <summary>
    /// Dient zur Verwaltung der Wiederkehrenden Buchungen
    /// </summary>
	public class WiederkehrendeBuchung
	{
		#region Variablen
		private bool isnew ;//Merkt ob die Buchung schon gespeichert wurde
		public DateTime Anfang ;
		private Standardbuchung aktBuchung ;
		public bool SollBesteuerung ;
		public int wdhZahlbedingungID ; //Zahlungsbedingung der Buchung, wird dann beim erzeugen der Buchung zugeordnet
		#region Konstruktoren
        /// <summary>
        /// Löchlicher Konstruktor
        /// </summary>
        /// <param name="user">Der Benutzer</param>
        /// <param name="aktBuchung">Die Buchung aus der Siese gespeichert werden soll</param>
        /// <param name="Konten">Die aufgeteilten Konten (falls vorhanden)</param>
		public WiederkehrendeBuchung(User user, Standardbuchung aktBuchung, IList Konten)
		{
			this.user = user ;
			dbConn = user.Datenbankverbindung ;
			Anfang = dbConn.GetDate();
			this.aktBuchung = aktBuchung ;
			isnew = true; //Neuer Datensatz
			this.Konten = Konten;
		}
		#endregion
		#endregion
		public bool IsNew{get {return isnew;}}
		private User user = null ;
        /// <summary>
        /// Die Datenbankverbindung
        /// </summary>
		private DB_Connection dbConn ;//die Datenbankverbindung
        /// <summary>
        /// Die Konten die im splitplan eingegeben wurden (fals keins aufgeteilt wurde dann ist es null)
        /// </summary>
		private IList Konten;
		private int id;
        /// <summary>
        /// ID der Wiederkehrenden Buchung
        /// </summary>
		public int ID
		{
			get{return id;}
			set{id = value;}	
		}

        /// <summary>
        /// Speichert die Wk. Buchung in der DB (falls sie noch nicht gespeichert wird)
        /// </summary>
		public void Save()
		{
			try
			{
				//neue WKBuchung erzeugen					
				if (isnew)
				{
					// Three tax keys, rates and amounts are read by index 0 to 2, so each array
					// needs at least three entries. dateAnfang takes Anfang, which starts as the
					// database date.
					id = dbConn.InsertValues_ID("WiederkehrendeBuchung",
                                                new Parameter("UrsprungBuchungID", aktBuchung.ID),
												new Parameter("KontoSoll",aktBuchung.KontoSoll.KontoNr),
												new Parameter("eKontoArtSoll",aktBuchung.KontoSoll.KontoArt),
												new Parameter("KontoHaben",aktBuchung.KontoHaben.KontoNr),
												new Parameter("eKontoArtHaben",aktBuchung.KontoHaben.KontoArt), 
												new Parameter("fpBetrag", aktBuchung.Betrag), 
												new Parameter("dateaktDatum", user.Datenbankverbindung.GetDate().Date), 
												new Parameter("dateBelegDatum", aktBuchung.Belegdatum),
												new Parameter("aBuchungText", aktBuchung.BuchungText), 
												new Parameter("eHerkunft", aktBuchung.Herkunft), 
												new Parameter("aBelegNr1", aktBuchung.Belegnummer1), 
												new Parameter("aBelegNr2", aktBuchung.Belegnummer2), 
												new Parameter("bSollBesteuerung", SollBesteuerung),
                                                new Parameter("baufgeteilt", aktBuchung.Aufteilen),
                                                new Parameter("zahlungsbedingungID", wdhZahlbedingungID),
                                                new Parameter("dateAnfang", Anfang),
                                                new Parameter("dateEnde", aktBuchung.DatumletzteBuchung),
                                                new Parameter("bOhneEnde", aktBuchung.OhneEndZeitpunkt),
                                                new Parameter("eStapelKennzeichen ",StapelKennzeichenTyp.ungebucht),
                                                new Parameter("SteuerschluesselID1",aktBuchung.Steuerschlüssel[0]),
                                                new Parameter("SteuerschluesselID2",aktBuchung.Steuerschlüssel[1]),
                                                new Parameter("SteuerschluesselID3",aktBuchung.Steuerschlüssel[2]),
                                                new Parameter("fpSteuersatz1",aktBuchung.Steuersatz[0]),
                                                new Parameter("fpSteuersatz2",aktBuchung.Steuersatz[1]),
                                                new Parameter("fpSteuersatz3",aktBuchung.Steuersatz[2]),
                                                new Parameter("fpSteuerBetrag1",aktBuchung.SteuerBetrag[0]),
                                                new Parameter("fpSteuerBetrag2",aktBuchung.SteuerBetrag[1]),
                                                new Parameter("fpSteuerBetrag3",aktBuchung.SteuerBetrag[2]),
                                                new Parameter("AnzahlWiederholung", aktBuchung.AnzWiederholungen));
					// The split rows are written only after the insert above, because they
					// reference this.ID, which InsertValues_ID has just assigned.
					if(aktBuchung.Aufteilen)
					{
						AufgeteilteKontenSpeichern();
					}
					// Cleared last, so Save writes nothing on a second call and
					// AufgeteilteKontenSpeichern must run while it is still true.
					isnew = false ;
				}
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is caught here; other exceptions pass without the
				// rollback.
				dbConn.Rollback();
				throw new ApplicationException(ex.Message,ex);
			}
		}

        private void AufgeteilteKontenSpeichern()
        {
            // Only reached from Save while isnew is true; any other call throws below.
            if (isnew)
            {
                int kostenstellenId;
                int kostenträgerId;
                foreach (Hilfskonto hilfskonto in Konten)
                {
                    // -1 marks a missing cost centre or cost object and is passed through IntToDB
                    // for the column.
                    kostenstellenId = hilfskonto.Kostenstelle == null ? -1 : hilfskonto.Kostenstelle.ID;
                    kostenträgerId = hilfskonto.Kostenträger == null ? -1 : hilfskonto.Kostenträger.ID;
                    // WKSachkonto einfügen
                    dbConn.InsertValues_ID("WKSachkonto",
                                                new Parameter("WKBuchungID", this.ID),
                                                new Parameter("SachKontoId", hilfskonto.Konto.KontoNr),
                                                new Parameter("KostenstelleID",DB_Connection.IntToDB(kostenstellenId)),
                                                new Parameter("KostentraegerID",DB_Connection.IntToDB(kostenträgerId)),
                                                new Parameter("SteuerschluesselID", hilfskonto.Steuerschlüssel.ID),
                                                new Parameter("fpBetrag", hilfskonto.Betrag));
                }
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Update bzw. Ändern muss noch implementiert werden!"));
            }
        }

        /// <summary>
        /// Löscht eine Wk. Buchung aus der DB
        /// </summary>
        /// <param name="aktBuchung">Die Wk. Buchung</param>
		public static void Löschen(Standardbuchung aktBuchung)
		{
			bool AufgeteiltFlag;
            int wkBuchungID;
			DB_Connection dbConn = User.Current.Datenbankverbindung;

			try
			{
                // schaue von welcher Buchung die Wk. ist
			    using(IDataReaderEx r2 = dbConn.getResultReaderEx("select * from WiederkehrendeBuchung where UrsprungBuchungID = " + aktBuchung.ID))
			    {				

                    // With no row the method throws before BeginTransaction, and the catch below
                    // still calls Rollback.
                    if(!r2.Read())
                    {
                        throw new ApplicationException(Sprachtools.Translate("Keine wiederkehrenden Buchungen vorhanden"));
                    }
				
                    // Only the first matching row is read; the delete further down removes every
                    // row with this UrsprungBuchungID, while split rows go only for the first ID
                    // found.
                    AufgeteiltFlag = r2.GetBoolean("bAufgeteilt");
                    wkBuchungID = r2.GetInt32("ID");
			    }

				// falls aufgeteilt => lösche die Konten
				dbConn.BeginTransaction();
				
				// Split rows go before the main row, inside one transaction, so a failure undoes
				// both deletes.
				if (AufgeteiltFlag)
				{
                    dbConn.nonquery("delete from WKSachkonto where WKBuchungID =" + wkBuchungID);
				}

				// jetzt lösche die eigentliche Buchung
				dbConn.nonquery("delete from WiederkehrendeBuchung where UrsprungBuchungID = " + aktBuchung.ID);
				dbConn.Commit();
			}
			catch (Exception ex)
			{
				dbConn.Rollback();
				// Any error, including the missing-row case, is rewrapped with a translated
				// message.
				throw new ApplicationException(Sprachtools.Translate("Löschen der periodisch wiederkehrenden Buchung nicht erfolgreich!{0}", ex));
			}           
		}
    }
}
