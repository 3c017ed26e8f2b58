/*
 * Defines a fixed set of print options, each with a distinct power-of-two ID from 1 to 131072, so
 * that any selection of them fits into one int bit mask. The static fields are built through the
 * two-argument constructor, which passes autoAdd true to EnumWrapper, and GetByID and GetValues
 * pass this type to the matching base lookups. Implicit conversions let an option stand in for its
 * int ID and let any int, such as a combined mask, be wrapped back into an option.
 */
using WindowsControlLibrary;

namespace PPS.Fertigungsauftrag.Druckoptionen
{
	public class FADruckOptionen: EnumWrapper
	{
		/// <summary>
		/// Each ID is its own bit, so OR-ing IDs never mixes options: (int)FALangtext |
		/// (int)Arbeitsgang gives 1 | 16 = 17, and 17 &amp; 16 is non-zero to test for Arbeitsgang.
		/// </summary>
		public static readonly FADruckOptionen FALangtext = new FADruckOptionen(1, "FA-Langtext");
		public static readonly FADruckOptionen Bemerkungen = new FADruckOptionen(2, "Bemerkungen");
        public static readonly FADruckOptionen TechKurztext = new FADruckOptionen(4, "Tech-Kurztext");
		public static readonly FADruckOptionen Eingelagert = new FADruckOptionen(8, "Eingelagert");
		public static readonly FADruckOptionen Arbeitsgang = new FADruckOptionen(16, "Arbeitsgang");
		public static readonly FADruckOptionen AGLangtext = new FADruckOptionen(32, "AG-Langtet");
		public static readonly FADruckOptionen AGKurztext = new FADruckOptionen(64, "AG-Kurztext");
		public static readonly FADruckOptionen AGTA = new FADruckOptionen(128, "AG-TA");
		public static readonly FADruckOptionen AGTS = new FADruckOptionen(256, "AG-TS");		
		public static readonly FADruckOptionen BDEHistorie = new FADruckOptionen(512, "BDE-Historie");
        public static readonly FADruckOptionen BDESoll = new FADruckOptionen(1024, "BDE-Sollmenge");
        public static readonly FADruckOptionen BDEIst = new FADruckOptionen(2048, "BDE-Istmenge");
        public static readonly FADruckOptionen BDEDiff = new FADruckOptionen(4096, "BDE-Differenz");
        public static readonly FADruckOptionen BDEAuss = new FADruckOptionen(8192, "BDE-Ausschuss");
        public static readonly FADruckOptionen BDEMehr = new FADruckOptionen(16384, "BDE-Mehrarbeit");
        public static readonly FADruckOptionen BDENach = new FADruckOptionen(32768, "BDE-Nacharbeit");
		public static readonly FADruckOptionen AGgelöscht = new FADruckOptionen(65536, "gelöschter AG");
		public static readonly FADruckOptionen FLLohnschein = new FADruckOptionen(131072, "FL in Lohnschein");

		public FADruckOptionen(int ID, string bezeichnung):base(ID, bezeichnung, true){}
		public FADruckOptionen(int ID, string bezeichnung, bool autoAdd):base(ID, bezeichnung, autoAdd){}
		public static FADruckOptionen GetByID(int val)
		{
			return (FADruckOptionen)EnumWrapper.GetByID(typeof(FADruckOptionen), val);
		}
		public static FADruckOptionen[] GetValues()
		{
			return (FADruckOptionen[])EnumWrapper.GetValues(typeof(FADruckOptionen));
		}
		/// <summary>
		/// A null option converts to 0, which is a mask with no bits set.
		/// </summary>
		public static implicit operator int(FADruckOptionen tpo)
		{
			if(tpo != null) return tpo.ID;
			return 0;
		}
		/// <summary>
		/// Wraps any int, for example the mask 17, in a new instance labelled "combined" and built
		/// with autoAdd false. Every call returns a fresh object and never one of the static
		/// fields, even when the int equals one of their IDs.
		/// </summary>
		public static implicit operator FADruckOptionen(int ID)
		{
			return new FADruckOptionen(ID, "combined", false);
		}
	}
}
