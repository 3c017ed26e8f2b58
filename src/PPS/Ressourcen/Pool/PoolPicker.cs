/*
 * Picker control for choosing a pool by its number, using the inherited number and description
 * text boxes. Assigning a number through PoolNummer or Text looks the pool up with
 * PoolManager.CreatePool, shows its description and raises the selection-changed event; the Pool
 * setter takes a pool object directly. On validation the typed number goes through the same
 * lookup, and failures become an error mark that keeps focus in the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PPS.Ressourcen.Pool {
    public class PoolPicker : WindowsControlLibrary.BasePicker {
        private PoolBase		aktPool;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Pool kind passed to the search dialog in Suchen.
        /// </summary>
        private PoolTyp pt;
        private string poolnummer="";

        public PoolPicker() :base(true) {
            // Required designer support
            InitializeComponent();

        }

        /// <summary>
        /// Ermittelt, ob das Steuerelement den Fokus hat.
        /// </summary>
        new public bool getFocus {
            get {
                return tbNummer.Focused;
            }
        }


        public void setFocus() {
            tbNummer.Focus();
        }

        public PoolTyp PoolTyp {
            get { return pt; }
            set { pt= value; }
        }

        [Description("Nummer des Pools"), Category("12 Sonstiges"), DefaultValue("")]
        public string PoolNummer {
            get {
                return  tbNummer.Text;
            }
            set{
                try {
                    poolnummer=value;
                    tbNummer.Text = value;

                    // A null or empty number clears both the pool and the description. If
                    // CreatePool returns null, aktPool becomes null but the description box keeps
                    // its previous text.
                    if(value != null && value != "") {
                        aktPool = PoolManager.CreatePool(poolnummer);
						
                        if(aktPool!=null)
                            tbBezeichnung.Text = aktPool.Bezeichnung;
                    }
                    else {
                        tbBezeichnung.Text=Fenvito.Globalization.Sprachtools.Translate("");
                        aktPool=null;
                    }
                }
                catch(System.Exception ex) {
                    tbNummer.Text = value;
                    throw ex;
                }
                // Raised after every successful assignment, also when the number is cleared or
                // unchanged.
                base.OnAuswahlGeändert();
            }
        }

        public PoolBase Pool {
            get {return aktPool;}
            set {
                // A null value is ignored: the previous pool stays and no event is raised.
                if (value!=null)
                    try {
                        aktPool=value;
                        tbNummer.Text = aktPool.Nummer;
                        tbBezeichnung.Text = aktPool.Bezeichnung;
                        base.OnAuswahlGeändert();
                    }
                    catch(WindowsControlLibrary.FenvitoRecordNotFoundException ex){
                        WindowsControlLibrary.FenvitoEvents.Notification(ex);
                    }
            }
        }



        /// <summary>
        /// Überprüft die eingegebene Poolnummer und setzt den Pool entsprechend.
        /// </summary>
        protected override void PickerValidating() {
            PoolNummer = tbNummer.Text;
        }

        #region Suchen - Formular anzeigen

        protected override bool Suchen() {
            // The dialog starts from the number typed so far and the configured pool kind.
            ResPoolFormular suchen = new ResPoolFormular(true, tbNummer.Text, PoolTyp);

            if(suchen.ShowDialog() == DialogResult.OK) { 
                // Only aktPool is set here; true marks that a pool was chosen.
                aktPool = suchen.GewaehlterPool;
                return true;
            }

            return false;
        }
        #endregion
	
        public override string Text {
            get { 
                return tbNummer.Text;
            }
            set {
                // Setting Text goes through PoolNummer, so it performs the lookup and raises the
                // event.
                PoolNummer=value;
            }
        }


        #region Component Designer generated code
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.Name = "BetriebsmittelPicker";
            this.Size = new System.Drawing.Size(240, 22);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.ArbeitsplatzPicker_Validating);

        }
        #endregion

        private void ArbeitsplatzPicker_Validating(object sender, CancelEventArgs e) {
            try {
                PickerValidating();	
            }
            catch(ApplicationException) {
                aktPool=null;
                tbBezeichnung.Text=Fenvito.Globalization.Sprachtools.Translate("");
                error.SetError(this, Fenvito.Globalization.Sprachtools.Translate("Geben Sie eine gültige Teamnummer ein."));
                e.Cancel = true;
            }
            catch(FormatException) {
                error.SetError(this, Fenvito.Globalization.Sprachtools.Translate("Geben Sie eine gültige Teamnummer ein."));
                e.Cancel = true;
            }
            catch(ArgumentNullException) {
                error.SetError(this, Fenvito.Globalization.Sprachtools.Translate("Geben Sie eine gültige Teamnummer ein."));
                e.Cancel = true;
            }
        }
    }
}
