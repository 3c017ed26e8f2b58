/*
 * Declares the contract that callers such as CR_Toolbar use for whichever kernel
 * KernelBase.CreateKernel returns, so no caller depends on the engine behind it. Its members load
 * a form into a ReportDocumentHolder (by ID, from a file or from a table row) and prepare it with
 * data, subreport sources and parameters. They also print it fully or quickly and export it.
 * CRViewerType tells which kind of viewer CreateViewer returns.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Data;

namespace FormularModul
{
	/// <summary>
	/// A report kernel: loads stored forms, prepares them with data and parameters, prints,
	/// quick-prints and exports them (Kernel, KernelNET, KernelAx; KernelBase.CreateKernel).
	/// </summary>
	public interface IKernel
	{
		CRViewerType CRViewerType { get; }
		bool PreviewMode { get; set; }
		bool FaxLizenz { get; }
		string Warnings { get; }
		Fenvito.Mailing.MailMessage EmailHeader { get; set; }
		DateTime StartTick { get; set; }

		Control CreateViewer();
		string GetKeywordsInReport(ReportDocumentHolder RDH);
		bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, string Filename);
		/// <summary>
		/// CRToWin hands back printer settings through an out parameter. WinToCR comes in two
		/// forms, with and without such settings passed in.
		/// </summary>
		bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp);
		bool WinToCR(ReportDocumentHolder RDH);
		bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 pp);
		bool InitPrinterSettings(ReportDocumentHolder RDH);
		void SetParameter(bool bPrinting, ReportDocumentHolder RDH);
		void SetLogOnInfo(ref ReportDocumentHolder RDH, string user, string password);

		ReportDocumentHolder LoadFormular(int FormID, DateTime TimeStamp, int Version);
		/// <summary>
		/// This overload returns the stored timestamp through out, while the first one takes a
		/// timestamp and a version as input.
		/// </summary>
		ReportDocumentHolder LoadFormular(int FormID, out DateTime TimeStamp);
		ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int FormID);
		/// <summary>
		/// The table is passed by ref, so an implementation may replace the caller's reference.
		/// </summary>
		ReportDocumentHolder LoadFormularFromFile(ref FenvitoDataTable zdt, bool bNew, string filename, int FormID);
		ReportDocumentHolder LoadFormularFromDB(ref FenvitoDataTable zdt, int ID, bool resync);
		PRINTER_PARAMS2 LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick);
		bool LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick, out PRINTER_PARAMS2 PP);

		bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt,
			DataSet dataSet, SubreportDataSource[] subReportDataSources, ArrayList DocParams, string ReportName);
		/// <summary>
		/// The short StdPrint takes only a holder, page numbers and the fax flag. The long one also
		/// carries the form ID, the parameter string, the data sets and the database-login flags,
		/// as PrepareReport does.
		/// </summary>
		bool StdPrint(ReportDocumentHolder RDH, int MaxPage, int CurrPage, bool Fax);
		bool StdPrint(int FormID, string FormParam, ReportDocumentHolder RDH, int MaxPage, int CurrPage, ArrayList DocParams,
			bool DatenbankAnmeldung, bool KomplettesDataset, DataSet dataSet, SubreportDataSource[] subReportDataSources, bool Fax);
		bool QuickPrint(int FormID, string FormParam, ArrayList DocParams, bool DatenbankAnmeldung, bool KomplettesDataset,
			ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources, string ReportName);
	}
}
