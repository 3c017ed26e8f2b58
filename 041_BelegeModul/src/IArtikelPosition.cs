namespace BelegeModul
{
	/// <summary>A document position that holds an article.</summary>
	public interface IArtikelPosition
	{
	}
}
