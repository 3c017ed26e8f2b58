/*
 * Lets the user line up Ablage periods around the operation periods of a set of schedule
 * assignments, then saves the result. The constructor sorts the assignments by start time and
 * builds one list row for each assignment with a machine or Ablage. It also adds a filler row for
 * each gap, then clips, splits or merges the editable Ablage rows against the rest. The list, the
 * two date pickers and the Ablage box then edit whichever row is selected, and each row keeps its
 * data in Tag fields. Closing with OK deletes, copies and saves assignments in one transaction,
 * while any other close reloads the assignments shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Its working state lives mostly in the list rows rather than in fields. The constructor fills
    /// them, the event handlers edit the selected row, and OnClosing writes them to the database.
    /// </summary>
    public class LeitstandEFLagerAngleichenDialog : FenvitoDialog
    {
        #region Members

        private GroupBox gb;
        /// <summary>
        /// Row conventions: row Tag is the row's LEFzuordnung or null for gap and split rows. The
        /// von/bis subitem Tags hold UTC DateTimes, while the texts show local time. The Pos
        /// subitem Tag is the assignment a new Ablage assignment is copied from. The Arbeitsgang
        /// subitem Tag is a bool, true for Ablage rows whose Ablage can be picked. The Zuordnung
        /// subitem Tag is the chosen LEFablage or null.
        /// </summary>
        private FenvitoListView lv;
        private ColumnHeader chArbeitsgang;
        private ColumnHeader chZuordnung;
        private ColumnHeader chZeitraumVon;
        private ColumnHeader chZeitraumBis;
        private ColumnHeader chPos;
        private FenvitoDateTimePicker dtBis;
        private FenvitoDateTimePicker dtVon;
        private Label label2;
        private Label label1;

        /// <summary>
        /// The constructor's input sorted by start time. It is read only while the rows are built.
        /// </summary>
        private List<LEFzuordnung> lefzListe;
        /// <summary>
        /// Loaded once and used for the Ablage box and for the Ablage names shown in the Zuordnung
        /// column.
        /// </summary>
        private LEFablageCollection colAblagen;
        private LEFmaschineCollection colMaschinen;
        private Label label3;
        private FenvitoComboBox cobAblagen;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Assignments whose rows the overlap pass removed. On OK they are deleted before anything
        /// is saved; on any other close they are left untouched.
        /// </summary>
        private List<LEFzuordnung> löschListe = new List<LEFzuordnung>();
        /// <summary>
        /// Stays false until the first list selection has filled the controls.
        /// lv_SelectedIndexChanged also clears it while it sets the Ablage box itself, so those
        /// programmatic changes are not written back into the row.
        /// </summary>
        private bool cobAblagen_SelectedIndexChanged_Enabled = false;

        #endregion        

        #region Konstruktoren

        public LeitstandEFLagerAngleichenDialog(IList<LEFzuordnung> zuordnungen)
        {
            // Gap detection and the predecessor chain below both rely on this ascending start
            // order.
            lefzListe = LEFzuordnung.QuickSort(zuordnungen, LEFsortierung.STARTZEIT);
            // End time of the last listed row. MinValue means no row yet, so the first assignment
            // never gets a gap row in front of it.
            DateTime merker = DateTime.MinValue;

            this.InitializeComponent();

            // Without a current user the constructor stops once the controls exist, leaving the
            // list and the Ablage box empty.
            if (Benutzerverwaltung.User.Current == null)
                return;

            // The title suffix comes from the first element of the unsorted input, not the sorted
            // list. It uses BelegeString when WaWiAngebotPositionID is positive, otherwise the
            // order number.
            if (zuordnungen.Count > 0)
            {
                if (zuordnungen[0].WaWiAngebotPositionID > 0)
                    this.Text = this.Text + " - " + zuordnungen[0].BelegeString;
                else
                    this.Text = this.Text + " - " + zuordnungen[0].FertigungsauftragVolleNummer; 
            }
            

            colAblagen = new LEFablageCollection();
            colAblagen.LadeEinträge();
            
            colMaschinen = new LEFmaschineCollection();
            colMaschinen.LadeEinträge();


            List<LEFablage> ablagen = new List<LEFablage>();
            List<ListViewItem> insertList = new List<ListViewItem>();
            LEFzuordnung vorgabgängerLEFz = null;

            // Only LAGER Ablagen are offered for selection. The box lists them by name.
            foreach (LEFablage abl in colAblagen)
                if (abl.LEFablageTyp == LEFablageTyp.LAGER)
                    ablagen.Add(abl);

            ablagen = QuickSortByName(ablagen);
            cobAblagen.Items.AddRange(ablagen.ToArray());


            // Types follow the designer's column order: von, bis, Pos., Arbeitsgang, Zuordnung.
            this.lv.SetColumnTypes
                        (
                            new FenvitoColumnTypes[]
                            {
									FenvitoColumnTypes.FenvitoDateTime,
									FenvitoColumnTypes.FenvitoDateTime,
									FenvitoColumnTypes.FenvitoNumeric,
									FenvitoColumnTypes.FenvitoText,
									FenvitoColumnTypes.FenvitoText,
                            }
                        );

            if (this.HandBuchTyp != WindowsControlLibrary.HandBuchTyp.Handbuch_Lageranpassung)
                this.HandBuchTyp = WindowsControlLibrary.HandBuchTyp.Handbuch_Lageranpassung;

            foreach (LEFzuordnung zuo in lefzListe)
            {
                // Assignments with neither a positive machine ID nor a positive Ablage ID get no
                // row and do not move merker or the predecessor.
                if (zuo.LefMaschineID > 0 || zuo.LefAblageID > 0)
                {
                    // For example, if the previous row ends at 10:00 and this one starts at 11:00,
                    // a row for 10:00–11:00 is added. It has no assignment and no Ablage, but is
                    // marked as an Ablage row, and its Pos Tag names the previous assignment as
                    // the copy source.
                    if (merker > DateTime.MinValue && merker < zuo.StartZeitUTC)
                    {
                        ListViewItem viewItem = new ListViewItem(new String[lv.Columns.Count]);

                        viewItem.Tag                                         = null;
                        viewItem.SubItems[chZeitraumVon.Index].Text          = merker.ToLocalTime().ToString();
                        viewItem.SubItems[chZeitraumBis.Index].Text          = zuo.StartZeitUTC.ToLocalTime().ToString();
                        viewItem.SubItems[chZeitraumVon.Index].Tag           = merker;                                     // zum Sortieren der Liste
                        viewItem.SubItems[chZeitraumBis.Index].Tag           = zuo.StartZeitUTC;                           // zum Sortieren der Liste
                        viewItem.SubItems[chPos.Index].Text                  = "";
                        viewItem.SubItems[chPos.Index].Tag                   = vorgabgängerLEFz;
                        viewItem.SubItems[chArbeitsgang.Index].Text          = "";
                        viewItem.SubItems[chZuordnung.Index].Tag             = null;
                        viewItem.SubItems[chArbeitsgang.Index].Tag           = true;                                       // kann nicht in Kombobox bearbeitet werden 
                        viewItem.BackColor                                   = ZeichenObjektCollection.colorEvenLager;

                        merker = zuo.StartZeitUTC;
                        insertList.Add(viewItem);
                    }

                    // Every listed assignment starts as a fixed operation row with no Ablage. The
                    // Ablage checks below may turn it into an Ablage row.
                    ListViewItem insertItem = new ListViewItem(new String[lv.Columns.Count]);
                    
                    insertItem.Tag                                      = zuo;
                    insertItem.SubItems[chZeitraumVon.Index].Text       = zuo.StartZeitUTC.ToLocalTime().ToString();
                    insertItem.SubItems[chZeitraumBis.Index].Text       = zuo.EndeZeitUTC.ToLocalTime().ToString();
                    insertItem.SubItems[chZeitraumVon.Index].Tag        = zuo.StartZeitUTC;
                    insertItem.SubItems[chZeitraumBis.Index].Tag        = zuo.EndeZeitUTC;
                    insertItem.SubItems[chPos.Index].Text               = zuo.PositionAGinFA;
                    insertItem.SubItems[chPos.Index].Tag                = vorgabgängerLEFz;
                    insertItem.SubItems[chArbeitsgang.Index].Text       = zuo.BezeichnungArbeitsgang;
                    insertItem.SubItems[chZuordnung.Index].Tag          = null;
                    insertItem.SubItems[chArbeitsgang.Index].Tag        = false;
                    
                    // The first machine with a matching ID supplies the name. If none matches, the
                    // cell stays empty.
                    if (zuo.LefMaschineID > 0)
                    {
                        foreach (LEFmaschine maschine in colMaschinen)
                        {
                            if (maschine.ID == zuo.LefMaschineID)
                            {
                                insertItem.SubItems[chZuordnung.Index].Text = maschine.MaschBez;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The matching Ablage's type decides the row colour and whether the row
                        // becomes editable. Fremdleister and Spedition rows stay fixed, and
                        // Spedition rows hide position and operation text.
                        foreach (LEFablage ablageO in colAblagen)
                        {
                            if (ablageO.ID == zuo.LefAblageID)
                            {
                                insertItem.SubItems[chZuordnung.Index].Text = ablageO.Bezeichnung;

                                if (ablageO.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                                {
                                    insertItem.BackColor = ZeichenObjektCollection.colorEvenFL;
                                    break;
                                }
                                else if (ablageO.LEFablageTyp == LEFablageTyp.SPEDITION)
                                {
                                    insertItem.BackColor = ZeichenObjektCollection.colorEvenSped;
                                    insertItem.SubItems[chPos.Index].Text = "";
                                    insertItem.SubItems[chArbeitsgang.Index].Text = "";
                                    break;
                                }
                                else if (ablageO.LEFablageTyp != LEFablageTyp.LAGER)
                                    break;

                                // A LAGER assignment becomes an Ablage row with its own Ablage
                                // preselected, so it takes part in the overlap pass as an assigned
                                // row.
                                insertItem.BackColor = ZeichenObjektCollection.colorEvenLager;
                                insertItem.SubItems[chZuordnung.Index].Tag = ablageO;
                                insertItem.SubItems[chArbeitsgang.Index].Tag = true;
                                insertItem.SubItems[chPos.Index].Text = "";
                                insertItem.SubItems[chArbeitsgang.Index].Text = "";
                                break;
                            }
                        }
                    }
                    insertList.Add(insertItem);
                    // The next gap row starts where this row ends, and this assignment becomes the
                    // copy source for the rows that follow.
                    merker = zuo.EndeZeitUTC;
                    vorgabgängerLEFz = zuo;
                }
            }
            // Overlap pass: only Ablage rows (Arbeitsgang Tag true) are changed, and fixed
            // operation rows never move. Count is re-read on every pass, so split rows appended
            // below are checked too.
            for (int i = 0; i < insertList.Count; i++)
            {
                for (int j = 0; j < insertList.Count; j++)
                {
                    if (i != j &&                                                                                       // nicht mit sich selbst vergleichen
                        (bool)insertList[i].SubItems[chArbeitsgang.Index].Tag)                                          // Es geht nur um überlagerung der Arbeitsgänge
                    {
                        if ((bool)insertList[j].SubItems[chArbeitsgang.Index].Tag)
                        {
                            // A row with no Ablage chosen that touches or overlaps another Ablage
                            // row is merged into it. For example, a gap 08:00–10:00 next to a
                            // LAGER row 10:00–12:00 gives 08:00–12:00 on the LAGER row. Two rows
                            // that both have an Ablage are left as they are.
                            if (insertList[i].SubItems[chZuordnung.Index].Tag == null &&                                        // noch nciht zugeordnet
                                (((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag <= (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag && (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag >= (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag) ||      // überlappend
                                 ((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag <= (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag && (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag >= (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag)))
                            {
                                if ((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag <= (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag)
                                {
                                    insertList[j].SubItems[chZeitraumVon.Index].Text = ((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag).ToLocalTime().ToString();
                                    insertList[j].SubItems[chZeitraumVon.Index].Tag = (DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag;
                                }
                                if ((DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag >= (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag)
                                {
                                    insertList[j].SubItems[chZeitraumBis.Index].Text = ((DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag).ToLocalTime().ToString();
                                    insertList[j].SubItems[chZeitraumBis.Index].Tag = (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag;
                                }
                                // The merged row keeps its own copy source when it has one.
                                if (insertList[j].SubItems[chPos.Index].Tag == null)
                                    insertList[j].SubItems[chPos.Index].Tag = insertList[i].SubItems[chPos.Index].Tag;

                                // The absorbed row's own assignment, if any, is queued for
                                // deletion.
                                if (insertList[i].Tag != null)
                                    löschListe.Add((LEFzuordnung)insertList[i].Tag);
                                
                                // After RemoveAt(i) every later index shifts down by one.
                                // Decrementing i re-examines the row that moved into slot i, and
                                // the inner loop ends because row i no longer exists.
                                insertList.RemoveAt(i);
                                i--;
                                break;
                            }
                        }
                        else if ((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag >= (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag && (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag <= (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag)
                        {
                            // Row i lies wholly inside operation row j, equal ranges included. For
                            // example, 10:30–11:30 inside 10:00–12:00 is removed and its
                            // assignment, if any, queued for deletion.
                            if (insertList[i].Tag != null)
                                löschListe.Add((LEFzuordnung)insertList[i].Tag);

                            insertList.RemoveAt(i);
                            i--;
                            break;
                        }
                        else if ((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag <= (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag && (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag >= (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag)
                        {
                            // Row i spans the whole operation j, so it is split around it. For
                            // example, Ablage 09:00–14:00 around operation 10:00–12:00 becomes
                            // 09:00–10:00 plus a new row 12:00–14:00 with the same Ablage.
                            ListViewItem trenneItem = new ListViewItem(new String[lv.Columns.Count]);

                            trenneItem.Tag                                      = null;
                            trenneItem.SubItems[chZeitraumVon.Index].Text       = ((DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag).ToLocalTime().ToString();
                            trenneItem.SubItems[chZeitraumBis.Index].Text       = ((DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag).ToLocalTime().ToString();
                            trenneItem.SubItems[chZeitraumVon.Index].Tag        = (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag;
                            trenneItem.SubItems[chZeitraumBis.Index].Tag        = (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag;
                            trenneItem.SubItems[chPos.Index].Text               = "";
                            // The new row's copy source is row i's own assignment, which is null
                            // when row i is a gap row.
                            trenneItem.SubItems[chPos.Index].Tag                = insertList[i].Tag;
                            trenneItem.SubItems[chArbeitsgang.Index].Text       = "";
                            trenneItem.SubItems[chZuordnung.Index].Tag          = insertList[i].SubItems[chZuordnung.Index].Tag;
                            trenneItem.SubItems[chArbeitsgang.Index].Tag        = true;
                            trenneItem.BackColor                                = ZeichenObjektCollection.colorEvenLager;

                            // Appended at the end, so the outer loop checks it later against every
                            // other row.
                            insertList.Add(trenneItem);

                            insertList[i].SubItems[chZeitraumBis.Index].Text    = ((DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag).ToLocalTime().ToString();
                            insertList[i].SubItems[chZeitraumBis.Index].Tag     = (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag;
                        }
                        else if ((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag >= (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag &&         // rechts überlappend
                                 (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag >= (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag &&
                                 (DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag < (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag)
                        {
                            // Right overlap: for example, Ablage 11:00–14:00 against operation
                            // 10:00–12:00 becomes 12:00–14:00. A row that only touches the
                            // operation's end is unchanged.
                            insertList[i].SubItems[chZeitraumVon.Index].Text     = ((DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag).ToLocalTime().ToString();
                            insertList[i].SubItems[chZeitraumVon.Index].Tag      = (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag;
                        }
                        else if ((DateTime)insertList[i].SubItems[chZeitraumVon.Index].Tag <= (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag &&         // links überlappend
                                 (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag <= (DateTime)insertList[j].SubItems[chZeitraumBis.Index].Tag &&
                                 (DateTime)insertList[i].SubItems[chZeitraumBis.Index].Tag > (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag)
                        {
                            // Left overlap: for example, Ablage 09:00–11:00 against operation
                            // 10:00–12:00 becomes 09:00–10:00.
                            insertList[i].SubItems[chZeitraumBis.Index].Text    = ((DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag).ToLocalTime().ToString();
                            insertList[i].SubItems[chZeitraumBis.Index].Tag     = (DateTime)insertList[j].SubItems[chZeitraumVon.Index].Tag;
                        }
                    }
                }
            }
            lv.Items.AddRange(insertList.ToArray());
            // The list is shown by start time, whatever order the pass left insertList in.
            lv.SortBy(chZeitraumVon, true);
        }

        #endregion

        #region Method

        /// <summary>
        /// Three-way quicksort on Bezeichnung that returns a new list, or the input itself when it
        /// has fewer than two entries. Each partition keeps input order, so equal names stay in
        /// their original order.
        /// </summary>
        private List<LEFablage> QuickSortByName(List<LEFablage> unsorted)
        {
            if (unsorted.Count < 2)
                return unsorted;

            // The pivot is the middle element's name. For example, with 5 entries, 5 >> 1 = 2
            // picks the third.
            string vergleich = unsorted[unsorted.Count >> 1].Bezeichnung;
            List<LEFablage> smaller = new List<LEFablage>();
            List<LEFablage> bigger = new List<LEFablage>();
            List<LEFablage> listMitte = new List<LEFablage>();

            int compare;

            foreach (LEFablage abl in unsorted)
            {
                // string.Compare uses the current culture, so the order follows that culture's
                // collation.
                compare = string.Compare(abl.Bezeichnung, vergleich);   // <0 links, 0:= Mitte, >0 rechts
                if (compare < 0)
                    smaller.Add(abl);
                else if (compare > 0)
                    bigger.Add(abl);
                else
                    listMitte.Add(abl);
            }

            // Partitions of one entry are already sorted and skip recursion.
            if (smaller.Count > 1)
                smaller = QuickSortByName(smaller);

            smaller.AddRange(listMitte);

            if (bigger.Count > 1)
                bigger = QuickSortByName(bigger);

            smaller.AddRange(bigger);
            return smaller;
        }

        #endregion

        #region Events
        #region Form
        /// <summary>
        /// Writes the Ablage picked in the box into the selected row. Clearing the box removes the
        /// row's Ablage, and OnClosing then does not save a new row or deletes the row's existing
        /// assignment.
        /// </summary>
        private void cobAblagen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes made while the selection is being loaded, changes while the box is
            // locked, and changes when no row is selected.
            if (!cobAblagen_SelectedIndexChanged_Enabled || cobAblagen.Protected || lv.SelectedItems.Count == 0)
                return;

            if (cobAblagen.SelectedItem == null)
            {
                lv.SelectedItems[0].SubItems[chZuordnung.Index].Tag = null;
                lv.SelectedItems[0].SubItems[chZuordnung.Index].Text = "";
                return;
            }

            lv.SelectedItems[0].SubItems[chZuordnung.Index].Tag = (LEFablage)cobAblagen.SelectedItem;
            lv.SelectedItems[0].SubItems[chZuordnung.Index].Text = ((LEFablage)cobAblagen.SelectedItem).Bezeichnung;
        }

        /// <summary>
        /// Loads the selected row into the pickers and the Ablage box. With no selection, all three
        /// are locked and cleared.
        /// </summary>
        private void lv_SelectedIndexChanged(object sender, EventArgs e)
        {
            cobAblagen_SelectedIndexChanged_Enabled = false;
            if (lv.SelectedItems.Count == 0)
            {
                cobAblagen.Protected = true;
                dtVon.Protected = true;
                dtBis.Protected = true;
                dtVon.FenvitoValue = null;
                dtBis.FenvitoValue = null;
                cobAblagen.SelectedIndex = -1;
            }
            else
            {
                // Row Tags hold UTC, while the pickers show local time.
                dtVon.Value = ((DateTime)lv.SelectedItems[0].SubItems[chZeitraumVon.Index].Tag).ToLocalTime();
                dtBis.Value = ((DateTime)lv.SelectedItems[0].SubItems[chZeitraumBis.Index].Tag).ToLocalTime();
                dtVon.Protected = false;
                dtBis.Protected = false;
                // Only Ablage rows allow choosing an Ablage. A null Tag leaves the box without a
                // selection.
                if ((bool)lv.SelectedItems[0].SubItems[chArbeitsgang.Index].Tag)
                {
                    cobAblagen.Protected = false;
                    cobAblagen.SelectedItem = (LEFablage)lv.SelectedItems[0].SubItems[chZuordnung.Index].Tag;
                }
                else
                {
                    cobAblagen.Protected = true;
                    cobAblagen.SelectedIndex = -1;
                }
            }
            // From here on, user changes in the Ablage box are written back to the row.
            cobAblagen_SelectedIndexChanged_Enabled = true;
        }


        /// <summary>
        /// Normalizes the start picker and stores it in the selected row, keeping von at least one
        /// minute before bis and within the planning range.
        /// </summary>
        private void dtVon_Leave(object sender, EventArgs e)
        {
            if (dtVon.Protected || lv.SelectedItems.Count == 0)
                return;

            // An emptied picker falls back to one minute before bis.
            if(dtVon.FenvitoValue == null)
                dtVon.Value = dtBis.Value.AddMinutes(-1);

            // Clamps to the planning range. For example, a start at MAXDATE becomes MAXDATE minus
            // one minute, leaving room for bis.
            if (dtVon.Value < LeitstandEF.MINDATE)
                dtVon.Value = LeitstandEF.MINDATE;

            if (dtVon.Value.AddMinutes(1) > LeitstandEF.MAXDATE)
                dtVon.Value = LeitstandEF.MAXDATE.AddMinutes(-1);

            // An end before the new start is pushed to start plus one minute. Only the picker
            // changes here, not the row's bis Tag.
            if (dtBis.Value < dtVon.Value)
                dtBis.Value = dtVon.Value.AddMinutes(1);

            DateTime utc = dtVon.Value.ToUniversalTime();
            // Only fixed rows with an assignment push the time into the assignment itself. Ablage
            // rows keep it in the Tag until OK.
            if ((bool)lv.SelectedItems[0].SubItems[chArbeitsgang.Index].Tag == false && lv.SelectedItems[0].Tag != null)
            {
                if (((LEFzuordnung)lv.SelectedItems[0].Tag).StartZeitUTC != utc)
                {
                    ((LEFzuordnung)lv.SelectedItems[0].Tag).SetStartZeitUTCfallsMöglich(utc);
                    // The assignment may refuse or adjust the start, so its actual value is read
                    // back and shown.
                    utc = ((LEFzuordnung)lv.SelectedItems[0].Tag).StartZeitUTC;
                    dtVon.Value = utc.ToLocalTime();
                }
            }
            lv.SelectedItems[0].SubItems[chZeitraumVon.Index].Tag = utc;
            lv.SelectedItems[0].SubItems[chZeitraumVon.Index].Text = dtVon.Value.ToString();
        }

        /// <summary>
        /// Mirrors dtVon_Leave for the end time. If bis falls before von, von is moved to one
        /// minute before it.
        /// </summary>
        private void dtBis_Leave(object sender, EventArgs e)
        {
            if (dtBis.Protected || lv.SelectedItems.Count == 0)
                return;

            // An emptied picker falls back to one minute after von.
            if (dtBis.FenvitoValue == null)
                dtBis.Value = dtVon.Value.AddMinutes(1);

            if (dtBis.Value > LeitstandEF.MAXDATE)
                dtBis.Value = LeitstandEF.MAXDATE;

            if (dtBis.Value.AddMinutes(1) < LeitstandEF.MINDATE)
                dtBis.Value = LeitstandEF.MINDATE.AddMinutes(1);

            if (dtBis.Value < dtVon.Value)
                dtVon.Value = dtBis.Value.AddMinutes(-1);

            DateTime utc = dtBis.Value.ToUniversalTime();
            // As with the start, only fixed rows with an assignment change it directly, and the
            // value the assignment accepts is read back.
            if ((bool)lv.SelectedItems[0].SubItems[chArbeitsgang.Index].Tag == false && lv.SelectedItems[0].Tag != null)
            {
                if (((LEFzuordnung)lv.SelectedItems[0].Tag).EndeZeitUTC != utc)
                {
                    ((LEFzuordnung)lv.SelectedItems[0].Tag).SetEndeZeitUTCfallsMöglich(utc);
                    utc = ((LEFzuordnung)lv.SelectedItems[0].Tag).EndeZeitUTC;
                    dtBis.Value = utc.ToLocalTime();
                }
            }
            lv.SelectedItems[0].SubItems[chZeitraumBis.Index].Tag = utc;
            lv.SelectedItems[0].SubItems[chZeitraumBis.Index].Text = dtBis.Value.ToString();
        }

        /// <summary>
        /// OK commits every row in one transaction. Any other result discards the changes made to
        /// assignments through the pickers.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // Deletes and saves share one transaction. Any exception rolls everything back,
                // the error is shown and the dialog stays open.
                User.Current.Datenbankverbindung.BeginTransaction();

                try
                {
                    // Deletions of absorbed rows come first, before any row is saved.
                    foreach(LEFzuordnung lefzuordnung in löschListe)
                        lefzuordnung.Delete();

                    foreach (ListViewItem item in lv.Items)
                    {
                        // Ablage rows are persisted from their Tags. Fixed rows only save their
                        // assignment, whose times the Leave handlers may already have changed.
                        if ((bool)item.SubItems[chArbeitsgang.Index].Tag == true)
                        {
                            LEFablage ablage = (LEFablage)item.SubItems[chZuordnung.Index].Tag;

                            // A gap or split row is stored only when both an Ablage and a copy
                            // source exist. Otherwise it is dropped without a trace.
                            if (item.Tag == null)
                            {
                                if (ablage != null && item.SubItems[chPos.Index].Tag != null)
                                {
                                    // The new assignment is a storage copy of the source for the
                                    // chosen Ablage, given the row's edited period.
                                    LEFzuordnung insertLEFzuor = ((LEFzuordnung)item.SubItems[chPos.Index].Tag).KopieFürLagerErzeugen(ablage.ID);
                                    insertLEFzuor.SetStartUndEndeUTC((DateTime)item.SubItems[chZeitraumVon.Index].Tag, (DateTime)item.SubItems[chZeitraumBis.Index].Tag);
                                    insertLEFzuor.Save();
                                }
                            }
                            else if(item.Tag is LEFzuordnung)
                            {
                                LEFzuordnung cLEFzuordnung = (LEFzuordnung)item.Tag;

                                // For an existing Ablage assignment, a cleared Ablage deletes it.
                                // Otherwise the row's period is written to it and it is saved.
                                if (cLEFzuordnung.LefAblageID != 0)
                                {
                                    if (ablage == null)
                                        cLEFzuordnung.Delete();
                                    else
                                    {
                                        cLEFzuordnung.SetStartUndEndeUTC((DateTime)item.SubItems[chZeitraumVon.Index].Tag, (DateTime)item.SubItems[chZeitraumBis.Index].Tag);
                                        cLEFzuordnung.Save();
                                    }
                                }
                            }
                        }
                        else
                            if(item.Tag != null && item.Tag is LEFzuordnung)
                                ((LEFzuordnung)item.Tag).Save();
                    }
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // Undoes the deletions and saves already made in this transaction.
                    User.Current.Datenbankverbindung.Rollback();
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Cancelling keeps the dialog open so the user can correct the rows and retry.
                    e.Cancel = true;
                }
            }
            else
            {
                // Reloading undoes start and end times set through the Leave handlers. The queued
                // deletions are simply dropped.
                foreach (ListViewItem item in lv.Items)
                {
                    if (item.Tag != null && item.Tag is LEFzuordnung)
                        ((LEFzuordnung)item.Tag).Reload();
                }
            }
        }

        #endregion
        #endregion

        #region Disposing

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            // Runs in both disposing and finalizer paths, so the base dialog always releases its
            // own resources.
            base.Dispose( disposing );
        }

        #region Vom Komponent-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert 
        /// werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cobAblagen = new WindowsControlLibrary.FenvitoComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtBis = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.dtVon = new WindowsControlLibrary.FenvitoDateTimePicker();
            this.lv = new WindowsControlLibrary.FenvitoListView();
            this.chZeitraumVon = new System.Windows.Forms.ColumnHeader();
            this.chZeitraumBis = new System.Windows.Forms.ColumnHeader();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
            this.chZuordnung = new System.Windows.Forms.ColumnHeader();
            this.gb.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb
            // 
            this.gb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gb.Controls.Add(this.label3);
            this.gb.Controls.Add(this.cobAblagen);
            this.gb.Controls.Add(this.label2);
            this.gb.Controls.Add(this.label1);
            this.gb.Controls.Add(this.dtBis);
            this.gb.Controls.Add(this.dtVon);
            this.gb.Controls.Add(this.lv);
            this.gb.Location = new System.Drawing.Point(2, 0);
            this.gb.Name = "gb";
            this.gb.Size = new System.Drawing.Size(665, 292);
            this.gb.TabIndex = 1001;
            this.gb.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(376, 262);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 15);
            this.label3.TabIndex = 7;
            this.label3.Text = "Ablage";
            // 
            // cobAblagen
            // 
            this.cobAblagen.BackColor = System.Drawing.Color.Beige;
            this.cobAblagen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobAblagen.FormattingEnabled = true;
            this.cobAblagen.Location = new System.Drawing.Point(432, 259);
            this.cobAblagen.Name = "cobAblagen";
            this.cobAblagen.Protected = true;
            this.cobAblagen.Size = new System.Drawing.Size(224, 23);
            this.cobAblagen.TabIndex = 6;
            this.cobAblagen.TabStop = false;
            this.cobAblagen.SelectedIndexChanged += new System.EventHandler(this.cobAblagen_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(192, 263);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 15);
            this.label2.TabIndex = 5;
            this.label2.Text = "bis";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 263);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 15);
            this.label1.TabIndex = 4;
            this.label1.Text = "von";
            // 
            // dtBis
            // 
            this.dtBis.Algorithmus = 0;
            this.dtBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtBis.LeftAllign = false;
            this.dtBis.Location = new System.Drawing.Point(228, 260);
            this.dtBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtBis.Name = "dtBis";
            this.dtBis.Protected = true;
            this.dtBis.Size = new System.Drawing.Size(136, 20);
            this.dtBis.TabIndex = 2;
            this.dtBis.TabStop = false;
            this.dtBis.TopAllign = false;
            this.dtBis.Leave += new System.EventHandler(this.dtBis_Leave);
            // 
            // dtVon
            // 
            this.dtVon.Algorithmus = 0;
            this.dtVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dtVon.LeftAllign = false;
            this.dtVon.Location = new System.Drawing.Point(44, 260);
            this.dtVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dtVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtVon.Name = "dtVon";
            this.dtVon.Protected = true;
            this.dtVon.Size = new System.Drawing.Size(136, 20);
            this.dtVon.TabIndex = 1;
            this.dtVon.TabStop = false;
            this.dtVon.TopAllign = false;
            this.dtVon.Leave += new System.EventHandler(this.dtVon_Leave);
            // 
            // lv
            // 
            this.lv.AllowColumnReorder = true;
            this.lv.BackColor = System.Drawing.SystemColors.Window;
            this.lv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chZeitraumVon,
            this.chZeitraumBis,
            this.chPos,
            this.chArbeitsgang,
            this.chZuordnung});
            this.lv.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lv.FullRowSelect = true;
            this.lv.GridLines = true;
            this.lv.HideSelection = false;
            this.lv.Location = new System.Drawing.Point(8, 16);
            this.lv.Name = "lv";
            this.lv.Protected = false;
            this.lv.Size = new System.Drawing.Size(648, 232);
            this.lv.TabIndex = 0;
            this.lv.UseCompatibleStateImageBehavior = false;
            this.lv.View = System.Windows.Forms.View.Details;
            this.lv.SelectedIndexChanged += new System.EventHandler(this.lv_SelectedIndexChanged);
            // 
            // chZeitraumVon
            // 
            this.chZeitraumVon.Text = "von";
            this.chZeitraumVon.Width = 96;
            // 
            // chZeitraumBis
            // 
            this.chZeitraumBis.Text = "bis";
            this.chZeitraumBis.Width = 96;
            // 
            // chPos
            // 
            this.chPos.Text = "Pos.";
            this.chPos.Width = 61;
            // 
            // chArbeitsgang
            // 
            this.chArbeitsgang.Text = "Arbeitsgang";
            this.chArbeitsgang.Width = 166;
            // 
            // chZuordnung
            // 
            this.chZuordnung.Text = "Zuordnung";
            this.chZuordnung.Width = 198;
            // 
            // LeitstandEFLagerAngleichenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(669, 333);
            this.Controls.Add(this.gb);
            this.Name = "LeitstandEFLagerAngleichenDialog";
            this.Text = "Lagerzeiten ausrichten";
            this.Controls.SetChildIndex(this.gb, 0);
            this.gb.ResumeLayout(false);
            this.gb.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion     
    }
}
