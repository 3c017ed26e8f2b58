/*
 * Records which rows of a FertigungsauftragListView are expanded and restores that state later,
 * keyed by the ID of the FertigungsauftragPosition in each row's Tag. The public constructor
 * snapshots the whole view as a root entry, and the private one recurses through each row,
 * descending only into expanded rows. Aufklappen then walks the view again and matches rows to
 * snapshot entries by ID at each level.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PPS.Fertigungsaufträge
{
    internal class FertigungsauftragListViewItemAufgeklapptMerker
    {
        private int datensatzID;
        private bool aufgeklappt;
        private List<FertigungsauftragListViewItemAufgeklapptMerker> items = new List<FertigungsauftragListViewItemAufgeklapptMerker>();

        public FertigungsauftragListViewItemAufgeklapptMerker(FertigungsauftragListView tlv)
        {
            this.aufgeklappt = true;
            this.datensatzID = 0;
            foreach (TreeListViewItem tlvi in tlv.Items)
            {
                items.Add(new FertigungsauftragListViewItemAufgeklapptMerker(tlvi));
            }
        }

        /// <summary>
        /// Rows whose Tag is not a FertigungsauftragPosition keep ID 0 and so cannot be matched
        /// when the state is restored.
        /// </summary>
        private FertigungsauftragListViewItemAufgeklapptMerker(TreeListViewItem tlvi)
        {
            this.aufgeklappt = tlvi.IsExpanded;
            if (tlvi.Tag != null && tlvi.Tag is FertigungsauftragPosition)
            {
                this.datensatzID = ((FertigungsauftragPosition)tlvi.Tag).ID;
            }
            if (this.aufgeklappt)
            {
                foreach (TreeListViewItem subtlvi in tlvi.Items)
                {
                    items.Add(new FertigungsauftragListViewItemAufgeklapptMerker(subtlvi));
                }
            }
        }

        /// <summary>
        /// Each top-level row is collapsed first and is expanded again only if a snapshot entry
        /// with the same ID was expanded; rows without a match stay collapsed. Only the first
        /// matching entry is used.
        /// </summary>
        public void Aufklappen(FertigungsauftragListView tlv)
        {
            foreach (TreeListViewItem tlvi in tlv.Items)
            {
                tlvi.CollapseAll();
                if (tlvi.Tag != null && tlvi.Tag is FertigungsauftragPosition)
                {
                    int dsid = ((FertigungsauftragPosition)tlvi.Tag).ID;
                    foreach (FertigungsauftragListViewItemAufgeklapptMerker fi in items)
                    {
                        if (fi.datensatzID == dsid)
                        {
                            if (!fi.aufgeklappt)
                            {
                                break;
                            }
                            if (!tlvi.IsExpanded)
                            {
                                tlvi.Expand();
                            }
                            fi.Aufklappen(tlvi);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches child rows only against this entry's own children, so an ID is looked up among
        /// the rows that were under the same parent.
        /// </summary>
        private void Aufklappen(TreeListViewItem item)
        {
            foreach (TreeListViewItem tlvi in item.Items)
            {
                if (tlvi.Tag != null && tlvi.Tag is FertigungsauftragPosition)
                {
                    int dsid = ((FertigungsauftragPosition)tlvi.Tag).ID;
                    foreach (FertigungsauftragListViewItemAufgeklapptMerker fi in items)
                    {
                        if (fi.datensatzID == dsid)
                        {
                            if (!fi.aufgeklappt)
                            {
                                break;
                            }
                            tlvi.Expand();
                            fi.Aufklappen(tlvi);
                            break;
                        }
                    }
                }
            }
        }
    }
}
