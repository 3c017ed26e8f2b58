/*
 * Provides a picker control that turns a typed resource number into one of several resource kinds,
 * chosen by Typ, and shows that resource's description next to the number box. The number comes in
 * through Text or RessourcenNummer, whose setter builds the matching resource object, caches it in
 * one of five fields and raises OnAuswahlGeändert. Ressource reads or sets those same fields from
 * an object. Suchen opens a search dialog for the current kind and passes the chosen object to
 * Ressource. During validation the lookup runs with notifications turned off, and lookup
 * exceptions become an error shown beside the control.
 */
using System;
using PPS.Ressourcen.Pool;
using WindowsControlLibrary;
using System.ComponentModel;
using Fenvito.Globalization;
using System.Windows.Forms;
using PPS.Ressourcen;
using WindowsControlLibrary.SpecialControls;

namespace PPS
{
    /// <summary>
    /// Zusammenfassung für RessourcenPicker.
    /// </summary>
    public class RessourcenPicker : WindowsControlLibrary.BasePicker
    {
        #region Ressourcenobjekte

        /// <summary>
        /// Cached resolved resources, one field per kind. Each setter path reuses a cached object
        /// when its Nummer still matches, so repeated validation of the same number does not build
        /// it again.
        /// </summary>
        private Arbeitskraft aktArbeitskraft;
        private ArbeitskraftGruppe aktArbeitskraftgruppe;
        private Werkzeug aktWerkzeug;
        private Maschine aktMaschine;

        /// <summary>
        /// Shared by both pool kinds: the LohnPool and MaschinenPool branches and the Ressource
        /// setter all store their pool here.
        /// </summary>
        private PoolBase aktPool;

        #endregion Ressourcenobjekte

        #region Eigenschaften

        /// <summary>
        /// Der aktuelle Focus des Pickers
        /// </summary>
        public bool getFocus
        {
            // Reports whether the number text box, not the control as a whole, currently has the
            // input focus.
            get { return tbNummer.Focused; }
        }

        /// <summary>
        /// Den Focus für die Picker-Eingabe setzen
        /// </summary>
        public void setFocus()
        {
            // Gives the focus to the number text box so typing goes straight into the number
            // entry.
            tbNummer.Focus();
        }

        /// <summary>
        /// ResourcenNummer
        /// </summary>
        public string RessourcenNummer
        {
            // Returns the box text, not the stored ressourcennummer, so a prefix added by the
            // Arbeitskraft lookup shows here only once it has been written back into the box.
            get { return tbNummer.Text; }
            set
            {
                try
                {
                    // Remembers the number actually being tried; the Arbeitskraft fallbacks below
                    // replace it with prefixed variants.
                    ressourcennummer = value;

                    // Becomes true only when the unprefixed Arbeitskraft lookup failed; it then
                    // decides whether the prefixed number is written back into the box.
                    bool hatlbuchstaben = false;
                    if (value != null && value != "")
                    {
                        switch (Typ)
                        {
                            case StrukturTyp.Arbeitskraft:
                                try
                                {
                                    // A new object is built only when nothing is cached or the
                                    // cached number differs from the raw input. A constructor
                                    // exception moves on to the first prefixed retry.
                                    if (aktArbeitskraft == null || aktArbeitskraft.Nummer != value)
                                    {
                                        aktArbeitskraft = new Arbeitskraft(ressourcennummer);
                                    }
                                }
                                catch (Exception)
                                {
                                    // Worked example: input "17" fails as is; "P17" is tried next.
                                    // If that succeeds, ressourcennummer is "P17", hatlbuchstaben
                                    // stays true, and the box later shows "P17".
                                    hatlbuchstaben = true;
                                    ressourcennummer = "P" + value;
                                    try
                                    {
                                        if (aktArbeitskraft == null || aktArbeitskraft.Nummer != ressourcennummer)
                                        {
                                            aktArbeitskraft = new Arbeitskraft(ressourcennummer);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // Second fallback with the other prefix. hatlbuchstaben is
                                        // still true, so a success here also writes the prefixed
                                        // number into the box.
                                        ressourcennummer = "L" + value;
                                        try
                                        {
                                            if (aktArbeitskraft == null || aktArbeitskraft.Nummer != ressourcennummer)
                                            {
                                                aktArbeitskraft = new Arbeitskraft(ressourcennummer);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // All three attempts failed: the cached worker and its
                                            // description are cleared before the exception is
                                            // rethrown.
                                            hatlbuchstaben = false;
                                            aktArbeitskraft = null;
                                            tbBezeichnung.Text = Sprachtools.Translate("");
                                            // Turned off while PickerValidating runs, so during
                                            // validation only the error provider reports the bad
                                            // number.
                                            if (RessourcenNumme_EnableNotification)
                                            {
                                                FenvitoEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine gültige Nummer ein!"));
                                            }            
                                            // Rethrows the last constructor exception to the outer
                                            // catch, which puts the raw input back into the box,
                                            // raises OnAuswahlGeändert and throws again.
                                            throw;
                                        }
                                    }
                                }
                                if (aktArbeitskraft != null)
                                {
                                    tbBezeichnung.Text = aktArbeitskraft.Bezeichnung;
                                    // The box text is rewritten only when a prefix was needed; an
                                    // unprefixed match leaves the box as it is.
                                    if (hatlbuchstaben)
                                    {
                                        tbNummer.Text = ressourcennummer;
                                    }
                                }
                                break;
                            // The other kinds have no fallback: a constructor exception goes
                            // straight to the outer catch.
                            case StrukturTyp.Werkzeug:
                                if (aktWerkzeug == null || aktWerkzeug.Nummer != value)
                                {
                                    aktWerkzeug = new Werkzeug(ressourcennummer);
                                }
                                if (aktWerkzeug != null)
                                {
                                    tbBezeichnung.Text = aktWerkzeug.Bezeichnung;
                                }
                                break;
                            case StrukturTyp.ArbeitskraftGruppe:
                                if (aktArbeitskraftgruppe == null || aktArbeitskraftgruppe.Nummer != value)
                                {
                                    aktArbeitskraftgruppe = new ArbeitskraftGruppe(ressourcennummer);
                                }
                                if (aktArbeitskraftgruppe != null)
                                {
                                    tbBezeichnung.Text = aktArbeitskraftgruppe.Bezeichnung;
                                }
                                break;
                            case StrukturTyp.Maschine:
                                if (aktMaschine == null || aktMaschine.Nummer != value)
                                {
                                    aktMaschine = new Maschine(ressourcennummer);
                                }
                                if (aktMaschine != null)
                                {
                                    tbBezeichnung.Text = aktMaschine.Bezeichnung;
                                }
                                break;
                            case StrukturTyp.LohnPool:
                                if (aktPool == null || aktPool.Nummer != value)
                                {
                                    aktPool = new PPS.Ressourcen.Pool.Lohnpool(ressourcennummer);
                                }
                                if (aktPool != null)
                                {
                                    tbBezeichnung.Text = aktPool.Bezeichnung;
                                }
                                break;
                            case StrukturTyp.MaschinenPool:
                                if (aktPool == null || aktPool.Nummer != value)
                                {
                                    aktPool = new PPS.Ressourcen.Pool.Maschinenpool(ressourcennummer);
                                }
                                if (aktPool != null)
                                {
                                    tbBezeichnung.Text = aktPool.Bezeichnung;
                                }
                                break;
                        }
                    }
                    else
                    {
                        // An empty or null number clears every cached resource, so Ressource
                        // returns null afterwards.
                        tbBezeichnung.Text = Sprachtools.Translate("");
                        aktWerkzeug = null;
                        aktArbeitskraft = null;
                        aktMaschine = null;
                        aktPool = null;
                        aktArbeitskraftgruppe = null;
                    }
                    // Listeners are told about a successful change here. On failure the outer
                    // catch notifies them before rethrowing, so they are informed either way.
                    base.OnAuswahlGeändert();
                }
                catch
                    (Exception ex)
                {
                    //Haben wir zumindest die Nummer:
                    tbNummer.Text = value;
                    base.OnAuswahlGeändert();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Nimmt die gefundenen Ressource auf
        /// </summary>
        public IRessourcenInterface Ressource
        {
            get
            {
                // Checks the fields in a fixed order: Arbeitskraft, Werkzeug, Maschine, pool,
                // ArbeitskraftGruppe. The first non-null one is returned.
                if (aktArbeitskraft != null)
                    return aktArbeitskraft;
                if (aktWerkzeug != null)
                    return aktWerkzeug;
                if (aktMaschine != null)
                    return aktMaschine;
                if (aktPool != null)
                    return aktPool;
                if (aktArbeitskraftgruppe != null)
                    return aktArbeitskraftgruppe;
                return null;
            }
            set
            {
                if (value != null)
                {

                    try
                    {
                        //Zeige ausgewähltes Objekt an
                        //Typ der Ressource ermitteln:
                        if (value as Werkzeug != null)
                        {
                            aktWerkzeug = (Werkzeug)value;
                        }
                        else if (value as Arbeitskraft != null)
                        {
                            aktArbeitskraft = (Arbeitskraft)value;
                        }
                        else if (value as Maschine != null)
                        {
                            aktMaschine = (Maschine)value;
                        }
                        else if (value as Maschinenpool != null)
                        {
                            aktPool = (Maschinenpool)value;
                        }
                        else if (value as Lohnpool != null)
                        {
                            aktPool = (Lohnpool)value;
                        }
                        else if (value as ArbeitskraftGruppe != null)
                        {
                            aktArbeitskraftgruppe = (ArbeitskraftGruppe)value;
                        }
                        // Both casts require the value to derive from AbstractDetaildatensatz.
                        // Only FenvitoRecordNotFoundException is caught below; any other exception
                        // propagates without raising OnAuswahlGeändert.
                        tbNummer.Text = ((PPS.Stammdaten.AbstractDetaildatensatz)value).Nummer;
                        tbBezeichnung.Text = ((PPS.Stammdaten.AbstractDetaildatensatz)value).Bezeichnung;
                    }
                    catch (FenvitoRecordNotFoundException ex)
                    {
                        // The lookup error is shown to the user, and every cached resource is
                        // dropped so Ressource reads null.
                        FenvitoEvents.Notification(ex.Message);
                        aktArbeitskraft = null;
                        aktMaschine = null;
                        aktWerkzeug = null;
                        aktPool = null;
                        aktArbeitskraftgruppe = null;
                    }
                }
                else
                {
                    // Assigning null resets the whole picker: all caches and both text boxes.
                    aktArbeitskraft = null;
                    aktMaschine = null;
                    aktWerkzeug = null;
                    aktPool = null;
                    aktArbeitskraftgruppe = null;
                    tbNummer.Text = Sprachtools.Translate("");
                    tbBezeichnung.Text = Sprachtools.Translate("");
                }
                // Reached after a successful assignment, a caught not-found error, or a null
                // value.
                base.OnAuswahlGeändert();

            }
        }

        /// <summary>
        /// Liest und setzt die Nummer der Ressource
        /// </summary>
        public override string Text
        {
            get { return tbNummer.Text; }
            // Setting Text goes through the full RessourcenNummer lookup, so it can throw the same
            // exceptions.
            set { RessourcenNummer = value; }
        }

        /// <summary>
        /// Chooses which constructor RessourcenNummer calls and which dialog Suchen opens. Changing
        /// it does not clear already cached objects.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.StrukturTyp Typ
        {
            get
            {
                return typ;
            }
            set
            {
                typ = value;
            }
        }
        #endregion Eigenschaften

        #region Hilfsroutinen
        private System.ComponentModel.Container components = null;

        private StrukturTyp typ;
        /// <summary>
        /// Last number tried, possibly with a prefix added by the Arbeitskraft fallbacks.
        /// </summary>
        private string ressourcennummer = "";

        /// <summary>
        /// When true, a failed Arbeitskraft lookup also raises a user notification. Validation
        /// switches it off for the duration of the lookup.
        /// </summary>
        bool RessourcenNumme_EnableNotification = true;
        #endregion Hilftoutinen

        #region Konstruktoren

        /// <summary>
        /// Konstruktor
        /// </summary>
        public RessourcenPicker() : base(true)
        {
            // Dieser Aufruf ist für den Windows-Formular-Designer erforderlich.
            InitializeComponent();
        }
        #endregion Konstruktoren

        #region MausEvents

        /// <summary>
        /// Event: Validierung des Controls
        /// </summary>
        protected override void PickerValidating()
        {
            // The note is off while the number is validated: a refused number is shown by the
            // error beside the picker instead. The lookup runs on whatever is typed; its
            // exceptions reach the Validating handler.
            this.RessourcenNumme_EnableNotification = false;
            try
            {
                // Runs the complete lookup on the current box text. The finally block turns
                // notifications back on even when the lookup throws.
                RessourcenNummer = tbNummer.Text;
            }
            finally
            {
                this.RessourcenNumme_EnableNotification = true;
            }
        }
        #endregion Mausevents

        #region Funktionen

        /// <summary>
        /// Suche nach Ressourcen
        /// </summary>
        protected override bool Suchen()
        {

            // Each case opens a modal search dialog and passes the current box text. The using
            // statement disposes the dialog after it closes.
            switch (Typ)
            {
                case StrukturTyp.Arbeitskraft:
                    using (ArbeitskraftFormular frmArbeitskraft = new ArbeitskraftFormular(true, tbNummer.Text))
                    if (frmArbeitskraft.ShowDialog() == DialogResult.OK)
                    {
                        // The chosen object goes through the Ressource setter, which fills the
                        // boxes and raises OnAuswahlGeändert.
                        Ressource = frmArbeitskraft.GewählteArbeitskraft;
                        return true;
                    };
                    break;
                case StrukturTyp.ArbeitskraftGruppe:
                    using (ArbeitskraftGruppeFormular frmArbeitskraftgruppe = new ArbeitskraftGruppeFormular(true, tbNummer.Text))
                    if (frmArbeitskraftgruppe.ShowDialog() == DialogResult.OK)
                    {
                        Ressource = frmArbeitskraftgruppe.GewaehlteArbeitskraftGruppe;
                        return true;
                    };
                    break;
                case StrukturTyp.Werkzeug:
                    using (WerkzeugeFormular frmWerkzeuge = new WerkzeugeFormular(true, tbNummer.Text))
                    if (frmWerkzeuge.ShowDialog() == DialogResult.OK)
                    {
                        Ressource = frmWerkzeuge.GewaehltesWerkzeug;
                        return true;
                    };
                    break;
                case StrukturTyp.Maschine:
                    using (MaschinenFormular frmMaschinen = new MaschinenFormular(true, false, tbNummer.Text))
                    if (frmMaschinen.ShowDialog() == DialogResult.OK)
                    {
                        Ressource = frmMaschinen.GewaehlteMaschine;
                        return true;
                    }
                    break;
                case StrukturTyp.LohnPool:
                    using (ResPoolFormular frmRPM = new ResPoolFormular(true, tbNummer.Text, PoolTyp.LohnPool))
                    if (frmRPM.ShowDialog() == DialogResult.OK)
                    {
                        Ressource = frmRPM.GewaehlterPool;
                        return true;
                    }
                    break;
                case StrukturTyp.MaschinenPool:
                    using (ResPoolFormular frmRAK = new ResPoolFormular(true, tbNummer.Text, PoolTyp.MaschinenPool))
                    if (frmRAK.ShowDialog() == DialogResult.OK)
                    {
                        Ressource = frmRAK.GewaehlterPool;
                        return true;
                    }
                    break;
            }
            // Reached when the dialog was not confirmed with OK or when Typ has no case here.
            return false;

        }

        #endregion Funktionen

        #region DesignerCode

        private void RessourcenPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Notifications are suppressed before validation so problems are reported only
                // through the error provider.
                this.RessourcenNumme_EnableNotification = false;
                PickerValidating();
            }
            #region catch exceptions
            catch (System.ApplicationException)
            {
                // Clears all cached resources so Ressource reads null after a rejected number. The
                // format and null-argument cases below only set the error and keep the caches.
                aktArbeitskraft = null;
                aktMaschine = null;
                aktWerkzeug = null;
                aktPool = null;
                aktArbeitskraftgruppe = null;
                tbBezeichnung.Text = Sprachtools.Translate("");
                error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
                // Cancelling the Validating event keeps the focus on the picker until a valid
                // number is entered.
                e.Cancel = true;
            }
            catch (System.FormatException)
            {
                error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
                e.Cancel = true;
            }
            catch (System.ArgumentNullException)
            {
                error.SetError(this, Sprachtools.Translate("Geben Sie eine gültige Nummer ein."));
                e.Cancel = true;
            }
            #endregion catch exceptions
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call, not during finalization;
            // the base class is disposed in both cases.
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
        /// Sets only the control name and its default size of 240 by 22 pixels; the number and
        /// description boxes belong to the base picker.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // RessourcenPicker
            // 
            this.Name = "RessourcenPicker";
            this.Size = new System.Drawing.Size(240, 22);
        }
        #endregion Vom Komponenten-Designer generierter Code

        #endregion DesignerCode
    }
}
