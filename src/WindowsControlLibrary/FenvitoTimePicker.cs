using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A time of day (hours and minutes) to pick; a protected one can't be changed.</summary>
	public class FenvitoTimePicker : DateTimePicker, IProtectableControl, IContentchangeableControl
	{
		/// <summary>The user changed the content.</summary>
		public event System.EventHandler ContentChanged;

		protected override void OnValueChanged(System.EventArgs e)
		{
			base.OnValueChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		public FenvitoTimePicker()
		{
			Format = DateTimePickerFormat.Custom;
			CustomFormat = "HH:mm";
			ShowUpDown = true;
		}

		/// <summary>The minutes the arrows step by.</summary>
		public int MinuteStepping { get; set; }

		/// <summary>The picked time of day.</summary>
		public System.TimeSpan TimeSpan
		{
			get { return Value.TimeOfDay; }
			set { Value = Value.Date + value; }
		}

		/// <summary>The picked date and time.</summary>
		public System.DateTime DateTime
		{
			get { return Value; }
			set { Value = value; }
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
