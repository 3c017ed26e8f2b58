/*
 * Edits one special depreciation record (SonderGebäudeAfa) in a modal dialog. The constructor that
 * takes a record fills the fields, switches the dialog to edit mode and asks the record for an
 * edit lock, reloading the fields when the lock is granted. Closing with OK copies the fields back
 * into the record, marks it as a special depreciation and saves it. If saving fails, the close is
 * cancelled so the user can correct the input. After a close goes through, an existing record
 * leaves edit mode; a new record is not released.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AbuEinrichtung
{
	/// <summary>
	/// Zusammenfassung für SonderabschreibungForm.
	/// </summary>
    public class SonderabschreibungForm : FenvitoBaseDialog
    {
        #region Fields (21)

        System.ComponentModel.Container components = null;
        System.Windows.Forms.GroupBox gbSonderabschreibung;
        WindowsControlLibrary.FenvitoLabel laArt;
        WindowsControlLibrary.FenvitoLabel laSatzMax;
        WindowsControlLibrary.FenvitoLabel laZeitraum;
        WindowsControlLibrary.FenvitoTextBox tbArt;
        WindowsControlLibrary.DecimalTextBox tbSatzMax;
        IntegerTextBox tbZeitraum;
        IntegerTextBox tbMindestverbleib;
        private WindowsControlLibrary.FenvitoLabel laMindestverbleib;
        private WindowsControlLibrary.FenvitoLabel laZusatzangaben;
        private WindowsControlLibrary.FenvitoLabel laGueltigVon;
        private WindowsControlLibrary.FenvitoLabel laGueltigBis;
        private WindowsControlLibrary.FenvitoRichTextBox riZusatzangaben;
        private WindowsControlLibrary.FenvitoButton buOk;
        private WindowsControlLibrary.FenvitoButton buAbbrechen;
        private FenvitoDatePicker dateGueltigBis;
        private FenvitoDatePicker dateGueltigVon;
        private bool inserting;
        private SonderGebäudeAfa aktSonderGebäudeAfa;
        private DB_Connection dbConn;

        #endregion Fields

        #region Constructors (2)

        public SonderabschreibungForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The record and connection are set before MaskenLaden and Bearbeiten read them. The
        /// parameterless constructor on its own leaves the fields empty and requests no lock.
        /// </summary>
        public SonderabschreibungForm(SonderGebäudeAfa sonderGebäudeAfa)
            : this()
        {
            this.aktSonderGebäudeAfa = sonderGebäudeAfa;
            this.dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            MaskenLaden();
            Bearbeiten();
        }

        #endregion Constructors

        #region Properties (2)

        public SonderGebäudeAfa AktSonderGebäudeAfa
        {
            get { return this.aktSonderGebäudeAfa; }
        }

        public bool Inserting
        {
            get { return this.inserting; }
            set { this.inserting = value; }
        }

        #endregion Properties

        #region Methods (5)

        #region protected Methods (2)

        // Bereinigen aller benutzten Resourcen.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Only an OK close saves. A Cancel close or the window's close box goes straight to
            // releasing the edit mode.
            if (this.DialogResult == DialogResult.OK)
            {
                if (!Speichern())
                {
                    // A failed save keeps the dialog open and returns early, so the record stays
                    // in edit mode and the user can try again.
                    this.DialogResult = DialogResult.Cancel;
                    e.Cancel = true;
                    return;
                }
            }


            // Only records that already exist leave edit mode here, whether the close was OK or
            // Cancel. New records are skipped.
            if (this.aktSonderGebäudeAfa != null && !this.aktSonderGebäudeAfa.IsNew)
                this.aktSonderGebäudeAfa.LeaveEditmode();
        }
        #endregion

        #region public Methods (2)
        public void MaskenLaden()
        {
            if (this.aktSonderGebäudeAfa != null)
            {
                this.tbArt.Text = this.aktSonderGebäudeAfa.AfaArt;
                this.riZusatzangaben.Text = this.aktSonderGebäudeAfa.Zusatzangaben;
                // A date of 1 Jan 0001 is shown as an empty picker, which both pickers allow
                // through AllowEmpty. Any other value is shown as stored.
                this.dateGueltigVon.FenvitoValue = this.aktSonderGebäudeAfa.DateGültigVon != null && (this.aktSonderGebäudeAfa.DateGültigVon.Date == new System.DateTime(1, 1, 1)) ? null : this.aktSonderGebäudeAfa.DateGültigVon;
                this.dateGueltigBis.FenvitoValue = this.aktSonderGebäudeAfa.DateGültigBis != null && (this.aktSonderGebäudeAfa.DateGültigBis.Date == new System.DateTime(1, 1, 1)) ? null : this.aktSonderGebäudeAfa.DateGültigBis;
                this.tbMindestverbleib.Value = this.aktSonderGebäudeAfa.Mindestverbleib;
                this.tbSatzMax.Value = this.aktSonderGebäudeAfa.SatzMaximal;
                this.tbZeitraum.Value = this.aktSonderGebäudeAfa.Zeitraum;

                this.tbArt.Focus();
            }
        }
        public void Bearbeiten()
        {
            this.tbArt.Focus();
            // Edit mode is switched on before the lock request. If QueryEditmode grants the lock,
            // MaskenLaden runs again so the form shows the record as it stands once locked.
            this.Editiermodus(true);
            // sondergebäudeafa für bearbeitung sperren ...
            if (this.aktSonderGebäudeAfa.QueryEditmode())
                MaskenLaden();

        }
        #endregion

        #region protected Methods (1)

        /// <summary>
        /// Returns false without saving in three cases: there is no record, a control in the group
        /// box fails validation, or the write throws an ApplicationException. That exception is
        /// shown through FenvitoEvents.Notification. A false result makes OnClosing keep the dialog
        /// open. Other exception types are not caught here.
        /// </summary>
        protected bool Speichern()
        {
            if (this.aktSonderGebäudeAfa == null)
                return false;

            if (!FenvitoDialogHelper.ValidateAllControls(this.gbSonderabschreibung))
                return false;

            try
            {
                this.aktSonderGebäudeAfa.AfaArt = this.tbArt.Text;
                this.aktSonderGebäudeAfa.Zusatzangaben = this.riZusatzangaben.Text;
                this.aktSonderGebäudeAfa.DateGültigVon = this.dateGueltigVon.FenvitoValue;
                this.aktSonderGebäudeAfa.DateGültigBis = this.dateGueltigBis.FenvitoValue;
                this.aktSonderGebäudeAfa.Mindestverbleib = this.tbMindestverbleib.Value;
                this.aktSonderGebäudeAfa.SatzMaximal = this.tbSatzMax.Value;
                this.aktSonderGebäudeAfa.Zeitraum = this.tbZeitraum.Value;

                // Every save through this dialog flags the record as a special depreciation,
                // whatever the flag held before.
                this.aktSonderGebäudeAfa.SonderAfa = true;


                this.aktSonderGebäudeAfa.Save();
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex);
                return false;
            }
            return true;
        }
        #endregion

        #endregion Methods

		#region Von Windows Form-Designer generierter Code
       
        private void InitializeComponent()
        {
            this.gbSonderabschreibung = new System.Windows.Forms.GroupBox();
            this.dateGueltigBis = new WindowsControlLibrary.FenvitoDatePicker();
            this.dateGueltigVon = new WindowsControlLibrary.FenvitoDatePicker();
            this.riZusatzangaben = new WindowsControlLibrary.FenvitoRichTextBox();
            this.laGueltigBis = new WindowsControlLibrary.FenvitoLabel();
            this.laGueltigVon = new WindowsControlLibrary.FenvitoLabel();
            this.laZusatzangaben = new WindowsControlLibrary.FenvitoLabel();
            this.laMindestverbleib = new WindowsControlLibrary.FenvitoLabel();
            this.tbMindestverbleib = new WindowsControlLibrary.IntegerTextBox();
            this.tbZeitraum = new WindowsControlLibrary.IntegerTextBox();
            this.tbSatzMax = new WindowsControlLibrary.DecimalTextBox();
            this.tbArt = new WindowsControlLibrary.FenvitoTextBox();
            this.laZeitraum = new WindowsControlLibrary.FenvitoLabel();
            this.laSatzMax = new WindowsControlLibrary.FenvitoLabel();
            this.laArt = new WindowsControlLibrary.FenvitoLabel();
            this.buOk = new WindowsControlLibrary.FenvitoButton();
            this.buAbbrechen = new WindowsControlLibrary.FenvitoButton();
            this.gbSonderabschreibung.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSonderabschreibung
            // 
            this.gbSonderabschreibung.Controls.Add(this.dateGueltigBis);
            this.gbSonderabschreibung.Controls.Add(this.dateGueltigVon);
            this.gbSonderabschreibung.Controls.Add(this.riZusatzangaben);
            this.gbSonderabschreibung.Controls.Add(this.laGueltigBis);
            this.gbSonderabschreibung.Controls.Add(this.laGueltigVon);
            this.gbSonderabschreibung.Controls.Add(this.laZusatzangaben);
            this.gbSonderabschreibung.Controls.Add(this.laMindestverbleib);
            this.gbSonderabschreibung.Controls.Add(this.tbMindestverbleib);
            this.gbSonderabschreibung.Controls.Add(this.tbZeitraum);
            this.gbSonderabschreibung.Controls.Add(this.tbSatzMax);
            this.gbSonderabschreibung.Controls.Add(this.tbArt);
            this.gbSonderabschreibung.Controls.Add(this.laZeitraum);
            this.gbSonderabschreibung.Controls.Add(this.laSatzMax);
            this.gbSonderabschreibung.Controls.Add(this.laArt);
            this.gbSonderabschreibung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSonderabschreibung.Location = new System.Drawing.Point(0, 0);
            this.gbSonderabschreibung.Name = "gbSonderabschreibung";
            this.gbSonderabschreibung.Size = new System.Drawing.Size(624, 258);
            this.gbSonderabschreibung.TabIndex = 0;
            this.gbSonderabschreibung.TabStop = false;
            this.gbSonderabschreibung.Text = "Sonderabschreibung";
            // 
            // dateGueltigBis
            // 
            this.dateGueltigBis.AllowEmpty = true;
            this.dateGueltigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGueltigBis.Location = new System.Drawing.Point(509, 52);
            this.dateGueltigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGueltigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGueltigBis.Name = "dateGueltigBis";
            this.dateGueltigBis.Protected = false;
            this.dateGueltigBis.Size = new System.Drawing.Size(103, 21);
            this.dateGueltigBis.TabIndex = 15;
            // 
            // dateGueltigVon
            // 
            this.dateGueltigVon.AllowEmpty = true;
            this.dateGueltigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateGueltigVon.Location = new System.Drawing.Point(211, 52);
            this.dateGueltigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateGueltigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateGueltigVon.Name = "dateGueltigVon";
            this.dateGueltigVon.Protected = false;
            this.dateGueltigVon.Size = new System.Drawing.Size(106, 21);
            this.dateGueltigVon.TabIndex = 14;
            // 
            // riZusatzangaben
            // 
            this.riZusatzangaben.AcceptsTab = true;
            this.riZusatzangaben.HideSelection = false;
            this.riZusatzangaben.Location = new System.Drawing.Point(211, 155);
            this.riZusatzangaben.Name = "riZusatzangaben";
            this.riZusatzangaben.Protected = false;
            this.riZusatzangaben.Size = new System.Drawing.Size(403, 95);
            this.riZusatzangaben.TabIndex = 13;
            this.riZusatzangaben.Text = "";
            // 
            // laGueltigBis
            // 
            this.laGueltigBis.Location = new System.Drawing.Point(403, 52);
            this.laGueltigBis.Name = "laGueltigBis";
            this.laGueltigBis.Size = new System.Drawing.Size(39, 17);
            this.laGueltigBis.TabIndex = 12;
            this.laGueltigBis.Text = "bis";
            // 
            // laGueltigVon
            // 
            this.laGueltigVon.Location = new System.Drawing.Point(19, 52);
            this.laGueltigVon.Name = "laGueltigVon";
            this.laGueltigVon.Size = new System.Drawing.Size(67, 17);
            this.laGueltigVon.TabIndex = 11;
            this.laGueltigVon.Text = "gültig von";
            // 
            // laZusatzangaben
            // 
            this.laZusatzangaben.Location = new System.Drawing.Point(19, 155);
            this.laZusatzangaben.Name = "laZusatzangaben";
            this.laZusatzangaben.Size = new System.Drawing.Size(120, 17);
            this.laZusatzangaben.TabIndex = 10;
            this.laZusatzangaben.Text = "Zusatzangaben";
            // 
            // laMindestverbleib
            // 
            this.laMindestverbleib.Location = new System.Drawing.Point(19, 129);
            this.laMindestverbleib.Name = "laMindestverbleib";
            this.laMindestverbleib.Size = new System.Drawing.Size(120, 17);
            this.laMindestverbleib.TabIndex = 9;
            this.laMindestverbleib.Text = "Mindestverbleib";
            // 
            // tbMindestverbleib
            // 
            this.tbMindestverbleib.BackColor = System.Drawing.SystemColors.Window;
            this.tbMindestverbleib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMindestverbleib.Format = null;
            this.tbMindestverbleib.Location = new System.Drawing.Point(211, 129);
            this.tbMindestverbleib.MaxLength = 11;
            this.tbMindestverbleib.MaxValue = 2147483647;
            this.tbMindestverbleib.MinValue = -2147483647;
            this.tbMindestverbleib.Name = "tbMindestverbleib";
            this.tbMindestverbleib.Protected = false;
            this.tbMindestverbleib.Size = new System.Drawing.Size(120, 21);
            this.tbMindestverbleib.TabForwardHandling = true;
            this.tbMindestverbleib.TabIndex = 8;
            this.tbMindestverbleib.Text = "0";
            this.tbMindestverbleib.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbZeitraum
            // 
            this.tbZeitraum.BackColor = System.Drawing.SystemColors.Window;
            this.tbZeitraum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbZeitraum.Format = null;
            this.tbZeitraum.Location = new System.Drawing.Point(211, 103);
            this.tbZeitraum.MaxLength = 11;
            this.tbZeitraum.MaxValue = 2147483647;
            this.tbZeitraum.MinValue = -2147483647;
            this.tbZeitraum.Name = "tbZeitraum";
            this.tbZeitraum.Protected = false;
            this.tbZeitraum.Size = new System.Drawing.Size(120, 21);
            this.tbZeitraum.TabForwardHandling = true;
            this.tbZeitraum.TabIndex = 7;
            this.tbZeitraum.Text = "0";
            this.tbZeitraum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbSatzMax
            // 
            this.tbSatzMax.BackColor = System.Drawing.SystemColors.Window;
            this.tbSatzMax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSatzMax.Format = "n2";
            this.tbSatzMax.Location = new System.Drawing.Point(211, 78);
            this.tbSatzMax.MaxLength = 19;
            this.tbSatzMax.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbSatzMax.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbSatzMax.Name = "tbSatzMax";
            this.tbSatzMax.Protected = false;
            this.tbSatzMax.Size = new System.Drawing.Size(120, 21);
            this.tbSatzMax.TabForwardHandling = true;
            this.tbSatzMax.TabIndex = 4;
            this.tbSatzMax.Text = "0,00";
            this.tbSatzMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbSatzMax.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // tbArt
            // 
            this.tbArt.BackColor = System.Drawing.SystemColors.Window;
            this.tbArt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbArt.Location = new System.Drawing.Point(211, 26);
            this.tbArt.Name = "tbArt";
            this.tbArt.Protected = false;
            this.tbArt.Size = new System.Drawing.Size(403, 21);
            this.tbArt.TabForwardHandling = true;
            this.tbArt.TabIndex = 3;
            this.tbArt.Text = "";
            // 
            // laZeitraum
            // 
            this.laZeitraum.Location = new System.Drawing.Point(19, 103);
            this.laZeitraum.Name = "laZeitraum";
            this.laZeitraum.Size = new System.Drawing.Size(154, 18);
            this.laZeitraum.TabIndex = 2;
            this.laZeitraum.Text = "Begünstigungszeitraum";
            // 
            // laSatzMax
            // 
            this.laSatzMax.Location = new System.Drawing.Point(19, 78);
            this.laSatzMax.Name = "laSatzMax";
            this.laSatzMax.Size = new System.Drawing.Size(106, 17);
            this.laSatzMax.TabIndex = 1;
            this.laSatzMax.Text = "maximaler Satz";
            // 
            // laArt
            // 
            this.laArt.Location = new System.Drawing.Point(19, 26);
            this.laArt.Name = "laArt";
            this.laArt.Size = new System.Drawing.Size(67, 17);
            this.laArt.TabIndex = 0;
            this.laArt.Text = "AfA-Art";
            // 
            // buOk
            // 
            this.buOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOk.Location = new System.Drawing.Point(365, 276);
            this.buOk.Name = "buOk";
            this.buOk.Protected = false;
            this.buOk.Size = new System.Drawing.Size(108, 27);
            this.buOk.TabIndex = 6;
            this.buOk.Text = "Ok";
            this.buOk.Click += new System.EventHandler(this.buOk_Click);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(509, 276);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Protected = false;
            this.buAbbrechen.Size = new System.Drawing.Size(108, 27);
            this.buAbbrechen.TabIndex = 5;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
            // 
            // SonderabschreibungForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(624, 315);
            this.Controls.Add(this.buOk);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.gbSonderabschreibung);
            this.Name = "SonderabschreibungForm";
            this.Text = "Sonderabschreibung";
            this.gbSonderabschreibung.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Events (2)

        /// <summary>
        /// Setting DialogResult on the modal dialog starts the close, which leads to the save in
        /// OnClosing.
        /// </summary>
        private void buOk_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void buAbbrechen_Click(object sender, System.EventArgs e)
        {
            // Cancel closes explicitly. OnClosing then skips saving and only releases the edit
            // mode of an existing record.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion Events
    }
}
