using System;
using System.Data;
using WindowsControlLibrary;

namespace Betriebskalender.Betriebskalender
{
	#region Beschreibung 

	/// <summary>
	/// Hilfsklasse um auch noch in andere Besonderheitenfenster zu können.
	/// </summary>

	#endregion

	
	public class Hilfsklasse
	{
		Betriebskalendar aktBetriebskalendar;
 
		DB_Connection dbConn;

		Benutzerverwaltung.User user;

		public Hilfsklasse()
		{
			
		}

		/// <summary>
		/// Fungiert gleichzeitig für eine einzelnen Knoten und für eine gesammt Kapazität des aktuellen Knotens
		/// </summary>
		/// <param name="knotenid">Knoten id </param>
		/// <param name="DayOfWeek">Wochentag (Nummer)</param>
		/// <param name="alles">bool ob es mehrere Knoten sind oder nicht </param>
		public void KnotenKapazitaet(string knotenid, int DayOfWeek, bool alles)
		{
			// The bool constructor of Betriebskalendar is used here, so no calendar row is loaded
			// before the capacity call.
			aktBetriebskalendar = new Betriebskalendar(true);
			aktBetriebskalendar.KnotenKapazitaet(knotenid , DayOfWeek , alles);
		}

		// Holt den betriebskalender für den knoten tag
		public void Abweichung(string knotenid, bool alles , string kalenderid, bool knoten ,int  parentKnotenID)
		{
            user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;

			int betriebsKalendarid = 0;
			string strQuery="";

			
			// With alles false only the calendar of the given node type is searched; knotenid must
			// parse as an integer or int.Parse throws.
			if( alles == false)
			{
				strQuery = "Select * from Betriebskalender where UnterTypID = " + int.Parse(knotenid);
			}
			else
			{
				strQuery = "Select * from Betriebskalender ";
			}

			using (IDataReaderEx resultReaderEx = dbConn.getResultReaderEx(strQuery)){
				// Only the first matching row is used; further calendars in the result are
				// ignored.
				if( resultReaderEx.Read() ) 
				{
					betriebsKalendarid = resultReaderEx.GetInt32("BetriebskalendarID");
					
				}
			}

			// Without a matching calendar the method returns silently and no deviation window is
			// opened.
			if( betriebsKalendarid == 0)
				return;

			aktBetriebskalendar = new Betriebskalendar(betriebsKalendarid);

			aktBetriebskalendar.Abweichung(knotenid , alles , kalenderid , knoten , parentKnotenID); 
		}

		public void SetModified_false()
		{
			// Nothing has been opened yet when no calendar was created, so there is nothing to
			// reset.
			if(aktBetriebskalendar!=null)
				aktBetriebskalendar.SetModified_false();
		}
	}
}
