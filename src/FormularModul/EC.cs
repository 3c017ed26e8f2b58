namespace FormularModul
{
	/// <summary>Result of reading printer settings (KernelBase.LoadPrinterParams...).</summary>
	public enum EC
	{
		OK = 0,
		NO_DATA = 1,
		UNKNOWN_PRINTER = 2,
		UNKNOWN_ERROR = 3
	}
}
