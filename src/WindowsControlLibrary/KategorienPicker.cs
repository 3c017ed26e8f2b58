using System;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>Picks a category of one tree (KategorienTyp) of table kategorien.</summary>
	public class KategorienPicker : FenvitoComboBox
	{
		private User user;
		private KategorienTyp kategorienTyp;

		/// <summary>Shows the path of the chosen category.</summary>
		public TextBox tbPath = new TextBox();

		/// <summary>The user has chosen another category.</summary>
		public event EventHandler AuswahlGeändert;

		public KategorienPicker()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			tbPath.ReadOnly = true;
			SelectedIndexChanged += delegate
			{
				tbPath.Text = Kategorie == null ? "" : Kategorie.ToString();
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			};
		}

		public User User
		{
			get { return user; }
			set { user = value; Laden(); }
		}

		public KategorienTyp KategorienTyp
		{
			get { return kategorienTyp; }
			set { kategorienTyp = value; Laden(); }
		}

		/// <summary>The chosen category, or null.</summary>
		public Kategorie Kategorie
		{
			get { return SelectedItem as Kategorie; }
		}

		/// <summary>The chosen category's ID, 0 for none; setting it chooses that category.</summary>
		public int KategorienID
		{
			get { return Kategorie == null ? 0 : Kategorie.ID; }
			set
			{
				SelectedIndex = -1;
				foreach (Kategorie k in Items)
					if (k.ID == value)
						SelectedItem = k;
			}
		}

		private void Laden()
		{
			Items.Clear();
			if (user == null || kategorienTyp == null)
				return;
			using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx(
				"SELECT KategorienID, aBezeichnung, lft, rgt, root FROM kategorien WHERE root = @root ORDER BY lft",
				new Parameter("@root", (int)kategorienTyp)))
			{
				while (rd.Read())
					Items.Add(new Kategorie(rd.GetInt32("KategorienID"), rd.GetString("aBezeichnung"),
						rd.GetInt32("lft"), rd.GetInt32("rgt"), rd.GetInt32("root")));
			}
		}
	}
}
