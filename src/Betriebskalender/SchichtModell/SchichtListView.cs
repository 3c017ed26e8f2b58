/*
 * Turns mouse clicks on a weekly grid into shift assignments. The row is found from the click
 * height, and the weekday column from the summed column widths. Each row's Tag holds an int[7] of
 * shift IDs, one per weekday column after the first. A left or middle click writes the current
 * shift ID, colour and label into the cell, and a right click clears it. Callers must set
 * AktSchichtID, SchichtBezeichnung and SchichtArbeitstage before clicks can assign anything.
 */
using Fenvito.Globalization;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Betriebskalender.SchichtModell
{
    /// <summary>
    /// PresentationControl  für die einzelne Schicht anzeigen
    /// </summary>
    public class SchichtListView : FenvitoListView
    {
        public SchichtListView()
        {
        }

        /// <summary>
        /// The form is told when a click changes a cell's text; while it is null, edits happen
        /// without that notice.
        /// </summary>
        public void SetEmbeddingForm(SchichtModellFormular form)
        {
            embeddingForm = form;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Returning here also skips base.OnMouseDown, so a read-only grid ignores presses
            // entirely.
            if (!bearbeiten)
            {
                return;
            }

            // A current shift ID of zero blocks every click with a notice, before any row lookup.
            if (aktSchichtID == 0)
            {
                FenvitoEvents.Notification(Sprachtools.Translate("Legen Sie bitte zuerst einen Betriebskalender an!"));
                return;
            }
            int ipos = 0;
            mausClick = true;
            int aktXpos = 0, aktYpos = 0;

            Point coordinates = PointToClient(Cursor.Position);
            aktXpos = coordinates.X;
            aktYpos = PointToClient(Cursor.Position).Y;

            ListViewItem aktListViewItem;

            // The fixed x of 6 picks the row by height alone, wherever along the row the click
            // landed.
            aktListViewItem = GetItemAt(6, aktYpos);

            if (aktListViewItem != null)
            {
                if (aktListViewItem.Tag != null)
                {
                    // The Tag array itself is reused, so the writes below change the row's stored
                    // IDs directly.
                    arraySchichtID = (int[])aktListViewItem.Tag;
                }
                else
                {
                    // A row without a Tag starts with seven zeros.
                    arraySchichtID = new int[7];
                }
                foreach (ColumnHeader aktColumn in Columns)
                {

                    // With widths 100, 80, 80 and a click at X=150, ipos becomes 100 and then 180,
                    // so column index 1 matches and array slot 0 is used.
                    ipos = ipos + aktColumn.Width;
                    if (ipos > aktXpos)
                    {
                        // Column 0 is not a weekday slot, so clicks there change nothing.
                        if (aktColumn.Index == 0)
                        {
                            break;
                        }

                        // linker Mausbutton oder mittlerer Button (einfärben)
                        if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
                        {
                            // A false entry refuses the cell and returns without storing the Tag
                            // or calling the base handler.
                            if (schichtArbeitstage[aktColumn.Index - 1] == false)
                            {
                                FenvitoEvents.Notification(Sprachtools.Translate("Diese Schicht für den ausgewählten Wochentag nicht gültig!"));
                                return;
                            }
                            arraySchichtID[aktColumn.Index -1] = aktSchichtID;
                            aktListViewItem.SubItems[aktColumn.Index].BackColor = Color.PeachPuff;
                            // The text is compared before it is overwritten, so only a real change
                            // marks the model modified.
                            if (embeddingForm != null)
                                if (aktListViewItem.SubItems[aktColumn.Index].Text != schichtBezeichnung.ToString())
                                    embeddingForm.SetSchichtmodellModified();
                            aktListViewItem.SubItems[aktColumn.Index].Text = schichtBezeichnung.ToString();
                            break;
                        }

                            // rechter Mausbutton (Farbe entfernen)
                        else
                        {
                            // A cleared slot holds -1, unlike the zero in a freshly created array.
                            arraySchichtID[aktColumn.Index - 1] = -1;
                            aktListViewItem.SubItems[aktColumn.Index].BackColor = Color.White;
                            if (embeddingForm != null)
                                if (aktListViewItem.SubItems[aktColumn.Index].Text != "")
                                    embeddingForm.SetSchichtmodellModified();
                            aktListViewItem.SubItems[aktColumn.Index].Text = "";
                            break;
                        }
                    }
                }
                // This runs even when the click lies past the last column and nothing changed.
                aktListViewItem.Tag = arraySchichtID;
                schichtListViewItem = aktListViewItem;
            }
            base.OnMouseDown(e);
        }

        public new char SchichtBezeichnung
        {
            get { return schichtBezeichnung; }
            set { schichtBezeichnung = value; }
        }

        public new int[] ArraySchichtID
        {
            get { return arraySchichtID; }
            set { arraySchichtID = value; }
        }
        public new int AktSchichtID
        {
            get { return aktSchichtID; }
            set { aktSchichtID = value; }
        }
        public bool[] SchichtArbeitstage
        {
            get {return schichtArbeitstage;}
            set { schichtArbeitstage = value; }
        }

        public ListViewItem SchichtListViewItem
        {
            get { return schichtListViewItem; }
        }

        public SchichtListView AktSchichtListView
        {
            get { return this; }
        }

        public bool Bearbeiten
        {
            get { return bearbeiten; }
            set { bearbeiten = value; }
        }
        public bool MausClick
        {
            get { return mausClick; }
            set { mausClick = value; }
        }
        char schichtBezeichnung;
        bool mausClick = false;
        SchichtModellFormular embeddingForm;
        int[] arraySchichtID = new int[7];
        int aktSchichtID=0;
        /// <summary>
        /// All entries start false, so every weekday is refused until this array is assigned.
        /// </summary>
        bool[] schichtArbeitstage = new bool[7];
        bool bearbeiten = true;
        ListViewItem schichtListViewItem;

    }
}
