// Stand-in for the Crystal Reports XI R2 Windows Forms viewer
// (CrystalDecisions.Windows.Forms.CrystalReportViewer); only the members the program calls. It
// holds the report it is given and shows nothing.
using System.Windows.Forms;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : Control
	{
		public object ReportSource { get; set; }
		public bool DisplayToolbar { get; set; }
		public bool DisplayGroupTree { get; set; }
		public int CurrentPageNumber { get; private set; }
		public void ShowPage(int n) { CurrentPageNumber = n; }
		public void ShowFirstPage() { CurrentPageNumber = 1; }
		public void ShowNextPage() { CurrentPageNumber++; }
		public void ShowPreviousPage() { if (CurrentPageNumber > 1) CurrentPageNumber--; }
		public int GetCurrentPageNumber() { return CurrentPageNumber; }
		public void Zoom(int factor) { }
		public void PrintReport() { }
		public void RefreshReport() { }
	}
}
