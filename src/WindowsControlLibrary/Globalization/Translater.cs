namespace WindowsControlLibrary.Globalization
{
	/// <summary>Translation of the library's texts into the user's language.</summary>
	public static class Translater
	{
		public static string Translate(string text)
		{
			return Fenvito.Globalization.Sprachtools.Translate(text);
		}
	}
}
