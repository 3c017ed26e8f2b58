using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the search panels: a search term and a result list. Typing starts the search after
	/// a short pause.
	/// </summary>
	public class SuchPanel : UserControl
	{
		protected ToolTip toolTip = new ToolTip();
		private readonly Timer eingabeTimer = new Timer();
		protected User user;
		protected DB_Connection dbConn;
		private bool extended;

		public SuchPanel()
		{
			eingabeTimer.Interval = 500;
			eingabeTimer.Tick += new EventHandler(eingabeTimer_Tick);
		}

		/// <summary>The user whose connection the panel searches with.</summary>
		public virtual User User
		{
			get { return user; }
			set
			{
				user = value;
				dbConn = value == null ? null : value.Datenbankverbindung;
			}
		}

		/// <summary>The panel shows all its columns (the mask gives it more room).</summary>
		public bool Extended
		{
			get { return extended; }
			set { extended = value; }
		}

		/// <summary>Searching starts as the search text is typed.</summary>
		protected bool automatischeSuche;

		public virtual bool AutomatischeSuche
		{
			get { return automatischeSuche; }
			set { automatischeSuche = value; }
		}

		/// <summary>The panel searches once when it is shown (where its list is still empty).</summary>
		protected bool sucheBeimStart;

		public virtual bool SucheBeimStart
		{
			get { return sucheBeimStart; }
			set { sucheBeimStart = value; }
		}

		/// <summary>The list can't be left while the mask's record is being edited.</summary>
		public bool ProtectedSperre { get; set; }

		public virtual void Erweitern()
		{
		}

		/// <summary>The width the panel had before Erweitern widened it (0 while it is not widened).</summary>
		private int reduziertBreite;
		/// <summary>The controls beside the panel that the widened panel covers (the mask), hidden until it is reduced.</summary>
		private readonly System.Collections.Generic.List<Control> verdeckt = new System.Collections.Generic.List<Control>();

		/// <summary>
		/// Switches between the narrow and the extended panel; the button shows the way back. Extended,
		/// the panel reaches to its parent's right edge, so its fields beyond its narrow width show, and
		/// the controls it then covers are hidden; reduced, it goes back to the width it had and shows them.
		/// </summary>
		protected void OnErweitern(Button button)
		{
			extended = reduziertBreite == 0;
			if (extended && Parent != null)
			{
				System.Drawing.Rectangle streifen = new System.Drawing.Rectangle(Right, Top, Parent.ClientSize.Width - Right, Height);
				foreach (Control c in Parent.Controls)
					if (c != this && c.Visible && c.Bounds.IntersectsWith(streifen))
						verdeckt.Add(c);
				foreach (Control c in verdeckt)
					c.Visible = false;
				reduziertBreite = Width;
				Width = Parent.ClientSize.Width - Left;
			}
			else if (!extended)
			{
				Width = reduziertBreite;
				reduziertBreite = 0;
				foreach (Control c in verdeckt)
					c.Visible = true;
				verdeckt.Clear();
			}
			if (button != null)
				button.Text = Sprachtools.Translate(extended ? "Reduzieren" : "Erweitern");
		}

		/// <summary>The panel is being loaded (its first search is not run yet).</summary>
		protected bool isLoading;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// A list the window filled as it was made (the costing window: as it sets the panel's
			// technology) keeps its rows and the row the window picked.
			if (SucheBeimStart && !DesignMode && (ActiveListView == null || ActiveListView.Items.Count == 0))
				SucheBeginnen();
		}

		private readonly System.Collections.Generic.List<FenvitoListView> listViews = new System.Collections.Generic.List<FenvitoListView>();

		/// <summary>The panel's result lists (a panel may show or hide one of them).</summary>
		public System.Collections.Generic.List<FenvitoListView> ListViews
		{
			get { return listViews; }
		}

		/// <summary>The list that shows the results.</summary>
		public virtual FenvitoListView ActiveListView { get { return null; } }

		/// <summary>Selects the first entry of the list when none is selected.</summary>
		protected void EnsureListViewSelected(ListView list)
		{
			if (list.SelectedItems.Count == 0 && list.Items.Count > 0)
				list.Items[0].Selected = true;
		}

		public virtual void SucheBeginnen()
		{
		}

		/// <summary>Runs the first search when the panel searches at its start (SucheBeimStart).</summary>
		public virtual void SucheBeginnenBeimStart()
		{
			if (SucheBeimStart)
				SucheBeginnen();
		}

		/// <summary>Searches when the panel searches on its own (AutomatischeSuche).</summary>
		public virtual void SucheBeginnenBeiAutoSuche()
		{
			if (automatischeSuche)
				SucheBeginnen();
		}

		/// <summary>Adds a list row for a new record, tagged with its key.</summary>
		public virtual ListViewItem InsertNewItem(IDatensatz datensatz)
		{
			return ActiveListView == null ? null : ActiveListView.InsertNewItem(datensatz.ID);
		}

		public virtual void SuchfeldFokussieren()
		{
		}

		/// <summary>Moves the focus from the search field to the result list.</summary>
		public virtual void Listenwechsel()
		{
		}

		/// <summary>The user changed the search term: search once he pauses.</summary>
		protected void OnBenutzereingabe(object sender, EventArgs e)
		{
			eingabeTimer.Stop();
			eingabeTimer.Start();
		}

		private void eingabeTimer_Tick(object sender, EventArgs e)
		{
			eingabeTimer.Stop();
			SucheBeginnen();
		}

		/// <summary>Shows the number of results in the control.</summary>
		public void DisplayResultStatus(Control status, int count)
		{
			status.Text = count == 0 ? Sprachtools.Translate("kein Suchergebnis")
				: count == 1 ? Sprachtools.Translate("1 Ergebnis") : Sprachtools.Translate("{0} Ergebnisse", count);
		}

		/// <summary>
		/// The tenant's own columns of the list (names of result columns); the list shows them after
		/// its own.
		/// </summary>
		private readonly System.Collections.Generic.List<string> customColumns = new System.Collections.Generic.List<string>();

		/// <summary>The tenant's own columns for the SELECT list, each led by a comma.</summary>
		protected string CustomColumns
		{
			get
			{
				string s = "";
				foreach (string c in customColumns)
					s += ", " + c;
				return s + " ";
			}
		}

		/// <summary>Adds a list column per tenant column.</summary>
		protected void InitializeCustomColumns(FenvitoListView list)
		{
			foreach (string c in customColumns)
				list.Columns.Add(c);
		}

		/// <summary>Adds a list column per tenant column (the alias names the table they come from).</summary>
		protected void InitializeCustomColumns(FenvitoListView list, string tabellenAlias)
		{
			InitializeCustomColumns(list);
		}

		/// <summary>Shows the tenant columns anew; they are read once when the panel is made, so there is nothing to redraw.</summary>
		public void RefreshCustomColumns()
		{
		}

		/// <summary>Gives the item a cell per tenant column.</summary>
		protected void RefreshCustomColumns(ListViewItem item)
		{
			while (item.ListView != null && item.SubItems.Count < item.ListView.Columns.Count)
				item.SubItems.Add("");
		}

		/// <summary>Shows the tenant columns' values, which start at the row's index start.</summary>
		protected void FillCustomColumns(ListViewItem item, System.Collections.IList row, int start)
		{
			for (int i = 0; i < customColumns.Count; i++)
				item.SubItems.Add(Convert.ToString(row[start + i]));
		}

		/// <summary>Keeps the panel's settings for the user; called when the panel closes.</summary>
		protected virtual void BenutzereinstellungenSpeichern()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!DesignMode && User.Current != null)
					BenutzereinstellungenSpeichern();
				eingabeTimer.Dispose();
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
