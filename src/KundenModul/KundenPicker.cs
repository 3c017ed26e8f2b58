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

		/// <summary>Width of the number field.</summary>
		public int TextBoxWidth
		{
			get { return Width; }
			set { Width = value; }
		}

		/// <summary>Raised when the picked customer changes.</summary>
		public event EventHandler AuswahlGeändert;

		private Kunden kunde;

		/// <summary>The picked customer (null: none); when KundeValidieren, the number typed picks it on leaving the field.</summary>
		public Kunden Kunde
		{
			get { return kunde; }
			set
			{
				kunde = value;
				if (value != null)
					tbNummer.Text = value.Nummer.ToString();
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			}
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);
			if (!KundeValidieren)
				return;
			string id = tbNummer.Text.Trim() == "" ? null : Benutzerverwaltung.User.Current.Datenbankverbindung.gettext(
				"SELECT KundenID FROM kunden WHERE Nummer=@n", new Parameter("n", tbNummer.Text.Trim()));
			int neu = id == null ? 0 : int.Parse(id);
			if (neu != (kunde == null ? 0 : kunde.ID))
				Kunde = neu == 0 ? null : new Kunden(neu);
		}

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

		/// <summary>The picked customer's ID; 0 for none.</summary>
		public int KundenID
		{
			get { return kunde == null ? 0 : kunde.ID; }
		}

		public string KundenNummer
		{
			get { return tbNummer.Text; }
			set { tbNummer.Text = value; }
		}
	}
}
