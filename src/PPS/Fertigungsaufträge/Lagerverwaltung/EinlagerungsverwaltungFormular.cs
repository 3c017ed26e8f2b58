/*
 * A Windows Forms window that books produced quantity of a production order's main position into a
 * storage location. Choosing an order in the picker raises AuswahlGeändert, which runs MaskenLaden
 * to fill the quantities and unlock the input fields, then UpdateButtons to enable the Einlagern
 * toolbar button. A click on that button reaches Einlagern through OnToolbarButtonClick. Einlagern
 * validates the input, asks for confirmation, and books either directly or through
 * NummernvergabeDialog. It then saves the order and reloads the mask. Every method reads the order
 * held by ucAuftrag, and the Enabled flag of the einlagern button is what gates the booking.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
using CallaTia;
using LagerModul;
using LVerw = LagerModul.Lagerverwaltung;
using Fenvito.Globalization;
using Benutzerverwaltung;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    /// <summary>
    /// The only inputs the user can change are the order picker, the location picker and the
    /// quantity to book. The designer marks every other quantity control as protected, so those are
    /// display only.
    /// </summary>
    public class EinlagerungsverwaltungFormular : WindowsControlLibrary.FenvitoBaseForm	
	{ 
        #region Felder
        /// <summary>
        /// Shows the main position's Eingelagert value. Einlagern subtracts it from the total to
        /// get the largest quantity that may still be booked.
        /// </summary>
        private WindowsControlLibrary.EinheitenControl ucBereitsEingelagerteMenge;
        private WindowsControlLibrary.FenvitoLabel label8;
        /// <summary>
        /// This toolbar button is built in the constructor, not by the designer.
        /// OnToolbarButtonClick matches it by reference, and Einlagern reads its Enabled flag as a
        /// guard.
        /// </summary>
        private ToolBarButton einlagern;
        private PPS.Planung.Technologien.TechnologiePicker ucTechnologie;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoLabel label2;
        /// <summary>
        /// Its Lagerplatz becomes the position's booking location. Its LagerBereich must be set
        /// before Einlagern will book.
        /// </summary>
        private LagerModul.LagerPicker ucLager;
        private WindowsControlLibrary.EinheitenControl ucSollMenge;
        private WindowsControlLibrary.EinheitenControl ucZusatzMenge;
        private WindowsControlLibrary.EinheitenControl ucMehrMenge;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label4;
        private WindowsControlLibrary.FenvitoLabel label5;
        private WindowsControlLibrary.FenvitoLabel label6;
        /// <summary>
        /// Holds Soll plus Zusatz plus Mehr as computed in MaskenLaden. It is the upper bound for
        /// everything booked in.
        /// </summary>
        private WindowsControlLibrary.EinheitenControl ucGesamtMenge;
        /// <summary>
        /// The only editable quantity field. MinValue is 0, and Einlagern caps it at total minus
        /// already stored.
        /// </summary>
        private WindowsControlLibrary.EinheitenControl ucEinlagerungsmenge;
        private WindowsControlLibrary.FenvitoTabControl tcFormular;
        private TabPage tabEinlagerung;
        private GroupBox gbAuftrag;
        private WindowsControlLibrary.FenvitoLabel laAuftrag;
        /// <summary>
        /// The selected order is the shared state of the form; null means no order is loaded. Its
        /// AuswahlGeändert event is wired in InitializeComponent.
        /// </summary>
        private FertigungsauftragPicker ucAuftrag;
        private WindowsControlLibrary.FenvitoLabel laEinlagerungsmenge;
        /// <summary>
        /// Image 0 of this list is the icon of the Einlagern toolbar button.
        /// </summary>
        private ImageList ilIcons;
        private GroupBox groupBox1;
        private System.ComponentModel.IContainer components;

		#endregion

        #region Properties
        protected override WindowsControlLibrary.IDatensatz Datensatz
		{
            get
            {
                // The form has no record of its own; bookings go through the selected order's main
                // position.
                return null;				
			}
		}

		#endregion

        #region Konstruktoren
        /// <summary>
        /// The steps run in this order: designer controls, database connection of the current user,
        /// base initialisation, toolbar, field defaults, and finally the empty mask.
        /// </summary>
        public EinlagerungsverwaltungFormular() : base(LizenzTyp.WaWi, "50")
		{	
			// Needed for Win Form Designer support
			InitializeComponent();
            
            // With no current user, dbConn is left unassigned.
            user    = Benutzerverwaltung.User.Current;
            if(user != null)
            {
                this.dbConn = user.Datenbankverbindung;

            }
            
            // ------------------------------------------------
            // Basis Initialisierung. Diese Methode ist so früh 
            // wie möglich aufzurufen.
            // ------------------------------------------------
              
			
            //Work-around wegen automat. Tabcontrol-Ausblendung
            this.InitFenvitoBaseClass(null, tcFormular, false);

			// ------------------------------------------------
			// Toolbar-Konfiguration 
			// ------------------------------------------------
            #region Toolbar-Konfiguration

            ToolBarButton einlagern = new ToolBarButton("Einlagern");
            einlagern.ToolTipText   = "Führt die Lagerbuchungen anhand der eingestellten Mengen durch (F12)";
            // AddImageToImageList returns the index the icon gets in the base toolbar image list.
            // ImageIndex needs that index, not the index 0 from ilIcons.
            einlagern.ImageIndex    = base.AddImageToImageList(this.ilIcons.Images[0]);
            // Inserted at toolbar position 2 before the standard edit buttons are removed below,
            // so its final position depends on this order.
            this.toolBar.Buttons.Insert(2, einlagern);
            // The local variable shadows the field, so the field is only set here.
            this.einlagern          = einlagern;

            // UpdateButtons reads this.einlagern, so the field must be assigned before this call.
            this.UpdateButtons();

            // This form never edits or saves a record, so the edit, save, discard and delete
            // buttons are taken off the toolbar.
            this.toolBar.Buttons.Remove(buBearbeiten);
            this.toolBar.Buttons.Remove(buSpeichern);
            this.toolBar.Buttons.Remove(buVerwerfen);
            this.toolBar.Buttons.Remove(buLöschen);

            #endregion
    
            // ------------------------------------------------
            // Default-Einstellungen
            // NKS
            // ------------------------------------------------
            this.ucEinlagerungsmenge.MinValue = 0;
            // The quantity field is locked until an order is loaded; MaskenLaden unlocks it.
            this.ucEinlagerungsmenge.Protected= true;

            // The settings object is fetched once, and all six quantity controls take their
            // decimal places from it.
            WindowsControlLibrary.FenvitoEinrichtung ei = WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung();
            // All quantity fields use the same number of decimal places as the messages in
            // Einlagern.
            this.ucGesamtMenge.MaxNachkommaStellen          = ei.MengenAngabenNKS_PPS;
            this.ucEinlagerungsmenge.MaxNachkommaStellen    = ei.MengenAngabenNKS_PPS;
            this.ucBereitsEingelagerteMenge.MaxNachkommaStellen = ei.MengenAngabenNKS_PPS;
            this.ucMehrMenge.MaxNachkommaStellen            = ei.MengenAngabenNKS_PPS;
            this.ucSollMenge.MaxNachkommaStellen            = ei.MengenAngabenNKS_PPS;
            this.ucZusatzMenge.MaxNachkommaStellen          = ei.MengenAngabenNKS_PPS;

            // The location picker stays locked until MaskenLaden loads a valid order.
            this.ucLager.Protected = true;


            // -------------------------------------------------
            // Default: leere Maske laden
            // -------------------------------------------------
            this.LeereMaskeLaden(this.tabEinlagerung);
            // Focus starts on the order picker because nothing else can be used before an order is
            // chosen.
            this.ActiveControl = this.ucAuftrag;
        }
		#endregion

        #region UpdateButtons
        /// <summary>
        /// Runs after the constructor, Neu, Einlagern and a change of order. It sets all flags
        /// first and then hands the search-dialog mode to PrepareButtons.
        /// </summary>
        protected override void UpdateButtons()
		{
            buAbbrechen.Enabled		= false;
            buBearbeiten.Enabled	= false;
            buDrucken.Enabled		= false;
            buErweitern.Enabled		= false;
            buKopieren.Enabled		= false;
            buLöschen.Enabled		= false;
            buOK.Enabled			= false;
            buSpeichern.Enabled		= false;
            buVerwerfen.Enabled		= false;
            buNeu.Enabled			= true;
            
            // Booking in needs an order selected; every other standard button except Neu stays off
            // on this form.
            einlagern.Enabled       = this.ucAuftrag.Fertigungsauftrag != null;
            
            this.PrepareButtons(base.SuchDialogModus);
        }
        #endregion

        #region OnToolbarButtonClick
        /// <summary>
        /// Only the button whose reference equals this.einlagern is handled here. Every other
        /// button goes to the base class.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{

            if(e.Button == this.einlagern)
            {
                this.Einlagern();
            }
            else
            {
                base.OnToolbarButtonClick(e);
            }
        }
        #endregion

        #region Neu
        /// <summary>
        /// Drops the current selection without saving anything. It locks the quantity textbox and
        /// the location picker again and puts focus back on the order picker.
        /// </summary>
        protected override void Neu()
        {
            this.LeereMaskeLaden(this.tabEinlagerung);
            this.ucEinlagerungsmenge.TextboxProtected   = true;
            this.ucLager.Protected                      = true;

            this.UpdateButtons();
            
            this.ActiveControl = this.ucAuftrag;
        }
        #endregion

        #region Einlagern
        /// <summary>
        /// Books the entered quantity of the order's main position into the chosen location, either
        /// directly or through the serial/batch number dialog.
        /// </summary>
        private void Einlagern()
        {

            // Wenn die Einlagerung nicht möglich ist, einfach
            // zurückspringen.
            if(!this.einlagern.Enabled)
            {
                // When no order is selected, UpdateButtons has disabled the button, so the method
                // returns without touching the order.
                return;
            }

            // Controls are validated first so values typed but not yet committed are in
            // WertEinheit before the checks below read them.
            this.ValidateAllControls(this.tabEinlagerung);

            // An ApplicationException is a rejection shown to the user as a warning. Any other
            // exception is shown as an error. Both paths go on to the finally block and the
            // delivery-state refresh.
            try
            {
                // The order is put into edit mode before any check. The finally block pairs this
                // call with LeaveEditmode.
                this.ucAuftrag.Fertigungsauftrag.QueryEditmode();

                //  die einzulagernde Menge darf die Gesamtmenge
                // minus der bereits eingelagerten nicht übersteigen
                WindowsControlLibrary.WertEinheit moeglicheEinlagerungsmenge = this.ucGesamtMenge.WertEinheit -
                    this.ucBereitsEingelagerteMenge.WertEinheit;

                // The location is checked before the quantity, so a missing location is reported
                // even when the quantity is too large.
                if(this.ucLager.LagerBereich == null)
                {
                    throw new System.ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Lagerbereich aus in den Sie einlagern möchten!"));
                }
                // The quantity may equal the remainder but not exceed it. Example: total 120,
                // already stored 100, so at most 20; entering 25 is rejected.
                if(moeglicheEinlagerungsmenge < this.ucEinlagerungsmenge.WertEinheit)
                {
                    // The format is "n" followed by the decimal places. With 2 places, a remainder
                    // of 1234.5 prints as 1,234.50 in an English culture.
                    throw new System.ApplicationException(Sprachtools.Translate("Es können maximal nur noch {0} eingelagert werden!", moeglicheEinlagerungsmenge.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS)));
                }

                // Only the main position of the order is booked.
                FertigungsauftragPosition position = this.ucAuftrag.Fertigungsauftrag.HauptPosition;
                // The quantity and location are written to the position before the question,
                // because the message reads them back from the position.
                position.EinlagerVorschlag     = this.ucEinlagerungsmenge.WertEinheit;
                position.Lagerplatz            = this.ucLager.Lagerplatz;
                // Any answer other than Yes throws, and the user sees the text as a warning. That
                // text is not passed through Sprachtools.Translate.
                if (DialogResult.Yes != MessageBox.Show(Sprachtools.Translate("Möchten Sie dass die Menge '{0}' in das Lager '{1}' eingelagert werden soll?", position.EinlagerVorschlag.ToString("n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS),position.Lagerplatz.FullName),Sprachtools.Translate("Frage?"),MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    throw new ApplicationException("Abbruch der Einlagerung!");
                // A zero quantity books nothing and opens no dialog, but the mask is still
                // reloaded below.
                if (position.EinlagerVorschlag.Wert != 0.0M)
                {
                    // && binds tighter than ||, so this reads as (serial-numbered with a positive
                    // SeriennrMenge) or batch-numbered; a batch-numbered item opens the dialog
                    // whatever its serial number state.
                    if (position.IstSeriennummerpflichtig && position.SeriennrMenge != null && position.SeriennrMenge.Wert>0 || position.IstChargennummerpflichtig)
                    {
                        // The dialog gets the position, including its EinlagerVorschlag, and
                        // returns a list of quantities with serial and batch numbers.
                        NummernvergabeDialog n = new NummernvergabeDialog(position);
                        // If the dialog is not confirmed with OK, nothing is booked. The order is
                        // still saved and the mask reloaded.
                        if (n.ShowDialog() == DialogResult.OK)
                        {
                            foreach (NummernvergabeMenge nm in n.Nummernliste)
                            {
                                // There is one booking per list entry, each with its own quantity,
                                // serial number and batch number.
                                position.ProduktEinlagern(nm.Menge, nm.SerienNr, nm.ChargenNr);
                            }
                        }
                    }
                    else
                    {
                        // Items without number handling book the whole proposed quantity in a
                        // single call.
                        position.Einlagern(position.EinlagerVorschlag);
                    }
                    // Save runs after both branches, so direct bookings and dialog bookings are
                    // stored the same way.
                    this.ucAuftrag.Fertigungsauftrag.Save();
                }
                // Reloading reads the new Eingelagert value, so the proposed quantity shrinks to
                // what is still open.
                this.MaskenLaden();

                this.UpdateButtons();        

            }

            catch(System.ApplicationException ex)
            {
                // Covers the missing location, a quantity that is too large, and a declined
                // confirmation.
                MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch(System.Exception ex)
            {
                // Any other failure, such as from QueryEditmode, the dialog or Save, is shown with
                // the stop icon.
                MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler!"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // The finally block runs even when the early validation throws, so LeaveEditmode
                // is reached after QueryEditmode in every path; a throw from QueryEditmode itself
                // also lands here, and this line assumes the order is still selected.
                this.ucAuftrag.Fertigungsauftrag.LeaveEditmode();
            }
            
            // This runs after the try block on every path, including a cancelled confirmation or a
            // rejected quantity, so the delivery state of documents is refreshed even when nothing
            // was booked.
            LVerw.UpdateBelegeLieferbarkeit();
        }
        #endregion

        #region MaskenLaden
        /// <summary>
        /// Fills the mask from the selected order, or resets it to the empty, locked state when no
        /// order is selected.
        /// </summary>
        protected override void MaskenLaden()
        {
            // No order selected gives the locked, empty mask with focus on the order picker.
            if(this.ucAuftrag.Fertigungsauftrag == null)
            {
                this.LeereMaskeLaden(this.tabEinlagerung);
                this.ucEinlagerungsmenge.TextboxProtected   = true;
                this.ucLager.Protected                      = true;

                this.ActiveControl = this.ucAuftrag;            
                return;
            }

            // Only orders that are eingesteuert, ausgesteuert or abgeschlossen may be booked in;
            // any other status clears the picker and leaves the mask unchanged.
            if(this.ucAuftrag.Fertigungsauftrag.Status != FertigungsauftragStatus.Eingesteuert &&
                this.ucAuftrag.Fertigungsauftrag.Status != FertigungsauftragStatus.Ausgesteuert &&
                this.ucAuftrag.Fertigungsauftrag.Status != FertigungsauftragStatus.Abgeschlossen)
            {
                MessageBox.Show(Sprachtools.Translate("Diese Operation ist nur bei Aufträgen möglich, die eingesteuert, ausgesteuert oder abgeschlossen sind."),Sprachtools.Translate("Einlagerung nicht möglich"),MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Clearing the order disables the Einlagern button once the caller runs
                // UpdateButtons.
                this.ucAuftrag.Fertigungsauftrag = null;
                return; 
            }

            // These display fields come straight from the order and its main position.
            this.ucTechnologie.Technologie  = this.ucAuftrag.Fertigungsauftrag.Technologie;
            // The location proposal is the main position's stored Lagerplatz. The user can change
            // it once the picker is unlocked below.
            this.ucLager.Lagerplatz         = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Lagerplatz;
            this.ucSollMenge.WertEinheit    = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge;
            this.ucZusatzMenge.WertEinheit  = this.ucAuftrag.Fertigungsauftrag.Zusatzmenge;
            this.ucMehrMenge.WertEinheit	= this.ucAuftrag.Fertigungsauftrag.Mehrmenge;
            // This value and the total drive both the proposed quantity here and the limit in
            // Einlagern.
            this.ucBereitsEingelagerteMenge.WertEinheit = this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;
            
            // Total is planned plus additional plus extra quantity. Example: Soll 100, Zusatz 10,
            // Mehr 5 gives 115.
            this.ucGesamtMenge.WertEinheit  = this.ucAuftrag.Fertigungsauftrag.HauptPosition.SollMenge + 
                this.ucAuftrag.Fertigungsauftrag.Zusatzmenge + 
                this.ucAuftrag.Fertigungsauftrag.Mehrmenge;

            // The proposed quantity is what remains of the total. Example: total 115, already
            // stored 120 gives -5, which is raised to 0 so the field never starts negative.
            WindowsControlLibrary.WertEinheit einlagerungsmenge = this.ucGesamtMenge.WertEinheit - this.ucAuftrag.Fertigungsauftrag.HauptPosition.Eingelagert;
            if(einlagerungsmenge.Wert < 0.0M)
            {
                einlagerungsmenge.Wert = 0.0M;
            }
            // Example: total 115 and already stored 40 gives a proposal of 75.
            this.ucEinlagerungsmenge.WertEinheit    = einlagerungsmenge;
            // The quantity and location fields unlock only once a valid order is loaded; the
            // empty-mask path and Neu lock them again.
            this.ucEinlagerungsmenge.TextboxProtected   = false;
            this.ucLager.Protected                      = false;

            // Focus moves to the quantity so the proposal can be edited straight away.
            this.ActiveControl = this.ucEinlagerungsmenge;
        }
        #endregion

        #region Event Handler 
        /// <summary>
        /// Raised by the order picker whenever the selection changes, including when it is cleared.
        /// </summary>
        private void ucAuftrag_AuswahlGeändert(object sender, System.EventArgs e)
        {
            // The mask is loaded before the buttons are updated because MaskenLaden may clear an
            // order of the wrong status.
            this.MaskenLaden();
            this.UpdateButtons();        
        }
        #endregion

        /// <summary>
		/// Clean up any resources being used.
		/// </summary> 
        protected override void Dispose( bool disposing )
        {
            // The designer container, and with it ilIcons, is disposed only on an explicit Dispose
            // and not from a finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base form disposes its own controls and toolbar.
            base.Dispose( disposing );
        }
        
        #region Windows Form Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinlagerungsverwaltungFormular));
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tabEinlagerung = new System.Windows.Forms.TabPage();
            this.gbAuftrag = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucBereitsEingelagerteMenge = new WindowsControlLibrary.EinheitenControl();
            this.label8 = new WindowsControlLibrary.FenvitoLabel();
            this.ucGesamtMenge = new WindowsControlLibrary.EinheitenControl();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.ucMehrMenge = new WindowsControlLibrary.EinheitenControl();
            this.ucZusatzMenge = new WindowsControlLibrary.EinheitenControl();
            this.ucSollMenge = new WindowsControlLibrary.EinheitenControl();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.ucLager = new LagerModul.LagerPicker();
            this.ucTechnologie = new PPS.Planung.Technologien.TechnologiePicker();
            this.ucEinlagerungsmenge = new WindowsControlLibrary.EinheitenControl();
            this.laEinlagerungsmenge = new WindowsControlLibrary.FenvitoLabel();
            this.ucAuftrag = new PPS.Fertigungsaufträge.FertigungsauftragPicker();
            this.laAuftrag = new WindowsControlLibrary.FenvitoLabel();
            this.ilIcons = new System.Windows.Forms.ImageList(this.components);
            this.tcFormular.SuspendLayout();
            this.tabEinlagerung.SuspendLayout();
            this.gbAuftrag.SuspendLayout();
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(712, 50);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(88, 384);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(8, 384);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(168, 384);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcFormular.ControlGuid = new System.Guid("71b00219-6f63-4299-87c0-6be68a038d7e");
            this.tcFormular.Controls.Add(this.tabEinlagerung);
            this.tcFormular.Location = new System.Drawing.Point(0, 48);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(712, 213);
            this.tcFormular.TabIndex = 46;
            // 
            // tabEinlagerung
            // 
            this.tabEinlagerung.Controls.Add(this.gbAuftrag);
            this.tabEinlagerung.Location = new System.Drawing.Point(4, 24);
            this.tabEinlagerung.Name = "tabEinlagerung";
            this.tabEinlagerung.Size = new System.Drawing.Size(704, 185);
            this.tabEinlagerung.TabIndex = 0;
            this.tabEinlagerung.Text = "Einlagerung";
            // 
            // gbAuftrag
            // 
            this.gbAuftrag.Controls.Add(this.groupBox1);
            this.gbAuftrag.Controls.Add(this.ucBereitsEingelagerteMenge);
            this.gbAuftrag.Controls.Add(this.label8);
            this.gbAuftrag.Controls.Add(this.ucGesamtMenge);
            this.gbAuftrag.Controls.Add(this.label6);
            this.gbAuftrag.Controls.Add(this.label5);
            this.gbAuftrag.Controls.Add(this.label4);
            this.gbAuftrag.Controls.Add(this.label3);
            this.gbAuftrag.Controls.Add(this.ucMehrMenge);
            this.gbAuftrag.Controls.Add(this.ucZusatzMenge);
            this.gbAuftrag.Controls.Add(this.ucSollMenge);
            this.gbAuftrag.Controls.Add(this.label2);
            this.gbAuftrag.Controls.Add(this.label1);
            this.gbAuftrag.Controls.Add(this.ucLager);
            this.gbAuftrag.Controls.Add(this.ucTechnologie);
            this.gbAuftrag.Controls.Add(this.ucEinlagerungsmenge);
            this.gbAuftrag.Controls.Add(this.laEinlagerungsmenge);
            this.gbAuftrag.Controls.Add(this.ucAuftrag);
            this.gbAuftrag.Controls.Add(this.laAuftrag);
            this.gbAuftrag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAuftrag.Location = new System.Drawing.Point(0, 0);
            this.gbAuftrag.Name = "gbAuftrag";
            this.gbAuftrag.Size = new System.Drawing.Size(704, 185);
            this.gbAuftrag.TabIndex = 0;
            this.gbAuftrag.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(387, 112);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(293, 2);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            // 
            // ucBereitsEingelagerteMenge
            // 
            this.ucBereitsEingelagerteMenge.ComboboxProtected = true;
            this.ucBereitsEingelagerteMenge.EinheitenListe = null;
            this.ucBereitsEingelagerteMenge.Location = new System.Drawing.Point(136, 120);
            this.ucBereitsEingelagerteMenge.Name = "ucBereitsEingelagerteMenge";
            this.ucBereitsEingelagerteMenge.Protected = true;
            this.ucBereitsEingelagerteMenge.Size = new System.Drawing.Size(232, 24);
            this.ucBereitsEingelagerteMenge.TabIndex = 18;
            this.ucBereitsEingelagerteMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucBereitsEingelagerteMenge.TextboxProtected = true;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 120);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 23);
            this.label8.TabIndex = 17;
            this.label8.Text = "bereits eingel. Menge";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucGesamtMenge
            // 
            this.ucGesamtMenge.ComboboxProtected = true;
            this.ucGesamtMenge.EinheitenListe = null;
            this.ucGesamtMenge.Location = new System.Drawing.Point(488, 120);
            this.ucGesamtMenge.Name = "ucGesamtMenge";
            this.ucGesamtMenge.Protected = true;
            this.ucGesamtMenge.Size = new System.Drawing.Size(192, 24);
            this.ucGesamtMenge.TabIndex = 16;
            this.ucGesamtMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucGesamtMenge.TextboxProtected = true;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(384, 120);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 23);
            this.label6.TabIndex = 14;
            this.label6.Text = "Gesamtmenge";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(384, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 23);
            this.label5.TabIndex = 13;
            this.label5.Text = "Mehrmenge";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(384, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 12;
            this.label4.Text = "Zusatzmenge";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(384, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 11;
            this.label3.Text = "Sollmenge";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucMehrMenge
            // 
            this.ucMehrMenge.ComboboxProtected = true;
            this.ucMehrMenge.EinheitenListe = null;
            this.ucMehrMenge.Location = new System.Drawing.Point(488, 80);
            this.ucMehrMenge.Name = "ucMehrMenge";
            this.ucMehrMenge.Protected = true;
            this.ucMehrMenge.Size = new System.Drawing.Size(192, 24);
            this.ucMehrMenge.TabIndex = 10;
            this.ucMehrMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucMehrMenge.TextboxProtected = true;
            // 
            // ucZusatzMenge
            // 
            this.ucZusatzMenge.ComboboxProtected = true;
            this.ucZusatzMenge.EinheitenListe = null;
            this.ucZusatzMenge.Location = new System.Drawing.Point(488, 48);
            this.ucZusatzMenge.Name = "ucZusatzMenge";
            this.ucZusatzMenge.Protected = true;
            this.ucZusatzMenge.Size = new System.Drawing.Size(192, 24);
            this.ucZusatzMenge.TabIndex = 9;
            this.ucZusatzMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucZusatzMenge.TextboxProtected = true;
            // 
            // ucSollMenge
            // 
            this.ucSollMenge.ComboboxProtected = true;
            this.ucSollMenge.EinheitenListe = null;
            this.ucSollMenge.Location = new System.Drawing.Point(488, 16);
            this.ucSollMenge.Name = "ucSollMenge";
            this.ucSollMenge.Protected = true;
            this.ucSollMenge.Size = new System.Drawing.Size(192, 24);
            this.ucSollMenge.TabIndex = 8;
            this.ucSollMenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucSollMenge.TextboxProtected = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 23);
            this.label2.TabIndex = 7;
            this.label2.Text = "Lager";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 23);
            this.label1.TabIndex = 6;
            this.label1.Text = "Produktionsartikel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLager
            // 
            this.ucLager.Artikel = null;
            this.ucLager.LagerBereich = null;
            this.ucLager.LagerplatzCombo = null;
            this.ucLager.Location = new System.Drawing.Point(136, 80);
            this.ucLager.Name = "ucLager";
            this.ucLager.Size = new System.Drawing.Size(232, 24);
            this.ucLager.TabIndex = 5;
            // 
            // ucTechnologie
            // 
            this.ucTechnologie.Location = new System.Drawing.Point(136, 48);
            this.ucTechnologie.Name = "ucTechnologie";
            this.ucTechnologie.Protected = true;
            this.ucTechnologie.Size = new System.Drawing.Size(232, 21);
            this.ucTechnologie.TabIndex = 4;
            this.ucTechnologie.TabStop = false;
            // 
            // ucEinlagerungsmenge
            // 
            this.ucEinlagerungsmenge.ComboboxProtected = false;
            this.ucEinlagerungsmenge.EinheitenListe = null;
            this.ucEinlagerungsmenge.Location = new System.Drawing.Point(136, 152);
            this.ucEinlagerungsmenge.Name = "ucEinlagerungsmenge";
            this.ucEinlagerungsmenge.Protected = false;
            this.ucEinlagerungsmenge.Size = new System.Drawing.Size(232, 24);
            this.ucEinlagerungsmenge.TabIndex = 2;
            this.ucEinlagerungsmenge.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucEinlagerungsmenge.TextboxProtected = false;
            // 
            // laEinlagerungsmenge
            // 
            this.laEinlagerungsmenge.Location = new System.Drawing.Point(8, 152);
            this.laEinlagerungsmenge.Name = "laEinlagerungsmenge";
            this.laEinlagerungsmenge.Size = new System.Drawing.Size(120, 23);
            this.laEinlagerungsmenge.TabIndex = 3;
            this.laEinlagerungsmenge.Text = "Einlagerungsmenge";
            this.laEinlagerungsmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucAuftrag
            // 
            this.ucAuftrag.Fertigungsauftrag = null;
            this.ucAuftrag.Location = new System.Drawing.Point(136, 16);
            this.ucAuftrag.Name = "ucAuftrag";
            this.ucAuftrag.Size = new System.Drawing.Size(232, 21);
            this.ucAuftrag.TabIndex = 1;
            this.ucAuftrag.AuswahlGeändert += new System.EventHandler(this.ucAuftrag_AuswahlGeändert);
            // 
            // laAuftrag
            // 
            this.laAuftrag.Location = new System.Drawing.Point(8, 16);
            this.laAuftrag.Name = "laAuftrag";
            this.laAuftrag.Size = new System.Drawing.Size(104, 23);
            this.laAuftrag.TabIndex = 0;
            this.laAuftrag.Text = "Fertigungsauftrag";
            this.laAuftrag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ilIcons
            // 
            this.ilIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIcons.ImageStream")));
            this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilIcons.Images.SetKeyName(0, "");
            // 
            // EinlagerungsverwaltungFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(712, 266);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EinlagerungsverwaltungFormular";
            this.Text = "Einlagerungsverwaltung";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabEinlagerung.ResumeLayout(false);
            this.gbAuftrag.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
