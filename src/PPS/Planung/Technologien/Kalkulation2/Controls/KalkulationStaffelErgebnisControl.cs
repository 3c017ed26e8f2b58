/*
 * Lists the quantity breaks of a calculation in a detail list, one row per break sorted by the
 * numeric value of its starting quantity. Each row shows the break's material, labour, machine and
 * outsourcing costs, its cost price with surcharges and that cost price per piece. The constructor
 * builds the columns through Spalte, Init clears the list and refills it from the calculation's
 * collection, and Clear only empties it. Each row's Tag holds its KalkMengenStaffel, so callers of
 * ActiveListView can get the break back from a selected row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// The quantity breaks of a calculation, one row each in ascending order of MengeAb with the
    /// break's costs (with surcharges) in total and per piece; the row's Tag is its KalkMengenStaffel.
    /// </summary>
    public class KalkulationStaffelErgebnisControl : UserControl
    {
        private readonly FenvitoListView lvStaffeln = new FenvitoListView();
        /// <summary>
        /// The headers are kept as fields so that Init can write each value to the sub-item at its
        /// column's Index instead of at a fixed position.
        /// </summary>
        private readonly ColumnHeader chMengeAb = new ColumnHeader();
        private readonly ColumnHeader chMaterial = new ColumnHeader();
        private readonly ColumnHeader chLohn = new ColumnHeader();
        private readonly ColumnHeader chMaschine = new ColumnHeader();
        private readonly ColumnHeader chFremdleistung = new ColumnHeader();
        private readonly ColumnHeader chSelbstkosten = new ColumnHeader();
        private readonly ColumnHeader chProStück = new ColumnHeader();

        public KalkulationStaffelErgebnisControl()
        {
            // The order of these calls sets the column indexes Init writes into; the starting
            // quantity is left aligned and the amounts are right aligned.
            Spalte(chMengeAb, "Menge ab", HorizontalAlignment.Left);
            Spalte(chMaterial, "Material", HorizontalAlignment.Right);
            Spalte(chLohn, "Lohn", HorizontalAlignment.Right);
            Spalte(chMaschine, "Maschine", HorizontalAlignment.Right);
            Spalte(chFremdleistung, "Fremdleistung", HorizontalAlignment.Right);
            Spalte(chSelbstkosten, "Selbstkosten", HorizontalAlignment.Right);
            Spalte(chProStück, "pro Stück", HorizontalAlignment.Right);
            lvStaffeln.View = View.Details;
            lvStaffeln.FullRowSelect = true;
            // With HideSelection off, the selected break stays highlighted after the list loses
            // focus.
            lvStaffeln.HideSelection = false;
            lvStaffeln.Dock = DockStyle.Fill;
            Controls.Add(lvStaffeln);
        }

        /// <summary>
        /// Must run before Init, because Init sizes each row's sub-item array from Columns.Count.
        /// </summary>
        private void Spalte(ColumnHeader ch, string text, HorizontalAlignment ausrichtung)
        {
            ch.Text = Sprachtools.Translate(text);
            ch.Width = 90;
            ch.TextAlign = ausrichtung;
            lvStaffeln.Columns.Add(ch);
        }

        /// <summary>The list of the breaks.</summary>
        public FenvitoListView ActiveListView
        {
            get { return lvStaffeln; }
        }

        /// <summary>Shows the breaks of the calculation.</summary>
        public void Init(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
        {
            // The list is cleared before the null check, so a null calculation leaves it empty.
            lvStaffeln.Items.Clear();
            if (kalkulation == null)
                return;
            // Copying into a new List lets the breaks be sorted without reordering the
            // calculation's own collection.
            List<KalkMengenStaffel> staffeln = new List<KalkMengenStaffel>();
            foreach (KalkMengenStaffel kms in kalkulation.KalkulationCollection)
                staffeln.Add(kms);
            // Only the values are compared, not their units; List.Sort is not stable, so breaks
            // with equal values can come out in either order.
            staffeln.Sort(delegate(KalkMengenStaffel a, KalkMengenStaffel b) { return a.MengeAb.Wert.CompareTo(b.MengeAb.Wert); });

            // The configured decimal places become a standard format string, e.g. 2 gives "N2",
            // which shows 1234.5 as 1,234.50 in an English culture.
            string geld = "N" + FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
            string menge = "N" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
            foreach (KalkMengenStaffel kms in staffeln)
            {
                // One empty string per column gives SubItems an entry at every column index before
                // the texts are set.
                ListViewItem lvi = new ListViewItem(new string[lvStaffeln.Columns.Count]);
                lvi.SubItems[chMengeAb.Index].Text = kms.MengeAb.Wert.ToString(menge) + " " + kms.MengeAb.AktEinheit;
                lvi.SubItems[chMaterial.Index].Text = kms.GesamtKostenMaterialMitZuschlag.ToString(geld);
                lvi.SubItems[chLohn.Index].Text = kms.GesamtKostenLohnMitZuschlag.ToString(geld);
                lvi.SubItems[chMaschine.Index].Text = kms.GesamtKostenMaschineMitZuschlag.ToString(geld);
                lvi.SubItems[chFremdleistung.Index].Text = kms.GesamtKostenFremdleistungMitZuschlag.ToString(geld);
                lvi.SubItems[chSelbstkosten.Index].Text = kms.SelbstkostenMitZuschlag.ToString(geld);
                // E.g. 500 over a break starting at 100 pieces gives 5.00 per piece; a break
                // starting at 0 gets an empty cell instead of a division by zero.
                lvi.SubItems[chProStück.Index].Text = kms.MengeAb.Wert == 0 ? "" : (kms.SelbstkostenMitZuschlag / kms.MengeAb.Wert).ToString(geld);
                lvi.Tag = kms;
                lvStaffeln.Items.Add(lvi);
            }
        }

        /// <summary>Removes all breaks.</summary>
        public void Clear()
        {
            lvStaffeln.Items.Clear();
        }
    }
}
