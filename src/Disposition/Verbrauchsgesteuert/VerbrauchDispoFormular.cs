/*
 * Window for the consumption-based disposition, which adds a show button and a calculate button to
 * the base form's toolbar. Showing fills the embedded VerbrauchDispoGround control and turns on
 * calculation. Calculating needs a selected article and asks a wizard for the procedure, the
 * period counts and the factors. It then builds a VerbrauchDispo for the query, runs
 * Berechnungsgrundlage on a copy of the article and shows the result in a dialog. UpdateButtons
 * enables the two buttons depending on whether an article is selected.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
namespace Disposition.Verbrauchsgesteuert
{
	/// <summary>
	/// Summary description for VerbauchDispoFormular.
	/// </summary>
	public class VerbrauchDispoFormular:WindowsControlLibrary.FenvitoBaseForm
	{
		#region Variablendeklaration
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Image 0 is used for the show button and image 1 for the calculate button.
		/// </summary>
		private System.Windows.Forms.ImageList ilDispo;
		private Disposition.Verbrauchsgesteuert.VerbrauchDispoGround verbrauchDispoGround1;
        /// <summary>
        /// Created in the user constructor, not in InitializeComponent, so they exist only after
        /// that constructor has run.
        /// </summary>
        public System.Windows.Forms.ToolBarButton buAnzeigen;
        public System.Windows.Forms.ToolBarButton buBerechnen;
		/// <summary>
		/// Replaced by a new instance, built from the wizard's values, on each calculation.
		/// </summary>
		private VerbrauchDispo verbrdispo;
		private VerbrauchDispoWizardForm verbrdispowizard;
		private Berechnungsgrundlage berechGrund;
        private BedarfErgebnisFormular ergebForm;
		#endregion
		public VerbrauchDispoFormular() : base(CallaTia.LizenzTyp.DispoEx, "06")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitFenvitoBaseClass(null, null, false);
		}

		public VerbrauchDispoFormular(Benutzerverwaltung.User user) : this()
		{
			// The ground control is initialised before the toolbar buttons are built.
			verbrauchDispoGround1.Init();
			this.user = Benutzerverwaltung.User.Current;
			
			//Toolbarbutton Buttons mit einfügen
			//Zuerst Anzeige
			buAnzeigen = new ToolBarButton("Anzeigen");
			this.buAnzeigen.ToolTipText = "Anzeigen des Vergangenheitsbedarfes";
			this.buAnzeigen.ImageIndex = AddImageToImageList(this.ilDispo.Images[0]);
			// Inserted at positions 2 and 3, so the show button comes before the calculate button.
			this.toolBar.Buttons.Insert(2,this.buAnzeigen);

			//Berechnen durchführen
			buBerechnen = new ToolBarButton("Berechnen");
			this.buBerechnen.ToolTipText = "Berechnung des Bedarfes";
			this.buBerechnen.ImageIndex = AddImageToImageList(this.ilDispo.Images[1]);
			this.toolBar.Buttons.Insert(3,this.buBerechnen);
			this.buBerechnen.Enabled = false;

            // The form edits no record (Datensatz returns null), so the base form's record buttons
            // are hidden.
            this.buDrucken.Visible = false;
            this.buNeu.Visible = false;
            this.buBearbeiten.Visible = false;
            this.buSpeichern.Visible = false;
            this.buVerwerfen.Visible = false;
            this.buLöschen.Visible = false;
			

			verbrdispo = new VerbrauchDispo();
            // Must come after both buttons are created, because UpdateButtons sets their Enabled
            // state.
            UpdateButtons();
		}

		#region Properties		
        /// <summary>
        /// Returning null tells the base form that there is no record behind this window.
        /// </summary>
        protected override IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region Methoden
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VerbrauchDispoFormular));
            this.ilDispo = new System.Windows.Forms.ImageList(this.components);
            this.verbrauchDispoGround1 = new Disposition.Verbrauchsgesteuert.VerbrauchDispoGround();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(800, 44);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Name = "buAbbrechen";
            // 
            // buOK
            // 
            this.buOK.Name = "buOK";
            // 
            // buErweitern
            // 
            this.buErweitern.Name = "buErweitern";
            // 
            // ilDispo
            // 
            this.ilDispo.ImageSize = new System.Drawing.Size(16, 16);
            this.ilDispo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDispo.ImageStream")));
            this.ilDispo.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // verbrauchDispoGround1
            // 
            this.verbrauchDispoGround1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verbrauchDispoGround1.Location = new System.Drawing.Point(0, 44);
            this.verbrauchDispoGround1.Name = "verbrauchDispoGround1";
            this.verbrauchDispoGround1.Size = new System.Drawing.Size(800, 409);
            this.verbrauchDispoGround1.TabIndex = 46;
            // 
            // VerbrauchDispoFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(800, 453);
            this.Controls.Add(this.verbrauchDispoGround1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VerbrauchDispoFormular";
            this.Text = "verbrauchsgesteuerte Disposition";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.verbrauchDispoGround1, 0);
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Einfügen von Toolbarbuttons
		/// Events vom Toolbar
		/// </summary>
		/// <param name="e"></param>
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            //Anzeigen: zuerst einen Artikel suchen, dann werden die einzelnen Perioden angezeigt
			if (e.Button == buAnzeigen)
			{
				verbrauchDispoGround1.Anzeige();
				// Enabled whatever the selection is; the calculate branch below checks for an
				// article and warns when there is none.
				this.buBerechnen.Enabled = true;
			}
			//Berechnen: Als erstes wird ein Dialog mit der Verfahren- und Periodenauswahl angezeigt.
			//Nach der Verfahrenauswahl wird die Berechnung nach der angegebenen Formeln berechnet
			//und angezeigt.
			else if (e.Button == buBerechnen)
            {
                //Wenn kein Datensatz ausgewählt wurde
                if (verbrauchDispoGround1.SelekArtObj == null)
                {
                    MessageBox.Show(Sprachtools.Translate("Bitte einen Artikel auswählen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                //Berechnungs-Wizzard wird aufgerufen
                else
                {
                    verbrdispowizard = new VerbrauchDispoWizardForm();
                    // If the wizard is cancelled, it is disposed and nothing is computed.
                    if (verbrdispowizard.ShowDialog() != DialogResult.OK)
                    {
                        verbrdispowizard.Dispose();
                        return;
                    }
                    else
                    {
                        // Built with the wizard's procedure and counts so that the query window
                        // matches the array length that Berechnungsgrundlage allocates.
                        verbrdispo = new VerbrauchDispo(verbrdispowizard.ProgVerfAuswahl, verbrdispowizard.AnzPerGleit,
                            verbrdispowizard.AnzPerGewog, verbrdispowizard.AnzPerExp);

                        // The constructor gives its article an array of the forecast's periods: it works
                        // on a copy of the picked one, whose periods the list goes on showing.
                        ArtikelObjekte gewählt = verbrauchDispoGround1.SelekArtObj;
                        ArtikelObjekte artikel = new ArtikelObjekte { ArtID = gewählt.ArtID, NummerObjekt = gewählt.NummerObjekt, BezObjekt = gewählt.BezObjekt, EinheitObjekt = gewählt.EinheitObjekt };
                        // The constructor sizes the article's period array; Berechnung then sets
                        // verbrdispo's ArtikelIdent, runs the query for this single article and
                        // computes the chosen forecast.
                        berechGrund = new Berechnungsgrundlage(artikel, verbrdispowizard.ProgVerfAuswahl,
                            verbrdispowizard.AnzPerGleit, verbrdispowizard.AnzPerGewog, verbrdispowizard.AnzPerExp, verbrdispowizard.FaktorList, verbrdispowizard.FaktorExp, verbrdispo);
                        berechGrund.Berechnung();
                        // The result dialog gets both the calculation and the copied article,
                        // whose periods now hold the queried amounts.
                        ergebForm = new BedarfErgebnisFormular(berechGrund, artikel);
                        ergebForm.ShowDialog();
                        ergebForm.Dispose();
                        // The wizard is disposed only after the calculation, because its values
                        // are read up to that point.
                        verbrdispowizard.Dispose();
                    }
                }
            }
            else
                base.OnToolbarButtonClick(e);
		}

		/// <summary>
		/// Show is enabled only when no article is selected and calculate only when one is; help
		/// and close stay enabled in both cases.
		/// </summary>
		protected override void UpdateButtons()
		{
            if (verbrauchDispoGround1.SelekArtObj == null)
            {
                this.buAnzeigen.Enabled = true;
                this.buBerechnen.Enabled = false;
            }
            else if (verbrauchDispoGround1.SelekArtObj != null)
            {
                this.buAnzeigen.Enabled = false;
                this.buBerechnen.Enabled = true;
            }

            this.buHilfe.Enabled = true;
            this.buBeenden.Enabled = true;
			
		}
		#endregion
	}

}
