using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A combo box; a protected one can't be changed.</summary>
	public class FenvitoComboBox : ComboBox, IProtectableControl
	{
		/// <summary>The choice or the text has changed.</summary>
		public event System.EventHandler ContentChanged;

		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
