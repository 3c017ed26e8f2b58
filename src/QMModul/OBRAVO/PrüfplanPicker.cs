using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using Fenvito;
using Fenvito.Globalization;

namespace QMModul.OBRAVO
{
    /// <summary>
    /// Stellt einen Picker für einen neuen Prüfplan bereit.
    /// </summary>
    public class PrüfplanPicker : BasePicker, IPrüfplanPickerWaWiExt
    {
        /// <summary>
        /// Der zur Verfügung gestellte Prüfplan
        /// Es können nur Prüfpläne im Status "Freigegeben" gesetzt werden.
        /// Wenn bei der Zuweisung ein nicht freigegebener Plan verwendet wird, wird eine Fehlermeldung ausgegeben
        /// und anstelle des angegebenen Prüfplans ein "null" eingesetzt.
        /// Wird dieses Property mit null aufgerufen, wird der Prüfplan und die Picker-Felder zurückgesetzt
        /// </summary>
        private Prüfplan prüfplan;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// CTOR
        /// </summary>
        public PrüfplanPicker()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// aktualisiert den Inhalt der Felder
        /// </summary>
        public void UpdatePicker()
        {
            // Both text boxes are set together from one plan, so number and description never come
            // from different plans.
            if (prüfplan != null)
            {
                tbNummer.Text = prüfplan.Nummer;
                tbBezeichnung.Text = prüfplan.Bezeichnung;
            }
            else
            {
                ClearPicker();
            }
        }

        /// <summary>
        /// Setzt die Eingabefelder des Pickers zurück. Sie sind nach dem Aufruf leer
        /// </summary>
        public void ClearPicker()
        {
            tbNummer.Text = "";
            tbBezeichnung.Text = "";
        }

        /// <summary>
        /// ruft den Suchdialog bereit
        /// </summary>
        /// <returns>gibt true zurück wenn das Suchergebnis erfolgreich war</returns>
        protected override bool Suchen()
        {
            using (PrüfplanFormular pfel = new PrüfplanFormular(PlanFensterModus.Dialog))
            {
                if (pfel.ShowDialog() == DialogResult.OK)
                {
                    // The setter may have replaced a non-released plan with null after warning, so
                    // the field is checked again before reporting success.
                    Prüfplan = pfel.AktPrüfplan;
                    if (prüfplan != null)
                    {
                        tbNummer.Text = prüfplan.Nummer;
                        tbBezeichnung.Text = prüfplan.Bezeichnung;
                        return true;
                    }
                }
            }

            // Cancelling the dialog leaves the current plan and fields unchanged.
            return false;
        }

        /// <summary>
        /// verwendet die Feinabfragemethode des Basepickers
        /// </summary>
        protected override void PickerValidating()
        {
            string eingabe = tbNummer.Text;

            try
            {
                // Assigning through the property, not the field, keeps the rule that only released
                // plans are held; a loaded plan in another status raises the warning and leaves
                // the picker empty.
                Prüfplan = Prüfplan.Load(eingabe);
            }
            catch (FenvitoRecordNotFoundException)
            {
                // An unknown number clears the field directly, without the warning, so typing a
                // wrong number silently empties the picker.
                prüfplan = null;
            }
            finally
            {
                // Runs on success, on a missing record and on any other exception, so the text
                // boxes always match the held plan, even while that exception propagates.
                UpdatePicker();
            }
        }

        /// <summary>
        /// der zur Verfügung gestellte Prüfplan
        /// Es können nur Prüfpläne im Status "Freigegeben" gesetzt werden.
        /// Wenn bei der Zuweisung ein nicht freigegebener Plan verwendet wird, wird eine Fehlermeldung ausgegeben
        /// und anstelle des angegebenen Prüfplans ein "null" eingesetzt.
        /// Wird dieses Property mit null aufgerufen, wird der Prüfplan und die Picker-Felder zurückgesetzt
        /// zur Ausgabe der Zuweisung eines nicht freigegeben Prüfplans kommt es schon innerhalb dieser Eigenschaft
        /// </summary>
        public Prüfplan Prüfplan
        {
            get { return prüfplan; }
            set 
            {
                if (value != null)
                {
                    if (value.Status == PrüfplanStatus.Freigegeben)
                    {
                        prüfplan = value;
                    }
                    else
                    {
                        // The warning is shown from inside the setter, so every caller, including
                        // validation and search, gets it without its own check.
                        MessageBox.Show(Sprachtools.Translate("Der gewählte Prüfplan ist nicht zur Verwendung freigegeben!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        prüfplan = null;
                    }
                }
                else
                    prüfplan = null;

                // Refreshes the fields in every case, so setting null also empties both text
                // boxes.
                UpdatePicker();
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // buSuchen
            // 
            this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
            // 
            // PrüfplanPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PrüfplanPicker";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        #region IPrüfplanPickerWaWiExt Members

        public void PrüflingPlanZuordnen(WindowsControlLibrary.Misc.IPrüfling datensatz)
        {
            if (prüfplan != null)
            {
                datensatz.PrüfplanID = prüfplan.ID;
            }
            else
            {
                // Zero is written when no plan is held, so an item under test always gets an ID,
                // with zero meaning none.
                datensatz.PrüfplanID = 0;
            }
        }

        public void LoadPlanIntoPicker(int planID)
        {
            string planNr;
            string planBez;
            // The held plan is loaded together with the displayed number and description, so
            // PrüflingPlanZuordnen uses the plan that is shown.
            Prüfplan.GetNrUndBezAusDB(planID, out planNr, out planBez);
            try
            {
                prüfplan = new Prüfplan(planID);
            }
            catch (FenvitoRecordNotFoundException)
            {
                prüfplan = null;
            }
            tbNummer.Text = planNr;
            tbBezeichnung.Text = planBez;
        }

        #endregion
    }
}
