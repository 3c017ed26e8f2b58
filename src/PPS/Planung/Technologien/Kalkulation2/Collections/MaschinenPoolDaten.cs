/*
 * Holds the figures for one machine pool: its ID and name, the number of machines used, hours and
 * costs, processing and setup times with their rates, and the count of operations. It also holds
 * the cost centre and the member machines as a MaschinenCollectionProAG. Every property reads and
 * writes its backing field with no checks or derived values. The constructor sets nothing, so
 * callers fill the object through the setters.
 */
namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	public class MaschinenPoolDaten
	{
		private int maschinenPoolID;
		/// <summary>
		/// The int and decimal fields start at zero until their properties are set.
		/// </summary>
		private int anzahlEingesetzteMaschinen;
		/// <summary>
		/// None of the WertEinheit fields is initialized here or in the constructor; they keep
		/// their default until assigned through the properties.
		/// </summary>
		private WindowsControlLibrary.WertEinheit einsatzStunden;
		private WindowsControlLibrary.WertEinheit einsatzKosten;
		private WindowsControlLibrary.WertEinheit bearbeitungsZeit;
		private WindowsControlLibrary.WertEinheit rüstZeit;
		private decimal bearbeitungsSatz;
		private decimal rüstSatz;
		/// <summary>
		/// Unlike the other counts, this one is a decimal.
		/// </summary>
		private decimal anzahlArbeitsgänge;
		private int kostenstellenID;
		/// <summary>
		/// No collection is created here or in the constructor, so Mitglieder returns the default
		/// until a collection is assigned.
		/// </summary>
		private MaschinenCollectionProAG mitglieder;
		

		/// <summary>
		/// Both strings start empty, so their getters return an empty string rather than null until
		/// a value is assigned.
		/// </summary>
		private string strMaschinenPoolName = "";
		private string kostenstellenbezeichnung = "";
		
		/*******************************************************/
		/* Anfang Properties                                   */
		/*******************************************************/
		public int MaschinenPoolID
		{
			get{return maschinenPoolID;}
			set{maschinenPoolID=value;}
		}
		
		public string StrMaschinenPoolName
		{
			get{return strMaschinenPoolName;}
			set{strMaschinenPoolName=value;}
		}

		public int AnzahlEingesetzteMaschinen
		{
			get{return anzahlEingesetzteMaschinen;}
			set{anzahlEingesetzteMaschinen=value;}
		}

		public WindowsControlLibrary.WertEinheit EinsatzStunden
		{
			get{return einsatzStunden;}
			set{einsatzStunden=value;}
		}

		public WindowsControlLibrary.WertEinheit EinsatzKosten
		{
			get{return einsatzKosten;}
			set{einsatzKosten=value;}
		}

		public WindowsControlLibrary.WertEinheit BearbeitungsZeit
		{
			get{return bearbeitungsZeit;}
			set{bearbeitungsZeit=value;}
		}

		public WindowsControlLibrary.WertEinheit RüstZeit
		{
			get{return rüstZeit;}
			set{rüstZeit=value;}
		}

		public decimal BearbeitungsSatz
		{
			get{return bearbeitungsSatz;}
			set{bearbeitungsSatz=value;}
		}

		public decimal RüstSatz
		{
			get{return rüstSatz;}
			set{rüstSatz=value;}
		}

		public decimal AnzahlArbeitsgänge
		{
			get{return anzahlArbeitsgänge;}
			set{anzahlArbeitsgänge=value;}
		}

		public int KostenStellenID
		{
			get{return kostenstellenID;}
			set{kostenstellenID=value;}
		}

		public string KostenStellenBezeichnung
		{
			get{return kostenstellenbezeichnung;}
			set{kostenstellenbezeichnung=value;}
		}

		public MaschinenCollectionProAG Mitglieder
		{
			get{return mitglieder;}
			set{mitglieder=value;}
		}
		/*******************************************************/
		/* Ende Properties                                     */
		/*******************************************************/

		public MaschinenPoolDaten()
		{
		}
	}
}
