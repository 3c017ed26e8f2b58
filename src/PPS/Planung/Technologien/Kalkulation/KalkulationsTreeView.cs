/*
 * Builds a two-column tree list (label and amount) that shows one quantity break's calculation
 * result in one of three views. Each Set method clears all rows first, so only one view is visible
 * at a time. Every row is created through Zeile, which formats amounts with Geld and stores the
 * given KalkulationK in the row's Tag. The cost-scheme view needs a KalkulationKomplex for its
 * detail rows, and the two operation views need a MehrstufigeZuschlagskalkulationVK, otherwise
 * they stay empty.
 */
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using PPS.Planung.Technologien.Kalkulation2.Collections;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Result tree of the surcharge calculation for one quantity break: the cost scheme
	/// (SetKalkulierteDaten), the operations (SetKalkulierteDatenArbeitsgänge) and the materials
	/// and labour per operation (SetKalkulierteDatenMatRess). Every row carries the break's
	/// KalkulationK in its Tag.
	/// </summary>
	public class KalkulationsTreeView : PPSComponentTreeView
	{
		private readonly ColumnHeader chBezeichnung = new ColumnHeader();
		private readonly ColumnHeader chBetrag = new ColumnHeader();

		public KalkulationsTreeView()
		{
			View = View.Details;
			chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			chBezeichnung.Width = 300;
			chBetrag.Text = Sprachtools.Translate("Betrag");
			chBetrag.Width = 120;
			chBetrag.TextAlign = HorizontalAlignment.Right;
			Columns.AddRange(new ColumnHeader[] { chBezeichnung, chBetrag });
		}

		/// <summary>
		/// The number of decimals comes from the facility's unit-price setting. For example, with 2
		/// places, 1234.5 becomes "1,234.50" under an English culture; the separators follow the
		/// current culture.
		/// </summary>
		private static string Geld(decimal betrag)
		{
			return betrag.ToString("N" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS);
		}

		private TreeListViewItem Zeile(TreeListViewItem parent, string text, string betrag, KalkulationK kk)
		{
			// One empty text per column, so the SubItems can be addressed below by each column's
			// Index instead of a fixed position.
			TreeListViewItem item = new TreeListViewItem(new string[Columns.Count]);
			item.SubItems[chBezeichnung.Index].Text = text;
			item.SubItems[chBetrag.Index].Text = betrag;
			item.Tag = kk;
			// A null parent makes a top-level row; otherwise the row becomes a child of the
			// parent.
			if (parent == null)
				Items.Add(item);
			else
				parent.Items.Add(item);
			return item;
		}

		/// <summary>
		/// Translates the label itself, so rows whose label comes from MitSatz use the string
		/// overload instead; MitSatz has already translated that label.
		/// </summary>
		private TreeListViewItem Zeile(TreeListViewItem parent, string text, decimal betrag, KalkulationK kk)
		{
			return Zeile(parent, Sprachtools.Translate(text), Geld(betrag), kk);
		}

		private static string MitSatz(string text, decimal satz)
		{
			// Appends the surcharge rate in parentheses. For example, a rate of 12.5 gives
			// "Materialgemeinkosten (12.5 %)" when the translations leave the text unchanged.
			return Sprachtools.Translate(text) + " (" + Sprachtools.Translate("{0} %", satz.ToString()) + ")";
		}

		/// <summary>Shows the cost scheme of the break: material, production, manufacturing, administration, sales and full cost.</summary>
		public void SetKalkulierteDaten(KalkulationK kk)
		{
			Items.Clear();
			// A null break leaves the view empty.
			if (kk == null)
				return;
			// Only a KalkulationKomplex gets the detailed cost rows; any other KalkulationK shows
			// just the Selbstkosten row.
			KalkulationKomplex k = kk as KalkulationKomplex;
			if (k != null)
			{
				TreeListViewItem mat = Zeile(null, "Materialkosten", k.Materialkosten, kk);
				Zeile(mat, "Materialeinzelkosten", k.Materialeinzelkosten, kk);
				Zeile(mat, MitSatz("Materialgemeinkosten", k.Materialgemeinkostenzuschlagssatz), Geld(k.Materialgemeinkosten), kk);

				TreeListViewItem fert = Zeile(null, "Fertigungskosten", k.Fertigungskosten, kk);
				Zeile(fert, "Fertigungseinzelkosten", k.Fertigungseinzelkosten, kk);
				// The production-overhead row appears only for the multi-stage calculation,
				// because only that type carries the rate and amount.
				MehrstufigeZuschlagskalkulationVK m = kk as MehrstufigeZuschlagskalkulationVK;
				if (m != null)
					Zeile(fert, MitSatz("Fertigungsgemeinkosten", m.Fertigungsgemeinkostenzuschlagssatz), Geld(m.Fertigungsgemeinkosten), kk);
				Zeile(fert, "Sondereinzelkosten der Fertigung", k.Fertigungssondereinzelkosten, kk);

				Zeile(null, "Herstellkosten", k.Herstellkosten, kk);
				Zeile(null, MitSatz("Verwaltungsgemeinkosten", k.Verwaltungsgemeinkostenzuschlagssatz), Geld(k.Verwaltungsgemeinkosten), kk);
				TreeListViewItem vertrieb = Zeile(null, "Vertriebskosten", k.Vertriebskosten, kk);
				Zeile(vertrieb, MitSatz("Vertriebsgemeinkosten", k.Vertriebsgemeinkostenzuschlagssatz), Geld(k.Vertriebsgemeinkosten), kk);
				Zeile(vertrieb, "Sondereinzelkosten des Vertriebs", k.Vertriebssondereinzelkosten, kk);
			}
			// This row is shown for every non-null break, whether or not the detail rows were
			// added.
			Zeile(null, "Selbstkosten", kk.Selbstkosten, kk);
			ExpandAll();
		}

		/// <summary>
		/// Returns null for any other calculation type, which leaves both operation views empty.
		/// </summary>
		private static Technologiegrößen Größen(KalkulationK kk)
		{
			MehrstufigeZuschlagskalkulationVK m = kk as MehrstufigeZuschlagskalkulationVK;
			return m == null ? null : m.Technologiegrößen;
		}

		/// <summary>Shows the operations of the break with their labour (in-house) or outsourcing price.</summary>
		public void SetKalkulierteDatenArbeitsgänge(KalkulationK kk)
		{
			Items.Clear();
			Technologiegrößen tg = Größen(kk);
			if (tg == null)
				return;
			foreach (AG_mit_Technologiedaten ag in tg)
			{
				// Outsourced operations show only their total outsourcing price and skip the wage
				// sum.
				if (ag.Fremdgefertigt)
				{
					Zeile(null, ag.StrArbeitsgangBezeichnung + " (" + Sprachtools.Translate("Fremdleistung") + ")", Geld(ag.PreisFremdleistungGesamt), kk);
					continue;
				}
				// Adds up the wages of the workers and the pools. For example, a worker's 40 plus
				// a pool's 25 shows 65.
				decimal lohn = 0;
				foreach (FertigungsDaten fd in ag.FertigungsCollectionProAG)
					lohn += fd.Lohn.Wert;
				foreach (LohnPoolDaten lp in ag.LohnPoolCollectionProAG)
					lohn += lp.Lohn.Wert;
				Zeile(null, ag.StrArbeitsgangBezeichnung, Geld(lohn), kk);
			}
		}

		/// <summary>Shows per operation its materials and the labour of its workers and pools.</summary>
		public void SetKalkulierteDatenMatRess(KalkulationK kk)
		{
			Items.Clear();
			Technologiegrößen tg = Größen(kk);
			if (tg == null)
				return;
			foreach (AG_mit_Technologiedaten ag in tg)
			{
				// The operation row has no amount; its materials, workers and pools are listed as
				// children with their own amounts.
				TreeListViewItem agItem = Zeile(null, ag.StrArbeitsgangBezeichnung, "", kk);
				foreach (MaterialDaten md in ag.MaterialCollectionProAG)
					Zeile(agItem, md.StrMatBezeichnung, Geld(md.DecBetrag), kk);
				foreach (FertigungsDaten fd in ag.FertigungsCollectionProAG)
					Zeile(agItem, fd.StrMitarbeiterName, Geld(fd.Lohn.Wert), kk);
				foreach (LohnPoolDaten lp in ag.LohnPoolCollectionProAG)
					Zeile(agItem, lp.StrLohnPoolName, Geld(lp.Lohn.Wert), kk);
			}
			// Expands the tree so the child rows under each operation are visible without
			// clicking.
			ExpandAll();
		}
	}
}
