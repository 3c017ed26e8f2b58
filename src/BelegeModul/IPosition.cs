namespace BelegeModul
{
	/// <summary>Any position of a document (article lines are IArtikelPosition).</summary>
	public interface IPosition
	{
		IBeleg Beleg { get; }
		/// <summary>The position's key.</summary>
		int ID { get; }
		/// <summary>Article, text, ... line.</summary>
		PositionsTyp PositionsTyp { get; }
		void Save();
	}
}
