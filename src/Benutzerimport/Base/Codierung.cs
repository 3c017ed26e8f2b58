namespace Benutzerimport.Base
{
	/// <summary>
	/// The character encoding of a transfer file (column aCodierung of skripte); NONE = not
	/// chosen yet.
	/// </summary>
	public enum Codierung
	{
		NONE = 0,
		ANSI,
		ASCII,
		UTF8,
		UNICODE
	}
}
