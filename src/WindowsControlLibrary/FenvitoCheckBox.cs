using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A check box; a protected one can't be changed.</summary>
	public class FenvitoCheckBox : CheckBox, IProtectableControl, IContentchangeableControl
	{
		/// <summary>The user changed the content.</summary>
		public event System.EventHandler ContentChanged;

		protected override void OnCheckedChanged(System.EventArgs e)
		{
			base.OnCheckedChanged(e);
			if (ContentChanged != null)
				ContentChanged(this, e);
		}

		public bool Protected
		{
			get { return !AutoCheck; }
			set { AutoCheck = !value; }
		}
	}
}
