using System.Windows.Forms;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// A row of the calculation chooser's tree (KalkulationTreeView): a technology position,
    /// material, sub-assembly or outsourced article in its Tag, with the state the user chose for it.
    /// </summary>
    public class KalkulationTreeViewItem : TreeListViewItem
    {
        private PPS.Enumerations.KalkulationStati kalkulationStati;

        public PPS.Enumerations.KalkulationStati KalkulationStati
        {
            get { return kalkulationStati; }
            set { kalkulationStati = value; }
        }

        public KalkulationTreeViewItem()
        {
        }

        public KalkulationTreeViewItem(string[] columns)
            : base(columns)
        {
        }
    }
}
