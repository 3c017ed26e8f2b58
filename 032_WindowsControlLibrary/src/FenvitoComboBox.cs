using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A combo box; a protected one can't be changed.</summary>
	public class FenvitoComboBox : ComboBox, IProtectableControl, IContentchangeableControl
	{
		/// <summary>The user picked another entry.</summary>
		public event EventHandler ContentChanged;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		public virtual bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
