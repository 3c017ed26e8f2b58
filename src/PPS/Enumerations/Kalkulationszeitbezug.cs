/*
 * Defines three fixed Kalkulationszeitbezug instances, Vorkalkulation (0), Zwischenkalkulation (1)
 * and Nachkalkulation (2), as an enum-like class whose typed GetValues and GetByID pass this type
 * to EnumWrapper and cast the result back.
 */
using WindowsControlLibrary;

namespace PPS.Enumerations
{
    public class Kalkulationszeitbezug:EnumWrapper
	{
		public static readonly Kalkulationszeitbezug Vorkalkulation=new Kalkulationszeitbezug(0,"Vorkalkulation");
        public static readonly Kalkulationszeitbezug Zwischenkalkulation = new Kalkulationszeitbezug(1, "Zwischenkalkulation");
        public static readonly Kalkulationszeitbezug Nachkalkulation = new Kalkulationszeitbezug(2, "Nachkalkulation");
        
        public Kalkulationszeitbezug(int val,string bez):base(val,bez){}

		public static new Kalkulationszeitbezug[] GetValues()
		{return (Kalkulationszeitbezug[])EnumWrapper.GetValues(typeof(Kalkulationszeitbezug));}

		public static Kalkulationszeitbezug GetByID(int val)
		{return (Kalkulationszeitbezug)EnumWrapper.GetByID(typeof(Kalkulationszeitbezug),val);}
    }
}
