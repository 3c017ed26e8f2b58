using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Fenvito.Customizing.Controls
{
	/// <summary>A date field of the masks; empty when it holds no date.</summary>
	public class DynDatePicker : DateTimePicker, IProtectableControl
	{
		public event EventHandler ContentChanged;

		public DynDatePicker()
		{
			Format = DateTimePickerFormat.Short;
		}

		/// <summary>The latest date offered; a later one (the masks give 9999-01-01) means the latest the picker can show.</summary>
		public new DateTime MaxDate
		{
			get { return base.MaxDate; }
			set { base.MaxDate = value > MaximumDateTime ? MaximumDateTime : value; }
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		/// <summary>The date shown, or null for an empty field.</summary>
		public FenvitoDate FenvitoValue
		{
			get { return CustomFormat == " " && Format == DateTimePickerFormat.Custom ? null : new FenvitoDate(Value); }
			set
			{
				if (value == null)
				{
					Format = DateTimePickerFormat.Custom;
					CustomFormat = " ";
				}
				else
				{
					Format = DateTimePickerFormat.Short;
					Value = value.Date;
				}
			}
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
