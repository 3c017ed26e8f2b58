/*
 * Lists every row of buchungsperiode in a single-selection list, oldest year and month first, and
 * returns the one the user confirms. The constructor reads the table once, and AusgewähltePeriode
 * turns the selected item's stored periodeID into a BuchungPeriode when read.
 */
using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>Lists the posting periods (table buchungsperiode); OK returns the chosen one.</summary>
	public class BuchPeriodeSuchDialog : Form
	{
		private readonly ListView lvPerioden = new ListView();
		private readonly Button buOK = new Button();

		public BuchPeriodeSuchDialog()
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Buchungsperiode suchen");
			lvPerioden.View = View.Details;
			lvPerioden.FullRowSelect = true;
			lvPerioden.MultiSelect = false;
			lvPerioden.Dock = DockStyle.Fill;
			lvPerioden.Columns.Add("Monat", 60);
			lvPerioden.Columns.Add("Jahr", 60);
			buOK.Text = "OK";
			buOK.Dock = DockStyle.Bottom;
			buOK.DialogResult = DialogResult.OK;
			AcceptButton = buOK;
			Controls.Add(lvPerioden);
			Controls.Add(buOK);
			// Activating an item, by double-click or Enter, confirms it the same way OK does.
			lvPerioden.ItemActivate += delegate { DialogResult = DialogResult.OK; };
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT periodeID, Monat, Jahr FROM buchungsperiode ORDER BY Jahr, Monat"))
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { rd["Monat"].ToString(), rd["Jahr"].ToString() });
					// This key is all that AusgewähltePeriode needs to rebuild the period.
					item.Tag = rd.GetInt32("periodeID");
					lvPerioden.Items.Add(item);
				}
		}

		/// <summary>The chosen period, or null.</summary>
		public BuchungPeriode AusgewähltePeriode
		{
			get
			{
				// Returns null when OK is pressed with no row chosen.
				if (lvPerioden.SelectedItems.Count == 0)
					return null;
				return new BuchungPeriode(User.Current, (int)lvPerioden.SelectedItems[0].Tag);
			}
		}
	}
}
