namespace WindowsControlLibrary.Interface
{
	/// <summary>The program's module libraries, from which ObjectSupport loads classes.</summary>
	public enum Dlls
	{
		TextModul
	}
}
