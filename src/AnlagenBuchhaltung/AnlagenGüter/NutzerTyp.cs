/*
 * Defines four user kinds as readonly EnumWrapper values with IDs 0 to 3: staff, external staff,
 * business partners and system users. GetValues and GetByID query EnumWrapper with this type and
 * cast the result back to NutzerTyp.
 */
using WindowsControlLibrary;

namespace AnlagenBuchhaltung.AnlagenGüter
{
	public class NutzerTyp : EnumWrapper
	{
		public NutzerTyp(int val, string bez)
			: base(val, bez)
		{
		}		

		#region Vorgegebene Werte
		public static readonly NutzerTyp Personal = new NutzerTyp(0, "Personal");
		public static readonly NutzerTyp Fremdpersonal = new NutzerTyp(1, "Fremdpersonal");
		public static readonly NutzerTyp Geschäftspartner = new NutzerTyp(2, "Geschäftspartner");
		public static readonly NutzerTyp Benutzer = new NutzerTyp(3, "Benutzer");
		#endregion
		#region Instanziierungen

		public static NutzerTyp[] GetValues()
		{
			return (NutzerTyp[]) EnumWrapper.GetValues(typeof (NutzerTyp));
		}

		public static NutzerTyp GetByID(int val)
		{
			return (NutzerTyp) EnumWrapper.GetByID(typeof (NutzerTyp), val);
		}
		#endregion
	}
}
