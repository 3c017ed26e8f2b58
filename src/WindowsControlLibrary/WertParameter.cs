namespace WindowsControlLibrary
{
	/// <summary>The value of a value with unit, as a command parameter (its unit goes by EinheitParameter); no value (null) is NULL.</summary>
	public class WertParameter : Parameter
	{
		public WertParameter(string name, WertEinheit we) : base(name, we == null ? null : (object)we.Wert)
		{
		}
	}
}
