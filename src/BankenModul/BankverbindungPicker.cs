using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace BankenModul
{
	/// <summary>
	/// Picks one of a partner's bank accounts (the rows of bankverbindung with his
	/// BankverbindungenID), the one picked its default; AuswahlGeändert tells the window the choice changed.
	/// </summary>
	public class BankverbindungPicker : UserControl, IProtectableControl
	{
		private readonly ComboBox cobKonten = new ComboBox();

		public event EventHandler AuswahlGeändert;

		public BankverbindungPicker()
		{
			cobKonten.Dock = DockStyle.Fill;
			cobKonten.DropDownStyle = ComboBoxStyle.DropDownList;
			cobKonten.SelectedIndexChanged += new EventHandler(cobKonten_SelectedIndexChanged);
			Controls.Add(cobKonten);
		}

		/// <summary>The logged-in user the window works for.</summary>
		public Benutzerverwaltung.User user;

		private Bankverbindungen bankverbindungen;

		/// <summary>The partner's accounts offered for choice, his default account shown picked.</summary>
		public Bankverbindungen Bankverbindungen
		{
			get { return bankverbindungen; }
			set
			{
				bankverbindungen = value;
				cobKonten.Items.Clear();
				if (value != null)
					foreach (object bv in value)
						cobKonten.Items.Add(bv);
				cobKonten.SelectedItem = value != null ? value.DefaultKonto : null;
			}
		}

		public bool Protected
		{
			get { return !cobKonten.Enabled; }
			set { cobKonten.Enabled = !value; }
		}

		/// <summary>The account picked becomes its partner's default account (stored when the partner's accounts are saved).</summary>
		private void cobKonten_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cobKonten.SelectedItem != null)
				foreach (Bankverbindung bv in bankverbindungen)
					bv.Standard = bv == cobKonten.SelectedItem;
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, e);
		}
	}
}
