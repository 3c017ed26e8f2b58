using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Shows the categories assigned to a record: a list of their names.</summary>
	public class KategorienListenAnzeige : UserControl, IProtectableControl
	{
		private readonly ListBox lbKategorien = new ListBox();
		private KategorienListe kategorienListe;

		public KategorienListenAnzeige()
		{
			lbKategorien.Dock = DockStyle.Fill;
			Controls.Add(lbKategorien);
		}

		/// <summary>The record's categories; setting them lists them (null: none).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KategorienListe KategorienListe
		{
			get { return kategorienListe; }
			set
			{
				kategorienListe = value;
				lbKategorien.Items.Clear();
				if (value != null)
					lbKategorien.Items.AddRange(value.Items.ToArray());
			}
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
