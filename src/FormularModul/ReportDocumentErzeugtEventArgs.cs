using System;

namespace FormularModul
{
	/// <summary>Carries the freshly loaded document to ReportDocumentErzeugt subscribers.</summary>
	public class ReportDocumentErzeugtEventArgs : EventArgs
	{
		public ReportDocumentHolder RDH;
	}
}
