/*
 * Shows a result-tree row and every row beneath it as one flat two-column list of name and amount,
 * in depth-first order. Each deeper level is indented by four more spaces. The constructor sets up
 * the form and columns, then calls Zeilen once on the chosen row.
 */
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2
{
    /// <summary>
    /// Detail view of a row of the surcharge calculation's result tree: the row and the rows
    /// below it with their amounts.
    /// </summary>
    public class DetailAnzeigeFormular : Form
    {
        private readonly FenvitoListView lvDetails = new FenvitoListView();

        public DetailAnzeigeFormular(TreeListViewItem item)
        {
            Text = Sprachtools.Translate("Details");
            Width = 500;
            Height = 350;
            StartPosition = FormStartPosition.CenterParent;
            lvDetails.View = View.Details;
            lvDetails.FullRowSelect = true;
            lvDetails.Dock = DockStyle.Fill;
            lvDetails.Columns.Add(Sprachtools.Translate("Bezeichnung"), 300);
            lvDetails.Columns.Add(Sprachtools.Translate("Betrag"), 150, HorizontalAlignment.Right);
            Zeilen(item, "");
            Controls.Add(lvDetails);
        }

        /// <summary>
        /// Calls itself for each child; the amount is the row's first sub-item text, or empty if it
        /// has none. E.g. a grandchild row starts with eight spaces.
        /// </summary>
        private void Zeilen(TreeListViewItem item, string einzug)
        {
            ListViewItem lvi = new ListViewItem(einzug + item.Text);
            lvi.SubItems.Add(item.SubItems.Count > 1 ? item.SubItems[1].Text : "");
            lvDetails.Items.Add(lvi);
            foreach (TreeListViewItem kind in item.Items)
                Zeilen(kind, einzug + "    ");
        }
    }
}
