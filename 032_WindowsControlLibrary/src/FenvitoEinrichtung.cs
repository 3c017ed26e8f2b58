using System;

namespace WindowsControlLibrary
{
	/// <summary>The program-wide settings.</summary>
	public class FenvitoEinrichtung
	{
		private static readonly FenvitoEinrichtung einrichtung = new FenvitoEinrichtung();

		/// <summary>Decimal places of unit prices.</summary>
		public int EinzelpreiseNKS = 2;

		/// <summary>The remote-support program started from the help menu.</summary>
		public string FernsteuerungsExecutable = "";

		public static FenvitoEinrichtung GetEinrichtung()
		{
			return einrichtung;
		}
	}
}
