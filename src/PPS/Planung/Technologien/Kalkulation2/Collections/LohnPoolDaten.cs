using System;
using System.Collections;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>Labour of a worker pool on one operation: hours, wage, times and the staff it deploys.</summary>
	public class LohnPoolDaten
	{
		public int LohnpoolID { get; set; }
		public string StrLohnPoolName { get; set; }
		public WertEinheit ArbeitsStunden { get; set; }
		public WertEinheit Lohn { get; set; }
		public decimal LohnMinutenSatz { get; set; }
		public decimal AnzahlArbeitsgänge { get; set; }
		public WertEinheit Bearbeitungszeit { get; set; }
		public WertEinheit Rüstzeit { get; set; }
		public int AnzahlEingesetzteMitarbeiter { get; set; }
		public poolTyp PoolTyp { get; set; }
	}
}
