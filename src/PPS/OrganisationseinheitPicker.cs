/*
 * A user control for choosing an organisational unit: the user enters a number in tbNummer, and
 * the control looks it up as a Werkbereich and shows its Bezeichnung in tbBezeichnung. Every
 * branch in the control acts only when StrukturTyp is Werkbereich. Any other type leaves the
 * selection empty and the search inert. The selected unit lives in aktWerkbereich, and that field
 * is filled from three places: typed input checked in tbNummer_Validating, the
 * OrganisationseinheitNummer setter run by control-level validation, and the search dialog in
 * Suchen. tbNummer_ContentChanged_active stops tbNummer_Validating from re-running while that
 * method rewrites the text box itself.
 */
namespace PPS

{
    using System;
    using System.Resources;
    using Fenvito.Globalization;
    using WindowsControlLibrary;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using PPS.Data;
    using WindowsControlLibrary.SpecialControls;
    using PPS.Stammdaten;

    public class OrganisationseinheitPicker : WindowsControlLibrary.BasePicker
    {

        /// <summary>
        /// The current unit, which the Organisationseinheit getter returns only while tbNummer is
        /// not empty.
        /// </summary>
        private Werkbereich aktWerkbereich = null;
        private StrukturTyp aktStrukturTyp;

        private System.ComponentModel.Container components = null;

        private string organisationseinheitnummer = "";
        /// <summary>
        /// Cleared while tbNummer_Validating rewrites tbNummer.Text, so a nested validation returns
        /// at once instead of re-resolving.
        /// </summary>
        private bool tbNummer_ContentChanged_active = true;
        /// <summary>
        /// When true, an empty or blank number is accepted and clears the selection instead of
        /// restoring the previous unit.
        /// </summary>
        public bool AllowNullSelect = false;

        public OrganisationseinheitPicker()
            : base(true)
        {
            //
            // Erforderlich für die Windows.Forms-Klassenkompatibilität
            //
            InitializeComponent();

        }

        public void setFocus()
        {
            tbNummer.Focus();
            return;
        }

        public bool getFocus
        {
            get
            {
                return tbNummer.Focused;
            }
        }

        /// <summary>
        /// Reading returns the raw box text, while writing resolves the number into a unit and
        /// refreshes both boxes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OrganisationseinheitNummer
        {
            get
            {
                return tbNummer.Text;
            }
            set
            {
                try
                {
                    organisationseinheitnummer = value;

                    if (value != null && value != "")
                    {
                        string th_bez = "";
                        switch (aktStrukturTyp)
                        {
                            case StrukturTyp.Werkbereich:
                                // This goes through the Organisationseinheit setter, which fills
                                // tbNummer and tbBezeichnung; the getter on the next line then
                                // sees non-empty text and returns the new unit.
                                Organisationseinheit = new Werkbereich(organisationseinheitnummer);
                                th_bez = ((Werkbereich)this.Organisationseinheit).Bezeichnung;
                                break;
                        }
                        if (Organisationseinheit == null) tbBezeichnung.Text = th_bez;
                    }
                    else
                    {
                        this.tbBezeichnung.Text = Sprachtools.Translate("");
                    }
                }
                catch (Exception)
                {
                    // Any failure, including a number that cannot be resolved, puts an error mark
                    // on the control and returns focus to the number box for correction.
                    this.Organisationseinheit = null;
                    error.SetError(this, Sprachtools.Translate("Die übergebene Organisationsnummer ist ungültig!"));
                    tbNummer.Focus();
                    tbNummer.Select();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StrukturTyp StrukturTyp
        {
            get
            {
                return this.aktStrukturTyp;
            }
            set
            {
                this.aktStrukturTyp = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOrganisationseinheitInterface Organisationseinheit
        {
            // The getter depends on the box text as well as the field, so clearing tbNummer makes
            // it return null even if aktWerkbereich is still set.
            get
            {
                if (aktStrukturTyp == StrukturTyp.Werkbereich)
                {
                    if (tbNummer.Text == "")
                    {
                        return null;
                    }
                    else
                    {
                        return aktWerkbereich;
                    }
                }
                return null;
            }
            set
            {
                // A null value changes nothing here, and the previous unit and texts stay as they
                // were.
                if (value != null)
                {
                    try
                    {
                        switch (aktStrukturTyp)
                        {
                            case StrukturTyp.Werkbereich:
                                aktWerkbereich = (Werkbereich)value;
                                tbNummer.Text = aktWerkbereich.Nummer;
                                tbBezeichnung.Text = aktWerkbereich.Bezeichnung;
                                break;
                        }
                    }
                    catch (FenvitoRecordNotFoundException exc)
                    {
                        // A record-not-found failure is reported as a notification instead of
                        // propagating to the caller.
                        FenvitoEvents.Notification(exc.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies the typed text through OrganisationseinheitNummer, so the lookup and both
        /// boxes are brought in line with what the user entered.
        /// </summary>
        protected override void PickerValidating()
        {

            try
            {
                this.OrganisationseinheitNummer = this.tbNummer.Text;
            }
            catch (ApplicationException)
            {
                aktWerkbereich = null;
            }
        }

        protected override bool Suchen()
        {
            switch (aktStrukturTyp)
            {
                case StrukturTyp.Werkbereich:
                    // The dialog opens with the current box text. Only an OK result adopts the
                    // chosen unit and reports success, and cancelling keeps the previous
                    // selection.
                    WerkbereichFormular frm3 = new WerkbereichFormular(true, this.tbNummer.Text);
                    if (frm3.ShowDialog() == DialogResult.OK)
                    {
                        Organisationseinheit = frm3.GewaehlterWerkbereich;
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override string Text
        {
            get
            {
                return tbNummer.Text;
            }
            // Setting Text only records the number. It neither changes tbNummer nor looks the unit
            // up.
            set
            {
                this.organisationseinheitnummer = value;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNummer
            // 
            this.tbNummer.ContentChanged += new System.EventHandler(this.tbNummer_ContentChanged);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.tbNummer.Validating += new System.ComponentModel.CancelEventHandler(this.tbNummer_Validating);
            // 
            // buSuchen
            // 
            this.buSuchen.Size = new System.Drawing.Size(17, 22);
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.Size = new System.Drawing.Size(173, 21);
            // 
            // OrganisationseinheitPicker
            // 
            this.Name = "OrganisationseinheitPicker";
            this.Size = new System.Drawing.Size(240, 22);
            this.Validating += new CancelEventHandler(this.OrganisationseinheitPicker_Validating);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Runs when the whole control validates, separately from tbNummer's own Validating
        /// handler.
        /// </summary>
        private void OrganisationseinheitPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.PickerValidating();
        }

        private void tbNummer_ContentChanged(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// Checks typed input when the number box validates, and falls back to the previous unit
        /// whenever the input cannot be resolved.
        /// </summary>
        public void tbNummer_Validating(object sender, CancelEventArgs e)
        {
            // An exact empty string passes through only with AllowNullSelect, but a blank string
            // such as "  " is not empty yet and continues.
            if ((tbNummer.Text == "" && !AllowNullSelect) || this.aktStrukturTyp != StrukturTyp.Werkbereich || !this.tbNummer_ContentChanged_active)
            {
                return;
            }
            // Fixes the fallback: with AllowNullSelect, a bad or blank entry clears the selection;
            // without it, the prior unit is kept.
            Werkbereich _aktWerkbereichOld = AllowNullSelect ? null : aktWerkbereich;
            this.tbNummer_ContentChanged_active = false;

            // Example: with AllowNullSelect false and a unit numbered "10" selected, the input "
            // " trims to "", so aktWerkbereich stays and the box shows "10" again.
            this.tbNummer.Text = this.tbNummer.Text.Trim();
            if (this.tbNummer.Text == "")
            {
                this.aktWerkbereich = _aktWerkbereichOld;
                if (_aktWerkbereichOld != null)
                    this.tbNummer.Text = _aktWerkbereichOld.Nummer;
                else this.tbNummer.Text = "";
            }
            else
            {
                try
                {
                    // Only the field is assigned here, not the Organisationseinheit property, so
                    // tbBezeichnung is not refreshed by this method.
                    this.aktWerkbereich = new Werkbereich(this.tbNummer.Text);
                }
                catch
                {
                    this.aktWerkbereich = _aktWerkbereichOld;
                    if (_aktWerkbereichOld != null)
                        this.tbNummer.Text = _aktWerkbereichOld.Nummer;
                    else
                        this.tbNummer.Text = "";
                }
            }
            // Re-arms the guard after the text box has been rewritten.
            this.tbNummer_ContentChanged_active = true;
        }


    }

}
