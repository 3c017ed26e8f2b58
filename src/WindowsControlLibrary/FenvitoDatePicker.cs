using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A date field; with AllowEmpty (on unless the designer turns it off) it can be left empty (FenvitoValue null).</summary>
	public class FenvitoDatePicker : UserControl, IProtectableControl, IContentchangeableControl
	{
		/// <summary>The user picked another date.</summary>
		public event EventHandler ContentChanged;

		private readonly DateTimePicker picker = new DateTimePicker();

		public FenvitoDatePicker()
		{
			picker.Format = DateTimePickerFormat.Short;
			// A date field starts at today's date, without the time it was made at.
			picker.Value = DateTime.Today;
			picker.Dock = DockStyle.Fill;
			Controls.Add(picker);
			// A date field is one line high where the designer sets no height.
			Height = picker.PreferredHeight;
			picker.ValueChanged += delegate { if (ContentChanged != null) ContentChanged(this, EventArgs.Empty); };
			AllowEmpty = true;
		}

		/// <summary>An empty field is allowed: the picker shows a check box to leave it empty.</summary>
		public bool AllowEmpty
		{
			get { return picker.ShowCheckBox; }
			set
			{
				picker.ShowCheckBox = value;
				picker.Checked = !value;
			}
		}

		/// <summary>How the date is shown.</summary>
		public DateTimePickerFormat Format
		{
			get { return picker.Format; }
			set { picker.Format = value; }
		}

		public bool LeftAllign { get; set; }
		public bool TopAllign { get; set; }
		public DateTime MinDate { get; set; }
		public DateTime MaxDate { get; set; }

		/// <summary>The field stays protected even when its mask is edited.</summary>
		public bool ProtectedSperre { get; set; }

		public bool Protected
		{
			get { return !picker.Enabled; }
			set { picker.Enabled = !value; }
		}

		/// <summary>
		/// The date; one the picker can't show (before 1753, as an empty record's DateTime.MinValue)
		/// stands at the nearest it can: the first commit's date field takes any date (its copy, 005
		/// _FenvitoTimePicker, checks MinDate and MaxDate only as the user leaves it).
		/// </summary>
		public DateTime Value
		{
			get { return picker.Value; }
			set
			{
				picker.Value = value < picker.MinDate ? picker.MinDate : value > picker.MaxDate ? picker.MaxDate : value;
				picker.Checked = true;
			}
		}

		/// <summary>The date, or null while the field is empty.</summary>
		public FenvitoDate FenvitoValue
		{
			get { return AllowEmpty && !picker.Checked ? null : new FenvitoDate(picker.Value); }
			set
			{
				if (value == null)
					picker.Checked = false;
				else
					Value = value.Date;
			}
		}
	}
}
