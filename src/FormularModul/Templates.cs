namespace FormularModul
{
	/// <summary>
	/// The kinds of print templates: what a template holds and its form.
	/// </summary>
	public class Templates
	{
		public enum Kontentyp
		{
			Bericht = 1
		}

		public enum Formtyp
		{
			Liste = 1
		}
	}
}
