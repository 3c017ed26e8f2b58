using System.Collections;

namespace Fenvito.Base
{
	/// <summary>Base of the program's typed lists: the subclasses add and remove their own element type.</summary>
	public class FenvitoBaseCollection : IEnumerable
	{
		protected ArrayList BaseList = new ArrayList();

		public int Count
		{
			get { return BaseList.Count; }
		}

		public virtual IEnumerator GetEnumerator()
		{
			return BaseList.GetEnumerator();
		}
	}
}
