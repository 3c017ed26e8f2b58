/*
 * Lets the user pick a scrapped fixed asset by its description and hands that description to
 * VerschrottungsprotokollDruck.Verschrottungsprotokoll to print its scrapping record. The
 * constructor fills the combo box once, through the current user's database connection. OK prints
 * and then closes, while Abbrechen and Escape only close.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace AnlagenBuchhaltung.Berichte
{
    public partial class VerschrottungsprotokollDruckDialog : Form
    {
        public VerschrottungsprotokollDruckDialog()
        {
            InitializeComponent();

            string s = @"SELECT anlagegut.aBezeichnung AS Bezeichnung FROM abzuschreibung INNER JOIN anlagegut ON abzuschreibung.AnlagegutID = anlagegut.AnlagegutId where abzuschreibung.AbZuschrArtID = 3";

            using(WindowsControlLibrary.IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(s))
            {
                while (dr.Read())
                {
                    cobAnlagegut.Items.Add(dr.GetString("Bezeichnung"));
                }
            }
            // With no rows, nothing is preselected and OK passes whatever text the box holds.
            if (cobAnlagegut.Items.Count > 0)
            { 
                cobAnlagegut.SelectedItem = cobAnlagegut.Items[0];
            }
        }

        private void buOK_Click(object sender, EventArgs e)
        {
            // The asset is identified by its displayed description text, not by a row ID.
            VerschrottungsprotokollDruck.Verschrottungsprotokoll(cobAnlagegut.Text);
            Close();
        }

        private void buAbbrechen_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        { 
            // Escape is caught here before any control handles it, so the dialog closes without
            // printing.
            if (keyData == System.Windows.Forms.Keys.Escape) 
            { 
                this.Close(); 
                return true; 
            } 
            else 
            { 
                return base.ProcessCmdKey(ref msg, keyData); 
            } 
        } 
    }
}
