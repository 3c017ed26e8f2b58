/*
 * Fills the form's time-account text boxes with Soll, Ist and absence hours for the month after
 * the last closing, the month after that, and the following year, plus overtime carry-over and
 * running balances. It works for whichever of `personal` or `leiharbeiter` is set.
 * `ZeitkontoLaden` also fills the year combo box from the yearly closings. Each change of the year
 * or month combo box rebuilds the month list and then the single-month overview through
 * `ÜbersichtsComboBoxMonatLaden` and `ÜbersichtsZeitKontoLoden`. Month names and numbers are
 * mapped through the `monatsNamen` array.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;



using Benutzerverwaltung;

using WindowsControlLibrary;

using PersonalModul.Arbeitszeiterfassung;

using Betriebskalender;

namespace PersonalModul
{
	public partial class ArbeitszeitFormular : FenvitoBaseForm
	{
		#region Zeitkonto Methoden
		/// <summary>
		/// Computes every time-account figure for the loaded record and sets `zeitkontogeladen`
		/// when done. Many figures are read back from text boxes with `StringToStunden`, so later
		/// sums work on the formatted values.
		/// </summary>
		private void ZeitkontoLaden()
		{
			// All three caches are local, so they are shared by every `Get` call in one run and
			// dropped afterwards.
			SollstundenCacheArrayList sollstundencache = new SollstundenCacheArrayList();
			IststundenCacheArrayList iststundencache = new IststundenCacheArrayList();
			FehlzeitenCacheArrayList fehlzeitencache = new FehlzeitenCacheArrayList();
            
			try 
			{
				// `datelast` (from `GetDate`) ends the running balances, while `datenowdate` (from
				// `GetDateTime`) ends the yearly Ist range and supplies the fallback year.
				DateTime datelast = User.Current.Datenbankverbindung.GetDate();
				DateTime datenowdate = User.Current.Datenbankverbindung.GetDateTime();
				// The year list is rebuilt on each load; with no yearly closings it holds only the
				// current year.
				cobÜbersichtJahr.Items.Clear();
				int[] jab = Jahresabschluss.AlleAbschlüsse();
				if (jab == null)
				{
					cobÜbersichtJahr.Items.Add(datenowdate.Year);
				}
				if (jab != null)
				{
				// `i` runs from `Length` down to 1, so the index `Length - i` runs from 0 upward
				// and closings are listed in array order.
				for (int i = jab.Length; i > 0; i--)
				{
					cobÜbersichtJahr.Items.Add(jab[jab.Length-i].ToString());
				}
				}

				if (personal != null)
				{
					this.Cursor = Cursors.WaitCursor;

					// `d1` is the month after the closing month and `d2` the month after that. For
					// example, a closing in October 2023 gives a November `d1` and a December
					// `d2`.
					DateTime d1 = personal.dtAbschlussmonat.AddMonths(1);
					DateTime d2 = personal.dtAbschlussmonat.AddMonths(2);
                        
					// Yearly figures cover the year after `jabJahr`, from 1 January to 31 December
					// of `year1 + 1`.
					int year1 = personal.jabJahr - 0;
					DateTime start = new DateTime(d1.Year,d1.Month,1);
					DateTime end = new DateTime(d1.Year,d1.Month,DateTime.DaysInMonth(d1.Year,d1.Month));

					tbSollJahr.Text = Zeitkonto.StundenToString(SollstundenCache.Get(personal, new DateTime(year1 + 1, 1, 1), new DateTime(year1 + 1, 12, 31), sollstundencache));
					tbSollFM.Text = Zeitkonto.StundenToString(SollstundenCache.Get(personal, d2, new DateTime(d2.Year,d2.Month,DateTime.DaysInMonth(d2.Year,d2.Month)), sollstundencache));
					tbSoll.Text = Zeitkonto.StundenToString(SollstundenCache.Get(personal, start, end, sollstundencache));

					// Unlike the other calls, this Ist call passes `true` and runs to the current
					// date and time rather than to the end of the year.
					tbIstJahr.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal, new DateTime(year1 + 1, 1, 1), datenowdate,true, iststundencache)));
					tbIstFM.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal, d2, new DateTime(d2.Year,d2.Month,DateTime.DaysInMonth(d2.Year,d2.Month)), false, iststundencache)));
					tbIst.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(personal, start, end, false, iststundencache)));
					tbFehlJahr.Text = Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal, new DateTime(year1 + 1, 1, 1), new DateTime(year1 + 1, 12, 31), false, fehlzeitencache)));
					tbFehlFM.Text = Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal, d2, new DateTime(d2.Year,d2.Month,DateTime.DaysInMonth(d2.Year,d2.Month)), false, fehlzeitencache)));
					tbFehl.Text = Zeitkonto.StundenToString(Convert.ToDecimal(FehlzeitenCache.Get(personal, start, end, false, fehlzeitencache)));

					// The yearly difference compares Ist plus absences against yearly Soll.
					decimal IstFehlJahr = Zeitkonto.Summe(Zeitkonto.StringToStunden(tbFehlJahr.Text), Zeitkonto.StringToStunden(tbIstJahr.Text));
					decimal DiffIstFehlJahr = Zeitkonto.Differenz(IstFehlJahr, Zeitkonto.StringToStunden(tbSollJahr.Text));

					decimal UeberStdmonat = new decimal(0);

					// Only negative monthly differences of that year are added on top of the
					// yearly difference; positive months add nothing.
					ZeitkontoListe zkl = new ZeitkontoListe(personal, year1 + 1);
					foreach (Zeitkonto zk in zkl.ZeitKontoListe)
					{
						if (zk.stundendiffernzmonat < 0) UeberStdmonat = Zeitkonto.Summe(zk.stundendiffernzmonat, UeberStdmonat);
					}
					
					tbDiffJahr.Text = Zeitkonto.StundenToString(Zeitkonto.Summe(DiffIstFehlJahr, UeberStdmonat));
					// Negative results are shown in red and all others in black, here and for the
					// other balance boxes.
					if (Zeitkonto.StringToStunden(tbDiffJahr.Text) < 0) tbDiffJahr.ForeColor = Color.Red;
					else tbDiffJahr.ForeColor = Color.Black;


					decimal IstFehlFM = Zeitkonto.Summe(Zeitkonto.StringToStunden(tbFehlFM.Text), Zeitkonto.StringToStunden(tbIstFM.Text));
					tbDiffFM.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(IstFehlFM, Zeitkonto.StringToStunden(tbSollFM.Text)));
					if (Zeitkonto.StringToStunden(tbDiffFM.Text) < 0) tbDiffFM.ForeColor = Color.Red;
					else tbDiffFM.ForeColor = Color.Black;

					decimal IstFehl = Zeitkonto.Summe(Zeitkonto.StringToStunden(tbFehl.Text), Zeitkonto.StringToStunden(tbIst.Text));
					// The monthly Soll is fetched again from the cache rather than parsed from
					// `tbSoll`.
					tbDiff.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(IstFehl, SollstundenCache.Get(personal, start, end, sollstundencache)));
					if (Zeitkonto.StringToStunden(tbDiff.Text) < 0) tbDiff.ForeColor = Color.Red;
					else tbDiff.ForeColor = Color.Black;

					int ueberstundenvortragmonat = 0;
					int ueberstundenvortragjahr = 0;

					// The carry-over is read for the month before `d1`. A January `d1` needs
					// December of the previous year, e.g. January 2024 gives 12/2023.
					if (d1.Month == 1)
					{
						ueberstundenvortragmonat = 12;
						ueberstundenvortragjahr = d1.Year - 1;
					}
					else
					{
						ueberstundenvortragmonat = d1.Month - 1;
						ueberstundenvortragjahr = d1.Year;
					}

					decimal Ueberstd = Zeitkonto.ÜberstundenVortrag(personal, ueberstundenvortragmonat, ueberstundenvortragjahr);
					tbÜberstdVortrag.Text = Zeitkonto.StundenToString(Ueberstd);
					if (Ueberstd < 0) tbÜberstdVortrag.ForeColor = Color.Red;
					else tbÜberstdVortrag.ForeColor = Color.Black;

					// Passing `true` to the absence cache gives the figure shown as overtime taken
					// in `d1`'s month. It is compared with the carried-over overtime below.
					decimal UeberstdGenommen = Convert.ToDecimal(FehlzeitenCache.Get(personal, start, end, true, fehlzeitencache));
					tbÜberstdGenommen.Text = Zeitkonto.StundenToString(UeberstdGenommen);
					if (UeberstdGenommen < 0) tbÜberstdGenommen.ForeColor = Color.Red;
					else tbÜberstdGenommen.ForeColor = Color.Black;

					tbÜberstdDiff.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Ueberstd, UeberstdGenommen));
					if (Zeitkonto.StringToStunden(tbÜberstdDiff.Text) < 0) tbÜberstdDiff.ForeColor = Color.Red;
					else tbÜberstdDiff.ForeColor = Color.Black;

					zeitkontogeladen = true;

					// Only months are compared, not years. For example, with `d1` in November and
					// `datelast` in December, 12 > 11 takes this branch.
					if (datelast.Month > d1.Month)
					{
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(Ueberstd);
						// d1's month is over: its balance runs to its end, and the next month's from
						// d2's first day to today, both Ist plus absences less Soll.
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Zeitkonto.Summe(Convert.ToDecimal(IststundenCache.Get(personal, start, end, false, iststundencache)), Convert.ToDecimal(FehlzeitenCache.Get(personal, start, end, false, fehlzeitencache))),
							SollstundenCache.Get(personal, start, end, sollstundencache)));
						// The following-month balance starts on the first of `d2`'s month and ends
						// at `datelast`.
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Zeitkonto.Summe(Convert.ToDecimal(IststundenCache.Get(personal, new DateTime(d2.Year,d2.Month,1), datelast, false, iststundencache)), Convert.ToDecimal(FehlzeitenCache.Get(personal, new DateTime(d2.Year,d2.Month,1), datelast, false, fehlzeitencache))),
							SollstundenCache.Get(personal, new DateTime(d2.Year,d2.Month,1), datelast, sollstundencache)));
						// The total is the carry-over plus the balance for `d1`'s month plus the
						// following-month balance.
						tbSSaldoDif.Text =  Zeitkonto.StundenToString(Zeitkonto.Summe(Zeitkonto.Summe(Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text), Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text)), Zeitkonto.StringToStunden(tbStundenSaldoFolgeMon.Text)));
					}
					else     
                           
					{
						// In this branch the balance for `d1`'s month runs only up to `datelast`,
						// and the following month contributes zero.
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(Ueberstd);
						decimal iststd = Convert.ToDecimal(IststundenCache.Get(personal, start, datelast, false, iststundencache));
						decimal fehlstd = Convert.ToDecimal(FehlzeitenCache.Get(personal, start, datelast, false, fehlzeitencache));
						decimal SollStd = SollstundenCache.Get(personal, start, datelast, sollstundencache);
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Zeitkonto.Summe(iststd, fehlstd), SollStd));
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString(0.00m);
						tbSSaldoDif.Text =  Zeitkonto.StundenToString(Zeitkonto.Summe(Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text), Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text)));
					}

					this.Cursor = Cursors.Default;
				}

				// Absences are not used for `leiharbeiter`, and all differences compare Ist alone
				// against Soll. If both records are set, this block runs second and overwrites the
				// boxes filled above.
				if (leiharbeiter != null)
				{
					this.Cursor = Cursors.WaitCursor;

					DateTime d1 = leiharbeiter.dtAbschlussmonat.AddMonths(1);
					DateTime d2 = leiharbeiter.dtAbschlussmonat.AddMonths(2);

					// `JabJahr` plays the role of `jabJahr` above: yearly figures again cover
					// `year1 + 1`.
					int year1 = leiharbeiter.JabJahr + 0;
					DateTime start = new DateTime(d1.Year,d1.Month,1);
					DateTime end = new DateTime(d1.Year,d1.Month,DateTime.DaysInMonth(d1.Year,d1.Month));
					tbSollJahr.Text = Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter, new DateTime(year1 + 1, 1, 1), new DateTime(year1 + 1, 12, 31), sollstundencache));
					tbSollFM.Text = Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter, d2, new DateTime(d2.Year,d2.Month,DateTime.DaysInMonth(d2.Year,d2.Month)), sollstundencache));
					tbSoll.Text = Zeitkonto.StundenToString(SollstundenCache.Get(leiharbeiter, start, end, sollstundencache));

					// Here the yearly Ist call passes `false`, where the `personal` branch passes
					// `true`.
					tbIstJahr.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, new DateTime(year1 + 1, 1, 1), datenowdate, false, iststundencache)));
					tbIstFM.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, d2, new DateTime(d2.Year,d2.Month,DateTime.DaysInMonth(d2.Year,d2.Month)), false, iststundencache)));
					tbIst.Text = Zeitkonto.StundenToString(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, start, end, false, iststundencache)));
					
					decimal DiffIstFehlJahr = Zeitkonto.Differenz(Zeitkonto.StringToStunden(tbIstJahr.Text), Zeitkonto.StringToStunden(tbSollJahr.Text));

					decimal UeberStdmonat = new decimal(0);

					ZeitkontoListe zkl = new ZeitkontoListe(leiharbeiter, year1 + 1);
					foreach (Zeitkonto zk in zkl.ZeitKontoListe)
					{
						if (zk.stundendiffernzmonat < 0) UeberStdmonat = Zeitkonto.Summe(zk.stundendiffernzmonat, UeberStdmonat);
					}

					tbDiffJahr.Text = Zeitkonto.StundenToString(Zeitkonto.Summe(DiffIstFehlJahr, UeberStdmonat));
					if (Zeitkonto.StringToStunden(tbDiffJahr.Text) < 0) tbDiffJahr.ForeColor = Color.Red;
					else tbDiffJahr.ForeColor = Color.Black;

					tbDiffFM.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Zeitkonto.StringToStunden(tbIstFM.Text), Zeitkonto.StringToStunden(tbSollFM.Text)));
					if (Zeitkonto.StringToStunden(tbDiffFM.Text) < 0) tbDiffFM.ForeColor = Color.Red;
					else tbDiffFM.ForeColor = Color.Black;

					tbDiff.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Zeitkonto.StringToStunden(tbIst.Text), SollstundenCache.Get(leiharbeiter, start, end, sollstundencache)));
					if (Zeitkonto.StringToStunden(tbDiff.Text) < 0) tbDiff.ForeColor = Color.Red;
					else tbDiff.ForeColor = Color.Black;

					// `AddMonths(-1)` gives the same previous month and year as the explicit
					// January case above.
					int ueberstundenvortragmonat = d1.AddMonths(-1).Month;
					int ueberstundenvortragjahr = d1.AddMonths(-1).Year;

					decimal Ueberstd = Zeitkonto.ÜberstundenVortrag(leiharbeiter, ueberstundenvortragmonat, ueberstundenvortragjahr);
					// This box gets no colour here, and the overtime-taken boxes are not filled
					// for this record.
					tbÜberstdVortrag.Text = Zeitkonto.StundenToString(Ueberstd);
					

					if (datelast.Month > d1.Month)
					{
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(Ueberstd);
						// As for permanent workers: d1's month to its end, the next month to today.
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, start, end,false, iststundencache)),
							SollstundenCache.Get(leiharbeiter, start, end, sollstundencache)));
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, new DateTime(d2.Year,d2.Month,1), datelast,false, iststundencache)),
							SollstundenCache.Get(leiharbeiter, new DateTime(d2.Year,d2.Month,1), datelast, sollstundencache)));
						// The carry-over is added as the decimal `Ueberstd` itself rather than
						// parsed back from its text box.
						tbSSaldoDif.Text =  Zeitkonto.StundenToString(Zeitkonto.Summe(Zeitkonto.Summe(Ueberstd, Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text)), Zeitkonto.StringToStunden(tbStundenSaldoFolgeMon.Text)));
					}
					else	
					{
						tbStundenSaldoVortrag.Text = Zeitkonto.StundenToString(Ueberstd);
						tbStundeSaldoLfdMon.Text = Zeitkonto.StundenToString(Zeitkonto.Differenz(Convert.ToDecimal(IststundenCache.Get(leiharbeiter, start, datelast,false, iststundencache)),
							SollstundenCache.Get(leiharbeiter, start, datelast, sollstundencache)));
						tbStundenSaldoFolgeMon.Text = Zeitkonto.StundenToString(0.00m);
						tbSSaldoDif.Text =  Zeitkonto.StundenToString(Zeitkonto.Summe(Zeitkonto.StringToStunden(tbStundenSaldoVortrag.Text), Zeitkonto.StringToStunden(tbStundeSaldoLfdMon.Text)));
					}

					zeitkontogeladen = true;

					this.Cursor = Cursors.Default;
				}
			}
			catch (Exception e)
			{
				throw e;
			}

		}
		#endregion Zeitkonto Methoden

		#region ÜbersichtsZeitkonto
		/// <summary>
		/// Runs only when both combo boxes have text. It shows one month's figures from
		/// `ZeitkontoListe` for the selected year and month.
		/// </summary>
		private void ÜbersichtsZeitKontoLoden()
		{
			if (cobÜbersichtJahr.Text.Length > 0 && cobÜbersichtMonat.Text.Length > 0)
			{
				int jahr = 0;
				int monat = 0;
				
				if (cobÜbersichtJahr.Text.Length > 0)
				{
					jahr = int.Parse(cobÜbersichtJahr.Text);
				}
          		
				if (cobÜbersichtMonat.Text.Length > 0)
				{
					monat = MonatNameZuNummer(cobÜbersichtMonat.Text);
					// An unknown month name maps to 0, which stops the update and leaves the boxes
					// unchanged.
					if (monat == 0) return;
				}

				
				// `personal` takes precedence; `leiharbeiter` is used only when `personal` is
				// null.
				if (personal != null)
				{
					ZeitkontoListe zkl = new ZeitkontoListe(personal, jahr, monat);

					// Each entry writes to the same boxes, so the last entry's values remain. An
					// empty list leaves the previous values in place.
					foreach (Zeitkonto zk in zkl.ZeitKontoListe)
					{
						tbÜbersichtSollstunden.Text = Zeitkonto.StundenToString(zk.sollstundenmonat);
						tbÜbsersichtIststunden.Text = Zeitkonto.StundenToString(zk.iststundenmonat);
						tbÜbsersichtFehlstunden.Text = Zeitkonto.StundenToString(zk.fehlstundenmonat);
						tbÜbersichtDiffernzstunden.Text = Zeitkonto.StundenToString(zk.stundendiffernzmonat);
						tbÜbersichtüberstunden.Text = Zeitkonto.StundenToString(zk.überstundenvortrag);
					}
				} 
				else if (leiharbeiter != null)
				{
					ZeitkontoListe zkl = new ZeitkontoListe(leiharbeiter, jahr, monat);

					foreach (Zeitkonto zk in zkl.ZeitKontoListe)
					{
						tbÜbersichtSollstunden.Text = Zeitkonto.StundenToString(zk.sollstundenmonat);
						tbÜbsersichtIststunden.Text = Zeitkonto.StundenToString(zk.iststundenmonat);
						tbÜbsersichtFehlstunden.Text = Zeitkonto.StundenToString(zk.fehlstundenmonat);
						tbÜbersichtDiffernzstunden.Text = Zeitkonto.StundenToString(zk.stundendiffernzmonat);
						tbÜbersichtüberstunden.Text = Zeitkonto.StundenToString(zk.überstundenvortrag);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the month list for the selected year from the monthly closings. It is called
		/// before `ÜbersichtsZeitKontoLoden`, which reads the month text.
		/// </summary>
		private void ÜbersichtsComboBoxMonatLaden()
		{
			cobÜbersichtMonat.Items.Clear();
			int jahr = 0;
			if (personal != null && cobÜbersichtJahr.Text.Length > 0) jahr = int.Parse(cobÜbersichtJahr.Text);
			if (leiharbeiter != null && cobÜbersichtJahr.Text.Length > 0) jahr = int.Parse(cobÜbersichtJahr.Text);
			// When no year was parsed, `jahr` stays 0 and the month list stays empty; years of 2
			// or less also return here.
			if (jahr <= 2) return;


			int[] monatsabschlüsse = Monatsabschluss.AlleAbschlüsseDesJahres(jahr);

			if (monatsabschlüsse != null)
			{
				// Iterates in array order, as in the year list above.
				for (int i = monatsabschlüsse.Length; i > 0; i--)
				{
					string n = MonatNummerZuName(monatsabschlüsse[monatsabschlüsse.Length-i]);

					// Closings whose numbers map to the same name are listed once.
					if (!cobÜbersichtMonat.Items.Contains(n))
					{
						cobÜbersichtMonat.Items.Add(n);
					}
				}
			}
		}
		#endregion ÜbersichtsZeitkonto

		#region Methoden

        /// <summary>
        /// Month numbers 1 to 12 map to indices 0 to 11; 13 wraps to index 0.
        /// </summary>
        private string MonatNummerZuName(int num)
		{
			return monatsNamen[(num - 1) % 12];
		}

		/// <summary>
		/// Compares with `Equals`, so the name must match exactly. Returns 0 when no name matches,
		/// which callers treat as no selection.
		/// </summary>
		private int MonatNameZuNummer(string name)
		{
			for (int i = 0; i < 12; i++)
			{
				if (monatsNamen[i].Equals(name)) return i + 1;
			}
			return 0;
		}
		#endregion

		#region Eventhandling

		/// <summary>
		/// The month list must be rebuilt for the new year before the overview reads the selected
		/// month.
		/// </summary>
		private void cobÜbersichtJahr_ContentChanged(object sender, System.EventArgs e)
		{
			ÜbersichtsComboBoxMonatLaden();
			ÜbersichtsZeitKontoLoden();
		}

		private void cobÜbersichtMonat_ContentChanged(object sender, System.EventArgs e)
		{   
			ÜbersichtsZeitKontoLoden();
		}

		#endregion
	}
}
