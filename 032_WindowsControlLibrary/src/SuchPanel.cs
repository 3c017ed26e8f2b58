using System;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the search panels at the left of the masks: a search field and the list of hits.
	/// </summary>
	public class SuchPanel : UserControl
	{
		protected User user;
		protected DB_Connection dbConn;
		private bool extended;

		/// <summary>The user whose connection the panel searches with.</summary>
		public User User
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
		public bool AutomatischeSuche { get; set; }

		/// <summary>The panel searches once when it is shown.</summary>
		public bool SucheBeimStart { get; set; }

		/// <summary>The list can't be left while the mask's record is being edited.</summary>
		public bool ProtectedSperre { get; set; }

		public virtual void SucheBeginnen() { }

		public virtual void SuchfeldFokussieren() { }

		public virtual void Erweitern() { }

		public virtual FenvitoListView ActiveListView { get { return null; } }

		/// <summary>Switches between the narrow and the extended panel; the button shows the way back.</summary>
		protected void OnErweitern(Button button)
		{
			extended = !extended;
			if (button != null)
				button.Text = Fenvito.Globalization.Sprachtools.Translate(extended ? "Reduzieren" : "Erweitern");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (SucheBeimStart && !DesignMode)
				SucheBeginnen();
		}
	}
}
