/*
 * A left-docked combo box listing the FeldTyp values sits beside an integer box that fills the
 * remaining width, and the two properties read and write them.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;

namespace Fenvito.Berichtsgenerator
{
	/// <summary>Chooses any record: the kind of record and its key.</summary>
	public class ObjektPicker : UserControl, IObjektPicker
	{
		private readonly ComboBox cobTyp = new ComboBox();
		private readonly IntegerTextBox tbID = new IntegerTextBox();

		public ObjektPicker()
		{
			cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			cobTyp.Items.AddRange(EnumWrapper.GetValues(typeof(FeldTyp)));
			cobTyp.SelectedIndex = 0;
			cobTyp.Dock = DockStyle.Left;
			tbID.Dock = DockStyle.Fill;
			Controls.Add(tbID);
			// The Fill box is added first, so the left-docked combo box takes its strip before the
			// box fills the rest.
			Controls.Add(cobTyp);
		}

		public FeldTyp ObjektTyp
		{
			// The as cast yields null when nothing is selected.
			get { return cobTyp.SelectedItem as FeldTyp; }
			set
			{
				// Null selects Kein, and a type missing from the list is appended first so the
				// selection can hold.
				FeldTyp typ = value ?? FeldTyp.Kein;
				if (!cobTyp.Items.Contains(typ))
					cobTyp.Items.Add(typ);
				cobTyp.SelectedItem = typ;
			}
		}

		public int ObjektID
		{
			get { return tbID.Value; }
			set { tbID.Value = value; }
		}
	}
}
