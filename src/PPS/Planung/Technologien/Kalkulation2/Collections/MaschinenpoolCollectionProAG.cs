/*
 * Declares a class with only an empty parameterless constructor and no other members.
 */
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class MaschinenPoolCollectionProAG
	{
		public MaschinenPoolCollectionProAG()
		{
		}
	}
}
