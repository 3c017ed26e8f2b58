/*
 * Holds the outsourced-work basis of one calculation work step: article number and text, the
 * owning KalkAGGrundlagen ID, a technology position, supplier, discount and value of supplied
 * parts. Only these seven columns pass through the save and load hooks; EK, Kosten, Lieferant and
 * Lieferzeit live only in memory and are filled by callers. Beistellungen resolves the work step
 * behind the technology position and loads its supplied articles, and ToString(decimal) formats
 * the supplier price line of the calculation template.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using Fenvito.Base;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Benutzerverwaltung;
using ArtikelModul;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
	/// <summary>
	/// Summary description for KalkFLGrundlagen.
	/// </summary>
	public class KalkFLGrundlagen : FenvitoDatenklasse
	{
		#region Felder
		private int kalkAGGrundlagenID = 0;
		private decimal kosten = 0;
		private int rabattID = 0;
		/// <summary>
		/// Persisted under the column "variantenID" and used by BeistellungenLaden to find the work
		/// step.
		/// </summary>
		private int techPosID = 0;
		/// <summary>
		/// Container für den Einkaufspreis
		/// </summary>
		private decimal ek = 0;
		private int lieferantenID = 0;
		private string artikelNummer = "";
		private string artikelBezeichnung = "";
		private string lieferant = "";
		private WertEinheit lieferzeit = null;
		/// <summary>
		/// The value -1 marks supplied parts as not yet loaded or computed and makes Beistellungen
		/// return null; the value is saved as "Beistellwert".
		/// </summary>
		private decimal wertBeistellungen = 0;

		#endregion

		#region Properties
		public int LieferantenID { get{return lieferantenID;} set{lieferantenID=value;} }
		public string Lieferant { get{return lieferant;} set{lieferant=value;} }
		public WertEinheit Lieferzeit { get{return lieferzeit;} set{lieferzeit=value;} }

		/// <summary>
		/// Enthält den Einkaufspreis
		/// </summary>
		public decimal EK { get{return this.ek;} set{this.ek=value;} }
		public int TechPosID { get{return techPosID;} set{techPosID=value;} }
		public decimal Kosten { get{return this.kosten;} set{this.kosten=value;} }
		public string ArtikelNummer { get{return artikelNummer;} set{artikelNummer=value;} }
		public string ArtikelBezeichnung { get{return artikelBezeichnung;} set{artikelBezeichnung=value;} }
		public int KalkAGGrundlagenID { get{return kalkAGGrundlagenID;} set{kalkAGGrundlagenID=value;} }
		public int RabattID { get{return this.rabattID;} set{this.rabattID=value;} }
		public decimal WertBeistellungen
		{
			get { return this.wertBeistellungen; }
			set { this.wertBeistellungen = value; }
		}
		/// <summary>
		/// Every read outside the -1 case calls BeistellungenLaden again, so each access queries
		/// the database and returns a newly built list.
		/// </summary>
		public ArrayList Beistellungen
		{
			get 
			{
				//Wert -1 als Kennzeichen, dass noch nicht geladen/ gerechnet wurde
				if( wertBeistellungen == -1 )
					return null;
				else
					return BeistellungenLaden();
			}
			set { beistellungen = value; }
		}
		private ArrayList beistellungen = null;

		#endregion

		#region ctors
		/// <summary>
		/// Zugehörigkeit zum Parent und AG-Kalkulationtemplate herstellen.
		/// </summary>
		/// <param name="parent"></param>
		public KalkFLGrundlagen(KalkAGGrundlagen parent) : base (parent)
		{
		}

		/// <summary>
		/// Zugehörigkeit zum Parent und AG-Kalkulationtemplate herstellen.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="id"></param>
		public KalkFLGrundlagen(KalkAGGrundlagen parent, int id) : base ((IDatensatz) parent, id)
		{
		}

		#endregion

		#region Funtions

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Schema.Tables.Kalkflgrundlagen;
			parms.EntityBezeichnung = "Fremdleistungkalkulationgrundlage";
			parms.EntityGeschlecht = Geschlecht.f;
		}

		protected override Parameter[] GetSaveFields()
		{
			// Seven entries; the size must grow with any new column written here and read back in
			// LoadFields.
			Parameter[] parms = new Parameter[7];
			parms[0] = new Parameter ("aArtikelnummer",      artikelNummer);
			parms[1] = new Parameter ("aArtikelbezeichnung", artikelBezeichnung);
			parms[2] = new Parameter ("kalkAGGrundlagenID",  kalkAGGrundlagenID);
			parms[3] = new Parameter ("variantenID",			 techPosID);
			parms[4] = new Parameter ("lieferantenID",       lieferantenID);
			parms[5] = new Parameter ("RabattID",				this.rabattID);
			parms[6] = new Parameter ("Beistellwert",			this.wertBeistellungen);
				
			return parms;
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			// ArtikelNummer and LieferantenID accept null columns, while article text, work-step
			// basis, position and discount are read as required values.
			ArtikelNummer		= rd.GetNullsafeString ("aArtikelnummer");
			ArtikelBezeichnung	= rd.GetString ("aArtikelbezeichnung");
			KalkAGGrundlagenID	= rd.GetInt32 ("kalkAGGrundlagenID");
			TechPosID			= rd.GetInt32 ("variantenID");
			LieferantenID		= rd.GetNullsafeInt ("lieferantenID");
			rabattID			= rd.GetInt32("RabattID");
			wertBeistellungen	= rd.GetDecimal("beistellwert");
		} 

		protected override void ValidateBeforeSave()
		{base.ValidateBeforeSave ();}

		/// <summary>
		/// Generiert einen String aus den angegebenen Daten für die Lieferanten EK Zeile im Kalkulationstemplate
		/// </summary>
		/// <param name="mengeAGSoll"></param>
		/// <returns></returns>
		public string ToString(decimal mengeAGSoll)
		{
			// Each number is formatted with "n" plus the decimal places configured for quantities
			// or unit prices; e.g. mengeAGSoll 12.5 and EK 3.4 with two places each give
			// "Lieferant:  - 12.50 * 3.40 €" when Lieferant is empty, with separators following
			// the current culture.
			return "Lieferant: " + this.Lieferant
				+ " - " 
				+ mengeAGSoll.ToString("n"+FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS) 
				+ " * " 
				+ this.EK.ToString("n"+FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS)
				+ " €";
		}

		/// <summary>
		/// Lädt die Beistellungen zum angegebenen Arbeitsgang
		/// </summary>
		private ArrayList BeistellungenLaden()
		{
			// Any failure, including one from GetBeistellartikelZuArbeitsgang, is rethrown as a
			// new Exception carrying the original's text.
			try
			{
				int arbeitsgangID = -1;
				// Joins the technology position to its work step through komponentid and uses only
				// the first row.
				using(IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT arbeitsgangid FROM arbeitsgang a JOIN techposition t ON a.arbeitsgangid=t.komponentid WHERE t.positionid="+ techPosID))
				{
					// A position with no matching work step yields null, the same result as the -1
					// marker.
					if( !rd.Read() )
						return null;
					// The column is read as a 32-bit value.
					arbeitsgangID = rd.GetInt32("arbeitsgangid");
				}

				//kein Arbeitsgang, keine Beistellungen
				if(arbeitsgangID == -1 )
					return null;

				//Beistellungen der Arbeitsgangliste anfügen
				return	BeistellartikelObjekt.GetBeistellartikelZuArbeitsgang(arbeitsgangID);
			}
			catch(Exception e)
			{
				// Concatenating e embeds its whole ToString text, including type, message and
				// stack trace, in the new message.
				throw new Exception("Fehler bei der Abfrage der Beistellungen:"+e);
			}			
		}
		#endregion
	}
}
