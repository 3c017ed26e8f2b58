/*
 * Adds "expand all" and "collapse all" entries to the tree list view's existing context menu and
 * binds the plus and minus keys to the same handlers. Both act only on the first selected item and
 * its descendants.
 */
using Fenvito.Globalization;
namespace PPS.Fertigungsaufträge.Kalkulation
{
    /// <summary>
    /// Zusammenfassende Beschreibung für NachKalkulationTreeView.
    /// </summary>
    public class NachKalkulationTreeView : WindowsControlLibrary.SpecialControls.PPSComponentTreeView
    {
        private System.ComponentModel.IContainer components = null;

        public NachKalkulationTreeView()
        {
            InitializeComponent();


            // Menu texts go through Sprachtools.Translate, so the captions follow the active
            // language.
            miAufklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("alle aufklappen"), this.miAufklappen_Click);
            miZuklappen = new System.Windows.Forms.MenuItem(Sprachtools.Translate("alle zuklappen"), this.miZuklappen_Click);

            this.ContextMenu.MenuItems.Add(this.miAufklappen);
            this.ContextMenu.MenuItems.Add(this.miZuklappen);
        }

		private void miZuklappen_Click(object sender, System.EventArgs e)
        {
            // With nothing selected the command does nothing. With several items selected, only
            // the first one is collapsed.
            if (this.SelectedItems.Count == 0)
                {
                    return;
                }
                System.Windows.Forms.TreeListViewItem selecteteItem = this.SelectedItems[0];
                if (selecteteItem != null)
                {
                    selecteteItem.CollapseAll();
                }
		}

        private void miAufklappen_Click(object sender, System.EventArgs e)
        {
            
                // Like collapsing, this acts only on the first selected item, and an empty
                // selection is ignored.
                if (this.SelectedItems.Count == 0)
                {
                    return;
                }
                System.Windows.Forms.TreeListViewItem selecteteItem = this.SelectedItems[0];
                if (selecteteItem != null)
                {
                    selecteteItem.ExpandAll();
                }
            
        }

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Numpad and main-keyboard minus both match. keyData includes modifier bits, so
            // Shift+Minus fails this equality test and falls through to the base control.
            if (keyData == System.Windows.Forms.Keys.Subtract||keyData==System.Windows.Forms.Keys.OemMinus)
			{
                // The handlers ignore sender and e, so passing null is harmless.
                miZuklappen_Click(null, null);
				// Returning true marks the key as handled, so the base control never sees it.
				return true;
			}
			else if (keyData==System.Windows.Forms.Keys.Add||keyData==System.Windows.Forms.Keys.Oemplus )
            {
                miAufklappen_Click(null, null);
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on explicit disposal, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }




        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // NachKalkulationTreeView
            // 

        }
        #endregion

        private System.Windows.Forms.MenuItem miAufklappen;
        private System.Windows.Forms.MenuItem miZuklappen;
    }
}
