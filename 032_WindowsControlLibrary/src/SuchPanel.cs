using System;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>Base of the search panels: a search field and a result list.</summary>
	public class SuchPanel : UserControl
	{
		protected User user = User.Current;
		protected DB_Connection dbConn = User.Current == null ? null : User.Current.Datenbankverbindung;

		/// <summary>The extended search fields are shown.</summary>
		public bool Extended { get; set; }

		public virtual void SucheBeginnen()
		{
		}

		public virtual void SuchfeldFokussieren()
		{
		}

		/// <summary>The list that shows the results.</summary>
		public virtual FenvitoListView ActiveListView
		{
			get { return null; }
		}
	}
}
