/*
 * Settings form that checks an export directory for eight fixed .ASC files and then runs a staged
 * import by passing the form's data sets to TechImportController. The form has two modes. In input
 * mode the export path, swap path, client range and date range can be edited. A successful check
 * (Prüfen) switches to start mode, which locks every input and enables Start. Rückgängig, a failed
 * check or a failed import returns to input mode. Ranges and the two "include all" flags live in
 * one MandantenDatenBereich object, shared by the checks, both extended-selection dialogs and the
 * technology import; check and import each build a fresh TechnologieReader and progress window and
 * run synchronously on the UI thread.
 */
using System;
using System.Windows.Forms;
using Import.DataSetKlassen.PPS;
using Import.DataSetKlassen.Personal;
using Import.DataSetKlassen.WaWi;

namespace Import.FenvitoProjektTechnologieImport
{
    /// <summary>
    /// Import-Formular für den Projekt- und Technologieimport
    /// Stammdaten: Mandant (D997.ASC) und Personal (D016.ASC)
    /// Technologiedaten: D600.ASC (Kopf), D601.ASC(Position), D605.ASC (Kalkulation),
    ///                   D610.ASC (Arbeitsgang), D620.ASC (Maschine) und D621.ASC (Werkzeug)
    /// </summary>
    public class TechnologieImportFormular : System.Windows.Forms.Form
    {
        # region Dateien
        /// <summary>
        /// An entry from the reader's directory listing counts as found only if it equals one of
        /// these strings exactly; a C# string switch is case-sensitive, so "d600.asc" would not
        /// match D600.ASC.
        /// </summary>
        private const string DateiTechnologieKopf = "D600.ASC";
        private const string DateiTechnologiePosition = "D601.ASC";
        private const string DateiKalkulationsvorgaben = "D605.ASC";
        private const string DateiArbeitsgang = "D610.ASC";
        private const string DateiMaschinen = "D620.ASC";
        private const string DateiWerkzeuge = "D621.ASC";
        private const string DateiMandantenstamm = "D997.ASC";
        private const string DateiPersonalstamm = "D016.ASC";
        #endregion
        #region Konstantendeklarationen

        /// <summary>
        /// Step counts handed to the Ladebalken constructor: 2 for the check window, 7 for the
        /// import window; LadeDenLadeBalken picks one by its string argument.
        /// </summary>
        private const int AnzahlPrüfVorgänge = 2;
        private const int AnzahlLadeVorgänge = 7;
        private const bool LadebalkenAnzeigen = true;
        #endregion
        #region privateEigenschaften

        /// <summary>
        /// When true, Starten shows the modal ImportWarnungsDialog first and imports only if it
        /// closes with OK; with false Starten never creates the dialog and warnungsdialog stays
        /// null, which is why Starten tests this flag before reading the dialog's result.
        /// </summary>
        private bool WarnungsdialogAnzeigen = false;

        private WindowsControlLibrary.FenvitoTextBox tbPfad;
        private WindowsControlLibrary.FenvitoLabel lblPfad;
        private System.Windows.Forms.GroupBox gbHinweis;
        private System.Windows.Forms.GroupBox gbEinstellungen;
        private System.Windows.Forms.Button buPfad;
        private WindowsControlLibrary.FenvitoToolBar ToolBar;
        private System.Windows.Forms.ToolBarButton buStart;
        private System.Windows.Forms.ToolBarButton buBeenden;
        private System.Windows.Forms.ImageList Bilder;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolBarButton buPrüfen;
        private System.Windows.Forms.ToolBarButton buRückgängig;
        private System.Windows.Forms.GroupBox gbFeinEinstellungen;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.FenvitoLabel lblTechnBis;
        private WindowsControlLibrary.FenvitoLabel lblTechnVon;
        private System.Windows.Forms.GroupBox gbMandantenbereich;
        private WindowsControlLibrary.IntegerTextBox tbMandBis;
        private WindowsControlLibrary.IntegerTextBox tbMandVon;
        private WindowsControlLibrary.FenvitoLabel lblMandVon;
        private WindowsControlLibrary.FenvitoLabel lblMandBis;
        private System.Windows.Forms.Button buTechnErweiterteEinstellungen;
        private System.Windows.Forms.Button buMandantenErweiterteEinstellungen;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buAuslagerungsPfad;
        private WindowsControlLibrary.FenvitoLabel lblAuslagerungsPfad;
        private WindowsControlLibrary.FenvitoLabel lblHinweis;

        /// <summary>
        /// The six data sets are created once in the constructor and handed to the
        /// TechImportController calls in ImportStarten; a failed import drops the reader and
        /// progress window but keeps these.
        /// </summary>
        private TechnologieDataSet technologieDS;
        private ArbeitsgangDataSet arbeitsgangDS;
        private PersonalDataSet personalDS;
        private MaschineDataSet maschinenDS;
        private WerkzeugDataSet werkzeugDS;
        private WaWiDataSet wawiDS;
        
        /// <summary>
        /// Rebuilt by LadeDenTechnologieReader for every check and every import, so each run works
        /// on a fresh scan of the path in tbPfad.
        /// </summary>
        private TechnologieReader technologiereader;
        /// <summary>
        /// Progress window of the current check or import; LadeDenLadeBalken replaces it each time,
        /// and NichtBenötigteDatenLöschen sets it to null after a failed import.
        /// </summary>
        private Ladebalken ladebalken;
        private WindowsControlLibrary.ImportWarnungsDialog warnungsdialog;
        /// <summary>
        /// Holds the client and date ranges plus the two ignore flags; PrüfeMandanten, PrüfeDaten,
        /// the checkbox handlers and both extended dialogs write to it, and ImportStarten passes it
        /// to TechnologienImportieren.
        /// </summary>
        private MandantenDatenBereich mandantenDatenBereich;
        private Import.FenvitoProjektTechnologieImport.Auswahlformulare.Mandantenauswahl MandantenErweitert;
        private Import.FenvitoProjektTechnologieImport.Auswahlformulare.Technologieauswahl TechnologieErweitert;
        private WindowsControlLibrary.FenvitoCheckBox cbDatumIgnorieren;
        private WindowsControlLibrary.FenvitoCheckBox cbMandantenIgnorieren;
        private WindowsControlLibrary.FenvitoDatePicker zdpTechnVon;
        private WindowsControlLibrary.FenvitoDatePicker zdpTechnBis;
        private WindowsControlLibrary.FenvitoTextBox tbAuslagerungsPfad;
        #endregion

        #region öffentlicherKonstruktor
        /// <summary>
        /// Der Konstruktor dieser Klasse
        /// </summary>
        public TechnologieImportFormular()
        {
            InitializeComponent();

            // The date range starts out as 01.01.2000 to today.
            this.zdpTechnBis.Value = System.DateTime.Today;
            this.zdpTechnVon.Value = System.DateTime.Parse("01.01.2000");

            this.mandantenDatenBereich = new MandantenDatenBereich();

            // Checked is set before the CheckedChanged handlers are attached further down, so no
            // handler runs here; the explicit Aus calls and the two flag assignments below do that
            // work instead, and the form opens with both "include all" boxes ticked and the range
            // fields locked.
            this.cbMandantenIgnorieren.Checked = true;
            this.MandantenEinstellungenAus();
            this.cbDatumIgnorieren.Checked = true;
            this.DatumsEinstellungenAus();

            this.mandantenDatenBereich.MandantenIgnorieren = this.cbMandantenIgnorieren.Checked;
            this.mandantenDatenBereich.DatenIgnorieren = this.cbDatumIgnorieren.Checked;

            // Attached only after the initial state is set; from here on every change to the
            // checkboxes, including the ones StartmodusAus makes, goes through the CheckedChanged
            // handlers.
            this.ToolBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
            this.buPfad.Click += new EventHandler(buPfad_Click);
            this.buAuslagerungsPfad.Click += new EventHandler(buAuslagerungsPfad_Click);
            this.buMandantenErweiterteEinstellungen.Click += new EventHandler(buMandantenErweiterteEinstellungen_Click);
            this.buTechnErweiterteEinstellungen.Click += new EventHandler(buTechnErweiterteEinstellungen_Click);
            this.cbMandantenIgnorieren.CheckedChanged += new EventHandler(cbMandantenIgnorieren_CheckedChanged);
            this.cbDatumIgnorieren.CheckedChanged += new EventHandler(cbDatumIgnorieren_CheckedChanged);

            // Tooltips///////////////////////////////////////////////////////////////////////////
            this.toolTip.SetToolTip(this.buPfad, Fenvito.Globalization.Sprachtools.Translate("Wählen Sie hier Ihr Verzeichnis mit den ASCII und Langtextdateien"));
            this.toolTip.SetToolTip(this.buAuslagerungsPfad, Fenvito.Globalization.Sprachtools.Translate("Wählen Sie hier ein Verzeichnis welches zur Unterstützung des Imports verwendet werden kann"));
            this.toolTip.SetToolTip(this.buMandantenErweiterteEinstellungen, Fenvito.Globalization.Sprachtools.Translate("Erweiterte Mandanteneinstellungen"));
            this.toolTip.SetToolTip(this.buTechnErweiterteEinstellungen, Fenvito.Globalization.Sprachtools.Translate("Erweiterte Technologieeinstellungen"));

            // These texts replace the ones InitializeComponent set on the toolbar buttons.
            this.buStart.ToolTipText = "Startet den Technologieimport";
            this.buPrüfen.ToolTipText = "Prüft Ihre aktuellen Einstellungen (Für den Start erforderlich)";
            this.buRückgängig.ToolTipText = "Schaltet wieder in den Eingabemodus zurück";
            this.buBeenden.ToolTipText = "Schließt das Technologieimportformular";
            
            // Created once per form, so every import run on this form is handed the same data set
            // objects.
            technologieDS = new TechnologieDataSet();
            arbeitsgangDS = new ArbeitsgangDataSet();
            personalDS = new PersonalDataSet();
            maschinenDS = new MaschineDataSet();
            werkzeugDS = new WerkzeugDataSet();
            wawiDS = new WaWiDataSet();

            this.tbPfad.Text = Fenvito.Globalization.Sprachtools.Translate(@"");
        } 
        #endregion

        #region Dispose
        /// <summary>
        /// Garbage Collection
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns the ImageList and ToolTip that InitializeComponent created with it;
            // the data sets, reader and progress window are not disposed in this method.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region private Methoden

        /// <summary>
        /// Wird auf Bedienereingaben hin ausgeführt
        /// Startet den Importvorgang, sofern seitens des Bedieners gewünscht.
        /// </summary>
        private void Starten()
        {
            // ShowDialog is modal and returns only after the warning dialog closes, so its
            // DialogResult is ready for the test below.
            if (WarnungsdialogAnzeigen)
            {
                this.LadeDenWarnungsdialog();
            }

            // The left operand short-circuits when the flag is false, so the null warnungsdialog
            // is never read. When the flag is true the import runs only after OK; any other result
            // leaves the form in start mode without importing.
            if (!this.WarnungsdialogAnzeigen || this.warnungsdialog.DialogResult == DialogResult.OK)
            {
                if (WarnungsdialogAnzeigen)
                {
                    this.warnungsdialog.Close();
                }

                // Update repaints the form before the long synchronous import blocks the UI
                // thread, so the notice text appears at once.
                this.Update();
                this.LblHinweisText("\nImport gestartet...\n\nDieser Vorgang kann, je nach Geschwindigkeit Ihres PC's und Größe der zu importierenden Dateien, bis zu einigen Stunden in Anspruch nehmen.");
                ImportStarten();
            }
        }

        /// <summary>
        /// Wird auf Bedienereingaben hin ausgeführt
        /// Prüft die Dateiinhalte, der zu importierenden Dateien und sorgt für die Abarbeitung der Bedieneranforderungen
        /// (derer auf dem Technologieimportformular)
        /// </summary>
        private void Prüfen()
        {
            // The ranges are normalised and written back to the fields first, then the check
            // window is opened; ErforderlicheFelderAusgefüllt and ErforderlicheDateienVorhanden
            // both advance ladebalken, so it must exist before they run.
            this.PrüfeMandanten();
            this.PrüfeDaten();
            this.LadeDenLadeBalken("FürPrüfung");
            this.LblHinweisText("\nEinstellungen prüfen gestartet...");

            // There are three outcomes. Path filled and all eight files present switches to start
            // mode. Path filled but the directory or a file missing keeps the message
            // ErforderlicheDateienVorhanden already set through StartmodusAus. An empty path shows
            // the message in the else branch.
            if (this.ErforderlicheFelderAusgefüllt())
            {
                if (ErforderlicheDateienVorhanden())
                {
                    StartmodusAn("\nSie haben alle Felder ausgefüllt und können nun den Technologieimport starten.");
                }
            }
            else
            {
                StartmodusAus("\nSie haben nicht alle erforderlichen Felder ausgefüllt.");
            }
            // Closed and disposed on every normal return; the field keeps pointing at the disposed
            // window until the next LadeDenLadeBalken replaces it.
            ladebalken.Close();
            ladebalken.Dispose();
        }

        /// <summary>
        /// Wird auf Bedienereingaben hin ausgeführt
        /// Schaltet in den Eingabemodus zurück.
        /// </summary>
        private void Rückgängig()
        {
            // The empty string clears the notice; StartmodusAus also unticks both include-all
            // boxes, so the user comes back to editable ranges.
            StartmodusAus("");
        }

        /// <summary>
        /// Wird auf Bedienereingaben hin ausgeführt
        /// Schließt das Technologieimportformular
        /// </summary>
        private void Beenden()
        {
            this.Close();
        }

        /// <summary>        
        /// Prüft ob die erforderlichen Felder ausgefüllt wurden
        /// </summary>
        /// <returns></returns>
        private bool ErforderlicheFelderAusgefüllt()
        {
            // Only the export path is required; the swap path and the ranges are not tested here.
            // Any exception thrown in the block becomes false.
            try
            {
                ladebalken.Aktion = "Prüfe erforderliche Felder";
                // The progress bar is advanced by 2 before the test and by 2 again only when the
                // path is filled.
                ladebalken.EinzelInkrementieren(2);

                if (this.tbPfad.Text != null && this.tbPfad.Text != "")
                {
                    ladebalken.EinzelInkrementieren(2);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }
        /// <summary>
        /// Methode um in den StartModus zu schalten
        /// Wird in einem bestimmten Fall ausgeführt, durch Lesen der Importdateien.
        /// </summary>
        /// <param name="Hinweistext">Der Text welcher im Hinweisfenster angezeigt werden wird.</param>
        private void StartmodusAn(string Hinweistext)
        {
            // Locks every input as well as swapping the buttons, so the approved settings cannot
            // change before Start. The checkboxes keep their ticked state, and the range controls
            // are locked whatever that state is.
            this.buPfad.Enabled = false;
            this.buAuslagerungsPfad.Enabled = false;
            this.cbMandantenIgnorieren.Enabled = false;
            this.MandantenEinstellungenAus();
            this.cbDatumIgnorieren.Enabled = false;
            this.DatumsEinstellungenAus();
            this.buStart.Enabled = true;
            this.buPrüfen.Enabled = false;
            this.buRückgängig.Enabled = true;
            this.zdpTechnBis.Protected = true;
            this.zdpTechnVon.Protected = true;
            this.tbAuslagerungsPfad.Protected = true;
            this.tbPfad.Protected = true;
            this.tbMandVon.Protected = true;
            this.tbMandBis.Protected = true;
            this.cbDatumIgnorieren.Protected = true;
            this.cbMandantenIgnorieren.Protected = true;
            LblHinweisText(Hinweistext);
        }
        /// <summary>
        /// Methode um in den Eingabemodus zu schalten
        /// Das Starten ist dann nicht mehr möglich, erst nach erneuten lesen der Importdateien.
        /// </summary>
        /// <param name="Hinweistext">Der Text welcher im Hinweisfenster angezeigt werden wird.</param>
        private void StartmodusAus(string Hinweistext)
        {
            // Inverse of StartmodusAn, with one difference: both include-all boxes are unticked.
            this.buPfad.Enabled = true;
            this.buAuslagerungsPfad.Enabled = true;
            this.cbMandantenIgnorieren.Enabled = true;
            // Unticking raises CheckedChanged when the box was ticked, and its handler unlocks the
            // client fields and sets MandantenIgnorieren to false; the explicit
            // MandantenEinstellungenAn call covers the case where it was already unticked and no
            // event fires.
            cbMandantenIgnorieren.Checked = false;
            this.MandantenEinstellungenAn();
            this.cbDatumIgnorieren.Enabled = true;
            // Same pattern for the date range: the handler sets DatenIgnorieren to false if the
            // box was ticked, and DatumsEinstellungenAn covers the rest.
            this.cbDatumIgnorieren.Checked = false;
            this.DatumsEinstellungenAn();
            this.buStart.Enabled = false;
            this.buPrüfen.Enabled = true;
            this.buRückgängig.Enabled = false;
            this.zdpTechnBis.Protected = false;
            this.zdpTechnVon.Protected = false;
            this.tbAuslagerungsPfad.Protected = false;
            this.tbPfad.Protected = false;
            this.tbMandVon.Protected = false;
            this.tbMandBis.Protected = false;
            this.cbMandantenIgnorieren.Protected = false;
            this.cbDatumIgnorieren.Protected = false;
            LblHinweisText(Hinweistext);
        }
           
        /// <summary>
        /// reagiert auf die Bedienerknöpfe der ToolBar
        /// per Methodenaufrufen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Compares by reference with the four button fields; any other button falls through
            // and does nothing.
            if (e.Button == this.buStart)
            {
                this.Starten();
                return;
            }
            if (e.Button == this.buPrüfen)
            {
                this.Prüfen();
                return;
            }
            if (e.Button == this.buRückgängig)
            {
                this.Rückgängig();
                return;
            }
            if (e.Button == this.buBeenden)
            {
                this.Beenden();
                return;
            }
        }
        /// <summary>
        /// Ruft die Dateiimportklasse auf und sorgt für die Anzeige und evtl. Handlung seitens des Bedieners.
        /// </summary>
        private void ImportStarten()
        {
            // The import window uses AnzahlLadeVorgänge steps. The reader is rebuilt, so the
            // import sees the directory as it is now and not as it was during the check.
            LadeDenLadeBalken("FürImport");

            LadeDenTechnologieReader();

            try
            {
                // Runs the imports of the files the check asks for, each after those it names:
                // operations take their machines (and workers), technology positions copy their
                // operations. Each import reports its own errors.
                TechImportController.PersonalstammImportieren(this.personalDS, this.technologiereader, this.ladebalken);
                TechImportController.MaschinenImportieren(this.maschinenDS, this.technologiereader, this.ladebalken);
                TechImportController.WerkzeugeImportieren(this.werkzeugDS, this.technologiereader, this.ladebalken);
                TechImportController.StammArbeitsgängeImportieren(this.arbeitsgangDS, this.technologiereader, this.ladebalken);
                // Only this call is given mandantenDatenBereich; the other stages receive no range
                // or flag from the form.
                TechImportController.TechnologienImportieren(this.technologieDS, this.technologiereader, this.ladebalken, this.mandantenDatenBereich);
                // BasisArtikelImportieren returns a string that is shown as it is in a message
                // box; if any earlier call throws, this one does not run.
                FehlerAuswertenUndAnzeigen(TechImportController.BasisArtikelImportieren(this.wawiDS, this.technologiereader, this.ladebalken));
            } 
            catch (Exception e)
            {
                // Any exception skips the remaining stages, shows its message in the notice area
                // and returns the form to input mode.
                ImportWarNichtErfolgreich(e.Message);
            }
            finally
            {
                // After a failure, ImportWarNichtErfolgreich has already closed the window and set
                // ladebalken to null, so the null test skips Close. After success, this is where
                // the import window closes, and the form stays in start mode.
                if (ladebalken != null)
                {
                    ladebalken.Close();
                }
                this.Update();
            }
        }

        /// <summary>
        /// Zeigt dem Bediener das Ergebnis des Imports an.
        /// </summary>
        /// <param name="fehler">Der Ergebnistext des Imports</param>
        private void FehlerAuswertenUndAnzeigen(string fehler)
        {
            // Shows the returned text without inspecting it.
            System.Windows.Forms.MessageBox.Show(fehler);
        }

        /// <summary>
        /// Weist den Bediener darauf hin das der Import nicht erfolgreich war
        /// und zeigt genauer was die Fehelerursache ist
        /// (wenn dies, möglich ist zu bestimmen vom Programm.)
        /// </summary>
        /// <param name="fehler">Die genauere Beschreibung der Fehlerursache</param>
        private void ImportWarNichtErfolgreich(string fehler)
        {
            // Order matters. The window is closed while ladebalken is still set, then the
            // references are dropped, then StartmodusAus unlocks the inputs and writes the reason;
            // the "\n\n" leaves a blank line between the headline and the exception message.
            ladebalken.Close();
            this.Update();
            NichtBenötigteDatenLöschen();
            StartmodusAus("\nImport war nicht erfolgreich und wurde abgebrochen\n\n" + fehler);
        }

        /// <summary>
        /// Zeigt im Falle von ausgeschaltetem Mandanteninport die Mandantenfelder als nicht bearbeitbar an.
        /// </summary>
        private void MandantenEinstellungenAus()
        {
            // Disables the extended button and protects both client fields; called from the
            // constructor, from StartmodusAn and when the box is ticked.
            this.buMandantenErweiterteEinstellungen.Enabled = false;
            this.tbMandVon.Protected = true;
            this.tbMandBis.Protected = true;
        }

        /// <summary>
        /// Zeigt im Falle von ausgeschaltetem Mandanteninport die Mandantenfelder als bearbeitbar an, kann auch als Reset dienen.
        /// </summary>
        private void MandantenEinstellungenAn()
        {
            // Inverse of MandantenEinstellungenAus; called when the box is unticked and from
            // StartmodusAus.
            this.buMandantenErweiterteEinstellungen.Enabled = true;
            this.tbMandVon.Protected = false;
            this.tbMandBis.Protected = false;
        }

        /// <summary>
        /// Zeigt im Falle von ausgeschaltetem Datumsimport die Datumsfelder als nicht bearbeitbar an.
        /// </summary>
        private void DatumsEinstellungenAus()
        {
            // Date counterpart of MandantenEinstellungenAus.
            this.buTechnErweiterteEinstellungen.Enabled = false;
            this.zdpTechnVon.Protected = true;
            this.zdpTechnBis.Protected = true;
        }

        /// <summary>
        /// Zeigt im Falle von ausgeschaltetem Datumsimport die Datumsfelder als bearbeitbar an, kann auch als Reset dienen.
        /// </summary>
        private void DatumsEinstellungenAn()
        {
            // Date counterpart of MandantenEinstellungenAn.
            this.buTechnErweiterteEinstellungen.Enabled = true;
            this.zdpTechnVon.Protected = false;
            this.zdpTechnBis.Protected = false;
        }

        /// <summary>
        /// Bringt den Arbeitsspeicher zu räumen um Fehler zu vermeiden.
        /// </summary>
        private void NichtBenötigteDatenLöschen()
        {
            // Drops the reader, progress window and warning dialog so the next check or import
            // builds new ones, then forces a full garbage collection; the data sets and
            // mandantenDatenBereich are kept.
            technologiereader = null;
            ladebalken = null;
            warnungsdialog = null;
            System.GC.Collect();
        }

        /// <summary>
        /// Methode zur Auslagerung des Codes welcher von Ereignissen der Bedienerobjekte auf dem Formular aufgerufen werden würden.
        /// Hierrunter fällt der Dateidialog für die Auswahl des Dateiverzeichnisses auf der Einstellungsgruppbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buPfad_Click(object sender, System.EventArgs e)
        {
            // The field is only written when the user confirms the dialog, so cancelling keeps
            // the current path.
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
                this.tbPfad.Text = dialog.SelectedPath;           
        }

        /// <summary>
        /// Methode zur Auslagerung des Codes welcher von Ereignissen der Bedienerobjekte auf dem Formular aufgerufen werden würden.
        /// Hierrunter fällt der Dateidialog für die Auswahl des Auslagerungsverzeichnisses.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buAuslagerungsPfad_Click(object sender, System.EventArgs e)
        {
            // Same as buPfad_Click, but for the swap directory.
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
                this.tbAuslagerungsPfad.Text = dialog.SelectedPath;
        }

        /// <summary>
        /// Methode zur Auslagerung des Codes welcher von Ereignissen der Bedienerobjekte auf dem Formular aufgerufen werden würden.
        /// Hierrunter fallen alle Änderungen mit denen der Hinweisbereich angezeigt werden soll.
        /// </summary>
        /// <param name="text">Der Text welcher im Hinweisbereich angezeigt werden soll.</param>
        private void LblHinweisText(string text)
        {
            // A null text leaves the notice unchanged, while an empty string clears it. Update
            // repaints the label at once; check and import run on the UI thread and would
            // otherwise delay painting until they finish.
            if (text != null)
            {
                this.lblHinweis.Text = text;
                this.lblHinweis.Update();
            }
        }

        /// <summary>
        /// Bestimmt und gibt die Ursache eines aufgetretenen Ensetzungs- bzw. Leseproblemes zurück.
        /// </summary>
        /// <param name="Dateiindex">Der eindeutige Wert für den Dateityp</param>
        /// <returns></returns>
        private string FehlerAnalyse(int Dateiindex)
        {
            // Maps a stage number to a notice line with a leading newline; numbers outside 0 to 6
            // give an empty string. Its numbering is separate from the slots in
            // ErforderlicheDateienVorhanden: here 0 is the client master file, there slot 0 is
            // D610.ASC.
            switch (Dateiindex)
            {
                case 0: return "\nBeim Auslesen der Mandantenstammdatei trat ein Fehler auf.";
                case 1: return "\nArbeitsgänge konnten nicht importiert werden.";
                case 2: return "\nMaschinen konnten nicht importiert werden.";
                case 3: return "\nWerkzeuge konnten nicht importiert werden.";
                case 4: return "\nKalkulationen konnten nicht importiert werden.";
                case 5: return "\nTechnologieköpfe konnten nicht importiert werden.";
                case 6: return "\nTechnologiepositionen konnten nicht importiert werden."; 
                default: return "";
            }//switch
        }

        /// <summary>
        /// Prüft die Verzeichnisse anhand derer Dateien ob die Dateien vorhanden sind welche die Voraussetzung
        /// für den Importvorgang bilden.
        /// </summary>
        /// <returns>true wenn alle benötigten Dateien gefunden wurden - ansonsten false</returns>
        private bool ErforderlicheDateienVorhanden()
        {
            // One slot per required file, in this order: 0 D610, 1 D620, 2 D621, 3 D605, 4 D600, 5
            // D601, 6 D997, 7 D016. ErmittleNichtVorhandeneDateiAus uses the same slot numbers for
            // its messages.
            bool[] ImportDateien = new bool[8];
            int DateiZaehler = 0;

            this.ladebalken.Aktion = "Prüfe erforderliche Dateien";
            // A new reader is built and scanned here, so the check reflects the current contents
            // of the path in tbPfad.
            this.LadeDenTechnologieReader();
            // One step of 9 for the scan, then one more for each matched file.
            this.ladebalken.EinzelInkrementieren(9);
            // If the directory is missing, no slot is tested; the method switches to input mode
            // with its own message and returns false.
            if (this.technologiereader.VerzeichnisVorhanden())
            {
                foreach (String Dateiname in this.technologiereader.VerzeichnisInhalt)
                {
                    // Names that match none of the eight cases are skipped without effect.
                    switch (Dateiname)
                    {
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiArbeitsgang:
                            ImportDateien[0] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiMaschinen:
                            ImportDateien[1] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiWerkzeuge:
                            ImportDateien[2] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiKalkulationsvorgaben:
                            ImportDateien[3] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiTechnologieKopf:
                            ImportDateien[4] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiTechnologiePosition:
                            ImportDateien[5] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiMandantenstamm:
                            ImportDateien[6] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                        case Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.DateiPersonalstamm:
                            ImportDateien[7] = true;
                            DateiZaehler++;
                            this.ladebalken.EinzelInkrementieren(9);
                            break;
                    }
                    // Stops reading the listing once eight matches have been counted; the result
                    // still comes from the flags in AlleDatenVorhanden, not from the counter.
                    if (DateiZaehler == ImportDateien.Length)
                    {
                        break;
                    }
                }
                // AlleDatenVorhanden writes the missing-file notice itself, so a false here needs
                // no further message.
                if (AlleDatenVorhanden(ImportDateien))
                {
                    return true;
                }
            }
            else
            {
                StartmodusAus("\nDas angegebene Verzeichnis existiert nicht.");
            }
            return false;
        }
        /// <summary>
        /// Prüft ob alle Dateien gefunden und für nicht gefundene entsprechende Informationen zurückgibt.(als String)
        /// </summary>
        /// <param name="pflichtdaten">Boolsches Array in welches vorher aus der Methode ErforderlicheDateienVorhanden die vorhandenen
        /// Dateien eingetragen wurden.</param>
        /// <returns>true wenn alle gefunden oder false und entsprechenden String (wenn vorher gesetzt).</returns>
        private bool AlleDatenVorhanden(bool[] pflichtdaten)
        {
            // Slot index kept alongside the foreach, matching the positions in ImportDateien.
            int i = 0;
            // Starts as null so it doubles as the "something missing" marker; C# concatenation
            // onto null treats it as empty.
            string NichtGefunden = null;

            foreach (bool Datei in pflichtdaten)
            {
                if (!Datei)
                {
                    // Each missing file adds "\n" plus a message that itself starts with "\n", so
                    // entries are separated by blank lines. For example, slots 0 and 7 unset give
                    // "\n\nDie Datei \"d610.ASC\" ..." followed by "\n\nDie Datei \"d016.ASC\"
                    // ...".
                    NichtGefunden += "\n" + ErmittleNichtVorhandeneDateiAus(i);
                }
                i++;
            }

            // Any missing slot switches back to input mode with the list appended to the headline
            // and returns false; with all eight present it returns true without touching the form.
            if (NichtGefunden != null)
            {
                this.StartmodusAus("\nEinstellungen prüfen fehlgeschlagen..." + NichtGefunden);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Methode zur Feststellung der Dateien welche nicht gefunden wurden
        /// und Ausgabe einen String mit entsprechender Dateiinformation.
        /// </summary>
        /// <param name="dateiindex">Ein Dateinindex welcher den Dateityp bezeichnet, wird
        /// im boolschen Array gesetzt, so daß anhand der Position eine Analyse möglich ist.</param>
        /// <returns></returns>
        private string ErmittleNichtVorhandeneDateiAus(int dateiindex)
        {
            // Slot numbers follow the order of ImportDateien, and the file names appear in lower
            // case in the messages. An index outside 0 to 7 gives null, which the caller's
            // concatenation turns into nothing.
            switch (dateiindex)
            {
                case 6: return "\nDie Datei \"d997.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                case 0: return "\nDie Datei \"d610.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                case 1: return "\nDie Datei \"d620.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                case 2: return "\nDie Datei \"d621.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                case 3: return "\nDie Datei \"d605.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                case 4: return "\nDie Datei \"d600.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                case 5: return "\nDie Datei \"d601.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                case 7: return "\nDie Datei \"d016.ASC\" konnte im angegeben Verzeichnis nicht gefunden werden.";
                default: return null;
            }
        }

        /// <summary>
        /// Shows the warning dialog modally; Starten reads its DialogResult after this returns and
        /// then closes it.
        /// </summary>
        private void LadeDenWarnungsdialog()
        {
            this.warnungsdialog = new WindowsControlLibrary.ImportWarnungsDialog();
            this.warnungsdialog.ShowDialog();            
        }

        /// <summary>
        /// The reader is bound to the export path as it reads now, and VerzeichnisScanner runs
        /// before this form uses the reader in any other way.
        /// </summary>
        private void LadeDenTechnologieReader()
        {
            this.technologiereader = new TechnologieReader(tbPfad.Text);
            this.technologiereader.VerzeichnisScanner();
        }
        /// <summary>
        /// Erzeugung des Ladebalken(formulars) welches den Importvorgang grafisch unterstützt.
        /// Wird für Import als auch für das Lesen der Dateien genutzt.
        /// </summary>
        /// <param name="balkenart">Gibt an welche Aufgabe der Ladebalken wohl haben wird (Lesen oder Importieren)</param>
        private void LadeDenLadeBalken(string balkenart)
        {          
            // The string picks the step count, "FürPrüfung" for 2 and "FürImport" for 7, and is
            // also passed to the window. Any other value creates nothing, and Show then acts on
            // whatever ladebalken already held.
            if (balkenart == "FürPrüfung")
            {
                this.ladebalken = new Ladebalken(Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.AnzahlPrüfVorgänge, balkenart);
            }
            else if (balkenart == "FürImport")
            {
                this.ladebalken = new Ladebalken(Import.FenvitoProjektTechnologieImport.TechnologieImportFormular.AnzahlLadeVorgänge, balkenart);
            }
            // Update paints the window before the caller's synchronous work starts.
            this.ladebalken.Show();
            this.ladebalken.Update();            
        }

        /// <summary>
        /// Methode zur Auslagerung des Codes welcher von Ereignissen der Bedienerobjekte auf dem Formular aufgerufen werden würden.
        /// Hierrunter fallen alle Änderungen welche auf dem Formular für den Mandantenimport auf dem Formular mit dem Knopf
        /// für die erweiterten Einstellungen gemacht werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buMandantenErweiterteEinstellungen_Click(object sender, System.EventArgs e)
        {
            this.ErweiterteMandantenauswahl();
        }

        /// <summary>
        /// Ladet und zeigt das Auswahlfenster zur erweiterten Auswahl der Mandanten die migriert werden
        /// sollen an und bekommt anschließend die dort getroffene Mandantenauswahl zurückgegeben
        /// </summary>
        private void ErweiterteMandantenauswahl()
        {            
            // A fresh dialog each time, filled with the current client selection; only OK copies
            // the edited list back, so Cancel keeps the previous selection.
            this.MandantenErweitert = new Import.FenvitoProjektTechnologieImport.Auswahlformulare.Mandantenauswahl();
            this.MandantenErweitert.ListViewVonAußenBeschreiben(this.mandantenDatenBereich.Mandanten);
            this.MandantenErweitert.ShowDialog();
            this.MandantenErweitert.Update();
            if (MandantenErweitert.DialogResult == DialogResult.OK)
            {
                this.mandantenDatenBereich.Mandanten = MandantenErweitert.ListViewVonAußenLesen();
            }
            this.MandantenErweitert.Close();
            this.Update();
        }

        /// <summary>
        /// Prüft ob durch Eingabe ein richtiger Bereich angegeben wurde und hebt ihn ggf auf.
        /// </summary>
        private void PrüfeMandanten()
        {
            // The range object receives the entered bounds, and the fields are then reset to what
            // it stored, so the user sees the range that will be used.
            this.mandantenDatenBereich.MandantenBereichFestlegen(this.tbMandVon.Value, this.tbMandBis.Value);
            this.tbMandVon.Value = this.mandantenDatenBereich.MandantVon;
            this.tbMandBis.Value = this.mandantenDatenBereich.MandantBis;
        }

        /// <summary>
        /// Methode zur Auslagerung des Codes welcher von Ereignissen der Bedienerobjekte auf dem Formular aufgerufen werden würden.
        /// Hierrunter fallen alle Änderungen welche auf dem Formular für den Datumsimport auf dem Formular mit dem Knopf
        /// für die erweiterten Einstellungen gemacht werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buTechnErweiterteEinstellungen_Click(object sender, System.EventArgs e)
        {
            ErweiterteTechnologieAuswahl();
        }

        /// <summary>
        /// Ladet und zeigt das Auswahlfenster zur erweiterten Auswahl am Datenbereich welche Technologien und Projekte migriert werden sollen an 
        /// und bekommt anschließend die dort getroffene Datenauswahl zurückgegeben.
        /// </summary>
        private void ErweiterteTechnologieAuswahl()
        {
            // Same pattern as ErweiterteMandantenauswahl, for the selection kept in Daten.
            this.TechnologieErweitert = new Import.FenvitoProjektTechnologieImport.Auswahlformulare.Technologieauswahl();
            this.TechnologieErweitert.ListViewVonAußenBeschreiben(this.mandantenDatenBereich.Daten);
            this.TechnologieErweitert.ShowDialog();
            this.TechnologieErweitert.Update();
            if (TechnologieErweitert.DialogResult == DialogResult.OK)
            {
                this.mandantenDatenBereich.Daten = TechnologieErweitert.ListViewVonAußenLesen();
            }
            this.TechnologieErweitert.Close();
            this.Update();
        }
        /// <summary>
        /// Prüft ob durch Eingabe ein richtiger Bereich angegeben wurde und hebt ihn ggf auf
        /// </summary>
        private void PrüfeDaten()
        {
            // Same as PrüfeMandanten for the date pickers: the pickers are reset to the DatumVon
            // and DatumBis the range object stored.
            this.mandantenDatenBereich.DatenBereichFestlegen(this.zdpTechnVon.Value, this.zdpTechnBis.Value);
            this.zdpTechnVon.Value = this.mandantenDatenBereich.DatumVon;
            this.zdpTechnBis.Value = this.mandantenDatenBereich.DatumBis;
        }

        /// <summary>
        /// Schaltet die Mandanteneinstellungen je nach Zustand des Kontrollkästchens an oder aus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMandantenIgnorieren_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps the field state and MandantenIgnorieren in step with the box; this also runs
            // when StartmodusAus unticks it.
            if (this.cbMandantenIgnorieren.Checked)
            {
                this.MandantenEinstellungenAus();
            }
            else
            {
                this.MandantenEinstellungenAn();
            }
            this.mandantenDatenBereich.MandantenIgnorieren = cbMandantenIgnorieren.Checked;
        }

        /// <summary>
        /// Schaltet die Datumseinstellungen je nach Zustand des Kontrollkästchens an oder aus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbDatumIgnorieren_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps the date controls and DatenIgnorieren in step with the box; this also runs
            // when StartmodusAus unticks it.
            if (this.cbDatumIgnorieren.Checked)
            {
                this.DatumsEinstellungenAus();
            }
            else
            {
                this.DatumsEinstellungenAn();
            }
            this.mandantenDatenBereich.DatenIgnorieren = cbDatumIgnorieren.Checked;
        } 

        /// <summary>
        /// Diese Methode wird vom visuellen Designer aufgerufen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TechnologieImportFormular));
            this.gbHinweis = new System.Windows.Forms.GroupBox();
            this.lblHinweis = new WindowsControlLibrary.FenvitoLabel();
            this.gbEinstellungen = new System.Windows.Forms.GroupBox();
            this.lblAuslagerungsPfad = new WindowsControlLibrary.FenvitoLabel();
            this.buAuslagerungsPfad = new System.Windows.Forms.Button();
            this.tbAuslagerungsPfad = new WindowsControlLibrary.FenvitoTextBox();
            this.gbFeinEinstellungen = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.zdpTechnBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.zdpTechnVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.cbDatumIgnorieren = new WindowsControlLibrary.FenvitoCheckBox();
            this.buTechnErweiterteEinstellungen = new System.Windows.Forms.Button();
            this.lblTechnBis = new WindowsControlLibrary.FenvitoLabel();
            this.lblTechnVon = new WindowsControlLibrary.FenvitoLabel();
            this.gbMandantenbereich = new System.Windows.Forms.GroupBox();
            this.cbMandantenIgnorieren = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbMandBis = new WindowsControlLibrary.IntegerTextBox();
            this.tbMandVon = new WindowsControlLibrary.IntegerTextBox();
            this.buMandantenErweiterteEinstellungen = new System.Windows.Forms.Button();
            this.lblMandVon = new WindowsControlLibrary.FenvitoLabel();
            this.lblMandBis = new WindowsControlLibrary.FenvitoLabel();
            this.buPfad = new System.Windows.Forms.Button();
            this.lblPfad = new WindowsControlLibrary.FenvitoLabel();
            this.tbPfad = new WindowsControlLibrary.FenvitoTextBox();
            this.ToolBar = new WindowsControlLibrary.FenvitoToolBar();
            this.buStart = new System.Windows.Forms.ToolBarButton();
            this.buPrüfen = new System.Windows.Forms.ToolBarButton();
            this.buRückgängig = new System.Windows.Forms.ToolBarButton();
            this.buBeenden = new System.Windows.Forms.ToolBarButton();
            this.Bilder = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gbHinweis.SuspendLayout();
            this.gbEinstellungen.SuspendLayout();
            this.gbFeinEinstellungen.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbMandantenbereich.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbHinweis
            // 
            this.gbHinweis.Controls.Add(this.lblHinweis);
            this.gbHinweis.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gbHinweis.Location = new System.Drawing.Point(0, 48);
            this.gbHinweis.Name = "gbHinweis";
            this.gbHinweis.Size = new System.Drawing.Size(208, 448);
            this.gbHinweis.TabIndex = 1;
            this.gbHinweis.TabStop = false;
            this.gbHinweis.Text = " Hinweis";
            // 
            // lblHinweis
            // 
            this.lblHinweis.BackColor = System.Drawing.SystemColors.Info;
            this.lblHinweis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHinweis.Location = new System.Drawing.Point(8, 24);
            this.lblHinweis.Name = "lblHinweis";
            this.lblHinweis.Size = new System.Drawing.Size(192, 416);
            this.lblHinweis.TabIndex = 0;
            // 
            // gbEinstellungen
            // 
            this.gbEinstellungen.Controls.Add(this.lblAuslagerungsPfad);
            this.gbEinstellungen.Controls.Add(this.buAuslagerungsPfad);
            this.gbEinstellungen.Controls.Add(this.tbAuslagerungsPfad);
            this.gbEinstellungen.Controls.Add(this.gbFeinEinstellungen);
            this.gbEinstellungen.Controls.Add(this.buPfad);
            this.gbEinstellungen.Controls.Add(this.lblPfad);
            this.gbEinstellungen.Controls.Add(this.tbPfad);
            this.gbEinstellungen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.gbEinstellungen.Location = new System.Drawing.Point(216, 48);
            this.gbEinstellungen.Name = "gbEinstellungen";
            this.gbEinstellungen.Size = new System.Drawing.Size(512, 448);
            this.gbEinstellungen.TabIndex = 2;
            this.gbEinstellungen.TabStop = false;
            this.gbEinstellungen.Text = " Einstellungen";
            // 
            // lblAuslagerungsPfad
            // 
            this.lblAuslagerungsPfad.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAuslagerungsPfad.Location = new System.Drawing.Point(32, 72);
            this.lblAuslagerungsPfad.Name = "lblAuslagerungsPfad";
            this.lblAuslagerungsPfad.Size = new System.Drawing.Size(216, 21);
            this.lblAuslagerungsPfad.TabIndex = 6;
            this.lblAuslagerungsPfad.Text = "Verzeichnis für Auslagerungsdateien:";
            this.lblAuslagerungsPfad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAuslagerungsPfad
            // 
            this.buAuslagerungsPfad.Image = ((System.Drawing.Image)(resources.GetObject("buAuslagerungsPfad.Image")));
            this.buAuslagerungsPfad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buAuslagerungsPfad.Location = new System.Drawing.Point(456, 72);
            this.buAuslagerungsPfad.Name = "buAuslagerungsPfad";
            this.buAuslagerungsPfad.Size = new System.Drawing.Size(18, 21);
            this.buAuslagerungsPfad.TabIndex = 5;
            // 
            // tbAuslagerungsPfad
            // 
            this.tbAuslagerungsPfad.Location = new System.Drawing.Point(248, 72);
            this.tbAuslagerungsPfad.Name = "tbAuslagerungsPfad";
            this.tbAuslagerungsPfad.Size = new System.Drawing.Size(208, 21);
            this.tbAuslagerungsPfad.TabIndex = 4;
            this.tbAuslagerungsPfad.Text = "";
            // 
            // gbFeinEinstellungen
            // 
            this.gbFeinEinstellungen.Controls.Add(this.groupBox2);
            this.gbFeinEinstellungen.Controls.Add(this.gbMandantenbereich);
            this.gbFeinEinstellungen.Location = new System.Drawing.Point(8, 120);
            this.gbFeinEinstellungen.Name = "gbFeinEinstellungen";
            this.gbFeinEinstellungen.Size = new System.Drawing.Size(496, 320);
            this.gbFeinEinstellungen.TabIndex = 3;
            this.gbFeinEinstellungen.TabStop = false;
            this.gbFeinEinstellungen.Text = " Importiere Technologien im";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.zdpTechnBis);
            this.groupBox2.Controls.Add(this.zdpTechnVon);
            this.groupBox2.Controls.Add(this.cbDatumIgnorieren);
            this.groupBox2.Controls.Add(this.buTechnErweiterteEinstellungen);
            this.groupBox2.Controls.Add(this.lblTechnBis);
            this.groupBox2.Controls.Add(this.lblTechnVon);
            this.groupBox2.Location = new System.Drawing.Point(8, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 128);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " Zeitraum der letzten Bearbeitung";
            // 
            // zdpTechnBis
            // 
            this.zdpTechnBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.zdpTechnBis.Location = new System.Drawing.Point(312, 64);
            this.zdpTechnBis.MaxDate = new System.DateTime(9999, 12, 24, 0, 0, 0, 0);
            this.zdpTechnBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpTechnBis.Name = "zdpTechnBis";
            this.zdpTechnBis.Size = new System.Drawing.Size(88, 21);
            this.zdpTechnBis.TabIndex = 11;
            // 
            // zdpTechnVon
            // 
            this.zdpTechnVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.zdpTechnVon.Location = new System.Drawing.Point(120, 64);
            this.zdpTechnVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdpTechnVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpTechnVon.Name = "zdpTechnVon";
            this.zdpTechnVon.Size = new System.Drawing.Size(88, 21);
            this.zdpTechnVon.TabIndex = 10;
            // 
            // cbDatumIgnorieren
            // 
            this.cbDatumIgnorieren.Location = new System.Drawing.Point(56, 32);
            this.cbDatumIgnorieren.Name = "cbDatumIgnorieren";
            this.cbDatumIgnorieren.Size = new System.Drawing.Size(200, 21);
            this.cbDatumIgnorieren.TabIndex = 9;
            this.cbDatumIgnorieren.Text = "Alle Daten mit einbeziehen";
            // 
            // buTechnErweiterteEinstellungen
            // 
            this.buTechnErweiterteEinstellungen.Location = new System.Drawing.Point(312, 96);
            this.buTechnErweiterteEinstellungen.Name = "buTechnErweiterteEinstellungen";
            this.buTechnErweiterteEinstellungen.Size = new System.Drawing.Size(96, 24);
            this.buTechnErweiterteEinstellungen.TabIndex = 5;
            this.buTechnErweiterteEinstellungen.Text = "Erweitert...";
            // 
            // lblTechnBis
            // 
            this.lblTechnBis.Location = new System.Drawing.Point(248, 64);
            this.lblTechnBis.Name = "lblTechnBis";
            this.lblTechnBis.Size = new System.Drawing.Size(48, 21);
            this.lblTechnBis.TabIndex = 4;
            this.lblTechnBis.Text = "Bis:";
            this.lblTechnBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTechnVon
            // 
            this.lblTechnVon.Location = new System.Drawing.Point(56, 64);
            this.lblTechnVon.Name = "lblTechnVon";
            this.lblTechnVon.Size = new System.Drawing.Size(48, 21);
            this.lblTechnVon.TabIndex = 3;
            this.lblTechnVon.Text = "Von:";
            this.lblTechnVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbMandantenbereich
            // 
            this.gbMandantenbereich.Controls.Add(this.cbMandantenIgnorieren);
            this.gbMandantenbereich.Controls.Add(this.tbMandBis);
            this.gbMandantenbereich.Controls.Add(this.tbMandVon);
            this.gbMandantenbereich.Controls.Add(this.buMandantenErweiterteEinstellungen);
            this.gbMandantenbereich.Controls.Add(this.lblMandVon);
            this.gbMandantenbereich.Controls.Add(this.lblMandBis);
            this.gbMandantenbereich.Location = new System.Drawing.Point(8, 32);
            this.gbMandantenbereich.Name = "gbMandantenbereich";
            this.gbMandantenbereich.Size = new System.Drawing.Size(480, 120);
            this.gbMandantenbereich.TabIndex = 7;
            this.gbMandantenbereich.TabStop = false;
            this.gbMandantenbereich.Text = "Mandantenbereich";
            // 
            // cbMandantenIgnorieren
            // 
            this.cbMandantenIgnorieren.Location = new System.Drawing.Point(56, 24);
            this.cbMandantenIgnorieren.Name = "cbMandantenIgnorieren";
            this.cbMandantenIgnorieren.Size = new System.Drawing.Size(200, 21);
            this.cbMandantenIgnorieren.TabIndex = 8;
            this.cbMandantenIgnorieren.Text = "Alle Mandanten mit einbeziehen";
            // 
            // tbMandBis
            // 
            this.tbMandBis.Location = new System.Drawing.Point(312, 56);
            this.tbMandBis.MaxLength = 3;
            this.tbMandBis.MaxValue = 999;
            this.tbMandBis.MinValue = 0;
            this.tbMandBis.Name = "tbMandBis";
            this.tbMandBis.Size = new System.Drawing.Size(40, 21);
            this.tbMandBis.TabIndex = 6;
            this.tbMandBis.Value = 1;
            // 
            // tbMandVon
            // 
            this.tbMandVon.Location = new System.Drawing.Point(120, 56);
            this.tbMandVon.MaxLength = 3;
            this.tbMandVon.MaxValue = 999;
            this.tbMandVon.MinValue = 0;
            this.tbMandVon.Name = "tbMandVon";
            this.tbMandVon.Size = new System.Drawing.Size(40, 21);
            this.tbMandVon.TabIndex = 5;
            this.tbMandVon.Value = 1;
            // 
            // buMandantenErweiterteEinstellungen
            // 
            this.buMandantenErweiterteEinstellungen.Location = new System.Drawing.Point(312, 88);
            this.buMandantenErweiterteEinstellungen.Name = "buMandantenErweiterteEinstellungen";
            this.buMandantenErweiterteEinstellungen.Size = new System.Drawing.Size(96, 24);
            this.buMandantenErweiterteEinstellungen.TabIndex = 4;
            this.buMandantenErweiterteEinstellungen.Text = "Erweitert...";
            // 
            // lblMandVon
            // 
            this.lblMandVon.Location = new System.Drawing.Point(56, 56);
            this.lblMandVon.Name = "lblMandVon";
            this.lblMandVon.Size = new System.Drawing.Size(48, 21);
            this.lblMandVon.TabIndex = 2;
            this.lblMandVon.Text = "Von:";
            this.lblMandVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMandBis
            // 
            this.lblMandBis.Location = new System.Drawing.Point(248, 56);
            this.lblMandBis.Name = "lblMandBis";
            this.lblMandBis.Size = new System.Drawing.Size(48, 21);
            this.lblMandBis.TabIndex = 3;
            this.lblMandBis.Text = "Bis:";
            this.lblMandBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buPfad
            // 
            this.buPfad.Image = ((System.Drawing.Image)(resources.GetObject("buPfad.Image")));
            this.buPfad.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buPfad.Location = new System.Drawing.Point(456, 40);
            this.buPfad.Name = "buPfad";
            this.buPfad.Size = new System.Drawing.Size(18, 21);
            this.buPfad.TabIndex = 2;
            // 
            // lblPfad
            // 
            this.lblPfad.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPfad.Location = new System.Drawing.Point(32, 40);
            this.lblPfad.Name = "lblPfad";
            this.lblPfad.Size = new System.Drawing.Size(216, 21);
            this.lblPfad.TabIndex = 1;
            this.lblPfad.Text = "Verzeichnis der Exportdateien:";
            this.lblPfad.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPfad
            // 
            this.tbPfad.Location = new System.Drawing.Point(248, 40);
            this.tbPfad.Name = "tbPfad";
            this.tbPfad.Size = new System.Drawing.Size(208, 21);
            this.tbPfad.TabIndex = 0;
            this.tbPfad.Text = "";
            // 
            // ToolBar
            // 
            this.ToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.ToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.buStart,
																					   this.buPrüfen,
																					   this.buRückgängig,
																					   this.buBeenden});
            this.ToolBar.DropDownArrows = true;
            this.ToolBar.ImageList = this.Bilder;
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.ShowToolTips = true;
            this.ToolBar.Size = new System.Drawing.Size(736, 42);
            this.ToolBar.TabIndex = 3;
            // 
            // buStart
            // 
            this.buStart.Enabled = false;
            this.buStart.ImageIndex = 0;
            this.buStart.Text = "Start";
            this.buStart.ToolTipText = "Startet den Technologieimport";
            // 
            // buPrüfen
            // 
            this.buPrüfen.ImageIndex = 4;
            this.buPrüfen.Text = "Einstellungen prüfen";
            // 
            // buRückgängig
            // 
            this.buRückgängig.Enabled = false;
            this.buRückgängig.ImageIndex = 3;
            this.buRückgängig.Text = "Rückgängig";
            // 
            // buBeenden
            // 
            this.buBeenden.ImageIndex = 1;
            this.buBeenden.Text = "Beenden";
            this.buBeenden.ToolTipText = "Schließt den Technologieimport";
            // 
            // Bilder
            // 
            this.Bilder.ImageSize = new System.Drawing.Size(16, 16);
            this.Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
            this.Bilder.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TechnologieImportFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(736, 501);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.gbEinstellungen);
            this.Controls.Add(this.gbHinweis);
            this.Name = "TechnologieImportFormular";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TechnologieImport";
            this.gbHinweis.ResumeLayout(false);
            this.gbEinstellungen.ResumeLayout(false);
            this.gbFeinEinstellungen.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.gbMandantenbereich.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
