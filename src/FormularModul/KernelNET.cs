/*
 * Drives the Crystal Reports engine for KernelBase. It loads a form file into a ReportDocument
 * wrapped in a ReportDocumentHolder. It prepares the document with the event, data set, database
 * logon, subreport data and parameters. It copies print settings between PRINTER_PARAMS2 and the
 * document's PrintOptions in both directions, and it prints or exports the document. Each method
 * casts the holder's ReportDoc to ReportDocument and returns false, "" or nothing when that fails.
 * PrepareReport stores the parameter list in docParams, which PrintToPrinter reuses through
 * SetParameter, so PrepareReport must run before printing.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// The kernel of the .NET report viewer (registry "!CrystalViewer (A,N,S)" = "N", the default):
	/// KernelBase's loading, caching and printer settings on the engine's ReportDocument.
	/// </summary>
	public class KernelNET : KernelBase, IKernel
	{
		/// <summary>
		/// The FormParam list of the last PrepareReport call; SetParameter applies it to whatever
		/// document it is given, not only the one it was prepared with.
		/// </summary>
		private ArrayList docParams;

		internal KernelNET(Benutzerverwaltung.User user) : base(user, CRViewerType.dotNet)
		{
		}

		internal KernelNET(Benutzerverwaltung.User user, CRViewerType viewerType) : base(user, viewerType)
		{
		}

		public Control CreateViewer()
		{
			return new CrystalDecisions.Windows.Forms.CrystalReportViewer();
		}

		public string GetKeywordsInReport(ReportDocumentHolder RDH)
		{
			ReportDocument rpd = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			// A report without keywords yields "" rather than null.
			if (rpd == null || rpd.SummaryInfo.KeywordsInReport == null) return "";
			return rpd.SummaryInfo.KeywordsInReport;
		}

		public bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, string Filename)
		{
			ReportDocument rpt = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			if (rpt == null) return false;
			try
			{
				// ExportFormatType2 is cast by number onto the engine's ExportFormatType, so both
				// enums must keep the same values.
				rpt.ExportToDisk((ExportFormatType)Format, Filename);
				return true;
			}
			catch (Exception exc)
			{
				// Failures are reported through FenvitoEvents and turned into false, so callers
				// such as PrintToFile see no exception.
				FenvitoEvents.Notification(exc);
				return false;
			}
		}

		/// <summary>Reads printer, paper, orientation and duplex of the document into new settings.</summary>
		public bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp)
		{
			pp = null;
			ReportDocument rpt = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			if (rpt == null) return false;
			PrintOptions po = rpt.PrintOptions;
			// The printer's defaults come first; the document's orientation and duplex then
			// overwrite them, while paper size and source stay the printer's defaults.
			pp = new PRINTER_PARAMS2(Printers.GetPrinterSettings(po.PrinterName));
			pp.FormID = RDH.FormID;
			pp.Parameter = RDH.ParamName;
			pp.Querformat = po.PaperOrientation == PaperOrientation.Landscape;
			// PrinterDuplex.Default keeps the printer's own duplex; other values are cast by
			// number onto System.Drawing's Duplex.
			if (po.PrinterDuplex != PrinterDuplex.Default)
				pp.Dplx = (Duplex)po.PrinterDuplex;
			return true;
		}

		public override bool WinToCR(ReportDocumentHolder RDH)
		{
			// A holder whose PP is still null makes the overload below return false.
			return RDH != null && WinToCR(RDH, RDH.PP);
		}

		/// <summary>Hands printer, paper size and source, orientation and duplex to the document.</summary>
		public override bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 PP)
		{
			ReportDocument rpt = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			if (rpt == null || PP == null) return false;
			PrinterSettings ps = Printers.GetPrinterSettings(PP.Druckername);
			// An unknown or invalid printer leaves the document's print options untouched.
			if (ps == null || !ps.IsValid) return false;
			PrintOptions po = rpt.PrintOptions;
			po.PrinterName = PP.Druckername;
			po.PrinterDuplex = (PrinterDuplex)PP.Dplx;
			po.PaperOrientation = PP.Querformat ? PaperOrientation.Landscape : PaperOrientation.Portrait;
			// Paper size and source are looked up by name on the printer, and their Kind numbers
			// are cast onto the engine's enums.
			po.PaperSize = (CrystalDecisions.Shared.PaperSize)Printers.GetPaperSize(ps, PP.Papiername).Kind;
			po.PaperSource = (CrystalDecisions.Shared.PaperSource)Printers.GetPaperSource(ps, PP.Papierquelle).Kind;
			return true;
		}

		public bool InitPrinterSettings(ReportDocumentHolder RDH)
		{
			if (RDH == null) return false;
			// Settings are loaded only once per holder; later calls reuse RDH.PP, so changes made
			// to it are kept.
			if (RDH.PP == null)
				RDH.PP = LoadPrinterParams(RDH, false);
			return WinToCR(RDH);
		}

		/// <summary>Gives the report the values of the FormParam list the document was prepared with.</summary>
		public void SetParameter(bool bPrinting, ReportDocumentHolder RDH)
		{
			ReportDocument rpt = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			if (rpt == null || docParams == null) return;
			foreach (object o in docParams)
			{
				FormParam fp = o as FormParam;
				if (fp == null) continue;
				// When printing, a parameter's print_val replaces val if it is set; the preview
				// (bPrinting false) always shows val.
				rpt.SetParameterValue(fp.name, (bPrinting && fp.print_val != null) ? fp.print_val : fp.val);
			}
		}

		/// <summary>Applies the database logon to every table of the report and its subreports.</summary>
		public void SetLogOnInfo(ref ReportDocumentHolder RDH, string user, string password)
		{
			ReportDocument rpt = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			if (rpt == null) return;
			// All tables of the main report and of every subreport get the same server (the DSN
			// from BuildDSN), the database name from dbConn, and the given user and password.
			string dsn = BuildDSN();
			ArrayList docs = new ArrayList();
			docs.Add(rpt);
			// Subreports are collected first so that the loop below treats them like the main
			// report.
			foreach (ReportDocument sub in rpt.Subreports) docs.Add(sub);
			foreach (ReportDocument doc in docs)
			{
				foreach (Table t in doc.Database.Tables)
				{
					TableLogOnInfo li = t.LogOnInfo;
					li.ConnectionInfo.ServerName = dsn;
					li.ConnectionInfo.DatabaseName = dbConn.Database;
					li.ConnectionInfo.UserID = user;
					li.ConnectionInfo.Password = password;
					t.ApplyLogOnInfo(li);
				}
			}
		}

		public override ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int ID)
		{
			ReportDocument rpt = new ReportDocument();
			rpt.Load(FileName);
			return new ReportDocumentHolder(CRViewerType, rpt, FileName, ParamName, ID);
		}

		public override bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt,
			DataSet dataSet, SubreportDataSource[] subReportDataSources, ArrayList DocParams, string ReportName)
		{
			ReportDocument rpt = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			if (rpt == null) return false;
			// The handler runs first, so a subscriber sees the loaded document before any data,
			// logon or parameter is applied.
			if (ReportDocumentErzeugt != null)
			{
				ReportDocumentErzeugtEventArgs e = new ReportDocumentErzeugtEventArgs();
				e.RDH = RDH;
				ReportDocumentErzeugt(this, e);
			}
			if (dataSet != null)
				rpt.SetDataSource(dataSet);
			if (DatenbankAnmeldung)
				SetLogOnInfo(ref RDH, dbConn.User, dbConn.Password);
			if (subReportDataSources != null)
			{
				foreach (SubreportDataSource srds in subReportDataSources)
				{
					// A named source goes only to that subreport; an unnamed one goes to every
					// subreport. A later source in the array is applied after an earlier one for
					// the same subreport.
					if (!String.IsNullOrEmpty(srds.SubReport))
						rpt.OpenSubreport(srds.SubReport).SetDataSource(srds.DataSource);
					else
						foreach (ReportDocument sub in rpt.Subreports) sub.SetDataSource(srds.DataSource);
				}
			}
			// The list is kept for PrintToPrinter, which sets the parameters again with their
			// print values.
			docParams = DocParams;
			SetParameter(false, RDH);
			return true;
		}

		/// <summary>The printer code named by the report's text object "DruckerCode", or "".</summary>
		protected override string SearchControlCodes(ReportDocumentHolder RDH)
		{
			ReportDocument rpt = RDH == null ? null : RDH.ReportDoc as ReportDocument;
			if (rpt == null) return "";
			foreach (ReportObject ro in rpt.ReportDefinition.ReportObjects)
			{
				// The object name is matched case-insensitively and the text comes back
				// upper-cased; the first matching object wins.
				if (ro.Kind == ReportObjectKind.TextObject && ro.Name.ToUpper() == "DRUCKERCODE")
					return ((TextObject)ro).Text.ToUpper();
			}
			return "";
		}

		protected override void PrintToFile(ReportDocumentHolder RDH, string Filename)
		{
			// Printing to a file always writes PDF, whatever extension Filename has, and the
			// export's result is dropped.
			ExportToDisk(RDH, ExportFormatType2.PortableDocFormat, Filename);
		}

		protected override void PrintToPrinter(ReportDocumentHolder RDH)
		{
			ReportDocument rpt = RDH.ReportDoc as ReportDocument;
			// The holder's current settings and the parameters' print values are applied just
			// before printing. RDH.PP must be set (InitPrinterSettings), because copies, collation
			// and page range are read from it directly.
			WinToCR(RDH);
			SetParameter(true, RDH);
			rpt.PrintToPrinter(RDH.PP.Kopien, RDH.PP.Sortieren, RDH.PP.SeiteAnfang, RDH.PP.SeiteEnde);
		}
	}
}
