using System;
using GeschäftspartnerModul;

namespace LieferantenModul
{
	/// <summary>
	/// A supplier: a business partner (table kunden) loaded by its key.
	/// </summary>
	public class Lieferant : Geschäftspartner
	{
		public Lieferant(int id) : base(id)
		{
		}
	}
}
