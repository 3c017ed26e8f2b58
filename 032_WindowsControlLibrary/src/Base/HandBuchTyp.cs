namespace WindowsControlLibrary.Base
{
	/// <summary>The manuals of the online help.</summary>
	public enum HandBuchTyp
	{
		Fenvito,
		WaWi,
		FiBu,
		Mehrfachmodule,
		Administratoren
	}
}
