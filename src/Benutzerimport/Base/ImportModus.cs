namespace Benutzerimport.Base
{
	/// <summary>
	/// Which scripts a profile loads: all (NONE, Optional), only customer scripts
	/// (STANDARDIMPORT) or only table imports (PROFILIMPORT).
	/// </summary>
	public enum ImportModus
	{
		NONE = 0,
		STANDARDIMPORT,
		PROFILIMPORT,
		Optional
	}
}
