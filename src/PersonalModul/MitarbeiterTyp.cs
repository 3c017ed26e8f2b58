using WindowsControlLibrary;

namespace PersonalModul{
	/// <summary>
	/// Enum-like type built on EnumWrapper. Values are looked up through reflection over the typeof
	/// passed in.
	/// </summary>
	public class MitarbeiterTyp : EnumWrapper{
		// ACHTUNG: Die IDs sind in der Fenvito-Datenbank gespeichert,
		// und dürfen daher nicht mehr geändert werden!!!
		public static MitarbeiterTyp Personal = new MitarbeiterTyp(0, "Personal");
		public static MitarbeiterTyp Fremdpersonal = new MitarbeiterTyp(1, "Fremdpersonal");

		public MitarbeiterTyp(int val, string bez) : base(val, bez) {
		}
		
		/// <summary>
		/// Hides the base methods so callers get typed arrays and values without casting.
		/// </summary>
		new public static MitarbeiterTyp[] GetValues(){
			return (MitarbeiterTyp[]) EnumWrapper.GetValues(typeof(MitarbeiterTyp));
		}
		
		new public static MitarbeiterTyp GetByID(int val){
			return (MitarbeiterTyp) EnumWrapper.GetByID(typeof(MitarbeiterTyp), val);
		}
	}
}
