/*
 * Builds a dialog for printing resource cards over a range of resources. The constructor lays out
 * the controls, then InitRessLaufkarten fills the resource-type list with the two types
 * Arbeitskraft and Maschine and hooks the inherited OK button. Picking a type passes it to both
 * range pickers and enables them and OK. On OK, a valid range of the chosen type is handed to
 * RessourcenLoad. Otherwise a notice is shown and a flag is set that the Closing handler reads to
 * keep the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Ressourcen.RessLaufkarten
{
	/// <summary>
	/// Dialogklasse zum Drucken von Ressourcenkarten
	/// </summary>
	public class RessLaufkartenDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoLabel lbRessArt;
		private WindowsControlLibrary.FenvitoLabel lbRessVon;
		private WindowsControlLibrary.FenvitoComboBox cbRessArt;
		private WindowsControlLibrary.FenvitoLabel lbRessBis;
		private PPS.RessourcenPicker ucRessVon;
		private PPS.RessourcenPicker ucRessBis;
        /// <summary>
        /// Benötigte Designervariable
        /// </summary>
		private System.ComponentModel.Container components = null;
        
		private User user;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buOK;
        private bool falscheEingabe = false;
        
		public RessLaufkartenDialog()
		{
			InitializeComponent();

			// The user field is only filled when a current user exists; otherwise it stays null.
			if( null!= User.Current)
			{
				this.user = User.Current;
			}
            
            //User Control initialisieren
            InitRessLaufkarten();

            this.HandBuchTyp = WindowsControlLibrary.HandBuchTyp.Produktionsvorbereitung;
		}
        /// <summary>
        /// Initialisiert die Ressourcenauswahl im Dialog
        /// mit allen notwenigen Methodenaufrufen.
        /// </summary>
        private void InitRessLaufkarten()
        {
            //Ressourcenart einfügen
            this.cbRessArt.Items.Add(WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft);            
            this.cbRessArt.Items.Add(WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine);
            WindowsControlLibrary.SpecialControls.Strukturen.TypNamenAnzeigen(this.cbRessArt);
            //Auswahl Ressource deakvtivieren
            this.ucRessBis.Enabled = false;
            this.ucRessVon.Enabled = false;
            
            //OKButton abfangen, da wir eigene Aktionen gemacht werden sollen       
            this.buOK = this.OkButton;
            // buOK must be assigned before the preselection below, because
            // cbRessArt_SelectedIndexChanged writes to buOK.Enabled and would hit a null reference
            // without it.
            this.buOK.Click += new System.EventHandler(this.buOk_Click);
            this.buOK.Enabled = false;

            #region Ressourcenart vorselektieren
            //default vorsetzen
            if(cbRessArt.SelectedIndex == -1)
            {
                // Setting index 0 fires cbRessArt_SelectedIndexChanged. That enables both pickers
                // and turns OK back on, so the disabling above only lasts while the list is empty.
                cbRessArt.SelectedIndex = 0;
            }
            #endregion
        }

        /// <summary>
        /// Die benutzten Resourcen löschen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && ( components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung -
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
		private void InitializeComponent()
		{
            this.lbRessArt = new WindowsControlLibrary.FenvitoLabel();
            this.lbRessVon = new WindowsControlLibrary.FenvitoLabel();
            this.cbRessArt = new WindowsControlLibrary.FenvitoComboBox();
            this.ucRessVon = new PPS.RessourcenPicker();
            this.lbRessBis = new WindowsControlLibrary.FenvitoLabel();
            this.ucRessBis = new PPS.RessourcenPicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbRessArt
            // 
            this.lbRessArt.Location = new System.Drawing.Point(8, 16);
            this.lbRessArt.Name = "lbRessArt";
            this.lbRessArt.Size = new System.Drawing.Size(88, 23);
            this.lbRessArt.TabIndex = 0;
            this.lbRessArt.Text = "Ressourcenart";
            this.lbRessArt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbRessVon
            // 
            this.lbRessVon.Location = new System.Drawing.Point(8, 48);
            this.lbRessVon.Name = "lbRessVon";
            this.lbRessVon.Size = new System.Drawing.Size(88, 23);
            this.lbRessVon.TabIndex = 1;
            this.lbRessVon.Text = "von Ressource";
            this.lbRessVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRessArt
            // 
            this.cbRessArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRessArt.Location = new System.Drawing.Point(104, 16);
            this.cbRessArt.Name = "cbRessArt";
            this.cbRessArt.Protected = false;
            this.cbRessArt.Size = new System.Drawing.Size(240, 23);
            this.cbRessArt.TabIndex = 2;
            this.cbRessArt.SelectedIndexChanged += new System.EventHandler(this.cbRessArt_SelectedIndexChanged);
            // 
            // ucRessVon
            // 
            this.ucRessVon.AllowEmpty = true;
            this.ucRessVon.BezeichnungVisible = true;
            this.ucRessVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucRessVon.Location = new System.Drawing.Point(104, 48);
            this.ucRessVon.Name = "ucRessVon";
            this.ucRessVon.Nummer = "";
            this.ucRessVon.Protected = false;
            this.ucRessVon.Ressource = null;
            this.ucRessVon.RessourcenNummer = "";
            this.ucRessVon.Size = new System.Drawing.Size(240, 22);
            this.ucRessVon.TabIndex = 3;
            this.ucRessVon.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Ressource;
            // 
            // lbRessBis
            // 
            this.lbRessBis.Location = new System.Drawing.Point(352, 48);
            this.lbRessBis.Name = "lbRessBis";
            this.lbRessBis.Size = new System.Drawing.Size(24, 23);
            this.lbRessBis.TabIndex = 4;
            this.lbRessBis.Text = "bis";
            this.lbRessBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucRessBis
            // 
            this.ucRessBis.AllowEmpty = true;
            this.ucRessBis.BezeichnungVisible = true;
            this.ucRessBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.ucRessBis.Location = new System.Drawing.Point(384, 48);
            this.ucRessBis.Name = "ucRessBis";
            this.ucRessBis.Nummer = "";
            this.ucRessBis.Protected = false;
            this.ucRessBis.Ressource = null;
            this.ucRessBis.RessourcenNummer = "";
            this.ucRessBis.Size = new System.Drawing.Size(240, 22);
            this.ucRessBis.TabIndex = 5;
            this.ucRessBis.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Ressource;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbRessVon);
            this.groupBox1.Controls.Add(this.ucRessVon);
            this.groupBox1.Controls.Add(this.lbRessBis);
            this.groupBox1.Controls.Add(this.ucRessBis);
            this.groupBox1.Controls.Add(this.cbRessArt);
            this.groupBox1.Controls.Add(this.lbRessArt);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(634, 79);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // RessLaufkartenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(634, 119);
            this.Controls.Add(this.groupBox1);
            this.Name = "RessLaufkartenDialog";
            this.Text = "Ressourcenkarten drucken";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.RessLaufkartenDialog_Closing);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void cbRessArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Zuweisung Ressourcenart an RessourcenPicker
            if(cbRessArt.SelectedIndex != -1)
            {
                // Both pickers get the same type, so the "from" and "to" resources always come
                // from the same kind of resource.
                ucRessBis.Typ = (WindowsControlLibrary.SpecialControls.StrukturTyp)this.cbRessArt.SelectedItem;
                ucRessVon.Typ = (WindowsControlLibrary.SpecialControls.StrukturTyp)this.cbRessArt.SelectedItem;
                ucRessBis.Enabled = true;
                ucRessVon.Enabled = true;
                this.buOK.Enabled = true;
            }            
            else
            {
                this.buOK.Enabled = false;
            }
        }

        #region buOk_Click
        //OK-Button
        private void buOk_Click(object sender, System.EventArgs e)
        {
            if(this.cbRessArt.SelectedIndex != -1)
            {
                // The casts to Arbeitskraft and Maschine depend on the pickers' Typ matching the
                // selected item, which cbRessArt_SelectedIndexChanged ensures. Both ends of the
                // range must be chosen; if either picker is empty, the code falls through to the
                // notice.
                if((WindowsControlLibrary.SpecialControls.StrukturTyp)this.cbRessArt.SelectedItem == WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft &&
                    this.ucRessVon.Ressource != null && this.ucRessBis.Ressource != null)
                {
                    RessourcenLoad ressLoad = new RessourcenLoad();
                    ressLoad.InitRessTypArbeitskraft(((Arbeitskraft)ucRessVon.Ressource).Nummer, ((Arbeitskraft)ucRessBis.Ressource).Nummer);
                    // Returning here skips the error flag, so the Closing handler lets the dialog
                    // close.
                    return;
                }
                else if((WindowsControlLibrary.SpecialControls.StrukturTyp)this.cbRessArt.SelectedItem == WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine &&
                    this.ucRessVon.Ressource != null && this.ucRessBis.Ressource != null)
                {
                    RessourcenLoad ressLoad = new RessourcenLoad();
                    ressLoad.InitRessTypMaschinen(((Maschine)ucRessVon.Ressource).Nummer, ((Maschine)ucRessBis.Ressource).Nummer);
                    return;
                }
                //Falsche Eingabe
                FenvitoEvents.Notification(Sprachtools.Translate("Bitte überprüfen sie ihre Eingabe!"));
                // This flag is read by RessLaufkartenDialog_Closing, which cancels the close so
                // the user can correct the input.
                falscheEingabe = true;
            }
        }
        #endregion

        private void RessLaufkartenDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(this.falscheEingabe == true)
            {
                // The flag is reset before cancelling, so only one close is blocked per faulty OK
                // click and a later close (e.g. Cancel) goes through.
                this.falscheEingabe = false;
                e.Cancel = true;
            }
        }	       
	}
}
