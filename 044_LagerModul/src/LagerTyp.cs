namespace LagerModul
{
	/// <summary>Kind of a store: a normal one or the store of the material customers supply.</summary>
	public enum LagerTyp
	{
		Normal,
		Kundenbeistelllager
	}
}
