using System;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// The manual control centre's bounds: MINDATE marks a time (UTC) not set yet, and no time of
	/// the control centre lies before it.
	/// </summary>
	public class LeitstandEF
	{
		public static readonly DateTime MINDATE = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private System.Collections.Generic.List<DateTime> auszublendendeAKfehler = new System.Collections.Generic.List<DateTime>();

		/// <summary>The days (ascending) whose too-few-workers warning is hidden (LEFfehlerZuWenigAK.Auszublenden).</summary>
		public System.Collections.Generic.List<DateTime> AuszublendendeAKfehler
		{
			get { return auszublendendeAKfehler; }
			set { auszublendendeAKfehler = value; }
		}
	}
}
