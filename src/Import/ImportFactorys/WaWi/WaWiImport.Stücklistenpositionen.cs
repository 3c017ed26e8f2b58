/*
 * Imports bill-of-material positions from the two WaWi dataset tables into Stückliste records.
 * Each row runs in its own database transaction: a failure rolls that row back, writes a line to
 * StücklistenPos.log and the loop moves on. Both import methods return that log's file name. The
 * plain import writes position fields from the row, then Update_Stückliste recomputes the list's
 * net and purchase totals. The catalog import resolves supplier and catalog article first, uses
 * PositionenLaden's table to pick a position, and adjusts the list totals by the change. Processed
 * rows are removed from the dataset table as the loop goes.
 */
using System;
using System.Text;

namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        #region Stücklistenposition

        #region StücklistenPositionen Build In

        #region Konstruktor
        /// <summary>
        /// Walks StücklistenPositionen and builds a position for each row under the Stückliste
        /// named by its Stücklistennummer, creating the list when it is not found. Consecutive rows
        /// for the same list reuse the loaded object. Returns the log file name, whether or not
        /// rows failed.
        /// </summary>
        public static string ImportStücklistenPositionen(DataSetKlassen.WaWi.WaWiDataSet wawiDS)
	{
		string datei = "";

		// Every row error is appended here, with its list and position number when they can be
		// read, and the file is closed once after the loop.
		Fehlerdatei fehlerdatei = (new Fehlerdatei("StücklistenPos.log"));
		
        DataSetKlassen.WaWi.WaWiDataSet.StücklistenPositionenRow row;
		StücklistenModul.StücklistenPosition pos = null;

		StücklistenModul.Stückliste letzteStückliste = null;

		int count=0;
        // Captured before the loop because rows are deleted while it runs, so Rows.Count shrinks
        // toward zero.
        int gesamtZeilenAnzahl = wawiDS.StücklistenPositionen.Rows.Count;

		// Event caching starts here and ends after the loop with EndCacheEvents, so both calls
		// must stay paired around the whole import.
		WindowsControlLibrary.FenvitoEvents.BeginCacheEvents();
		WindowsControlLibrary.ProgressDialog3 dialog = new WindowsControlLibrary.ProgressDialog3();
		dialog.SetMaximum(gesamtZeilenAnzahl);
		dialog.Show();
                
		for (int i=0; i < wawiDS.StücklistenPositionen.Rows.Count; i++) {
			row = (DataSetKlassen.WaWi.WaWiDataSet.StücklistenPositionenRow) wawiDS.StücklistenPositionen.Rows[i];
			dialog.Text = Fenvito.Globalization.Sprachtools.Translate("Stücklistenpositionen erstellen: {0} von {1}", count, gesamtZeilenAnzahl);
			dialog.Increment(1);
            dialog.Select();
            dialog.Refresh();
			// count is incremented after the dialog text is set, so the first row shows as 0 of
			// the total.
			count += 1;
			
			pos = null;
			
			//					Stückliste holen
			Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
			try {
				// A missing list or position number aborts only this row, through the catch below,
				// which logs and rolls back.
				if(row.IsStücklistennummerNull()){
					throw(new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Sie müssen eine Stücklistennummer angeben")));
				}
				
				if(row.IsPositionsnummerNull()){
					throw(new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Sie müssen eine Positionsnummer angeben")));
				}
				
				using (WindowsControlLibrary.IDataReaderEx thisReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select StuecklistenID from stuecklisten where aNummer='" + WindowsControlLibrary.DbTools.Escape(row.Stücklistennummer) + "'", new WindowsControlLibrary.Parameter[0]))
				{
					if(thisReader.Read())
					{
						// Reloads the list only when the found ID differs from the one already
						// held, so rows grouped by list share a single instance.
						if(letzteStückliste == null || letzteStückliste.ID != thisReader.GetInt32("StuecklistenID"))
							letzteStückliste = new StücklistenModul.Stückliste(Benutzerverwaltung.User.Current.Datenbankverbindung, thisReader.GetInt32("StuecklistenID"));
					}
					else
					{
						// No list with this number exists, so an empty one is created and saved
						// under the row's number, with its long-text ID set to 0.
						letzteStückliste = new StücklistenModul.Stückliste(Benutzerverwaltung.User.Current.Datenbankverbindung);
						letzteStückliste.SL_LangtextID = 0;
						letzteStückliste.SL_Nummer = row.Stücklistennummer;
						letzteStückliste.Save();
					}
				}
				
				pos = new StücklistenModul.StücklistenPosition(letzteStückliste);
				pos.SetInitValues(false);
				// Starts from the list's sales tax key, which the row's own key may override
				// further down.
				pos.StSchl_VK = letzteStückliste.SL_StSchl_VK;
				
				// Positionsnummer setzen
				pos.Position=row.Positionsnummer;
				
				// Positionsart bestimmen
				if(!row.IsPositionsartNull()){
					// Matching ignores case. An Artikel match falls into the final else and stays
					// Artikel, and an unknown or empty kind also becomes Artikel.
					if(row.Positionsart.ToUpper()==BelegeModul.PositionsTyp.Artikel.ToString().ToUpper()){
						pos.Art=BelegeModul.PositionsTyp.Artikel;
					}
					if(row.Positionsart.ToUpper()==BelegeModul.PositionsTyp.Text.ToString().ToUpper()){
						pos.Art=BelegeModul.PositionsTyp.Text;
						
					}
					else if(row.Positionsart.ToUpper()==BelegeModul.PositionsTyp.Überschrift.ToString().ToUpper()){
						pos.Art=BelegeModul.PositionsTyp.Überschrift;
					}
					else{
						pos.Art=BelegeModul.PositionsTyp.Artikel;
					}
				}
				else{
					pos.Art=BelegeModul.PositionsTyp.Artikel;
				}

                //Artikelnummer
                pos.Artikelnummer = "";

				// A known article number fills ID, name and description from the varianten row. An
				// unknown number sets ArtikelID to -1, uses the number as the name and leaves
				// Artikelnummer empty.
				if (!row.IsArtikelnummerNull()){
					using (WindowsControlLibrary.IDataReaderEx artikelReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenid,abez,abeschr FROM varianten WHERE aartikelnummer='" + WindowsControlLibrary.DbTools.Escape(row.Artikelnummer) + "'", new WindowsControlLibrary.Parameter[0]))
					{
						if(artikelReader.Read()){
							// Artikel
							pos.ArtikelID = artikelReader.GetInt32("variantenid");
							pos.Bezeichnung = artikelReader.GetString("abez");
							pos.Beschreibung = artikelReader.GetString("abeschr");
							pos.Artikelnummer = row.Artikelnummer;
						}
						else{
							pos.ArtikelID = -1;
							pos.Bezeichnung = row.Artikelnummer;
						}
					}
				}
				
				// Variante
				if(!row.IsBezeichnungNull()){
					// A row name overrides any name taken from the article lookup.
					pos.Bezeichnung=row.Bezeichnung;
				}
				
				
				// Bezeichnung merken
				pos.Beschreibung = "";
				if(!row.IsBezeichnung2Null()){
					pos.Beschreibung=row.Bezeichnung2;
				}
						
				
				if(!row.IsBeschreibungNull()){
					if(pos.Beschreibung==""){
						pos.Beschreibung=row.Beschreibung;
					}else{
						pos.Beschreibung+=row.Beschreibung;
					}
				}
				if(!row.IsBeschreibung2Null()){
					pos.Beschreibung2=row.Beschreibung2;
				}
				
				
				// Menge
				if(!row.IsMengeNull()){
					pos.Menge=row.Menge;
				}
				
				// Einheit
				if(!row.IsEinheitNull()){
					// Only the exact lowercase "m" becomes "Meter"; any other unit is copied as
					// given.
					if(row.Einheit!="m"){
						pos.Einheit=row.Einheit;
					}else{
						pos.Einheit="Meter";
					}
				}		
				
				// Einzelpreis
				if(!row.IsEinzelpreisNull()){
					pos.Einzelpreis=row.Einzelpreis;
				}
				
				// EK-Preis
				if(!row.IsEinkaufspreisNull()){
					pos.EkPreis=row.Einkaufspreis;
				}
				
				
				// Rabatt
				if(!row.IsRabattNull()){
                    // Clamped to 0..100, so 150 becomes 100 and -5 becomes 0. A missing discount
                    // is 0.
                    pos.Rabatt = Math.Min(100, Math.Max(0, row.Rabatt));
				}else{
					pos.Rabatt=0;
				}
				
				// Gesamtpreis
				//netto nur bei hauptkomponenten setzen
				if(!row.IsGesamtpreisNull() && row.Gesamtpreis!=0){
					pos.Gesamtpreis=row.Gesamtpreis;
				}else{
					pos.Gesamtpreis=(pos.Einzelpreis*pos.Menge)*(1-pos.Rabatt *(decimal).01);
				}
				
				// Kostenstelle
				try{
					if(!row.IsKostenstellennummerNull()){
						pos.KostenstelleID=KostenstelleIDFinden(row.Kostenstellennummer, FiBuModul.KstKtrTyp.Kostenstelle);
					}
				} catch(Exception){}
				
				// Kostenträger
				try{
					if(!row.IsKostenträgernummerNull()){
						pos.KostentraegerID=KostenstelleIDFinden(row.Kostenträgernummer, FiBuModul.KstKtrTyp.Kostenträger);
					}
				} catch(Exception){}
				
				// Steuerschlüssel Verkauf
				if(!row.IsSteuerschlüssel_VerkaufNull()){
					pos.StSchl_VK=row.Steuerschlüssel_Verkauf;
				}
				
				// The list enters edit mode before its totals are recomputed and saved. The
				// finally block leaves edit mode even when this row failed.
				letzteStückliste.QueryEditmode();
				Update_Stückliste(letzteStückliste);
				letzteStückliste.Save();
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			} catch(Exception exs){
				try{
					// Reading the row fields can itself throw, so a generic message is logged in
					// that case.
					fehlerdatei.Hinzufügen("Stücklistennummer: " + row.Stücklistennummer + " Positionsnummer: " + row.Positionsnummer + "|" + exs.Message);
				}catch(Exception){
					fehlerdatei.Hinzufügen("Stücklistennummer und Positionsnummer nicht bekannt|" + exs.Message);
				}
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
			}
            finally { 
                // Rows are removed in the finally block, so each row leaves the table whether it
                // succeeded or failed. Decrementing i keeps the next row at the same index.
                if(letzteStückliste != null)
                    letzteStückliste.LeaveEditmode();
                wawiDS.StücklistenPositionen.Rows.RemoveAt(i);
                i--;
            }
            
			// An abort leaves every unprocessed row in the dataset table.
			if(dialog.Aborted){
				dialog.Close();
				fehlerdatei.Hinzufügen("Import durch Nutzer abgebrochen");
				break;
			}
        }

        WindowsControlLibrary.FenvitoEvents.EndCacheEvents(null);
		if (dialog != null)
		{
			dialog.CloseDialog(false);
		}

		fehlerdatei.DateiAbschließen();
		
		datei="StücklistenPos.log";

		return datei;
	}

	/// <summary>
	/// Recomputes SL_Netto and SL_EkPreis by scanning every position of the list. Heading positions
	/// and all kinds other than article, sub-list and text are skipped.
	/// </summary>
	private static void Update_Stückliste(StücklistenModul.Stückliste stklst)
	{
		// The cursor position is read before the scan moves it with First and Next.
		int _Cursor = stklst.DataTable.Cursor;
		StücklistenModul.StücklistenPosition pos;
		//Nettowert zusammenrechnen
		decimal netto = 0;
		decimal ekpreis = 0;
		
		stklst.DataTable.First();
		while(!stklst.DataTable.EOF){
			pos=stklst.Current;
			
			// Netto und EK_Preis bestimmen f. Pos Typ Artikel, Stückliste, Text
			if(pos.Art==BelegeModul.PositionsTyp.Artikel
				|| pos.Art==BelegeModul.PositionsTyp.Stückliste
				|| pos.Art==BelegeModul.PositionsTyp.Text){

				// Example: Einzelpreis 10, Menge 2, Rabatt 25 gives 20 - 20 * 25 / 100 = 15 added
				// to netto.
				decimal lineum=pos.Einzelpreis * pos.Menge;
				// Um Rabatt mindern
				if(pos.Rabatt!=0){
					lineum = lineum - (lineum * pos.Rabatt /100);
				}
				netto += lineum;
				
				// The purchase total ignores the discount: EkPreis times Menge.
				ekpreis += pos.EkPreis*pos.Menge;
			}
			stklst.DataTable.Next();
		}

		if (stklst.SL_Netto != netto)
		{
			stklst.SL_Netto = netto;
		}

		if (stklst.SL_EkPreis != ekpreis)
		{
			stklst.SL_EkPreis = ekpreis;
		}
	}
	#endregion
	#endregion
	
	#region KatalogartikelStücklistenPositionen
	#region Konstruktor
	/// <summary>
	/// Imports catalog-article rows, matching supplier and catalog article before creating or
	/// extending a position. A non-null stüli receives every row. Otherwise each row's
	/// Stücklistennummer selects or creates a list. Returns the log file name.
	/// </summary>
	public static string ImportKatalogartikelStücklistenPositionen(DataSetKlassen.WaWi.WaWiDataSet wawiDS, StücklistenModul.Stückliste stüli)
	{
		string datei = "";

		Fehlerdatei fehlerdatei = (new Fehlerdatei("StücklistenPos.log"));

		DateTime heute = DateTime.Now;


        DataSetKlassen.WaWi.WaWiDataSet.KatalogartikelStücklistenPositionenRow row;
		
		// Counter appended to generated list names, so lists created in the same run get different
		// names.
		int anzahl = 1;
		
		int count=0;
		int gesamtZeilenAnzahl = wawiDS.KatalogartikelStücklistenPositionen.Rows.Count;

		WindowsControlLibrary.FenvitoEvents.BeginCacheEvents();
		
		WindowsControlLibrary.ProgressDialog3 dialog = new WindowsControlLibrary.ProgressDialog3();
		dialog.SetMaximum(gesamtZeilenAnzahl);
		dialog.Show();
		
		
		StücklistenModul.Stückliste letzteStückliste = null;

		// Maps a catalog article ID, or a sub-list's ArtikelID, to an existing position of the
		// current list. It is rebuilt whenever the current list changes, so positions are looked
		// up against the right list.
		System.Collections.Hashtable htEntitys;

		if (stüli == null)
			htEntitys= new System.Collections.Hashtable();
		else
			htEntitys= PositionenLaden(stüli);

		// Caches catalog articles by ID for the whole run, so rows that hit the same article share
		// one instance.
		System.Collections.Hashtable htKataloge = new System.Collections.Hashtable(); 

		for (int i=0; i < wawiDS.KatalogartikelStücklistenPositionen.Rows.Count; i++) {
			row = (DataSetKlassen.WaWi.WaWiDataSet.KatalogartikelStücklistenPositionenRow) wawiDS.KatalogartikelStücklistenPositionen.Rows[i];
			
			dialog.Text = Fenvito.Globalization.Sprachtools.Translate("Katalogartikelstücklistenpositionen erstellen: {0} von {1}", count, gesamtZeilenAnzahl);
			dialog.Increment(1);
			dialog.Select();
			dialog.Refresh();
			count += 1;
			
			string abfrage = "";

			try{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				
				
				//Stücklste holen
				if(stüli == null)
				{
					int stuecklistenID = 0;
					if (!row.IsStücklistennummerNull())
					{
						try
						{
							// A failed lookup leaves the ID at 0, which is treated like a missing
							// list and creates a new one.
							stuecklistenID = StücklistenIDFinden(row.Stücklistennummer);
						} catch{}

						if (stuecklistenID == 0)
						{
							letzteStückliste = new StücklistenModul.Stückliste(Benutzerverwaltung.User.Current.Datenbankverbindung);
							letzteStückliste.SL_LangtextID = 0;
							letzteStückliste.SL_Nummer = row.Stücklistennummer;
							letzteStückliste.Save();

							htEntitys = new System.Collections.Hashtable();
						}
						else if (letzteStückliste == null || letzteStückliste.ID != stuecklistenID)
						{
							letzteStückliste = new StücklistenModul.Stückliste(Benutzerverwaltung.User.Current.Datenbankverbindung, stuecklistenID);
							htEntitys = PositionenLaden(letzteStückliste);
						}
					}
					else if (letzteStückliste == null)
					{
                        letzteStückliste = new StücklistenModul.Stückliste(Benutzerverwaltung.User.Current.Datenbankverbindung);
						letzteStückliste.SL_LangtextID = 0;
						letzteStückliste.SL_Nummer = "NEUE STÜCKLISTE " + heute + " " + (anzahl++);
						letzteStückliste.Save();

						htEntitys = new System.Collections.Hashtable();
					}
				}
				else
				{
					letzteStückliste = stüli;
				}
				
				StücklistenModul.StücklistenPosition pos;
				pos = null;
				
				// Prüfung
				
				if(row.IsHerstellerartikelnummerNull() || row.Herstellerartikelnummer.Trim() == "")
				{
					if(row.IsKatalogbestellnummerNull() || row.Katalogbestellnummer.Trim() == "")
					{
						throw(new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Sie müssen eine Herstellerartikelnummer oder eine Katalogbestellnummer angeben.")));
					}
				}
				if(row.IsHerstellerNull() || row.Hersteller.Trim() == "")
				{
					if(row.IsLieferantNull() || row.Lieferant.Trim() == "")
					{
						throw(new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Sie müssen einen Lieferanten oder Hersteller angeben.")));
					}
				}
				
				
				// The supplier name falls back to the manufacturer name. The check above ensures
				// at least one of them is non-empty.
				string lieferant = row.IsLieferantNull() || row.Lieferant.Trim() == "" ? row.Hersteller.Trim() : row.Lieferant.Trim();
				string hersteller = row.IsHerstellerNull() ? "" : row.Hersteller.Trim();

				int lieferantID = 0;
				WindowsControlLibrary.LieferantenTyp eLieferantenTyp = null;

				abfrage = "SELECT kundenID, eLieferantenTyp FROM kunden WHERE aFirm1 = '" + WindowsControlLibrary.DbTools.EscapeFullText(lieferant) + "'";
				using (WindowsControlLibrary.IDataReaderEx lieferantenReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(abfrage, new WindowsControlLibrary.Parameter[0]))
				{
					// Supplier names must be unique: a second matching kunden row raises an error,
					// and so does no match.
					while (lieferantenReader.Read())
					{
		                if (lieferantID != 0)
		                    throw(new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Lieferant mit Bezeichnung '"+lieferant+"' existiert mehrfach.")));

		                lieferantID = int.Parse(lieferantenReader["kundenID"].ToString());
		                
		                eLieferantenTyp = WindowsControlLibrary.LieferantenTyp.GetByID(lieferantenReader.GetInt32("eLieferantenTyp"));
					}
	                if (lieferantID == 0)
				        throw(new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Lieferant mit Bezeichnung '"+lieferant+"' nicht gefunden.")));

	                // && binds tighter than ||, so the supplier is set to Beides when its type is
	                // Hersteller, or when it is Lieferant and its name equals the manufacturer's.
	                if (eLieferantenTyp == WindowsControlLibrary.LieferantenTyp.Hersteller || eLieferantenTyp == WindowsControlLibrary.LieferantenTyp.Lieferant && hersteller == lieferant)
	                {
	                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET eLieferantenTyp = "+WindowsControlLibrary.LieferantenTyp.Beides.ID+" WHERE kundenID = "+lieferantID);
	                }
	            }

				int katalogartikelID = 0;
				string herstellerartikelnummer = "";

				string bestellnummer = "";
				bool istBestellnummerVorhanden;

				// Without an order number, the article is looked up by manufacturer number. A
				// newly created article then gets "NEUER ARTIKEL: " plus that number as its order
				// number.
				if(row.IsKatalogbestellnummerNull() || row.Katalogbestellnummer.Trim() == "")
				{
					herstellerartikelnummer = row.Herstellerartikelnummer.Trim();
					abfrage = "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aHerstellernummer = '" + WindowsControlLibrary.DbTools.EscapeFullText(herstellerartikelnummer) + "' AND LieferantID = " + lieferantID;
					bestellnummer = "NEUER ARTIKEL: "+herstellerartikelnummer;
					istBestellnummerVorhanden = false;
				}
				else
				{
					bestellnummer = row.Katalogbestellnummer.Trim();
					abfrage = "SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE aBestellnummer = '" + WindowsControlLibrary.DbTools.EscapeFullText(bestellnummer) + "' AND LieferantID = " + lieferantID;
					istBestellnummerVorhanden = true;
				}

				using (WindowsControlLibrary.IDataReaderEx katalogartikelReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(abfrage, new WindowsControlLibrary.Parameter[0]))
	            {
	                // As with suppliers, a second matching catalog article raises an error.
	                while (katalogartikelReader.Read())
	                {
		                if (katalogartikelID != 0)
		                    throw(new ApplicationException(Fenvito.Globalization.Sprachtools.Translate(!istBestellnummerVorhanden ? ("Katalogartikel mit Hst.-Art.-Nr. '"+herstellerartikelnummer+"' und Lieferant '"+lieferant+"' existiert mehrfach.") : ("Katalogartikel mit Bestellnr. '"+bestellnummer+"' und Lieferant '"+lieferant+"' existiert mehrfach."))));

		                katalogartikelID = katalogartikelReader.GetInt32("LieferantenArtikelstammID");
	        	    }
	            }
                //neuer Lieferanten Katalog-Artikel
                LieferantenkatalogModul.Lieferantenkatalog katalogArtikel = null;
		        if(katalogartikelID == 0){

					katalogArtikel = new LieferantenkatalogModul.Lieferantenkatalog();
					katalogArtikel.LieferantenID = lieferantID;
					
					katalogArtikel.Herstellernummer=herstellerartikelnummer;
					katalogArtikel.Hersteller=hersteller;
					katalogArtikel.Bestellnummer=bestellnummer;
					
					// Aufwandszeit
					if(!row.IsLohnminutenNull()){
						katalogArtikel.Lohnminuten=row.Lohnminuten;
					}
					
					// Bezeichnung
					if(!row.IsBezeichnungNull()){
						katalogArtikel.Bezeichnung1 = row.Bezeichnung;
					}

					// Bezeichnung 2
					if(!row.IsBeschreibungNull()){
						katalogArtikel.Bezeichnung2 = row.Beschreibung;
					}
					
					// Einheit
					if(!row.IsEinheitNull()){
						katalogArtikel.Einheit=row.Einheit;
					}
					
					//Menge
					decimal menge;
					// A missing or zero quantity counts as 1, so the divisions by menge below
					// never divide by zero.
					if(row.IsMengeNull() || row.Menge == 0)
                    {
						menge=1;
                    }
                    else
                    {
						menge=row.Menge;
					}
					
					//Brutto
					if(!row.IsGesamtpreisNull() && row.Gesamtpreis != 0)
                    {
						katalogArtikel.EVP=row.Gesamtpreis/menge;
					}
                    else if (!row.IsEinzelpreisNull())
                    {
						katalogArtikel.EVP=row.Einzelpreis;
					}

					// EK-Preis
					if(!row.IsEinkaufspreisNull() && row.Einkaufspreis != 0)
                    {
						katalogArtikel.Einkaufspreis=row.Einkaufspreis;
					}
                    else if(!row.IsGesamtpreisNull() && row.Gesamtpreis != 0)
                    {
						katalogArtikel.Einkaufspreis=row.Gesamtpreis/ menge;
					}
                    else
                    {
						katalogArtikel.Einkaufspreis=katalogArtikel.EVP;
					}
					
					//VK-Preis, wenn VK-Preis 0 ist
					if(katalogArtikel.EVP==0 && katalogArtikel.Einkaufspreis!=0){
						katalogArtikel.EVP=katalogArtikel.Einkaufspreis;
					}
					
					// Katalogartikel aus Artikeltabelle holen
					abfrage="SELECT variantenID FROM varianten v JOIN basisartikel ba ON ba.BasisartikelID = v.BasisartikelID JOIN kunden l on l.KundenID = ba.DefaultHerstellerID WHERE l.aFirm1 = '" + WindowsControlLibrary.DbTools.EscapeFullText(row.IsHerstellerNull() ? "" : row.Hersteller) + "' AND v.aHerstellernummer = '" + WindowsControlLibrary.DbTools.EscapeFullText(row.IsHerstellerartikelnummerNull() ? "" : row.Herstellerartikelnummer) + "'";
                    using (WindowsControlLibrary.IDataReaderEx artikelReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(abfrage, new WindowsControlLibrary.Parameter[0]))
                    {
                        if(artikelReader.Read())
  		              katalogArtikel.VariantenID = artikelReader.GetInt32("VariantenID");
					}
					// The new article's ID is known only after Save, so it is cached under that ID
					// afterwards.
					katalogArtikel.Save();

					katalogartikelID = katalogArtikel.ID;

					htKataloge[katalogartikelID] = katalogArtikel;
				}
				else
				{
					katalogArtikel = (LieferantenkatalogModul.Lieferantenkatalog)htKataloge[katalogartikelID];

					if (katalogArtikel == null)
					{
						katalogArtikel = new LieferantenkatalogModul.Lieferantenkatalog(katalogartikelID);
						htKataloge.Add(katalogartikelID, katalogArtikel);
					}
				}
				
				// Gets the position for this row, using the list, the existing-position table and
				// the catalog article. Its current quantity and total are the starting point for
				// the additions below.
				pos = GetStücklistenPosition(row, letzteStückliste, htEntitys, katalogArtikel);
				
				//Menge
				decimal tmpMenge;
				// A missing, zero or negative quantity counts as 1.
				if(row.IsMengeNull() || row.Menge <= 0)
                {
					tmpMenge=1;
                }
                else
                {
					tmpMenge=row.Menge;
				}

				// Converts the quantity when the linked base article has a non-zero factor.
				// Example: catalog factor 10, PreisPro 1, base factor 5 turns a quantity of 2 into
				// 2 * 10 * 1 / 5 = 4.
				if(katalogArtikel.Artikel != null && katalogArtikel.Artikel.BasisArtikel.FaktorEkZuVK != 0)
				{
					tmpMenge *= katalogArtikel.FaktorEkZuVK * katalogArtikel.PreisPro / katalogArtikel.Artikel.BasisArtikel.FaktorEkZuVK;
				}

				// The old total is kept so the list net can change by the difference instead of
				// being recomputed: old 20, new 35 adds 15.
				decimal lineum=pos.Gesamtpreis;

                // The quantity is added to whatever the position already holds, so repeated rows
                // for the same article accumulate on one position.
                pos.Menge += tmpMenge;

                //neuen Gesamtpreis ermitteln
                pos.Gesamtpreis = pos.Einzelpreis * pos.Menge;
                // The total is rounded to six decimal places.
                pos.Gesamtpreis = decimal.Round(pos.Gesamtpreis, 6);

				if (pos.Einzelpreis == 0 && pos.Gesamtpreis != 0 && pos.Menge != 0)
				{
					pos.Einzelpreis = pos.Gesamtpreis / pos.Menge;
				}

				letzteStückliste.SL_Netto+=pos.Gesamtpreis-lineum;

				// The list's purchase total and labour minutes grow by this row's added quantity
				// only.
				letzteStückliste.SL_EkPreis+=pos.EkPreis*tmpMenge;

				letzteStückliste.SL_LohnminutenSumme+=pos.EzLohnminuten*tmpMenge;
				// Labour cost is minutes / 60 times the hourly rate: 90 minutes at 40 gives 60.
				letzteStückliste.SL_GsLohnkosten=(letzteStückliste.SL_LohnminutenSumme/60)*letzteStückliste.SL_Lohnkostensatz;
				
				// Edit mode wraps the save. The finally block also leaves edit mode when the row
				// fails earlier.
				letzteStückliste.QueryEditmode();
				letzteStückliste.Save();
				letzteStückliste.LeaveEditmode();
				
				Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			} catch(Exception exs){
				// The transaction is rolled back before logging. The record number is count, which
				// is already incremented, so the first row is logged as 1.
				Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				try{
					string strDatensatz = "" + count;
					if(!row.IsHerstellerartikelnummerNull() && row.Herstellerartikelnummer.Trim() != "")
					{
						strDatensatz += ", Hst.-Art.-Nr.: "+row.Herstellerartikelnummer;
					}
					fehlerdatei.Hinzufügen("Datensatz: "+strDatensatz+" |"+exs.Message);
				}catch(Exception){
					fehlerdatei.Hinzufügen("Stücklistennummer und Positionsnummer nicht bekannt|"+exs.Message);
				}
			}
            finally
            {
				if(letzteStückliste != null)
	                letzteStückliste.LeaveEditmode();
                // As in the plain import, every processed row is removed, and decrementing i keeps
                // the index pointing at the next row.
                wawiDS.KatalogartikelStücklistenPositionen.Rows.RemoveAt(i);
                i--;
            }
		}
        WindowsControlLibrary.FenvitoEvents.EndCacheEvents(null);

		if (dialog != null)
		{
			dialog.CloseDialog(false);
		}

		fehlerdatei.DateiAbschließen();
		
		datei="StücklistenPos.log";

		return datei;
	}

	/// <summary>
	/// Builds the existing-position table for a list. For article positions, the key is the catalog
	/// article ID found by VariantenID; article positions with no catalog article are left out. For
	/// sub-list positions, the key is the ArtikelID.
	/// </summary>
	private static System.Collections.Hashtable PositionenLaden(StücklistenModul.Stückliste stückliste)
	{
		StücklistenModul.StücklistenPosition stückPos;
        System.Collections.Hashtable ht = new System.Collections.Hashtable();

        // Both key kinds share one Hashtable. When several positions give the same key, the first
        // one found is kept.
        foreach(StücklistenModul.StücklistenPosition pos in stückliste)
        {
        	//im ersten durchlauf nur katalogartikel prüfen
        	if(pos.Art == BelegeModul.PositionsTyp.Artikel)
			{
				using (WindowsControlLibrary.IDataReaderEx katalogartikelReader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT LieferantenArtikelstammID FROM lieferantenartikelstamm WHERE VariantenID = " + pos.ArtikelID))
		        {
		        	if(katalogartikelReader.Read())
	                {
	                	int artstammID = katalogartikelReader.GetInt32("LieferantenArtikelstammID");

	                	// A Hashtable returns null for a missing key, so a null here means the key
	                	// has not been seen yet.
	                	stückPos = (StücklistenModul.StücklistenPosition)ht[artstammID];
		                if (stückPos == null)
		                	ht.Add(artstammID, pos);
		            }
				}
			}

			else if (pos.Art == BelegeModul.PositionsTyp.Stückliste)
			{
	            stückPos = (StücklistenModul.StücklistenPosition)ht[pos.ArtikelID];
                if (stückPos == null)
                    ht.Add(pos.ArtikelID, pos);
            }
        }

        // The caller passes this table with each row when it fetches that row's position.
        return ht;
    }
	#endregion
	#endregion

	#endregion
}
}
