using System;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>Picks a node of a structure tree of one kind.</summary>
	public class StrukturenPicker : UserControl, IProtectableControl
	{
		private readonly FenvitoTextBox tbStruktur = new FenvitoTextBox();
		private int strukturenID;

		public event EventHandler AuswahlGeändert;

		public StrukturenPicker()
		{
			tbStruktur.Dock = DockStyle.Fill;
			tbStruktur.ReadOnly = true;
			Controls.Add(tbStruktur);
		}

		public StrukturTyp StrukturTyp { get; set; }

		/// <summary>Only the roots of the trees are offered.</summary>
		public bool IsRoot { get; set; }

		/// <summary>The button that opens the tree for searching is shown.</summary>
		public bool BuSuchenVisible { get; set; }

		/// <summary>The field that shows the path of the picked node.</summary>
		public FenvitoTextBox tbPath
		{
			get { return tbStruktur; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User { get; set; }

		/// <summary>The tree the picked node belongs to, or null.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Struktur Struktur { get; set; }

		/// <summary>The picked node (0: none).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int StrukturenID
		{
			get { return strukturenID; }
			set
			{
				strukturenID = value;
				if (AuswahlGeändert != null)
					AuswahlGeändert(this, EventArgs.Empty);
			}
		}

		public bool Protected
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
