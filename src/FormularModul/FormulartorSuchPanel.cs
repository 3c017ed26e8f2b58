/*
 * Fills one details list with every row of formulartor_subrpt, sorted by name, and returns that
 * list as ActiveListView, so callers of the base panel work on it. Init stores the user and runs
 * the first search at once.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// The list of stored subreports (formulartor_subrpt) of the Formulartor: ID, form code and
	/// file; each row's Tag is its SubRptID.
	/// </summary>
	public class FormulartorSuchPanel : SuchPanel
	{
		public FenvitoListView fenvitoListView1;

		public FormulartorSuchPanel()
		{
			fenvitoListView1 = new FenvitoListView();
			fenvitoListView1.Dock = DockStyle.Fill;
			fenvitoListView1.View = View.Details;
			fenvitoListView1.FullRowSelect = true;
			// Only one full row can be selected, and the selection stays visible when the list
			// loses focus.
			fenvitoListView1.HideSelection = false;
			fenvitoListView1.MultiSelect = false;
			fenvitoListView1.Columns.Add("ID", 50);
			fenvitoListView1.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Formcode"), 120);
			fenvitoListView1.Columns.Add(Fenvito.Globalization.Sprachtools.Translate("Datei"), 150);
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
			// Without a connection the search returns early and the list keeps its current rows.
			if (dbConn == null) return;
			// Redrawing is suspended while the list is cleared and refilled.
			fenvitoListView1.BeginUpdate();
			fenvitoListView1.Items.Clear();
			using (DataReaderEx dr = dbConn.getResultReaderEx("SELECT SubRptID, aName, aFilename FROM formulartor_subrpt ORDER BY aName"))
			{
				while (dr.Read())
				{
					int id = dr.GetInt32("SubRptID");
					ListViewItem item = new ListViewItem(new string[] { id.ToString(), dr.GetString("aName"), dr.GetString("aFilename") });
					// The ID is both the first column and the boxed int Tag, so callers can cast
					// the Tag back to int.
					item.Tag = id;
					fenvitoListView1.Items.Add(item);
				}
			}
			fenvitoListView1.EndUpdate();
		}
	}
}
