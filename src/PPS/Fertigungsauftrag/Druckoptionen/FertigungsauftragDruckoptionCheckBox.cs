using System;
using System.Windows.Forms;

namespace PPS.Fertigungsauftrag.Druckoptionen
{
	/// <summary>
	/// The print contents of an order (FADruckOptionen) as a check list. ChangedEventWrapper is
	/// checked as soon as the user changes an option, so a mask can listen to its CheckedChanged.
	/// </summary>
	public class FertigungsauftragDruckoptionCheckBox : UserControl
	{
		private readonly CheckedListBox liste = new CheckedListBox();
		private readonly CheckBox changedEventWrapper = new CheckBox();
		private bool setzen;

		public FertigungsauftragDruckoptionCheckBox()
		{
			liste.Dock = DockStyle.Fill;
			liste.CheckOnClick = true;
			liste.MultiColumn = true;
			liste.ColumnWidth = 140;
			foreach (FADruckOptionen o in FADruckOptionen.GetValues())
				liste.Items.Add(o);
			liste.ItemCheck += delegate { if (!setzen) changedEventWrapper.Checked = true; };
			changedEventWrapper.Visible = false;
			Controls.Add(liste);
			Controls.Add(changedEventWrapper);
		}

		public CheckBox ChangedEventWrapper { get { return changedEventWrapper; } }

		/// <summary>Checks the options whose bits are set in <paramref name="flags"/>.</summary>
		public void SetFlagFA(int flags)
		{
			setzen = true;
			for (int i = 0; i < liste.Items.Count; i++)
				liste.SetItemChecked(i, (flags & ((FADruckOptionen)liste.Items[i]).ID) != 0);
			setzen = false;
		}

		/// <summary>The checked options as one bit set.</summary>
		public int GetFlagFA()
		{
			int flags = 0;
			foreach (FADruckOptionen o in liste.CheckedItems)
				flags |= o.ID;
			return flags;
		}
	}
}
