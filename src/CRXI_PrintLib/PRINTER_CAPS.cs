namespace CRXI_PrintLib
{
	/// <summary>A printer page's resolution, physical size and unprintable offsets in device pixels.</summary>
	public struct PRINTER_CAPS
	{
		public int DpiX, DpiY, PhysWidth, PhysHeigth, PhysOffsX, PhysOffsY;
	}
}
