/*
 * Keeps a document's article lines in the inherited BaseList, appending them and reading them back
 * by index as IArtikelPosition.
 */
using Fenvito.Base;

namespace BelegeModul
{
	/// <summary>The article positions of a document.</summary>
	public class ArtikelPositionsCollection : FenvitoBaseCollection
	{
		public IArtikelPosition this[int index]
		{
			get { return (IArtikelPosition)BaseList[index]; }
		}

		public void Add(IArtikelPosition position)
		{
			BaseList.Add(position);
		}
	}
}
