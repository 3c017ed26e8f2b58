namespace WindowsControlLibrary
{
	/// <summary>The kind of quantity a unit measures; units convert only within one kind.</summary>
	public class EinheitKategorie : EnumWrapper
	{
		public EinheitKategorie(int val, string bez) : base(val, bez) { }
	}
}
