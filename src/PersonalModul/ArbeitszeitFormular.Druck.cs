/*
 * Builds print previews for the time-tracking form, depending on which tab is selected. Druck
 * prints the loaded employee (personal) or agency worker (leiharbeiter) for the month after its
 * closing month. allepers_Click asks for a month and gathers figures for all active non-applicant
 * staff as parallel lists, one entry per person. Every path fills an ArrayList of FormParam,
 * creates a PreviewForm with the user and four numeric arguments, sets its caption and opens it as
 * an MDI child via MdiHelper. The code shares the form's personal/leiharbeiter fields, tcFormular,
 * the hour text boxes, dbConn and the statdialog field.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using FormularModul;
using WindowsControlLibrary;
using Fenvito.Globalization;
using PersonalModul.Arbeitszeiterfassung;

namespace PersonalModul
{
	public partial class ArbeitszeitFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Branches first on which record is loaded (personal is checked before leiharbeiter), then
		/// on the selected tab; a tab without a branch does nothing.
		/// </summary>
		private void Druck()
		{
			if (personal != null) 
			{
				// The printed month is the one after the closing month; AddMonths rolls the year,
				// so closing month 12 of year Y prints month 1 of Y+1.
				DateTime datum = personal.dtAbschlussmonat.AddMonths(1);

				if (tcFormular.SelectedTab == tpAnwesenheiten)
				{
					ArrayList parameter = new ArrayList(5);
					parameter.Add(new FormParam("PersID",personal.ID));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("Name",personal.VollName));
					parameter.Add(new FormParam("PersNummer",personal.Nummer));
					// The caption is set after construction and before the window is added to the
					// MDI parent.
					PreviewForm winPreview = new PreviewForm(user, 12,1,1,1,parameter);
					winPreview.Caption = "Zeitwirtschaft/Anwesenheiten : " + personal.Nummer + " " + personal.VollName;
					MdiHelper.AddChild(winPreview, this);
				} 
				else if (tcFormular.SelectedTab == tpUrlaub) 
				{
					ArrayList parameter = new ArrayList(7);
					// rFrame supplies the remaining days (Resttage) and the total (Gesamt); it is
					// built for every month, unlike the previous-month sum.
					Urlaubsliste rFrame = new Urlaubsliste(personal, false);
					decimal vormonate = 0;
					decimal monat = 0;
					// January has no earlier months in the year, and datum.Month-1 would be 0,
					// which the DateTime constructor rejects; vormonate then stays 0.
					if (datum.Month > 1) 
					{
						DateTime dateForm = new DateTime(datum.Year, 1, 1);
						// DaysInMonth gives the last day of the previous month, e.g. for month 3
						// of a leap year the range ends on day 29 of month 2.
						DateTime dateTo = new DateTime(datum.Year, datum.Month-1, DateTime.DaysInMonth(datum.Year, datum.Month-1)); 
						Urlaubsliste vFrame = new Urlaubsliste(personal, dateForm, dateTo);
						foreach (Urlaub u in vFrame.UListe) 
						{
							vormonate += u.Urlaubslänge;
						}
					}
					// Sums the vacation lengths that fall in the printed month itself.
					Urlaubsliste uFrame = new Urlaubsliste(personal, datum.Month, datum.Year);
					foreach (Urlaub u in uFrame.UListe) 
					{
						monat += u.Urlaubslänge;
					}
					parameter.Add(new FormParam("PersID",personal.ID));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("UVormonate",vormonate));
					parameter.Add(new FormParam("UaktMonat", monat));
					parameter.Add(new FormParam("URestanspruch",rFrame.Resttage));
					// Reported total excludes the carried-over days; e.g. Gesamt 32 and RestVJ 4
					// print as 28.
					parameter.Add(new FormParam("Gesamturlaub",(rFrame.Gesamt - personal.RestVJ)));
					
					PreviewForm winPreview =  new PreviewForm(user, 12,1,1,2, parameter);
					winPreview.Caption = "Zeitwirtschaft/Urlaub : " + personal.Nummer + " " + personal.VollName;
					MdiHelper.AddChild(winPreview, this);
				} 
				else if (tcFormular.SelectedTab == tpFehlzeiten) 
				{
					ArrayList parameter = new ArrayList(5);
					parameter.Add(new FormParam("PersID",personal.ID));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("Name",personal.VollName));
					parameter.Add(new FormParam("PersNummer",personal.Nummer));

					PreviewForm winPreview =  new PreviewForm(user, 12,1,1,3, parameter);
					winPreview.Caption = "Zeitwirtschaft/Fehlzeiten : " + personal.Nummer + " " + personal.VollName;
					MdiHelper.AddChild(winPreview, this);
	
				}
				else if (tcFormular.SelectedTab == tpZeitkonto) 
				{
					// The hour figures come from the form's text boxes, parsed by
					// Zeitkonto.StringToStunden, so the print shows what is displayed rather than
					// recomputing it.
					ArrayList parameter = new ArrayList(9);
					parameter.Add(new FormParam("PersID",personal.ID));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("sollmonat",Zeitkonto.StringToStunden(tbSoll.Text)));
					parameter.Add(new FormParam("istmonat", Zeitkonto.StringToStunden(tbIst.Text)));
					parameter.Add(new FormParam("fehlmonat", Zeitkonto.StringToStunden(tbFehl.Text)));
					parameter.Add(new FormParam("solljahr", Zeitkonto.StringToStunden(tbSollJahr.Text)));
					parameter.Add(new FormParam("istjahr", Zeitkonto.StringToStunden(tbIstJahr.Text)));
					parameter.Add(new FormParam("fehljahr", Zeitkonto.StringToStunden(tbFehlJahr.Text)));
					PreviewForm winPreview = new PreviewForm(user,12,1,1,5, parameter );
					winPreview.Caption = "Zeitwirtschaft/Zeitkonto : " + personal.Nummer + " " + personal.VollName;
					MdiHelper.AddChild(winPreview, this);
				}
			} 
			else if (leiharbeiter != null) 
			{
				// Agency workers get only attendance and time-account prints; the wait cursor is
				// shown while each preview is built and reset afterwards.
				DateTime datum = leiharbeiter.dtAbschlussmonat.AddMonths(1);
				if (tcFormular.SelectedTab == tpAnwesenheiten)
				{
					this.Cursor = Cursors.WaitCursor;

					ArrayList parameter = new ArrayList(5);

					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("LeihArbID",leiharbeiter.ID));
					parameter.Add(new FormParam("Name",leiharbeiter.VollName));
					parameter.Add(new FormParam("Leihnummer",leiharbeiter.Nummer));

					PreviewForm winPreview = new PreviewForm(user, 12,1,2,1,parameter);
					winPreview.Caption = "Zeitwirtschaft/Anwesenheiten : " + leiharbeiter.Nummer + " " + leiharbeiter.VollName;
					MdiHelper.AddChild(winPreview, this);
					this.Cursor = Cursors.Default;
				} 
				else if (tcFormular.SelectedTab == tpZeitkonto) 
				{
					this.Cursor = Cursors.WaitCursor;

					ArrayList parameter = new ArrayList(7);
					parameter.Add(new FormParam("LeihArbID",leiharbeiter.ID));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("sollmonat",Zeitkonto.StringToStunden(tbSoll.Text)));
					parameter.Add(new FormParam("istmonat", Zeitkonto.StringToStunden(tbIst.Text)));
					parameter.Add(new FormParam("solljahr", Zeitkonto.StringToStunden(tbSollJahr.Text)));
					parameter.Add(new FormParam("istjahr", Zeitkonto.StringToStunden(tbIstJahr.Text)));
					PreviewForm winPreview = new PreviewForm(user,12,1,2,5, parameter );
					winPreview.Caption = "Zeitwirtschaft/Zeitkonto : " + leiharbeiter.Nummer + " " + leiharbeiter.VollName;
					MdiHelper.AddChild(winPreview, this);
					this.Cursor = Cursors.Default;
				}
				else if (tcFormular.SelectedTab == tpUrlaub) 
				{
					// Vacation and absence data are not printed for agency workers; an information
					// box is shown instead.
					MessageBox.Show(Sprachtools.Translate("Für Fremdpersonal können keine Urlaubsdaten gedruckt werden."), Sprachtools.Translate("Durcken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				} 
				else if (tcFormular.SelectedTab == tpFehlzeiten) 
				{
					MessageBox.Show(Sprachtools.Translate("Für Fremdpersonal können keine Fehlzeitdaten gedruckt werden."), Sprachtools.Translate("Durcken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				} 
			} 
			else 
			{
				// Reached when neither a personal nor a leiharbeiter record is loaded.
				MessageBox.Show(Sprachtools.Translate("Es wurde nichts zum Drucken ausgewählt."), Sprachtools.Translate("Durcken"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Prints a combined report for all active staff for the month chosen in DruckDialog, on
		/// the currently selected tab.
		/// </summary>
		private void allepers_Click(object sender, System.EventArgs e)
		{
			DruckDialog dialog = new DruckDialog(true, "toll");
			if (dialog.ShowDialog() == DialogResult.OK) 
			{
				// If the dialog returns no positive month and year, datum keeps the default
				// DateTime, year 1, month 1.
				DateTime datum = new DateTime();
				if (dialog.Monat > 0 && dialog.Jahr > 0) 
				{
					datum = new DateTime(dialog.Jahr, dialog.Monat, 1);
				}
				// Selects active staff with PersID above 1 who are not applicants; each value is
				// later read as a string and parsed with int.Parse.
				IList persliste = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");
				
				// No matching staff means no preview is opened.
				if (persliste.Count == 0)
					return;

				if (tcFormular.SelectedTab == tpUrlaub) 
				{
					// Parallel lists: index i in each list belongs to the same person, so each
					// person must add exactly one entry to every list.
					ArrayList persid = new ArrayList();
					ArrayList urlaubvormon = new ArrayList();
					ArrayList urlaubmon = new ArrayList();
					ArrayList urlaubrest = new ArrayList();
					ArrayList gesamturlaub = new ArrayList();
					ArrayList summeurlaub = new ArrayList();
					foreach (string pers in persliste) 
					{
						Personal pe = new Personal(int.Parse(pers));
						persid.Add(pe.PersID);
						// The per-person Gesamturlaub entry is AnzUtage, while rFrame.Gesamt goes
						// to SummeGesamt.
						gesamturlaub.Add(pe.AnzUtage);
						Urlaubsliste rFrame = new Urlaubsliste(pe, false);
						urlaubrest.Add(rFrame.Resttage);
						summeurlaub.Add(rFrame.Gesamt);
						// Previous-month totals are only computed from month 2 on; in January each
						// person gets 0, so every list has one entry per person.
						if (datum.Month > 1) 
						{
							DateTime dateForm = new DateTime(datum.Year, 1, 1);
							DateTime dateTo = new DateTime(datum.Year, datum.Month-1, DateTime.DaysInMonth(datum.Year, datum.Month-1)); 
							Urlaubsliste vFrame = new Urlaubsliste(pe, dateForm, dateTo);
							decimal vormonate = 0;
							foreach (Urlaub u in vFrame.UListe) 
							{
								vormonate += u.Urlaubslänge;
							}
							urlaubvormon.Add(vormonate);
						}
						else
						{
							urlaubvormon.Add((decimal)0);
						}
						Urlaubsliste uFrame = new Urlaubsliste(pe, datum.Month, datum.Year);
						decimal monat = 0;
						foreach (Urlaub u in uFrame.UListe) 
						{
							monat += u.Urlaubslänge;
						}
						urlaubmon.Add(monat);
					}
					ArrayList parameter = new ArrayList(8);
					parameter.Add(new FormParam("PersID",persid));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("UVormonate",urlaubvormon));
					parameter.Add(new FormParam("UaktMonat",urlaubmon));
					parameter.Add(new FormParam("URestanspruch",urlaubrest));
					parameter.Add(new FormParam("Gesamturlaub",gesamturlaub));
					parameter.Add(new FormParam("SummeGesamt",summeurlaub));
					PreviewForm winPreview =  new PreviewForm(user, 12,1,1,4, parameter);
					winPreview.Caption = "Zeitwirtschaft/Urlaub : Gesamt";
					MdiHelper.AddChild(winPreview, this);
				}
				else if (tcFormular.SelectedTab == tpAnwesenheiten)
				{
					// The progress dialog is kept in the statdialog field, updated with each name,
					// and closed only after the PreviewForm has been created.
					statdialog = new StatusDialog();
					statdialog.MaximalWert(persliste.Count * 10);
					statdialog.Show();
					ArrayList persid = new ArrayList();
					ArrayList grundlohn = new ArrayList();
					ArrayList nachtarbeit = new ArrayList();
					ArrayList nachtarbeit04 = new ArrayList();
					ArrayList samstag = new ArrayList();
					ArrayList sonntag = new ArrayList();
					ArrayList feiertag = new ArrayList();
					ArrayList weihnacht = new ArrayList();
					// from and to span the whole chosen month and are passed to
					// Zeitkonto.Iststunden.
					DateTime from = new DateTime(datum.Year, datum.Month, 1);
					DateTime to = new DateTime(datum.Year, datum.Month, DateTime.DaysInMonth(datum.Year, datum.Month));
					foreach (string pers in persliste) 
					{
						decimal grund = 0;
						double feier = 0;
						decimal feiertagStunden = 0;
						double weih = 0;
						decimal sonntagStunden = 0;
						decimal nacht04Stunden = 0;
						double sam = 0;
						decimal weihnachtStunden = 0;
						double son = 0;
						decimal samstagStunden = 0;
						double nacht = 0;
						decimal nachtStunden = 0;
						double nacht04 = 0;
						Personal pe = new Personal(int.Parse(pers));
						persid.Add(pe.PersID);
						statdialog.UpdateTextBox("Name: " + pe.VollName);
						// Basic hours are the actual hours over the month (flag false), converted
						// to decimal.
						grund = Convert.ToDecimal(Zeitkonto.Iststunden(pe, from, to, false));
						grundlohn.Add(grund);
						AnwesenheitListe anw = new AnwesenheitListe(pe, datum.Month, datum.Year);
						foreach (Anwesenheit a in anw.AnwListe) 
						{
							// Minutes worked on holidays are split: 25.12, 26.12 and 1.5 go to
							// weih, all other holidays to feier; && binds tighter than ||, so each
							// day/month pair is tested together.
							if (a.Feiertag && !(a.Datum.Date.Day == 25 && a.Datum.Date.Month == 12 || a.Datum.Date.Day == 26 && 
								a.Datum.Date.Month == 12 || a.Datum.Date.Day == 1 && a.Datum.Date.Month == 5))
								feier += (a.UhrzeitBis - a.UhrzeitVon).TotalMinutes;
							if (a.Feiertag && (a.Datum.Date.Day == 25 && a.Datum.Date.Month == 12 || a.Datum.Date.Day == 26 && 
								a.Datum.Date.Month == 12 || a.Datum.Date.Day == 1 && a.Datum.Date.Month == 5)) 
							{
								weih += (a.UhrzeitBis - a.UhrzeitVon).TotalMinutes;
							}
							// Weekend minutes count only on non-holidays, so a holiday on a
							// Saturday is counted solely as holiday time.
							if (!a.Feiertag && a.Datum.Date.DayOfWeek == DayOfWeek.Saturday)
								sam += (a.UhrzeitBis - a.UhrzeitVon).TotalMinutes;
							if (!a.Feiertag && a.Datum.Date.DayOfWeek == DayOfWeek.Sunday)
								son += (a.UhrzeitBis - a.UhrzeitVon).TotalMinutes;
							// Night time uses 20:00 and 06:00 on the start day; only the first
							// matching branch adds. E.g. 18:00–22:00 adds 120 min, 04:00–08:00
							// adds 120 min, 02:00–05:00 adds 180 min, and 05:00–21:00 matches the
							// first branch and adds only 60 min.
							DateTime dateTo = new DateTime(a.UhrzeitVon.Year, a.UhrzeitVon.Month, a.UhrzeitVon.Day, 20, 0, 0);
							DateTime dateVon = new DateTime(a.UhrzeitVon.Year, a.UhrzeitVon.Month, a.UhrzeitVon.Day, 6, 0, 0);
							if (a.UhrzeitBis >= dateTo && a.UhrzeitVon <= dateTo) 
							{
								nacht += (a.UhrzeitBis - dateTo).TotalMinutes;
							}
							else if (a.UhrzeitBis >= dateTo && a.UhrzeitVon >= dateTo) 
							{
								nacht += (a.UhrzeitBis - a.UhrzeitVon).TotalMinutes;
							}
							else if (a.UhrzeitBis >= dateVon && a.UhrzeitVon <= dateVon)
							{
								nacht += (dateVon - a.UhrzeitVon).TotalMinutes;
							}
							else if (a.UhrzeitBis <= dateVon && a.UhrzeitVon <= dateVon)
							{
								nacht += (a.UhrzeitBis - a.UhrzeitVon).TotalMinutes;
							}
							// Early-night time is measured up to 04:00 of the start day, or up to
							// the end if the shift ends earlier; e.g. 02:00–07:00 gives 120 min.
							DateTime dateTo04 = new DateTime(a.UhrzeitVon.Year, a.UhrzeitVon.Month, a.UhrzeitVon.Day, 4, 0, 0);
							DateTime dateTo00 = new DateTime(a.UhrzeitVon.Year, a.UhrzeitVon.Month, a.UhrzeitVon.Day, 0, 0, 0);
							double nachtzeit = 0;
							if (a.UhrzeitBis >= dateTo04) 
							{
								nachtzeit += (dateTo04 - a.UhrzeitVon).TotalMinutes;
							}
							else 
							{
								nachtzeit += (a.UhrzeitBis - a.UhrzeitVon).TotalMinutes;
							}
							
							// dateTo00 is midnight of the start day, so only entries starting at
							// or before 04:00 add to nacht04.
							if (a.UhrzeitVon >= dateTo00 && a.UhrzeitVon <= dateTo04) 
							{
								nacht04 += nachtzeit;
							}
						}
						int min;
						int std;
						double umrech;
						// Minutes become an hours.minutes decimal, not decimal hours: 135 min
						// gives 2 + 15 × 0.01 = 2.15; fractional minutes are dropped by the int
						// cast.
						min = (int)(feier)%60;
						std = Math.Abs((int)feier / 60);
						feiertagStunden = Convert.ToDecimal(min) * new decimal(0.01) + std;
						feiertag.Add(feiertagStunden);
						umrech = (int)weih % 60;
						std = Math.Abs((int)weih / 60);
						weihnachtStunden = Convert.ToDecimal(umrech) * new decimal(0.01) + std;
						weihnacht.Add(weihnachtStunden);
						umrech = (int)sam % 60;
						std = Math.Abs((int)sam / 60);
						samstagStunden = Convert.ToDecimal(umrech) * new decimal(0.01) + std;
						samstag.Add(samstagStunden);
						umrech = (int)son % 60;
						std = Math.Abs((int)son / 60);
						sonntagStunden = Convert.ToDecimal(umrech) * new decimal(0.01) + std;
						sonntag.Add(sonntagStunden);
						umrech = (int)nacht % 60;
						std = Math.Abs((int)nacht / 60);
						nachtStunden = Convert.ToDecimal(umrech) * new decimal(0.01) + std;
						nachtarbeit.Add(nachtStunden);
						umrech = (int)nacht04 % 60;
						std = Math.Abs((int)nacht04 / 60);
						nacht04Stunden = Convert.ToDecimal(umrech) * new decimal(0.01) + std;
						nachtarbeit04.Add(nacht04Stunden);
						// Advances the progress dialog once per person.
						statdialog.Schritt(persliste.Count);
					}
					statdialog.UpdateTextBox("Daten werden verarbeitet!...");
					ArrayList parameter = new ArrayList(10);
					parameter.Add(new FormParam("PersID",persid));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("Grundlohn",grundlohn));
					parameter.Add(new FormParam("Nachtarbeit",nachtarbeit));
					parameter.Add(new FormParam("Nachtarbeit04",nachtarbeit04));
					parameter.Add(new FormParam("Samstag",samstag));
					parameter.Add(new FormParam("Sonntag",sonntag));
					parameter.Add(new FormParam("Feiertag",feiertag));
					parameter.Add(new FormParam("Weihnachten",weihnacht));
					// The report receives whole lists per FormParam rather than single values.
					PreviewForm winPreview =  new PreviewForm(user, 12,1,1,6, parameter);
					statdialog.Close();
					winPreview.Caption = "Zeitwirtschaft/Anwesenheiten : Gesamt";
					MdiHelper.AddChild(winPreview, this);
				}
				else if (tcFormular.SelectedTab == tpZeitkonto)
				{
					statdialog = new StatusDialog();
					statdialog.MaximalWert(persliste.Count * 10);
					statdialog.Show();
					ArrayList persid = new ArrayList();
					ArrayList solljahr = new ArrayList();
					ArrayList istjahr = new ArrayList();
					ArrayList fehljahr = new ArrayList();
					DateTime from = new DateTime(datum.Year, datum.Month, 1);
					DateTime to = new DateTime(datum.Year, datum.Month, DateTime.DaysInMonth(datum.Year, datum.Month));
					foreach (string pers in persliste) 
					{
						decimal sj = 0;
						float ij = 0;
						float fj = 0;
						Personal pe = new Personal(int.Parse(pers));
						persid.Add(pe.PersID);
						statdialog.UpdateTextBox("Name: " + pe.VollName);
						// Target hours cover the whole year, while actual hours use the chosen
						// month's from/to range (flag true) and absences use the whole year (flag
						// false).
						sj = Zeitkonto.Sollstunden(pe, new DateTime(datum.Year, 1, 1), new DateTime(datum.Year, 12, 31));
						solljahr.Add(sj);
						ij = Zeitkonto.Iststunden(pe, from, to, true);
						// The float results are cast to decimal so every list holds decimal values
						// like solljahr.
						istjahr.Add((decimal)ij);
						fj = Zeitkonto.Fehlzeiten(pe, new DateTime(datum.Year, 1, 1), new DateTime(datum.Year, 12, 31), false);
						fehljahr.Add((decimal)fj);
						statdialog.Schritt(persliste.Count);
					}
					statdialog.UpdateTextBox("Daten werden verarbeitet!...");
					ArrayList parameter = new ArrayList(6);
					parameter.Add(new FormParam("PersID",persid));
					parameter.Add(new FormParam("Monat",datum.Month));
					parameter.Add(new FormParam("Jahr",datum.Year));
					parameter.Add(new FormParam("solljahr",solljahr));
					parameter.Add(new FormParam("istjahr",istjahr));
					parameter.Add(new FormParam("fehljahr",fehljahr));
					PreviewForm winPreview =  new PreviewForm(user, 12,1,1,7, parameter);
					statdialog.Close();
					winPreview.Caption = "Zeitwirtschaft/Zeitkonto : Gesamt";
					MdiHelper.AddChild(winPreview, this);
				}
			}
		}
	}
}
