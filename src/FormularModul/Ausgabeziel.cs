namespace FormularModul
{
	/// <summary>
	/// The output target of a print: the kind of business process it belongs to.
	/// </summary>
	public class Ausgabeziel
	{
		public enum Vorgangstypen
		{
			Sonstiges = 0
		}
	}
}
