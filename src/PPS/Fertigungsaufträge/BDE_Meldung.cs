/*
 * Holds one production feedback record for a production order position: actual times, setup time,
 * quantity, scrap, rework and extra work, each as a WertEinheit, plus the feedback time and two
 * resource header IDs. The base class drives persistence. CreateEntityParameter names the table,
 * GetSaveFields turns the fields into named column parameters, and LoadFields fills them back from
 * a reader using the matching columns. A record is either created under a parent position, taking
 * that position's ID, or opened for an existing ID.
 */
using System;
using System.Data;
using System.Data.Common;
using Fenvito.Base;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using WindowsControlLibrary.Data;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// Rückmeldung für eine FAP
	/// </summary>
	public class BDE_Meldung : FenvitoDatenklasse
	{
		#region Felder
		/// <summary>
		/// ID of the owning production order position, written to and read from the PositionID
		/// column.
		/// </summary>
		int fapID;
		WertEinheit istZeit;
		WertEinheit istZeitMaschine;
        WertEinheit istZeitAKPool;
        WertEinheit istZeitMaschinenPool;
		WertEinheit ruestZeit;
		WertEinheit menge;
		WertEinheit ausschuss;
		WertEinheit nacharbeit;
		WertEinheit mehrarbeit;
		DateTime rueckmeldezeit;
		int ressourcenheaderIDsoll;
		int ressourcenheaderID;
        #endregion

        #region Properties

        public WertEinheit IstZeit
		{
			get { return istZeit; }
			set { istZeit = value; }
		}
		public WertEinheit IstZeitMaschine
		{
			get { return istZeitMaschine; }
			set { istZeitMaschine = value; }
		}
        public WertEinheit IstZeitAKPool
        {
            get { return istZeitAKPool; }
            set { istZeitAKPool = value; }
        }
        public WertEinheit IstZeitMaschinenPool
        {
            get { return istZeitMaschinenPool; }
            set { istZeitMaschinenPool = value; }
        }
		public WertEinheit Ruestzeit
		{
			get { return ruestZeit; }
			set { ruestZeit = value; }
		}
		public WertEinheit Menge
		{
			get { return menge; }
			set { menge = value; }
		}
		public WertEinheit Ausschuss
		{
			get { return ausschuss; }
			set { ausschuss = value; }
		}
		public WertEinheit Mehrarbeit
		{
			get { return mehrarbeit; }
			set { mehrarbeit = value; }
		}
		public WertEinheit Nacharbeit
		{
			get { return nacharbeit; }
			set { nacharbeit = value; }
		}
		public DateTime Rueckmeldezeit
		{
			get { return rueckmeldezeit; }
			set { rueckmeldezeit = value; }
		}
		public int RessourcenHeaderID
		{
			get { return ressourcenheaderID; }
			set { ressourcenheaderID = value; }
		}
		public int FAPID
		{
			get { return fapID; }
			set { fapID = value; }
		}
		/// <summary>
		/// Die Ressourcen, die für Rückmeldung an die FAP vorgesehen sind
		/// </summary>
		public int RessourcenHeaderIDSoll
		{
			get { return ressourcenheaderIDsoll; }
			set { ressourcenheaderIDsoll = value; }
		}
		#endregion

		#region Konstruktor
		/// <summary>
		/// Used for a new record: fapID is taken from the parent here because GetSaveFields writes
		/// it to PositionID.
		/// </summary>
		public BDE_Meldung(FertigungsauftragPosition parent)
			: base(parent)
		{
			fapID = parent.ID;
		}

		/// <summary>
		/// Used for an existing record; fapID is not set here, and LoadFields reads it from
		/// PositionID.
		/// </summary>
		public BDE_Meldung(FertigungsauftragPosition parent, int ID)
			: base(parent, ID)
		{
		}
		#endregion

		#region Methoden

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Fertigungsauftragspositionsrueckmeldung;
			parms.EntityBezeichnung = "BDE - Meldung";
			parms.EntityGeschlecht = Geschlecht.Sächlich;
		}

		/// <summary>
		/// Each WertEinheit field yields two parameters: a WertParameter for its plain column and
		/// an EinheitParameter for the column with the WE suffix. Seven such fields plus four plain
		/// fields fill the eighteen slots, so adding a field means growing the array size along
		/// with the indexes.
		/// </summary>
		protected override Parameter[] GetSaveFields()
		{
			Parameter[] parameter = new Parameter[18];
			parameter[0] = new Parameter("RessourcenHeaderID", RessourcenHeaderID);
			parameter[1] = new Parameter("RessourcenHeaderIDSoll", RessourcenHeaderIDSoll);
			parameter[2] = new Parameter("PositionID", FAPID);
			// The column is spelled RuckmeldungsDatum here and in LoadFields; both places must
			// change together.
			parameter[3] = new Parameter("RuckmeldungsDatum", rueckmeldezeit);
			parameter[4] = new WertParameter("Menge", menge);
			parameter[5] = new EinheitParameter("MengeWE", menge);
			parameter[6] = new WertParameter("Nacharbeit", nacharbeit);
			parameter[7] = new EinheitParameter("NacharbeitWE", nacharbeit);
			parameter[8] = new WertParameter("Ausschuss", ausschuss);
			parameter[9] = new EinheitParameter("AusschussWE", ausschuss);
			parameter[10] = new WertParameter("Mehrarbeit", mehrarbeit);
			parameter[11] = new EinheitParameter("MehrarbeitWE", mehrarbeit);
			parameter[12] = new WertParameter("IstZeit", istZeit);
			parameter[13] = new EinheitParameter("IstZeitWE", istZeit);
			parameter[14] = new WertParameter("IstZeitMaschine", istZeitMaschine);
			parameter[15] = new EinheitParameter("IstZeitMaschineWE", istZeitMaschine);
			parameter[16] = new WertParameter("Ruestzeit", ruestZeit);
			parameter[17] = new EinheitParameter("RuestzeitWE", ruestZeit);

			return parameter;
		}

		/// <summary>
		/// Reads back the columns that GetSaveFields writes and assigns them through the
		/// properties, so a saved record comes back with its position ID, resource headers, time
		/// and quantities.
		/// </summary>
		[Obsolete("Die Funktion der Tabelle 'fertigungsauftragspositionsrueckmeldung' wird bereits durch 'arbeitsgangstatus' wahrgenommen.")]
		protected override void LoadFields(IDataReaderEx rd)
		{
            RessourcenHeaderID = rd.GetInt32("RessourcenHeaderID");
            RessourcenHeaderIDSoll = rd.GetInt32("RessourcenHeaderIDSoll");
            FAPID = rd.GetInt32("PositionID");
            Rueckmeldezeit = rd.GetDateTime("RuckmeldungsDatum");
            Menge = WE.GetWertEinheit(rd, "menge");
            Ausschuss = WE.GetWertEinheit(rd, "ausschuss");
            Mehrarbeit = WE.GetWertEinheit(rd, "mehrarbeit");
            Nacharbeit = WE.GetWertEinheit(rd, "nacharbeit");
            IstZeit = WE.GetWertEinheit(rd, "IstZeit");
            IstZeitMaschine = WE.GetWertEinheit(rd, "IstZeitMaschine");
            Ruestzeit = WE.GetWertEinheit(rd, "ruestzeit");
		}
		#endregion
	}
}
