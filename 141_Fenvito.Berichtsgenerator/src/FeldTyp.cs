using System.Collections;
using WindowsControlLibrary;

namespace Fenvito.Berichtsgenerator
{
	/// <summary>
	/// The kind of record an object reference points at (a customer, an article, ...), by its
	/// number; Kein is no object.
	/// </summary>
	public class FeldTyp : EnumWrapper
	{
		private static Hashtable table = new Hashtable();

		private FeldTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
			table[id] = this;
		}

		public static readonly FeldTyp Kein = new FeldTyp(0, "Kein");

		/// <summary>The kind with this number; a number not known yet is kept under its number.</summary>
		public static FeldTyp GetByID(int id)
		{
			lock (table)
				return (FeldTyp)table[id] ?? new FeldTyp(id, id.ToString());
		}
	}
}
