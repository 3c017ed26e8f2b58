/*
 * Edits one AufgabenAnhang in a dialog. The constructor loads an object picker at runtime, swaps
 * it into a placeholder panel, and fills the picker, status list and remarks box from the
 * attachment. When the dialog closes with OK, OnClosing checks that an object was chosen. If none
 * was, it notifies the user and cancels the close; otherwise it copies the picker, remarks and
 * status values back into the attachment. Closing any other way leaves the attachment untouched.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Berichtsgenerator;
using Fenvito.Globalization;
using WindowsControlLibrary.Interface;

namespace ProjektModul.Aufgaben
{
	public class AufgabenAnhangDialog : WindowsControlLibrary.FenvitoDialog
	{
		private IObjektPicker ucObjektPicker;
		/// <summary>
		/// The instance passed in is edited in place, so the caller reads the changes from the same
		/// object after OK.
		/// </summary>
		private AufgabenAnhang anhang;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel3;
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel4;
		private System.Windows.Forms.Panel paPickerDummy;
		private System.Windows.Forms.Label label13;
		private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
		private WindowsControlLibrary.FenvitoComboBox cobStatus;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AufgabenAnhangDialog(AufgabenAnhang anhang)
		{
			InitializeComponent();
			this.anhang = anhang;
			// The picker is created at runtime by type name, so a wrong name or assembly fails
			// here at construction.
			ucObjektPicker = (IObjektPicker) ObjectSupport.ObjectLoader(Dlls.WaWi, "Fenvito.Berichtsgenerator.ObjektPicker");
			// Puts the picker where the placeholder panel sits, so it takes over the panel's
			// position and size in the group box.
			ObjectSupport.SwapControls(paPickerDummy, (Control) ucObjektPicker);
			cobStatus.Items.AddRange(AufgabenAnhangStatus.GetValues());
			ucObjektPicker.ObjektTyp = anhang.ObjektTyp;
			ucObjektPicker.ObjektID = anhang.ObjektID;
			// The items must already be in the list, because an item the list does not hold cannot
			// be selected.
			cobStatus.SelectedItem = anhang.Status;
			tbBemerkungen.Text = anhang.Bemerkungen;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.cobStatus = new WindowsControlLibrary.FenvitoComboBox();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.paPickerDummy = new System.Windows.Forms.Panel();
			this.label13 = new System.Windows.Forms.Label();
			this.fenvitoLabel3 = new WindowsControlLibrary.FenvitoLabel();
			this.fenvitoLabel4 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1.SuspendLayout();
			this.paPickerDummy.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobStatus
			// 
			this.cobStatus.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobStatus.Location = new System.Drawing.Point(96, 208);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(145, 23);
			this.cobStatus.TabIndex = 5;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.fenvitoLabel1.Location = new System.Drawing.Point(8, 208);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(41, 21);
			this.fenvitoLabel1.TabIndex = 4;
			this.fenvitoLabel1.Text = "Status";
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBemerkungen.Location = new System.Drawing.Point(96, 91);
			this.tbBemerkungen.MaxLength = 65000;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;

			this.tbBemerkungen.Size = new System.Drawing.Size(380, 106);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 3;

			// 
			// fenvitoLabel2
			// 
			this.fenvitoLabel2.Location = new System.Drawing.Point(8, 88);
			this.fenvitoLabel2.Name = "fenvitoLabel2";
			this.fenvitoLabel2.Size = new System.Drawing.Size(82, 21);
			this.fenvitoLabel2.TabIndex = 2;
			this.fenvitoLabel2.Text = "Bemerkungen";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.paPickerDummy);
			this.groupBox1.Controls.Add(this.cobStatus);
			this.groupBox1.Controls.Add(this.fenvitoLabel1);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.fenvitoLabel2);
			this.groupBox1.Controls.Add(this.fenvitoLabel3);
			this.groupBox1.Controls.Add(this.fenvitoLabel4);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(490, 247);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// paPickerDummy
			// 
			this.paPickerDummy.Controls.Add(this.label13);
			this.paPickerDummy.Location = new System.Drawing.Point(96, 24);
			this.paPickerDummy.Name = "paPickerDummy";

			this.paPickerDummy.Size = new System.Drawing.Size(376, 56);
			this.paPickerDummy.TabIndex = 10;
			// 
			// label13
			// 
			this.label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label13.Location = new System.Drawing.Point(0, 0);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(376, 56);
			this.label13.TabIndex = 0;
			this.label13.Text = "< Picker Dummy > ";
			// 
			// fenvitoLabel3
			// 
			this.fenvitoLabel3.Location = new System.Drawing.Point(8, 56);
			this.fenvitoLabel3.Name = "fenvitoLabel3";
			this.fenvitoLabel3.Size = new System.Drawing.Size(48, 21);
			this.fenvitoLabel3.TabIndex = 1;
			this.fenvitoLabel3.Text = "Anhang";
			// 
			// fenvitoLabel4
			// 
			this.fenvitoLabel4.Location = new System.Drawing.Point(8, 24);
			this.fenvitoLabel4.Name = "fenvitoLabel4";
			this.fenvitoLabel4.Size = new System.Drawing.Size(26, 21);
			this.fenvitoLabel4.TabIndex = 0;
			this.fenvitoLabel4.Text = "Typ";
			// 
			// AufgabenAnhangDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(490, 287);
			this.Controls.Add(this.groupBox1);
			this.Name = "AufgabenAnhangDialog";
			this.Text = "Anhang für Aufgabe";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.paPickerDummy.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			// Only an OK result is checked and written back; any other result closes without
			// touching anhang.
			if (DialogResult == DialogResult.OK)
			{
				// A null type, FeldTyp.Kein or an ID of 0 all count as no object chosen.
				if (ucObjektPicker.ObjektTyp == null || ucObjektPicker.ObjektTyp == FeldTyp.Kein || ucObjektPicker.ObjektID == 0)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie ein Objekt aus."));
					// Cancelling keeps the dialog open so the user can pick an object.
					e.Cancel = true;
					return;
				}
				// These fields are written only after the check has passed, so a rejected close
				// leaves anhang exactly as it was.
				anhang.ObjektID = ucObjektPicker.ObjektID;
				anhang.ObjektTyp = ucObjektPicker.ObjektTyp;
				anhang.Bemerkungen = tbBemerkungen.Text;
				// The result is null when no status is selected.
				anhang.Status = cobStatus.SelectedItem as AufgabenAnhangStatus;
			}
		}
	}
}
