/*
 * Defines a fixed set of status values, each pairing an integer ID with a display label, and looks
 * them up through the EnumWrapper base by type.
 */
using WindowsControlLibrary;
using System.Windows.Forms;

namespace Betriebskalender
{
	public class Status : EnumWrapper
	{
		/// <summary>
		/// Private, so the three static fields below are the only Status instances.
		/// </summary>
		private Status(int val, string bez) : base(val, bez) {}

		public static Status[] GetValues()
		{
			return (Status[])EnumWrapper.GetValues(typeof(Status));
		}

		public static Status GetByID(int val)
		{
			return (Status)EnumWrapper.GetByID(typeof(Status),val);
		}

		public static readonly Status Planung=new Status(0,"in Planung");
		public static readonly Status Gesperrt=new Status(1,"Gesperrt");
		public static readonly Status Aktiv=new Status(2,"Aktiv");
	}
}
