using Fenvito.Globalization;

namespace PIMModul
{
	/// <summary>Settings of the appointment lists.</summary>
	public static class TerminEinstellung
	{
		/// <summary>What the time column shows for an appointment without a time.</summary>
		public static string OhneUhrzeitString
		{
			get { return Sprachtools.Translate("ganztägig"); }
		}
	}
}
