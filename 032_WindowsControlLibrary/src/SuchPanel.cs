using System;
using System.Windows.Forms;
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
		protected Benutzerverwaltung.User user;
		protected DB_Connection dbConn;
		private readonly Timer eingabeTimer = new Timer();

		public SuchPanel()
		{
			eingabeTimer.Interval = 500;
			eingabeTimer.Tick += new EventHandler(eingabeTimer_Tick);
		}

		/// <summary>The panel shows its extended search options.</summary>
		public bool Extended { get; set; }

		/// <summary>The list that shows the results.</summary>
		public virtual FenvitoListView ActiveListView { get { return null; } }

		public virtual void SucheBeginnen()
		{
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

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				eingabeTimer.Dispose();
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
