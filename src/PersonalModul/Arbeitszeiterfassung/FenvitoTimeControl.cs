using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul.Arbeitszeiterfassung {
	/// <summary>
	/// DatePicker für Zeiten in Excel Manier.
	/// </summary>
	public class FenvitoTimeControl : WinFormsDateTimePicker, IProtectableControl, IValidatableControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private FenvitoTextBox txtBox;		
		private bool isProtected;
		
		public FenvitoTimeControl() {
			InitializeComponent();								// Control Initialize Code

			this.Format			= DateTimePickerFormat.Custom;
			// The custom format shows hours and minutes only; the date part is not shown.
			this.CustomFormat	= "HH:mm 'Uhr'";
			// ShowUpDown replaces the calendar drop-down with a spin control, which suits a
			// time-only value.
			this.ShowUpDown		= true;

			this.Size			= new Size(80, 21);
		}

		/// <summary>
		/// Locking removes the control from tab order, turns off focus by the Selectable style,
		/// applies the protected colours and passes the state on to txtBox.
		/// </summary>
		public bool Protected {
			get { 
				return isProtected;
			}
			set {
				this.isProtected		= value;
			
				if (value) {
					// txtBox is created in InitializeComponent, so setting Protected needs the
					// constructor to have run first.
					txtBox.Protected  = true;
					this.TabStop = false;
					this.BackColor = FenvitoColors.ProtectedBackColor;
					this.ForeColor = FenvitoColors.ProtectedFontColor;
					this.SetStyle(ControlStyles.Selectable, false); 
				}else{
					txtBox.Protected	= false;
					this.TabStop		= true;
					this.BackColor		= FenvitoColors.DefaultBackColor;
					this.ForeColor		= FenvitoColors.DefaultFontColor;
					this.SetStyle(ControlStyles.Selectable, true);
				}
			}
		}

		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.txtBox = new FenvitoTextBox();
			// 
			// txtBox
			// 
			this.txtBox.Location = new System.Drawing.Point(17, 17);
			this.txtBox.Name = "txtBox";
			this.txtBox.Protected = false;
			this.txtBox.TabForwardHandling = true;
			this.txtBox.TabIndex = 0;
			this.txtBox.Text = "";
		}
		#endregion
		#region IValidatableControl Members
		/// <summary>
		/// Runs the normal Validating handlers on demand; returns false when a handler sets Cancel.
		/// </summary>
		public bool ValidateAndAcceptChanges() {
			CancelEventArgs e = new CancelEventArgs();

			this.OnValidating(e);
			return !e.Cancel;
		}
		#endregion
	}
}
