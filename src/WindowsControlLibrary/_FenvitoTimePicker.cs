/*
 * Provides a date field made of a text box and an invisible button that, on first use, builds a
 * borderless form holding a month calendar below the control. The text is the only stored value:
 * Value parses it on each read and its setter formats into CustomFormat, so calendar picks and
 * validation both pass through the text box. OnValidating parses, normalises and range-checks the
 * text and reports through errorProvider; ValidateAndAcceptChanges runs the same check on demand.
 * ProcessCmdKey maps keys to toggling the calendar and moving focus.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Security.Cryptography;
using Fenvito.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A button-less date control.
	/// </summary>
	public class _FenvitoTimePicker : UserControl, IFenvitoControl, IProtectableControl, IContentchangeableControl,
		IValidatableControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Button buChoose;
		private FenvitoTextBox textBox;
        private ErrorProvider errorProvider;
		private FenvitoMonthCalendar monthCalendar;

		/// <summary>
		/// The popup stays null until the first open and is reused afterwards.
		/// </summary>
		private System.Windows.Forms.Form form;

		/// <summary>
		/// DateTime für die Darstellung.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime Value
		{
			get
			{
				// Any listed separator splits the text; the first two or three parts are rejoined
				// with dots for DateTime.Parse in the current culture, so "5/3" is read as "5.3"
				// with the current year, and empty text throws FormatException.
				string[] days = textBox.Text.Split(new char[]{'/', '\\', '.', ':', '#', '-', '*', ',', ';'});
				if (days.Length < 2)
					throw new FormatException();
				string input = days[0] + "." + days[1];
				if (days.Length > 2)
					input += "." + days[2];
				return DateTime.Parse(input);
            }
			// The text parses back only if the formatted output splits on the separators above
			// into parts that DateTime.Parse accepts.
			set { textBox.Text = value.ToString(CustomFormat,
					  DateTimeFormatInfo.CurrentInfo);          }
		}

		/// <summary>
		/// FenvitoDate für die Darstellung.
		/// </summary>
		[DefaultValue(null)]
		public FenvitoDate FenvitoValue
		{
			get
			{
				// Empty or unparsable text gives null instead of an exception.
				try
				{
					if (textBox.Text == "")
						return null;
					return new FenvitoDate(Value);
				}
                catch (Exception)
				{
					return null;
				}
			}
			set
			{
				if (value == null)
				{
					textBox.Text = Sprachtools.Translate("");
					return;
				}
				textBox.Text = value.Date.ToString(CustomFormat,
					DateTimeFormatInfo.CurrentInfo);
			}
		}

		/// <summary>
		/// The limits bound both the calendar and the range check in OnValidating.
		/// </summary>
		private DateTime minDate = new DateTime(1900, 1, 1);
		/// <summary>
		/// Minimum <see cref="System.DateTime"/> that can be selected in the control.
		/// </summary>
		public DateTime MinDate
		{
			get { return minDate; }
			set { minDate = value; }
		}
		private DateTime maxDate = new DateTime(9999, 1, 1);
		/// <summary>
		/// Maximum <see cref="System.DateTime"/> that can be selected in the control.
		/// </summary>
		public DateTime MaxDate
		{
			get { return maxDate; }
			set { maxDate = value; }
		}

		private string customFormat = "dd.MM.yyyy";
		/// <summary>
		/// Die Formatierung der Datumsausgabe
		/// </summary>
		/// <remarks>Codeliste für die Datumsformatierung:<br />
		/// d=Tag, M=Monat, y=Jahr<br />
		/// dd=gepaddeter Tag (zB 05)<br />
		/// yy=kurzes Jahr (zB 05), yyyy=langes Jahr (zB 2005)
		/// </remarks>
		[DefaultValue("dd.MM.yyyy")]
		public string CustomFormat
		{
			get { return customFormat; }
			set
			{
				// MaxLength follows the longest text the format can produce, so "dd.MM.yyyy" allows ten
				// characters and a short format like "d.M.yy" still accepts a two-digit day and month.
				textBox.MaxLength = LongestDateText(value);
				customFormat = value;
			}
		}

		private static int LongestDateText(string pattern)
		{
			// The pattern's own length is the floor. Days 22 to 28 are all two digits and cover
			// every weekday, so over twelve months the longest day and month names are tried.
			int longest = pattern.Length;
			try
			{
				for (int month = 1; month <= 12; month++)
					for (int day = 22; day <= 28; day++)
						longest = Math.Max(longest, new DateTime(2000, month, day).ToString(pattern,
							DateTimeFormatInfo.CurrentInfo).Length);
			}
			catch (FormatException)
			{}
			return longest;
		}

		private DateTimePickerFormat format = DateTimePickerFormat.Short;
		[DefaultValue(DateTimePickerFormat.Short)]
		public DateTimePickerFormat Format
		{
			get { return format; }
			set { format = value; }
		}

		private bool allowEmpty = true;
		/// <summary>
		/// Erlaubt/Verbietet eine leere Datumsangabe.
		/// </summary>
		/// <remarks>Diese Option ist standardmäßig aktiviert.</remarks>
		[DefaultValue(true)]
		public bool AllowEmpty
		{
			get { return allowEmpty; }
			set { allowEmpty = value; }
		}

		/// <summary>
		/// An event that is raised when the <see cref="Value"/> of the DateControl changes.
		/// </summary>
		public new event System.EventHandler ContentChanged;

		public _FenvitoTimePicker()
		{
			InitializeComponent();
			// The default format gives 10 without the setter's calculation.
			textBox.MaxLength = CustomFormat.Length;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(_FenvitoTimePicker));
			this.buChoose = new System.Windows.Forms.Button();
			this.textBox = new WindowsControlLibrary.FenvitoTextBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// buChoose
			// 
			this.buChoose.Image = ((System.Drawing.Image)(resources.GetObject("buChoose.Image")));
			this.buChoose.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buChoose.Location = new System.Drawing.Point(69, 0);
			this.buChoose.Name = "buChoose";
			this.buChoose.Size = new System.Drawing.Size(17, 20);
			this.buChoose.TabIndex = 1;
			this.buChoose.TabStop = false;
			this.buChoose.Visible = false;
			this.buChoose.Click += new System.EventHandler(this.buChoose_Click);
			// 
			// textBox
			// 
			this.textBox.BackColor = System.Drawing.SystemColors.Window;
			this.textBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.textBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Name = "textBox";
			this.textBox.Protected = false;
			this.textBox.Size = new System.Drawing.Size(69, 21);
			this.textBox.TabForwardHandling = true;
			this.textBox.TabIndex = 2;
			this.textBox.Text = "";
			this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			this.errorProvider.DataMember = "";
			// 
			// _FenvitoTimePicker
			// 
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.buChoose);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.Name = "FenvitoTimePicker";
			this.Size = new System.Drawing.Size(86, 20);
			this.ResumeLayout(false);

		}
		#endregion

		private void ShowCalendar()
		{
			try
			{
				monthCalendar.SelectionStart = Value;
			}
            catch (Exception x)
			{
				// Text that doesn't parse is written to the console, and the calendar keeps its
				// earlier selection.
				Console.WriteLine(x);
			}
			form.Show();
			form.Size = monthCalendar.Size;
			// Placed directly under the control, in screen coordinates.
			form.Location = PointToScreen(new Point(0, Height));
			form.Focus();
		}
		private void buChoose_Click(object sender, EventArgs e)
		{
			// A visible popup is hidden and a hidden one is shown again, so the button and F3 to
			// F5 toggle it; the setup below runs only once.
			if (form != null && form.Visible)
			{
				form.Hide();
				return;
			}
			if (form != null && form.Visible == false)
			{
				ShowCalendar();
				return;
			}
			monthCalendar = new FenvitoMonthCalendar();
			try
			{
				monthCalendar.MinDate = MinDate;
			}
			catch (ArgumentException)
			{}
			try
			{
				monthCalendar.MaxDate = MaxDate;
			}
			catch (ArgumentException)
			{}
			buChoose.Enter += new EventHandler(buChoose_Enter);
			buChoose.GotFocus += new EventHandler(buChoose_GotFocus);
			form = new System.Windows.Forms.Form();
			form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			form.Controls.Add(monthCalendar);
			form.ShowInTaskbar = false;
			monthCalendar.KeyDown += new KeyEventHandler(FormKeyPressed);
			// Owning the popup keeps it above the host form; moving the host hides it, since its
			// position is fixed at show time.
			FindForm().AddOwnedForm(form);
			monthCalendar.MaxSelectionCount = 1;
			monthCalendar.DateSelected +=
				new DateRangeEventHandler(monthCalendar_DateSelected);
			form.LostFocus += new EventHandler(monthCalendar_LostFocus);
			FindForm().Move += new EventHandler(Parent_Moving);
			ShowCalendar();
		}

		private void FormKeyPressed(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return)
				monthCalendar_DateSelected(null, null);
			else if (e.KeyData == Keys.Escape)
				form.Hide();
		}

		private void monthCalendar_DateSelected(object sender,
			DateRangeEventArgs e)
		{
			form.Hide();
			// Writing Value changes the text and so raises ContentChanged.
			Value = monthCalendar.SelectionStart;
		}

		private void monthCalendar_LostFocus(object sender, EventArgs e)
		{
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			base.OnValidating(e);
			// A protected control is neither checked nor cancelled.
			if (isProtected)
				return;
			// Non-empty text is checked, and so is empty text when it isn't allowed, which then
			// fails as a format error.
			if (AllowEmpty && textBox.Text.Length != 0 || !AllowEmpty)
			{
				try
				{
					// The round trip rewrites typed text in CustomFormat, so "5-3" becomes day,
					// month and current year in the default format.
					Value = Value;
					if (Value < MinDate || Value > MaxDate)
						throw new ArgumentOutOfRangeException(null,
							Sprachtools.Translate("Das Datum muss zwischen {0} und {1} liegen.",
							MinDate.ToShortDateString(), MaxDate.ToShortDateString()));
					errorProvider.SetError(this,
						Sprachtools.Translate(""));
				}
				catch (FormatException)
				{
					e.Cancel = true;
                    errorProvider.SetError(this,
						"Das angegebene Datum ist ungültig");
				}
                catch (ArgumentOutOfRangeException x)
				{
					e.Cancel = true;
					errorProvider.SetError(this, x.Message);
				}
				catch (ArgumentException)
				{
					e.Cancel = true;
					errorProvider.SetError(this, "Das angegebene Datum ist ungültig");
				}
			}
		}

		private void buChoose_Enter(object sender, EventArgs e)
		{
		}

		private void buChoose_GotFocus(object sender, EventArgs e)
		{
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (form != null)
				form.Hide();
		}

		private void Parent_Moving(object sender, EventArgs e)
		{
			if (form != null)
				form.Hide();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape is consumed only while the popup is showing; otherwise it gets normal
			// handling.
			if (keyData == Keys.Escape)
			{
				if (form != null && form.Visible)
				{
					form.Hide();
					return true;
				}
			}
            else if (keyData == Keys.F3 || keyData == Keys.F4 || keyData == Keys.F5)
			{
				// F3, F4 and F5 open the calendar even though the button is hidden.
				buChoose_Click(null, null);
				return true;
			}
            else if (keyData == Keys.Enter || keyData == Keys.Down)
			{
				Toolkit.Next(this);
				return true;
			}
            else if (keyData == (Keys.Shift | Keys.Enter) || keyData == Keys.Up)
			{
				Toolkit.Prev(this);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#region IProtectableControl Members

		private bool isProtected;
		/// <summary>
		/// Gets or sets a value that shows whether the user can modify a control.
		/// </summary>
		/// <value>
		/// <c>True</c> if the user can't modify the text; otherwise,
		/// <c>false</c>. The default is <c>false</c>.
		/// </value>
		public bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				buChoose.Enabled = !value;
				textBox.Protected = value;
				// Inner controls never take tab stops; the control itself takes one only when
				// editable, and OnGotFocus passes focus on to the text box.
				buChoose.TabStop = false;
				textBox.TabStop = false;
				if (isProtected)
					TabStop = false;
				else
					TabStop = true;
			}
		}

		#endregion

		#region IContentchangeableControl Members

		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			// Raised for every text change, including writes through Value and calendar picks.
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		#endregion

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			textBox.Focus();
		}
        #region IValidatableControl Members

        /// <summary>
        /// Validates the data in the control and accepts the changes.
        /// </summary>
        /// <returns><code>True</code> if the validation is successful; otherwise, <code>false</code>.</returns>
        public bool ValidateAndAcceptChanges()
        {
            CancelEventArgs e = new CancelEventArgs();
            // base.OnValidating also raises the Validating event, so subscribers can cancel as
            // well.
            OnValidating(e);
            return !e.Cancel;
        }

        #endregion
    }
}
