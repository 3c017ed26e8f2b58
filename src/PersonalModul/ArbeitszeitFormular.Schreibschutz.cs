/*
 * Builds the monthly print reports for active temporary workers and the yearly list of active
 * staff, opens the print menu from the keyboard, and locks tab fields for users without read
 * permission on that tab's role. Both report handlers follow one pattern: a print dialog supplies
 * month and year, and a single-column query returns the IDs. Each ID is then loaded while progress
 * shows in the shared statdialog field, and the parallel lists are wrapped as FormParam entries
 * for a PreviewForm added as an MDI child. Each tab Enter handler must set aktRolle before calling
 * its protection method, because that method checks the permission for aktRolle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Data.Common;
using System.Collections;
using CallaTia;
using Benutzerverwaltung;
using FormularModul;
using WindowsControlLibrary;
using Betriebskalender;
using PersonalModul.Arbeitszeiterfassung;

namespace PersonalModul
{
	public partial class ArbeitszeitFormular : FenvitoBaseForm
	{
		#region Code
		/// <summary>
		/// Reports on temporary workers for the chosen month; the tab selected at click time
		/// decides which report is built, and with any other tab the query runs but nothing is
		/// produced.
		/// </summary>
		private void allefremd_Click(object sender, System.EventArgs e)
		{
			DruckDialog dl = new DruckDialog(true, "Klasse");
			if (dl.ShowDialog() == DialogResult.OK)
			{
				DateTime dt;
				dt = DateTime.MinValue;
				// If the dialog returns 0 for month or year, dt stays DateTime.MinValue, so the
				// report range becomes January of year 1.
				if (dl.Monat > 0 && dl.Jahr > 0)
					dt = new DateTime(dl.Jahr, dl.Monat, 1);

				// The foreach below casts each returned value to string and parses it with
				// int.Parse, so a non-numeric value throws there.
				IList mitarbeiterids = dbConn.getSingleColumn(
					"select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1");
				// With no matching worker, neither a status dialog nor a preview is opened.
				if (mitarbeiterids.Count == 0) return;

				if (tcFormular.SelectedTab == tpAnwesenheiten)
				{
					statdialog = new StatusDialog();
					statdialog.MaximalWert(mitarbeiterids.Count * 10);
					statdialog.Show();
					// These lists are filled in step, one entry per worker, so index i in every
					// list belongs to the same worker as mitarbeiterid[i].
					ArrayList mitarbeiterid = new ArrayList();
					ArrayList grundlohn = new ArrayList();
					ArrayList nachtarbeit = new ArrayList();
					ArrayList samstagarbeit = new ArrayList();
					ArrayList nachtarbeit04 = new ArrayList();
					ArrayList sonntagarbeit = new ArrayList();
					ArrayList feiertagarbeit = new ArrayList();
					ArrayList weihnachtarbeit = new ArrayList();
					
					DateTime VonDatum = new DateTime(dt.Year,dt.Month,1);
					DateTime BisDatum = new DateTime(dt.Year,dt.Month,DateTime.DaysInMonth(dt.Year,dt.Month));
					foreach (string mitarbeiteridstring in mitarbeiterids)
					{
						decimal iststunden = new decimal(0);
						double feiertag = 0;
						double nachtzeiten = 0;
						double samstag = 0;
						double nacht04 = 0;
						double weihnacht = 0;
						double sonntag = 0;

						Leiharbeiter mitarbeiter = new Leiharbeiter(int.Parse(mitarbeiteridstring));
						mitarbeiterid.Add(mitarbeiter.LeihArbID);
						statdialog.UpdateTextBox("Name: " + mitarbeiter.VollName);
						// Actual hours for the month alone (year flag false), stored as the
						// base-pay figure.
						iststunden = Convert.ToDecimal(Zeitkonto.Iststunden(mitarbeiter, VonDatum, BisDatum, false));
						grundlohn.Add(iststunden);
						AnwesenheitListe al = new AnwesenheitListe(mitarbeiter, dt.Month, dt.Year);
						// Each attendance adds its minutes to at most one of the holiday,
						// Christmas/May Day, Saturday and Sunday totals, and independently to the
						// two night totals.
						foreach (Anwesenheit anw in al.AnwListe)
						{
							if (anw.Feiertag)
							{
								// Holidays other than 25 Dec, 26 Dec and 1 May count as ordinary
								// holiday minutes; those three dates go to weihnacht below, but
								// only when the attendance is flagged as a holiday.
								if (!(anw.Datum.Date.Day == 25 && anw.Datum.Date.Month == 12 || anw.Datum.Date.Day == 26 && anw.Datum.Date.Month == 12 ||
									anw.Datum.Date.Day == 1 && anw.Datum.Date.Month == 5))
									feiertag = feiertag + (anw.UhrzeitBis - anw.UhrzeitVon).TotalMinutes;
							}
							if (anw.Feiertag)
							{
								if (anw.Datum.Date.Day == 25 && anw.Datum.Date.Month == 12 || anw.Datum.Date.Day == 26 && anw.Datum.Date.Month == 12 ||
									anw.Datum.Date.Day == 1 && anw.Datum.Date.Month == 5)
									weihnacht = weihnacht + (anw.UhrzeitBis - anw.UhrzeitVon).TotalMinutes;
							}

							// Weekend minutes count only on days not flagged as holidays, so a
							// holiday Saturday lands in feiertag, not samstag.
							if (!anw.Feiertag)
							{
								if (anw.Datum.Date.DayOfWeek == DayOfWeek.Saturday)
									samstag = samstag + (anw.UhrzeitBis - anw.UhrzeitVon).TotalMinutes;
							}
							if (!anw.Feiertag)
							{
								if (anw.Datum.Date.DayOfWeek == DayOfWeek.Sunday)
									sonntag = sonntag + (anw.UhrzeitBis - anw.UhrzeitVon).TotalMinutes;
							}
							//nachtzeiten
							// normale Schichtzeiten abdecken
							DateTime beginn = new DateTime(anw.UhrzeitVon.Year,anw.UhrzeitVon.Month,anw.UhrzeitVon.Day,20,0,0);
							DateTime ende   = new DateTime(anw.UhrzeitVon.Year,anw.UhrzeitVon.Month,anw.UhrzeitVon.Day,6,0,0);
							// Night minutes use 20:00 and 06:00 on the start day: a shift starting
							// at or before 20:00 and ending after it counts from 20:00, and one
							// starting after 20:00 counts whole. Failing those, a shift spanning
							// 06:00 counts up to 06:00, and one ending by 06:00 counts whole.
							// Example: 18:00 to 22:00 gives 120 minutes, 04:00 to 08:00 gives 120,
							// and 08:00 to 16:00 gives none.
							if (anw.UhrzeitBis >= beginn && anw.UhrzeitVon <= beginn)
							{
								nachtzeiten = nachtzeiten + (anw.UhrzeitBis-beginn).TotalMinutes;
							}
							else if (anw.UhrzeitBis >= beginn && anw.UhrzeitVon >= beginn)
							{
								nachtzeiten = nachtzeiten + (anw.UhrzeitBis - anw.UhrzeitVon).TotalMinutes;
							}
							else if (anw.UhrzeitBis >= ende && anw.UhrzeitVon <= ende)
							{
								nachtzeiten = nachtzeiten + (ende - anw.UhrzeitVon).TotalMinutes;
							}
							else if (anw.UhrzeitBis <= ende && anw.UhrzeitVon <= ende)
							{
								nachtzeiten = nachtzeiten + (anw.UhrzeitBis - anw.UhrzeitVon).TotalMinutes;
							}
							// nachtschichten abdecken
							DateTime beginncbs = new DateTime(anw.UhrzeitVon.Year,anw.UhrzeitVon.Month,anw.UhrzeitVon.Day,4,0,0);
							DateTime endecbs = new DateTime(anw.UhrzeitVon.Year,anw.UhrzeitVon.Month,anw.UhrzeitVon.Day,0,0,0);
							// The part before 04:00 on the start day: up to 04:00 if the shift
							// lasts past it, otherwise the whole shift.
							double anwesenheitNacht04 = 0;
							if (anw.UhrzeitBis >= beginncbs)
							{
								anwesenheitNacht04 = anwesenheitNacht04 + (beginncbs - anw.UhrzeitVon).TotalMinutes;
							}
							else
							{
								anwesenheitNacht04 = anwesenheitNacht04 + (anw.UhrzeitBis - anw.UhrzeitVon).TotalMinutes;	
							}


							// The part is added only when the shift starts between 00:00 and 04:00
							// of its start day, so 02:00 to 08:00 adds 120 minutes and a shift
							// starting at 22:00 adds none.
							if (anw.UhrzeitVon >= endecbs && anw.UhrzeitVon <= beginncbs)
							{
								nacht04 = nacht04 + anwesenheitNacht04;
							}

						}

						// Minute totals become decimals of the form hours plus minutes/100, not
						// fractions of an hour: 135 minutes gives 135 % 60 = 15 and 135 / 60 = 2,
						// so 2.15. The int cast drops any fractional minutes first.
						int feiertagMinuten = (int)feiertag % 60;
						int feiertagStunden = Math.Abs((int)feiertag / 60);
						feiertagarbeit.Add(Convert.ToDecimal(feiertagMinuten) * new decimal(0.01) + feiertagStunden);

						int weihnachtMinuten = (int)weihnacht % 60;
						int weihnachtStunden = Math.Abs((int)weihnacht / 60);
						weihnachtarbeit.Add(Convert.ToDecimal(weihnachtMinuten) * new decimal(0.01) + weihnachtStunden);

						int samstagMinuten = (int)samstag % 60;
						int samstagStunden = Math.Abs((int)samstag / 60);
						// The Saturday total goes into the list passed as "Samstag", and the
						// Sunday total into the list passed as "Sonntag".
						samstagarbeit.Add(Convert.ToDecimal(samstagMinuten) * new decimal(0.01) + samstagStunden);

						int sonntagMinuten = (int)sonntag % 60;
						int sonntagStunden = Math.Abs((int)sonntag / 60);
						sonntagarbeit.Add(Convert.ToDecimal(sonntagMinuten) * new decimal(0.01) + sonntagStunden);

						int nachtMinuten = (int)nachtzeiten % 60;
						int nachtStunden = Math.Abs((int)nachtzeiten / 60);
						nachtarbeit.Add(Convert.ToDecimal(nachtMinuten) * new decimal(0.01) + nachtStunden);

						int nacht04Minuten = (int)nacht04 % 60;
						int nacht04Stunden = Math.Abs((int)nacht04 / 60);
						nachtarbeit04.Add(Convert.ToDecimal(nacht04Minuten) * new decimal(0.01) + nacht04Stunden);
						// Progress advances once per worker, after all of that worker's totals are
						// stored.
						statdialog.Schritt(mitarbeiterids.Count);
					}
					statdialog.UpdateTextBox("Daten werden verarbeitet!...");
					// Every list parameter holds one value per worker, in the same order as the
					// LeihArbID list.
					ArrayList par = new ArrayList(10);
					par.Add(new FormParam("LeihArbID",mitarbeiterid));
					par.Add(new FormParam("Monat",dt.Month));
					par.Add(new FormParam("Jahr",dt.Year));
					par.Add(new FormParam("Grundlohn",grundlohn));
					par.Add(new FormParam("Nachtarbeit",nachtarbeit));
					par.Add(new FormParam("Nachtarbeit04",nachtarbeit04));
					par.Add(new FormParam("Samstag",samstagarbeit));
					par.Add(new FormParam("Sonntag",sonntagarbeit));
					par.Add(new FormParam("Feiertag",feiertagarbeit));
					par.Add(new FormParam("Weihnachten",weihnachtarbeit));
					// The status dialog stays open while the preview is constructed and is closed
					// before the preview is added as an MDI child.
					PreviewForm preview = new PreviewForm(user, 12, 1, 2, 6, par);
					statdialog.Close();
					preview.Caption = "Zeitwirtschaft/Anwesenheiten: Gesamt";
					MdiHelper.AddChild(preview, this);
				}

				else if (tcFormular.SelectedTab == tpZeitkonto)
				{
					statdialog = new StatusDialog();
					statdialog.MaximalWert(mitarbeiterids.Count * 10);
					statdialog.Show();
					ArrayList mitarbeiterid = new ArrayList();
					ArrayList sollstunden = new ArrayList();
					ArrayList iststunden = new ArrayList();
					DateTime VonDatum = new DateTime(dt.Year,dt.Month,1);
					DateTime BisDatum = new DateTime(dt.Year,dt.Month,DateTime.DaysInMonth(dt.Year,dt.Month));
					foreach (string mitarbeiteridstring in mitarbeiterids)
					{
						decimal sollabcjahr = new decimal(0);
						float istabcjahr = 0;
						Leiharbeiter mitarbeiter = new Leiharbeiter(int.Parse(mitarbeiteridstring));
						mitarbeiterid.Add(mitarbeiter.LeihArbID);
						statdialog.UpdateTextBox("Name: " + mitarbeiter.VollName);
						// Target hours are taken for the whole year of dt, and actual hours too:
						// with the year flag set, Iststunden widens the month to its year.
						sollabcjahr = Zeitkonto.Sollstunden(mitarbeiter, new DateTime(dt.Year, 1, 1), new DateTime(dt.Year, 12, 31));
						sollstunden.Add(sollabcjahr);
						istabcjahr = (Zeitkonto.Iststunden(mitarbeiter, VonDatum, BisDatum, true));
						// The float result is converted to decimal, so both list parameters carry
						// decimals.
						iststunden.Add(Convert.ToDecimal(istabcjahr));
						statdialog.Schritt(mitarbeiterids.Count);
					}
					statdialog.UpdateTextBox("Daten werden verarbeitet!...");
					ArrayList par = new ArrayList(5);
					par.Add(new FormParam("LeihArbID",mitarbeiterid));
					par.Add(new FormParam("Monat",dt.Month));
					par.Add(new FormParam("Jahr",dt.Year));
					par.Add(new FormParam("solljahr",sollstunden));
					par.Add(new FormParam("istjahr",iststunden));
					PreviewForm preview = new PreviewForm(user, 12, 1, 2, 7, par);
					statdialog.Close();
					preview.Caption = "Zeitwirtschaft/Zeitkonto : Gesamt";
					MdiHelper.AddChild(preview, this);
				}
			}
		}

		/// <summary>
		/// Lists every active staff member not flagged as an applicant, for the year chosen in the
		/// dialog; the month parameter is fixed at 0. Each record is loaded only to collect its
		/// PersID and to show its name in the progress dialog.
		/// </summary>
		private void Berufsgenossenschafft_Click(object sender, System.EventArgs e)
		{
			DruckDialog dl = new DruckDialog(false, "Klasse");
			if (dl.ShowDialog() == DialogResult.OK)
			{
				IList mitarbeiterids = dbConn.getSingleColumn(
					"select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");
				if (mitarbeiterids.Count == 0) return;

				statdialog = new StatusDialog();
				statdialog.MaximalWert(mitarbeiterids.Count * 10);
				statdialog.Show();
				ArrayList mitarbeiterid = new ArrayList();
				foreach (string mitarbeiteridstring in mitarbeiterids)
				{
					Personal mitarbeiter = new Personal(int.Parse(mitarbeiteridstring));
					mitarbeiterid.Add(mitarbeiter.PersID);
					statdialog.UpdateTextBox("Name: " + mitarbeiter.VollName);
					statdialog.Schritt(mitarbeiterids.Count);
				}
				statdialog.UpdateTextBox("Daten werden verarbeitet!...");
				ArrayList par = new ArrayList(3);
				par.Add(new FormParam("PersID",mitarbeiterid));
				par.Add(new FormParam("Monat",0));
				par.Add(new FormParam("Jahr",dl.Jahr));
				PreviewForm preview = new PreviewForm(user, 12, 1, 1, 8, par);
				statdialog.Close();
				preview.Caption = "Zeitwirtschaft/Berufsgenossenschaftsliste";
				MdiHelper.AddChild(preview, this);
				
			}
		}

		/// <summary>
		/// When both personal and leiharbeiter are set, the staff record wins; null is returned
		/// when neither is loaded.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				if (personal != null) return personal;
				if (leiharbeiter != null) return leiharbeiter;
				return null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Keys
		/// <summary>
		/// On the configured print key, the print context menu opens 3 pixels below the print
		/// button's bottom edge, and the mouse cursor moves 10 pixels right of and below that point
		/// in screen coordinates. Returning true stops further processing of the key; all other
		/// keys go to the base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg,Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Drucken))
			{
				
				Point p = new Point(buDrucken.Rectangle.X,buDrucken.Rectangle.Y+buDrucken.Rectangle.Height+3);
				Cursor.Position = PointToScreen(new Point(p.X + 10, p.Y + 10));
				cmdrucken.Show(this,p);
				return true;
			}
			
			return base.ProcessCmdKey(ref msg,keyData);
		}
		#endregion
		#region Enter Schreibschutz
		/// <summary>
		/// Each tab's Enter handler stores its role code in aktRolle first, then calls the matching
		/// method, which reads that field.
		/// </summary>
		private void tpZeitkonto_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "B6";
			tpZeitkontoSchreibgeschützt();
		}

		private void tpVortrag_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "B7";
			tpVortragSchreibgeschützt();
		}

		private void tpUrlaub_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "B4";
			tpUrlaubSchreibgeschützt();
		}

		private void tpProjektstunden_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "B3";
			tpProjektstundenSchreibgeschützt();
		}

		private void tpFehlzeiten_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "B5";
			tpFehlzeitenSchreibgeschützt();
		}

		private void tpAnwesenheiten_Enter(object sender, System.EventArgs e)
		{
			aktRolle = "B2";
			tpAnwesenheitenSchreibgeschützt();
		}

		/// <summary>
		/// ButtonsAnpassen runs on every entry, but fields are locked only when the current user
		/// lacks read permission for aktRolle. These methods only ever set Protected to true;
		/// nothing in them clears it again.
		/// </summary>
		private void tpZeitkontoSchreibgeschützt()
		{
			ButtonsAnpassen(ucSuchPanel.lvPrimary, buBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Read))
			{
				tbSoll.Protected = true;
				tbIst.Protected = true;
				tbFehl.Protected = true;
				tbSollFM.Protected = true;
				tbIstFM.Protected = true;
				tbFehlFM.Protected = true;
				tbSollJahr.Protected = true;
				tbIstJahr.Protected = true;
				tbFehlJahr.Protected = true;
				tbDiff.Protected = true;
				tbDiffFM.Protected = true;
				tbDiffJahr.Protected = true;
				tbÜberstdVortrag.Protected = true;
				tbÜberstdGenommen.Protected = true;
				tbÜberstdDiff.Protected = true;
				tbStundenSaldoVortrag.Protected = true;
				tbStundeSaldoLfdMon.Protected = true;
				tbStundenSaldoFolgeMon.Protected = true;
				tbSSaldoDif.Protected = true;
				cobÜbersichtJahr.Protected = true;
				cobÜbersichtMonat.Protected = true;
				tbÜbersichtSollstunden.Protected = true;
				tbÜbsersichtIststunden.Protected = true;
				tbÜbsersichtFehlstunden.Protected = true;
				tbÜbersichtDiffernzstunden.Protected = true;
				tbÜbersichtüberstunden.Protected = true;
			}
		}

		private void tpVortragSchreibgeschützt()
		{
			ButtonsAnpassen(ucSuchPanel.lvPrimary, buBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Read))
			{
				tbUrlaubsvotrag.Protected = true;
				tbStundenvortrag.Protected = true;
				tbKrankentageVortrag.Protected = true;
			}
		}

		private void tpUrlaubSchreibgeschützt()
		{
			ButtonsAnpassen(ucSuchPanel.lvPrimary, buBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Read))
			{
				tbUrlaubstage.Protected = true;
				tbZusatzurlaub.Protected = true;
				tbRestVJ.Protected = true;
				tbVerfallen.Protected = true;
				tbGesamt.Protected = true;
				tbGenommen.Protected = true;
				tbGenVJ.Protected = true;
				tbResttage.Protected = true;
				tbUrlaubFolgejahr.Protected = true;
				tbBeanspruchtFolgejahr.Protected = true;
				tbRestFolgejahr.Protected = true;
				cbGebucht.Protected = true;
				// lvAnwesenheiten is locked from this tab as well as from the attendance tab.
				lvAnwesenheiten.Protected = true;
			}
		}

		/// <summary>
		/// On this tab, locking is done by calling SetEdit(true) on the resource control instead of
		/// setting Protected.
		/// </summary>
		private void tpProjektstundenSchreibgeschützt()
		{
			ButtonsAnpassen(ucSuchPanel.lvPrimary, buBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Read))
			{
				ucMitarbeiterRessourcen.SetEdit(true);
			}
		}

		private void tpAnwesenheitenSchreibgeschützt()
		{
			ButtonsAnpassen(ucSuchPanel.lvPrimary, buBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Read))
			{
				tbStatus.Protected=true;
				tbBis.Protected=true;
				raAktDatum.Protected=true;
				raAuswahlDatum.Protected=true;
				ucDateAnzeige.Protected=true;
				raLfdMonat.Protected=true;
				raFolgemonat.Protected=true;
				raAuswahlMonat.Protected=true;
				cobMonat.Protected=true;
				raLfdJahr.Protected=true;
				raFolgejahr.Protected=true;
				raAuswahlJahr.Protected=true;
				cobJahr.Protected=true;
				lvAnwesenheiten.Protected=true;
			}
		}

		private void tpFehlzeitenSchreibgeschützt()
		{
			ButtonsAnpassen(ucSuchPanel.lvPrimary, buBearbeiten);
			if (!User.Current.RolePermission(aktRolle, RoleAccess.Read))
			{
				tbKrankAkt.Protected = true;
				tbKrankFolgejahr.Protected = true;
				tbKrankVJ.Protected = true;
				tbKrankGes.Protected = true;
				cbGebuchtKrank.Protected = true;
				lvKrankmeldung.Protected = true;
				cbGebuchtFehlzeit.Protected = true;
				lvFehlzeiten.Protected = true;
			}
		}
		#endregion
		#endregion
	}
}
