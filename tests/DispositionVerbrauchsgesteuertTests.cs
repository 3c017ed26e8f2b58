/*
 * Tests consumption-driven planning. The helpers first write an article planned by orders, then
 * goods receipts and production withdrawals, into the database through the logged-in user's
 * connection. The tests then check three things: VerbrauchDispo's query summed per period, the
 * forecasts of Berechnungsgrundlage, and the planning window driven through reflection. Artikel
 * must run first in every test, because the booking helpers need its id and date their entries as
 * a day offset from the look-back start it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using BelegeModul;
using Disposition.Verbrauchsgesteuert;
using WaWi.Bedarfsliste;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class DispositionVerbrauchsgesteuertTests
	{
		/// <summary>
		/// A fresh article planned by orders, and the start of the look-back of <paramref name="monate"/>
		/// months (as VerbrauchDispo computes it).
		/// </summary>
		private static int Artikel(string nummer, int monate, out DateTime start)
		{
			User u = Datenbank.User;
			DB_Connection db = u.Datenbankverbindung;
			// The base article row comes first because the variant row refers to it through
			// BasisArtikelID.
			int ba = db.InsertValues_ID("Basisartikel", new Parameter("aVKEinheit", "Stk"));
			// The variant holds the article number that Artikelvon and Artikelbis select on, and
			// it is marked for order-based planning.
			int art = db.InsertValues_ID("Varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", nummer),
				new Parameter("aBez", "Schraube " + nummer), new Parameter("eDispositionsTyp", (int)DispositionsTyp.Bestelldisposition));
			// The look-back start is today minus monate months plus one day, cut to the date, so
			// an offset of 5, 40 or 70 days from it lands in the first, second or third period of
			// a 3-month window.
			start = db.GetDateTime().AddMonths(-monate).AddDays(1).Date;
			return art;
		}

		private static void Eingang(int art, decimal menge, DateTime datum)
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			// A receipt is an InLieferung document dated by dateAusgang. It is linked through
			// EinkaufArtikelPositionen to an order position that carries the article and the
			// quantity.
			int beleg = db.InsertValues_ID("EinkaufBeleg", new Parameter("BelegTyp", (int)BelegTyp.InLieferung), new Parameter("dateAusgang", datum));
			int bap = db.InsertValues_ID("BestellungArtikelPositionen", new Parameter("ArtikelID", art), new Parameter("fpMenge", menge));
			db.InsertValues("EinkaufArtikelPositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap));
		}

		private static void Entnahme(int art, decimal menge, DateTime datum)
		{
			DB_Connection db = Datenbank.User.Datenbankverbindung;
			// A withdrawal is a production order position of type Material with the article as its
			// component, plus an EntnahmeEinlagerungZuo row that holds the quantity and the date.
			int pos = db.InsertValues_ID("Fertigungsauftragsposition", new Parameter("KomponentenID", art), new Parameter("eTyp", (int)PPS.Planung.Technologien.PositionsTyp.Material));
			db.InsertValues("EntnahmeEinlagerungZuo", new Parameter("PositionID", pos), new Parameter("fpMenge", menge), new Parameter("dateEintrag", datum));
		}

		/// <summary>The quantities per period of one article, summed as the consumption list sums them.</summary>
		private static decimal[] Perioden(VerbrauchDispo vd, int art)
		{
			decimal[] mengen = new decimal[vd.AnzPeriode];
			// Only rows of the given article are summed, and several rows for one period add up. A
			// row whose Periode is AnzPeriode or higher is skipped instead of overflowing the
			// array.
			using (IDataReaderEx rd = Datenbank.User.Datenbankverbindung.getResultReaderEx(vd.GetQueryString()))
				while (rd.Read())
					if (rd.GetInt32("VariantenID") == art && rd.GetInt32("Periode") < mengen.Length)
						mengen[rd.GetInt32("Periode")] += rd.GetDecimal("MengePeriode");
			return mengen;
		}

		[Fact]
		public void VerbrauchJePeriode()
		{
			DateTime start;
			// Three receipts on days 5, 40 and 70 give one quantity per period: 10, 20, 30.
			int art = Artikel("D1-1", 3, out start);
			Eingang(art, 10, start.AddDays(5));
			Eingang(art, 20, start.AddDays(40));
			Eingang(art, 30, start.AddDays(70));

			VerbrauchDispo vd = new VerbrauchDispo { AnzPeriode = 3, Artikelvon = "D1-1", Artikelbis = "D1-1" };
			Assert.Equal(new decimal[] { 10, 20, 30 }, Perioden(vd, art));
		}

		[Fact]
		public void EntnahmeUndEingangGleicherMengeZählenBeide()
		{
			// A production withdrawal counts as consumption beside a receipt of the same quantity in
			// the same period.
			DateTime start;
			int art = Artikel("D1-2", 2, out start);
			Eingang(art, 10, start.AddDays(3));
			// The receipt of 10 on day 3 and the withdrawal of 10 on day 4 both fall in the first
			// period and add to 20. The withdrawal of 7 on day 35 is the second period's only
			// entry.
			Entnahme(art, 10, start.AddDays(4));
			Entnahme(art, 7, start.AddDays(35));

			VerbrauchDispo vd = new VerbrauchDispo { AnzPeriode = 2, Artikelvon = "D1-2", Artikelbis = "D1-2" };
			Assert.Equal(new decimal[] { 20, 7 }, Perioden(vd, art));
		}

		[Fact]
		public void BedarfAusVerbrauchAlsEinkaufsvorschlag()
		{
			// The forecast reads the article's consumption of the last 3 months: 10, 20, 30 give a
			// moving average of 20, which is taken over as a purchase proposal.
			DateTime start;
			int art = Artikel("D2-1", 3, out start);
			Eingang(art, 10, start.AddDays(5));
			Eingang(art, 20, start.AddDays(40));
			Eingang(art, 30, start.AddDays(70));
			ArtikelObjekte obj = new ArtikelObjekte { ArtID = art, BezObjekt = "Schraube D2-1" };
			// Both objects get the moving average over 3 periods. Berechnung reads the consumption
			// through vd into obj.PeriodenMengenObjekt, then averages it: (10 + 20 + 30) / 3 = 20.
			VerbrauchDispo vd = new VerbrauchDispo(PrognoseVerfahrenAuswahl.GleitMittelwert, 3, 0, 0);
			Berechnungsgrundlage bg = new Berechnungsgrundlage(obj, PrognoseVerfahrenAuswahl.GleitMittelwert, 3, 0, 0, null, 0, vd);
			bg.Berechnung();
			Assert.Equal(new decimal[] { 10, 20, 30 }, obj.PeriodenMengenObjekt);
			Assert.Equal(20m, bg.BedarfGleitMittelwert);

			User u = Datenbank.User;
			// The forecast is stored as a purchase proposal and read back as one concatenated
			// text. The quantity shows as 20.0000, the name unchanged, and the delivery date as
			// year-month-day.
			Einkaufsvorschlag ev = new Einkaufsvorschlag(u, true);
			ev.ArtikelID = obj.ArtID;
			ev.Bez1 = obj.BezObjekt;
			ev.Menge = bg.BedarfGleitMittelwert;
			ev.Lieferfrist = new FenvitoDate(new DateTime(2030, 1, 15));
			ev.Save();
			Assert.Equal("20.0000|Schraube D2-1|2030-01-15", u.Datenbankverbindung.gettext(
				"SELECT CONCAT(fpMenge,'|',aBez1,'|',DATE(dateLieferfrist)) FROM Einkaufsvorschlag WHERE ArtikelID=@a", new Parameter("a", art)));
		}

		/// <summary>
		/// The consumption-driven planning window (licensed, made as its constructor makes it),
		/// shown: 4 periods of article VD-100 shown (40, 40, 0, 60), its row picked, Berechnen, the
		/// wizard answered with a moving average over 3 periods (its result window's licence is
		/// refused here, as every licence is): the list still shows the article's 4 periods.
		/// </summary>
		[Fact]
		public void VerbrauchslisteNachPrognose()
		{
			DateTime start;
			// Receipts on days 5, 40 and 100 of a 4-month look-back give 40, 40, nothing, 60, so
			// the third period stays empty.
			int art = Artikel("VD-100", 4, out start);
			Eingang(art, 40, start.AddDays(5));
			Eingang(art, 40, start.AddDays(40));
			Eingang(art, 60, start.AddDays(100));
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(VerbrauchDispoFormular);
			using (VerbrauchDispoFormular f = PPSRessourcenTests.Fenster<VerbrauchDispoFormular>())
			{
				Func<object, string, object> feld = (o, name) => o.GetType().GetField(name, alle).GetValue(o);
				// These steps replay the form's construction through reflection: designer
				// controls, the base class with no search panel or tab control, the ground
				// control's Init, both toolbar buttons and a fresh VerbrauchDispo.
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new object[] { null, null, false });
				VerbrauchDispoGround grund = (VerbrauchDispoGround)feld(f, "verbrauchDispoGround1");
				grund.Init();
				f.buAnzeigen = new ToolBarButton("Anzeigen");
				f.buBerechnen = new ToolBarButton("Berechnen");
				t.GetField("verbrdispo", alle).SetValue(f, new VerbrauchDispo());
				f.Show();
				((IntegerTextBox)feld(grund, "tbAnzPeriode")).Value = 4;
				((TextBox)feld(grund, "ucArtikelvon")).Text = "VD-100";
				((TextBox)feld(grund, "ucArtikelbis")).Text = "VD-100";
				// Invoking the base form's toolbar handler with a button's click arguments stands
				// in for clicking that button.
				MethodInfo knopf = typeof(FenvitoBaseForm).GetMethod("OnToolbarButtonClick", alle);
				knopf.Invoke(f, new object[] { new ToolBarButtonClickEventArgs(f.buAnzeigen) });
				ListView liste = (ListView)feld(grund, "lvAnzeigeBedarf");
				// The article's row is selected before Berechnen, which works on the picked row.
				liste.Items[0].Selected = true;
				// The wizard is answered by pressing Weiter, setting 3 periods, then pressing
				// Weiter again. Reflection wraps the Berechnen exception, so its InnerException is
				// checked to be the refused licence.
				FenvitoTests.Hinweis(() => FenvitoTests.MitAntwort(d => d is VerbrauchDispoWizardForm, d =>
				{
					Button w = (Button)typeof(WizardFormular).GetField("buWeiter", alle).GetValue(d);
					w.PerformClick();
					((IntegerTextBox)feld(d, "tbAnzPeriode1")).Value = 3;
					w.PerformClick();
				}, () => Assert.IsType<CallaTia.LicenseException>(Record.Exception(() => knopf.Invoke(f, new object[] { new ToolBarButtonClickEventArgs(f.buBerechnen) })).InnerException)));
				ListViewItem zeile = liste.Items[0];
				// The first four sub-items are the row's leading columns. The rest are the period
				// quantities, still the four from before Berechnen.
				Assert.Equal(new[] { "40", "40", "0", "60" }, zeile.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(4).Select(z => z.Text).ToArray());
			}
		}

		/// <summary>
		/// The consumption-driven planning window, shown: 4 periods of VD-200 to VD-201 shown, then
		/// 6 periods with 'von' VD-201 above 'bis' VD-200 refused: the list still shows its 4 periods.
		/// </summary>
		[Fact]
		public void AbgelehnteAnzeigeLässtDieListe()
		{
			DateTime start;
			// VD-200 gets one receipt and VD-201 none, so the range VD-200 to VD-201 fills a list
			// row.
			Eingang(Artikel("VD-200", 4, out start), 40, start.AddDays(5));
			Artikel("VD-201", 4, out start);
			BindingFlags alle = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type t = typeof(VerbrauchDispoFormular);
			using (VerbrauchDispoFormular f = PPSRessourcenTests.Fenster<VerbrauchDispoFormular>())
			{
				Func<object, string, object> feld = (o, name) => o.GetType().GetField(name, alle).GetValue(o);
				t.GetMethod("InitializeComponent", alle).Invoke(f, null);
				typeof(FenvitoBaseForm).GetMethod("InitFenvitoBaseClass", alle, null, new[] { typeof(SuchPanel), typeof(TabControl), typeof(bool) }, null).Invoke(f, new object[] { null, null, false });
				VerbrauchDispoGround grund = (VerbrauchDispoGround)feld(f, "verbrauchDispoGround1");
				grund.Init();
				f.buAnzeigen = new ToolBarButton("Anzeigen");
				f.buBerechnen = new ToolBarButton("Berechnen");
				t.GetField("verbrdispo", alle).SetValue(f, new VerbrauchDispo());
				f.Show();
				MethodInfo knopf = typeof(FenvitoBaseForm).GetMethod("OnToolbarButtonClick", alle);
				string hinweis = null;
				// The first input is a valid 4-period range. The second asks for 6 periods with
				// the bounds swapped, which the window refuses.
				foreach (string[] eingabe in new[] { new[] { "4", "VD-200", "VD-201" }, new[] { "6", "VD-201", "VD-200" } })
				{
					((IntegerTextBox)feld(grund, "tbAnzPeriode")).Value = int.Parse(eingabe[0]);
					((TextBox)feld(grund, "ucArtikelvon")).Text = eingabe[1];
					((TextBox)feld(grund, "ucArtikelbis")).Text = eingabe[2];
					// Each pass overwrites the note, so only the refusal of the second input is
					// kept for the check below.
					hinweis = FenvitoTests.Hinweis(() => knopf.Invoke(f, new object[] { new ToolBarButtonClickEventArgs(f.buAnzeigen) }));
				}
				Assert.Contains("'Artikel von' darf nicht", hinweis);
				ListViewItem zeile = ((ListView)feld(grund, "lvAnzeigeBedarf")).Items[0];
				// 8 sub-items are the 4 leading columns plus 4 periods, so the refused 6-period
				// request left the list unchanged.
				Assert.Equal(8, zeile.SubItems.Count);
			}
		}

		/// <summary>
		/// The helper runs one forecast method on given quantities without the database. Optional
		/// weights become FaktorWertZuordnung entries with periods numbered from 1, and the result
		/// field that matches the method is returned.
		/// </summary>
		private static decimal Prognose(PrognoseVerfahrenAuswahl verfahren, decimal[] mengen, decimal[] gewichte, decimal faktor)
		{
			User u = Datenbank.User; // Berechnungsgrundlage works for the logged-in user
			ArtikelObjekte obj = new ArtikelObjekte();
			FaktorWertZuordnung[] fak = null;
			if (gewichte != null)
			{
				fak = new FaktorWertZuordnung[gewichte.Length];
				for (int i = 0; i < gewichte.Length; i++)
					fak[i] = new FaktorWertZuordnung { Periode = i + 1, FaktorGewog = gewichte[i] };
			}
			// Exponential smoothing is given one period fewer than there are quantities, so two
			// quantities mean p = 1. The averages take all of them.
			int p = verfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung || verfahren == PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung
				? mengen.Length - 1 : mengen.Length;
			// No VerbrauchDispo is passed because Berechnung_Formel only uses the quantities
			// copied into obj afterwards.
			Berechnungsgrundlage bg = new Berechnungsgrundlage(obj, verfahren, p, p, p, fak, faktor, null);
			mengen.CopyTo(obj.PeriodenMengenObjekt, 0);
			bg.Berechnung_Formel();
			if (verfahren == PrognoseVerfahrenAuswahl.GleitMittelwert) return bg.BedarfGleitMittelwert;
			if (verfahren == PrognoseVerfahrenAuswahl.GewogGleitMittelwert) return bg.BedarfGewogMittelwert;
			if (verfahren == PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung) return bg.BedarfExpGlaetErstOrd;
			return bg.BedarfExpGlaetZweitOrd;
		}

		[Fact]
		public void Prognoseverfahren()
		{
			// (30 + 60 + 90) / 3 = 60.
			Assert.Equal(60m, Prognose(PrognoseVerfahrenAuswahl.GleitMittelwert, new decimal[] { 30, 60, 90 }, null, 0));
			// Weighted: (10·20 + 20·30 + 30·50) / (20 + 30 + 50) = 2300 / 100 = 23.
			Assert.Equal(23m, Prognose(PrognoseVerfahrenAuswahl.GewogGleitMittelwert, new decimal[] { 10, 20, 30 }, new decimal[] { 20, 30, 50 }, 0));
			// First order with factor 0.2 over 50 then 100: 0.2·100 + 0.8·50 = 60.
			Assert.Equal(60m, Prognose(PrognoseVerfahrenAuswahl.ExpGlaetErstOrdnung, new decimal[] { 50, 100 }, null, 0.2m));
			// 2nd order smooths the 1st-order series again: 0.2*60 + 0.8*50 = 52.
			Assert.Equal(52m, Prognose(PrognoseVerfahrenAuswahl.ExpGlaetZweitOrdnung, new decimal[] { 50, 100 }, null, 0.2m));
		}
	}
}
