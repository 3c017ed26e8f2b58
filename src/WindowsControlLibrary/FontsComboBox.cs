using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A list of the installed font families by name.</summary>
	public class FontsComboBox : FenvitoComboBox
	{
		public FontsComboBox()
		{
			foreach (FontFamily ff in FontFamily.Families)
				Items.Add(ff.Name);
		}
	}
}
