/*
 * Builds a scrapping report for the assets whose description equals the given name. One SQL query
 * fills a DataSet with three tables: general information, master data and purchase data. That
 * DataSet is handed to a print preview, which is opened as an MDI child. Each row the reader
 * returns adds exactly one row to each of the three tables, so row n of every table belongs to the
 * same scrapping record. The tables are also passed as named subreport sources, so their table and
 * column names must match what the report layout expects.
 */
using System;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;

using Fenvito;
using FormularModul;
using Benutzerverwaltung;

namespace AnlagenBuchhaltung.Berichte
{
  /// <summary>
  /// Zusammenfassung für VerschrottungsprotokollDruck.
  /// </summary>
  internal class VerschrottungsprotokollDruck
  {
    /// <summary>
    /// Bezeichnung is compared for exact equality with the asset description, and null is treated
    /// as an empty string. If no record matches, the three tables stay empty and the preview is
    /// opened anyway.
    /// </summary>
    public static void Verschrottungsprotokoll(string Bezeichnung)
    {
      /* DataSet erstellen und ihm Tabellen hinzufügen */
      DataSet ds = new DataSet();
      // The column names set here are the field names the report sees. The reader values below are
      // written through the DataColumn objects, not by name.
      DataTable tígAllgemein = new DataTable("AllgemeineInformationen");
      DataColumn clAllgMandant = tígAllgemein.Columns.Add("Mandant");                                       
      DataColumn clVerantwortlicher = tígAllgemein.Columns.Add("Verantwortlicher");                                       
      // This column and Kaufdatum are the only typed columns. Every other column uses the default
      // type string, including the price columns that receive decimal values below.
      DataColumn clVerzugstag = tígAllgemein.Columns.Add("Verschrottungstag", typeof(System.DateTime));
      DataColumn clverzgrund = tígAllgemein.Columns.Add("Verschrottungsgrund");

      // A table has to belong to the DataSet before the DataSet goes to the preview, otherwise the
      // report would not see it.
      ds.Tables.Add(tígAllgemein);
      
      DataTable tígStammdaten = new DataTable("Stammdaten");
      DataColumn clStammInventarnummer = tígStammdaten.Columns.Add("Inventarnummer");
      DataColumn clStammBezeichnung = tígStammdaten.Columns.Add("Bezeichnung");
      DataColumn clStammKategorie = tígStammdaten.Columns.Add("Kategorie");
      DataColumn clStammKontonummer = tígStammdaten.Columns.Add("KontoNummer");
      DataColumn clStammKontobezeichnung = tígStammdaten.Columns.Add("KontoBezeichnung");
      DataColumn clStammStanodrt = tígStammdaten.Columns.Add("Standort");
      DataColumn clStammArbeitsplatz = tígStammdaten.Columns.Add("Arbeitsplatz");
      DataColumn clStammRaum = tígStammdaten.Columns.Add("Raum");
      DataColumn clStammNutzer = tígStammdaten.Columns.Add("Nutzer");

      ds.Tables.Add(tígStammdaten);
      
      // Purchase data comes from the same query row as the master data, so it lines up with
      // tígStammdaten row by row.
      DataTable tígKaufdaten = new DataTable("Kaufdaten");
      DataColumn clKaufdatum = tígKaufdaten.Columns.Add("Kaufdatum", typeof(System.DateTime));
      DataColumn clEinkaufspreis = tígKaufdaten.Columns.Add("Einkaufspreis");
      DataColumn clBelegnummer = tígKaufdaten.Columns.Add("Belegnummer");
      DataColumn clPreisnachlass = tígKaufdaten.Columns.Add("Preisnachlass");
      DataColumn clLieferant = tígKaufdaten.Columns.Add("Lieferant");
      DataColumn clAnk = tígKaufdaten.Columns.Add("Anschaffungsnebenkosten");
      ds.Tables.Add(tígKaufdaten);

      //AbZuschrArt:

      /*
      7 Bestandskorrektur Zugang
      6 Deinvestition
      5 AfaKorrektur(ZuschreibungMindernd)
      4 Zuschreibung 
      3 Verschrottung 
      1 planmaessige AfA
      2 ausserplanmaessige AfA
      8 Bestandskorrektur Abgang
      9 Abgangswertkorrektur
      10 Anlagenabgang
      11 Wertberichtigung
      12 Rabattkorrektur
      13 Anlagenabgang ohne Korrektur
      14 IAA-Festsetzung
      15 IAA-Aufloesung
      16 ILA-Festsetzung
      17 ILA-Aufloesung 
      */

      #region Select-Statement
      string myselectójahres = @"SELECT abzuschreibung.dateAbZuschreibung AS Verschrottungstag, abzuschreibung.aAbZuschrGrund AS Verschrottungsgrund, 
anlagegut.aInventarNr AS Inventarnummer, anlagegut.aBezeichnung AS Bezeichnung, anlagenkategorien.aKategorieName AS Kategorie, sachkonto.Nummer AS Kontonummer, sachkonto.aBezeichnung AS Kontobezeichnung, bereiche.aBez AS Standort, arbeitsplaetze.aBezeichnung AS Arbeitsplatz, anlagegut.aRaum AS Raum, anlagegut.aNutzer AS Nutzer, anlagegut.dateKaufdatum AS Kaufdatum, anlagegut.fpEinkaufspreis AS Einkaufspreis, anlagegut.BelegNr AS Belegnummer, anlagegut.fpPreisnachlass AS Preisnachlass, kunden.aFirm1 AS Lieferant,  anlagegut.fpANK AS Anschaffungsnebenkosten 
FROM ((abzuschreibung INNER JOIN anlagegut ON abzuschreibung.AnlagegutID = anlagegut.AnlagegutId) 
INNER JOIN anlagenkategorien  ON anlagegut.KategorieID = anlagenkategorien.KategorieID) 
LEFT JOIN Sachkonto ON anlagenkategorien.AnlageKontoID = sachkonto.SachKontoID
LEFT JOIN bereiche ON anlagegut.StandortID = bereiche.BereicheID
LEFT JOIN arbeitsplaetze ON anlagegut.ArbeitsplatzID = arbeitsplaetze.ArbeitsplatzID
LEFT JOIN kunden ON anlagegut.LieferantID = kunden.KundenID
WHERE anlagegut.aBezeichnung = '" + (Bezeichnung ?? "").Replace("'", "''") + @"'
 AND abzuschreibung.AbZuschrArtID = 3";
      #endregion

      // The query joins every record of type 3 (Verschrottung in the list above) with its asset
      // and category. Account, location, workplace and supplier are LEFT JOINs, so those columns
      // can come back empty when the asset has none. Single quotes in the name are doubled, so a
      // name containing Kunde's is sent as Kunde''s and stays inside the SQL literal. The reader
      // is disposed when the using block ends.
      using (IDataReaderEx myReader = User.Current.Datenbankverbindung.getResultReaderEx(myselectójahres))
      {
        while (myReader.Read())
        {
          DataRow drAllgemein = tígAllgemein.NewRow();

          // Client firm and full name come from the logged-in user, not from the query, and are
          // repeated on every row.
          drAllgemein[clAllgMandant] = User.Current.Mandant.Firma;
          drAllgemein[clVerantwortlicher] = User.Current.VollName;
          // The reader columns are read by the aliases given in the SELECT, so renaming an alias
          // breaks these reads.
          drAllgemein[clVerzugstag] = myReader.GetDateTime("Verschrottungstag");
          drAllgemein[clverzgrund] = myReader.GetString("Verschrottungsgrund");
              
          tígAllgemein.Rows.Add(drAllgemein);
          
          DataRow drStamm = tígStammdaten.NewRow();

          drStamm[clStammInventarnummer] = myReader.GetString("Inventarnummer");
          drStamm[clStammBezeichnung] = myReader.GetString("Bezeichnung");
          drStamm[clStammKategorie] = myReader.GetString("Kategorie");
          drStamm[clStammKontonummer] = myReader.GetString("Kontonummer");
          drStamm[clStammKontobezeichnung] = myReader.GetString("Kontobezeichnung");
          drStamm[clStammStanodrt] = myReader.GetString("Standort");
          drStamm[clStammArbeitsplatz] = myReader.GetString("Arbeitsplatz");
          drStamm[clStammRaum] = myReader.GetString("Raum");
          drStamm[clStammNutzer] = myReader.GetString("Nutzer");

          tígStammdaten.Rows.Add(drStamm);
                                                  
          DataRow drKauf = tígKaufdaten.NewRow();

          drKauf[clKaufdatum] = myReader.GetDateTime("Kaufdatum");
          // Einkaufspreis, Preisnachlass and Anschaffungsnebenkosten are read as decimals and
          // stored in untyped columns.
          drKauf[clEinkaufspreis] = myReader.GetDecimal("Einkaufspreis");
          drKauf[clBelegnummer] = myReader.GetString("Belegnummer");
          drKauf[clPreisnachlass] = myReader.GetDecimal("Preisnachlass");
          drKauf[clLieferant] = myReader.GetString("Lieferant");
          drKauf[clAnk] = myReader.GetDecimal("Anschaffungsnebenkosten");
                                  
          tígKaufdaten.Rows.Add(drKauf);
        }
      }



      FormularModul.PreviewForm frm;
      // Ausgabezielvariablen  
      int iNewKontentyp = (int) Templates.Kontentyp.Bericht;
      int iNewFormtyp = (int) Templates.Formtyp.Liste;
      int iNewVorgangstyp = (int) Ausgabeziel.Vorgangstypen.Sonstiges;
      // The same current user that supplied the client and name above is passed to the preview.
      User user = User.Current;


      /* Jetzt die "PreviewForm 2.0"-Instanz erstellen */
      frm = new FormularModul.PreviewForm(
        user,                                 // Mandanten und Sachbearbeiter mit übergeben
        iNewKontentyp,                                
        iNewFormtyp,                                                                        
        iNewVorgangstyp,                                
        0,                                            // VorgangID
        null,                                         // Keine Belege zum Drucken
        ds,                                           // Liste mit Zeilen/Reportdaten
        null,                                         // Kein Mail 
        true,                                         //Formular kann im Ausgabeziel  bearbeitet werden
        new FormularModul.SubreportDataSource("Stammdaten", tígStammdaten),
        new FormularModul.SubreportDataSource("Kaufdaten", tígKaufdaten),
        new FormularModul.SubreportDataSource("Verschrottungsdaten", tígAllgemein)
        );
      // MdiHelper is given the preview to show as an MDI child, and nothing here keeps a reference
      // to it afterwards.
      MdiHelper.AddChild(frm);
    }

  }
}
