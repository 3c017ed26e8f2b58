/*
 * Dialog that asks for a new language name and hands it back through EigeneSprache only when the
 * user confirms with a valid, unused name; Cancel closes without touching it. All validation
 * happens in the OK handler, which checks the length first and then compares the entry against
 * every existing aBezeichnung in Mandantensprache.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace Mehrsprachigkeit
{
	public class SpracheUmbennen : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button btnAbbrechen;
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;
		private String sEigeneSprache = "";

		public SpracheUmbennen()
		{
			InitializeComponent();
		}

		protected override void Dispose( Boolean disposing )
		{
			if (disposing && components != null) {	components.Dispose(); }
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox1 = new System.Windows.Forms.GroupBox();
			btnOk = new System.Windows.Forms.Button();
			btnAbbrechen = new System.Windows.Forms.Button();
			textBox1 = new System.Windows.Forms.TextBox();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(btnOk);
			groupBox1.Controls.Add(btnAbbrechen);
			groupBox1.Controls.Add(textBox1);
			groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			groupBox1.Location = new System.Drawing.Point(0, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(280, 117);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Bitte neuen Sprachnamen eingeben:";
			// 
			// btnOk
			// 
			btnOk.Location = new System.Drawing.Point(112, 80);
			btnOk.Name = "btnOk";
			btnOk.TabIndex = 2;
			btnOk.Text = "Ok";
			btnOk.Click += new System.EventHandler(btnOk_Click);
			// 
			// btnAbbrechen
			// 
			btnAbbrechen.Location = new System.Drawing.Point(192, 80);
			btnAbbrechen.Name = "btnAbbrechen";
			btnAbbrechen.TabIndex = 1;
			btnAbbrechen.Text = "Abbrechen";
			btnAbbrechen.Click += new System.EventHandler(btnAbbrechen_Click);
			// 
			// textBox1
			// 
			textBox1.Location = new System.Drawing.Point(8, 32);
			textBox1.Name = "textBox1";
			textBox1.Size = new System.Drawing.Size(256, 20);
			textBox1.TabIndex = 0;
			textBox1.Text = "";
			// 
			// SpracheUmbennen
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(280, 117);
			Controls.Add(groupBox1);
			Name = "SpracheUmbennen";
			Text = "SpracheUmbennen";
			groupBox1.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
		public String EigeneSprache
		{
			get {return sEigeneSprache;}
			set {sEigeneSprache = value;}
		}

		private void btnAbbrechen_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Rejects empty text, more than 60 characters and exactly one space; other
			// whitespace-only input, such as two spaces, passes this check.
			if (textBox1.Text.Length > 60 || textBox1.Text.Length == 0 || textBox1.Text == " ")
			{
				MessageBox.Show(Sprachtools.Translate("Bitte geben Sie mindestens 1 Zeichen ein\n(maximal 60 Zeichen)"), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{			
				Boolean nameVorhanden = false; 
				DataReaderEx Mandantensprache = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx ("Select aBezeichnung From Mandantensprache");
				// The loop stops at the first exact, case-sensitive match, so the message appears
				// only once.
				while(Mandantensprache.Read() == true && nameVorhanden == false)
				{
					if (textBox1.Text == Mandantensprache.GetString("aBezeichnung").ToString())
					{
						MessageBox.Show (Sprachtools.Translate("Der Name existiert bereits.\nBitte Eingabe ändern"), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Error);				
						nameVorhanden = true;
					} 
				}
				Mandantensprache.Close();
				// On a duplicate the dialog stays open with DialogResult unset, so the user can
				// edit the name and try again.
				if (nameVorhanden == false)
				{
					sEigeneSprache = textBox1.Text; 
					DialogResult = DialogResult.OK;
				}
			}
		}
	}
}
