using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Shows the categories assigned to a record.</summary>
	public class KategorienListenAnzeige : UserControl, IProtectableControl
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KategorienListe KategorienListe { get; set; }

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
