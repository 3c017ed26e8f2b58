/*
 * Defines a closed set of attachment status values on EnumWrapper, each pairing an integer ID with
 * a display label; the private constructor makes the static fields the only instances, and both
 * lookups cast base class results to this type.
 */
namespace ProjektModul.Aufgaben
{
	using WindowsControlLibrary;

	public class AufgabenAnhangStatus : EnumWrapper
	{
		/// <summary>
		/// The value named Neu shows the label "Offen"; the IDs used are 0 and 2 to 6, so ID 1
		/// belongs to none of these fields.
		/// </summary>
		public static readonly AufgabenAnhangStatus Neu = new AufgabenAnhangStatus(0, "Offen");
		public static readonly AufgabenAnhangStatus InBearbeitung = new AufgabenAnhangStatus(2, "In Bearbeitung");
		public static readonly AufgabenAnhangStatus Unterbrochen = new AufgabenAnhangStatus(3, "Unterbrochen");
		public static readonly AufgabenAnhangStatus Prüfungsphase = new AufgabenAnhangStatus(4, "Prüfungsphase");
		public static readonly AufgabenAnhangStatus Abgebrochen = new AufgabenAnhangStatus(5, "Abgebrochen");
		public static readonly AufgabenAnhangStatus Abgeschlossen = new AufgabenAnhangStatus(6, "Abgeschlossen");

		private AufgabenAnhangStatus(int val, string bez) : base(val, bez)
		{
		}

		public new static AufgabenAnhangStatus[] GetValues()
		{
			return (AufgabenAnhangStatus[])EnumWrapper.GetValues(typeof(AufgabenAnhangStatus));
		}

		public static new AufgabenAnhangStatus GetByID(int val)
		{
			return (AufgabenAnhangStatus)EnumWrapper.GetByID(typeof(AufgabenAnhangStatus), val);
		}
	}
}
