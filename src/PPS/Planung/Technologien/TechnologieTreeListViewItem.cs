/*
 * Snapshots and restores which items of a technology tree list are expanded, using a tree of
 * TechnologieTreeListViewItemAufgeklapptMerker objects keyed by the positive record IDs found in
 * each item's Tag. AufgeklapptStatusMerkenSoGutEsEbenGeht recurses down the expanded items and
 * builds that tree. ItemAufklappen walks the item tree and the merker tree side by side, expanding
 * each item whose ID matches a remembered child. Matched entries are removed from the merker lists
 * during restore, so a snapshot is used up by applying it.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Zusammenfassung für TechnologieTreeListViewItem.
	/// </summary>
	public class TechnologieTreeListViewItem : TreeListViewItem
	{
		#region Membervariablen
		private TechnologiePosition posObjekt;
		private PositionsTyp posTyp;
		private IRessourcenInterface ressource;
		#endregion
		#region Komponenteneigenschaften
		public string KomponentNr;
		public int KomponentID;
		#endregion

		public TechnologiePosition AktuelleTechPosition
		{
			get{return posObjekt;}
			set{posObjekt = value;}
		}
		public IRessourcenInterface Ressource
		{
			get{return ressource;}
			set{ressource = value;}
		}
		public PositionsTyp PosTyp
		{
			get{return posTyp;}
			set{posTyp = value;}
		}
		public TechnologieTreeListViewItem() : base()
		{}
		public TechnologieTreeListViewItem(string[] str) : base(str)
		{}

        /// <summary>
        /// Erstellt die Liste mit Datensatz-IDs, die in dieser Sitzung aufgeklappt wurden
        /// </summary>
        internal TechnologieTreeListViewItemAufgeklapptMerker AufgeklapptStatusMerkenSoGutEsEbenGeht()
        {
            // IDatensatz is checked before IDatabaseRow; both branches do the same with their own
            // ID.
            if (this.IsExpanded && this.Tag != null && this.Tag is WindowsControlLibrary.IDatensatz && ((WindowsControlLibrary.IDatensatz)this.Tag).ID > 0)
            {
                TechnologieTreeListViewItemAufgeklapptMerker merker = new TechnologieTreeListViewItemAufgeklapptMerker();
                merker.DatensatzID = ((WindowsControlLibrary.IDatensatz)this.Tag).ID;
                // Every child must be a TechnologieTreeListViewItem, or the foreach cast throws.
                foreach (TechnologieTreeListViewItem item in this.Items)
                {
                    // Children that return null are skipped, so merker.Items holds only expanded
                    // descendants that have an ID.
                    TechnologieTreeListViewItemAufgeklapptMerker itemMerker = item.AufgeklapptStatusMerkenSoGutEsEbenGeht();
                    if (itemMerker != null)
                    {
                        merker.Items.Add(itemMerker);
                    }
                }
                return merker;
            }
            else if (this.IsExpanded && this.Tag != null && this.Tag is WindowsControlLibrary.IDatabaseRow && ((WindowsControlLibrary.IDatabaseRow)this.Tag).ID > 0)
            {
                TechnologieTreeListViewItemAufgeklapptMerker merker = new TechnologieTreeListViewItemAufgeklapptMerker();
                merker.DatensatzID = ((WindowsControlLibrary.IDatabaseRow)this.Tag).ID;
                foreach (TechnologieTreeListViewItem item in this.Items)
                {
                    TechnologieTreeListViewItemAufgeklapptMerker itemMerker = item.AufgeklapptStatusMerkenSoGutEsEbenGeht();
                    if (itemMerker != null)
                    {
                        merker.Items.Add(itemMerker);
                    }
                }
                return merker;
            }
            // Reached when the item is collapsed, has no Tag, has another Tag type or has an ID of
            // zero or less. No descendant of such an item is recorded, even if it is expanded
            // itself.
            return null;
        }
        /// <summary>
        /// Klappt alle Elemente auf, die NICHT return null beim "AufgeklapptStatusMerkenSoGutEsEbenGeht"-Aufruf sind
        /// </summary>
        internal void ItemAufklappen(TechnologieTreeListViewItemAufgeklapptMerker merker)
        {
            if (merker != null)
            {
                // The item is expanded before its children are searched, so a non-null merker
                // always opens this level.
                this.Expand();
                for (int x = 0; x < this.Items.Count; x++)
                {
                    // Once every remembered child has been matched and removed, the remaining
                    // children need no search.
                    if (merker.Items.Count == 0)
                    {
                        break;
                    }

                    // A child of any other type makes this cast throw.
                    TechnologieTreeListViewItem item = (TechnologieTreeListViewItem)this.Items[x];
                    if (item.Tag != null && item.Tag is WindowsControlLibrary.IDatensatz && ((WindowsControlLibrary.IDatensatz)item.Tag).ID > 0)
                    {
                        // This is a linear search that takes the first match. For example, if
                        // merker.Items holds IDs [7, 9] and this child's ID is 9, it matches at
                        // y=1, recurses and leaves [7].
                        for (int y = 0; y < merker.Items.Count; y++)
                        {
                            if (merker.Items[y].DatensatzID == ((WindowsControlLibrary.IDatensatz)item.Tag).ID)
                            {
                                item.ItemAufklappen(merker.Items[y]);
                                // Removing the entry means each remembered ID opens at most one
                                // child, even if two siblings share that ID. It also empties the
                                // snapshot, so applying the same merker a second time expands only
                                // the top item.
                                merker.Items.RemoveAt(y);
                                break;
                            }
                        }
                    }
                    else if (item.Tag != null && item.Tag is WindowsControlLibrary.IDatabaseRow && ((WindowsControlLibrary.IDatabaseRow)item.Tag).ID > 0)
                    {
                        for (int y = 0; y < merker.Items.Count; y++)
                        {
                            // Only the numeric ID is compared, so an IDatabaseRow child can match
                            // an entry that was recorded from an IDatensatz with the same ID.
                            if (merker.Items[y].DatensatzID == ((WindowsControlLibrary.IDatabaseRow)item.Tag).ID)
                            {
                                item.ItemAufklappen(merker.Items[y]);
                                merker.Items.RemoveAt(y);
                                break;
                            }
                        }
                    }
                }
            }
        }
	}

    /// <summary>
    /// Hilfsklasse zum Vorhalten des Aufgeklappt-Status von item's etc.
    /// </summary>
    internal class TechnologieTreeListViewItemAufgeklapptMerker
    {
        /// <summary>
        /// Zero or negative IDs are never stored, as unsaved records cannot be found again.
        /// </summary>
        public int DatensatzID;
        /// <summary>
        /// This list is initialised here and is never null, so callers can add to it and count it
        /// without a check.
        /// </summary>
        public List<TechnologieTreeListViewItemAufgeklapptMerker> Items = new List<TechnologieTreeListViewItemAufgeklapptMerker>();
    }

}
