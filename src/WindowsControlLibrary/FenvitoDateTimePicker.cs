using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A date (and time) picker whose value may be empty: FenvitoValue is null while the box is
	/// unchecked. A protected picker can't be edited.
	/// </summary>
	public class FenvitoDateTimePicker : DateTimePicker, IProtectableControl
	{
		/// <summary>How the picker fills in partly typed dates (layout setting of the original control).</summary>
		public Algorithmen Algorithmus;
		public bool LeftAllign;

		/// <summary>Fill-in way: a date without a time gets the next full hour.</summary>
		public const int NÄCHSTE_STUNDE = 1;

		/// <summary>The fill-in ways under the names some windows give them.</summary>
		public enum enumAlgorithmus
		{
			Sql_Server_DateTime
		}
		public bool TopAllign;

		/// <summary>The chosen date changed.</summary>
		public event EventHandler ContentChanged;

		public FenvitoDateTimePicker()
		{
			ShowCheckBox = true;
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

		/// <summary>The date to the second, as a record keeps it (the database holds no fractions of a second); null while unchecked.</summary>
		public FenvitoDate FenvitoValue
		{
			get { return Checked ? new FenvitoDate(Value.AddTicks(-(Value.Ticks % TimeSpan.TicksPerSecond))) : null; }
			set
			{
				if (value == null)
					Checked = false;
				else
				{
					Value = value.Date;
					Checked = true;
				}
			}
		}

		/// <summary>The value may be left empty (the box beside the date unchecked).</summary>
		public bool AllowEmpty
		{
			get { return ShowCheckBox; }
			set { ShowCheckBox = value; }
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
