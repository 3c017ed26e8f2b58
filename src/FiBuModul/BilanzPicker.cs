/*
 * Picker control for choosing a balance-sheet position, restricted to one side of the balance
 * sheet. The selection lives in bilanzPosition and changes only through the BilanzPosition setter,
 * the ID setter or the search dialog opened by Suchen. Each of these paths raises
 * OnAuswahlGeändert and writes the position's full label into tbNummer. The side held in Seite is
 * handed to the search dialog, and the chosen position is checked against it afterwards.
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
	/// Summary description for BilanzPicker.
	/// </summary>
	public class BilanzPicker : BasePicker {
		private Bilanzposition bilanzPosition;
		private WindowsControlLibrary.BilanzSeite seite;
		private bool isProtected;

		/// <summary> 
		/// Constructor for the UserControl.
		/// </summary>
		public BilanzPicker()
			: base(true) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The description box is hidden, so the full label in tbNummer is the only visible
			// text.
			base.BezeichnungVisible = false;
		}

		#region Designergenerierte Methode
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Pixel);
			this.tbNummer.Size = new System.Drawing.Size(432, 21);
			// 
			// buSuchen
			// 
			this.buSuchen.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Pixel);
			this.buSuchen.Location = new System.Drawing.Point(432, 0);
			this.buSuchen.Size = new System.Drawing.Size(17, 20);
			this.buSuchen.TabStop = true;
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Font = new System.Drawing.Font("Arial", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Pixel);
			this.tbBezeichnung.Location = new System.Drawing.Point(449, 0);
			this.tbBezeichnung.Size = new System.Drawing.Size(81, 21);
			// 
			// BilanzPicker
			// 
			this.Name = "BilanzPicker";
			this.Size = new System.Drawing.Size(530, 20);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bilanzposition BilanzPosition {
			get {
				return this.bilanzPosition;
			}
			set {
				this.bilanzPosition = value;

				// Listeners are notified before tbNummer is updated, so at that moment the text
				// still shows the previous position.
				this.OnAuswahlGeändert();

				if (value != null) {
					this.tbNummer.Text = value.VollBezeichnung;
				}
				else {
					this.tbNummer.Text = string.Empty;
				}
			}
		}

		public WindowsControlLibrary.BilanzSeite Seite {
			get {
				return this.seite;
			}
			set {
				this.seite = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Protected {
			get {
				return this.isProtected;
			}
			set {
				this.isProtected = value;
				base.TabStop = !isProtected;
				this.buSuchen.Enabled = !isProtected;
				this.tbNummer.Protected = true;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int BilanzPositionID {
			get {
				if (this.bilanzPosition != null) {
					return this.bilanzPosition.ID;
				}
				else {
					return -1;
				}
			}
			set {
				try {
					if (DatensatzToolkit.IsValidID(value)) {
						this.BilanzPosition = new Bilanzposition(this.User, value);
					}
					else {
						this.BilanzPosition = null;
					}
				}
				catch (Exception) {
					// A failed load clears the field and the text directly and still raises the
					// change event, so the picker ends up empty rather than keeping the old
					// position.
					this.bilanzPosition = null;
					this.tbNummer.Text = string.Empty;
					this.OnAuswahlGeändert();
				}
			}
		}

		/// <summary>
		/// Validation does nothing here; the selection changes only through the properties or the
		/// search dialog.
		/// </summary>
		protected override void PickerValidating() {
		}

		protected override bool Suchen() {
			using (FiBuModul.BilanzaufbauFormular dlg = new BilanzaufbauFormular(this.User,true,this.seite))
			if (dlg.ShowDialog() == DialogResult.OK) {
				try {
					this.BilanzPosition = dlg.AusgewähltePosition;
					// The dialog can return a position from either side. A mismatch is thrown here
					// and caught below, which clears the selection again and shows the message, so
					// the change event fires twice.
					if (this.BilanzPosition!=null && this.seite != this.BilanzPosition.Seite) {
						throw new InvalidOperationException(Sprachtools.Translate("Bitte wählen Sie eine Position der {0}-Seite aus!",this.seite.ToString()));
					}
				}
				catch (InvalidOperationException ex) {
					this.BilanzPosition = null;
					FenvitoEvents.Notification(ex);
				}
				// OK counts as handled even when the chosen position was rejected.
				return true;
			}
			else {
				return false;
			}
		}
	}
}
