using System;
using System.Windows.Forms;

namespace Mandanten
{
	/// <summary>
	/// The Fenvito setup form; here only the check its callers use.
	/// </summary>
	public class FenvitoEinrichtungFormular : Form
	{
		/// <summary>
		/// Whether the ActiveX report viewer of Crystal Reports is registered on this machine.
		/// </summary>
		public static bool CheckAxCrystal()
		{
			try
			{
				return Type.GetTypeFromProgID("CrystalReports115.ActiveXReportViewer.1") != null;
			}
			catch
			{
				return false;
			}
		}
	}
}
