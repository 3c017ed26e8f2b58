/*
 * Tree view that stops nodes from expanding or collapsing unless IsLoading is true. Both handlers
 * attached to the base BeforeExpand and BeforeCollapse events cancel the change whenever the flag
 * is false. Code that expands or collapses nodes must therefore set IsLoading first and clear it
 * afterwards.
 */
using WindowsControlLibrary.SpecialControls;
using System.Windows.Forms;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
    public class KalkulationTreeView : PPSComponentTreeView
    {
       
            private bool isLoading;
            public bool IsLoading
            {
                get { return isLoading; }
                set { isLoading = value; }
            }

            public KalkulationTreeView()
            {
                InitializeComponent();
            }

            private void InitializeComponent()
            {
                base.BeforeCollapse += new TreeListViewCancelEventHandler(KalkulationTreeView_BeforeCollapse);
                base.BeforeExpand += new TreeListViewCancelEventHandler(KalkulationTreeView_BeforeExpand);
            }

            void KalkulationTreeView_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
            {
                if (isLoading)
                {
                    e.Cancel = false;
                    return;
                }
                e.Cancel = true;
            }

            void KalkulationTreeView_BeforeCollapse(object sender, TreeListViewCancelEventArgs e)
            {
                if (isLoading)
                {
                    e.Cancel = false;
                    return;
                }
                e.Cancel = true;
            }
        }
}
