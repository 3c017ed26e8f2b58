/*
 * Holds the figures for one tool: ID, name, hours and costs, processing and setup times with their
 * rates, the count of operations, and the cost centre. Each property passes straight through to
 * its field. The four-argument constructor sets ID, name, hours and costs and leaves the rest at
 * defaults, while the empty constructor sets nothing.
 */
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class WerkzeugDaten
	{	
		/*******************************************************/
		/* Anfang Deklaration/Properties                       */
		/*******************************************************/
		private int werkzeugID;
		public int WerkzeugID
		{
			get{return werkzeugID;}
			set{werkzeugID=value;}
		}

		/// <summary>
		/// Starts empty, so an object from the empty constructor returns an empty name rather than
		/// null.
		/// </summary>
		private string strWerkzeugBezeichnung="";
		public string StrWerkzeugBezeichnung
		{
			get{return strWerkzeugBezeichnung;}
			set{strWerkzeugBezeichnung=value;}
		}

		private WindowsControlLibrary.WertEinheit einsatzStunden;
		public WindowsControlLibrary.WertEinheit EinsatzStunden
		{
			get{return einsatzStunden;}
			set{einsatzStunden=value;}
		}

		private WindowsControlLibrary.WertEinheit einsatzKosten;
		public WindowsControlLibrary.WertEinheit EinsatzKosten
		{
			get{return einsatzKosten;}
			set{einsatzKosten=value;}
		}

		private WindowsControlLibrary.WertEinheit bearbeitungsZeit;
		public WindowsControlLibrary.WertEinheit BearbeitungsZeit
		{
			get{return bearbeitungsZeit;}
			set{bearbeitungsZeit=value;}
		}

		private WindowsControlLibrary.WertEinheit rüstZeit;
		public WindowsControlLibrary.WertEinheit RüstZeit
		{
			get{return rüstZeit;}
			set{rüstZeit=value;}
		}

		private decimal bearbeitungsSatz;
		public decimal BearbeitungsSatz
		{
			get{return bearbeitungsSatz;}
			set{bearbeitungsSatz=value;}
		}

		private decimal rüstSatz;
		public decimal RüstSatz
		{
			get{return rüstSatz;}
			set{rüstSatz=value;}
		}

		/// <summary>
		/// Held as a decimal, while the IDs are ints.
		/// </summary>
		private decimal anzahlArbeitsgänge;
		public decimal AnzahlArbeitsgänge
		{
			get{return anzahlArbeitsgänge;}
			set{anzahlArbeitsgänge=value;}
		}

		private int kostenstellenID;
		public int KostenstellenID
		{
			get{return kostenstellenID;}
			set{kostenstellenID=value;}
		}
		private string kostenstellenBezeichnung="";
		public string KostenstellenBezeichnung
		{
			get{return kostenstellenBezeichnung;}
			set{kostenstellenBezeichnung=value;}
		}



		/// <summary>
		/// The ID goes through the property and the other values straight into fields, which has
		/// the same effect because the setters only store. A null name passed here replaces the
		/// empty default with null.
		/// </summary>
		public WerkzeugDaten(int WerkzeugID, string WerkzeugBezeichnung, 
			WindowsControlLibrary.WertEinheit einsatzStunden,
			WindowsControlLibrary.WertEinheit einsatzKosten)
		{
			this.WerkzeugID = WerkzeugID;
			this.strWerkzeugBezeichnung = WerkzeugBezeichnung;
			this.einsatzStunden = einsatzStunden;
			this.einsatzKosten = einsatzKosten;
		}
	
		public WerkzeugDaten(){}
		
	}

}
