using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A list of the program's masks; each column has a type that says how its values are shown
	/// and sorted.
	/// </summary>
	public class FenvitoListView : ListView
	{
		private FenvitoColumnTypes[] columnTypes = new FenvitoColumnTypes[0];

		/// <summary>The list is shown read-only.</summary>
		public bool Protected { get; set; }

		public void SetColumnTypes(FenvitoColumnTypes[] types)
		{
			columnTypes = types;
		}
	}
}
