/*
 * Runs a task search over all fields and lists each hit as a row in a tree list view below a
 * search box. Typing in the box calls the base panel's input handler. SucheBeginnen with a text
 * puts that text into the box without firing the handler, builds the SQL through Aufgabensuche and
 * refills the list between BeginUpdate and EndUpdate. UpdateListView rewrites one row from a
 * loaded task, finding each cell through the column headers' indexes.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// The search panel of the task mask: finds tasks by number, name or description (with their
	/// main tasks) and lists them, main task before its sub-tasks.
	/// </summary>
	public class AufgabenSuchPanel : SuchPanel
	{
		public TreeListView tlvAufgaben = new TreeListView();
		private readonly TextBox tbSuche = new TextBox();
		/// <summary>
		/// Kept as fields so UpdateListView can address each cell by its header's index rather than
		/// a fixed position.
		/// </summary>
		private readonly ColumnHeader chNummer = new ColumnHeader(), chBezeichnung = new ColumnHeader(), chStatus = new ColumnHeader(), chPriorität = new ColumnHeader(), chProjekt = new ColumnHeader(), chBearbeiter = new ColumnHeader();

		public AufgabenSuchPanel()
		{
			tbSuche.Dock = DockStyle.Top;
			tbSuche.TextChanged += OnBenutzereingabe;
			tlvAufgaben.Dock = DockStyle.Fill;
			tlvAufgaben.View = View.Details;
			tlvAufgaben.FullRowSelect = true;
			chNummer.Text = Sprachtools.Translate("Nummer");
			chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			chStatus.Text = Sprachtools.Translate("Status");
			chPriorität.Text = Sprachtools.Translate("Priorität");
			chProjekt.Text = Sprachtools.Translate("Projekt");
			chBearbeiter.Text = Sprachtools.Translate("Bearbeiter");
			tlvAufgaben.Columns.AddRange(new[] { chNummer, chBezeichnung, chStatus, chPriorität, chProjekt, chBearbeiter });
			Controls.Add(tlvAufgaben);
			// Added after the Fill-docked list so the search box claims the top edge first and the
			// list fills the rest.
			Controls.Add(tbSuche);
		}

		public override FenvitoListView ActiveListView
		{
			get { return tlvAufgaben; }
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen(tbSuche.Text);
		}

		/// <summary>Lists the open tasks matching the search text in any field.</summary>
		public void SucheBeginnen(string suche)
		{
			if (tbSuche.Text != suche)
			{
				// Unhooking the handler keeps this programmatic text change from counting as user
				// input and starting another search.
				tbSuche.TextChanged -= OnBenutzereingabe;
				tbSuche.Text = suche;
				tbSuche.TextChanged += OnBenutzereingabe;
			}
			Kategorie alle = new Kategorie(Benutzerverwaltung.User.Current, (int)KategorienTyp.AufgabenKategorien);
			// An empty search text is sent as "*"; the filter arguments are left null and all task
			// categories are passed.
			string sql = new Aufgabensuche().Suchen(suche == "" ? "*" : suche, AufgabenSuchfelder.AlleFelder, null, null, null, null, null, null, true, false, alle);
			tlvAufgaben.BeginUpdate();
			tlvAufgaben.Items.Clear();
			using (IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (rd.Read())
				{
					TreeListViewItem item = new TreeListViewItem(rd.GetNullsafeString("AufgabenNummer"));
					// The Tag holds the task ID, the same key UpdateListView writes.
					item.Tag = rd.GetInt32("AufgabenID");
					item.SubItems.Add(rd.GetNullsafeString("aBezeichnung"));
					item.SubItems.Add(AufgabenStatus.GetByID(rd.GetNullsafeInt("eStatus")).ToString());
					// Concatenating with an empty string turns a null priority into an empty cell
					// instead of a call on null.
					item.SubItems.Add(AufgabenPriorität.GetByID(rd.GetNullsafeInt("ePrioritaet")) + "");
					item.SubItems.Add(rd.GetNullsafeString("projektbez"));
					item.SubItems.Add(rd.GetNullsafeString("bearbeitername"));
					tlvAufgaben.Items.Add(item);
				}
			}
			tlvAufgaben.EndUpdate();
		}

		/// <summary>Shows the task's current values in its row.</summary>
		public void UpdateListView(ListViewItem lvi, Aufgabe aufgabe)
		{
			// Either argument null leaves the row unchanged.
			if (lvi == null || aufgabe == null)
				return;
			// Pads short rows so the indexed writes below stay in range; for example, a new row
			// with one cell gets five empty ones to match the six columns.
			while (lvi.SubItems.Count < tlvAufgaben.Columns.Count)
				lvi.SubItems.Add("");
			lvi.Tag = aufgabe.ID;
			lvi.SubItems[chNummer.Index].Text = aufgabe.Nummer.ToString();
			lvi.SubItems[chBezeichnung.Index].Text = aufgabe.Bezeichnung;
			lvi.SubItems[chStatus.Index].Text = aufgabe.Aufgabenstatus.ToString();
			lvi.SubItems[chPriorität.Index].Text = aufgabe.Aufgabenpriorität.ToString();
			lvi.SubItems[chProjekt.Index].Text = aufgabe.Projekt == null ? "" : aufgabe.Projekt.Bezeichnung;
			lvi.SubItems[chBearbeiter.Index].Text = aufgabe.Bearbeiter == null ? "" : aufgabe.Bearbeiter.VollName;
		}
	}
}
