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

		public KategorienPicker()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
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

		public int KategorienID
		{
			get { return Kategorie == null ? 0 : Kategorie.ID; }
		}

		private void Laden()
		{
			Items.Clear();
			if (user == null || kategorienTyp == 0)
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
