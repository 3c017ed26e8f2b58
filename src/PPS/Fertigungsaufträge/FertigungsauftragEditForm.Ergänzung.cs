using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Fenvito;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Members of the order edit window that are in no piece; they work as the same members of
	/// the order window (FertigungsauftragFormular) on this window's controls.
	/// </summary>
	public partial class FertigungsauftragEditForm
	{
		// UpdateFilter, UpdatePositionen, TabellenEintragnachArbeitskraft and TabelleneintragnachDatum
		// do what the same (private, field-bound) members of FertigungsauftragFormular.MaskenLaden.cs do, on
		// this window's controls; that window can't lend them (it is licensed and can't be made here).

		protected void UpdateFilter()
		{
			cobFilterArbeitsgang.Items.Clear();
			cobNummernFilter.Items.Clear();
			cobFilterArbeitsgang.Items.Add(Sprachtools.Translate("Alle"));
			cobNummernFilter.Items.Add(Sprachtools.Translate("Alle"));
			cobNummernFilter.Items.Add(Sprachtools.Translate("Alle außer gelöschte"));
			if (aktAuftrag != null)
			{
				foreach (FertigungsauftragPosition position in aktAuftrag.GetAllePositionen())
				{
					if (position.Typ == PPS.Planung.Technologien.PositionsTyp.Arbeitsgang)
						cobFilterArbeitsgang.Items.Add(position);
					else if (position.Typ == PPS.Planung.Technologien.PositionsTyp.Material || position.Typ == PPS.Planung.Technologien.PositionsTyp.Technologie)
						cobNummernFilter.Items.Add(position);
				}
				foreach (FertigungsauftragPosition position in aktAuftrag.GetGelöschteAGPositionen())
					cobFilterArbeitsgang.Items.Add(position);
			}
			cobFilterArbeitsgang.SelectedIndex = 0;
			cobNummernFilter.SelectedIndex = 0;
		}

		internal void UpdatePositionen()
		{
			try
			{
				ArtikelModul.Artikel.CacheDataFromDB = true;
				LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = true;
				lvPositionen.Empty();
				lvMengen.Empty();
				lvZeitenKosten.Empty();
				lvHistory.Empty();
				if (aktAuftrag != null)
				{
					lvPositionen.FertigungsauftragAnzeigen(aktAuftrag);
					UpdateListViews();
				}
			}
			finally
			{
				ArtikelModul.Artikel.CacheDataFromDB = false;
				LieferantenModul.Lieferant.CacheDataFromDB_Lieferanten = false;
			}
		}

		private TreeListViewItem TabellenEintragnachArbeitskraft(ArrayList arrP, string Arbeitskraftname)
		{
			TreeListViewItem lviGroup = new TreeListViewItem(new string[lvHistory.Columns.Count]);
			ArrayList gruppenZeiten = new ArrayList();
			ArrayList historyListe = new ArrayList(arrP);
			for (int i = 0; i < historyListe.Count; i++)
			{
				FertigungsauftragHistory fapHistory = (FertigungsauftragHistory)historyListe[i];
				if (fapHistory.ArbeitskraftName == null || fapHistory.ArbeitskraftName != Arbeitskraftname)
					continue;
				string maschine = fapHistory.Maschinenbezeichung ?? "";
				if (lviGroup.SubItems[chBezeichnungHistory.Index].Text == "")
				{
					lviGroup.ImageIndex = 5;
					lviGroup.SubItems[chPositionenHistory.Index].Text = "Rückmeldung";
					lviGroup.SubItems[chBezeichnungHistory.Index].Text = Arbeitskraftname;
					lviGroup.Tag = new ArrayList(new string[] { "Rückmeldung", Arbeitskraftname });
				}
				bool bereitsGruppiert = false;
				for (int i1 = 0; i1 < gruppenZeiten.Count && !bereitsGruppiert; i1++)
				{
					DateTime gruppenZeit = (DateTime)gruppenZeiten[i1];
					bereitsGruppiert = gruppenZeit < fapHistory.EingetragenAm.Date.AddMinutes(4) && gruppenZeit > fapHistory.EingetragenAm.Date.AddMinutes(-4);
				}
				if (bereitsGruppiert)
					continue;
				ArrayList zeitfensterEinträge = new ArrayList();
				foreach (FertigungsauftragHistory eintrag in historyListe)
				{
					if (fapHistory.EingetragenAm.Date >= eintrag.EingetragenAm.Date.AddMinutes(-4) && fapHistory.EingetragenAm.Date <= eintrag.EingetragenAm.Date.AddMinutes(4)
						&& (eintrag.ArbeitskraftName != null ? eintrag.ArbeitskraftName == Arbeitskraftname : eintrag.Maschinenbezeichung != null && maschine != "" && eintrag.Maschinenbezeichung == maschine))
						zeitfensterEinträge.Add(eintrag);
				}
				foreach (object eintrag in zeitfensterEinträge)
					historyListe.Remove(eintrag);
				lviGroup.Items.Add(TabelleneintragnachDatum(zeitfensterEinträge, Arbeitskraftname));
				gruppenZeiten.Add(fapHistory.EingetragenAm.Date);
				if (historyListe.Count == 0)
					break;
				i = -1;
			}
			return lviGroup;
		}

		private TreeListViewItem TabelleneintragnachDatum(ArrayList arrPosition, string Arbeitskraftname)
		{
			TreeListViewItem lviGroupParent = new TreeListViewItem(new string[lvHistory.Columns.Count]);
			foreach (FertigungsauftragHistory fapHistory in arrPosition)
			{
				if (fapHistory.EingetragenAm != null)
				{
					lviGroupParent.ImageIndex = 6;
					lviGroupParent.SubItems[chBezeichnungHistory.Index].Text = fapHistory.EingetragenAm.Date.ToString();
				}
				if ((cobFilterArbeitsgang.SelectedIndex != 0 && fapHistory.FapID != ((FertigungsauftragPosition)cobFilterArbeitsgang.SelectedItem).ID)
					|| (ucFilterPersonal.Ressource != null && fapHistory.ArbeitskraftID != ((PPS.Ressourcen.Arbeitskraft)ucFilterPersonal.Ressource).ID)
					|| (ucHistoryMaschine.Ressource != null && fapHistory.MaschinenID != ((IDatabaseRow)ucHistoryMaschine.Ressource).ID))
					continue;
				TreeListViewItem tlvHistory = new TreeListViewItem(new string[lvHistory.Columns.Count]);
				bool highlighted = false;
				if (fapHistory.Sollmenge != null && fapHistory.Istmenge != null)
				{
					if (fapHistory.Sollmenge.AktEinheit != null && fapHistory.Istmenge.AktEinheit != null
						&& fapHistory.Sollmenge.AktEinheit.Kategorie == fapHistory.Istmenge.AktEinheit.Kategorie)
					{
						WertEinheit differenz = fapHistory.Sollmenge - fapHistory.Istmenge;
						highlighted = differenz.Wert < 0;
						tlvHistory.SubItems[chDifferenzBDE.Index].Text = WertString(differenz);
					}
					tlvHistory.SubItems[chSollmengeBDE.Index].Text = WertString(fapHistory.Sollmenge);
					tlvHistory.SubItems[chIstmengeBDE.Index].Text = WertString(fapHistory.Istmenge);
				}
				tlvHistory.SubItems[chVeranlasst.Index].Text = fapHistory.ArbeitskraftName;
				tlvHistory.SubItems[chHistoryMaschine.Index].Text = fapHistory.Maschinenbezeichung;
				if (fapHistory.Wert != null)
					tlvHistory.SubItems[chStueckzahl.Index].Text = WertString(fapHistory.Wert);
				tlvHistory.SubItems[chEreignis.Index].Text = fapHistory.Status.Bezeichnung;
				tlvHistory.SubItems[chEingetragenAm.Index].Text = fapHistory.EingetragenAm.Date.ToString();
				tlvHistory.SubItems[chAusschussBDE.Index].Text = fapHistory.Ausschuss != null && fapHistory.Ausschuss.Wert >= 0 ? Format.NKSMinAnzeige(fapHistory.Ausschuss.Wert) : "-";
				tlvHistory.SubItems[chMehrarbeitBDE.Index].Text = fapHistory.Mehrarbeit != null && fapHistory.Mehrarbeit.Wert >= 0 ? Format.NKSMinAnzeige(fapHistory.Mehrarbeit.Wert) : "-";
				tlvHistory.SubItems[chNacharbeitBDE.Index].Text = fapHistory.Nacharbeit != null && fapHistory.Nacharbeit.Wert >= 0 ? Format.NKSMinAnzeige(fapHistory.Nacharbeit.Wert) : "-";
				tlvHistory.Tag = fapHistory;
				foreach (ColumnHeader ch in new ColumnHeader[] { chDifferenzBDE, chSollmengeBDE, chIstmengeBDE, chMehrarbeitBDE, chAusschussBDE, chNacharbeitBDE,
					chPositionenHistory, chBezeichnungHistory, chVeranlasst, chHistoryMaschine, chStueckzahl, chEreignis, chEingetragenAm })
					tlvHistory.SubItems[ch.Index].ForeColor = highlighted ? Color.Red : SystemColors.MenuText;
				lviGroupParent.Items.Add(tlvHistory);
			}
			return lviGroupParent;
		}

		/// <summary>Takes over the settings that the windows share before the controls are filled: the
		/// decimals of the quantity fields and the user of the text tabs.</summary>
		protected void Initialisieren()
		{
			ucSollmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucZusatzmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			ucMehrmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
			tabSprachenKurztext.User = Benutzerverwaltung.User.Current;
			tabSprachenLangtext.User = Benutzerverwaltung.User.Current;
		}

		/// <summary>Fills the controls from the order, as the order window's MaskenLaden does. isLoading
		/// keeps the change handlers (scrap basis, filters, print options) still meanwhile; the archive
		/// box has its own switch, as its handler would delete the documents of an archived order.</summary>
		protected override void MaskenLaden()
		{
			isLoading = true;
			try
			{
				// the buttons only: the order window's Editiermodus(false) would lock this window's fields
				UpdateButtons();
				UpdateFilter();
				if (aktAuftrag == null)
				{
					LeereMaskeLaden(tcFormular);
					return;
				}
				ucTechnologie.Technologie = aktAuftrag.Technologie;
				tbZeichnungsNummer.Text = aktAuftrag.ZeichnungsNummer;
				if (aktAuftrag.Version != null) tbVersion.Text = aktAuftrag.Version;
				if (aktAuftrag.VersionVon != null) zdtVersionVon.FenvitoValue = aktAuftrag.VersionVon;
				if (aktAuftrag.Bez2 != null) tbBez2.Text = aktAuftrag.Bez2;
				ucSollmenge.WertEinheit = aktAuftrag.Sollmenge;
				ucZusatzmenge.WertEinheit = aktAuftrag.Zusatzmenge;
				ucMehrmenge.WertEinheit = aktAuftrag.Mehrmenge;
				tbArt.Text = aktAuftrag.Art.Bezeichnung;
				tbStatus.Text = aktAuftrag.Status.Bezeichnung;
				tbAuftragsnummer.Text = aktAuftrag.VolleNummer;
				dtAngelegt.FenvitoValue = aktAuftrag.AngelegtAm;
				dtEingesteuert.FenvitoValue = aktAuftrag.EingesteuertAm;
				dtFrühester.FenvitoValue = aktAuftrag.FruehestensFertigAm;
				dtSpätester.FenvitoValue = aktAuftrag.SpaetestensBeginnAm;
				dtFertiggestellt.FenvitoValue = aktAuftrag.FertiggestelltAm;
				dtWunschstart.FenvitoValue = aktAuftrag.WunschStart;
				dtWunschFertig.FenvitoValue = aktAuftrag.WunschFertig;
				cbLohnschein.Checked = aktAuftrag.LohnscheinGedruckt;
				cbMaterial.Checked = aktAuftrag.MaterialGedruckt;
				cbDurchlauf.Checked = aktAuftrag.DurchlaufGedruckt;
				ucBearbeiter.Mitarbeiter = aktAuftrag.Bearbeiter;
				dtEinsteuernBis.FenvitoValue = aktAuftrag.EinzusteuernBis;
				zdtAngebotsfrist.FenvitoValue = aktAuftrag.AngebotsFrist;
				zdtLieferfrist.FenvitoValue = aktAuftrag.LieferFrist;
				cbDruckoption.SetFlagFA(aktAuftrag.Druckoptionen);
				rbAusBezProdmenge.Checked = aktAuftrag.AusschussNachProduktionsmenge;
				rbAusBezGutmenge.Checked = !aktAuftrag.AusschussNachProduktionsmenge;
				cbArchiviert_CheckedChanged_Ignore = true;
				cbArchiviert.Checked = aktAuftrag.IstArchiviert;
				cbArchiviert_CheckedChanged_Ignore = false;
				if (aktAuftrag.Technologie != null)
				{
					tabSprachenKurztext.MehrsprachenText = aktAuftrag.Technologie.KurzBeschreibung;
					tabSprachenLangtext.MehrsprachenText = aktAuftrag.Technologie.LangBeschreibung;
				}

				UpdatePositionen();
				tbSeriennummer.Protected = false;
				tbChargennummer.Protected = false;
				ucFilterPersonal.Protected = false;
				ucHistoryMaschine.Protected = false;
				buBDEKorrektur.Protected = false;
				ucBelegzuordnung.Init(aktAuftrag, aktAuftrag.BelegZuordnungCollection);
				ucZeiterfassung.Init(this, aktAuftrag);
				if (!aktAuftrag.IsLoading)
					tcGanzUnten_SelectedIndexChanged(null, null);
				// The lazy tabs are stale for the order as now shown; the open one reloads at once.
				lvBGLagerGeladen = false;
				lvNummernGeladen = false;
				lvHistoryGeladen = false;
				tcFormular_SelectedIndexChanged(null, null);
				Customizing.RecordChanged();
			}
			finally
			{
				isLoading = false;
			}
		}

		/// <summary>A field that Speichern takes into the order (DatenUebernehmen), typed, marks the order
		/// changed: Speichern is lit and closing asks. Not while the mask is filled, nor while the order
		/// has no technology yet (Speichern refuses it; the quantity handlers wait for it too).</summary>
		private void FeldGeändert(object sender, EventArgs e)
		{
			if (isLoading || aktAuftrag == null || aktAuftrag.Technologie == null)
				return;
			aktAuftrag.SetModified();
			UpdateButtons();
		}

		/// <summary>Fills the controls from the order again; with neuLaden the order is read anew.</summary>
		protected void MaskenLaden(bool neuLaden)
		{
			FertigungsauftragLaden(neuLaden);
		}

		/// <summary>Shows the quantity stored from the main position and how far (in per cent of its
		/// target quantity) the order is done.</summary>
		public void SetEingelagerteMengeUndFertigZu()
		{
			if (aktAuftrag == null) return;
			ArrayList typen = new ArrayList();
			typen.Add(Planung.Technologien.PositionsTyp.Technologie);
			foreach (FertigungsauftragPosition position in aktAuftrag.GetAllePositionen(typen))
			{
				if (!position.IstHauptPosition) continue;
				WertEinheit eingelagert = position.Eingelagert;
				ucEingelagert.WertEinheit = eingelagert;
				decimal soll = position.SollMenge.Wert;
				laFertigZu.Text = soll == 0 ? "" : (eingelagert.Wert * 100 / soll).ToString("0") + " %";
				return;
			}
		}
	}
}
