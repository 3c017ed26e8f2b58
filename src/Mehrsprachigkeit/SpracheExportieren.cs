/*
 * Dialog for choosing which language names to export. The constructor loads every aBezeichnung
 * from Mandantensprache into both the Sprache list and the combo box. The checkbox copies the
 * whole list into Auswahl or clears it, and OK falls back to the combo box entry when Auswahl is
 * empty. Callers read the result through Exportieren after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Mehrsprachigkeit
{
	public class SpracheExportieren : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbSprache;
		private System.Windows.Forms.ComboBox cbSprache;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.CheckBox chbAlle;
		private System.ComponentModel.Container components = null;
		private ArrayList Sprache = new ArrayList();
		private ArrayList Auswahl = new ArrayList();
	
		public SpracheExportieren()
		{
			InitializeComponent();

			int i = 0; 

			DataReaderEx data = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("Select * from Mandantensprache");
			while (data.Read() == true)
			{
				Sprache.Add(data.GetString("aBezeichnung"));		// Zwischen-Array
				cbSprache.Items.Add (Sprache[i].ToString());		// Comboboxeinträge anlegen
				i++;
			}
			data.Close();
			if (cbSprache.Items.Count > 0)
				cbSprache.SelectedIndex = 0;							// Front-/Defaulteintrag beim Formöffnen
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null){ components.Dispose(); }
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
			this.gbSprache = new System.Windows.Forms.GroupBox();
			this.cbSprache = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.chbAlle = new System.Windows.Forms.CheckBox();
			this.gbSprache.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSprache
			// 
			this.gbSprache.Controls.Add(this.chbAlle);
			this.gbSprache.Controls.Add(this.btnOK);
			this.gbSprache.Controls.Add(this.cbSprache);
			this.gbSprache.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbSprache.Location = new System.Drawing.Point(0, 0);
			this.gbSprache.Name = "gbSprache";
			this.gbSprache.Size = new System.Drawing.Size(240, 93);
			this.gbSprache.TabIndex = 0;
			this.gbSprache.TabStop = false;
			this.gbSprache.Text = "Sprache wählen";
			// 
			// cbSprache
			// 
			this.cbSprache.Location = new System.Drawing.Point(16, 32);
			this.cbSprache.Name = "cbSprache";
			this.cbSprache.Size = new System.Drawing.Size(121, 21);
			this.cbSprache.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(152, 32);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "Ok";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// chbAlle
			// 
			this.chbAlle.Location = new System.Drawing.Point(32, 64);
			this.chbAlle.Name = "chbAlle";
			this.chbAlle.TabIndex = 2;
			this.chbAlle.Text = "Alle auswählen";
			this.chbAlle.CheckedChanged += new System.EventHandler(this.chbAlle_CheckedChanged);
			// 
			// SpracheExportieren
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 93);
			this.Controls.Add(this.gbSprache);
			this.Name = "SpracheExportieren";
			this.Text = "SpracheExportieren";
			this.gbSprache.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion


		public ArrayList Exportieren
		{
			get {return Auswahl;}
		}

		private void chbAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chbAlle.Checked)
			{
				// A copy is taken so that clearing Auswahl later leaves the Sprache list intact.
				Auswahl = new ArrayList(Sprache);		// Falls Checkbox angeklickt wird, wird Sprache dem Array Auswahl zugewiesen
			}
			else
			{
				Auswahl.Clear();		// Löschung, falls Checkbox wieder deaktiviert wird
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// With the checkbox ticked, the combo box choice is ignored; with no rows loaded,
			// SelectedItem is null and the returned list stays empty.
			if (Auswahl.Count == 0 && cbSprache.SelectedItem != null)
			{
				Auswahl.Add (cbSprache.SelectedItem.ToString());
			}
			DialogResult = DialogResult.OK;
		}
	}
}
