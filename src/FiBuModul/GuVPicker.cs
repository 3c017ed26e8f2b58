/*
 * Picker control for choosing a position of the profit and loss statement. Setting GuVPosition or
 * GuVPositionID raises OnAuswahlGeändert and fills tbNummer with the line number and tbBezeichnung
 * with the description. Validation resolves a typed line number back into a position, and Suchen
 * lets the user pick one from GuVSuchDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace FiBuModul {
	/// <summary>
	/// Summary description for GuVPicker.
	/// </summary>
	public class GuVPicker : BasePicker {
		private GuVPosition guvPosition;

		/// <summary>
		/// Constructor for the UserControl.
		/// </summary>
		public GuVPicker()
			: base(true) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			base.BezeichnungVisible = true;
		}

		private void InitializeComponent() {
			this.Name = "GuVPicker";
			this.Size = new System.Drawing.Size(280, 20);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GuVPosition GuVPosition {
			get {
				return this.guvPosition;
			}
			set {
				this.guvPosition = value;

				// This is raised before the text boxes are filled, so listeners still see the old
				// text.
				this.OnAuswahlGeändert();

				if (value != null) {
					this.tbNummer.Text = value.GuVZeile;
					this.tbBezeichnung.Text = value.Bezeichnung;
				}
				else {
					this.tbNummer.Text = Sprachtools.Translate("");
					this.tbBezeichnung.Text = Sprachtools.Translate("");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int GuVPositionID {
			get {
				if (this.guvPosition != null) {
					return this.guvPosition.ID;
				}
				else {
					return -1;
				}
			}
			set {
				if (DatensatzToolkit.IsValidID(value)) {
					// Any exception from loading the position goes to the caller, and the
					// selection is left untouched in that case.
					this.GuVPosition = new GuVPosition(this.User, value);
				}
				else {
					this.GuVPosition = null;
				}
			}
		}
				

		protected override void PickerValidating() {
			// An emptied number box clears the selection instead of attempting a lookup.
			if (this.tbNummer.Text == "") {
				this.GuVPosition = null;
				return;
			}

			// Typed text is treated as a line number and looked up for the current user.
			this.GuVPosition = GuVPosition.GuVPositionLaden(this.User, this.tbNummer.Text);
		}

		protected override bool Suchen() {
			using (FiBuModul.GuVSuchDialog dlg = new GuVSuchDialog(this.User)) {

				if (dlg.ShowDialog() == DialogResult.OK) {
					try {
						this.GuVPosition = dlg.AusgewähltePosition;
					}
					catch (InvalidOperationException ex) {
						FenvitoEvents.Notification(ex);
					}
					return true;
				}
				else {
					return false;
				}
			}
		}
	}
}
