using System.Collections.Generic;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The place details of an address field: the dialling code of the place entered. The dial-code
	/// fields of the mask registered here get it once, when it is found.
	/// </summary>
	public class AnschriftsPopUp : UserControl
	{
		public readonly FenvitoTextBox Vorwahl = new FenvitoTextBox();
		private readonly List<Control> vorwahlFelder = new List<Control>();

		public AnschriftsPopUp()
		{
			Vorwahl.Dock = DockStyle.Fill;
			Controls.Add(Vorwahl);
			Vorwahl.TextChanged += delegate
			{
				if (Vorwahl.Text == "")
					return;
				foreach (Control feld in vorwahlFelder)
					feld.Text = Vorwahl.Text;
				vorwahlFelder.Clear();
			};
		}

		/// <summary>The field gets the dialling code of the next place found.</summary>
		public void AddVorwahlField(Control feld)
		{
			if (!vorwahlFelder.Contains(feld))
				vorwahlFelder.Add(feld);
		}
	}
}
