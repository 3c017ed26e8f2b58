using System;
using System.Collections;
using System.Windows.Forms;

using Fenvito.Globalization;

using System.Data;
using WindowsControlLibrary;
using ArtikelModul;
using Benutzerverwaltung;
using LieferantenkatalogModul;

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	public class FremdleistungController
	{
		/// <summary>
		/// Es soll eine Preisanfrage bzgl. der Preisstaffeln einer Fremdleistungspreisanfrage von der Technologieposition aus durchgeführt werden.
		/// </summary>
		/// <param name="techPos">Die Technologieposition bei der es sich um eine Fremdleistung handelt.</param>
		/// <param name="nummer">Die Nummer des Blanko-Artikels.</param>
		/// <param name="bezeichnung">Die Bezeichnung.</param>
		/// <param name="bezeichnung2">Die zweite Bezeichnung.</param>
		/// <param name="bemerkung">Eine Bemerkungsstring.</param>
		/// <param name="rtfKurztext">Der Kurztext muss als RTF übergeben werden. Wird "" übergeben, dann wird der Kurztext 
		/// automatisch aus der Artikelbezeichnung geholt.</param>
		public static void PreisAnfrageAuslösen(Planung.Technologien.TechnologiePosition techPos, string nummer, string bezeichnung, string bezeichnung2,
			string bemerkung, string rtfKurztext)
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				//*633 check übergebene Daten:
				//Überprüfung, ob der Blanko-Artikel Artikeldaten besitzt!
				//neu: die allgemeine Bezeichnung kann eingegeben werden und ist notwendig, falls der "Blanko" Artikel verwendet wird!
				//Wird der Artikel generiert, so wird die Bezeichnung und die zweite Bezeichnung des Artikels übernommen!
				if(nummer == "" && bezeichnung == "")
				{
					throw (new ApplicationException(Sprachtools.Translate("Bitte die benötigten Fremdleistungsdaten übergeben!")));
				}//if(nummer == "" && bezeichnung == "")
				//Abfrage nach den Staffeln des "Blanko" Artikels!
                ArtikelModul.Rabatte.RabattCollection rc = ArtikelModul.Rabatte.RabattCollection.TechnologiePositionStaffelpreise(techPos.PosID);
				//schmeißen, wenn der Blanko-Artikel keine Staffeln besitzt!
				if(rc.Rabatte.Length == 0)
				{
					throw (new ApplicationException(Sprachtools.Translate("Es wurde keine Preisstaffel angelegt! " + "Somit kann auch keine Preisanfrage durchgeführt werden!")));
				}//if(rc.Rabatte.Length == 0)
				//11.01.05
				if(bemerkung.Length == 0)
				{
					// The remark is built once and attached unchanged as the text position of
					// every price request created here.
					bemerkung = bemerkung + "Preisanfrage laut Zeichnungsnummer: " + techPos.Technologie.BasisArtikel.Zeichnungsnummer;
				}//if(bemerkung.Length == 0)
				else
				{
					bemerkung = bemerkung + "\n" + "Preisanfrage laut Zeichnungsnummer: " + techPos.Technologie.BasisArtikel.Zeichnungsnummer;
				}//else[if(bemerkung.Length == 0)]
				bemerkung = bemerkung + "\n" + "Technologie: " + techPos.Technologie.Nummer + " " + techPos.Technologie.Bezeichnung;
				bemerkung = bemerkung + "\n" + "Arbeitsgang: " + techPos.Arbeitsgang.Nummer + " " + techPos.Arbeitsgang.Bezeichnung;
				// Every tier must have a supplier before sorting. The comparer would throw as
				// well, but this check gives its own message.
				foreach(ArtikelModul.Rabatte.Rabatt r in rc.Rabatte)
				{
					if(r.Lieferant == null)
					{
						throw (new ApplicationException(Sprachtools.Translate("Eine Preisstaffel besitzt keinen Lieferanten. Somit kann keine Preisanfrage " + "generiert werden!")));
					}//if(r.Lieferant == null)
				}//foreach(ArtikelModul.Rabatte.Rabatt r in rc.Rabatte)
				//Sortieren nach Lieferant UND Menge!
				ArtikelModul.Rabatte.Rabatt[] rabatte = rc.Rabatte;
				// The sort keeps all tiers of one supplier together and ascending by quantity. The
				// loop below depends on this grouping: one price request is closed and a new one
				// opened only where the supplier ID changes between neighbouring entries.
				Array.Sort(rabatte, new RabattLieferantComparer());
				int anzahleinkaufsbelege = 0;
				//neuer Einkaufsbeleg!
				BelegeModul.IBeleg beleg = BelegeModul.Belege.BelegErzeugen(User.Current, 
					BelegeModul.BelegTyp.Aufwandspreisanfrage);
				// The first price request goes to the supplier of the first sorted tier. The
				// empty-tier check above ensures that index 0 exists.
				beleg.Geschäftspartner = rabatte[0].Lieferant;
				anzahleinkaufsbelege++;
				//Standardsteuerschlüssel holen
				//15.12.2005
				FiBuModul.Steuerschlüssel ssEK = FiBuModul.Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
				for(int i=0; i<rabatte.Length; i++)
				{
					ArtikelModul.Rabatte.Rabatt rabatt = rabatte[i];
					// The type check runs per tier inside the loop. Any tiers saved before a
					// failure are rolled back in the catch.
					if(rabatt.RabattTyp != ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge)
					{
						throw (new ApplicationException(Sprachtools.Translate("Es kann nur für den Rabatttyp " + "'Festpreis ab' eine Fremdleistungspreisanfrage durchgeführt werden!")));
					}//if(rabatt.RabattTyp != RabattTyp.FestpreisAbMenge)

					//und noch eine Position dran hängen:
					BelegeModul.BasisArtikelPosition apos = new BelegeModul.BasisArtikelPosition(beleg, 
						BelegeModul.PositionsTyp.Artikel);
					apos.EinheitUmrechnungsFaktor = 1;
					//die Einheit des Rabattes wird übernommen!
					apos.Einheit = rabatt.Einheit;
					apos.Bestellnummer = "";
					//es erfolgt hier keine Rabattrechnung, da dies der Lieferant übernimmt!
					apos.ArtikelNummer = "*";
					apos.Bezeichnung1 = bezeichnung;
					apos.Bezeichnung2 = bezeichnung2;
					apos.Steuerschlüssel = apos.Beleg.SteuerschlüsselTest(ssEK.ID);
					//die Menge des Rabattes wird übernommen!
					apos.Menge = rabatt.Menge;
					// Without an article number, the position keeps "*" as its article number and
					// only the passed-in descriptions.
					if(nummer != "")
					{
						apos.Artikel = ArtikelModul.Artikel.Load(nummer);
						if(apos.Artikel != null)
						{
							apos.ArtikelNummer = nummer;
							//Wenn keine Bezeichnung eingegeben wird!
							if(apos.Bezeichnung1 == "")
							{
								apos.Bezeichnung1 = apos.Artikel.Bezeichnung;
							}//if(apos.Bezeichnung1 == "")
							//Wenn keine Bezeichnung2 eingegeben wird!
							if(apos.Bezeichnung2 == "")
							{
								apos.Bezeichnung2 = apos.Artikel.Beschreibung;
							}//if(apos.Bezeichnung2 == "")
							apos.Bestellnummer = apos.Artikel.Artikelnummer;
							// The short text is compared as plain text, so RTF that holds only
							// formatting counts as empty and the article short text is used.
							if(WindowsControlLibrary.Converter.ConvertRtfToText(rtfKurztext) == "")
							{
								apos.KurzText = BelegeModul.Belege.SprachTextHolen("Artikelkurztext", 
									apos.Artikel.BasisArtikel.KurzBeschreibung, apos.Beleg.Geschäftspartner, 
									apos.Beleg.Ansprechpartner);
							}//if(Converter.ConvertRtfToText(rtfKurztext) == "")
							else
							{
								apos.KurzText = rtfKurztext;
							}//else[if(Converter.ConvertRtfToText(rtfKurztext) == "")]
							apos.LangText = BelegeModul.Belege.SprachTextHolen("Artikellangtext", 
								apos.Artikel.BasisArtikel.LangBeschreibung, apos.Beleg.Geschäftspartner, 
								apos.Beleg.Ansprechpartner);
							//kann auch Null sein, da es hier keine Auswahlmöglichkeit zwischen
							//Posarten gibt!
							if(apos.Zeichnungsnummer != null && apos.Zeichnungsnummer == "")
							{
								apos.Zeichnungsnummer = apos.Artikel.BasisArtikel.Zeichnungsnummer;
							}//if(apos.Zeichnungsnummer == "")
							apos.Version = apos.Artikel.BasisArtikel.Version;
						}//if(apos.Artikel != null)
					}//if(nummer != "")
					beleg.Positionen.Add(apos);
					// The position number is the one-based index among the article positions. It
					// must be set after the Add, because before that IndexOf finds nothing.
					apos.BelegPositionsNummer = (1 + beleg.ArtikelPositionen.IndexOf(apos)).ToString();
					apos.Save();
					//Verknüpfung Technologie-Position mit Preisanfrage-Position!
					Planung.Technologien.FremdleistungPreisanfrage.CreateFremdleistungPreisanfrage(apos.ID, techPos.ID);
					//Wenn es die letze Staffel ist, oder die nächste von einem weiteren Lieferanten ist, 
					//so soll ein Bemerkungstext der Technologie eingefügt werden!
					if((i+1) == rabatte.Length || rabatt.Lieferant.ID != 
						rabatte[i+1].Lieferant.ID)
					{
						//Einfügen der Position mit den Techbeschreibungen!
						BelegeModul.BestellungTextPosition tpos = new BelegeModul.BestellungTextPosition(beleg);
						//15.12.2005 hier sollte auch noch eine FormatPos gesetzt werden!
						tpos.FormatPositionsTyp = BelegeModul.FormatPositionsTyp.NurText;
						SchriftartVoreinstellungen sv = 
							SchriftartVoreinstellungen.GetByID(SchriftartVoreinstellungen.BelegTextzeilen.ID);
						tpos.Rtf = WindowsControlLibrary.Converter.ConvertTextToRtf(bemerkung, sv.Font, sv.SchriftFarbe);
						beleg.Positionen.Add(tpos);
						tpos.Save();
						beleg.Save();
						beleg.LeaveEditmode();
						BelegeModul.IBelegEditFormular f = 
							new EinkaufsModul.EinkaufsBelegEditFormular(beleg);
						MdiHelper.AddChild((Form)f);
						//Neues Beleg laden!
						if((i+1) != rabatte.Length && rabatt.Lieferant.ID != 
							rabatte[i+1].Lieferant.ID)
						{
							//neuer Einkaufsbeleg!
							beleg = BelegeModul.Belege.BelegErzeugen(User.Current, 
								BelegeModul.BelegTyp.Aufwandspreisanfrage);
							beleg.Geschäftspartner = rabatte[i+1].Lieferant;
							anzahleinkaufsbelege++;
						}//if((i+1) != rabatte.Length && rabatt.Lieferant.ID != rabatte[(int)i+1].Lieferant.ID)
					}//if((i+1 == rabatte.Length) || (rabatt.Lieferant.ID != rabatte[(int)i+1].Lieferant.ID))
				}//for(int i=0; i<rabatte.Length; i++)
				if(anzahleinkaufsbelege > 1)
				{
					MessageBox.Show(Sprachtools.Translate("Es wurden {0} Preisanfragen " + "für die entsprechenden Lieferanten erzeugt.", anzahleinkaufsbelege), 
						Sprachtools.Translate("Meldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}//if(anzahleinkaufsbelege > 1)
				else
				{
					MessageBox.Show(Sprachtools.Translate("Es wurde eine Preisanfrage für " + "den entsprechenden Lieferanten erzeugt."), 
						Sprachtools.Translate("Meldung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}//else[if(anzahleinkaufsbelege > 1)]
				// The commit comes only after the message boxes, so the transaction stays open
				// while the user confirms the dialog.
				User.Current.Datenbankverbindung.Commit();
			}//try
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				// The rollback also undoes the requests already saved for earlier suppliers.
				// Windows opened for them through MdiHelper stay open.
				throw ex;
			}//catch
		}//public static void PreisAnfrageAuslösen(Planung.Technologien.TechnologiePosition techPos, string nummer, string bezeichnung, string bezeichnung2, string bemerkung, string rtfKurztext)
		/// <summary>
		/// Löst die Bestellung einer Fremdleistung aus.
		/// </summary>
		/// <param name="rabatt">Ein Rabatt für den Artikel aus dem Fertigungsauftrag</param>
		/// <param name="lieferTermin">Der Liefertermin</param>
		/// <param name="fap">Die betroffene Fertigungsauftragsposition</param>
		/// <param name="artikel">Ein FenvitoObjekt (Artikel oder Lieferantenkatalog)</param>
		/// <param name="rtfNotiz">Die Teilnotiz</param>
		/// <param name="rtfKt">Der Artikelkurztext (Rtf)</param>
		/// <param name="bez2">Artikelbezeichnung 2</param>
		/// <param name="menge">Die Menge</param>
		/// <param name="belegid">Beleg ID oder int.MaxValue bei neuem Beleg</param>
		/// <param name="bezeichnungAusPosition">Bei true wird die Bezeichnung 1 und 2 aus Fremdleistungstechnologieposition verwendet wird, 
		/// ansonsten wird hier die Artikelbezeichnung verwendet.</param>
		public static void BestellungAuslösen(ArtikelModul.Rabatte.Rabatt rabatt, FenvitoDate lieferTermin, 
			FertigungsauftragPosition fap, object artikel, string rtfNotiz, string rtfKt, string bez2, decimal menge, int belegid, bool bezeichnungAusPosition)
		{
			try
			{
				// 18.02.2010 Prüfen ob es sich um einen Neuen Beleg oder Änderung des Belegs handelt
				bool neuerBeleg = !DatensatzToolkit.IsValidID(belegid);

				// 18.02.2010 Belegposition ID aus Artikelparameter klären
				BelegeModul.PositionsTyp belposID = artikel is LieferantenkatalogModul.Lieferantenkatalog ? BelegeModul.PositionsTyp.Lieferantenartikel : BelegeModul.PositionsTyp.Artikel;

				// The transaction starts before the checks, so a failed check also ends in the
				// rollback.
				User.Current.Datenbankverbindung.BeginTransaction();
				//Vorbedingung //Wichtig!
				if(rabatt == null)
				{
					throw (new ApplicationException(Sprachtools.Translate("Keine gültige Rabattstaffel übergeben!")));
				}//if(rabatt == null)
				//es dürfen nur Lieferanten mit einem Lieferdatum in der Zukunft verwendet werden.
				DateTime t = User.Current.Datenbankverbindung.GetDateTime();
				// The date comparison uses only year, month and day from the database server time.
				// Delivery today is allowed; only an earlier day is rejected.
				if(t.Year > lieferTermin.Date.Year)
				{
					throw (new ApplicationException(Sprachtools.Translate("Das Lieferdatum muss in der Zukunft liegen!")));
				}//if(t.Year > lieferTermin.Date.Year)
				else if(t.Year == lieferTermin.Date.Year && t.Month > lieferTermin.Date.Month)
				{
					throw (new ApplicationException(Sprachtools.Translate("Das Lieferdatum muss in der Zukunft liegen!")));
				}//else if(t.Year == lieferTermin.Date.Year && ...
				else if(t.Year == lieferTermin.Date.Year && t.Month == lieferTermin.Date.Month && 
					t.Day > lieferTermin.Date.Day)
				{
					throw (new ApplicationException(Sprachtools.Translate("Das Lieferdatum muss in der Zukunft liegen!")));
				}//else if(t.Year == lieferTermin.Date.Year && t.Month == lieferTermin.Date.Month && ...
				if(rabatt.Lieferant == null)
				{
					throw (new ApplicationException(Sprachtools.Translate("Die Preisstaffel besitzt keinen Lieferanten")));
				}//if(rabatt.Lieferant == null)
				if(rabatt.RabattTyp != ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge)
				{
					throw (new ApplicationException(Sprachtools.Translate("Es kann nur für den Rabatttyp " + "'Festpreis ab' eine Bestellung für eine " + "Fremdleistung durchgeführt werden!")));
				}//if(rabatt.RabattTyp != RabattTyp.FestpreisAbMenge)
				BelegeModul.IBeleg beleg;
				if(neuerBeleg)
				{
					beleg = BelegeModul.Belege.BelegErzeugen(User.Current, 
						BelegeModul.BelegTyp.Bestellung);
					beleg.Geschäftspartner = rabatt.Lieferant;
					//Der Ansprechpartner wird als erstes als Vorauswahl angeboten
					beleg.Ansprechpartner = BelegeModul.Belege.AnspVorauswahl(beleg.BelegTyp, beleg.Geschäftspartner, false);
				}//if(neuerBeleg)
				else
				{
					// 18.02.2010 Beleg laden, wenn es kein neuer Beleg ist (Beleg
					// wird geändert!)
					beleg = BelegeModul.Belege.BelegLaden(User.Current, belegid);
					beleg.QueryEditmode();
				}//else [if(neuerBeleg)]
				//Standardsteuerschlüssel holen
				FiBuModul.Steuerschlüssel ssEK = FiBuModul.Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
				// The position is saved right after creation, before any fields are filled. It is
				// saved once more after its number has been set.
				BelegeModul.BasisArtikelPosition apos = new BelegeModul.BasisArtikelPosition (beleg, belposID);
				apos.Save();
				//das mit dem * ist wichtig für die Test- und Setfunktion des Steuerschlüssels!
				apos.ArtikelNummer = "*";
				//hier muss "" eingegeben werden, da die Auswahl wiederum im gleichen Begriffsfeld stattfindet!
				//das mit dem * ist wichtig für die Test- und Setfunktion des Steuerschlüssels!
				apos.Bestellnummer = "";
				apos.Bezeichnung1 = fap.TechPosition.FLTechPos.ArtikelBezeichnung;
				//Artikelbezeichnung2 setzen!
				apos.Bezeichnung2 = bez2;
				apos.KurzText = rtfKt;
				apos.EinheitUmrechnungsFaktor = 1;
				//die Einheit des Rabattes wird übernommen!
				//Es wird die Einheit aus dem Mengen des FFs verwendet 05.02.04
				apos.Einheit = fap.MengeFF.AktEinheit.MatchCode;
				// The tax key is tested against the document. The article number "*" set above is
				// used by this test and set step.
				apos.Steuerschlüssel = apos.Steuerschlüssel = apos.Beleg.SteuerschlüsselTest(ssEK.ID);
				//Wenn es ein Festpreis ist, dann wird der Festpreis (übergebener Wert!) in den Einzelpreis gesetzt
				//06.2005
				
				// 07.2005 hier noch Preis pro Menge und Einzelpreis aus dem Rabattop holen!
				apos.EinzelPreis = rabatt.Wert;
				apos.PreisProMenge = rabatt.PreisPro;
					
				//die Menge des Rabattes wird übernommen!
				apos.Menge = menge;
				//11.01.05 Fälligkeitsdatum der Belegposition setzen und evtl. auch im Beleg!
				apos.FälligkeitsDatum = lieferTermin;

				// A supplier catalog entry overrides price unit, unit and article number with the
				// catalog values.
				if(belposID == BelegeModul.PositionsTyp.Lieferantenartikel)
				{
					apos.Lieferantenartikel = artikel as LieferantenkatalogModul.Lieferantenkatalog;
					apos.ArtikelNummer = apos.Lieferantenartikel.Bestellnummer;
					apos.Bestellnummer = apos.Lieferantenartikel.Bestellnummer;
					if(!bezeichnungAusPosition)
					{
						apos.Bezeichnung1 = apos.Lieferantenartikel.Bezeichnung1;
						apos.Bezeichnung2 = apos.Lieferantenartikel.Bezeichnung2;
					}
					else
					{
						apos.Bezeichnung1 = fap.TechPosition.FLTechPos.ArtikelBezeichnung;
						apos.Bezeichnung2 = bez2;
					}//else [if(!bezeichnungAusPosition)]

					apos.PreisProMenge = apos.Lieferantenartikel.PreisPro;
					apos.Einheit = apos.Lieferantenartikel.Einheit;
					if(apos.Zeichnungsnummer != null && apos.Zeichnungsnummer == "" && 
						apos.Lieferantenartikel != null && 
						apos.Lieferantenartikel.Zeichnungsnummer != null && 
						apos.Lieferantenartikel.Zeichnungsnummer != "")
					{
						apos.Zeichnungsnummer = apos.Lieferantenartikel.Zeichnungsnummer;
					}//if(apos.Zeichnungsnummer == "" && apos.Lieferantenartikel != null && ...
					if(apos.Lieferantenartikel.Artikel != null)
					{
						apos.KurzText = BelegeModul.Belege.SprachTextHolen("Artikelkurztext", 
							apos.Lieferantenartikel.Artikel.BasisArtikel.KurzBeschreibung, apos.Beleg.Geschäftspartner, 
							apos.Beleg.Ansprechpartner);
						// The short text is fetched with the key "Artikelkurztext", the long
						// text with the key "Artikellangtext".
						apos.LangText = BelegeModul.Belege.SprachTextHolen("Artikellangtext", 
							apos.Lieferantenartikel.Artikel.BasisArtikel.LangBeschreibung, apos.Beleg.Geschäftspartner, 
							apos.Beleg.Ansprechpartner);
					}//if(apos.Lieferantenartikel.Artikel != null)
				}//if(belposID == BelegeModul.PositionsTyp.Lieferantenartikel)
				else if(artikel is ArtikelModul.Artikel)
				{
					apos.Artikel = artikel as ArtikelModul.Artikel;
					apos.ArtikelNummer = apos.Artikel.Artikelnummer;
					//Dies muss nochmals enthalten sein, da dieses Objekt auch der Blankoartikel sein kann, 
					//welcher evtl. die Bezeichnung 1 und 2 eingegeben bekommen hat:
					if(apos.Bezeichnung1 == "" || !bezeichnungAusPosition)
					{
						apos.Bezeichnung1 = apos.Artikel.Bezeichnung;
					}//if(apos.Bezeichnung1 == "")
					if(apos.Bezeichnung2 == "" || !bezeichnungAusPosition)
					{
						apos.Bezeichnung2 = apos.Artikel.Beschreibung;
					}//if(apos.Bezeichnung2 == "")
					apos.Bestellnummer = apos.Artikel.Artikelnummer;
					if(WindowsControlLibrary.Converter.ConvertRtfToText(apos.KurzText) == "")
					{
						apos.KurzText = BelegeModul.Belege.SprachTextHolen("Artikelkurztext", 
							apos.Artikel.BasisArtikel.KurzBeschreibung, apos.Beleg.Geschäftspartner, 
							apos.Beleg.Ansprechpartner);
					}//if(Converter.ConvertRtfToText(apos.KurzText) == "")
					apos.LangText = BelegeModul.Belege.SprachTextHolen("Artikellangtext", 
						apos.Artikel.BasisArtikel.LangBeschreibung, apos.Beleg.Geschäftspartner, 
						apos.Beleg.Ansprechpartner);
					//kann auch Null sein, da es hier keine Auswahlmöglichkeit zwischen
					//Posarten gibt!
					if(apos.Zeichnungsnummer != null && apos.Zeichnungsnummer == "")
					{
						apos.Zeichnungsnummer = apos.Artikel.BasisArtikel.Zeichnungsnummer;
					}//if(apos.Zeichnungsnummer == "")
					apos.Version = apos.Artikel.BasisArtikel.Version;
				}//else if(artikel is ArtikelModul.Artikel)

				//Da kein Artikel als Beschaffungsart verwendet werden darf, kann es keine Auswirkungen auf das Lager heben!
				//Wenn Lagerbewegung erst nach Beleg abschließen, dann nicht.
                if (!BelegeModul.WaWiEinrichtung.GetEinrichtung().LagerbewegungErstNachBuchen || beleg.Abgeschlossen)
                    apos.LagerBebuchen();

				BelegeModul.Belege.SerialTest(apos);

				beleg.SetModified();
				beleg.Positionen.Add(apos);
				//FälligkeitDatum verschieben, falls der eingegebene Wert kleiner (früher) als das akutelle FälligkeitsDatum ist.
				//18.02.2010 Bei einem neuen Beleg soll die Fälligkeit auf jeden Fall gesetzt werden!!
				if(neuerBeleg || (!neuerBeleg && lieferTermin < beleg.FälligkeitsDatum))
				{
					beleg.FälligkeitsDatum = lieferTermin;
				}//if(neuerBeleg || (!neuerBeleg && lieferTermin < beleg.FälligkeitsDatum))
				beleg.SetModified();
				apos.BelegPositionsNummer = (1 + beleg.ArtikelPositionen.IndexOf(apos)).ToString();
				//7.2.2005
				apos.Save();

				// For contract work, each material the company supplies is added as its own
				// position with price 0 and the same stock booking rule.
				if(fap.TechPosition.Arbeitsgang.IsLohnbearbeitung)
				{
					foreach(ArtikelModul.BeistellartikelObjekt obj in fap.TechPosition.Arbeitsgang.Beistellungen)
					{
						BelegeModul.BasisArtikelPosition npos = new 
							BelegeModul.BasisArtikelPosition(beleg, BelegeModul.PositionsTyp.Beistellartikel);
						npos.Save();
						npos =
							BeistellartikelObjekt2BasisArtikelPosition(npos, obj, beleg, 
							ssEK);
						if (!BelegeModul.WaWiEinrichtung.GetEinrichtung().LagerbewegungErstNachBuchen || beleg.Abgeschlossen)
                            npos.LagerBebuchen();
						BelegeModul.Belege.SerialTest(npos);
						beleg.SetModified();
						beleg.Positionen.Add(npos);
						npos.BelegPositionsNummer = (1 + beleg.ArtikelPositionen.IndexOf(npos)).ToString();
						npos.Save();
					}//foreach(ArtikelModul.BeistellartikelObjekt obj...
				}//if(fap.TechPosition.Arbeitsgang.IsLohnbearbeitung)

				
				//Ein Bestellung kann nicht mit einer Preisanfrage erfasst werden!
				//Somit muss ein Feld in der Fremdleistung "Spezialcustom1" für die Notiz -> Visible=false eingefügt werden!
				//Texteditor-Position für die ArtENotiz eintragen! 
				//12.01.05 wird jetzt immer gemacht, da das Speichern der BestellbelegenEdit und IAEdit auch bei neuem Beleg über belegid abgefragt wird. 
				BelegeModul.BestellungTextPosition tpos = new BelegeModul.BestellungTextPosition(beleg);
				//15.12.2005 hier sollte auch noch eine FormatPos gesetzt werden!
				tpos.FormatPositionsTyp = BelegeModul.FormatPositionsTyp.NurText;
				tpos.Rtf = rtfNotiz;
				beleg.Positionen.Add(tpos);
				//12.01.05
				tpos.Save();
				// The note position is still passed to Fremdleistung below after it has been
				// removed, so the record always gets a text position object.
				if(tpos.Text == "")
				{
					beleg.Positionen.Remove(tpos);
				}//if(tpos.Text == "")
				beleg.SetModified();
				beleg.Save();
				//wichtig vor dem MdiAddChild (es öffnet sich die Form auf die der Lock wartet!)
				beleg.LeaveEditmode();
				{
					Fremdleistung fl = new Fremdleistung(fap, beleg, apos, tpos);
					fl.Save();
					fap.SetModified();
					fap.FremdleistungID = fl.ID;
					fap.MengeFF.Wert = menge;
					// The true flag is passed on for the save of the document link.
					fap.Save(fap.FEAuftrag.ID, true);	//true wichtig zbs. für Beleg
				}
				User.Current.Datenbankverbindung.Commit();
			}//try
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}//catch
		}//public static void BestellungAuslösen(ArtikelModul.Rabatte.Rabatt rabatt, FenvitoDate lieferTermin, FertigungsauftragPosition fap, object artikel, string rtfNotiz, string rtfKt, string bez2, decimal menge, int belegid, bool bezeichnungAusPosition)

		/// <summary>
		/// Copies a supplied-material entry onto a position at zero price. obj.Artikel must not be
		/// null, because its article number and base article are read. The beleg parameter is not
		/// read; bap.Beleg is used instead.
		/// </summary>
		private static BelegeModul.BasisArtikelPosition BeistellartikelObjekt2BasisArtikelPosition(BelegeModul.BasisArtikelPosition bap, ArtikelModul.BeistellartikelObjekt obj, BelegeModul.IBeleg beleg, FiBuModul.Steuerschlüssel ss)
		{
			bap.Artikel = obj.Artikel;
			bap.ArtikelNummer2 = obj.Artikelnummer2;
			bap.Bezeichnung1 = obj.Bezeichnung;
			bap.Einheit = obj.Einheit;
			bap.Menge = obj.Menge;
			bap.ZielLager = obj.Ziellagerplatz;
			bap.Ausgangslager = obj.Ausgangslagerplatz;
			bap.EinheitUmrechnungsFaktor = 1;
			bap.Steuerschlüssel = bap.Beleg.SteuerschlüsselTest(ss.ID);
			bap.EinzelPreis = 0;
			bap.PreisProMenge = 0;
			//25.12.2004
			bap.ArtikelNummer = bap.Artikel.Artikelnummer;
			bap.Bestellnummer = bap.Artikel.Artikelnummer;
			bap.Zeichnungsnummer = bap.Artikel.BasisArtikel.Zeichnungsnummer;
			//28.12.2004
			bap.Version = bap.Artikel.BasisArtikel.Version;
			return bap;
		}//private static BelegeModul.BasisArtikelPosition BeistellartikelObjekt2BasisArtikelPosition(BelegeModul.BasisArtikelPosition bap, ArtikelModul.BeistellartikelObjekt obj, BelegeModul.IBeleg beleg, FiBuModul.Steuerschlüssel ss)

		/// <summary>
		/// Die Position wird zur WE und zusätzlich zur Fremdleistung hinzugefügt.
		/// </summary>
		/// <param name="pos">Die bestehende Belegposition als IPosition</param>
		/// <param name="fap">Die Fertigungsauftragsposition (ist immer vorhanden, da Teilnotiz!)</param>
		/// <param name="rtfNotiz">Die TeilnotizAuftrag</param>
		/// <param name="menge">die Menge der FertigungsauftragsPosition</param>
		/// <returns></returns>
		public static bool WEZuordnen(BelegeModul.IPosition pos, FertigungsauftragPosition fap, string 
			rtfNotiz, decimal menge)
		{
			try
			{
				User.Current.Datenbankverbindung.BeginTransaction();
				BelegeModul.IArtikelPosition apos = pos as BelegeModul.IArtikelPosition;
				BelegeModul.BasisArtikelPosition bapos = apos as BelegeModul.BasisArtikelPosition;
				//Einfügen der Texteditor Position bzw. Position Teilenotiz Auftrag!
				BelegeModul.BestellungTextPosition tpos = new BelegeModul.BestellungTextPosition(pos.Beleg);
				tpos.Rtf = rtfNotiz;
				tpos.FormatPositionsTyp = BelegeModul.FormatPositionsTyp.NurText;
				tpos.Save();
				//ausprobieren wegen Sperre etc.
				pos.Beleg.QueryEditmode();
				//Einfügen der Texteditor Position bzw. Teilenotiz Auftragsposition in den Beleg!
				pos.Beleg.Positionen.Insert(bapos.BelegPosition, tpos);
				tpos.Save();
				
				//hier vor der WE.
				Fremdleistung f = new Fremdleistung(fap, pos.Beleg, bapos, tpos);
				f.Save();

				pos.Beleg.SetModified();
				pos.Beleg.Save();
				pos.Beleg.LeaveEditmode();
				fap.SetModified();
				fap.FremdleistungID = f.ID;
				fap.MengeFF.Wert = menge;
				
                //25.10.2006 gibt hier Probleme beim Schnellanlegen, die Fremdleistungsposition wird 
                //dann direkt ins Auftsragsgeschäft hineingemappt, dies führt dann direkt zu einem lock!
                fap.Save(fap.FEAuftrag.ID, true);	//true wichtig zbs. für Beleg
				
                User.Current.Datenbankverbindung.Commit();
				return true;
			}//try
			catch(Exception ex)
			{
				User.Current.Datenbankverbindung.Rollback();
				throw ex;
			}//catch
		}//public static bool WEZuordnen(BelegeModul.IPosition pos, FertigungsauftragPosition fap, string rtfNotiz,decimal menge)
	
		/// <summary>
		/// Orders tiers by supplier ID ascending, then by quantity ascending. It throws if either
		/// tier has no supplier.
		/// </summary>
		private class RabattLieferantComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				ArtikelModul.Rabatte.Rabatt ra = x as ArtikelModul.Rabatte.Rabatt;
				ArtikelModul.Rabatte.Rabatt rb = y as ArtikelModul.Rabatte.Rabatt;
				if(ra.Lieferant == null || rb.Lieferant == null)
				{
					throw (new ApplicationException(Sprachtools.Translate("Einer Staffel wurde kein Lieferant hinterlegt!")));
				}//if(ra.Lieferant == null || rb.Lieferant == null)
				if(ra.Lieferant.ID < 
					rb.Lieferant.ID)
				{
					return (-1);
				}//if(((GeschäftspartnerModul.Geschäftspartner)ra.Lieferant).ID < ...
				else if(ra.Lieferant.ID > 
					rb.Lieferant.ID)
				{
					return (1);
				}//else if(((GeschäftspartnerModul.Geschäftspartner)ra.Lieferant).ID > ...
				else
				{
					//Wenn Lieferant gleich ist, dann auch nach Menge sortieren: (muss eigentlich so schon garantiert sein!)
					if(ra.Menge < rb.Menge)
					{
						return (-1);
					}//if(ra.Menge < rb.Menge)
					else if(ra.Menge > rb.Menge)
					{
						return (1);
					}//else if(ra.Menge > rb.Menge)
					else
					    return 0;
				}//else [if(((GeschäftspartnerModul.Geschäftspartner)ra.Lieferant).ID < ...]
			}//public int Compare(object x, object y)
		}//private class RabattLieferantComparer : IComparer
	}
}
