using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Moves the focus through a mask's fields in tab order.</summary>
	public static class Toolkit
	{
		public static void Next(Control control)
		{
			Form form = control.FindForm();
			if (form != null)
				form.SelectNextControl(control, true, true, true, true);
		}

		public static void Prev(Control control)
		{
			Form form = control.FindForm();
			if (form != null)
				form.SelectNextControl(control, false, true, true, true);
		}
	}
}
