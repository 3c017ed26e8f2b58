using System;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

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

		/// <summary>Pixels the mouse moves with the button down before a drag starts.</summary>
		public const int DRAGPIXEL = 4;

		/// <summary>The longest time range (years) the control centre shows at once.</summary>
		public const int MAXYEARS = 2;

		private DateTime anzeigeVonLokal = DateTime.MinValue;
		private DateTime anzeigeBisLokal = DateTime.MinValue;

		public LeitstandEF()
		{
		}

		/// <summary>The control centre over the shown range; the hidden too-few-workers days of the range are read.</summary>
		public LeitstandEF(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal)
		{
			SetAnzeigeStartUndEnde(anzeigeVonLokal, anzeigeBisLokal);
		}

		/// <summary>Sets the shown range and reads its hidden too-few-workers days again.</summary>
		public void SetAnzeigeStartUndEnde(DateTime anzeigeVonLokal, DateTime anzeigeBisLokal)
		{
			this.anzeigeVonLokal = anzeigeVonLokal;
			this.anzeigeBisLokal = anzeigeBisLokal;
			auszublendendeAKfehler = LEFfehlerZuWenigAK.Auszublenden(anzeigeVonLokal, anzeigeBisLokal);
		}

		/// <summary>A warning shown again: a too-few-workers day leaves the hidden days.</summary>
		public void ZeigeMeldung(LEFfehlermeldungen meldung)
		{
			LEFfehlerZuWenigAK ak = meldung as LEFfehlerZuWenigAK;
			if (ak != null)
				auszublendendeAKfehler.Remove(ak.Datum.Date);
		}

		/// <summary>A warning hidden: a too-few-workers day joins the hidden days (kept ascending).</summary>
		public void UnterdrückeMeldung(LEFfehlermeldungen meldung)
		{
			LEFfehlerZuWenigAK ak = meldung as LEFfehlerZuWenigAK;
			if (ak != null && !auszublendendeAKfehler.Contains(ak.Datum.Date))
			{
				auszublendendeAKfehler.Add(ak.Datum.Date);
				auszublendendeAKfehler.Sort();
			}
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
