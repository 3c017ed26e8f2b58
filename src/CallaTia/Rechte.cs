using System;
using System.Windows.Forms;

namespace CallaTia
{
	/// <summary>A user's administrative rights.</summary>
	public class Rechte
	{
		private readonly Access rechte;

		public Rechte(Access rechte)
		{
			this.rechte = rechte;
		}

		public bool Permission(Access access)
		{
			return (rechte & access) == access;
		}

		/// <summary>Tells the user that his rights do not allow what he tried.</summary>
		public static void SecurityMsgBox(string text)
		{
			MessageBox.Show(text, " Keine Berechtigung", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
	}
}
