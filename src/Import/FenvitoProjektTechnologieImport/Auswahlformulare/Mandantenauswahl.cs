/*
 * A Windows Forms dialog for keeping a list of client numbers to exclude from the technology
 * import. A string ArrayList backs the list view. The add and remove buttons change that list and
 * then rebuild the view from it. Callers fill the view with ListViewVonAußenBeschreiben and read
 * the result with ListViewVonAußenLesen, which first copies the view back into the list. OK and
 * Abbrechen only set the dialog result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Import.FenvitoProjektTechnologieImport.Auswahlformulare
{
	/// <summary>
	/// Formularbeschreibung für Mandantenauswahl.
	/// </summary>
	public class Mandantenauswahl : System.Windows.Forms.Form
	{
        private System.Windows.Forms.GroupBox gbMandantenausschließen;
        private System.Windows.Forms.ColumnHeader chMandantennummer;
        private System.Windows.Forms.Button buEntfernen;
        private System.Windows.Forms.Button buAbbrechen;
        private System.Windows.Forms.Button buOk;
        private WindowsControlLibrary.FenvitoLabel lblMandantennummer;
        private System.Windows.Forms.ListView lvMandanten;
        private WindowsControlLibrary.IntegerTextBox tbMandantennummer;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buAusschließen;
        private System.Windows.Forms.ImageList ImageList;
        private System.ComponentModel.IContainer components;

		#region Konstruktoren & Destruktoren
        /// <summary>
        /// Holds the excluded numbers as strings, and the view is rebuilt from it after every
        /// button click. The two can drift apart until MandantenRefresh copies the view back.
        /// </summary>
        private System.Collections.ArrayList mandanten = new ArrayList();

		public Mandantenauswahl()
		{
			InitializeComponent();
			// The handlers are attached after InitializeComponent because the buttons only exist
			// once it has run.
			buAusschließen.Click += new EventHandler(buAusschließen_Click);
			buEntfernen.Click += new EventHandler(buEntfernen_Click);

            this.toolTip.SetToolTip(this.buAusschließen, Fenvito.Globalization.Sprachtools.Translate("Mandantennummer ausschließen"));
            this.toolTip.SetToolTip(this.buEntfernen, Fenvito.Globalization.Sprachtools.Translate("Mandantennummer aus der Ausschlußliste löschen"));
            this.toolTip.SetToolTip(this.lvMandanten, Fenvito.Globalization.Sprachtools.Translate("Enthält Mandanten die vom Technologieimport ausgeschlossen werden"));
            
		}


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Mandantenauswahl));
            this.gbMandantenausschließen = new System.Windows.Forms.GroupBox();
            this.tbMandantennummer = new WindowsControlLibrary.IntegerTextBox();
            this.buEntfernen = new System.Windows.Forms.Button();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.buAusschließen = new System.Windows.Forms.Button();
            this.lblMandantennummer = new WindowsControlLibrary.FenvitoLabel();
            this.lvMandanten = new System.Windows.Forms.ListView();
            this.chMandantennummer = new System.Windows.Forms.ColumnHeader();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buOk = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbMandantenausschließen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMandantenausschließen
            // 
            this.gbMandantenausschließen.Controls.Add(this.tbMandantennummer);
            this.gbMandantenausschließen.Controls.Add(this.buEntfernen);
            this.gbMandantenausschließen.Controls.Add(this.buAusschließen);
            this.gbMandantenausschließen.Controls.Add(this.lblMandantennummer);
            this.gbMandantenausschließen.Controls.Add(this.lvMandanten);
            this.gbMandantenausschließen.Location = new System.Drawing.Point(16, 8);
            this.gbMandantenausschließen.Name = "gbMandantenausschließen";
            this.gbMandantenausschließen.Size = new System.Drawing.Size(360, 232);
            this.gbMandantenausschließen.TabIndex = 5;
            this.gbMandantenausschließen.TabStop = false;
            this.gbMandantenausschließen.Text = "Mandanten ausschließen";
            // 
            // tbMandantennummer
            // 
            this.tbMandantennummer.Format = null;
            this.tbMandantennummer.Location = new System.Drawing.Point(128, 56);
            this.tbMandantennummer.MaxLength = 3;
            this.tbMandantennummer.MaxValue = 999;
            this.tbMandantennummer.MinValue = 0;
            this.tbMandantennummer.Name = "tbMandantennummer";
            this.tbMandantennummer.Size = new System.Drawing.Size(48, 20);
            this.tbMandantennummer.TabIndex = 6;
            this.tbMandantennummer.Text = "1";
            this.tbMandantennummer.Value = 1;
            // 
            // buEntfernen
            // 
            this.buEntfernen.ImageIndex = 1;
            this.buEntfernen.ImageList = this.ImageList;
            this.buEntfernen.Location = new System.Drawing.Point(136, 152);
            this.buEntfernen.Name = "buEntfernen";
            this.buEntfernen.Size = new System.Drawing.Size(40, 32);
            this.buEntfernen.TabIndex = 5;
            // 
            // ImageList
            // 
            this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buAusschließen
            // 
            this.buAusschließen.ImageIndex = 0;
            this.buAusschließen.ImageList = this.ImageList;
            this.buAusschließen.Location = new System.Drawing.Point(136, 112);
            this.buAusschließen.Name = "buAusschließen";
            this.buAusschließen.Size = new System.Drawing.Size(40, 32);
            this.buAusschließen.TabIndex = 4;
            // 
            // lblMandantennummer
            // 
            this.lblMandantennummer.Location = new System.Drawing.Point(8, 56);
            this.lblMandantennummer.Name = "lblMandantennummer";
            this.lblMandantennummer.Size = new System.Drawing.Size(112, 24);
            this.lblMandantennummer.TabIndex = 3;
            this.lblMandantennummer.Text = "Mandantennummer:";
            // 
            // lvMandanten
            // 
            this.lvMandanten.AllowColumnReorder = true;
            this.lvMandanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMandantennummer});
            this.lvMandanten.FullRowSelect = true;
            this.lvMandanten.GridLines = true;
            this.lvMandanten.HideSelection = false;
            this.lvMandanten.Location = new System.Drawing.Point(192, 32);
            this.lvMandanten.MultiSelect = false;
            this.lvMandanten.Name = "lvMandanten";
            this.lvMandanten.Size = new System.Drawing.Size(160, 176);
            this.lvMandanten.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvMandanten.TabIndex = 0;
            this.lvMandanten.View = System.Windows.Forms.View.Details;
            // 
            // chMandantennummer
            // 
            this.chMandantennummer.Text = "Außgeschlossene Mandanten";
            this.chMandantennummer.Width = 156;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buAbbrechen.Location = new System.Drawing.Point(288, 248);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
            this.buAbbrechen.TabIndex = 6;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // buOk
            // 
            this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOk.Location = new System.Drawing.Point(184, 248);
            this.buOk.Name = "buOk";
            this.buOk.Size = new System.Drawing.Size(88, 24);
            this.buOk.TabIndex = 7;
            this.buOk.Text = "Ok";
            // 
            // Mandantenauswahl
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(392, 285);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.gbMandantenausschließen);
            this.Name = "Mandantenauswahl";
            this.Text = "Erweiterte Einstellungen";
            this.gbMandantenausschließen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Methoden
        private void MandantenListViewFüllen()
        {
            // Clearing first keeps each rebuild from appending duplicates. The view sorts
            // ascending as strings, so "10" is listed before "9".
            this.lvMandanten.Items.Clear();
            
            foreach (string mandantennummer in this.mandanten)
            {
                ListViewItem item = new ListViewItem(mandantennummer);
                this.lvMandanten.Items.Add(item);
            }

        }
        /// <summary>
        /// Every element must be a string, or the foreach cast throws. A null or empty argument
        /// leaves the view empty, and the refresh below then empties the backing list.
        /// </summary>
        public void ListViewVonAußenBeschreiben(System.Collections.ArrayList externe)
        {
            this.lvMandanten.Items.Clear();
            if (externe != null && externe.Count > 0)
            {
                foreach (string mandantennummer in externe)
                {
                    this.lvMandanten.Items.Add(mandantennummer);
                }
            }
            this.MandantenRefresh();
        }
        private void MandantenRefresh()
        {

            // Clearing and then copying every item makes the list match the view exactly, in the
            // view's sorted order.
            if (this.mandanten != null && this.mandanten.Count > 0)
            {
                this.mandanten.Clear();
            }

            if (this.lvMandanten.Items.Count > 0)
            {
                foreach (ListViewItem item in this.lvMandanten.Items)
                {
                    this.mandanten.Add(item.Text);
                }
            }


        }
        public System.Collections.ArrayList ListViewVonAußenLesen()
        {
            // Returns the form's own list instance, not a copy.
            this.MandantenRefresh();
            return this.mandanten;
        }
        #endregion
        #region Eventhandling
        private void buAusschließen_Click(object sender, System.EventArgs e)
        {

            // The box's current text is appended without a duplicate check. The designer limits
            // the box to 0–999 with at most three characters.
            this.mandanten.Add(tbMandantennummer.Text);
            this.MandantenListViewFüllen();
        }

        private void buEntfernen_Click(object sender, System.EventArgs e)
        {
            if (lvMandanten.FocusedItem != null)
            {
                // A new list replaces the old one, so a list returned earlier by
                // ListViewVonAußenLesen keeps its previous contents.
                this.mandanten = new ArrayList();
                foreach (ListViewItem item in lvMandanten.Items)
                {
                    // Matching is by text, so every equal entry goes. For example, "3","7","3"
                    // with a focused "3" leaves only "7".
                    if (!lvMandanten.FocusedItem.Text.Equals( item.Text))
                    {
                        this.mandanten.Add(item.Text);
                    }
                }
                this.MandantenListViewFüllen();
            }
            else
            {
                // With no focused item, only a translated notice is shown and the list stays
                // unchanged.
                FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Sie haben kein zu löschenden Mandanten ausgewählt."), Fenvito.Globalization.Sprachtools.Translate("Hinweis"));
            }
        }
        #endregion

    }
}
