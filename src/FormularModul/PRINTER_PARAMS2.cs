using System;
using System.Drawing.Printing;

namespace FormularModul
{
	/// <summary>
	/// Print settings of one form output, as PRINTER_PARAMS, together with the printer's settings
	/// object they were read from (PrtSet). Clone copies the values; PrtSet is shared.
	/// </summary>
	public class PRINTER_PARAMS2 : ICloneable
	{
		public bool Querformat, Benutzerdef, Dateidruck, Schnelldruck;
		public Duplex Dplx = Duplex.Simplex;
		public string Druckername, Papiername, Papierquelle, Parameter;
		public int FormID, RandOben = 100, RandUnten = 100, RandLinks = 100, RandRechts = 100;
		public int SeiteAnfang, SeiteEnde;
		public bool Sortieren = true;
		public short Kopien = 1;
		public PrinterSettings PrtSet;

		public PRINTER_PARAMS2()
		{
			Druckername = "";
			Papiername = "";
			Papierquelle = "";
		}

		/// <summary>Takes printer, paper, orientation, duplex and margins from the printer's defaults.</summary>
		public PRINTER_PARAMS2(PrinterSettings ps) : this()
		{
			PrtSet = ps;
			try
			{
				Druckername = ps.PrinterName;
				PageSettings PS = ps.DefaultPageSettings;
				Papierquelle = PS.PaperSource.SourceName;
				Papiername = PS.PaperSize.PaperName;
				Querformat = PS.Landscape;
				Dplx = ps.Duplex;
				Margins M = PS.Margins;
				RandOben = M.Top;
				RandLinks = M.Left;
				RandRechts = M.Right;
				RandUnten = M.Bottom;
			}
			catch (InvalidPrinterException ex)
			{
				Druckername = "";
				Papiername = "";
				Papierquelle = "";
				System.Diagnostics.Trace.WriteLine(ex.Message, "FormularModul::PRINTER_PARAMS2");
			}
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
