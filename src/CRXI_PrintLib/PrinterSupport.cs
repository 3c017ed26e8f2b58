/*
 * Wraps Windows printing APIs. It declares winspool.drv spooler functions and their structures for
 * sending raw data to a printer, and reads device metrics through gdi32 GetDeviceCaps.
 * GetPrinterCaps reads resolution and physical page metrics from the device context of a page
 * being printed. GetAvailablePrinters filters the installed printers down to the ones listed in a
 * command set's printer assignment.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace CRXI_PrintLib
{
	public class PrinterSupport
	{
		#region DLL-Import

		// from winspool.drv:

		[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Unicode)]
		public struct DOC_INFO_1 {
			/// <summary>
			/// Unicode strings to match the CharSet of StartDocPrinter. pDataType names the spooler
			/// data type, for example "RAW" for bytes sent unchanged.
			/// </summary>
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pDocName;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pOutputFile;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pDataType;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PRINTER_DEFAULTS {
			/// <summary>
			/// Each member is a 32-bit int, so pointers can only be passed as integer values here.
			/// </summary>
			public int pDatatype;
			public int pDevMode;
			public int DesiredAccess;
		}

		/// <summary>
		/// This overload takes pDefaults as an int, so 0 passes a null pointer and the printer
		/// opens with default access; the overload below passes a filled PRINTER_DEFAULTS.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="OpenPrinter",SetLastError=true,CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool OpenPrinter([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string szPrinter, out System.IntPtr hPrinter, int pDefaults);

		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="OpenPrinter",SetLastError=true,CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		static extern bool OpenPrinter([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string szPrinter, out System.IntPtr hPrinter, ref PrinterSupport.PRINTER_DEFAULTS pDefaults);

		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="ClosePrinter",SetLastError=true,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool ClosePrinter(System.IntPtr hPrinter);

		/// <summary>
		/// With dwBuf 0 the call fails but reports the required buffer size in dwNeeded, so callers
		/// allocate that size and call again.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="GetPrinter",SetLastError=true,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool GetPrinter(System.IntPtr hPrinter, int dwLevel, System.IntPtr pPrinter, int dwBuf, out int dwNeeded);

		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="StartDocPrinter",SetLastError=true,CharSet=System.Runtime.InteropServices.CharSet.Unicode, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern uint StartDocPrinter(System.IntPtr hPrinter, int level, ref PrinterSupport.DOC_INFO_1 pDocInfo);

		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="EndDocPrinter",SetLastError=true,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool EndDocPrinter(System.IntPtr hPrinter );

		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="StartPagePrinter",SetLastError=true,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool StartPagePrinter(System.IntPtr hPrinter );

		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="EndPagePrinter",SetLastError=true,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool EndPagePrinter(System.IntPtr hPrinter );

		/// <summary>
		/// pBytes must point to unmanaged or pinned memory holding dwCount bytes; dwWritten reports
		/// how many the spooler accepted.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="WritePrinter",SetLastError=true,CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool WritePrinter(System.IntPtr hPrinter, System.IntPtr pBytes, int dwCount, out int dwWritten );

		[System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint="AbortPrinter",SetLastError=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		internal static extern bool AbortPrinter(System.IntPtr hPrinter );


		// from gdi32.dll:

		private const int LOGPIXELSX		= 88;
		private const int LOGPIXELSY		= 90;
		/// <summary>
		/// These indices return the full sheet size and the unprintable left and top margins in
		/// device pixels, independent of the Graphics page unit.
		/// </summary>
		private const int PHYSICALWIDTH		= 110;
		private const int PHYSICALHEIGHT	= 111;
		private const int PHYSICALOFFSETX	= 112;
		private const int PHYSICALOFFSETY	= 113;

		[System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
		private static extern int GetDeviceCaps(System.IntPtr hdc, int capindex);

		#endregion  

		/// <summary>
		/// Takes the HDC from the page's Graphics and queries it directly, so the values describe
		/// the actual output device. PhysHeigth is the struct's own spelling.
		/// </summary>
		public static PRINTER_CAPS GetPrinterCaps(PrintPageEventArgs e)
		{
			IntPtr pref = System.IntPtr.Zero;
			PRINTER_CAPS pc = new PRINTER_CAPS();
			try {
				pref		= e.Graphics.GetHdc();
				pc.DpiX		= GetDeviceCaps(pref, LOGPIXELSX);
				pc.DpiY		= GetDeviceCaps(pref, LOGPIXELSY);
				pc.PhysWidth	= GetDeviceCaps(pref, PHYSICALWIDTH );
				pc.PhysHeigth	= GetDeviceCaps(pref, PHYSICALHEIGHT);
				pc.PhysOffsX	= GetDeviceCaps(pref, PHYSICALOFFSETX );
				pc.PhysOffsY	= GetDeviceCaps(pref, PHYSICALOFFSETY);
			} finally {
				// Graphics cannot be used while its HDC is checked out, so the HDC is released
				// even if a query throws; Zero means GetHdc never succeeded.
				if(!pref.Equals(System.IntPtr.Zero)) e.Graphics.ReleaseHdc(pref);
			}
			return pc;
		}

		/// <summary>
		/// Returns, in the order Windows lists them, the installed printer names that occur in
		/// cc.AsgPrinter. Printers that are assigned but not installed are dropped, and an empty
		/// assignment returns an empty list.
		/// </summary>
		public static ArrayList GetAvailablePrinters(CC cc)
		{
			string AsgPrinter = cc.AsgPrinter;
			// One printer name per '\n'-separated line. Matching is exact and case-sensitive, so a
			// line ending in '\r' or a space matches no printer.
			string[] sAsgPrinter = AsgPrinter.Split(new char[] {'\n'});
			ArrayList rt = new ArrayList();
			ArrayList Ap = new ArrayList(sAsgPrinter);
			foreach (string sPrinter in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
			{
				if (Ap.Contains(sPrinter)) {
					rt.Add(sPrinter);
				}
			}
			return rt;
		}
	}
}
