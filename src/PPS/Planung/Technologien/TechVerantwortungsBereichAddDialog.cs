/*
 * Lets the user create or edit a responsibility area made up of an activity, an editor, a company
 * area and a status. Each constructor sets isNew, and in edit mode it also stores the passed
 * object. Init then fills the status list and, when editing, copies the object's fields into the
 * controls. On an OK close, Eingabefehler checks the input: invalid input cancels the close, and
 * valid input is written to a new object or to the existing one, which the caller reads through
 * VerantwortBereich.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;


using Fenvito.Globalization;


namespace PPS.Planung.Technologien
{
	/// <summary>
	/// Dialog zum hinzufügen eines VerantwortungsBereiches
	/// </summary>
	public class TechVerantwortungsBereichAddDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoTextBox tbTätigkeit;
		private Unternehmensstruktur.BereichePicker ucBereiche;
		private Benutzerverwaltung.UserPicker ucUser;
		private WindowsControlLibrary.FenvitoComboBox cobStatus;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// In edit mode this holds the caller's object. In create mode it stays null until a
		/// confirmed close, unless the setter assigns it.
		/// </summary>
		private VerantwortungsBereich verantwortBereich;
		/// <summary>
		/// Set only by the constructors, so its value decides on close whether a new object is
		/// built or the stored one is updated.
		/// </summary>
		private bool isNew;

        /// <summary>
        /// Read after an OK close to get the result. Setting it after construction neither refills
        /// the controls nor changes isNew, because Init has already run.
        /// </summary>
        public VerantwortungsBereich VerantwortBereich { 
			get 
			{
				return verantwortBereich;
			}
			set 
			{
				verantwortBereich = value;
			}
		}

		public TechVerantwortungsBereichAddDialog()
		{

			InitializeComponent();
			this.isNew = true;
			this.Init();

		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="vb">Zu bearbeitender Verantwortungsbereich</param>
		public TechVerantwortungsBereichAddDialog(VerantwortungsBereich vb)
		{

			InitializeComponent();

			// A null argument opens the dialog in create mode, like the parameterless constructor.
			if (vb != null)
			{
				this.verantwortBereich = vb;
				this.isNew = false;
			}
			else
				this.isNew = true;

			// Init comes last because it reads isNew and verantwortBereich and fills the controls
			// that InitializeComponent created.
			this.Init();
		}

        /// <summary>
        /// Calling this again refills the status list and reloads the fields from
        /// verantwortBereich, so any unsaved input is lost.
        /// </summary>
        public void Init() {

			this.cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cobStatus.Items.Clear(); 
			// A drop-down list allows only values from StatusVerantwortungsBereich, so
			// SelectedItem can be cast back safely on closing.
			this.cobStatus.Items.AddRange(StatusVerantwortungsBereich.GetValues());
			if (!this.isNew) 
			{
				// A stored entry without status is shown as Unfertig, so saving it writes that
				// status.
				if (this.verantwortBereich.Status == null)
					this.cobStatus.SelectedItem = StatusVerantwortungsBereich.Unfertig;
				else
					this.cobStatus.SelectedItem = this.verantwortBereich.Status;

				this.ucUser.Mitarbeiter = this.verantwortBereich.Bearbeiter;
				this.tbTätigkeit.Text = this.verantwortBereich.Tätigkeit;
				this.ucBereiche.Bereich = this.verantwortBereich.UnternehmensBereich;
			}
			else 
			{
				this.cobStatus.SelectedItem = this.cobStatus.SelectedItem = StatusVerantwortungsBereich.Unfertig;
			}
			// Puts the cursor in the activity field, which is first in tab order with TabIndex 0.
			this.tbTätigkeit.Focus();
			this.tbTätigkeit.Select();
		}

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

        #region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TechVerantwortungsBereichAddDialog));
            this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
            this.tbTätigkeit = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucUser = new Benutzerverwaltung.UserPicker();
            this.label5 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBereiche = new Unternehmensstruktur.BereichePicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(96, 152);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Protected = false;
            this.cobStatus.Size = new System.Drawing.Size(304, 23);
            this.cobStatus.TabIndex = 3;
            // 
            // tbTätigkeit
            // 
            this.tbTätigkeit.BackColor = System.Drawing.SystemColors.Window;
            this.tbTätigkeit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbTätigkeit.Location = new System.Drawing.Point(96, 32);
            this.tbTätigkeit.MaxLength = 255;
            this.tbTätigkeit.Name = "tbTätigkeit";
            this.tbTätigkeit.Protected = false;
            this.tbTätigkeit.Size = new System.Drawing.Size(304, 21);
            this.tbTätigkeit.TabForwardHandling = true;
            this.tbTätigkeit.TabIndex = 0;
            this.tbTätigkeit.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 55;
            this.label1.Text = "Tätigkeit";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 23);
            this.label3.TabIndex = 57;
            this.label3.Text = "Bereich";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 23);
            this.label4.TabIndex = 58;
            this.label4.Text = "Status";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucUser);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.ucBereiche);
            this.groupBox1.Controls.Add(this.tbTätigkeit);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(424, 200);
            this.groupBox1.TabIndex = 60;
            this.groupBox1.TabStop = false;
            // 
            // ucUser
            // 
            this.ucUser.AllowEmpty = true;
            this.ucUser.BezeichnungVisible = true;
            this.ucUser.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucUser.Location = new System.Drawing.Point(96, 72);
            this.ucUser.Name = "ucUser";
            this.ucUser.Nummer = "";
            this.ucUser.Protected = false;
            this.ucUser.Size = new System.Drawing.Size(304, 21);
            this.ucUser.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 23);
            this.label5.TabIndex = 62;
            this.label5.Text = "Bearbeiter";
            // 
            // ucBereiche
            // 
            this.ucBereiche.AllowEmpty = true;
            this.ucBereiche.BezeichnungVisible = true;
            this.ucBereiche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucBereiche.Location = new System.Drawing.Point(96, 112);
            this.ucBereiche.Name = "ucBereiche";
            this.ucBereiche.Nummer = "";
            this.ucBereiche.Protected = false;
            this.ucBereiche.Size = new System.Drawing.Size(304, 24);
            this.ucBereiche.TabIndex = 2;
            // 
            // TechVerantwortungsBereichAddDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(426, 247);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TechVerantwortungsBereichAddDialog";
            this.Text = "Verantwortungsbereich";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TechVerantwortungsBereichAddDialog_Closing);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Results are applied only on OK; when input is invalid, the close is cancelled and the
		/// dialog stays open.
		/// </summary>
		private void TechVerantwortungsBereichAddDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Any other DialogResult leaves verantwortBereich unchanged, so a cancelled create
			// keeps it null.
			if (this.DialogResult == DialogResult.OK) {
				if (this.Eingabefehler()) {
					// DialogResult is reset so a later close without pressing OK is not treated as
					// a confirmation.
					this.DialogResult = DialogResult.Cancel;
					e.Cancel = true;
					return;
				}

				// In create mode a new object replaces VerantwortBereich; in edit mode the passed
				// object is changed in place, so the caller's reference sees the edits.
				if (this.isNew) {
					// The cast cannot meet null here because Eingabefehler has already rejected an
					// empty status selection.
					this.verantwortBereich = new VerantwortungsBereich(this.tbTätigkeit.Text, this.ucUser.Mitarbeiter, this.ucBereiche.Bereich, (StatusVerantwortungsBereich) this.cobStatus.SelectedItem );
				}
				else {
					this.verantwortBereich.Bearbeiter = this.ucUser.Mitarbeiter;
					this.verantwortBereich.Status = (StatusVerantwortungsBereich) this.cobStatus.SelectedItem;
					this.verantwortBereich.Tätigkeit = this.tbTätigkeit.Text;
					this.verantwortBereich.UnternehmensBereich = this.ucBereiche.Bereich;
				}
			}
		}

		/// <summary>
		/// Returns true and shows a message for the first invalid field found. Editor and company
		/// area may each be empty, but not both.
		/// </summary>
		private bool Eingabefehler()
		{			
			// Only an empty string is rejected; text made only of spaces passes the check.
			if (this.tbTätigkeit.Text == null || this.tbTätigkeit.Text == "")
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Keine Tätigkeit angegeben."));
				return true;
			}
			if (this.cobStatus.SelectedItem == null)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Kein Status angegeben."));
				return true;
			}
			// For example, an editor with no company area passes, and so does a company area with
			// no editor; only both empty fails.
			if (this.ucBereiche.Bereich == null && this.ucUser.Mitarbeiter == null) 
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Es muss wenigstens der Bearbeiter oder der Unternehmensbereich ausgewählt sein."));
				return true;
			}
			// Reaching this line means every check passed, so the closing handler goes on to write
			// the values.
			return false;
		}
	}
}
