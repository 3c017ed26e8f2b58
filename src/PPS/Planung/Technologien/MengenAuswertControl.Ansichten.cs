/*
 * Builds the quantity views in two tree lists: tlvAnsicht holds the structured bill of materials
 * or the summed quantity list, tlvLager holds the stock views, and InitAuswahl shows only the list
 * it fills. For a technology, CreateMengenStückliste fills materialien; for the stock views those
 * entries are merged per article in mattlv and written as rows below a header row by
 * MaterialLagerÜbersichtinTreeListView. The order helpers fill single rows from a
 * FertigungsauftragPosition, sum a position subtree into a Hashtable, or collect its materials
 * into mattlv, recursing over UnterPositionen. The stock rows read mattlv and aktFertigungsauftrag
 * as the last caller left them.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ArtikelModul;
using Fenvito;
using Fenvito.Globalization;
using LagerModul;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// The quantity views of a technology (InitAuswahl) or a production order
	/// (FertigungsauftragAnzeigen): the structured bill of materials, the quantity list (one row an
	/// article or sub-assembly with the summed quantity), and the stock views (need, stock and the
	/// share available of each material).
	/// </summary>
	public partial class MengenAuswertControl
	{
		/// <summary>
		/// Both lists fill the control. InitAuswahl toggles Visible so that only one shows, and
		/// tlvLager starts hidden.
		/// </summary>
		private PPSComponentTreeView tlvAnsicht;
		private PPSComponentTreeView tlvLager;
		private ColumnHeader chTyp;
		private ColumnHeader chNummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chBezeichnung2;
		private ColumnHeader chZeichnNr;
		private ColumnHeader chMengeVar;
		private ColumnHeader chMengeFix;
		private ColumnHeader chAusschuss;
		private ColumnHeader chMengeKumuliert;
		private ColumnHeader chLagerTyp;
		private ColumnHeader chLagerNummer;
		private ColumnHeader chLagerBezeichnung;
		private ColumnHeader chLagerBedarf;
		private ColumnHeader chLagerBestand;
		private ColumnHeader chLagerVerfügbarProzent;
		/// <summary>
		/// Ticks every 500 ms once started; its Tick handler is wired up in InitializeComponent.
		/// </summary>
		private Timer toolTipTimer;

		/// <summary>
		/// Filled by CreateMengenStückliste and cleared before every fill, so quantities from an
		/// earlier call are never added twice.
		/// </summary>
		private ArrayList materialien = new ArrayList();
		private ArrayList baugruppen = new ArrayList();
		private Technologie aktTechnologie;
		private PPS.Fertigungsaufträge.Fertigungsauftrag aktFertigungsauftrag;
		private PPSEinrichtung aktPPSEintrichtung;
		/// <summary>
		/// The quantity the current view is computed for: the caller's quantity, or else the
		/// technology's lot size.
		/// </summary>
		private WertEinheit oberoberMenge;
		/// <summary>
		/// Merged material entries for the stock rows; the stock branch of InitAuswahl replaces it
		/// with a new instance on each call.
		/// </summary>
		private MaterialClassforTreeListView mattlv;
		private ListViewItem toolTipListViewItem;
		private int toolTipMouseX;
		private int toolTipMouseY;
		private int counter;
		/// <summary>
		/// Starts true and is set to false once InitAuswahl has filled a view.
		/// </summary>
		private bool isCleared = true;

		public MengenAuswertControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			tlvAnsicht = new PPSComponentTreeView();
			tlvLager = new PPSComponentTreeView();
			chTyp = new ColumnHeader();
			chNummer = new ColumnHeader();
			chBezeichnung = new ColumnHeader();
			chBezeichnung2 = new ColumnHeader();
			chZeichnNr = new ColumnHeader();
			chMengeVar = new ColumnHeader();
			chMengeFix = new ColumnHeader();
			chAusschuss = new ColumnHeader();
			chMengeKumuliert = new ColumnHeader();
			chLagerTyp = new ColumnHeader();
			chLagerNummer = new ColumnHeader();
			chLagerBezeichnung = new ColumnHeader();
			chLagerBedarf = new ColumnHeader();
			chLagerBestand = new ColumnHeader();
			chLagerVerfügbarProzent = new ColumnHeader();
			toolTipTimer = new Timer();
			SuspendLayout();
			chTyp.Text = Sprachtools.Translate("Typ");
			chNummer.Text = Sprachtools.Translate("Nummer");
			chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			chBezeichnung2.Text = Sprachtools.Translate("Bezeichnung 2");
			chZeichnNr.Text = Sprachtools.Translate("Zeichnungsnummer");
			chMengeVar.Text = Sprachtools.Translate("variable Menge");
			chMengeFix.Text = Sprachtools.Translate("fixe Menge");
			chAusschuss.Text = Sprachtools.Translate("Ausschuss");
			chMengeKumuliert.Text = Sprachtools.Translate("Menge kumuliert");
			chLagerTyp.Text = Sprachtools.Translate("Typ");
			chLagerNummer.Text = Sprachtools.Translate("Nummer");
			chLagerBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			chLagerBedarf.Text = Sprachtools.Translate("Bedarf");
			chLagerBestand.Text = Sprachtools.Translate("Lagerbestand");
			chLagerVerfügbarProzent.Text = Sprachtools.Translate("verfügbar %");
			tlvAnsicht.Columns.AddRange(new ColumnHeader[] { chTyp, chNummer, chBezeichnung, chBezeichnung2, chZeichnNr, chMengeVar, chMengeFix, chAusschuss, chMengeKumuliert });
			tlvAnsicht.Dock = DockStyle.Fill;
			tlvAnsicht.FullRowSelect = true;
			tlvAnsicht.View = View.Details;
			tlvLager.Columns.AddRange(new ColumnHeader[] { chLagerTyp, chLagerNummer, chLagerBezeichnung, chLagerBedarf, chLagerBestand, chLagerVerfügbarProzent });
			tlvLager.Dock = DockStyle.Fill;
			tlvLager.FullRowSelect = true;
			tlvLager.View = View.Details;
			tlvLager.Visible = false;
			tlvLager.MouseMove += new MouseEventHandler(tlvLager_MouseMove);
			tlvLager.RequestToolTip += new RequestToolTipEventHandler(tlvLager_RequestToolTip);
			toolTipTimer.Interval = 500;
			toolTipTimer.Tick += new EventHandler(toolTipTimer_Tick);
			Controls.Add(tlvAnsicht);
			Controls.Add(tlvLager);
			Name = "MengenAuswertControl";
			Size = new System.Drawing.Size(600, 200);
			ResumeLayout(false);
		}

		/// <summary>
		/// Fills one of the four views for a technology and its quantity (the technology's lot
		/// size if none is given); with an order the order's view is shown instead.
		/// </summary>
		public void InitAuswahl(Technologie technologie, WertEinheit menge, PPS.Fertigungsaufträge.Fertigungsauftrag auftrag, PPS.Enumerations.MengenAuswertArt auswahl)
		{
			// A given order takes precedence, and the technology argument is then ignored.
			if (auftrag != null)
			{
				FertigungsauftragAnzeigen(auftrag, auswahl);
				return;
			}
			// Returns before the lists are emptied, so a null technology leaves the previous view
			// on screen.
			if (technologie == null)
				return;
			aktTechnologie = technologie;
			aktFertigungsauftrag = null;
			oberoberMenge = menge ?? technologie.Losgröße;
			tlvAnsicht.Empty();
			tlvLager.Empty();
			bool lagerAnsicht = auswahl == PPS.Enumerations.MengenAuswertArt.LagerÜbersicht || auswahl == PPS.Enumerations.MengenAuswertArt.LagerStrukturÜbersicht;
			tlvAnsicht.Visible = !lagerAnsicht;
			tlvLager.Visible = lagerAnsicht;

			// The header row is sized by the column count of the list it will go into, so the
			// subitem indices chosen below exist in that row.
			TreeListViewItem kopf = new TreeListViewItem(new string[(lagerAnsicht ? tlvLager : tlvAnsicht).Columns.Count]);
			kopf.SubItems[lagerAnsicht ? chLagerTyp.Index : chTyp.Index].Text = PositionsTyp.Technologie.Bezeichnung;
			kopf.SubItems[lagerAnsicht ? chLagerNummer.Index : chNummer.Index].Text = technologie.Nummer;
			kopf.SubItems[lagerAnsicht ? chLagerBezeichnung.Index : chBezeichnung.Index].Text = technologie.Bezeichnung;
			kopf.ImageIndex = (int)TreeListViewFertigungsauftragIcons.Baugruppe;

			if (auswahl == PPS.Enumerations.MengenAuswertArt.StrukturStückliste)
			{
				// The header's cumulative column shows the total quantity the rows below are
				// computed for.
				kopf.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(oberoberMenge);
				CreateStrukturStücklistenAnsicht(kopf, technologie, oberoberMenge);
				tlvAnsicht.Items.Add(kopf);
				tlvAnsicht.ExpandAll();
			}
			else if (auswahl == PPS.Enumerations.MengenAuswertArt.MengenStückliste)
			{
				kopf.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(oberoberMenge);
				materialien.Clear();
				baugruppen.Clear();
				CreateMengenStückliste(oberoberMenge, technologie);
				ShowMengenStückliste(kopf);
				tlvAnsicht.Items.Add(kopf);
				tlvAnsicht.ExpandAll();
			}
			else
			{
				// A technology has no order, so its stock views list the summed need of each
				// material against the stock of all locations.
				materialien.Clear();
				baugruppen.Clear();
				CreateMengenStückliste(oberoberMenge, technologie);
				// Passing no stock location and position ID 0 gives every entry the location key
				// 0, so positions are merged by article variant alone. For example, two positions
				// of one variant needing 4 and 6 become one entry with a need of 10.
				mattlv = new MaterialClassforTreeListView();
				foreach (MaterialPosition mp in materialien)
					mattlv.Hinzufügen(mp.Artikel, mp.PrintNummer, mp.PrintBezeichnung, mp.MengeKummuliert, null, 0);
				// The lists are emptied once their contents have been copied into mattlv.
				materialien.Clear();
				baugruppen.Clear();
				// aktFertigungsauftrag was set to null above, so every row here uses the plain
				// stock-to-need percentage.
				MaterialLagerÜbersichtinTreeListView(kopf);
				tlvLager.Items.Add(kopf);
				tlvLager.ExpandAll();
			}
			isCleared = false;
		}

		/// <summary>A row of the structured list of an order: the position's texts and quantities (every position is kept).</summary>
		private bool FillStrukturStückListeItem(TreeListViewItem tlvi, FertigungsauftragPosition fap, Hashtable htLagerInfo, Hashtable htDispoDaten)
		{
			// A position without a type gets an empty type text; Icon returns -1 for it.
			tlvi.SubItems[chTyp.Index].Text = fap.Typ == null ? "" : fap.Typ.Bezeichnung;
			tlvi.SubItems[chNummer.Index].Text = fap.KomponentenNummer;
			tlvi.SubItems[chBezeichnung.Index].Text = fap.Bezeichnung;
			tlvi.SubItems[chBezeichnung2.Index].Text = fap.Bezeichnung2;
			if (fap.WaWiArtikel != null && fap.WaWiArtikel.BasisArtikel != null)
				tlvi.SubItems[chZeichnNr.Index].Text = fap.WaWiArtikel.BasisArtikel.Zeichnungsnummer;
			tlvi.SubItems[chAusschuss.Index].Text = Format.NKSMinAnzeigeWE(fap.Ausschuss);
			tlvi.SubItems[chMengeKumuliert.Index].Text = Format.NKSMinAnzeigeWE(fap.SollMenge);
			tlvi.ImageIndex = Icon(fap.Typ);
			return true;
		}

		/// <summary>A row of the structured stock view of an order: the position's need, and for a material its stock and the share available to the order.</summary>
		private bool FillStrukturLagerÜbersichtItem(TreeListViewItem tlvi, FertigungsauftragPosition fap, Hashtable htLagerInfo, Hashtable htDispoDaten)
		{
			tlvi.SubItems[chLagerTyp.Index].Text = fap.Typ == null ? "" : fap.Typ.Bezeichnung;
			tlvi.SubItems[chLagerNummer.Index].Text = fap.KomponentenNummer;
			tlvi.SubItems[chLagerBezeichnung.Index].Text = fap.Bezeichnung;
			tlvi.SubItems[chLagerBedarf.Index].Text = Format.NKSMinAnzeigeWE(fap.SollMenge);
			tlvi.ImageIndex = Icon(fap.Typ);
			if (fap.Typ == PositionsTyp.Material && fap.WaWiArtikel != null)
			{
				// The location is taken from Lagerplatz, then LagerBereich, then Lager, and is
				// null as soon as any link in that chain is missing.
				Lager lager = fap.Lagerplatz == null || fap.Lagerplatz.LagerBereich == null ? null : fap.Lagerplatz.LagerBereich.Lager;
				decimal bestand = Lagerverwaltung.GetLagerInfo(fap.WaWiArtikel, lager).Bestand;
				// A missing planned quantity counts as a need of 0.
				decimal bedarf = fap.SollMenge == null ? 0 : fap.SollMenge.Wert;
				decimal gemerkt;
				tlvi.SubItems[chLagerBestand.Index].Text = Format.NKSMinAnzeige(bestand);
				// The FIFO calculation also returns a value through gemerkt, but only its
				// percentage is shown.
				tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Format.NKSMinAnzeige(
					BerechneMaterialverfügbarkeitFIFOprozent(fap.TechPosMatZuordnungID, aktFertigungsauftrag, fap.WaWiArtikel, bedarf, bestand, true, lager, out gemerkt));
				// The reservation text is stored in the subitem's Tag, not in its Text, so the
				// cell itself shows only the percentage.
				if (htDispoDaten != null && htDispoDaten.ContainsKey(fap.TechPosMatZuordnungID))
					tlvi.SubItems[chLagerVerfügbarProzent.Index].Tag = Sprachtools.Translate("reserviert ab {0}", ((DateTime)htDispoDaten[fap.TechPosMatZuordnungID]).ToShortDateString());
			}
			return true;
		}

		/// <summary>
		/// Sums the material and sub-assembly positions below the order position: one entry an
		/// article (by its variant) or sub-assembly (by its number); materials without an article
		/// each keep an entry of their own.
		/// </summary>
		private void MaterialStückliste(Hashtable kumulierteMengen, ArrayList directMengen, FertigungsauftragPosition fap)
		{
			// Positions of other types add no entry of their own, but the recursion below still
			// visits their sub-positions.
			if (fap.Typ == PositionsTyp.Material || fap.Typ == PositionsTyp.Technologie)
			{
				MengenStruct neu = new MengenStruct();
				neu.PosTyp = fap.Typ;
				neu.Nummer = fap.KomponentenNummer;
				neu.Bezeichnung = fap.Bezeichnung;
				neu.Bezeichnung2 = fap.Bezeichnung2;
				neu.ZeichnungsNr = fap.WaWiArtikel != null && fap.WaWiArtikel.BasisArtikel != null ? fap.WaWiArtikel.BasisArtikel.Zeichnungsnummer : "";
				neu.varMenge = fap.SollMengeOhneGeplantenAusschuss;
				neu.geplantFix = fap.TechPosMatzuordnung == null ? null : fap.TechPosMatzuordnung.MengeFix;
				neu.erwAusschuss = fap.Ausschuss;
				neu.weFapSollMenge = fap.SollMenge;
				// A material is keyed by its boxed variant ID and a sub-assembly by a string that
				// starts with "T", so the two kinds of key never match each other.
				object schlüssel = fap.Typ == PositionsTyp.Material
					? (fap.WaWiArtikel == null ? null : (object)fap.WaWiArtikel.VariantenID)
					: "T" + fap.KomponentenNummer;
				// Without a key there is nothing to merge with, so the position is added to the
				// list as it is.
				if (schlüssel == null)
					directMengen.Add(neu);
				else if (kumulierteMengen.ContainsKey(schlüssel))
				{
					// MengenStruct is a struct, so alt is a copy. Storing it back further down is
					// what keeps the sums; without that step they would be lost. The texts of the
					// first position stay as they were.
					MengenStruct alt = (MengenStruct)kumulierteMengen[schlüssel];
					alt.varMenge = Summe(alt.varMenge, neu.varMenge);
					alt.geplantFix = Summe(alt.geplantFix, neu.geplantFix);
					alt.erwAusschuss = Summe(alt.erwAusschuss, neu.erwAusschuss);
					alt.weFapSollMenge = Summe(alt.weFapSollMenge, neu.weFapSollMenge);
					kumulierteMengen[schlüssel] = alt;
				}
				else
					kumulierteMengen.Add(schlüssel, neu);
			}
			foreach (FertigungsauftragPosition unter in fap.UnterPositionen)
				MaterialStückliste(kumulierteMengen, directMengen, unter);
		}

		private static WertEinheit Summe(WertEinheit a, WertEinheit b)
		{
			// A null operand counts as nothing: null plus 5 gives 5, and null plus null gives
			// null.
			if (a == null)
				return b;
			if (b == null)
				return a;
			return a + b;
		}

		/// <summary>Collects the material positions below the order position with their need into mattlv.</summary>
		private void MaterialLagerÜbersicht(FertigungsauftragPosition fap, Hashtable istDaten, Hashtable dispoDaten)
		{
			// Unlike MaterialStückliste, this method skips materials that have no article.
			if (fap.Typ == PositionsTyp.Material && fap.WaWiArtikel != null)
			{
				object reserviert = dispoDaten != null && dispoDaten.ContainsKey(fap.TechPosMatZuordnungID) ? dispoDaten[fap.TechPosMatZuordnungID] : null;
				// Hinzufügen merges by variant and stock location. The merged entry keeps the
				// first position's ID and the first reservation that is not null.
				mattlv.Hinzufügen(fap.WaWiArtikel, fap.KomponentenNummer, fap.Bezeichnung, fap.SollMenge,
					fap.Lagerplatz == null || fap.Lagerplatz.LagerBereich == null ? null : fap.Lagerplatz.LagerBereich.Lager, fap.TechPosMatZuordnungID, reserviert);
			}
			foreach (FertigungsauftragPosition unter in fap.UnterPositionen)
				MaterialLagerÜbersicht(unter, istDaten, dispoDaten);
		}

		/// <summary>The stock view of an order: one row a material article.</summary>
		private void MaterialLagerÜbersichtinTreeListView()
		{
			MaterialLagerÜbersichtinTreeListView(null);
		}

		/// <summary>One row a collected material article (below the parent row if one is given): need, stock, share available.</summary>
		private void MaterialLagerÜbersichtinTreeListView(TreeListViewItem parent)
		{
			// A given parent nests the rows under that header row; with no parent they go in at
			// the top level of tlvLager.
			foreach (MaterialClassforTreeListView.Eintrag e in mattlv.Einträge)
			{
				TreeListViewItem tlvi = new TreeListViewItem(new string[tlvLager.Columns.Count]);
				tlvi.SubItems[chLagerTyp.Index].Text = PositionsTyp.Material.Bezeichnung;
				tlvi.SubItems[chLagerNummer.Index].Text = e.Nummer;
				tlvi.SubItems[chLagerBezeichnung.Index].Text = e.Bezeichnung;
				tlvi.SubItems[chLagerBedarf.Index].Text = Format.NKSMinAnzeigeWE(e.Bedarf);
				tlvi.ImageIndex = (int)TreeListViewFertigungsauftragIcons.Material;
				decimal bedarf = e.Bedarf == null ? 0 : e.Bedarf.Wert;
				// Without an article, the stock and percentage cells stay empty.
				if (e.Artikel != null)
				{
					decimal bestand = Lagerverwaltung.GetLagerInfo(e.Artikel, e.Lager).Bestand;
					decimal gemerkt;
					tlvi.SubItems[chLagerBestand.Index].Text = Format.NKSMinAnzeige(bestand);
					// With an order, the FIFO calculation is used. Without one, the formula below
					// applies: for stock 30 and need 40 it gives 75; stock 50 is capped at 100;
					// negative stock counts as 0, and a need of 0 also gives 0.
					decimal prozent = aktFertigungsauftrag != null
						? BerechneMaterialverfügbarkeitFIFOprozent(e.MatPosID, aktFertigungsauftrag, e.Artikel, bedarf, bestand, true, e.Lager, out gemerkt)
						: (bedarf == 0 ? 0 : Math.Min(100m, Math.Max(0m, bestand) / bedarf * 100m));
					tlvi.SubItems[chLagerVerfügbarProzent.Index].Text = Format.NKSMinAnzeige(prozent);
				}
				// Any other kind of value in Reserviert is ignored.
				if (e.Reserviert is DateTime)
					tlvi.SubItems[chLagerVerfügbarProzent.Index].Tag = Sprachtools.Translate("reserviert ab {0}", ((DateTime)e.Reserviert).ToShortDateString());
				if (parent == null)
					tlvLager.Items.Add(tlvi);
				else
					parent.Items.Add(tlvi);
			}
		}

		/// <summary>Puts the rows below the row in the order of their numbers (the second column), all levels down.</summary>
		private void SortTreeListViewItems(TreeListViewItem tlvi)
		{
			TreeListViewItemCollection.TreeListViewItemCollectionComparer vergleicher = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			// Column 1 is the number column in both tlvAnsicht and tlvLager.
			vergleicher.Column = 1;
			vergleicher.SortOrder = SortOrder.Ascending;
			tlvi.Items.Comparer = vergleicher;
			tlvi.Items.Sort(true);
		}

		private static int Icon(PositionsTyp typ)
		{
			if (typ == PositionsTyp.Material)
				return (int)TreeListViewFertigungsauftragIcons.Material;
			if (typ == PositionsTyp.Technologie)
				return (int)TreeListViewFertigungsauftragIcons.Baugruppe;
			// Any other type, including null, gets -1.
			return -1;
		}
	}
}
