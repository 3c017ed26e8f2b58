/*
 * Holds the settings for one print job: printer, paper, orientation, duplex, margins, page range,
 * copies and flags. It is built either empty, with blank printer and paper names, or from a
 * PrinterSettings' default page settings, and Clone copies it field by field.
 */
using System;
using System.Drawing.Printing;

namespace FormularModul {
	public class PRINTER_PARAMS : ICloneable {
		public bool Querformat, Benutzerdef, Dateidruck, Schnelldruck;
		public Duplex Dplx = Duplex.Simplex;
		public string Druckername, Papiername, Papierquelle, Parameter;
		/// <summary>
		/// Margins default to 100, matching the hundredths of an inch used by the Margins values
		/// that the second constructor copies in.
		/// </summary>
		public int FormID, RandOben=100, RandUnten=100, RandLinks=100, RandRechts=100;
		public int SeiteAnfang, SeiteEnde;
		public bool Sortieren=true;
		public short Kopien=1;
		public PRINTER_PARAMS() {
			Druckername = "";
			Papiername  = "";
			Papierquelle ="";
		}

		public PRINTER_PARAMS(PrinterSettings ps) {
			try {
				Druckername = ps.PrinterName;
				System.Drawing.Printing.PageSettings PS =ps.DefaultPageSettings;
				Papierquelle= PS.PaperSource.SourceName;
				Papiername = PS.PaperSize.PaperName;
				Querformat = PS.Landscape;
				System.Drawing.Printing.Margins M = PS.Margins;
				RandOben = M.Top;
				RandLinks= M.Left;
				RandRechts=M.Right;
				RandUnten= M.Bottom;
			} catch (InvalidPrinterException ex) {
				// An invalid printer may be detected after some fields were already assigned, so
				// the three names are reset to empty; other fields keep whatever they held.
				Druckername = "";
				Papiername  = "";
				Papierquelle ="";
				System.Diagnostics.Trace.WriteLine(ex.Message, "FormularModul::PRINTER_PARAMS");
			}
		}

		public object Clone() {
			// Every field is assigned below, and strings are immutable, so changes to the copy
			// never reach the original.
			PRINTER_PARAMS P = new PRINTER_PARAMS();
			P.Dplx = this.Dplx;
			P.FormID = this.FormID;
			P.Kopien = this.Kopien;
			P.Dateidruck = this.Dateidruck;
			P.Querformat = this.Querformat;
			P.Papiername = this.Papiername;
			P.Benutzerdef = this.Benutzerdef;
			P.Druckername = this.Druckername;
			P.Papierquelle = this.Papierquelle;
			P.Parameter = this.Parameter;
			P.RandOben = this.RandOben;
			P.RandUnten = this.RandUnten;
			P.RandLinks = this.RandLinks;
			P.RandRechts = this.RandRechts;
			P.SeiteAnfang = SeiteAnfang;
			P.SeiteEnde = SeiteEnde;
			P.Sortieren = this.Sortieren;
			P.Schnelldruck = this.Schnelldruck;
			return P;
		}

	}
}
