/*
 * Lists every quick-print setting in a four-column list. Init stores the user and runs
 * SucheBeginnen. SucheBeginnen reads each DruckerParam row with bQuick set, joined to its form and
 * user, and adds one list row per record, sorted by form name. Each list row keeps its
 * DruckerParamID in Tag.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// The list of quick-print settings (DruckerParam rows with bQuick): form, form type, printer
	/// and user; each row's Tag is its DruckerParamID.
	/// </summary>
	public class SchnelldruckSuchPanel : SuchPanel
	{
		public FenvitoListView fenvitoListView1;

		public SchnelldruckSuchPanel()
		{
			fenvitoListView1 = new FenvitoListView();
			fenvitoListView1.Dock = DockStyle.Fill;
			fenvitoListView1.View = View.Details;
			fenvitoListView1.FullRowSelect = true;
			fenvitoListView1.HideSelection = false;
			fenvitoListView1.MultiSelect = false;
			fenvitoListView1.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Formular"), 150);
			fenvitoListView1.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Formulartyp"), 100);
			fenvitoListView1.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Drucker"), 150);
			fenvitoListView1.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Benutzer"), 100);
			Controls.Add(fenvitoListView1);
		}

		public void Init(Benutzerverwaltung.User user)
		{
			User = user;
			SucheBeginnen();
		}

		public override FenvitoListView ActiveListView { get { return fenvitoListView1; } }

		public override void SucheBeginnen()
		{
			// Without a database connection, the list is left as it was.
			if (dbConn == null) return;
			// BeginUpdate and EndUpdate stop the list from redrawing once per row; the old rows
			// are cleared so that a repeated search doesn't append to them.
			fenvitoListView1.BeginUpdate();
			fenvitoListView1.Items.Clear();
			// The left joins keep settings whose form or user row is missing, so these settings
			// still appear.
			using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT d.DruckerParamID, f.aName, d.aParamName, d.aDruckerName, u.aUsername FROM DruckerParam d " +
				"LEFT JOIN formulare f ON f.FormularID=d.FormularID LEFT JOIN User u ON u.UserID=d.UserID WHERE d.bQuick=1 ORDER BY f.aName"))
			{
				while (dr.Read())
				{
					ListViewItem item = new ListViewItem(new string[] { dr.GetString("aName"), dr.GetString("aParamName"), dr.GetString("aDruckerName"), dr.GetString("aUsername") });
					item.Tag = dr.GetInt32("DruckerParamID");
					fenvitoListView1.Items.Add(item);
				}
			}
			fenvitoListView1.EndUpdate();
		}
	}
}
