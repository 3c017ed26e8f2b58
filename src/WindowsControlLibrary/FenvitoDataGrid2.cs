using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A data grid of the masks; a protected one can't be edited.</summary>
	public class FenvitoDataGrid2 : DataGrid, IProtectableControl
	{
		public bool Protected
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}
	}
}
