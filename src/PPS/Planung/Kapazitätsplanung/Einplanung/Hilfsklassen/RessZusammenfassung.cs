/*
 * Loads the resource headers assigned to a resource booking and keeps each one as a read-only
 * record of type, processing kind, label, number and the ids linking header, resource, booking and
 * position. The public constructor fetches one header and booking pair and sets Found only when
 * the join returns a row. The static GetRessZusammenfassung returns every assigned header as a
 * list, built through the private constructor. Both read the same columns from the same
 * three-table join over the current user's database connection, so a change to the column list
 * must be made in both queries.
 */
using System.Collections;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
	/// <summary>
	/// Zusammenfassung der wichtigsten Informationen einer Arbeitseinheit aus den
	/// Ressourcentabellen.
	/// </summary>
	public class RessZusammenfassung
	{
		private WindowsControlLibrary.SpecialControls.StrukturTyp strukturtyp;
		private PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp bearbeitungstyp;
		private string bezeichnung;
		private string nummer;
		private int ressourcenID;
		private int ressourcenHeaderID;
		private int ressourcenBelegungsID;
		private int techPosID;
		/// <summary>
		/// Stays false unless a row was read; when nothing matches, the public constructor leaves
		/// every other field at its default too.
		/// </summary>
		private bool found;
		
		public WindowsControlLibrary.SpecialControls.StrukturTyp Strukturtyp
		{
			get { return this.strukturtyp; }
		}
		public PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp Bearbeitungstyp
		{
			get { return this.bearbeitungstyp; }
		}
		public string Bezeichnung
		{
			get { return this.bezeichnung; }
		}
		public string Nummer
		{
			get { return this.nummer; }
		}
		public int RessourcenID
		{
			get { return this.ressourcenID; }
		}
		public int RessourcenHeaderID
		{
			get { return this.ressourcenHeaderID; }
		}
		public int RessourcenBelegungsID
		{
			get { return this.ressourcenBelegungsID; }
		}
		public int TechPosID
		{
			get { return this.techPosID; }
		}
		public bool Found
		{
			get { return this.found; }
		}

		/// <summary>
		/// Konstruktor, der eine Zusammenfassung mit "found=false" zurückliefert.
		/// </summary>
		private RessZusammenfassung() {}

		/// <summary>
		/// Konstruktor, der die zu einer RessourcenBelegung gehörige Zusammenfassung
		/// zurückliefert.
		/// </summary>
		/// <param name="headerID">Id des RessourcenHeaders, dessen Zusammenfassung in einem Strukturelement angezeigt werden soll.</param>
		/// <param name="resBelID">abfragende RessourcenBelegungid</param>
		public RessZusammenfassung(int headerID, int resBelID)
		{
			// The join is limited to the given booking and header, and only the first row returned
			// is read below, so any further matches are ignored.
			string strCmd = "SELECT h.typid, h.abezeichnung, h.anummer, h.abezeichnung, h.ressourcenID, b.posid, b.ebearbeitungstyp, h.ressourcenHeaderID "
				+ "FROM ressourcenheader h "
				+ "JOIN ressourcenzuordnung zuo ON zuo.ressourcenheaderid = h.ressourcenheaderid AND zuo.ressourcenbelegungsid=" + resBelID + " AND h.ressourcenHeaderID = " + headerID
				+ " JOIN ressourcenbelegung b ON b.ressourcenbelegungsid = zuo.ressourcenbelegungsid";
			
			// The using block disposes the reader on every exit, including when a Get call or a
			// cast throws.
			using( WindowsControlLibrary.DataReaderEx oReader = 
				 Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strCmd) )
			{
				if( oReader.Read() )
				{
					// Integer columns are cast straight to enums, so an unknown code becomes an
					// unnamed enum value rather than an error.
					this.bearbeitungstyp = (PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp) oReader.GetInt32("ebearbeitungstyp");
					this.strukturtyp = (WindowsControlLibrary.SpecialControls.StrukturTyp) oReader.GetInt32("typid");
					this.bezeichnung = oReader.GetString("abezeichnung");
					this.nummer = oReader.GetString("anummer");
					this.ressourcenHeaderID = oReader.GetInt32("ressourcenHeaderID");
					this.ressourcenID = oReader.GetInt32("ressourcenID");
					this.techPosID = oReader.GetInt32("posid");
					// Taken from the argument, not the row, since the query does not select the
					// booking id.
					this.ressourcenBelegungsID = resBelID;
					found = true;
				}
			}
		}

		/// <summary>
		/// Diese Funktion gibt eine ArrayList der Typen
		/// RessourcenZusammenfassung zurueck.
		/// </summary>
		/// <param name="resBelID">Id der RessourcenBelegung</param>
		/// <returns>eine ArrayList vom Typ RessZusammenfassung</returns>
		public static ArrayList GetRessZusammenfassung(int resBelID)
		{
			// Returned empty, not null, when the booking has no assigned headers.
			ArrayList liste = new ArrayList();

			string strCmd = "SELECT h.typid, h.abezeichnung, h.anummer, h.abezeichnung, h.ressourcenID, b.posid, b.ebearbeitungstyp, h.ressourcenHeaderID "
				+ "FROM ressourcenheader h "
				+ "JOIN ressourcenzuordnung zuo ON zuo.ressourcenheaderid = h.ressourcenheaderid AND zuo.ressourcenbelegungsid=" + resBelID
				+ " JOIN ressourcenbelegung b ON b.ressourcenbelegungsid = zuo.ressourcenbelegungsid ORDER BY h.typid, h.ressourcenHeaderID";
			
			using(WindowsControlLibrary.DataReaderEx oReader = 
				 Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(strCmd) )
			{
				while(oReader.Read())
				{
					// The private constructor leaves every field at its default; each one, found
					// included, is set from the current row below.
					RessZusammenfassung res = new RessZusammenfassung();
			
					res.bearbeitungstyp = (PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp) oReader.GetInt32("ebearbeitungstyp");
					res.strukturtyp = (WindowsControlLibrary.SpecialControls.StrukturTyp) oReader.GetInt32("typid");
					res.bezeichnung = oReader.GetString("abezeichnung");
					res.nummer = oReader.GetString("anummer");
					res.ressourcenHeaderID = oReader.GetInt32("ressourcenHeaderID");
					res.ressourcenID = oReader.GetInt32("ressourcenID");
					res.techPosID = oReader.GetInt32("posid");
					res.ressourcenBelegungsID = resBelID;
					res.found = true;
					liste.Add(res);
				}
			}
			return liste;
		}
	}
}
