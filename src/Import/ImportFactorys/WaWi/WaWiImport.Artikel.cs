/*
 * Imports the rows of the article table of a WaWi dataset into article master data, one database
 * transaction per row. For each row the method loads the base article whose variant already
 * carries the row's first article number, or creates a new one. It copies names, type, accounts,
 * tax keys, units, dimensions, prices, flags and up to two suppliers onto it, then saves it and
 * adds sales price tiers and texts. A failing row is rolled back and written to an error log, and
 * the loop moves on to the next row. Every processed row is removed from the dataset, and the
 * log's file name is returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Collections;


using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Stammdaten;
using Logistik;
using PersonalModul;
using PPS;
using Fenvito.Globalization;
using Fenvito.Data;

namespace Import.ImportFactorys.WaWi
{
	#region WaWiImport
	public partial class WaWiImport
	{

		/// <summary>
		/// Returns the name of the error log file that was filled while importing. The dataset
		/// passed in is changed: its article table is empty after the call, because each row is
		/// removed once it has been handled, whether it succeeded or failed.
		/// </summary>
		public static string ImportArtikel(Import.DataSetKlassen.WaWi.WaWiDataSet wawiDS)
		{
			// Read once for the progress dialog's maximum and counter text; the loop itself checks
			// the live row count, which shrinks as rows are removed.
			int AnzahlArtikel = wawiDS.Artikel.Rows.Count;
			int ix = 0;
			int iAnzahl = 0;
			// The chart-of-accounts ID and the user's language are read once, before the loop, and
			// reused in every account lookup and in the pin text for every row.
			int iSKR = FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID;
			int iSpracheId = Benutzerverwaltung.User.Current.Mandant.SprachID;
			// The unit with ID 3 is loaded once and used for the length, width and height of every
			// article.
			Einheit einheitMeter = Einheiten.GetEinheitByID(3);

			// Collects one line per failed row or failed sub-step; the file is only finished by
			// DateiAbschließen after the loop.
			Fehlerdatei dateiFehler = new Fehlerdatei("Artikel.log");
			// Paired with EndCacheEvents after the loop, so every row is imported inside this
			// bracket.
			FenvitoEvents.BeginCacheEvents();
			ProgressDialog3 dlgWaitInfo = new ProgressDialog3();
			dlgWaitInfo.SetMaximum(AnzahlArtikel);
			dlgWaitInfo.Show();
			// Declared once outside the loop and never assigned here, so every category lookup
			// receives this same null reference.
			IList listeKategorien=null;
			// The index is decremented in the finally block after each row is removed, so i stays
			// 0 and the loop ends when the table is empty; with 3 rows it runs 3 times.
			for (int i = 0; i < wawiDS.Artikel.Rows.Count; i++)
			{
				DataSetKlassen.WaWi.WaWiDataSet.ArtikelRow Artikel = (DataSetKlassen.WaWi.WaWiDataSet.ArtikelRow)wawiDS.Artikel.Rows[i];
				dlgWaitInfo.Text = Sprachtools.Translate("Artikel erstellen: {0} von {1}", ix, AnzahlArtikel);
				dlgWaitInfo.Increment(1);
				dlgWaitInfo.Select();
				dlgWaitInfo.Refresh();
				ix++;
				ArtikelModul.BasisArtikel ArtBas = null;
				try
				{
					try
					{
						// Each row gets its own transaction: the Commit at the end of the try
						// keeps the row, and the catch rolls back everything it wrote, including
						// supplier catalogs and price tiers.
						Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();

						// Switched on for the duration of one row and reset in the finally block,
						// even when the row fails.
						ArtikelModul.BasisArtikel.ASCII_IMPORT = true;
						ArtBas = null;

						// Without a first article number there is nothing to match or create, so
						// the row fails and is logged by the outer catch.
						if (Artikel.IsArtikelnummer1Null())
							throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Artikelnummer1 angeben!"));
						// Matching is by the variant's article number, so importing the same row
						// twice updates the existing base article instead of creating a second
						// one.
						using (IDataReaderEx RBasisartikel = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT ba.basisartikelid FROM basisartikel ba JOIN varianten v ON v.basisartikelid=ba.basisartikelid AND aartikelnummer='" + DbTools.Escape(Artikel.Artikelnummer1)+ "'"))
						{
							// If a variant matches, its base article is loaded by ID; otherwise a
							// new, empty base article is created for the current user.
							ArtBas = (RBasisartikel.Read() ? new ArtikelModul.BasisArtikel(Benutzerverwaltung.User.Current, ((IDataRecordEx)RBasisartikel).GetInt32("basisartikelid")) : new ArtikelModul.BasisArtikel(Benutzerverwaltung.User.Current));
						}
						// Put into edit mode before any property is set; the finally block leaves
						// edit mode again through LeaveEditmode.
						ArtBas.QueryEditmode();
						ArtBas.DefaultVariante.Artikelnummer = Artikel.Artikelnummer1;
						if (!Artikel.IsArtikelbezeichnung1Null())
							ArtBas.DefaultVariante.Bezeichnung = Artikel.Artikelbezeichnung1;
						if (!Artikel.IsArtikeltypNull())
						{
							// Compared trimmed and in lower case against the lower-cased names of
							// the article types, so " Warenartikel " still matches; an unknown
							// value leaves the article's current type unchanged.
							string ArtikelTyp = Artikel.Artikeltyp.Trim().ToLower();
							// The single letter "p" is also accepted as a production article.
							if (ArtikelTyp == ArtikelModul.ArtikelTyp.Produktionsartikel.Bezeichnung.ToLower() || ArtikelTyp=="p")
								ArtBas.ArtikelTyp = ArtikelModul.ArtikelTyp.Produktionsartikel;
							else if (ArtikelTyp == ArtikelModul.ArtikelTyp.EinmalArtikel.Bezeichnung.ToLower())
								ArtBas.ArtikelTyp = ArtikelModul.ArtikelTyp.EinmalArtikel;
							else if (ArtikelTyp == ArtikelModul.ArtikelTyp.Dienstleistung.Bezeichnung.ToLower())
								ArtBas.ArtikelTyp = ArtikelModul.ArtikelTyp.Dienstleistung;
							else if (ArtikelTyp == ArtikelModul.ArtikelTyp.Warenartikel.Bezeichnung.ToLower())
								ArtBas.ArtikelTyp = ArtikelModul.ArtikelTyp.Warenartikel;
						}

						// A production article without a technology gets a new technology built
						// from its default variant, and that technology's ID is stored on the
						// variant.
						if (ArtBas.ArtikelTyp == ArtikelModul.ArtikelTyp.Produktionsartikel && ArtBas.DefaultVariante.TechnologieID <= 0)
						{
							global::PPS.Planung.Technologien.Technologie tech = new global::PPS.Planung.Technologien.Technologie(ArtBas.DefaultVariante);
							ArtBas.DefaultVariante.TechnologieID = tech.ID;
						}
						if (!Artikel.IsArtikelnummer2Null())
							ArtBas.DefaultVariante.Artikelnummer2 = Artikel.Artikelnummer2;
						if (!Artikel.IsArtikelbezeichnung2Null())
							ArtBas.DefaultVariante.Beschreibung = Artikel.Artikelbezeichnung2;
						if (!Artikel.IsEANNull())
							ArtBas.DefaultVariante.Barcode = Artikel.EAN;

						// The sales account number is used only when it parses as an integer;
						// iAnzahl serves only as the output of that check. Otherwise the account
						// is derived from the revenue account group below.
						if (!Artikel.IsKontoVKNull() && Artikel.KontoVK != "" && int.TryParse(Artikel.KontoVK, out iAnzahl))
						{
							string strKonto = "select sachkontoid from sachkonto where skrnummer=" + iSKR + " and nummer=" + Artikel.KontoVK;
							using (IDataReaderEx RAccount = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strKonto))
							{
								if (RAccount.Read())
									ArtBas.ErlöskontoID = ((IDataRecordEx)RAccount).GetInt32("sachkontoid");
							}
						}
						else
						{
							// Groups "1" to "5" each append a fixed account number, so group "2"
							// yields the query ending in "nummer=4400"; any other group leaves the
							// query ending in "=".
							if (!Artikel.IsErfolgskontengruppeNull())
							{
								string strKonto = "select sachkontoid from sachkonto where skrnummer=" + iSKR + " and nummer=";
								if (Artikel.Erfolgskontengruppe == "1")
									strKonto = strKonto + "4401";
								else if (Artikel.Erfolgskontengruppe == "2")
									strKonto = strKonto + "4400";
								else if (Artikel.Erfolgskontengruppe == "3")
									strKonto = strKonto + "4402";
								else if (Artikel.Erfolgskontengruppe == "4")
									strKonto = strKonto + "4404";
								else if (Artikel.Erfolgskontengruppe == "5")
									strKonto = strKonto + "4403";

								// A query still ending in "=" means the group had no mapping, so
								// no lookup runs and the revenue account stays unchanged; the same
								// holds when no account row matches.
								if (!strKonto.EndsWith("="))
								{
									using (IDataReaderEx RAccount = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strKonto))
									{
										if (RAccount.Read())
											ArtBas.ErlöskontoID = ((IDataRecordEx)RAccount).GetInt32("sachkontoid");
									}
								}
							}
						}

						// The cost account follows the same rule as the sales account: use the
						// explicit number if it parses, otherwise map the expense group.
						if (!Artikel.IsKontoEKNull() && Artikel.KontoEK != "" && int.TryParse(Artikel.KontoEK, out iAnzahl))
						{
							string strKonto = "select sachkontoid from sachkonto where skrnummer=" + iSKR + " and nummer=" + Artikel.KontoEK;
							using (IDataReaderEx RAccount = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strKonto))
							{
								if (RAccount.Read())
									ArtBas.KostenkontoID = ((IDataRecordEx)RAccount).GetInt32("sachkontoid");
							}
						}
						else
						{
							// Only the groups "AW" and "AL" are mapped; any other value leaves the
							// query ending in "=" and skips the lookup.
							if (!Artikel.IsAufwandskontengruppeNull())
							{
								string strKonto = "select sachkontoid from sachkonto where skrnummer=" + iSKR + " and nummer=";
								if (Artikel.Aufwandskontengruppe == "AW")
									strKonto = strKonto + "5400";
								else if (Artikel.Aufwandskontengruppe == "AL")
									strKonto = strKonto + "5900";

								if (!strKonto.EndsWith("="))
								{
									using (IDataReaderEx RAccount = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strKonto))
									{
										if (RAccount.Read())
											ArtBas.KostenkontoID = ((IDataRecordEx)RAccount).GetInt32("sachkontoid");
									}
								}
							}
						}


						// The purchase tax key ID is taken from the revenue account group, not
						// from the StSchlEK value, which only decides whether a lookup happens.
						// Groups "1", "4" and "6" have no mapping and leave the key unchanged.
						if (!Artikel.IsStSchlEKNull() && !Artikel.IsErfolgskontengruppeNull())
						{
							string strArtsteur = "select steuerschluesselid from steuerschluessel where steuerschluesselid=";
							if (Artikel.Erfolgskontengruppe == "3")
								strArtsteur = strArtsteur + "1001";
							if (Artikel.Erfolgskontengruppe == "2")
								strArtsteur = strArtsteur + "2";
							if (Artikel.Erfolgskontengruppe == "5")
								strArtsteur = strArtsteur + "1";
							if (Artikel.Erfolgskontengruppe == "7")
								strArtsteur = strArtsteur + "500";
							if (Artikel.Erfolgskontengruppe == "8")
								strArtsteur = strArtsteur + "501";
							if (Artikel.Erfolgskontengruppe == "9")
								strArtsteur = strArtsteur + "1000";
							if (!strArtsteur.EndsWith("="))
							{
								using (IDataReaderEx RSteuer = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strArtsteur))
								{
									if (RSteuer.Read())
										ArtBas.SteuerschlüsselEKID = ((IDataRecordEx)RSteuer).GetInt32("steuerschluesselid");
								}
							}
						}
						// The sales tax key uses the same group-to-ID mapping as the purchase key,
						// so both end up with the same key ID whenever both columns are filled.
						if (!Artikel.IsStSchlVKNull() && !Artikel.IsErfolgskontengruppeNull())
						{
							string strArtsteur = "select steuerschluesselid from steuerschluessel where steuerschluesselid=";
							if (Artikel.Erfolgskontengruppe == "3")
								strArtsteur = strArtsteur + "1001";
							if (Artikel.Erfolgskontengruppe == "2")
								strArtsteur = strArtsteur + "2";
							if (Artikel.Erfolgskontengruppe == "5")
								strArtsteur = strArtsteur + "1";
							if (Artikel.Erfolgskontengruppe == "7")
								strArtsteur = strArtsteur + "500";
							if (Artikel.Erfolgskontengruppe == "8")
								strArtsteur = strArtsteur + "501";
							if (Artikel.Erfolgskontengruppe == "9")
								strArtsteur = strArtsteur + "1000";
							if (!strArtsteur.EndsWith("="))
							{
								using (IDataReaderEx RSteuer = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strArtsteur))
								{
									if (RSteuer.Read())
										ArtBas.SteuerschlüsselVKID = ((IDataRecordEx)RSteuer).GetInt32("steuerschluesselid");
								}
							}
						}

						// "s" and "v" are compared case-insensitively; any other value keeps the
						// article's current serial number handling.
						if (!Artikel.IsSeriennummernNull())
						{
							if (Artikel.Seriennummern.ToLower() == "s")
								ArtBas.SerienNrVerw = ArtikelModul.SerienNrVerw.LagerPlusVerkauf;
							if (Artikel.Seriennummern.ToLower() == "v")
								ArtBas.SerienNrVerw = ArtikelModul.SerienNrVerw.Verkauf;
						}

						if (!Artikel.IsMatchcodeNull())
							ArtBas.Matchcode = Artikel.Matchcode;

						// Articles are locked unless the row gives a value other than "*", "J",
						// "1" or "Y"; a missing column therefore leaves the article locked.
						ArtBas.ArtikelSperre = true;
						if (!Artikel.IsArtikelsperreNull())
						{
							// Any non-null value outside these four, including "N" or an empty
							// string, unlocks the article.
							if (Artikel.Artikelsperre == "*" || Artikel.Artikelsperre == "J" || Artikel.Artikelsperre == "1" || Artikel.Artikelsperre == "Y")
								ArtBas.ArtikelSperre = true;
							else
								ArtBas.ArtikelSperre = false;
						}

						if (!Artikel.IsLagerführungNull())
						{
							// Stock keeping and the ML flag are always set together, both on or
							// both off.
							if (Artikel.Lagerführung == "*" || Artikel.Lagerführung == "J" || Artikel.Lagerführung == "1" || Artikel.Lagerführung == "Y")
							{
								ArtBas.Bestandführung = true;
								ArtBas.MLFührung = true;
							}
							else
							{
								ArtBas.Bestandführung = false;
								ArtBas.MLFührung = false;
							}
						}
						// Each comma-separated category is looked up or created as a goods
						// category and added under its own text, so "A,B" adds two entries.
						if (!Artikel.IsKategorienNull())
						{
							string[] a = stringTokenizer(Artikel.Kategorien, ',', true);
							for (int j = 0; j < a.Length; j++)
							{
								ArtBas.KategorienListe.Add(LadeOderErstelleKategorie(listeKategorien, a[j], KategorienTyp.WarenKategorien), a[j]);
							}
						}
						if (!Artikel.IsEinheitNull())
						{
							// Trimmed and lower-cased first, so "KG" and " kg" both match; a unit
							// text with no branch below leaves the article's units unchanged.
							string einheitText = Artikel.Einheit.ToLower().Trim();
							if (einheitText == "kg")
							{
								ArtBas.PPSEinheit = Einheiten.GetEinheitByID(19);
								ArtBas.EKEinheit = "kg";
								ArtBas.VKEinheit = "kg";
							}
							else if (einheitText == "m")
							{
								ArtBas.PPSEinheit = Einheiten.GetEinheitByID(6);
								ArtBas.EKEinheit = "Meter";
								ArtBas.VKEinheit = "Meter";
							}
							else if (einheitText == "dm²" || einheitText == "dm2")
							{
								ArtBas.PPSEinheit = Einheiten.GetEinheitByID(23);
								// Sales quantities in dm² are converted to the production unit
								// with factor 0.01, so 250 dm² become 2.5 production units.
								ArtBas.FaktorVkZuPPS = 0.01M;
								ArtBas.EKEinheit = "dm²";
								ArtBas.VKEinheit = "dm²";
							}
							else if (einheitText == "tag" || einheitText == "tage" || einheitText == "d")
							{
								ArtBas.PPSEinheit = Einheiten.GetEinheitByID(14);
								ArtBas.EKEinheit = "Tage";
								ArtBas.VKEinheit = "Tage";

								// Makes sure a unit row named 'Tage' exists, inserting it inside
								// this row's transaction if the lookup finds none.
								using (IDataReaderEx r1 = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("select EinheitID from einheit where aBez='Tage'"))
								{
									if (!r1.Read())
									{
										Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT INTO einheit(aBez) VALUES('Tage')");
									}
								}
							}
							else if (einheitText == "stunde" || einheitText == "stunden" || einheitText == "std." || einheitText == "std" || einheitText == "h")
							{
								ArtBas.PPSEinheit = Einheiten.GetEinheitByID(13);
								ArtBas.EKEinheit = "Stunden";
								ArtBas.VKEinheit = "Stunden";
							}
						}

						// Dimensions are taken as plain numbers and always given the unit loaded
						// before the loop; missing values keep the variant's current dimension.
						if (!Artikel.IsLängeNull())
							ArtBas.DefaultVariante.Länge = new WertEinheit((decimal)Artikel.Länge, einheitMeter);
						if (!Artikel.IsBreiteNull())
							ArtBas.DefaultVariante.Breite = new WertEinheit((decimal)Artikel.Breite, einheitMeter);
						if (!Artikel.IsHöheNull())
							ArtBas.DefaultVariante.Höhe = new WertEinheit((decimal)Artikel.Höhe, einheitMeter);

						decimal vkPreis = 0;
						// The one sales price is written to all six price list entries; vkPreis
						// keeps it for the supplier catalog's retail price and stays 0 when the
						// column is empty.
						if (!Artikel.IsVerkaufspreisNull())
						{
							for (int ip = 0; ip < 6; ip++)
								ArtBas.DefaultVariante.PreisListe[ip] = Artikel.Verkaufspreis;
							vkPreis = Artikel.Verkaufspreis;
						}

						// "ja" and "j" are compared case-insensitively, "*" and "1" exactly; any
						// other non-null value sets the flag to false.
						if (!Artikel.IsProvisionsfähigNull())
							ArtBas.Provision = (Artikel.Provisionsfähig.ToLower() == "ja" || Artikel.Provisionsfähig.ToLower() == "j" || Artikel.Provisionsfähig == "*" || Artikel.Provisionsfähig == "1");
						if (!Artikel.IsRabattfähigNull())
							ArtBas.PositionsRabatt = (Artikel.Rabattfähig.ToLower() == "ja" || Artikel.Rabattfähig.ToLower() == "j" || Artikel.Rabattfähig == "*" || Artikel.Rabattfähig == "1");
						// The same discountable column controls both the line discount flag above
						// and the cash discount flag here.
						if (!Artikel.IsRabattfähigNull())
							ArtBas.Skonto = (Artikel.Rabattfähig.ToLower() == "ja" || Artikel.Rabattfähig.ToLower() == "j" || Artikel.Rabattfähig == "*" || Artikel.Rabattfähig == "1");

						// Set for every imported article regardless of the row's content.
						ArtBas.Negativbestandwarnung = true;
						ArtBas.NegativbestandZulassen = false;

						// Written after the EAN, so when both columns are filled the Barcode
						// column wins.
						if (!Artikel.IsBarcodeNull())
							ArtBas.DefaultVariante.Barcode = Artikel.Barcode;
						// The weight keeps its number and only gets a unit: the weight unit codes
						// "16", "17", "18" and "20" select the unit with that ID, and any other
						// code or a missing code selects the unit with ID 19.
						if (!Artikel.IsGewichtNull())
						{
							Einheit units = null;
							if (!Artikel.IsGewichtseinheitNull())
							{
								if (Artikel.Gewichtseinheit.ToUpper() == "16")
									units = Einheiten.GetEinheitByID(16);
								else if (Artikel.Gewichtseinheit.ToUpper() == "17")
									units = Einheiten.GetEinheitByID(17);
								else if (Artikel.Gewichtseinheit.ToUpper() == "18")
									units = Einheiten.GetEinheitByID(18);
								else if (Artikel.Gewichtseinheit.ToUpper() == "20")
									units = Einheiten.GetEinheitByID(20);
								else
									units = Einheiten.GetEinheitByID(19);
							}
							else
							{
								units = Einheiten.GetEinheitByID(19);
							}
							ArtBas.DefaultVariante.Gewicht = new WertEinheit(Artikel.Gewicht, units);
						}
						// DateTime.MinValue and DateTime.MaxValue act as "no limit" and leave the
						// variant's validity dates untouched.
						if (!Artikel.IsGültig_abNull() && Artikel.Gültig_ab != DateTime.MinValue)
							ArtBas.DefaultVariante.GültigAb = (FenvitoDate)Artikel.Gültig_ab;
						if (!Artikel.IsGültig_bisNull() && Artikel.Gültig_bis != DateTime.MaxValue)
							ArtBas.DefaultVariante.GültigBis = (FenvitoDate)Artikel.Gültig_bis;

						// Supplier 1's purchase price becomes the manual purchase price only when
						// no general purchase price is given and the price-per quantity is
						// positive; EKMenge then takes that quantity.
						if (!Artikel.IsLieferant1Null() && Artikel.IsEinkaufspreisNull() && !Artikel.IsLieferant1EKPNull() && !Artikel.IsLieferant1EKPproNull() && Artikel.Lieferant1EKPpro > 0)
						{
							ArtBas.DefaultVariante.EKPmanuell = Artikel.Lieferant1EKP;
							ArtBas.EkpSchema = ArtikelModul.EkpSchema.EkpManuell;
							ArtBas.EKMenge = Artikel.Lieferant1EKPpro;
						}

						// A general purchase price always overrides the supplier 1 price set just
						// above, but keeps the EKMenge that was set there.
						if (!Artikel.IsEinkaufspreisNull())
						{
							ArtBas.DefaultVariante.EKPmanuell = Artikel.Einkaufspreis;
							ArtBas.EkpSchema = ArtikelModul.EkpSchema.EkpManuell;
						}

						// Supplier numbers of 2 or less are skipped entirely. Failures in this
						// block are only logged, and the article itself is still saved and
						// committed.
						if (!Artikel.IsLieferant1Null() && Artikel.Lieferant1 > 2)
						{
							try
							{
								int lieferant = Artikel.Lieferant1;
								if (!Artikel.IsLieferant1BSNNull())
									ArtBas.DefaultVariante.Herstellernummer = Artikel.Lieferant1BSN;

								// With no lead time, price or price-per quantity, supplier 1 is
								// only linked as manufacturer by its supplier number; otherwise a
								// supplier catalog entry is created for it.
								if (Artikel.IsLieferant1LZNull() && Artikel.IsLieferant1EKPNull() && Artikel.IsLieferant1EKPproNull())
								{
									if (lieferant > 0)
									{
										using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT kundenid,eLieferantenTyp FROM kunden WHERE etyp=" + (int)GeschäftspartnerTyp.Lieferant + " AND nummer=" + lieferant))
										{
											if (r.Read())
											{
												ArtBas.HerstellerID = ((IDataRecordEx)r).GetInt32("kundenid");
												// A partner that is already a manufacturer is
												// switched to the combined type, in this row's
												// transaction.
												if (((IDataRecordEx)r).GetInt16("eLieferantenTyp") == (int)LieferantenTyp.Hersteller)
												{
													Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET eLieferantenTyp="
														+ (int)LieferantenTyp.Beides + " WHERE kundenid=" + ((IDataRecordEx)r).GetInt32("kundenid"));
												}
											}
										}
									}
								}
								else
								{
									// Lieferant kann auch ein Hersteller sein!
									int iLieferzeit = 0;
									string Bestellnummer = "";
									decimal dEKP = 0;
									decimal dEKPPRO = 1;

									// Supplier 1 also becomes the article's supplier; supplier 2
									// below gets a catalog entry but is not set as the article's
									// supplier.
									LieferantenModul.Lieferant LF = LieferantenModul.Lieferant.LieferantLaden(lieferant);
									ArtBas.Lieferant = LF;

									if (!Artikel.IsLieferant1BSNNull())
										Bestellnummer = Artikel.Lieferant1BSN;
									if (!Artikel.IsLieferant1LZNull())
										iLieferzeit = Artikel.Lieferant1LZ;
									if (!Artikel.IsLieferant1EKPNull())
										dEKP = Artikel.Lieferant1EKP;
									if (!Artikel.IsLieferant1EKPproNull())
										dEKPPRO = Math.Max(1M, Artikel.Lieferant1EKPpro);

									LieferantenkatalogModul.Lieferantenkatalog katalog = new LieferantenkatalogModul.Lieferantenkatalog();
									katalog.Lieferant = LF;
									katalog.Bestellnummer = Bestellnummer;
									katalog.Artikel = ArtBas.DefaultVariante;
									katalog.Bezeichnung1 = ArtBas.DefaultVariante.Bezeichnung;
									katalog.Bezeichnung2 = ArtBas.DefaultVariante.Beschreibung;
									katalog.Einkaufspreis = dEKP;
									katalog.PreisPro = dEKPPRO;
									katalog.Einheit = ArtBas.EKEinheit;
									katalog.EVP = vkPreis;
									katalog.Lieferzeit = new WertEinheit((decimal)iLieferzeit, Einheiten.GetEinheitByID(14));
									katalog.Save();
									katalog.LeaveEditmode();

									if (!Artikel.IsLieferant1MengeNull())
									{
										ArtikelModul.Rabatte.RabattCollection rabatte = new ArtikelModul.Rabatte.RabattCollection();
										ArtikelModul.Rabatte.Rabatt rabatt = new ArtikelModul.Rabatte.Rabatt(rabatte);
										try
										{
											rabatt.Lieferant = LieferantenModul.Lieferant.LieferantLaden(Artikel.Lieferant1);
										}
										catch { }
										rabatt.RabattTyp = ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge;
										rabatt.WaWiBereich = WindowsControlLibrary.WaWiBereich.Einkauf;
										rabatt.Artikel = ArtBas.DefaultVariante;
										rabatt.Wert = dEKP;
										// The tier quantity is the supplier quantity in price
										// units: a quantity of 100 with a price per 10 gives 10.
										rabatt.Menge = Artikel.Lieferant1Menge / dEKPPRO;
										rabatt.Lieferzeit = new WertEinheit((decimal)iLieferzeit, Einheiten.GetEinheitByID(14));
										rabatt.Katalogartikel = katalog;
										rabatt.Save();
									}
								}
							}
							catch (Exception ex)
							{
								// Logs the supplier error with the article number and carries on,
								// so an incomplete supplier setup doesn't roll back the article.
								dateiFehler.Hinzufügen("Artikelnummer: " + Artikel.Artikelnummer1 + "|" + ex.Message);
							}
						}

						// Supplier 2 follows the same rules as supplier 1, except that it is
						// stored as the article's supplier ID rather than its manufacturer, and no
						// order number is copied to the variant.
						if (!Artikel.IsLieferant2Null() && Artikel.Lieferant2 > 2)
						{
							try
							{
								int lieferant = Artikel.Lieferant2;
								if (Artikel.IsLieferant2LZNull() && Artikel.IsLieferant2EKPNull() && Artikel.IsLieferant2EKPproNull())
								{
									if (lieferant > 0)
									{
										using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT kundenid,eLieferantenTyp FROM kunden WHERE etyp=" + (int)GeschäftspartnerTyp.Lieferant + " AND nummer=" + lieferant))
										{
											if (r.Read())
											{
												ArtBas.LieferantID = ((IDataRecordEx)r).GetInt32("kundenid");
												// Here a partner of the plain supplier type is
												// switched to the combined type.
												if (((IDataRecordEx)r).GetInt16("eLieferantenTyp") == (int)LieferantenTyp.Lieferant)
												{
													Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE kunden SET eLieferantenTyp=" 
														+ (int)LieferantenTyp.Beides + " WHERE kundenid=" + ((IDataRecordEx)r).GetInt32("kundenid"));
												}
											}
										}
									}
								}
								else
								{
									int iLieferzeit = 0;
									string Bestellnummer = "";
									decimal dEKP = 0;
									decimal dEKPPRO = 1;

									if (!Artikel.IsLieferant2BSNNull())
										Bestellnummer = Artikel.Lieferant2BSN;
									if (!Artikel.IsLieferant2LZNull())
										iLieferzeit = Artikel.Lieferant2LZ;
									if (!Artikel.IsLieferant2EKPNull())
										dEKP = Artikel.Lieferant2EKP;
									if (!Artikel.IsLieferant2EKPproNull())
										dEKPPRO = Math.Max(1M, Artikel.Lieferant2EKPpro);

									LieferantenkatalogModul.Lieferantenkatalog katalog = new LieferantenkatalogModul.Lieferantenkatalog();
									// Supplier 2 is loaded again for the tier below rather than
									// reused from this assignment.
									katalog.Lieferant = LieferantenModul.Lieferant.LieferantLaden(Artikel.Lieferant2);
									katalog.Bestellnummer = Bestellnummer;
									katalog.Artikel = ArtBas.DefaultVariante;
									katalog.Bezeichnung1 = ArtBas.DefaultVariante.Bezeichnung;
									katalog.Bezeichnung2 = ArtBas.DefaultVariante.Beschreibung;
									katalog.Einkaufspreis = dEKP;
									katalog.PreisPro = dEKPPRO;
									katalog.Einheit = ArtBas.EKEinheit;
									katalog.EVP = vkPreis;
									katalog.Lieferzeit = new WertEinheit((decimal)iLieferzeit, Einheiten.GetEinheitByID(14));
									katalog.Save();
									katalog.LeaveEditmode();

									if (!Artikel.IsLieferant2MengeNull())
									{
										ArtikelModul.Rabatte.RabattCollection rabatte = new ArtikelModul.Rabatte.RabattCollection();
										ArtikelModul.Rabatte.Rabatt rabatt = new ArtikelModul.Rabatte.Rabatt(rabatte);
										try
										{
											rabatt.Lieferant = LieferantenModul.Lieferant.LieferantLaden(Artikel.Lieferant2);
										}
										catch { }
										rabatt.RabattTyp = ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge;
										rabatt.WaWiBereich = WindowsControlLibrary.WaWiBereich.Einkauf;
										rabatt.Artikel = ArtBas.DefaultVariante;
										rabatt.Wert = dEKP;
										rabatt.Menge = Artikel.Lieferant2Menge / dEKPPRO;
										rabatt.Lieferzeit = new WertEinheit((decimal)iLieferzeit, Einheiten.GetEinheitByID(14));
										rabatt.Katalogartikel = katalog;
										rabatt.Save();
									}
								}
							}
							catch (Exception ex)
							{
								dateiFehler.Hinzufügen("Artikelnummer: " + Artikel.Artikelnummer1 + "|" + ex.Message);
							}
						}

						// The default variant is saved before the base article; the tiers and
						// texts below need the saved article and its ID.
						ArtBas.DefaultVariante.Save();
						ArtBas.Save();

						// "0" and an empty value count as no pins.
						if (!Artikel.IsPinsNull() && Artikel.Pins != "0" && Artikel.Pins != "")
						{
							// The short description is saved first when it has no ID yet, because
							// the language text needs an existing ID.
							if (ArtBas.KurzBeschreibung.ID == 0)
								ArtBas.KurzBeschreibung.Save();
							SprachtextImporter.Hinzufügen(ArtBas.KurzBeschreibung.ID, iSpracheId, "Pinanzahl " + Artikel.Pins);
						}

						// Each of the three sales tiers with a positive price becomes a
						// fixed-price-from-quantity entry with that price in all six price lists.
						// A failed save is logged and doesn't abort the row.
						if (!Artikel.IsVKP_Staffel_1Null() && Artikel.VKP_Staffel_1 > 0)
						{
							ArtikelModul.Rabatte.RabattCollection rabatte = new ArtikelModul.Rabatte.RabattCollection();
							ArtikelModul.Rabatte.Rabatt rabatt = new ArtikelModul.Rabatte.Rabatt(rabatte);
							rabatt.RabattTyp = ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge;
							rabatt.WaWiBereich = WindowsControlLibrary.WaWiBereich.Verkauf;
							rabatt.Artikel = ArtBas.DefaultVariante;

							for (int ip = 0; ip < 6; ip++)
								rabatt.Preisliste[ip] = Artikel.VKP_Staffel_1;
							// The tier quantity is taken from the matching quantity column when
							// present; otherwise the entry keeps its default quantity.
							if (!Artikel.IsVK_Staffelmenge_1Null())
								rabatt.Menge = Artikel.VK_Staffelmenge_1;
							if (!Artikel.IsVK_Staffelmenge_1Null() && Artikel.VK_Staffelmenge_1 > 1)
								rabatt.Menge = Artikel.VK_Staffelmenge_1;

							try
							{
								rabatt.SaveNoMultiWarning();
							}
							catch (Exception ex)
							{
								dateiFehler.Hinzufügen("Artikelnummer: " + Artikel.Artikelnummer1 + "|" + ex.Message);
							}
						}

						if (!Artikel.IsVKP_Staffel_2Null() && Artikel.VKP_Staffel_2 > 0)
						{
							ArtikelModul.Rabatte.RabattCollection rabatte = new ArtikelModul.Rabatte.RabattCollection();
							ArtikelModul.Rabatte.Rabatt rabatt = new ArtikelModul.Rabatte.Rabatt(rabatte);
							rabatt.RabattTyp = ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge;
							rabatt.WaWiBereich = WindowsControlLibrary.WaWiBereich.Verkauf;
							rabatt.Artikel = ArtBas.DefaultVariante;

							for (int ip = 0; ip < 6; ip++)
								rabatt.Preisliste[ip] = Artikel.VKP_Staffel_2;
							if (!Artikel.IsVK_Staffelmenge_2Null())
								rabatt.Menge = Artikel.VK_Staffelmenge_2;
							if (!Artikel.IsVK_Staffelmenge_2Null() && Artikel.VK_Staffelmenge_2 > 1)
								rabatt.Menge = Artikel.VK_Staffelmenge_2;

							try
							{
								rabatt.SaveNoMultiWarning();
							}
							catch (Exception ex)
							{
								dateiFehler.Hinzufügen("Artikelnummer: " + Artikel.Artikelnummer1 + "|" + ex.Message);
							}
						}

						if (!Artikel.IsVKP_Staffel_3Null() && Artikel.VKP_Staffel_3 > 0)
						{
							ArtikelModul.Rabatte.RabattCollection rabatte = new ArtikelModul.Rabatte.RabattCollection();
							ArtikelModul.Rabatte.Rabatt rabatt = new ArtikelModul.Rabatte.Rabatt(rabatte);
							rabatt.RabattTyp = ArtikelModul.Rabatte.RabattTyp.FestpreisAbMenge;
							rabatt.WaWiBereich = WindowsControlLibrary.WaWiBereich.Verkauf;
							rabatt.Artikel = ArtBas.DefaultVariante;

							for (int ip = 0; ip < 6; ip++)
								rabatt.Preisliste[ip] = Artikel.VKP_Staffel_3;
							if (!Artikel.IsVK_Staffelmenge_3Null())
								rabatt.Menge = Artikel.VK_Staffelmenge_3;
							if (!Artikel.IsVK_Staffelmenge_3Null() && Artikel.VK_Staffelmenge_3 > 1)
								rabatt.Menge = Artikel.VK_Staffelmenge_3;

							try
							{
								rabatt.SaveNoMultiWarning();
							}
							catch (Exception ex)
							{
								dateiFehler.Hinzufügen("Artikelnummer: " + Artikel.Artikelnummer1 + "|" + ex.Message);
							}
						}

						// The description is stored as a new text entry in language 17, and the
						// article's short description ID is set to it, replacing any short
						// description ID saved earlier for this row.
						if (!Artikel.IsBeschreibungNull() && Artikel.Beschreibung != "")
						{
							int iTextID = 1;
							// The next text ID is the current maximum plus one, or 1 when the
							// table is empty, so a maximum of 41 gives 42.
							using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("select max(TextzuordnungID) as ID from textzuordnung"))
							{
								if (reader.Read() && !(reader["ID"] is DBNull))
								{
									iTextID = 1 + int.Parse(reader["ID"].ToString());
								}
							}
							Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("insert into textzuordnung values (" + iTextID + ")");
							Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("insert into sprachtext (TexteID, SprachID, aText) values (" + iTextID + ", 17, '" + DbTools.Escape(Artikel.Beschreibung) + "')");
							// Written by direct SQL after ArtBas.Save, so the in-memory article
							// object does not carry this new ID.
							Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("update basisartikel set kurzbeschrid = " + iTextID + " where basisartikelid = " + ArtBas.ID);
						}

						// Reached only when no step above threw past its own local catch; then the
						// whole row becomes permanent.
						Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
					}
					catch (Exception ex)
					{
						// The article number is guarded because the row may have failed on that
						// very check.
						dateiFehler.Hinzufügen("Artikelnummer: " + (Artikel.IsArtikelnummer1Null() ? "" : Artikel.Artikelnummer1) + "|" + ex.Message);
						Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
						// The finally block below still runs before the next pass, so the row is
						// removed and edit mode is left for failed rows too.
						continue;
					}
				}
				finally
				{
					// Reset per row, so the flag is off again between rows and after the last one.
					ArtikelModul.BasisArtikel.ASCII_IMPORT = false;
					if (ArtBas != null)
						ArtBas.LeaveEditmode();

					// Removing the handled row moves the next one to index i, and the decrement
					// cancels the loop's increment so that row is read next.
					wawiDS.Artikel.Rows.RemoveAt(i);
					i--;
				}
			}
			
			// Closes the event bracket opened before the loop.
			FenvitoEvents.EndCacheEvents();
			if (dlgWaitInfo != null)
				dlgWaitInfo.CloseDialog(false);

			// Finishes the error log only after every row has been handled, so it holds the
			// failures of the whole run.
			dateiFehler.DateiAbschließen();
			// Returns the same name that was given to the error log when it was created.
			return "Artikel.log";
		}
	}


	#endregion

}
