namespace EinkaufsModul
{
	/// <summary>A purchase document (table einkaufbeleg).</summary>
	public class EinkaufsBeleg
	{
	}
}
