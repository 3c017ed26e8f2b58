using System;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Picks a node of a structure tree of one kind: the field shows the picked node; with
	/// BuSuchenVisible a list of the nodes of the kind (table StrukturTyp, eStrukturTyp) takes its
	/// place, to pick another.
	/// </summary>
	public class StrukturenPicker : UserControl, IProtectableControl
	{
		private readonly FenvitoTextBox tbStruktur = new FenvitoTextBox();
		private readonly FenvitoComboBox cobStruktur = new FenvitoComboBox();
		private int strukturenID;
		private StrukturTyp strukturTyp;
		private bool laden;
		private bool buSuchenVisible;

		public event EventHandler AuswahlGeändert;

		public StrukturenPicker()
		{
			tbStruktur.Dock = DockStyle.Fill;
			tbStruktur.ReadOnly = true;
			cobStruktur.Dock = DockStyle.Fill;
			cobStruktur.DropDownStyle = ComboBoxStyle.DropDownList;
			cobStruktur.Visible = false;
			cobStruktur.DropDown += delegate { Laden(); };
			// A node picked in the list is the picker's node; the list emptied with the mask holds none.
			cobStruktur.SelectedIndexChanged += delegate
			{
				if (laden)
					return;
				if (cobStruktur.SelectedItem == null)
					strukturenID = 0;
				else
				{
					laden = true;
					StrukturenID = ((Struktur)cobStruktur.SelectedItem).StrukturID;
					laden = false;
				}
			};
			Controls.Add(tbStruktur);
			Controls.Add(cobStruktur);
		}

		/// <summary>The kind whose nodes are offered; a picker of roots (IsRoot) then holds the kind's root.</summary>
		public StrukturTyp StrukturTyp
		{
			get { return strukturTyp; }
			set
			{
				strukturTyp = value;
				Laden();
				if (IsRoot && cobStruktur.Items.Count > 0)
					StrukturenID = ((Struktur)cobStruktur.Items[0]).StrukturID;
			}
		}

		/// <summary>Only the roots of the trees are offered.</summary>
		public bool IsRoot { get; set; }

		/// <summary>The list of the kind's nodes is shown (to pick another) instead of the field.</summary>
		public bool BuSuchenVisible
		{
			get { return buSuchenVisible; }
			set
			{
				buSuchenVisible = cobStruktur.Visible = value;
				tbStruktur.Visible = !value;
			}
		}

		/// <summary>The field that shows the path of the picked node.</summary>
		public FenvitoTextBox tbPath
		{
			get { return tbStruktur; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User { get; set; }

		/// <summary>The picked node's structure (ID 0: none), or null without a user.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Struktur Struktur
		{
			get { return User == null ? null : new Struktur(User, strukturenID); }
		}

		/// <summary>The picked node (0: none).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int StrukturenID
		{
			get { return strukturenID; }
			set
			{
				strukturenID = value;
				if (!laden)
					Laden();
				tbStruktur.Text = Convert.ToString(Struktur);
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			}
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}

		/// <summary>Fills the list with the nodes of the picker's kind (with IsRoot its roots) and selects the picked one.</summary>
		private void Laden()
		{
			if (User == null)
				return;
			laden = true;
			cobStruktur.Items.Clear();
			foreach (object id in User.Datenbankverbindung.getSingleColumn_Raw("SELECT StrukturTypID FROM StrukturTyp WHERE eStrukturTyp = @typ"
				+ (IsRoot ? " AND RootID = StrukturTypID" : "") + " ORDER BY aBezeichnung", new Parameter("typ", (int)StrukturTyp)))
			{
				Struktur s = new Struktur(User, Convert.ToInt32(id));
				cobStruktur.Items.Add(s);
				if (s.StrukturID == strukturenID)
					cobStruktur.SelectedItem = s;
			}
			laden = false;
		}
	}
}
