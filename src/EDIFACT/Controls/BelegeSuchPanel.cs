/*
 * A receipt search panel that drops the orders and price-request tabs so only the receipts tab
 * remains. It takes its database connection from the inherited user when one is set, lets callers
 * set the receipt type, and loads the focused receipt whenever the list selection changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;
using BelegeModul;
using CallaTia;

using System.ComponentModel;

namespace EDIFACT.Controls
{
	/// <summary>
	/// Summary description for BelegeSuchPanel.
	/// </summary>
	public class BelegeSuchPanel : BelegeModul.BelegeSuchPanelBase
	{
    private System.ComponentModel.IContainer components=null;

		public BelegeSuchPanel()
		{
			// InitializeComponent must run first so the tab pages exist before they are removed.
			InitializeComponent();
			//Entfernung von überflüssigen Tabs
			tabControl.TabPages.Remove(tabPageBestellungen);
			tabControl.TabPages.Remove(tabPagePreisanfragen);
			
			if (user != null) 
			{
				dbConn = user.Datenbankverbindung;

			}
		}
		
		public void SetBelegTyp(BelegTyp typ)
		{
			belegTyp=typ;
		}

		#region Component Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

		private void InitializeComponent()
		{      
      
			this.tabControl.SuspendLayout();
			this.tabPagePreisanfragen.SuspendLayout();
			this.tabPageBelege.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
      this.tabControl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new System.Drawing.Size(368, 376);
			// 
			// tabPagePreisanfragen
			// 
			this.tabPagePreisanfragen.Name = "tabPagePreisanfragen";
			this.tabPagePreisanfragen.Size = new System.Drawing.Size(360, 348);
			// 
			// tabPageBestellungen
			// 
			this.tabPageBestellungen.Name = "tabPageBestellungen";
			this.tabPageBestellungen.Size = new System.Drawing.Size(360, 348);
			// 
			// tabPageBelege
			// 
			this.tabPageBelege.Name = "tabPageBelege";
			this.tabPageBelege.Size = new System.Drawing.Size(360, 348);



			// 
			// ucGeschäftspartner
			// 
      this.ucGeschäftspartner.Name = "ucGeschäftspartner";
			// 
			// lbFirma
			// 
			this.lbFirma.Name = "lbFirma";
			this.lbFirma.Text = "Firma";
			// 
			// lvPreisanfragen
			// 
			this.lvPreisanfragen.Name = "lvPreisanfragen";
			this.lvPreisanfragen.Size = new System.Drawing.Size(360, 348);
			// 
			// lvBestellungen
			// 
			this.lvBestellungen.Name = "lvBestellungen";
			this.lvBestellungen.Size = new System.Drawing.Size(354, 212);
			// 
			// lvBelege
			// 
			this.lvBelege.MultiSelect = true;
			this.lvBelege.Name = "lvBelege";
			this.lvBelege.Size = new System.Drawing.Size(360, 348);
			this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
			// 
			// lvFolgeBelege
			// 
			this.lvFolgeBelege.Name = "lvFolgeBelege";
			this.lvFolgeBelege.Size = new System.Drawing.Size(0, 53);
			// 
			// lbSearchresult
			// 
			this.lbSearchresult.Name = "lbSearchresult";
			// 
			// BelegeSuchPanel
			// 
			this.Name = "BelegeSuchPanel";
			this.Size = new System.Drawing.Size(368, 520);

			this.tabControl.ResumeLayout(false);
			this.tabPagePreisanfragen.ResumeLayout(false);
			this.tabPageBelege.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region EventHandling
		public override void Erweitern()
		{
			if(!Extended)
			{
				// Extended toggles between the parent's full width and the designer width of 368.
				SetBounds(Bounds.X, Bounds.Y, Parent.Width, Bounds.Height);
       Extended=true;
			}
			else
			{
				SetBounds(Bounds.X, Bounds.Y, 368, Bounds.Height);
        Extended = false;
			}
		}

		private void lvBelege_SelectedIndexChanged(object sender, EventArgs e)
		{
			// FocusedItem can be null while the selection changes. Each item's Tag must hold a
			// boxed int, or the cast throws.
			if (this.lvBelege.FocusedItem != null)
				CurrentBeleg = BelegeModul.Belege.BelegLaden(user, (int) this.lvBelege.FocusedItem.Tag);
		}

		#endregion
	}
}
