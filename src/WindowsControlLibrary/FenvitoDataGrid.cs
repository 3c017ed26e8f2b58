using System.Data;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A data grid of the masks bound to a table of its own (FillGrid); a protected one can't be edited.</summary>
	public class FenvitoDataGrid : DataGrid, IProtectableControl
	{
		public bool Protected
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		/// <summary>The table the grid shows (null before FillGrid).</summary>
		public DataTable Table
		{
			get { return DataSource as DataTable; }
		}

		/// <summary>Binds the grid to a new empty table of that name, to which the caller adds the columns.</summary>
		public void FillGrid(string tableName)
		{
			DataSource = new DataTable(tableName);
		}

		/// <summary>Spreads the column styles over the grid's width.</summary>
		public void FillWidth()
		{
			if (TableStyles.Count == 0 || TableStyles[0].GridColumnStyles.Count == 0)
				return;
			GridColumnStylesCollection spalten = TableStyles[0].GridColumnStyles;
			int breite = (ClientSize.Width - RowHeaderWidth) / spalten.Count;
			foreach (DataGridColumnStyle s in spalten)
				s.Width = breite;
		}
	}
}
