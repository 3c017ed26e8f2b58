/*
 * A row in the calculation tree list that stores a calculation status; setting the status also
 * chooses the row's image.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    /// <summary>
    /// Zusätzliche Aufteilung summicost Daten.
    /// </summary>
    public class KalkulationMaskeTreeViewItem:TreeListViewItem
    {   
        PPS.Enumerations.KalkulationStati kalkulationStati;

        public PPS.Enumerations.KalkulationStati KalkulationStati
        {
            get { return kalkulationStati; }
            set
            {
                kalkulationStati = value;
                // The enum value is used directly as the image index, so status 2 shows image 2
                // and the image list must follow the enum order.
                this.ImageIndex = (int)value;// Index des Bildes stimmt mit Index von KalkulationsStati überein.
            }
        }

        public KalkulationMaskeTreeViewItem()
        {
        }

        public KalkulationMaskeTreeViewItem(string[] columns)
            : base(columns)
        { 
        }
    }
}
