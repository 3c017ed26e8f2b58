/*
 * Lets the user enter the starting quantity of one quantity tier of a calculation, either editing
 * a given tier or creating a new one. The constructor stores the tier and the calculation, and
 * then Init picks the quantity unit from the calculation's lot size. All saving happens in
 * OnClosing. When the dialog is confirmed, the quantity must be above zero and must differ from
 * every other tier of the calculation. A tier object is then created if none was passed, and its
 * quantity is written and saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation
{
    /// <summary>
    /// Ermöglicht das Anlegen einer Mengenstaffel für eine Kalkulation.
    /// </summary>
    public class MengenStaffelZuoDlg : WindowsControlLibrary.FenvitoDialog
    {
        # region Label, Datenfelder
        private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label1;
        private System.ComponentModel.Container components = null;
        // Objekt auf das sich der Dialog bezieht (ist es null, wird ein neues erzeugt, sonst der Inhalt geladen)
        private KalkMengenStaffel staffel = null;
        private EinheitenControl ucMenge;
        /// <summary>
        /// Calculation whose tier list is checked for duplicates and which new tiers are created
        /// for. Init and OnClosing read it directly, so outside design mode it must be set.
        /// </summary>
        private Kalkulation kalkulation;
        # endregion

        #region CTOR
        /// <summary>
        /// Parameterless form for the designer. It leaves staffel and kalkulation null.
        /// </summary>
        public MengenStaffelZuoDlg()
        {
            InitializeComponent();
            this.Init();
        }


        /// <summary>
        /// Maske wird um die vorhandene Kalkulation ergänzt
        /// </summary>
        /// <param name="staffel">zu bearbeitende Staffel oder null für eine neue</param>
        /// <param name="kalkulation">zu bearbeitende Kalkulation</param>
        public MengenStaffelZuoDlg(KalkMengenStaffel staffel, Kalkulation kalkulation)
        {
            InitializeComponent();
            this.staffel = staffel;
            this.kalkulation = kalkulation;
            // Init runs after both fields are set because it reads the lot size of kalkulation.
            this.Init();

            // An existing tier is shown with its current quantity and confirmed with OK. A new
            // tier gets a button labelled as a next step.
            if (staffel != null)
            {
                this.ucMenge.WertEinheit = staffel.MengeAb;
                OkButton.Text = Fenvito.Globalization.Sprachtools.Translate("OK");
            }
            else
            {
                OkButton.Text = Fenvito.Globalization.Sprachtools.Translate("Weiter");
            }
        }
        #endregion

        #region Init
        private void Init()
        {
            // In the designer there is no calculation, so the unit setup is skipped.
            if (this.DesignMode)
                return;

            // The unit follows the calculation's current lot size unit. If the lot size or its
            // unit is missing, the unit fetched by a fixed ID is used instead.
            if (kalkulation.Losgröße != null && kalkulation.Losgröße.AktEinheit != null)
                ucMenge.Einheit = kalkulation.Losgröße.AktEinheit;
            else
                ucMenge.Einheit = Einheiten.GetEinheitByID(32);
            ucMenge.ComboboxProtected = true; 
           
            ucMenge.Focus();
        }

        #endregion

        #region Methoden
        /// <summary>
        /// Loads the tier's starting quantity into the control again. With no tier, the control is
        /// left unchanged.
        /// </summary>
        private void MaskeLaden()
        {
            if (this.staffel != null)
            {
                ucMenge.WertEinheit = this.staffel.MengeAb;
            }
        }
        #endregion

        #region Events

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only a confirmed close is checked and saved. Closing any other way runs no checks
            // and stores nothing.
            if (this.DialogResult == DialogResult.OK)
            {
                     // A zero or negative quantity keeps the dialog open. Returning here skips
                     // base.OnClosing, so no Closing handler sees the refused attempt.
                     if(ucMenge.Wert <= 0.0m)
                    {
                        e.Cancel = true;
                        MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die zu kalkulierende Menge muss größer als '0' sein!"), Fenvito.Globalization.Sprachtools.Translate("Neue Staffel hinzufügen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ucMenge.Focus();
                        return;
                    }
                    else
                    {
                        // A calculation with no tier list yet gets an empty one, so the duplicate
                        // loop and any new tier have a collection to work with.
                        if (this.kalkulation.KalkulationCollection == null)

                            kalkulation.KalkulationCollection = new KalkulationCollection(kalkulation);
                        foreach (KalkMengenStaffel aktStaffel in kalkulation.KalkulationCollection)
                        {
                            // Any other tier with the same quantity blocks saving; the tier
                            // being edited is skipped by its ID, since the list gives a new
                            // object for each row. Example:
                            // tiers at 100 and 500, entering 500 for a new tier is refused.
                            if ((this.staffel == null || aktStaffel.ID != this.staffel.ID) && aktStaffel.MengeAb == this.ucMenge.WertEinheit)
                            {
                                e.Cancel = true;
                                MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Es existiert bereits eine Staffel der größe {0}.", this.ucMenge.WertEinheit.ToString()), Fenvito.Globalization.Sprachtools.Translate("Neue Staffel hinzufügen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                ucMenge.Focus();
                                return;
                            }
                        }
                        // A new tier object is built only after every check has passed, so a
                        // refused close creates nothing. The stored field then holds the new tier.
                        if (this.staffel == null)
                        {
                            if (this.kalkulation.KalkulationCollection == null)
                            {
                                kalkulation.KalkulationCollection = new KalkulationCollection(kalkulation);
                            }
                            staffel = new KalkMengenStaffel(this.kalkulation.KalkulationCollection, kalkulation);
                        }
                        // The quantity with its unit is written and saved immediately, before the
                        // form actually closes.
                        this.staffel.MengeAb = ucMenge.WertEinheit;
                        this.staffel.Save();
                    }
                }
            base.OnClosing(e);
        }


        /// <summary>
        /// When disposing, releases the designer components container and then lets the base dialog
        /// clean up.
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


        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucMenge = new WindowsControlLibrary.EinheitenControl();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucMenge = new WindowsControlLibrary.EinheitenControl();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucMenge);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(2, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(398, 48);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// ucMenge
			// 
			this.ucMenge.ComboboxProtected = false;
			this.ucMenge.EinheitenListe = null;
			this.ucMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucMenge.Location = new System.Drawing.Point(80, 16);
			this.ucMenge.Name = "ucMenge";
			this.ucMenge.Protected = false;
			this.ucMenge.Size = new System.Drawing.Size(312, 24);
			this.ucMenge.TabIndex = 1;
			this.ucMenge.TextboxProtected = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(62, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Menge ab";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MengenStaffelZuoDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(402, 87);
			this.Controls.Add(this.groupBox1);
			this.Name = "MengenStaffelZuoDlg";
			this.Text = "Neue Staffel hinzufügen";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
