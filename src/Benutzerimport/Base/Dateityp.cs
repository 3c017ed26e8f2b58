namespace Benutzerimport.Base
{
	/// <summary>
	/// The kind of transfer file of a script (column aDateityp of skripte).
	/// </summary>
	public enum Dateityp
	{
		NONE = 0,
		TEXT
	}
}
