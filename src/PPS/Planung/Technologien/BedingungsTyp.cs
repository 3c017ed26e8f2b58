/*
 * Defines the condition types as fixed instances, id 1 for Gleichzeitig and id 2 for
 * ProzentFertig. The private constructor allows no others, and GetByID turns a stored id back into
 * the matching instance through EnumWrapper.
 */
namespace PPS.Planung.Technologien {
	using Benutzerverwaltung;
	using WindowsControlLibrary;

	public class BedingungsTyp : EnumWrapper {
		#region staticvariables
			public static BedingungsTyp		Gleichzeitig	= new BedingungsTyp(1, "gleichzeitig");
			public static BedingungsTyp		ProzentFertig	= new BedingungsTyp(2, " % fertig");
		#endregion

		#region constructors
			private BedingungsTyp (int val, string bez) : base(val, bez) {
			}
		#endregion

		#region static methods
			public static BedingungsTyp[] GetValues() {
				return (BedingungsTyp[])EnumWrapper.GetValues(typeof(BedingungsTyp));
			}

			public static BedingungsTyp GetByID(int val) {
				return (BedingungsTyp)EnumWrapper.GetByID(typeof(BedingungsTyp), val);
			}
		#endregion
	}
}
