namespace BelegeModul
{
	/// <summary>Any position of a document (article lines are IArtikelPosition).</summary>
	public interface IPosition
	{
		IBeleg Beleg { get; }
		void Save();
	}
}
