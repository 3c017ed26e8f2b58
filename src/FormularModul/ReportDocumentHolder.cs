using System;

namespace FormularModul
{
	/// <summary>
	/// A loaded report document of one of the kernels, with the form ID, parameter name, file and
	/// printer settings it is printed with.
	/// </summary>
	public class ReportDocumentHolder
	{
		private readonly CRViewerType typ;
		private object reportDoc;
		public string FileName;
		public string ParamName;
		public int FormID;
		public PRINTER_PARAMS2 PP;

		public ReportDocumentHolder(CRViewerType Typ, object ReportDoc, string FileName, string ParamName, int FormID)
		{
			typ = Typ;
			reportDoc = ReportDoc;
			this.FileName = FileName;
			this.ParamName = ParamName;
			this.FormID = FormID;
		}

		public CRViewerType Typ { get { return typ; } }

		public object ReportDoc { get { return reportDoc; } }

		/// <summary>Closes and drops the document.</summary>
		public void ClearDocument()
		{
			CrystalDecisions.CrystalReports.Engine.ReportDocument rd = reportDoc as CrystalDecisions.CrystalReports.Engine.ReportDocument;
			if (rd != null)
				rd.Close();
			reportDoc = null;
		}
	}
}
