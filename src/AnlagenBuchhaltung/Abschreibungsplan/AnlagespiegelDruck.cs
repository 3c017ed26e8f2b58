/*
 * Builds fixed-asset schedule reports and opens them in a preview window. Each Anlagespiegel
 * variant turns a query result into a list of asset IDs and loads an Anlagengut and its
 * AbschreibungsplanListe for each one. It then walks the plan periods to total additions,
 * disposals, write-ups and depreciation, and to pick out book values, and adds one row per asset
 * to a DataTable. Abschreibungsplan instead writes one row per plan period of a single asset.
 * Every method builds its own DataSet, passes it with FormParam values to a new PreviewForm and
 * adds that form as an MDI child, so calls share no state. NormMonat reduces dates to the first of
 * their month so that they compare by month.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Benutzerverwaltung;
using FormularModul;
using WindowsControlLibrary;

using AnlagenBuchhaltung.AbZuschreibungen;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.Abschreibungsplan;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
	/// <summary>
	/// Holds only static methods; each one builds its table, fills it and hands it to the preview
	/// in a single call.
	/// </summary>
	public class AnlagespiegelDruck
	{
		/// <summary>
		/// Reports the asset schedule for the months from von to bis, using the caller's query only
		/// from its " FROM " part onward. The query must contain " FROM " with that exact spacing
		/// and case: otherwise IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
		/// </summary>
		public static void Anlagespiegel(DateTime von, DateTime bis, string query)
		{
			// The table and column names travel with the DataSet to PreviewForm at the end, so
			// renaming a column changes what the loaded report receives.
			DataSet ds = new DataSet("Anlagespiegel");
			DataTable dt = new DataTable("Anlagespiegel");
			DataColumn dcInventarnr = dt.Columns.Add("Inventarnummer", typeof(string));
			DataColumn dcBezeichnung = dt.Columns.Add("Bezeichnung", typeof(string));
			DataColumn dcBeginnAfa = dt.Columns.Add("Anschaffungsdatum", typeof(DateTime));
			DataColumn dcAnschaffungskosten = dt.Columns.Add("Anschaffungskosten", typeof(decimal));
			DataColumn dcLaufzeit = dt.Columns.Add("Laufzeit", typeof(int));
			DataColumn dcAfaSatz = dt.Columns.Add("AfaSatz", typeof(decimal));
			DataColumn dcAfaArt = dt.Columns.Add("AfaArt", typeof(string));
			DataColumn dcZugängeFZ = dt.Columns.Add("Zugänge", typeof(decimal));
			DataColumn dcAbgängeFZ = dt.Columns.Add("Abgänge", typeof(decimal));
			DataColumn dcVollabgang = dt.Columns.Add("Vollabgang", typeof(bool));
			DataColumn dcZuschrAfa = dt.Columns.Add("Zuschreibungen", typeof(decimal));
			DataColumn dcAfa = dt.Columns.Add("Abschreibungen", typeof(decimal));
			DataColumn dcRestwertVorperiode = dt.Columns.Add("RestbuchwertVorperiode", typeof(decimal));
			DataColumn dcBuchwert = dt.Columns.Add("Restbuchwert", typeof(decimal));
			DataColumn dcAfaPeriode = dt.Columns.Add("AbschreibungenPeriode", typeof(decimal));
			DataColumn dcAnlagekonto = dt.Columns.Add("Anlagekonto", typeof(int));
			DataColumn dcKategorie = dt.Columns.Add("Kategorie", typeof(string));
			DataColumn dcUnterkategorie = dt.Columns.Add("Unterkategorie", typeof(string));
			ds.Tables.Add(dt);

			// Zum spiegel benötigten wir AnlagegutIDs
			query = "SELECT a.AnlagegutID, sk.Nummer " + query.Substring(query.IndexOf(" FROM "));
			// Sortierung nach SachkontoNr. ->DateKaufdatum hinzugefügt
			query += " ORDER BY sk.Nummer ASC, dateKaufdatum ASC";

			// The reader stays open while each asset and its plan load from their IDs, and the
			// using block disposes it once all rows are read.
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (reader.Read())
				{
					int anlagegutID = reader.GetInt32("AnlagegutID");
					Anlagengut anlagengut = new Anlagengut(anlagegutID);
					// The plan supplies the ordered period list that both loops below walk.
					AbschreibungsplanListe plan = new AbschreibungsplanListe(anlagengut, (bis.Month == 0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich));

					// Any sale or scrapping entry sets VollabgangDatum; if there are several, the
					// last one enumerated wins.
					foreach (AbZuschreibung abzuschr in anlagengut.AbZuschreibung)
						if (abzuschr.AbZuschrArt == AbZuschreibungsArt.Verkauf
							|| abzuschr.AbZuschrArt == AbZuschreibungsArt.Verschrottung)
							anlagengut.VollabgangDatum = abzuschr.dateAbZuschr;
					// These totals are reset for every asset, so nothing carries over between
					// rows.
					decimal zugänge = 0;
					decimal abgänge = 0;
					decimal zuschreibungen = 0;
					decimal abschreibungen = 0;
					decimal afa = 0;
					decimal anschaffungskosten = 0;
					decimal buchwert = 0;
					decimal buchwertvorjahr = 0;
					bool vollabgang = false;

					// Erster Durchlauf
					foreach (AbschreibungsPeriode periode in plan.AbschreibungsPerioden)
					{
						// Only the year of von is checked, so every month of von.Year counts,
						// while bis.Year counts only up to bis.Month. Example: von 03/2021 and bis
						// 05/2022 take all of 2021 plus January to May 2022.
						if (periode.Jahr >= von.Year && periode.Jahr <= bis.Year)
						{
							if (periode.Jahr == bis.Year)
							{
								if (periode.Monat <= bis.Month)
								{
									// A period with scrapping or a sale replaces the disposal
									// total with the full acquisition cost and moves
									// VollabgangDatum to that period's month. The break stops the
									// loop, so that period's additions and depreciation are not
									// added.
									if (periode.Verschrottung > 0 || periode.Verkauf > 0)
									{
										abgänge = anlagengut.Anschaffungskosten;
										vollabgang = true;
										anlagengut.VollabgangDatum = new DateTime(periode.Jahr, periode.Monat, 1);

										break;
									}
									else
										abgänge += periode.Abgänge;
                                
									zugänge += periode.Zugänge;
									afa += periode.Abschreibungsbetrag;
									// Takes the value of the last period counted, not a sum.
									anschaffungskosten = periode.Anschaffungskosten;
								}
							}
							else
							{
								if (periode.Verschrottung > 0 || periode.Verkauf > 0)
								{
									abgänge = anlagengut.Anschaffungskosten;
									vollabgang = true;
									anlagengut.VollabgangDatum = new DateTime(periode.Jahr, periode.Monat, 1);

									break;
								}
								else
									abgänge += periode.Abgänge;

								zugänge += periode.Zugänge;
								afa += periode.Abschreibungsbetrag;
								anschaffungskosten = periode.Anschaffungskosten;
							}
						}
					}

					// Sums depreciation from the first period through bis. buchwert ends as the
					// book value of the bis period, and buchwertvorjahr as that of the period just
					// before it, because the break comes before the assignment. Example: bis
					// 03/2022 gives March's book value and February's. If the plan ends before
					// bis, both hold the last period's value.
					foreach (AbschreibungsPeriode periode in plan.AbschreibungsPerioden)
					{
						if (periode.Jahr < bis.Year || (periode.Jahr == bis.Year && periode.Monat <= bis.Month))
							abschreibungen += periode.Abschreibungsbetrag;

						buchwert = periode.Buchwert;

						if (periode.Jahr == bis.Year && periode.Monat == bis.Month)
						{
							// Write-ups come only from the bis period itself and stay 0 when the
							// plan has no such period.
							zuschreibungen = periode.Zuschreibungen;

							break;
						}

						buchwertvorjahr = periode.Buchwert;
					}

					// Here any month of bis.Year counts, so the full acquisition cost is added
					// even if depreciation begins after bis.Month.
					if (bis.Year == anlagengut.BeginnAbschreibung.Year)
						zugänge += anlagengut.Anschaffungskosten;

					// Rounds to whole units with halves away from zero (12.5 becomes 13, -12.5
					// becomes -13). Additions, disposals and acquisition cost are left unrounded.
					afa = Math.Round(afa, 0, MidpointRounding.AwayFromZero);
					buchwert = Math.Round(buchwert, 0, MidpointRounding.AwayFromZero);
					abschreibungen = Math.Round(abschreibungen, 0, MidpointRounding.AwayFromZero);
					buchwertvorjahr = Math.Round(buchwertvorjahr, 0, MidpointRounding.AwayFromZero);

					// An asset with Restwert 0 is left out once its depreciation ended before the
					// bis month. Example: an end in 06/2021 with bis 03/2022 hides it, while an
					// end in 03/2022 with bis 03/2022 keeps it. An asset with a nonzero Restwert
					// is always kept.
					bool endeAfa = true;
					if (anlagengut.Restwert == 0)
					{
						DateTime endeAfaDT = anlagengut.EndeAbschreibung;
						if (endeAfaDT.Year < bis.Year)
							endeAfa = false;
					}
					if (anlagengut.Restwert == 0)
					{
						DateTime endeAfaDT = anlagengut.EndeAbschreibung;
						if (endeAfaDT.Year == bis.Year)
							if (anlagengut.EndeAbschreibung.Month < bis.Month)
								endeAfa = false;
					}

					// A full disposal in or before the bis month zeroes the book value and marks
					// the row, whatever the period loops found.
					DateTime vollabgDT = anlagengut.VollabgangDatum != null ?
						NormMonat(anlagengut.VollabgangDatum.Date) :
						DateTime.MaxValue;
					if (vollabgDT <= NormMonat(bis))
					{
						buchwert = 0;
						vollabgang = true;
					}

					if (endeAfa)
					{
						DataRow dr = dt.NewRow();
						dr[dcInventarnr] = anlagengut.InventarNr;
						dr[dcBezeichnung] = anlagengut.Bezeichnung;
						dr[dcBeginnAfa] = anlagengut.BeginnAbschreibung;
						dr[dcAnschaffungskosten] = anschaffungskosten;
						dr[dcLaufzeit] = anlagengut.Nutzungsdauer;
						// The rate and the method label are both taken for bis.Year.
						dr[dcAfaSatz] = anlagengut.GetAfaSatz(bis.Year);
						dr[dcZugängeFZ] = zugänge;
						dr[dcAbgängeFZ] = abgänge;
						dr[dcVollabgang] = vollabgang;
						dr[dcZuschrAfa] = zuschreibungen;
						dr[dcAfa] = abschreibungen;
						dr[dcAfaPeriode] = afa;
						dr[dcBuchwert] = buchwert;
						dr[dcRestwertVorperiode] = buchwertvorjahr;
						dr[dcAnlagekonto] = reader.GetNullsafeInt("Nummer");
						// The first column gets the name of the category's parent and the second
						// the category's own name.
						dr[dcKategorie] = anlagengut.Kategorie.GetParent().Bezeichnung;
						dr[dcUnterkategorie] = anlagengut.Kategorie.Bezeichnung;
						string AfaArt = "";
						// Maps the method ID to a short label; ID 3 and any ID outside 0 to 5
						// leave the label empty.
						int AfaArt2 = anlagengut.GetAbschreibungsMethode(bis.Year).ID;          
						switch (AfaArt2)
						{
							case 0:
								AfaArt = "linear";
								break;
					  
							case 1:
								AfaArt = "degressiv";
								break;
					  
							case 2:
								AfaArt = "nach Leist.";
								break;
					  
							case 3:
								AfaArt = "";
								break;
					  
							case 4:
								AfaArt = "GWG sofort";
								break;
						  
							case 5:
								AfaArt = "GWG-Pool";
								break;
						}
						dr[dcAfaArt] = AfaArt;
						dt.Rows.Add(dr);
					}
				}
			}

			// The period text shows only the end month, e.g. bis 03/2022 becomes "bis 03.2022".
			ArrayList parameters = new ArrayList();
			parameters.Add(new FormParam("Periode", (bis.Month == 0 ? "" : "bis " + bis.Month.ToString("00") + ".") + bis.Year));
			parameters.Add(new FormParam("Mandant", Benutzerverwaltung.User.Current.Mandant.Firma1));

			// The form is added as an MDI child and the method returns without waiting for it to
			// close.
			PreviewForm prv = new PreviewForm();
			prv.DataSet = ds;
			prv.DatenbankAnmeldung = true;
			prv.KomplettesDataSet = true;
			prv.Laden(ModulNummer.AnlagenBuchhaltung, (int)PreviewReportNummer.Anlagennachweise, (int)PreviewReport.AnlagespiegelTabellarisch, (int)DruckusgabeTyp.Vorschau, parameters);
			MdiHelper.AddChild(prv, null);
		}

		/// <summary>
		/// Drops the day and time, e.g. 17.05.2022 14:30 becomes 01.05.2022 00:00, so that
		/// comparisons between these results work by month.
		/// </summary>
		public static DateTime NormMonat(DateTime DT)
		{
			return new DateTime(DT.Year, DT.Month, 1);
		}


		/// <summary>
		/// Reports from von to bis over all assets: the incoming query is replaced, not used. It
		/// makes three passes over each plan: the opening book value with depreciation in the
		/// range, then additions and disposals, then cumulative depreciation and the closing book
		/// value. alleAnlagegüterAnzeigen bypasses the skip filter and limits rows to assets whose
		/// depreciation has begun by the bis month.
		/// </summary>
		public static void AnlageJahresSpiegel(DateTime von, DateTime bis, string query, bool alleAnlagegüterAnzeigen)
		{
			DateTime vonNorm = NormMonat(von);
			DateTime bisNorm = NormMonat(bis);

			DataSet ds = new DataSet("Anlagespiegel");
			DataTable dt = new DataTable("Anlagespiegel");
			DataColumn dcInventarnr = dt.Columns.Add("Inventarnummer", typeof(string));
			DataColumn dcBezeichnung = dt.Columns.Add("Bezeichnung", typeof(string));
			DataColumn dcBeginnAfa = dt.Columns.Add("Anschaffungsdatum", typeof(DateTime));
			DataColumn dcAnschaffungskosten = dt.Columns.Add("Anschaffungskosten", typeof(decimal));
			DataColumn dcLaufzeit = dt.Columns.Add("Laufzeit", typeof(int));
			DataColumn dcAfaSatz = dt.Columns.Add("AfaSatz", typeof(decimal));
			DataColumn dcAfaArt = dt.Columns.Add("AfaArt", typeof(string));
			DataColumn dcZugängeFZ = dt.Columns.Add("Zugänge", typeof(decimal));
			DataColumn dcAbgängeFZ = dt.Columns.Add("Abgänge", typeof(decimal));
			DataColumn dcVollabgang = dt.Columns.Add("Vollabgang", typeof(bool));
			DataColumn dcZuschrAfa = dt.Columns.Add("Zuschreibungen", typeof(decimal));
			DataColumn dcAfa = dt.Columns.Add("Abschreibungen", typeof(decimal));
			DataColumn dcRestwertVorperiode = dt.Columns.Add("RestbuchwertVorperiode", typeof(decimal));
			DataColumn dcBuchwert = dt.Columns.Add("Restbuchwert", typeof(decimal));
			DataColumn dcAfaPeriode = dt.Columns.Add("AbschreibungenPeriode", typeof(decimal));
			DataColumn dcAnlagekonto = dt.Columns.Add("Anlagekonto", typeof(int));
			DataColumn dcKategorie = dt.Columns.Add("Kategorie", typeof(string));
			DataColumn dcUnterkategorie = dt.Columns.Add("Unterkategorie", typeof(string));
			ds.Tables.Add(dt);

			// Zum spiegel benötigten wir AnlagegutIDs
			query = "Select a.anlagegutID, sk.Nummer ";
			// Left joins keep assets without a category or account, so Nummer may be NULL in the
			// result.
			query+= "From anlagegut a ";
			query+= "left join anlagenkategorien k on a.KategorieID = k.KategorieID ";
			query+= "left join sachkonto sk on k.AnlageKontoID = sk.SachkontoID ";
			// Sortierung nach SachkontoNr. -> DateKaufdatum hinzugefügt
			query+= "ORDER BY sk.Nummer ASC, dateKaufdatum ASC";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (reader.Read())
				{
					int anlagegutID = reader.GetInt32(     "anlagegutID");
					Anlagengut anlagengut = new Anlagengut(anlagegutID);
					AbschreibungsplanListe plan = new AbschreibungsplanListe(anlagengut, (bis.Month == 0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich));

					foreach (AbZuschreibung abzuschr in anlagengut.AbZuschreibung)
						if (abzuschr.AbZuschrArt == AbZuschreibungsArt.Verkauf
							|| abzuschr.AbZuschrArt == AbZuschreibungsArt.Verschrottung)
							anlagengut.VollabgangDatum = abzuschr.dateAbZuschr;

					decimal zugänge = 0;
					decimal abgänge = 0;
					decimal zuschreibungen = 0;
					decimal abschreibungen = 0;
					decimal afa = 0;

					decimal anschaffungskosten = 0;
					decimal buchwert = 0;
					decimal buchwertvorjahr = 0;
					bool vollabgang = false;

					// The opening book value set in this loop is assigned again in the third loop
					// for every period passed there before bis.
					foreach (AbschreibungsPeriode periode in plan.AbschreibungsPerioden)
					{
						// Example: von 01/2022 takes December 2021, and von 04/2022 takes March
						// 2022. The fallback to the plan's last period applies only when von lies
						// after the year depreciation ends and Restwert is positive.
						if (von.Month == 1
							&& periode.Jahr == von.Year - 1
							&& periode.Monat == 12)	// Falls auf Periodenanfang, dann Besonderheiten...
							buchwertvorjahr = periode.Buchwert;	// Entweder Dezember des letzten Jahres,...
						else if (von.Month > 1
							&& periode.Jahr == von.Year
								&& periode.Monat == von.Month - 1)	// oder den jeweiligen VorLetztenMonat merken...
									buchwertvorjahr = periode.Buchwert;
								else
								{
									// oder im Folgejahr. In diesem Fall hat die letzte AfA bereits zugeschlagen...
									if (von.Year > anlagengut.EndeAbschreibung.Year
										&& anlagengut.Restwert > 0)
										buchwertvorjahr = plan.AbschreibungsPerioden[plan.AbschreibungsPerioden.GetLength(0) - 1].Buchwert;
								}

						if (von.Year == bis.Year
							&& von.Month == bis.Month
								&& periode.Jahr == von.Year
									&& periode.Monat == von.Month)
						{	// Beim ersten Vorkommen des Berichtszeitraums speichern wir die Abschreibung
							// Unlike the other Anlagespiegel, the period depreciation here
							// includes unscheduled and special depreciation as well as the
							// scheduled amount.
							afa = periode.Abschreibungsbetrag + periode.AußerplanmäßgigeAbschreibungen + periode.Sonderabschreibungen;
						}
						else
							if (periode.Jahr >= von.Year
								&& periode.Jahr <= bis.Year)		// Summieren der Abschreibungen im angegebenen Zeitraum
							{
								// For a range across years, e.g. 03/2020 to 05/2022, the sum
								// covers March to December 2020, all of 2021 and January to May
								// 2022. If von and bis are in the same year, only the months from
								// von.Month to bis.Month are taken.
								if (periode.Jahr == bis.Year)
								{
									if (periode.Monat <= bis.Month
										&& (periode.Jahr != von.Year || periode.Monat >= von.Month))
										afa += periode.Abschreibungsbetrag + periode.AußerplanmäßgigeAbschreibungen + periode.Sonderabschreibungen;
								}
								else
									if (periode.Jahr == von.Year)
									{
										if (periode.Monat >= von.Month)
											afa += periode.Abschreibungsbetrag + periode.AußerplanmäßgigeAbschreibungen + periode.Sonderabschreibungen;
									}
									else
										afa += periode.Abschreibungsbetrag + periode.AußerplanmäßgigeAbschreibungen + periode.Sonderabschreibungen;
							}
					}

					// Four cases select the counted periods: a single month, the bis year of a
					// range across years, the von year of such a range, and a range within one
					// year. A scrapping or sale in any of them stops the loop, as in the other
					// method.
					foreach (AbschreibungsPeriode periode in plan.AbschreibungsPerioden)
					{
						if (von.Year == bis.Year
							&& von.Month == bis.Month
								&& periode.Jahr == von.Year
									&& periode.Monat == von.Month)
						{	// Beim ersten Vorkommen des Berichtszeitraums speichern wir die Zu-Abgänge
							// The full acquisition cost replaces the disposal total, and the break
							// skips that period's own additions.
							if (periode.Verschrottung > 0 || periode.Verkauf > 0)
							{
								abgänge = anlagengut.Anschaffungskosten;
								vollabgang = true;
								anlagengut.VollabgangDatum = new DateTime(periode.Jahr, periode.Monat, 1);

								break;
							}
							else
							{
								abgänge += periode.Abgänge;
								zugänge += periode.Zugänge;
								anschaffungskosten = periode.Anschaffungskosten;
							}
						}
						else
							if (periode.Jahr >= von.Year
								&& periode.Jahr <= bis.Year)		// Summieren der Zu-Abgänge im angegebenen Zeitraum
							{
								// In the end year of a range across years, only months up to
								// bis.Month count.
								if (periode.Jahr == bis.Year
									&& bis.Year != von.Year)
								{
									if (periode.Monat <= bis.Month)
									{
										if (periode.Verschrottung > 0 || periode.Verkauf > 0)
										{
											abgänge = anlagengut.Anschaffungskosten;
											vollabgang = true;
											anlagengut.VollabgangDatum = new DateTime(periode.Jahr, periode.Monat, 1);

											break;
										}
										else
										{
											abgänge += periode.Abgänge;
											zugänge += periode.Zugänge;
											anschaffungskosten = periode.Anschaffungskosten;
										}
									}
								}
								else
									if (periode.Jahr == von.Year
										&& von.Year != bis.Year)
									{
										// In the start year of a range across years, only months
										// from von.Month onward count.
										if (periode.Monat >= von.Month)
										{
											if (periode.Verschrottung > 0 || periode.Verkauf > 0)
											{
												abgänge = anlagengut.Anschaffungskosten;
												vollabgang = true;
												anlagengut.VollabgangDatum = new DateTime(periode.Jahr, periode.Monat, 1);

												break;
											}
											else
											{
												abgänge += periode.Abgänge;
												zugänge += periode.Zugänge;
												anschaffungskosten = periode.Anschaffungskosten;
											}
										}
									}
									else
										if (periode.Jahr == von.Year
											&& von.Year == bis.Year)
										{
											// Within a single year, only months from von.Month to
											// bis.Month count.
											if (periode.Monat >= von.Month
												&& periode.Monat <= bis.Month)
											{
												if (periode.Verschrottung > 0 || periode.Verkauf > 0)
												{
													abgänge = anlagengut.Anschaffungskosten;
													vollabgang = true;
													anlagengut.VollabgangDatum = new DateTime(periode.Jahr, periode.Monat, 1);

													break;
												}
												else
												{
													abgänge += periode.Abgänge;
													zugänge += periode.Zugänge;
													anschaffungskosten = periode.Anschaffungskosten;
												}
											}
										}
							}
							else
								// Ermittlung der Anschaffungskosten, falls Zeitraum nach den Zugängen liegt
								if (periode.Jahr < von.Year
									&& periode.Jahr < bis.Year)
								{
									// Gives assets acquired before the range their acquisition
									// cost; a later period inside the range can still overwrite
									// it, because the loop runs in period order.
									anschaffungskosten = periode.Anschaffungskosten;
								}
					}

					foreach (AbschreibungsPeriode periode in plan.AbschreibungsPerioden)
					{	// Ermittlung des RestbuchwertesVorperiode - duch verlassen der Schleife bleibt hier nur der Endwert übrig
						// Comparing first-of-month dates makes the cutoff work across years:
						// 12/2021 counts for bis 03/2022, but 04/2022 does not.
						DateTime DTPeriode = new DateTime(periode.Jahr, periode.Monat, 1);
						if (DTPeriode <= bisNorm)
							abschreibungen += periode.Abschreibungsbetrag;

						buchwert = periode.Buchwert;

						if (periode.Jahr == bis.Year
							&& periode.Monat == bis.Month)
						{
							zuschreibungen = periode.Zuschreibungen;

							break;
						}

						// Assigned only after the break test, so it ends as the book value of the
						// period before the bis month.
						buchwertvorjahr = periode.Buchwert;
					}

					// The acquisition cost counts as an addition only if depreciation begins in
					// the year of bis, in a month no later than bis.Month and not before von.
					if (bis.Year == anlagengut.BeginnAbschreibung.Year)
						if (bis.Month >= anlagengut.BeginnAbschreibung.Date.Month && NormMonat(anlagengut.BeginnAbschreibung) >= vonNorm)
							zugänge += anlagengut.Anschaffungskosten;

					// Whole-unit rounding with halves away from zero, as in the other report;
					// additions and disposals stay unrounded.
					afa = Math.Round(afa, 0, MidpointRounding.AwayFromZero);
					buchwertvorjahr = Math.Round(buchwertvorjahr, 0, MidpointRounding.AwayFromZero);
					abschreibungen = Math.Round(abschreibungen, 0, MidpointRounding.AwayFromZero);
					buchwert = Math.Round(buchwert, 0, MidpointRounding.AwayFromZero);

					// Ohne Zu- und Abgänge nur anzeigen, wenn das Gut den Zeitraum berührt
					bool anschafftMonat = new DateTime(anlagengut.BeginnAbschreibung.Date.Year, anlagengut.BeginnAbschreibung.Date.Month, 1) <= bisNorm;
					// A full-disposal month in or before the bis month zeroes the book value and
					// flags the row below.
					DateTime vollabgDT = anlagengut.VollabgangDatum != null ?
						NormMonat(anlagengut.VollabgangDatum.Date) :
						DateTime.MaxValue;

					if (vollabgDT <= bisNorm)
					{
						buchwert = 0;
						vollabgang = true;
					}

					// Applies only when alleAnlagegüterAnzeigen is false, and skips an asset only
					// when every exemption fails. Example: bought 2015, depreciation ended 2020,
					// book value 0, no disposal in the range, range 2022: no exemption holds, so
					// the asset is skipped.
					if (abgänge <= 0 && zugänge <= 0 && !alleAnlagegüterAnzeigen	// Zu- und Abgänge == 0
						&& !(anlagengut.BeginnAbschreibung.Date.Year >= von.Year		// KaufJahr nicht zwischen von und bis
						&& anlagengut.BeginnAbschreibung.Date.Year <= bis.Year)
						&& !(anlagengut.BeginnAbschreibung.Date.Year <= von.Year		// Abschreibungsdauer umfasst den Zeitraum nicht
						&& anlagengut.EndeAbschreibung.Year >= bis.Year)
						&& !(anschafftMonat && buchwert > 0)						// nicht angeschafft mit Restbuchwert
						&& !(vollabgDT >= vonNorm && vollabgDT <= bisNorm))	// kein Vollabgang im Zeitraum
						continue;	// überspringe den Eintrag

					// With alleAnlagegüterAnzeigen true, an asset appears only if its depreciation
					// starts by the bis month. Otherwise every asset that passed the skip check
					// appears.
					bool anzeige = false;
					if (alleAnlagegüterAnzeigen)
					{
						if (anschafftMonat)
							anzeige = true;
					}
					else
						anzeige = true;

					if (anzeige)
					{
						DataRow dr = dt.NewRow();
						dr[dcInventarnr] = anlagengut.InventarNr;
						dr[dcBezeichnung] = anlagengut.Bezeichnung;
						dr[dcBeginnAfa] = anlagengut.BeginnAbschreibung;
						dr[dcAnschaffungskosten] = anschaffungskosten;
						dr[dcLaufzeit] = anlagengut.Nutzungsdauer;
						dr[dcAfaSatz] = anlagengut.GetAfaSatz(bis.Year);
						dr[dcZugängeFZ] = zugänge;
						dr[dcAbgängeFZ] = abgänge;
						dr[dcVollabgang] = vollabgang;
						dr[dcZuschrAfa] = zuschreibungen;
						dr[dcAfa] = abschreibungen;
						dr[dcAfaPeriode] = afa;
						dr[dcBuchwert] = buchwert;
						dr[dcRestwertVorperiode] = buchwertvorjahr;
						// Read through GetNullsafeInt because the left join can leave the account
						// number empty.
						dr[dcAnlagekonto] = reader.GetNullsafeInt("Nummer");
						dr[dcKategorie] = anlagengut.Kategorie.GetParent().Bezeichnung;
						dr[dcUnterkategorie] = anlagengut.Kategorie.Bezeichnung;

						//Afa-Art
						string AfaArt = "";
						int AfaArt2 = anlagengut.GetAbschreibungsMethode(bis.Year).ID;          
						switch (AfaArt2)
						{
							case 0:
								AfaArt = "linear";
								break;
					  
							case 1:
								AfaArt = "degressiv";
								break;
					  
							case 2:
								AfaArt = "nach Leist.";
								break;
					  
							case 3:
								AfaArt = "";
								break;
					  
							case 4:
								AfaArt = "GWG sofort";
								break;
						  
							case 5:
								AfaArt = "GWG-Pool";
								break;
						}
						dr[dcAfaArt] = AfaArt;
						dt.Rows.Add(dr);
					}
				}
			}

			ArrayList parameters = new ArrayList();
			// ToShortDateString follows the current culture, so the date format in the period text
			// depends on the user's settings.
			parameters.Add(new FormParam("Periode", "von " + von.Date.ToShortDateString() + " bis " + bis.Date.ToShortDateString()));
			parameters.Add(new FormParam("Mandant", Benutzerverwaltung.User.Current.Mandant.Firma1));

			PreviewForm prv = new PreviewForm();
			prv.DataSet = ds;
			prv.DatenbankAnmeldung = true;
			prv.KomplettesDataSet = true;
			prv.Laden(ModulNummer.AnlagenBuchhaltung, (int)PreviewReportNummer.Anlagennachweise, (int)PreviewReport.AnlagespiegelTabellarisch, (int)DruckusgabeTyp.Vorschau, parameters);
			MdiHelper.AddChild(prv, null);
		}


		/// <summary>
		/// Reports the schedule at one cutoff month, jahr/monat, and writes a row for every asset
		/// returned. The caller's query is used from " from " onward, so that lowercase text must
		/// appear in it, or Substring throws. There is no full-disposal handling and no Vollabgang
		/// column in this variant.
		/// </summary>
		public static void Anlagespiegel(int jahr, int monat, string query)
		{
			DataSet ds = new DataSet("Anlagespiegel");
			DataTable dt = new DataTable("Anlagespiegel");
			DataColumn dcInventarnr = dt.Columns.Add("Inventarnummer", typeof(string));
			DataColumn dcBezeichnung = dt.Columns.Add("Bezeichnung", typeof(string));
			DataColumn dcBeginnAfa = dt.Columns.Add("Anschaffungsdatum", typeof(DateTime));
			DataColumn dcAnschaffungskosten = dt.Columns.Add("Anschaffungskosten", typeof(decimal));
			DataColumn dcLaufzeit = dt.Columns.Add("Laufzeit", typeof(int));
			DataColumn dcAfaSatz = dt.Columns.Add("AfaSatz", typeof(decimal));
			DataColumn dcAfaArt = dt.Columns.Add("AfaArt", typeof(string));
			DataColumn dcZugängeFZ = dt.Columns.Add("Zugänge", typeof(decimal));
			DataColumn dcAbgängeFZ = dt.Columns.Add("Abgänge", typeof(decimal));
			DataColumn dcZuschrAfa = dt.Columns.Add("Zuschreibungen", typeof(decimal));
			DataColumn dcAfa = dt.Columns.Add("Abschreibungen", typeof(decimal));
			DataColumn dcRestwertVorperiode = dt.Columns.Add("RestbuchwertVorperiode", typeof(decimal));
			DataColumn dcBuchwert = dt.Columns.Add("Restbuchwert", typeof(decimal));
			DataColumn dcAfaPeriode = dt.Columns.Add("AbschreibungenPeriode", typeof(decimal));
			DataColumn dcAnlagekonto = dt.Columns.Add("Anlagekonto", typeof(int));
			DataColumn dcKategorie = dt.Columns.Add("Kategorie", typeof(string));
			DataColumn dcUnterkategorie = dt.Columns.Add("Unterkategorie", typeof(string));
			ds.Tables.Add(dt);

			// Zum spiegel benötigten wir AnlagegutIDs
			query = "select anlagegutID, sk.Nummer " + query.Substring(query.IndexOf(" from "));
			// Sortierung nach SachkontoNr. -> DateKaufdatum hinzugefügt
			query += " ORDER BY sk.Nummer ASC, dateKaufdatum ASC";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
			{
				while (reader.Read())
				{
					int anlagegutID = reader.GetInt32(     "anlagegutID");
					Anlagengut anlagengut = new Anlagengut(anlagegutID);
					// monat 0 selects yearly periods; any other value selects monthly ones.
					AbschreibungsplanListe plan = new AbschreibungsplanListe(anlagengut, (monat == 0 ? PeriodenTyp.Jährlich : PeriodenTyp.Monatlich));

					decimal zugänge = 0;
					decimal abgänge = 0;
					decimal zuschreibungen = 0;
					decimal abschreibungen = 0;
					decimal buchwert = 0;
					decimal afa = 0;
					decimal buchwertvorjahr = 0;

					// Example: jahr 2022 and monat 3 sum depreciation through March 2022, then
					// stop at March, taking its additions, disposals, depreciation and write-ups.
					// buchwertvorjahr keeps February's book value. Without a matching period,
					// those movement values stay 0 and buchwert is the last period's value.
					foreach (AbschreibungsPeriode periode in plan.AbschreibungsPerioden)
					{
						if (periode.Jahr < jahr
							|| (periode.Jahr == jahr
								&& periode.Monat <= monat))
							abschreibungen += periode.Abschreibungsbetrag;

						buchwert = periode.Buchwert;

						if (periode.Jahr == jahr && periode.Monat == monat)
						{
							zugänge = periode.Zugänge;
							abgänge = periode.Abgänge;
							afa =	  periode.Abschreibungsbetrag;
							zuschreibungen = periode.Zuschreibungen;

							break;
						}

						buchwertvorjahr = periode.Buchwert;
					}

					// Eintragen
					DataRow dr = dt.NewRow();
					dr[dcInventarnr] = anlagengut.InventarNr;
					dr[dcBezeichnung] = anlagengut.Bezeichnung;
					dr[dcBeginnAfa] = anlagengut.BeginnAbschreibung;
					// Taken from the asset itself, not from a plan period as in the other
					// variants.
					dr[dcAnschaffungskosten] = anlagengut.Anschaffungskosten;
					dr[dcLaufzeit] = anlagengut.Nutzungsdauer;
					dr[dcAfaSatz] = anlagengut.GetAfaSatz(jahr);
					dr[dcZugängeFZ] = zugänge;
					dr[dcAbgängeFZ] = abgänge;
					dr[dcZuschrAfa] = zuschreibungen;
					dr[dcAfa] = abschreibungen;
					dr[dcAfaPeriode] = afa;
					dr[dcBuchwert] = buchwert;
					dr[dcRestwertVorperiode] = buchwertvorjahr;
					dr[dcAnlagekonto] = reader.GetNullsafeInt("Nummer");
					dr[dcKategorie] = anlagengut.Kategorie.GetParent().Bezeichnung;
					dr[dcUnterkategorie] = anlagengut.Kategorie.Bezeichnung;

					//Afa-Art
					string AfaArt = "";
					int AfaArt2 = anlagengut.GetAbschreibungsMethode(jahr).ID;          
					switch (AfaArt2)
					{
						case 0:
							AfaArt = "linear";
							break;
					  
						case 1:
							AfaArt = "degressiv";
							break;
					  
						case 2:
							AfaArt = "nach Leist.";
							break;
					  
						case 3:
							AfaArt = "";
							break;
					  
						case 4:
							AfaArt = "GWG sofort";
							break;
						  
						case 5:
							AfaArt = "GWG-Pool";
							break;
					}
					dr[dcAfaArt] = AfaArt;
					dt.Rows.Add(dr);
				}
			}

			ArrayList parameters = new ArrayList();
			// monat 0 gives only the year, e.g. "2022"; monat 3 gives "bis 03.2022".
			parameters.Add(new FormParam("Periode", (monat == 0 ? "" : "bis " + monat.ToString("00") + ".") + jahr));
			parameters.Add(new FormParam("Mandant", Benutzerverwaltung.User.Current.Mandant.Firma1));

			PreviewForm prv = new PreviewForm();
			prv.DataSet = ds;
			prv.DatenbankAnmeldung = true;
			prv.KomplettesDataSet = true;
			prv.Laden(ModulNummer.AnlagenBuchhaltung, (int)PreviewReportNummer.Anlagennachweise, (int)PreviewReport.AnlagespiegelTabellarisch, (int)DruckusgabeTyp.Vorschau, parameters);
			MdiHelper.AddChild(prv, null);
		}

		/// <summary>
		/// Prints the full plan of one asset, one row per period; Monatlich chooses both the period
		/// type and the report layout.
		/// </summary>
		public static void Abschreibungsplan(Anlagengut anlagengut, bool Monatlich)
		{
			DataSet ds = new DataSet("Abschreibungsplan");
			DataTable dt = new DataTable("Abschreibungsplan");
			DataColumn dcInventarnr = dt.Columns.Add("Periode", typeof(string));
			DataColumn dcAnschaffungskosten = dt.Columns.Add("Anschaffungskosten", typeof(decimal));
			DataColumn dcAfaArt = dt.Columns.Add("AfaArt", typeof(string));
			DataColumn dcZugängeFZ = dt.Columns.Add("Zugänge", typeof(decimal));
			DataColumn dcAbgängeFZ = dt.Columns.Add("Abgänge", typeof(decimal));
			DataColumn dcZuschrAfa = dt.Columns.Add("Zuschreibungen", typeof(decimal));
			DataColumn dcSondAfa = dt.Columns.Add("Sonder-Afa", typeof(decimal));
			DataColumn dcAußAfa = dt.Columns.Add("Außerplanmäßig", typeof(decimal));
			DataColumn dcAfa = dt.Columns.Add("Abschreibungen", typeof(decimal));
			DataColumn dcBuchwert = dt.Columns.Add("Restbuchwert", typeof(decimal));
			ds.Tables.Add(dt);

			AbschreibungsplanListe plan = new AbschreibungsplanListe(anlagengut, (Monatlich ? PeriodenTyp.Monatlich : PeriodenTyp.Jährlich));

			AbschreibungsMethode methodeAlt = AbschreibungsMethode.keineAbschreibung;
			int i = 0;
			foreach (AbschreibungsPeriode periode in plan.AbschreibungsPerioden)
			{
				DataRow dr = dt.NewRow();
				// The Periode column holds month/year text, e.g. Monat 3 and Jahr 2022 become
				// "03/2022".
				dr[dcInventarnr] = periode.Monat.ToString("00") + "/" + periode.Jahr.ToString("0000");
				dr[dcAnschaffungskosten] = periode.Anschaffungskosten;
				// The method label is blank in periods without scheduled depreciation.
				dr[dcAfaArt] = (periode.Abschreibungsbetrag == 0 ? "" : periode.Methode.Bezeichnung);
				dr[dcZugängeFZ] = periode.Zugänge;
				dr[dcAbgängeFZ] = periode.Abgänge;
				dr[dcZuschrAfa] = periode.Zuschreibungen;
				dr[dcAfa] = periode.Abschreibungsbetrag;
				dr[dcAußAfa] = periode.AußerplanmäßgigeAbschreibungen;
				dr[dcSondAfa] = periode.Sonderabschreibungen;
				dr[dcBuchwert] = periode.Buchwert;
				dt.Rows.Add(dr);

				// Only the first period's method is kept, and it alone decides the Afa-Satz
				// parameter below. An empty plan leaves keineAbschreibung, which gives a rate of
				// 0.
				if (i == 0)
					methodeAlt = periode.Methode;
				i++;
			}

			ArrayList parameters = new ArrayList();
			parameters.Add(new FormParam("Inventarnummer", anlagengut.InventarNr));
			parameters.Add(new FormParam("Bezeichnung", anlagengut.Bezeichnung));
			parameters.Add(new FormParam("Laufzeit", anlagengut.Nutzungsdauer));
			if (methodeAlt == AbschreibungsMethode.degressiv)
			{
				parameters.Add(new FormParam("Afa-Satz", anlagengut.AfaSatzDegressiv));
			}
			else if (methodeAlt == AbschreibungsMethode.linear)
			{
				if (anlagengut.Nutzungsdauer != 0)
					parameters.Add(new FormParam("Afa-Satz", Math.Round((1200d / (double)anlagengut.NutzungsdauerMonate), 2)));
				else
					parameters.Add(new FormParam("Afa-Satz", 0));
			}
			else
			{
				parameters.Add(new FormParam("Afa-Satz", 0));
			}

			PreviewForm prv = new PreviewForm();
			prv.DataSet = ds;
			prv.DatenbankAnmeldung = true;
			prv.KomplettesDataSet = true;
			// The two layouts differ only in the report ID passed to Laden; the data and
			// parameters are the same.
			if (Monatlich)
				prv.Laden(ModulNummer.AnlagenBuchhaltung, (int)PreviewReportNummer.Abschreibungsplan, (int)PreviewReport.AbschreibungsplanTabellarischMonatlich, (int)DruckusgabeTyp.Vorschau, parameters);
			else
				prv.Laden(ModulNummer.AnlagenBuchhaltung, (int)PreviewReportNummer.Abschreibungsplan, (int)PreviewReport.AbschreibungsplanTabellarischJährlich, (int)DruckusgabeTyp.Vorschau, parameters);
			MdiHelper.AddChild(prv, null);
		}
	}
}
