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

		/// <summary>No time of the control centre lies after MAXDATE (UTC); times are capped there.</summary>
		public static readonly DateTime MAXDATE = new DateTime(3000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>The assignment kind of an area: the kinds share their numbers (LAGER 0, FREMDLEISTER 1, SPEDITION 2, production means 3 as a machine).</summary>
		public static LEFzuordnungTyp AblageTyp2ZuordnungTyp(LEFablageTyp typ)
		{
			return (LEFzuordnungTyp)(int)typ;
		}

		private System.Collections.Generic.List<DateTime> auszublendendeAKfehler = new System.Collections.Generic.List<DateTime>();

		/// <summary>The days (ascending) whose too-few-workers warning is hidden (LEFfehlerZuWenigAK.Auszublenden).</summary>
		public System.Collections.Generic.List<DateTime> AuszublendendeAKfehler
		{
			get { return auszublendendeAKfehler; }
			set { auszublendendeAKfehler = value; }
		}
	}
}
