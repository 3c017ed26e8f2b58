using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace FormularModul
{
	/// <summary>
	/// The installed printers as Printers, for the PRINTER_PARAMS2 settings of the kernels.
	/// </summary>
	public class Printers2
	{
		/// <summary>The system's default printer ("" with none installed).</summary>
		public static string StandardPrinterName
		{
			get { return Printers.DefaultPrinter; }
		}

		/// <summary>The defaults of an installed printer; null for a name that is not installed.</summary>
		public static PRINTER_PARAMS2 GetPrinterParams(string Name)
		{
			if (String.IsNullOrEmpty(Name))
				return null;
			bool installed = false;
			foreach (string s in PrinterSettings.InstalledPrinters)
				if (s == Name) installed = true;
			if (!installed)
				return null;
			PrinterSettings ps = Printers.GetPrinterSettings(Name);
			return ps == null ? null : new PRINTER_PARAMS2(ps);
		}

		public static PrinterSettings GetPrinterSettings(string Name)
		{
			return Printers.GetPrinterSettings(Name);
		}

		public static bool SetPrinterSettings(string Name, PrinterSettings ps)
		{
			return Printers.SetPrinterSettings(Name, ps);
		}

		public static void Fill_PrinterName(ComboBox cb, string Value)
		{
			Printers.Fill_PrinterName(cb, Value);
		}

		/// <summary>Lists the paper sizes of the settings' printer and selects the one named there.</summary>
		public static void Fill_PaperSize(PRINTER_PARAMS2 pp, ComboBox cb)
		{
			PrinterSettings ps = pp.PrtSet ?? Printers.GetPrinterSettings(pp.Druckername);
			cb.Text = pp.Papiername;
			Printers.Fill_PaperSize(ps, cb);
		}

		/// <summary>Lists the paper sources of the settings' printer and selects the one named there.</summary>
		public static void Fill_PaperSource(PRINTER_PARAMS2 pp, ComboBox cb)
		{
			PrinterSettings ps = pp.PrtSet ?? Printers.GetPrinterSettings(pp.Druckername);
			cb.Text = pp.Papierquelle;
			Printers.Fill_PaperSource(ps, cb);
		}

		public static PaperSize GetPaperSize(PrinterSettings ps, string PaperSizeName)
		{
			return Printers.GetPaperSize(ps, PaperSizeName);
		}

		public static PaperSource GetPaperSource(PrinterSettings ps, string PaperSourceName)
		{
			return Printers.GetPaperSource(ps, PaperSourceName);
		}
	}
}
