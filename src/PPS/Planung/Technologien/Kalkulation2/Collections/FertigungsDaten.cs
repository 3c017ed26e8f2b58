using System;
using System.Collections;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>Labour of one worker on one operation: hours, wage and times (multi-stage surcharge calculation).</summary>
	public class FertigungsDaten
	{
		public int MitarbeiterID { get; set; }
		public string StrMitarbeiterName { get; set; }
		public WertEinheit ArbeitsStunden { get; set; }
		public WertEinheit Lohn { get; set; }
		public decimal LohnMinutenSatz { get; set; }
		public decimal AnzahlArbeitsgänge { get; set; }
		public WertEinheit Bearbeitungszeit { get; set; }
		public WertEinheit Rüstzeit { get; set; }
	}
}
