using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Benutzerverwaltung
{
	/// <summary>Picks a user of the tenant (table User) by name.</summary>
	public class UserPicker : UserControl, IProtectableControl
	{
		private readonly ComboBox cob = new ComboBox();
		private int userID;

		public event EventHandler ContentChanged;

		/// <summary>The user whose tenant the picker lists.</summary>
		public User User { get; set; }

		/// <summary>Whether no user may be chosen.</summary>
		public bool AllowEmpty { get; set; }

		/// <summary>The chosen user's login name ("" for none).</summary>
		public string Nummer
		{
			get { Eintrag e = cob.SelectedItem as Eintrag; return e == null ? "" : e.Name; }
			set
			{
				for (int i = 0; i < cob.Items.Count; i++)
					if (((Eintrag)cob.Items[i]).Name == value)
						cob.SelectedIndex = i;
			}
		}

		/// <summary>Another user was chosen.</summary>
		public event EventHandler AuswahlGeändert;

		public UserPicker()
		{
			cob.Dock = DockStyle.Fill;
			cob.DropDownStyle = ComboBoxStyle.DropDownList;
			cob.SelectedIndexChanged += delegate
			{
				Eintrag e = cob.SelectedItem as Eintrag;
				userID = e == null ? 0 : e.ID;
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
				if (ContentChanged != null)
					ContentChanged(this, EventArgs.Empty);
			};
			Controls.Add(cob);
			// The users are offered from the start, also where no user is set (a new record).
			DatensatzID = 0;
		}

		private class Eintrag
		{
			public int ID;
			public string Name;
			public override string ToString() { return Name; }
		}

		/// <summary>The chosen user's ID, -1 for none; setting it shows that user.</summary>
		public int UserID
		{
			get { return userID > 0 ? userID : -1; }
			set { DatensatzID = value; }
		}

		/// <summary>The chosen user (names only), or null; setting it shows that user.</summary>
		public User Mitarbeiter
		{
			get { return userID <= 0 || User.Current == null ? null : new User(User.Current.Datenbankverbindung, userID); }
			set { DatensatzID = value == null ? 0 : value.ID; }
		}

		/// <summary>The chosen user's name, "" for none.</summary>
		public string Bezeichnung
		{
			get { return cob.SelectedItem == null ? "" : cob.SelectedItem.ToString(); }
		}

		/// <summary>The chosen user's ID; setting it shows that user (0 shows none).</summary>
		public int DatensatzID
		{
			get { return userID; }
			set
			{
				if (cob.Items.Count == 0 && User.Current != null)
					foreach (IList row in User.Current.Datenbankverbindung.getmore("SELECT UserID, aUsername FROM User ORDER BY aUsername"))
						cob.Items.Add(new Eintrag { ID = Convert.ToInt32(row[0]), Name = Convert.ToString(row[1]) });
				int index = -1;
				for (int i = 0; i < cob.Items.Count; i++)
					if (((Eintrag)cob.Items[i]).ID == value)
						index = i;
				cob.SelectedIndex = index;
				userID = value;
			}
		}

		/// <summary>Whether the user's name is shown (the list shows it).</summary>
		public bool BezeichnungVisible { get; set; } = true;

		/// <summary>Width of the field.</summary>
		public int TextBoxWidth
		{
			get { return Width; }
			set { Width = value; }
		}

		public bool Protected
		{
			get { return !cob.Enabled; }
			set { cob.Enabled = !value; }
		}
	}
}
