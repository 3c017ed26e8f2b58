/*
 * A fixed set of three status values built on EnumWrapper. GetValues and GetByID pass this type to
 * the base lookup and cast the result.
 */
using WindowsControlLibrary;

namespace PPS.Ressourcen
{
	public class SpezifikationStatus : EnumWrapper
	{		
		/// <summary>
		/// Private, so only this class can create instances.
		/// </summary>
		private SpezifikationStatus(int val, string bez) : base(val, bez){}

		public static SpezifikationStatus[] GetValues()
		{
			return (SpezifikationStatus[]) EnumWrapper.GetValues(typeof(SpezifikationStatus));
		}

		public static SpezifikationStatus GetByID(int val)
		{
			return (SpezifikationStatus) EnumWrapper.GetByID(typeof(SpezifikationStatus), val);
		}

		public static readonly SpezifikationStatus Gespann = new SpezifikationStatus(0, "Gespann");
		public static readonly SpezifikationStatus Team   = new SpezifikationStatus(1, "Team");
		public static readonly SpezifikationStatus Keines   = new SpezifikationStatus(2, "keines");
	}
}
