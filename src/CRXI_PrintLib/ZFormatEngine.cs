using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CRXI_PrintLib
{
	/// <summary>
	/// Prints a report on a dot-matrix printer with its control codes: the report's text object
	/// "DruckerCode" names the code set (EngineCode, a Steuerbefehle entry); its text objects are
	/// sent as plain text, placed with the set's move commands, straight to the printer (winspool).
	/// </summary>
	public class ZFormatEngine
	{
		private readonly ReportDocument report;
		private readonly string engineCode;
		private readonly CC processor;

		public ZFormatEngine(object report)
		{
			this.report = report as ReportDocument;
			if (this.report == null) return;
			foreach (ReportObject ro in this.report.ReportDefinition.ReportObjects)
			{
				if (ro.Kind == ReportObjectKind.TextObject && ro.Name.ToUpper() == "DRUCKERCODE")
					engineCode = ((TextObject)ro).Text.Trim();
			}
			if (String.IsNullOrEmpty(engineCode)) return;
			try
			{
				processor = new CC_Custom(engineCode, true);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message, "ZFormatEngine");
			}
		}

		public string EngineCode { get { return engineCode; } }

		/// <summary>The code set, or null when none fits EngineCode.</summary>
		public CC Processor { get { return processor; } }

		/// <summary>The bytes of one copy: prolog, the text objects from top to bottom, epilog and form feed.</summary>
		public byte[] Format()
		{
			List<TextObject> texts = new List<TextObject>();
			foreach (ReportObject ro in report.ReportDefinition.ReportObjects)
			{
				TextObject to = ro as TextObject;
				if (to != null && to.Name.ToUpper() != "DRUCKERCODE" && !to.ObjectFormat.EnableSuppress)
					texts.Add(to);
			}
			texts.Sort(delegate(TextObject a, TextObject b) { return a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left); });

			Encoding enc = Encoding.GetEncoding(processor.CP850 ? 850 : 28591);
			MemoryStream ms = new MemoryStream();
			Write(ms, CC.Bytes(processor.Prolog));
			int y = 0;
			foreach (TextObject to in texts)
			{
				// Report positions are in twips (1/1440 inch).
				int ty = to.Top * processor.DpiY / 1440 + processor.OffsetY;
				if (ty > y)
				{
					ms.WriteByte(13);
					Write(ms, processor.MoveRel_Y(ty - y));
					y = ty;
				}
				Write(ms, processor.MoveAbs_X(to.Left * processor.DpiX / 1440 + processor.OffsetX));
				Write(ms, enc.GetBytes(to.Text ?? ""));
			}
			ms.WriteByte(13);
			Write(ms, CC.Bytes(processor.Epilog));
			ms.WriteByte(12);
			return ms.ToArray();
		}

		private static void Write(Stream s, byte[] b)
		{
			s.Write(b, 0, b.Length);
		}

		/// <summary>Sends the copies raw to the report's printer. The page range is not used: a copy is one page.</summary>
		public void PrintToPrinter(int copies, bool collate, int startPage, int endPage)
		{
			byte[] data = Format();
			IntPtr hPrinter;
			if (!PrinterSupport.OpenPrinter(report.PrintOptions.PrinterName, out hPrinter, 0))
				throw new ApplicationException("Der Drucker '" + report.PrintOptions.PrinterName + "' kann nicht geöffnet werden.");
			IntPtr p = Marshal.AllocHGlobal(data.Length);
			try
			{
				Marshal.Copy(data, 0, p, data.Length);
				PrinterSupport.DOC_INFO_1 di = new PrinterSupport.DOC_INFO_1();
				di.pDocName = report.Name;
				di.pDataType = "RAW";
				PrinterSupport.StartDocPrinter(hPrinter, 1, ref di);
				for (int i = 0; i < Math.Max(1, copies); i++)
				{
					int written;
					PrinterSupport.StartPagePrinter(hPrinter);
					PrinterSupport.WritePrinter(hPrinter, p, data.Length, out written);
					PrinterSupport.EndPagePrinter(hPrinter);
				}
				PrinterSupport.EndDocPrinter(hPrinter);
			}
			finally
			{
				Marshal.FreeHGlobal(p);
				PrinterSupport.ClosePrinter(hPrinter);
			}
		}
	}
}
