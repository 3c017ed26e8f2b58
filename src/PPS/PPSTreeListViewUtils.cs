/*
 * Builds and colours tree-list-view rows for production order positions. The fill entry point
 * clears the view and builds an item tree recursively from the order's main position. Each
 * position's sub-positions are sorted in place, and its children are built before the optional
 * callback decides whether to keep that position's item. A rejected item is dropped together with
 * its whole subtree. The colour helpers paint a row, and IsPosition compares a position's type
 * against one or several types.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;

namespace PPS
{
	/// <summary>
	/// Summary description for TreeListViewUtils.
	/// </summary>
	public class PPSTreeListViewUtils
	{
		/// <summary>
		/// Die Utility-Klasse zum Einfärben von TreeListViews soll nur statisch verwendet werden.
		/// </summary>

		public delegate bool FillTreeListViewItem(
			TreeListViewItem tlvi, FertigungsauftragPosition fap,
			Hashtable ht_LagerInfo, Hashtable ht_DispoDaten);

        /// <summary>
        /// Gives the item and each of its sub-items the same background, so the whole row shows one
        /// colour.
        /// </summary>
        public static void SetTreeListViewItemColor(TreeListViewItem tlvi, Color color)
        {
            tlvi.BackColor = color;
            for (int i = 0; i < tlvi.SubItems.Count; i++)
            {
                tlvi.SubItems[i].BackColor = color;
            }
        }

        public static void SetListViewItemColor(ListViewItem tlvi, Color color)
        {
            tlvi.BackColor = color;
            for (int i = 0; i < tlvi.SubItems.Count; i++)
            {
                tlvi.SubItems[i].BackColor = color;
            }
        }

        public static bool IsPosition(FertigungsauftragPosition fap, PositionsTyp typ)
        {
            return (fap.Typ == typ);
        }

        /// <summary>
        /// Returns true at the first matching type, and an empty array gives false.
        /// </summary>
        public static bool IsPosition(FertigungsauftragPosition fap, PositionsTyp[] typen)
        {
            foreach (PositionsTyp typ in typen)
            {
                if (IsPosition(fap, typ))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// werden die nötigen Daten in ein TreeListView reingegeben
        /// </summary>
        /// <param name="auftrag">der Fertigungsauftrag zum Befüllen</param>
        public static void FillTreeListViewFromFertigungsauftrag(
            TreeListView tlv, PPS.Fertigungsaufträge.Fertigungsauftrag auftrag,
			Hashtable ht_LagerInfo, Hashtable ht_DispoDaten,
            FillTreeListViewItem delegateFillItem)
        {
            // The view is cleared first, so repeated calls replace the tree rather than add to it.
            tlv.Empty();
            TreeListViewItem tlvi = FillTreeListViewFromFertigungsauftragPosition(
                tlv, auftrag.HauptPosition, ht_LagerInfo, ht_DispoDaten, delegateFillItem);
            // Null here means the callback rejected the main position or the main position was
            // null, and the view then stays empty.
            if (tlvi != null)
            {
                tlv.Items.Add(tlvi);
            }
        }

        public static TreeListViewItem FillTreeListViewFromFertigungsauftragPosition(
            TreeListView tlv, FertigungsauftragPosition fap,
			Hashtable ht_LagerInfo, Hashtable ht_DispoDaten,
            FillTreeListViewItem delegateFillItem)
        {
            if (fap == null)
                return null;

            // The text array is sized to the view's column count, giving the callback one slot per
            // column.
            TreeListViewItem tlvi = new TreeListViewItem(new string[tlv.Columns.Count]);
            tlvi.Tag = fap;

            // The sort happens in place, so the order's own sub-position list is reordered as a
            // side effect.
            fap.UnterPositionen.Sort(new FertigungsauftragPositionComparer());

            TreeListViewItem unterTlvi = null;            
            foreach (FertigungsauftragPosition unterFap in fap.UnterPositionen)
            {
                unterTlvi = FillTreeListViewFromFertigungsauftragPosition(tlv, unterFap, 
                    ht_LagerInfo, ht_DispoDaten, delegateFillItem);
                // A rejected child is simply left out, and its siblings are still added.
                if (unterTlvi != null)
                {
                    tlvi.Items.Add(unterTlvi);
                }
            }

			// The callback runs after the children are attached, so it can inspect them, and
			// returning false discards this item along with them. A null callback keeps every
			// item.
			if (delegateFillItem != null
				&& !delegateFillItem(tlvi, fap, ht_LagerInfo, ht_DispoDaten)
				)
				return null;

            return tlvi;
        }
	}
}
