using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A combo box; a protected one can't be changed.</summary>
	public class FenvitoComboBox : ComboBox, IProtectableControl, IContentchangeableControl
	{
		/// <summary>The user picked another entry.</summary>
		public event EventHandler ContentChanged;

		/// <summary>A change of the entry reports ContentChanged (off: changes made by the program don't mark the mask changed).</summary>
		public bool FireDirtyOn { get; set; } = true;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (ContentChanged != null && FireDirtyOn)
				ContentChanged(this, e);
		}

		public virtual bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
