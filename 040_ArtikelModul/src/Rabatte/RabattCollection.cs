using System.Collections;

namespace ArtikelModul.Rabatte
{
	/// <summary>The price breaks and discounts of an article, one Rabatt a row of rabatte.</summary>
	public class RabattCollection
	{
		private readonly ArrayList rabatte = new ArrayList();

		public RabattCollection()
		{
		}

		/// <summary>Takes a new discount into the collection (its constructor calls this).</summary>
		internal void Hinzufügen(Rabatt rabatt)
		{
			rabatte.Add(rabatt);
		}

		public Rabatt[] Rabatte
		{
			get { return (Rabatt[])rabatte.ToArray(typeof(Rabatt)); }
		}
	}
}
