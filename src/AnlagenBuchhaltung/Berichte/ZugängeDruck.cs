using System;
using System.Collections;
using System.Data;
using FormularModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AnlagenGüter;

namespace AnlagenBuchhaltung.Berichte
{
	/// <summary>
	/// Berichtsform von Zugaengen der Anlagegueter wird aufgerufen.
	/// </summary>
	public class ZugängeDruck
	{
		public static void Zugänge(DateTime von, DateTime bis, string query, bool nurNeuzugänge)
		{
			 //DataTable für DataSet erstellen.
			DataSet myDataSet = new DataSet("Anlagespiegel");
			DataTable myDataTable = new DataTable("Anlagespiegel"); //DataTable um i.d.f. die nötigen Infos zu sammeln
			DataColumn myDataColumn; // Eine Datenspalte (wird im folgenden definiert)   
			
            //Erstellen der Spalten für die DataTable.
            myDataColumn     = myDataTable.Columns.Add("Inventarnummer"     , typeof(string  )); //Spaltenname Inventarnummer
            myDataColumn     = myDataTable.Columns.Add("Bezeichnung"        , typeof(string  )); //Spaltenname Bezeichnung
            myDataColumn     = myDataTable.Columns.Add("Anschaffungsdatum"  , typeof(DateTime)); //Spaltenname Anschaffungsdatum
            myDataColumn     = myDataTable.Columns.Add("Anschaffungskosten" , typeof(decimal )); //Spaltenname Anschaffungskosten
			myDataColumn     = myDataTable.Columns.Add("Laufzeit"           , typeof(int     )); //Spaltenname Laufzeit
            myDataColumn     = myDataTable.Columns.Add("AfaSatz"            , typeof(decimal )); //Spaltenname AfaSatz
			myDataColumn     = myDataTable.Columns.Add("AfaArt"             , typeof(string  )); //Spaltenname AfaArt
            myDataColumn     = myDataTable.Columns.Add("Zugänge"            , typeof(decimal )); //Spaltenname Zugänge
            myDataColumn     = myDataTable.Columns.Add("Abgänge"            , typeof(decimal )); //Spaltenname Abgänge
            myDataColumn     = myDataTable.Columns.Add("Zuschreibungen"     , typeof(decimal )); //Spaltenname Zuschreibungen
			myDataColumn     = myDataTable.Columns.Add("Abschreibungen"     , typeof(decimal )); //Spaltenname Abschreibungen
			myDataColumn     = myDataTable.Columns.Add("RestbuchwertVorperiode",typeof(decimal )); //Spaltenname RestbuchwertVorperiode
			myDataColumn     = myDataTable.Columns.Add("Restbuchwert"       , typeof(decimal )); //Spaltenname Restbuchwert
			myDataColumn     = myDataTable.Columns.Add("AbschreibungenPeriode",typeof(decimal )); //Spaltenname Abschreibungen
			myDataColumn     = myDataTable.Columns.Add("Anlagekonto"        , typeof(int     )); //Spaltenname Anlagekonto
			myDataColumn     = myDataTable.Columns.Add("Kategorie"          , typeof(string  )); //Spaltenname Kategorie
			myDataColumn     = myDataTable.Columns.Add("Unterkategorie"     , typeof(string  )); //Spaltenname Unterkategorie
            myDataSet.Tables.Add(myDataTable); //und in das DataSet einfügen
			// The query parameter is always overwritten here. All assets are read, ordered by
			// account number and then purchase date; the period filter is applied per row further
			// down.
			query = "Select a.anlagegutID, sk.Nummer From anlagegut a left join anlagenkategorien k on a.KategorieID = k.KategorieID left join sachkonto sk on k.AnlageKontoID = sk.SachkontoID ORDER BY sk.Nummer ASC, dateKaufdatum ASC";
			using(IDataReaderEx IReader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while(IReader.Read())
				{
					int anlagegutID = IReader.GetInt32("anlagegutID");
					Anlagengut m_anlagegut = new Anlagengut(anlagegutID);

					// DateTime.Month is 1..12, so this condition is never true and the plan is
					// always monthly.
					AbschreibungsplanListe abschreibungsplan = new AbschreibungsplanListe(m_anlagegut,(bis.Month==0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich));

					decimal zugänge = 0;	// Zugänge in der Periode
					decimal abgänge = 0;	// Abgänge in der Periode
					decimal zuschrei = 0;	// Zuschreibungen in der Periode
					decimal abschrpeperiode = 0;	// addition aller Abschreibungen in der Zeitpanne
					decimal abschrbetrag = 0;		// addition aller Abschreibungen bis der Bilanztichtag
                    decimal buchwert = 0;				// Restbuchwert am Picht-Bilanztag
					decimal vorperiode = 0;			// Restbuchwert Vorperiode (für periode berechnngen usat restbetrag beim Anfangstag selber rechnen
					decimal anschaffungskosten = 0;	// Anschaffungskosten
					foreach(AbschreibungsPeriode per in abschreibungsplan.AbschreibungsPerioden)
					{
						// abfangen der Monate für die Jahresperiode... nur der RestbWert im Vorjahr wird gebraucht
						if(von.Month == 1 && per.Jahr == von.Year - 1 && per.Monat == 12) 
						{
							// Restbuchwert im Vorjahr, Endstand bei Periode 1 betrachtet.
							vorperiode = per.Buchwert;
						}
						// ab Feb für Monatsperiode bis Monat Dez: nehme RestBuchwert des Vormonats
						else if(von.Month >1 && per.Jahr == von.Year && per.Monat == von.Month-1)
						{
							
							// Restbuchwert im Vormonat eine Periode vor dem Start PEriode, Endstand bei Periode 1 betrachtet.
							vorperiode = per.Buchwert;
						}
						// für alle restlichen Jahre ab Vorjahr des Beginndatums wird alter Restbetrag hinzugefügt...
						else if(von.Year > m_anlagegut.EndeAbschreibung.Year)
						{
							if(m_anlagegut.Restwert>0) 
							{
								// Restbuchwert im Vorjahr, Endstand bei Periode 1 betrachtet.
								vorperiode = abschreibungsplan.AbschreibungsPerioden[abschreibungsplan.AbschreibungsPerioden.GetLength(0)-1].Buchwert;
							}
						}
						// A single-month report takes only that month's depreciation. Otherwise
						// months von..bis are summed, with the first and last year cut at the
						// start and end months.
						if(von.Year == bis.Year && von.Month == bis.Month && per.Jahr == von.Year && per.Monat == von.Month)
						{
							// Scheduled, extraordinary and special depreciation are counted
							// together in the period figure.
							abschrpeperiode = per.Abschreibungsbetrag + per.AußerplanmäßgigeAbschreibungen + per.Sonderabschreibungen;
						}
						// bei Jahresdauer von Januar bis z.B. nächster Januar beginnt mit Januar falls beides im selben Jahr liegt.
						else if(per.Jahr >= von.Year && per.Jahr <= bis.Year)
						{
							// letztes Jahr sollte nur bis letzten Monat rechnen..
							if(per.Jahr == bis.Year)
							{
								// nur bis Periodenmonat, nicht addieren bei höheren Monateen.
								if(per.Monat <= bis.Month && (per.Jahr != von.Year || per.Monat >= von.Month))
								{
									abschrpeperiode += per.Abschreibungsbetrag + per.AußerplanmäßgigeAbschreibungen + per.Sonderabschreibungen;
								}
							}
							else if(per.Jahr == von.Year)
							{
								// nur von Periodenmonat, nicht addieren bei Monate vor Startmonat.
								if(per.Monat >= von.Month)
								{
									abschrpeperiode += per.Abschreibungsbetrag + per.AußerplanmäßgigeAbschreibungen + per.Sonderabschreibungen;
								}
							}
							else
							{
								// andere Jahre zwischen Anfangs- und Endperiode werden einfach abgezogen
								abschrpeperiode += per.Abschreibungsbetrag + per.AußerplanmäßgigeAbschreibungen + per.Sonderabschreibungen;
							}
						}
					}
					// Disposals and additions in the period. A scrapping or sale counts the whole
					// acquisition cost as a disposal and stops the scan.
					foreach(AbschreibungsPeriode per in abschreibungsplan.AbschreibungsPerioden)
					{
						// Wenn der Anfang und Endperiode im selben Monat ist (für Monatsberichte wichtig)
						if(von.Year == bis.Year && von.Month == bis.Month && per.Jahr == von.Year && per.Monat == von.Month)
						{	
							if(per.Verschrottung > 0)
							{
								abgänge = m_anlagegut.Anschaffungskosten;
								break;
							}
							if(per.Verkauf > 0)
							{
								abgänge = m_anlagegut.Anschaffungskosten;
								break;
							}
							abgänge = abgänge + per.Abgänge;
							zugänge = zugänge + per.Zugänge;
							anschaffungskosten = per.Anschaffungskosten;
						}
						// Ist Anfangsperiode und Endperiode nicht im selben Monat, muss eine Bedingung für Jahr gesetzt werden.	
						else if(per.Jahr >= von.Year && per.Jahr <= bis.Year)
						{
							// The inequality checks keep a range spanning several years from also
							// matching the same-year branch below.
							if(per.Jahr == bis.Year && bis.Year != von.Year)
							{
								// Nur wenn Periodenmonat nicht grösser als angegebener Endmonat ist
								if(per.Monat <= bis.Month)
								{
									if(per.Verschrottung > 0)
									{
										abgänge = m_anlagegut.Anschaffungskosten;
										break;
									}
									if(per.Verkauf > 0)
									{
										abgänge = m_anlagegut.Anschaffungskosten;
										break;
									}
									abgänge = abgänge + per.Abgänge;
									zugänge = zugänge + per.Zugänge;
									anschaffungskosten = per.Anschaffungskosten;
								}
							}
							else if(per.Jahr == von.Year && von.Year != bis.Year)
							{
								// Nur wenn Periodenmonat nicht kleiner als angegebener Startmonat ist
								if(per.Monat >= von.Month)
								{
									if(per.Verschrottung > 0)
									{
										abgänge = m_anlagegut.Anschaffungskosten;
										break;
									}
									if(per.Verkauf > 0)
									{
										abgänge = m_anlagegut.Anschaffungskosten;
										break;
									}
									abgänge = abgänge + per.Abgänge;
									zugänge = zugänge + per.Zugänge;
									anschaffungskosten = per.Anschaffungskosten;
								}
							}
							else if(per.Jahr == von.Year && von.Year == bis.Year && per.Monat >= von.Month && per.Monat <= bis.Month)
							{
								if(per.Verschrottung > 0)
								{
									abgänge = m_anlagegut.Anschaffungskosten;
									break;
								}
								if(per.Verkauf > 0)
								{
									abgänge = m_anlagegut.Anschaffungskosten;
									break;
								}
								abgänge = abgänge + per.Abgänge;
								zugänge = zugänge + per.Zugänge;
								anschaffungskosten = per.Anschaffungskosten;
							}
						}
						// Anschaffungskosten am Anfangstag aus Perioden vor Anfang- und Endperiode
						else if(per.Jahr < von.Year && per.Jahr < bis.Year)
						{
							anschaffungskosten = per.Anschaffungskosten;
						}
					}

					foreach(AbschreibungsPeriode per in abschreibungsplan.AbschreibungsPerioden)
					{
						// Letzte Berechnung... bis Ende spy
						if(per.Jahr < bis.Year || (per.Jahr == bis.Year && per.Monat <= bis.Month) )
						{
							abschrbetrag += per.Abschreibungsbetrag;
						}
						// letzter Restbetrag wird nur im letzten Jahr benutzt.
						buchwert = per.Buchwert;

						if(per.Jahr == bis.Year && per.Monat == bis.Month)
						{
							zuschrei = per.Zuschreibungen;
							break;
						}
					}

					// Wenn in der Periode das AnlGut gekauft wurde, zählen die Anschaffungskosten zu den Zugängen
					if(bis.Year == m_anlagegut.BeginnAbschreibung.Year) {
						if (bis.Month>=m_anlagegut.DateKaufdatum.Date.Month && m_anlagegut.DateKaufdatum >= von) {
							zugänge = zugänge + m_anlagegut.Anschaffungskosten;
						}
					}

					// runden
					abschrbetrag=System.Math.Round(abschrbetrag,0,MidpointRounding.AwayFromZero);
					abschrpeperiode=System.Math.Round(abschrpeperiode,0,MidpointRounding.AwayFromZero);
					vorperiode=System.Math.Round(vorperiode,0,MidpointRounding.AwayFromZero);
					buchwert=System.Math.Round(buchwert,0,MidpointRounding.AwayFromZero);
										
					bool zeilehinzufügen = false;
					// A row is shown if the asset itself was bought within the period. Unless
					// nurNeuzugänge is set, a component bought in the period also qualifies.
					if( m_anlagegut.DateKaufdatum >= von && m_anlagegut.DateKaufdatum <= bis )
					{
						zeilehinzufügen = true;
					}
					else
					{
						zeilehinzufügen = false;
						if(!nurNeuzugänge)
						{
							foreach(AnlagenBuchhaltung.AnlageTeile.AnlageTeil a in m_anlagegut.Bestandteile)
							{
								if(a.DateKaufdatum >= von && a.DateKaufdatum <= bis ) 
								{
									zeilehinzufügen = true;
								}
							}
						}
					}
					
					if (zeilehinzufügen)
					{
						DataRow dataRow = myDataTable.NewRow(); //Neue DataRow erstellen	
						dataRow[myDataColumn = myDataTable.Columns["Inventarnummer"      ]] = m_anlagegut.InventarNr; 
						dataRow[myDataColumn = myDataTable.Columns["Bezeichnung"         ]] = m_anlagegut.Bezeichnung; 
						dataRow[myDataColumn = myDataTable.Columns["Anschaffungsdatum"   ]] = m_anlagegut.BeginnAbschreibung; 
						dataRow[myDataColumn = myDataTable.Columns["Anschaffungskosten"  ]] = anschaffungskosten;
						dataRow[myDataColumn = myDataTable.Columns["Laufzeit"            ]] = m_anlagegut.Nutzungsdauer;
						dataRow[myDataColumn = myDataTable.Columns["AfaSatz"             ]] = m_anlagegut.GetAfaSatz(bis.Year);
						dataRow[myDataColumn = myDataTable.Columns["Zugänge"             ]] = zugänge;
						dataRow[myDataColumn = myDataTable.Columns["Abgänge"             ]] = abgänge;
						dataRow[myDataColumn = myDataTable.Columns["Zuschreibungen"      ]] = zuschrei;
						dataRow[myDataColumn = myDataTable.Columns["Abschreibungen"      ]] = abschrbetrag;
						dataRow[myDataColumn = myDataTable.Columns["AbschreibungenPeriode"]] = abschrpeperiode;
						dataRow[myDataColumn = myDataTable.Columns["Restbuchwert"        ]] = buchwert;
						dataRow[myDataColumn = myDataTable.Columns["RestbuchwertVorperiode"]] = vorperiode;
						dataRow[myDataColumn = myDataTable.Columns["Anlagekonto"         ]] = IReader.GetNullsafeInt("Nummer");
						// The parent category's name goes in Kategorie; for the root category,
						// GetParent returns itself and both columns repeat the same name.
						dataRow[myDataColumn = myDataTable.Columns["Kategorie"           ]] = m_anlagegut.Kategorie.GetParent().Bezeichnung;
						dataRow[myDataColumn = myDataTable.Columns["Unterkategorie"      ]] = m_anlagegut.Kategorie.Bezeichnung;
						String abschrart = "";			
			
						// Method IDs outside 0..5 leave the method text empty.
						switch(m_anlagegut.GetAbschreibungsMethode(bis.Year).ID)
						{
							case 0: //linear
								abschrart = "linear";
								break;
							case 1: //degressiv
								abschrart = "degressiv";
								break;
							case 2: //leistung
								abschrart = "nach Leist.";
								break;
							case 3: //nichts (normalerweise nur für Gruppe)
								abschrart = "";
								break;
							case 4: //gwg geringwertiges Gut
								abschrart = "GWG sofort";
								break;
							case 5: //gwg geringwertiges Gut
								abschrart = "GWG-Pool";
								break;
						}
						dataRow[myDataColumn = myDataTable.Columns["AfaArt"             ]] = abschrart;
						myDataTable.Rows.Add(dataRow); //Datenreihe der Datentabelle hinzufügen	
					}				
				}			
			}
			ArrayList übergabeParameterListe = new ArrayList(); //Liste um Parameter zu übergeben.			
			übergabeParameterListe.Add(new FormParam("Periode", ("von " + von.Date.ToShortDateString() + " bis " + bis.Date.ToShortDateString()))); //Periode
			übergabeParameterListe.Add(new FormParam("Mandant", User.Current.Mandant.Firma1)); //Firmenname aus Mandant holen
            PreviewForm Vorschau = new PreviewForm(); //PreviewForm erstellen
            Vorschau.DataSet = myDataSet; // DataSet angeben
            Vorschau.DatenbankAnmeldung = true; // Datenbankanmeldung
            Vorschau.KomplettesDataSet = true; // ein ganzes Dataset vorhanden Standard ist false.
            // Loads the print layout for the asset schedule menu entry and fills it from the whole
            // DataSet.
            Vorschau.Laden(ModulNummer.AnlagenBuchhaltung, (int)AnlagenBuchhaltung.MenuID.Anlagespiegel, 1, 0, übergabeParameterListe); //Report laden
            MdiHelper.AddChild(Vorschau, null); //Vorschau öffnen
		}
	}
}
