using Benutzerverwaltung;
using BelegeModul;

namespace VerkaufsModul
{
	/// <summary>A sales document (order, invoice …) of the given type.</summary>
	public class VerkaufsBeleg
	{
		private readonly User user;
		private readonly BelegTyp belegTyp;

		public VerkaufsBeleg(User user, BelegTyp belegTyp)
		{
			this.user = user;
			this.belegTyp = belegTyp;
		}
	}
}
