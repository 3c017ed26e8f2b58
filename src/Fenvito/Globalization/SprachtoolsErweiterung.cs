namespace Fenvito.Globalization
{
	/// <summary>Sprachtools.Translate called on the text itself.</summary>
	public static class SprachtoolsErweiterung
	{
		public static string Translate(this string text, params object[] args)
		{
			return Sprachtools.Translate(text, args);
		}
	}
}
