/*
 * Defines the Bewerber window on top of PersonalFormular. The constructor builds the designer
 * controls, runs the base Bewerber setup, passes role codes to the base, wires an Enter handler to
 * each of five tab pages, and then lets the base adjust the tab display. Each Enter handler stores
 * the role code paired with its page in aktRolle and then calls that page's read-only routine. The
 * second constructor runs all of this first and then starts a search for a given ID.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using CallaTia;
using System.ComponentModel;
using System.Drawing;

namespace PersonalModul{
	/// <summary>
	/// Formular für den Bewerbermanager
	/// </summary>
	public class BewerberFormular : PersonalFormular {
		private System.ComponentModel.IContainer components;

		public BewerberFormular(User user) : base(user, LizenzTyp.WaWi_Personal, "E0") {
			InitializeComponent();
			
			OnInitBewerber();
			base.RolleBeimStartFestlegen("E0","A8","E3","E4","E1","E5", null);
			
			tabPagePersonal.Enter += new EventHandler(tabPagePersonalEnter);
			tabPageZeiterfassung.Enter += new EventHandler(tabPageZeiterfassungEnter);
			tabPageKontakte.Enter += new EventHandler(tabPageKontakteEnter);
			tabPageVertrauliches.Enter += new EventHandler(tabPageVertraulichesEnter);
			tabPageDokumente.Enter += new EventHandler(tabPageDokumenteEnter);
			
			// The role codes and the tab pages are passed in matching order, each list closed by
			// null: A8 with tabPagePersonal, E3 with tabPageZeiterfassung, E4 with
			// tabPageKontakte, E1 with tabPageVertrauliches and E5 with tabPageDokumente.
			base.TabPagesAnzeigeAnpassen(tcFormular, "A8","E3","E4","E1","E5", null,
			                             tabPagePersonal, tabPageZeiterfassung, tabPageKontakte, tabPageVertrauliches, tabPageDokumente, null);
		}

		/// <summary>
		/// Chaining to the first constructor builds and wires everything before ucSuchPanel is
		/// used, so the search runs against a complete form. The id is searched as text in the
		/// "Personal-Nr." field.
		/// </summary>
		public BewerberFormular(User user, int id) : this ( user) {
			ucSuchPanel.SuchenNach(id.ToString(), "Personal-Nr.");
		}

		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BewerberFormular));
            this.tcFormular.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // buKopieren
            // 
            this.buKopieren.Enabled = false;
            // 
            // buSpeichern
            // 
            this.buSpeichern.Enabled = false;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Enabled = false;
            // 
            // BewerberFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1000, 688);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BewerberFormular";
            this.Text = "Bewerber";
            this.tcFormular.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Event-Handler für TabPages
		private void tabPagePersonalEnter(object sender, EventArgs e) {
			aktRolle = "A8";
			tabPagePersonalSchreibgeschützt();
		}
		
		private void tabPageZeiterfassungEnter(object sender, EventArgs e) {
			aktRolle = "E3";
			tabPageZeiterfassungSchreibgeschützt();
		}
		
		private void tabPageKontakteEnter(object sender, EventArgs e) {
			aktRolle = "E4";
			tabPageKontakteSchreibgeschützt();
		}

		private void tabPageDokumenteEnter(object sender, EventArgs e) {
			aktRolle = "E5";
			tabPageDokumenteSchreibgeschützt();
		}
		
		private void tabPageVertraulichesEnter(object sender, EventArgs e) {
			aktRolle = "E1";
			tabPageVertraulichesSchreibgeschützt();
		}
		#endregion
	}
}
