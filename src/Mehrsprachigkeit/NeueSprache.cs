/*
 * A modal dialog for creating a new language. The constructor fills the drop-down list from the
 * non-empty aSprache values in the Sprache table, and choosing an entry copies its name into the
 * text box. OK accepts the name only if a language is selected, the name is 1 to 60 characters
 * long and it is not already an aBezeichnung in Mandantensprache. The caller then reads
 * GewählteSprache and EigeneSprache.
 */
namespace Mehrsprachigkeit
{
	public class NeueSprache : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.GroupBox gbNeueSprache;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnAbbrechen;
		private System.Windows.Forms.ComboBox cbNeueSprache;
		private System.Windows.Forms.GroupBox gbEigeneSprache;
		private System.Windows.Forms.TextBox tbEigeneSprache;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stays empty until btnOk_Click passes all checks, so EigeneSprache returns "" after
		/// Cancel.
		/// </summary>
		private string sEigeneSprache="";
		
		public NeueSprache()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			// Every row is read; repeated values in the table appear repeatedly in the list.
			WindowsControlLibrary.DataReaderEx sprachlistenReader= Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(@"Select * from Sprache");
			while(sprachlistenReader.Read())
			{
				string sprache=sprachlistenReader.GetValue("aSprache").ToString();
				if(sprache!="")
				{
					cbNeueSprache.Items.Add(sprache);
				}
			}
			sprachlistenReader.Close();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbNeueSprache = new System.Windows.Forms.GroupBox();
			this.cbNeueSprache = new System.Windows.Forms.ComboBox();
			this.btnAbbrechen = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbEigeneSprache = new System.Windows.Forms.GroupBox();
			this.tbEigeneSprache = new System.Windows.Forms.TextBox();
			this.gbNeueSprache.SuspendLayout();
			this.gbEigeneSprache.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbNeueSprache
			// 
			this.gbNeueSprache.Controls.Add(this.cbNeueSprache);
			this.gbNeueSprache.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbNeueSprache.Location = new System.Drawing.Point(0, 0);
			this.gbNeueSprache.Name = "gbNeueSprache";
			this.gbNeueSprache.Size = new System.Drawing.Size(248, 80);
			this.gbNeueSprache.TabIndex = 0;
			this.gbNeueSprache.TabStop = false;
			this.gbNeueSprache.Text = "Neue Sprache auswählen";
			// 
			// cbNeueSprache
			// 
			this.cbNeueSprache.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbNeueSprache.Location = new System.Drawing.Point(16, 32);
			this.cbNeueSprache.Name = "cbNeueSprache";
			this.cbNeueSprache.Size = new System.Drawing.Size(217, 21);
			this.cbNeueSprache.TabIndex = 2;
			this.cbNeueSprache.SelectedIndexChanged += new System.EventHandler(this.cbNeueSprache_SelectedIndexChanged);
			// 
			// btnAbbrechen
			// 
			this.btnAbbrechen.Location = new System.Drawing.Point(160, 168);
			this.btnAbbrechen.Name = "btnAbbrechen";
			this.btnAbbrechen.Size = new System.Drawing.Size(83, 23);
			this.btnAbbrechen.TabIndex = 1;
			this.btnAbbrechen.Text = "Abbrechen";
			this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(72, 168);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(83, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbEigeneSprache
			// 
			this.gbEigeneSprache.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbEigeneSprache.Controls.Add(this.tbEigeneSprache);
			this.gbEigeneSprache.Location = new System.Drawing.Point(0, 80);
			this.gbEigeneSprache.Name = "gbEigeneSprache";
			this.gbEigeneSprache.Size = new System.Drawing.Size(248, 80);
			this.gbEigeneSprache.TabIndex = 1;
			this.gbEigeneSprache.TabStop = false;
			this.gbEigeneSprache.Text = "Namen der Sprachen eingeben:";
			// 
			// tbEigeneSprache
			// 
			this.tbEigeneSprache.Location = new System.Drawing.Point(16, 40);
			this.tbEigeneSprache.Name = "tbEigeneSprache";
			this.tbEigeneSprache.Size = new System.Drawing.Size(217, 20);
			this.tbEigeneSprache.TabIndex = 0;
			this.tbEigeneSprache.Text = "";
			// 
			// NeueSprache
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 197);
			this.Controls.Add(this.gbEigeneSprache);
			this.Controls.Add(this.gbNeueSprache);
			this.Controls.Add(this.btnAbbrechen);
			this.Controls.Add(this.btnOk);
			this.Name = "NeueSprache";
			this.Text = "NeueSprache";
			this.gbNeueSprache.ResumeLayout(false);
			this.gbEigeneSprache.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public string GewählteSprache
		{
			get
			{
				// Throws when no item is selected; btnOk_Click refuses OK in that case, so this is
				// safe to read after DialogResult.OK.
				return this.cbNeueSprache.SelectedItem.ToString();
			}
		}

		public string EigeneSprache 
		{
			get 
			{
				return sEigeneSprache;
			}
		}

		private void btnAbbrechen_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it.
			this.DialogResult=System.Windows.Forms.DialogResult.Cancel;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Without a chosen language there is nothing to make the new one from (GewählteSprache).
			if(this.cbNeueSprache.SelectedItem==null)
			{
				System.Windows.Forms.MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Bitte wählen Sie eine Sprache aus."),Fenvito.Globalization.Sprachtools.Translate(""),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			// Only the exact text " " is rejected as blank, so "  " with two spaces passes.
			if(this.tbEigeneSprache.Text.Length>60 || tbEigeneSprache.Text.Length==0 || tbEigeneSprache.Text==" ")
			{
				System.Windows.Forms.MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Bitte geben Sie mindestens 1 Zeichen ein\n(maximal 60 Zeichen)"),Fenvito.Globalization.Sprachtools.Translate(""),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			
			bool istSprache=false;
			WindowsControlLibrary.DataReaderEx sprachnamenReader=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(@"Select aBezeichnung From Mandantensprache");
			// The loop stops at the first match. The comparison is exact and case-sensitive, so
			// "deutsch" does not clash with "Deutsch".
			while(sprachnamenReader.Read() && istSprache==false)
			{
				if(this.tbEigeneSprache.Text==sprachnamenReader.GetString("aBezeichnung").ToString())
				{
					istSprache=true;
				}
			}
			sprachnamenReader.Close();
			if(istSprache==true)
			{
				System.Windows.Forms.MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Der eingebene Name existiert bereits.\nBitte Eingabe ändern"),Fenvito.Globalization.Sprachtools.Translate(""),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				return;
			}
			// The name is stored only after all three checks pass, right before the dialog closes.
			this.sEigeneSprache=tbEigeneSprache.Text;
			this.DialogResult=System.Windows.Forms.DialogResult.OK;
		}

		private void cbNeueSprache_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Auswahl_Combobox();
		}

		/// <summary>
		/// Methode, die ausgeführt wird, wenn die Auswahl in der Combobox geändert wird, 
		/// um den richtigen Text im Textfeld anzeigen zu können, wenn man ihn dorthin übernehmen will.
		/// </summary>
		private void Auswahl_Combobox()
		{
			// Overwrites whatever was typed, and the selection lets the next keystroke replace the
			// copied name.
			this.tbEigeneSprache.Text=this.cbNeueSprache.SelectedItem.ToString();
			this.tbEigeneSprache.Focus();
			this.tbEigeneSprache.SelectAll();
		}
	}
}
