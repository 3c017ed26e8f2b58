using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// Picks a stored form (formulare) from the list of their names, unless protected; the form is
	/// given by its ID, whose name is read from the database when the ID is set.
	/// </summary>
	public class FormularPicker : UserControl, IProtectableControl
	{
		/// <summary>Which forms can be picked: Keines restricts nothing.</summary>
		public enum FormularJokerID
		{
			Keines = 0
		}

		/// <summary>The bits of a form ID that name the form without its variant.</summary>
		public const int maskForMainID = Tools.FormularBits;

		private readonly ComboBox cobFormular;
		private int formularID;
		private string bezeichnung = "";
		private bool laden;
		private bool isProtected;

		public event EventHandler ContentChanged;

		public FormularPicker()
		{
			cobFormular = new ComboBox();
			cobFormular.DropDownStyle = ComboBoxStyle.DropDownList;
			cobFormular.Dock = DockStyle.Fill;
			cobFormular.DisplayMember = "Value";
			cobFormular.SelectedIndexChanged += delegate
			{
				if (!laden && cobFormular.SelectedItem != null)
					FormularID = ((KeyValuePair<int, string>)cobFormular.SelectedItem).Key;
			};
			Controls.Add(cobFormular);
			Height = cobFormular.Height;
		}

		public FormularJokerID FormularFilter { get; set; }

		/// <summary>Protected, the chosen form is only shown.</summary>
		public bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				cobFormular.Enabled = !value;
			}
		}

		/// <summary>Lists the stored forms by name, once.</summary>
		private void Auflisten()
		{
			if (cobFormular.Items.Count > 0 || Benutzerverwaltung.User.Current == null)
				return;
			using (DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT FormularID, aName FROM formulare ORDER BY aName"))
				while (dr.Read())
					cobFormular.Items.Add(new KeyValuePair<int, string>(dr.GetInt32("FormularID"), dr.GetString("aName")));
		}

		public string Bezeichnung { get { return bezeichnung; } }

		public int FormularID
		{
			get { return formularID; }
			set
			{
				formularID = value;
				bezeichnung = "";
				if (value != 0 && Benutzerverwaltung.User.Current != null)
					bezeichnung = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("SELECT aName FROM formulare WHERE FormularID=" + value) ?? "";
				Auflisten();
				laden = true;
				cobFormular.SelectedIndex = cobFormular.Items.IndexOf(new KeyValuePair<int, string>(formularID, bezeichnung));
				laden = false;
				if (ContentChanged != null)
					ContentChanged(this, EventArgs.Empty);
			}
		}
	}
}
