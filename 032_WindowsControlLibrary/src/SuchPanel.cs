using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the search panels beside a module window's mask: a search field and result lists
	/// filled from the user's database.
	/// </summary>
	public class SuchPanel : UserControl
	{
		protected User user;
		protected DB_Connection dbConn;

		/// <summary>The panel shows its extended search options.</summary>
		public bool Extended { get; set; }

		public virtual FenvitoListView ActiveListView { get { return null; } }

		public virtual void SucheBeginnen()
		{
		}

		public virtual void SuchfeldFokussieren()
		{
		}

		public virtual void Listenwechsel()
		{
		}
	}
}
