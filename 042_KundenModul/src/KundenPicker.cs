using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace KundenModul
{
	/// <summary>Picks a customer by number.</summary>
	public class KundenPicker : FenvitoUserControl
	{
		private readonly TextBox tbNummer = new TextBox();

		public KundenPicker()
		{
			tbNummer.Dock = DockStyle.Fill;
			tbNummer.TextChanged += delegate { if (ContentChanged != null) ContentChanged(this, EventArgs.Empty); };
			Controls.Add(tbNummer);
		}

		public event EventHandler ContentChanged;

		/// <summary>No customer may be chosen.</summary>
		public bool AllowEmpty { get; set; }

		public bool BezeichnungVisible { get; set; }

		/// <summary>The number is checked against the customers when it is left.</summary>
		public bool KundeValidieren { get; set; }

		public bool Protected
		{
			get { return tbNummer.ReadOnly; }
			set { tbNummer.ReadOnly = value; }
		}

		public string KundenNummer
		{
			get { return tbNummer.Text; }
			set { tbNummer.Text = value; }
		}
	}
}
