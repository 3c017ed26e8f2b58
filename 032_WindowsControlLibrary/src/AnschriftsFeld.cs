using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The input fields of a postal address.</summary>
	public class AnschriftsFeld : UserControl, IProtectableControl
	{
		private Anschrift anschrift = new Anschrift();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Anschrift Anschrift
		{
			get { return anschrift; }
			set { anschrift = value ?? new Anschrift(); }
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
