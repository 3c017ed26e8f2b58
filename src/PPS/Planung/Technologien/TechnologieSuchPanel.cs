/*
 * Builds a search panel for technologies: SucheBeginnen turns the search text, the chosen search
 * field, the status, the validity dates and the material and work-step filters into one SQL SELECT
 * string, which it hands to the virtual list view together with the key column name. The list
 * view's QueryItem event is wired to lvTechnologie_QueryItem, which fills each row from a data
 * record and stores the technology id in the item's Tag. The constructor fills the combo boxes
 * while isLoading is set, so SucheBeginnen returns early during setup, and it attaches the
 * checkbox handlers only after restoring their saved states. Most filter controls start a search
 * through SucheBeginnenBeiAutoSuche, and the four material checkboxes also save their state per
 * user. Rows added or refreshed through UpdateSuchPanel carry the Technologie object itself in
 * Tag, and AktuelleTechnologie accepts either kind of Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using Fenvito;
using Fenvito.Globalization;
using ArtikelModul;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Suchpanel für Technologien
    /// </summary>
    public partial class TechnologieSuchPanel : SuchPanel
    {
        /// <summary>
        /// In this class the value is used only as the tooltip's InitialDelay, which the ToolTip
        /// class reads in milliseconds, so 1000 here.
        /// </summary>
        const int MAX = 1000;
        #region Konstanten

        /// <summary>
        /// These strings serve both as the items of cobSuchArt and as the case labels in
        /// SucheBeginnen's switch. Renaming one therefore changes which branch a selection reaches.
        /// </summary>
        public const String METHOD_ALL = "Alle Felder";
        /// <summary>
        /// Konstante für Suchmethode: Nummer
        /// </summary>
        public const String METHOD_NUMBER = "Nummer";
        /// <summary>
        /// Konstante für Suchmethode: Suchbegriff
        /// </summary>
        public const String METHOD_SUCHBEGRIFF = "Suchbegriff";
        /// <summary>
        /// Konstante für Suchmethode: Bezeichnung
        /// </summary>
        public const String METHOD_BEZEICHNUNG = "Bezeichnung";
        /// <summary>
        /// Konstante für Suchmethode: Beschreibung
        /// </summary>
        public const string METHOD_BESCHREIBUNG = "Beschreibung";
        /// <summary>
        /// Konstante für Suchmethode: Zeichnungsnummer
        /// </summary>
        public const string METHOD_ZEICHNUNGSNUMMER = "Zeichn. Nr.";

        #endregion


        #region Felder


        private Technologie aktTechnologie;
        /// <summary>
        /// Set by VorauswahlSetzen. lvTechnologie_QueryItem compares each row's number against it.
        /// </summary>
        private string technologienummer;
        /// <summary>
        /// Receives the integer id from the Tag of the row whose number equals technologienummer,
        /// as the list view fills its rows.
        /// </summary>
        private int selectTag;
        #endregion


        #region Properties

        /// <summary>
        /// gibt die aktuell in der Auswahlliste ausgewählte Technologie zurueck
        /// </summary>
        public Technologie AktuelleTechnologie
        {
            // The returned Technologie is newly built from the integer id in the first selected
            // item's Tag, or taken directly when that Tag already holds a Technologie. With
            // nothing selected the result is null.
            get
            {
                if (lvTechnologie.SelectedItems.Count < 1) return null;
                if (lvTechnologie.SelectedItems.Count > 0)
                {
                    if (lvTechnologie.SelectedItems[0].Tag is Technologie)
                        return (Technologie)lvTechnologie.SelectedItems[0].Tag;
                    // Rows filled by lvTechnologie_QueryItem hold an int id in Tag, so the cast
                    // here matches them. Only the first selected item is read, even when several
                    // are selected.
                    return new Technologie((int)lvTechnologie.SelectedItems[0].Tag);
                }
                return null;
            }
            set { aktTechnologie = value; }
        }

        /// <summary>
        /// Gibt die ListView mit den Suchergebnissen zurück.
        /// </summary>
        public FenvitoListView LvTechnologie
        {
            get { return lvTechnologie; }
        }

        /// <summary>
        /// Hands the base class the same result list that LvTechnologie exposes.
        /// </summary>
        public override FenvitoListView ActiveListView { get { return lvTechnologie; } }
        #endregion

        /// <summary>
        /// Lets NichtZertifizierteAusblenden change the status selection without
        /// cobStatus_SelectedIndexChanged starting a search.
        /// </summary>
        bool cobStatus_SelectedIndexChanged_enabled = true;

        public TechnologieSuchPanel()
        {
            InitializeComponent();
            // With no current user the panel keeps only its layout. Both combo boxes stay empty
            // and no QueryItem or checkbox handlers are attached.
            if (User.Current == null)
            {
                return;
            }
            // SucheBeginnen returns at once while isLoading is true. Setting cobSuchArt.Text below
            // raises SelectedIndexChanged, and this flag keeps that from running a query during
            // construction.
            isLoading = true;
            // Suche
            cobSuchArt.Items.AddRange(new [] { METHOD_ALL, METHOD_NUMBER, METHOD_BEZEICHNUNG, METHOD_SUCHBEGRIFF, METHOD_ZEICHNUNGSNUMMER, METHOD_BESCHREIBUNG });
            cobSuchArt.Text = METHOD_ALL;
            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cobStatus.Items.Clear();
            // The empty first entry means any status, because SucheBeginnen adds a status
            // condition only for SelectedIndex greater than 0.
            cobStatus.Items.Add("");
            cobStatus.Items.AddRange(PPS.Enumerations.TechnologieStatus.GetValues());
            this.lvTechnologie.QueryItem += new QueryItemHandler(
                this.lvTechnologie_QueryItem);
            isLoading = false;

            ToolTip tip = new ToolTip();
            tip.AutoPopDelay = 5000;
            tip.InitialDelay = TechnologieSuchPanel.MAX;
            tip.ReshowDelay = 500;
            tip.IsBalloon = false;
            tip.ShowAlways = true;
            tip.SetToolTip(cbRekursiv, "sucht auch nach Technlogien mit dem Material in tieferen Ebenen");
            tip.SetToolTip(cbMaterial, "sucht nach Technologien mit gegebenem Material");
            tip.SetToolTip(cbBaugruppen, "sucht nach Technologien mit gegebener Baugruppe in der ersten Ebene");
            tip.SetToolTip(cbFremdleistungen, "sucht nach Technlogien mit gegebenem Fremdleistungsartikel");

            // Restores the saved states under the same keys the CheckStateChanged handlers write,
            // with true when nothing has been stored yet.
            cbRekursiv.Checked = User.Current.GetBoolValue(GetType(), "TechSuchBGrek", true);
            cbMaterial.Checked = User.Current.GetBoolValue(GetType(), "TechSuchMat", true);
            cbBaugruppen.Checked = User.Current.GetBoolValue(GetType(), "TechSuchBG", true);
            cbFremdleistungen.Checked = User.Current.GetBoolValue(GetType(), "TechSuchFL", true);
            // A disabled cbRekursiv keeps its Checked value, and SucheBeginnen still reads that
            // value for the recursive material lookup.
            cbRekursiv.Enabled = cbBaugruppen.Checked;

            // The handlers are attached only after the assignments above, so restoring the states
            // neither starts searches nor writes the settings back.
            cbRekursiv.CheckStateChanged += cbRekursiv_CheckStateChanged;
            cbBaugruppen.CheckStateChanged += cbBaugruppen_CheckStateChanged;
            cbMaterial.CheckStateChanged += cbMaterial_CheckStateChanged;
            cbFremdleistungen.CheckStateChanged += cbFremdleistungen_CheckStateChanged;
        }

        /// <summary>
        /// Aktualisiert den Listeneintrag der angegebenen Technologie.
        /// </summary>
        public void UpdateSuchPanel(ListViewItem lvi, Technologie aktTechnologie)
        {
            // A null technology leaves the list untouched. A null lvi creates a new row whose Tag
            // is the Technologie object, which AktuelleTechnologie returns directly. The version
            // column is not set here.
            if (aktTechnologie != null)
            {
                lvTechnologie.BeginUpdate();
                if (lvi == null)
                {
                    // The constructor that takes a string array creates one subitem per array
                    // entry, so every column index used below exists in the new row.
                    lvi = new ListViewItem(new string[lvTechnologie.Columns.Count]);
                    lvTechnologie.Items.Add(lvi);
                    lvi.Tag = aktTechnologie;
                }
                // Dates before 1971, such as a default DateTime with year 1, are shown as blank.
                lvi.SubItems[chDatumAngelegt.Index].Text = aktTechnologie.AngelegtAm.Year < 1971 ? "" : aktTechnologie.AngelegtAm.ToString();
                lvi.SubItems[chDatumGeändert.Index].Text = aktTechnologie.GeändertAm.Year < 1971 ? "" : aktTechnologie.GeändertAm.ToString();
                lvi.SubItems[chBezeichnung.Index].Text = aktTechnologie.Bezeichnung;
                lvi.SubItems[chNr.Index].Text = aktTechnologie.TechnologieNummer;
                lvi.SubItems[chStatus.Index].Text = aktTechnologie.Status.ToString();
                lvi.SubItems[chSuchBegriff.Index].Text = aktTechnologie.Suchbegriff;
                if (aktTechnologie.Losgröße != null && aktTechnologie.Losgröße.AktEinheit != null)
                {
                    // The value and the unit are joined with no separator. If the lot size or its
                    // unit is null, an existing row keeps its old text.
                    lvi.SubItems[chLosgröße.Index].Text = Fenvito.Format.NKSMinAnzeige(aktTechnologie.Losgröße.Wert) + aktTechnologie.Losgröße.AktEinheit.ToString();
                }

                if (aktTechnologie.GültigAb != null)
                {
                    lvi.SubItems[chGültigAb.Index].Text = aktTechnologie.GültigAb.Date.ToShortDateString();
                }
                else
                {
                    lvi.SubItems[chGültigAb.Index].Text = Sprachtools.Translate("");
                }

                if (aktTechnologie.GültigBis != null)
                {
                    lvi.SubItems[chGültigBis.Index].Text = aktTechnologie.GültigBis.Date.ToShortDateString();
                }
                else
                {
                    lvi.SubItems[chGültigBis.Index].Text = Sprachtools.Translate("");
                }

                lvTechnologie.EndUpdate();
            }
        }

        public override void SuchfeldFokussieren()
        {
            tbSuche.Focus();
            tbSuche.Select();
        }

        /// <summary>
        /// The query is built by string concatenation in a fixed order: the SELECT and JOINs, then
        /// the WHERE with the text condition in parentheses, then the status, date and copy
        /// filters, then the material block and an optional GROUP BY.
        /// </summary>
        public override void SucheBeginnen()
        {
            if (isLoading) return;
            // Query bauen

            // 1. Filter
            Artikel mat = ucMaterial.Artikel;
            string suchstring = tbSuche.Text;
            string suchquery = "";
            // Joining varianten and basisArtikel supplies the drawing number column. Each
            // technology can yield one row per joined variant.
            suchquery += "SELECT tech.aTechnologieNummer, tech.aBezeichnung, tech.aSuchbegriff, ba.aZeichnungsNummer, tech.fpLosGroesse, " +
            "tech.eStatus, tech.dateGueltigAb, tech.dateGueltigBis, tech.version, tech.dateAngelegtAm, tech.dateVeraendertAm, tech.technologieID, e.aMatchCode, tech.fpLosgroesseWE FROM technologie tech " +
            "JOIN ppsEinheit e on tech.fpLosgroesseWE = e.EinheitID " +
            "JOIN varianten v on tech.technologieID = v.technologieID " +
            "JOIN basisArtikel ba ON ba.basisArtikelID = v.basisArtikelID ";
            // tmz is joined only under the same condition (material set and cbMaterial checked)
            // under which the material block later refers to tmz.VariantenID.
            if (mat != null && cbMaterial.Checked)
                suchquery += "LEFT JOIN TechposMatZuordnung tmz on tech.TechnologieID=tmz.ObertechnologieID ";
            // techposition is needed both by the work-step join and by the external-service
            // subquery on tp.positionid. That subquery is used only when a material is set and
            // cbFremdleistungen is checked.
            if (ucAG.Arbeitsgang != null || (mat != null && cbFremdleistungen.Checked))
                suchquery += "JOIN techposition tp ON tp.technologieid = tech.technologieid ";
            if (ucAG.Arbeitsgang != null)
                suchquery += "JOIN arbeitsgang a ON tp.komponentid = a.arbeitsgangid AND a.aarbeitsgangnummer = '" + DbTools.Escape(ucAG.Arbeitsgang.ArbeitsgangNummer) + "' ";

            suchquery += "WHERE tech.bArchiv = 0 AND ( ";
            // An empty box is replaced before GetSuchString builds the condition that goes inside
            // the parentheses opened just above.
            if (suchstring == "") suchstring = "*";
            switch (cobSuchArt.SelectedItem as string)
            {
                case METHOD_ALL:
                    suchquery += SucheToolkit.GetSuchString(new string[] {
                                                        "ATECHNOLOGIENUMMER",
                                                        "ABEZEICHNUNG",
                                                        "ABESCHREIBUNG",
                                                        "ASUCHBEGRIFF",
                                                        "ba.aZeichnungsNummer"},
                        suchstring);
                    break;
                case METHOD_NUMBER:
                    suchquery += SucheToolkit.GetSuchString("ATECHNOLOGIENUMMER", suchstring);
                    break;
                case METHOD_BEZEICHNUNG:
                    suchquery += SucheToolkit.GetSuchString("ABEZEICHNUNG", suchstring);
                    break;
                case METHOD_BESCHREIBUNG:
                    suchquery += SucheToolkit.GetSuchString("ABESCHREIBUNG", suchstring);
                    break;
                case METHOD_ZEICHNUNGSNUMMER:
                    suchquery += SucheToolkit.GetSuchString("ba.aZeichnungsNummer", suchstring);
                    break;
                case METHOD_SUCHBEGRIFF:
                    suchquery += SucheToolkit.GetSuchString("ASUCHBEGRIFF", suchstring);
                    break;
            }
            suchquery += ")";

            // Index 0 is the empty "any status" entry. Every later entry is a TechnologieStatus
            // and is written into the query as its integer value.
            if (cobStatus.SelectedIndex > 0)
            {
                suchquery += " AND tech.eStatus = " + (int)((PPS.Enumerations.TechnologieStatus)cobStatus.SelectedItem);
            }
            // dateGültigAb_ContentChanged unchecks cbOhneBeschr whenever either date is set. So
            // the IS NULL branches take effect only when both date fields are empty.
            if (dateGültigAb.FenvitoValue != null)
            {
                suchquery += " AND tech.dateGueltigAb >= " + DbTools.ValueToDBValue(dateGültigAb.FenvitoValue.Date) + " ";
            }
            else if (cbOhneBeschr.Checked)
                suchquery += " AND tech.dateGueltigAb IS NULL";
            if (dateGültigBis.FenvitoValue != null)
            {
                suchquery += " AND tech.dateGueltigBis <= " + DbTools.ValueToDBValue(dateGültigBis.FenvitoValue.Date) + " ";

            }
            else if (cbOhneBeschr.Checked)
                suchquery += " AND tech.dateGueltigBis IS NULL";
            //andere Varianten nicht mit ausgeben
            suchquery += " AND tech.KopieNummer = 0";
            // Example with material VariantenID 42, cbMaterial and cbFremdleistungen checked, and
            // cbBaugruppen returning ids 7 and 9: " AND ( tmz.VariantenID=42 OR tp.positionid IN
            // (...) OR tech.TechnologieID IN(7,9)) group by tech.TechnologieID".
            if (mat != null)
            {

                string fremdleistungsabfrage = "tp.positionid IN (SELECT techposid FROM fremdleistungtechposzuo WHERE aArtikelNummer = '" +
                                                                                DbTools.Escape(mat.Artikelnummer) + "')";
                suchquery += " AND (";

                // With both boxes unchecked, " 1=0" keeps the parenthesis valid. Only the id lists
                // added below can then match.
                if (cbMaterial.Checked && cbFremdleistungen.Checked)
                    suchquery += " tmz.VariantenID=" + mat.VariantenID + " OR " + fremdleistungsabfrage;
                else if (cbMaterial.Checked && !cbFremdleistungen.Checked)
                    suchquery += " tmz.VariantenID=" + mat.VariantenID;
                else if (!cbMaterial.Checked && cbFremdleistungen.Checked)
                    suchquery += fremdleistungsabfrage;
                else suchquery += " 1=0";
                if (cbBaugruppen.Checked)
                {
                    // An empty result adds no condition. Otherwise the ids are appended as a comma
                    // list, so a single id 7 gives "IN(7)".
                    int[] baugruppen = BaugruppenPosition.GetOberTechnologieIDs(mat.VariantenID, cbRekursiv.Checked, false, 0);

                    if (baugruppen.Length > 0)
                    {
                        suchquery += " OR tech.TechnologieID IN(" + baugruppen[0];
                        for (int i = 1; i < baugruppen.Length; i++)
                        {
                            suchquery += "," + baugruppen[i];
                        }
                        suchquery += ")";
                    }
                }
                if (cbMaterial.Checked && cbRekursiv.Checked)
                {
                    // This runs only when both cbMaterial and cbRekursiv are checked. It does not
                    // depend on cbBaugruppen, even though cbRekursiv is disabled when that box is
                    // unchecked.
                    int[] materialien = Technologie.GetStammtechnologieIDsRekursivMaterial(mat.VariantenID);
                    if (materialien.Length > 0)
                    {
                        suchquery += " OR tech.TechnologieID IN(" + materialien[0];
                        for (int i = 1; i < materialien.Length; i++)
                        {
                            suchquery += "," + materialien[i];
                        }
                        suchquery += ")";
                    }
                }

                // The material and position joins can return one row per matching position.
                // Grouping reduces this to one row per technology, but only when a material or a
                // work step is chosen.
                suchquery += ") group by tech.TechnologieID";
            }
            else if (ucAG.Arbeitsgang != null)
                suchquery += " group by tech.TechnologieID";
            // The query and the key column name are passed to the virtual list view. Rows are then
            // filled through lvTechnologie_QueryItem.
            lvTechnologie.Init(User.Current.Datenbankverbindung, suchquery, "TechnologieID", 100);

            // Updates resultLabel with the row count the list view reports after Init.
            DisplayResultStatus(resultLabel, lvTechnologie.ItemCount);
        }

        /// <summary>
        /// Legt einen vorausgewählten Filter fest (wird auch ein direkter Suchlauf durchgeführt)
        /// </summary>
        /// <param name="nummer">Die Nummer der vorausgewählten Technologie</param>
        public void VorauswahlSetzen(string nummer)
        {

            // Setting tbSuche.Text raises TextChanged and so goes through OnBenutzereingabe. A
            // null argument leaves technologienummer at its previous value.
            if (nummer != null)
            {
                tbSuche.Text = nummer;
                technologienummer = nummer;
            }
            else
            {
                tbSuche.Text = Sprachtools.Translate("");
            }
        }

        /// <summary>
        /// Schränkt die Technologiesuche ein (zur TechnologieZuordnungAuswahl)
        /// </summary>
        /// <param name="nurZertifizierte"></param>
        public void NichtZertifizierteAusblenden(bool nurZertifizierte)
        {
            // false does nothing. Entry 0 is the empty string, so the "as" cast yields null there
            // and never matches Zertifiziert. If no entry matches, the selection stays as it was.
            if (!nurZertifizierte) return;
            for (int i = 0; i < cobStatus.Items.Count; i++)
            {
                PPS.Enumerations.TechnologieStatus status = cobStatus.Items[i] as PPS.Enumerations.TechnologieStatus;
                if (status == PPS.Enumerations.TechnologieStatus.Zertifiziert)
                {
                    cobStatus_SelectedIndexChanged_enabled = false;
                    cobStatus.SelectedIndex = i;
                    cobStatus_SelectedIndexChanged_enabled = true;
                    return;
                }
            }
        }


        /// <summary>
        /// Bei Änderung des Suchstrings wird ein Suchlauf initiiert
        /// </summary>
        /// <param name="sender">Das auslösende Objekt</param>
        /// <param name="e">event arguments</param>
        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            // Passes the edit on to the base class's handling of user input rather than calling
            // SucheBeginnenBeiAutoSuche directly as the other filters do.
            OnBenutzereingabe(sender, e);
        }

        /// <summary>
        /// Suchlauf nach neuer Suchmethode
        /// </summary>
        /// <param name="sender">Das auslösende Objekt</param>
        /// <param name="e">event arguments</param>
        private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }

        private void buErweitern_Click(object sender, EventArgs e)
        {
            Erweitern();
        }

        /// <summary>
        /// Hands the button to the base class as the control the extension is tied to.
        /// </summary>
        public override void Erweitern()
        {
            OnErweitern(buErweitern);
        }


        private void cobStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cobStatus_SelectedIndexChanged_enabled)
                SucheBeginnenBeiAutoSuche();
        }

        /// <summary>
        /// Both date pickers share this handler. cbOhneBeschr's handler is detached while its
        /// Checked state is forced to false, so the change does not start a search of its own. Only
        /// the single search at the end runs.
        /// </summary>
        private void dateGültigAb_ContentChanged(object sender, EventArgs e)
        {
            cbOhneBeschr.CheckedChanged -= cbOhneBeschr_CheckedChanged;
            if (dateGültigAb.FenvitoValue != null || dateGültigBis.FenvitoValue != null)
            {
                cbOhneBeschr.Checked = false;
                cbOhneBeschr.Enabled = false;
            }
            else cbOhneBeschr.Enabled = true;
            cbOhneBeschr.CheckedChanged += cbOhneBeschr_CheckedChanged;
            SucheBeginnenBeiAutoSuche();
        }

        private void cbOhneBeschr_CheckedChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }

        /// <summary>
        /// The column names read here must match the aliases in SucheBeginnen's SELECT. Missing or
        /// pre-1971 change and creation dates are shown as blank.
        /// </summary>
        private void lvTechnologie_QueryItem(ListViewItem lvi, DataRecordEx dr)
        {

            lvi.SubItems[chNr.Index].Text = dr.GetString("ATECHNOLOGIENUMMER");
            lvi.SubItems[chBezeichnung.Index].Text = dr.GetString("ABEZEICHNUNG");
            if (!dr.IsDBNull("DATEVERAENDERTAM") && dr.GetDateTime("DATEVERAENDERTAM").Year > 1970)
                lvi.SubItems[chDatumGeändert.Index].Text = dr.GetDateTime("DATEVERAENDERTAM").ToString();
            else lvi.SubItems[chDatumGeändert.Index].Text = "";
            if (!dr.IsDBNull("DATEANGELEGTAM") && dr.GetDateTime("DATEANGELEGTAM").Year > 1970)
                lvi.SubItems[chDatumAngelegt.Index].Text = dr.GetDateTime("DATEANGELEGTAM").ToString();
            else lvi.SubItems[chDatumAngelegt.Index].Text = "";
            lvi.SubItems[chStatus.Index].Text = PPS.Enumerations.TechnologieStatus.GetByID(dr.GetInt32("eSTATUS")).ToString();
            lvi.SubItems[chSuchBegriff.Index].Text = dr.GetString("ASUCHBEGRIFF");
            lvi.SubItems[chVersion.Index].Text = dr.GetInt32("Version").ToString();
            lvi.SubItems[chZeichnungsnummer.Index].Text = dr.GetString("aZeichnungsnummer");
            // The Tag holds only the int id. AktuelleTechnologie builds a new Technologie from it
            // when the row is selected.
            lvi.Tag = dr.GetInt32("TECHNOLOGIEID");
            // Unlike UpdateSuchPanel, only the value is shown, without the unit. When the unit id
            // reads as 0, the lot size text is left unset.
            if (dr.GetNullsafeInt("fpLosgroesseWE") != 0)
            {
                lvi.SubItems[chLosgröße.Index].Text = Fenvito.Format.NKSMinAnzeige(new WertEinheit(dr.GetDecimal("fpLosgroesse"),
                    Einheiten.GetEinheitByID(dr.GetInt32("fpLosgroesseWE"))).Wert);
            }
            // Null validity dates leave the subitem text untouched rather than writing an empty
            // string.
            if (dr.GetFenvitoDate("dateGueltigAb") != null)
                lvi.SubItems[chGültigAb.Index].Text = dr.GetFenvitoDate("dateGueltigAb").Date.ToShortDateString();

            if (dr.GetFenvitoDate("dateGueltigBis") != null)
                lvi.SubItems[chGültigBis.Index].Text = dr.GetFenvitoDate("dateGueltigBis").Date.ToShortDateString();

            // When the row's number equals the number from VorauswahlSetzen, that row's id is kept
            // in selectTag.
            if (dr.GetString("aTechnologieNummer") == technologienummer)
            {
                selectTag = (int)lvi.Tag;
            }

        }



        private void ucMaterial_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }

        private void cbMaterial_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            // Each checkbox handler searches first and then saves its state under the key the
            // constructor reads.
            User.Current.SetBoolValue(GetType(), "TechSuchMat", cbMaterial.Checked);
        }

        private void cbFremdleistungen_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            User.Current.SetBoolValue(GetType(), "TechSuchFL", cbFremdleistungen.Checked);
        }

        private void cbBaugruppen_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            User.Current.SetBoolValue(GetType(), "TechSuchBG", cbBaugruppen.Checked);
            // Keeps cbRekursiv usable only while the assembly search is on, as set up in the
            // constructor.
            cbRekursiv.Enabled = cbBaugruppen.Checked;
        }

        private void cbRekursiv_CheckStateChanged(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
            User.Current.SetBoolValue(GetType(), "TechSuchBGrek", cbRekursiv.Checked);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The configured toggle key moves focus between the result list and the search box.
            // Returning true consumes the key so it does not reach the focused control.
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Umschalten))
            {
                if (lvTechnologie.Focused)
                {
                    tbSuche.Focus();
                }
                else
                {
                    // When moving into a non-empty list with nothing selected, the first row is
                    // selected and focused so the keyboard has a current item.
                    if (lvTechnologie.SelectedItems.Count == 0 && lvTechnologie.Items.Count != 0)
                        lvTechnologie.SetFocusSelection(0, true);
                    lvTechnologie.Focus();
                }
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ucAG_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnenBeiAutoSuche();
        }

        private void buErwSuchEinst_Click(object sender, EventArgs e)
        {
            // The two search settings inherited from the base class are copied into the dialog,
            // then read back after it closes. They are read back however the dialog was closed.
            using (Fenvito.Base.FormErweiterteEinstellungenDialog formEinst = new Fenvito.Base.FormErweiterteEinstellungenDialog())
            {
                formEinst.SucheBeimStart = sucheBeimStart;
                formEinst.AutomatischeSuche = automatischeSuche;
                // The dialog is shown with the panel's parent as owner, or with no owner when the
                // panel has no parent.
                formEinst.ShowDialog(Parent == null || Parent == null ? null : Parent);
                sucheBeimStart = formEinst.SucheBeimStart;
                automatischeSuche = formEinst.AutomatischeSuche;
            }
        }
    }
}
