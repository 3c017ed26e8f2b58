namespace WindowsControlLibrary
{
	/// <summary>The unit's number of a value with unit, as a command parameter (its value goes by WertParameter); no value (null) is NULL.</summary>
	public class EinheitParameter : Parameter
	{
		public EinheitParameter(string name, WertEinheit we) : base(name, we == null ? null : (object)we.EinheitID)
		{
		}
	}
}
