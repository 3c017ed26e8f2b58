/*
 * Dialog that moves a set of resource headers to another work area. The three-argument constructor
 * fills the combo box with work areas, wires the OK button and keeps the header IDs and the list
 * view rows that show them. On OK with a work area chosen, each header's WerkBereichID is updated
 * in the database, then the rows are removed from their list. The parameterless constructor wires
 * no OK handler and keeps no IDs, so no move happens through it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using PPS.Stammdaten;
namespace PPS.Organisationseinheiten
{
	public class Werkbereichsverschiebung : FenvitoDialog
	{
		private FenvitoLabel lbWerkbereich;
		private Container components = null;
	    private User user;
	    private DB_Connection dbconn;
        private FenvitoComboBox cbWerkbereich;
        private ArrayList aktressheaderids;
		public Werkbereichsverschiebung()
		{
			InitializeComponent();
		    if (User.Current!=null)
            {
                user = Benutzerverwaltung.User.Current;
                dbconn = user.Datenbankverbindung;
            }
        }
        ListViewItem[] aktliste;
        public Werkbereichsverschiebung(ArrayList ressHeaderIDs, ListViewItem[] liste, int aktwerkbereichID)
        {
            InitializeComponent();
            cbWerkbereich.DropDownStyle = ComboBoxStyle.DropDownList;
            LadeWerkbereiche(aktwerkbereichID);
            aktressheaderids = ressHeaderIDs;
            OkButton.Click+=new EventHandler(buOk_Click);
            aktliste = liste;
            if (User.Current != null)
            {
                user = Benutzerverwaltung.User.Current;
                dbconn = user.Datenbankverbindung;
            }
        }
        private void LadeWerkbereiche(int aktwerkbereichid)
        {
            ArrayList a = Werkbereich.GetAlleWerkbereiche(aktwerkbereichid);
            for (int i = 0; i<a.Count; i++)
                cbWerkbereich.Items.Add((PPS.Stammdaten.Werkbereich)a[i]);
        }

        /// <summary>
        /// Each header is updated in its own transaction. When one update fails with
        /// FenvitoIllegalOperationException, only that update is rolled back and headers already
        /// committed stay moved. The exception is rethrown as ApplicationException before any list
        /// row is removed.
        /// </summary>
        void InitVerschieben()
        {
            if (aktressheaderids != null)
            {
                for (int i = 0; i < aktressheaderids.Count; i++)
                {
                    try
                    {
                        dbconn.BeginTransaction();
                        dbconn.nonquery("UPDATE RessourcenHeader SET WerkBereichID = " + ((Werkbereich)cbWerkbereich.SelectedItem).ID + " WHERE RessourcenHeaderID" + " = " + (int)aktressheaderids[i]);
                        dbconn.Commit();
                    }
                    catch (FenvitoIllegalOperationException ex)
                    {
                        dbconn.Rollback();
                        throw new ApplicationException(ex.Message);
                    }
                }
                // Rows are removed only after every update has committed.
                foreach (ListViewItem li in aktliste)
                    li.Remove();
            }
        }
        private void buOk_Click(object sender, EventArgs e)
        {
            // Without a selected work area this handler ignores the click.
            if (cbWerkbereich.SelectedIndex == -1)
                return;
            InitVerschieben();
        }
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

		#region Vom Komponenten-Designer generierter Code
		private void InitializeComponent()
		{
            this.lbWerkbereich = new WindowsControlLibrary.FenvitoLabel();
            this.cbWerkbereich = new WindowsControlLibrary.FenvitoComboBox();
            this.SuspendLayout();
            // 
            // lbWerkbereich
            // 
            this.lbWerkbereich.Location = new System.Drawing.Point(19, 17);
            this.lbWerkbereich.Name = "lbWerkbereich";
            this.lbWerkbereich.Size = new System.Drawing.Size(109, 17);
            this.lbWerkbereich.TabIndex = 1;
            this.lbWerkbereich.Text = "Verschieben in";
            // 
            // cbWerkbereich
            // 
            this.cbWerkbereich.Location = new System.Drawing.Point(120, 16);
            this.cbWerkbereich.Name = "cbWerkbereich";
            this.cbWerkbereich.Protected = false;
            this.cbWerkbereich.Size = new System.Drawing.Size(336, 23);
            this.cbWerkbereich.TabIndex = 2;
            // 
            // Werkbereichsverschiebung
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(480, 95);
            this.Controls.Add(this.cbWerkbereich);
            this.Controls.Add(this.lbWerkbereich);
            this.Name = "Werkbereichsverschiebung";
            this.Text = "Werkbereichsverschiebung";
            this.Controls.SetChildIndex(this.lbWerkbereich, 0);
            this.Controls.SetChildIndex(this.cbWerkbereich, 0);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
