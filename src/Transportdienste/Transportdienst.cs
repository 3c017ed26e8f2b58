/*
 * A storable data object for one transport service, with contact fields, two tracking strings, an
 * address, an optional transport software and a list of transport kinds. The base class drives
 * storage: LoadFields fills the fields from one reader row, GetSaveFields supplies the column
 * parameters for the row, and SaveAdditionalData then saves each transport kind and the address.
 * Transport kinds are constructed with this object as an argument, and nothing in this class adds
 * to the list directly. LadenFromMatchcode finds the ID for a matchcode and loads through the ID
 * constructor.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

using Benutzerverwaltung;

namespace Transportdienste
{
	/// <summary>
	/// Datenobjekt für einen Transportdienst.
	/// Folgende Daten werden so verwaltet:
	/// Bezeichnung
	/// Notizen
	/// Homepage
	/// MatchCode
	/// Vorwahl
	/// Telefon
	/// E-Mail
	/// Faxvorwahl
	/// Fax
	/// glAnschriftID
	/// TransportSoftware
	/// postTracking
	/// preTracking
	/// Transportarten
	/// </summary>
	public class Transportdienst : FenvitoLockableDatenklasse
	{
		/// <summary>
		/// Optional. While null, GetSaveFields writes TransportSoftwareID as null and leaves out
		/// both tracking strings.
		/// </summary>
		private TransportSoftware tranportSoftware;

		private WindowsControlLibrary.Anschrift anschrift;	

		#region Interne Variablen

		/// <summary>
		/// Holds Transportart objects. SaveAdditionalData saves every entry, and the Transportarten
		/// property hands out this same list.
		/// </summary>
		private IList transportarten = new ArrayList();

		private string matchcode = "";
		/// <summary>
		/// Default name of a service that has not been loaded or edited yet.
		/// </summary>
		private string bezeichnung = "Neuer Transportdienst";
		private string notizen = "";
		private string homepage = "";
		private string vorw = "";
		private string tel = "";
		private string email = "";
		private string fax = "";
		private string faxvorw = "";

		/// <summary>
		/// The tracking strings are only written when TransportSoftware is set, but LoadFields
		/// always reads them.
		/// </summary>
		private string präTrack = "";
		private string postTrack = "";

		/// <summary>
		/// Schema whose column names LoadFields uses for most fields.
		/// </summary>
		private TransportdiensteTable table = Tables.Transportdienste;
		#endregion

		#region Konstruktor und Property

		/// <summary>
		/// New, unsaved service. It gets a fresh address, and a Transportart is built with this
		/// object while the local reference is dropped.
		/// </summary>
		public Transportdienst()
		{
			anschrift = new WindowsControlLibrary.Anschrift();
			Transportart t = new Transportart(this);
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one creates no address; anschrift is only
		/// assigned in LoadFields.
		/// </summary>
		public Transportdienst(int transportdienstID) : base(transportdienstID)
		{
		}

		#endregion

		#region Datenbank
	
		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.EntityBezeichnung = "Transportdienst";
			parms.EntityGeschlecht = Geschlecht.Maskulin;
			parms.Tabelle = Tables.Transportdienste;
		}

		/// <summary>
		/// Die Methode GetSaveFields liefert die Daten, die in der Datenbank in der entsprechenden Tabelle gespeichert werden sollen. 
		/// Kann dann in der Erweiterten Implementation überschieben werden.
		/// </summary>
		/// <returns></returns>
		protected override WindowsControlLibrary.Parameter[] GetSaveFields()
		{
			// Picks the parameter set. For example, with software ID 7 the array has 13 entries,
			// ending in aPreTrack, aPostTrack and TransportSoftwareID=7. Without software it has
			// 11 entries and TransportSoftwareID=null.
			if(this.TransportSoftware == null)
			{
			return new WindowsControlLibrary.Parameter[] 
			{
				new WindowsControlLibrary.Parameter("aBezeichnung",Bezeichnung),
				new WindowsControlLibrary.Parameter("aNotizen", Notizen),
				new WindowsControlLibrary.Parameter("aHomepage",Hompage),
				new WindowsControlLibrary.Parameter("aMatchCode",MatchCode),
				new WindowsControlLibrary.Parameter("aVorw", Vorw),
				new WindowsControlLibrary.Parameter("aTel", Tel),
				new WindowsControlLibrary.Parameter("aEmail", Email),
				new WindowsControlLibrary.Parameter("aFaxVorw", FaxVorw),
				new WindowsControlLibrary.Parameter("aFax", Fax),
				new WindowsControlLibrary.Parameter("glanschriftID",Anschrift.AnschriftID),
				new WindowsControlLibrary.Parameter("TransportSoftwareID",null)
			};
			}
			else
			{
				return new WindowsControlLibrary.Parameter[] 
				{
					new WindowsControlLibrary.Parameter("aBezeichnung",Bezeichnung),
					new WindowsControlLibrary.Parameter("aNotizen", Notizen),
					new WindowsControlLibrary.Parameter("aHomepage",Hompage),
					new WindowsControlLibrary.Parameter("aMatchCode",MatchCode),
					new WindowsControlLibrary.Parameter("aVorw", Vorw),
					new WindowsControlLibrary.Parameter("aTel", Tel),
					new WindowsControlLibrary.Parameter("aEmail", Email),
					new WindowsControlLibrary.Parameter("aFaxVorw", FaxVorw),
					new WindowsControlLibrary.Parameter("aFax", Fax),
					new WindowsControlLibrary.Parameter("glanschriftID",Anschrift.AnschriftID),
					new WindowsControlLibrary.Parameter("aPreTrack",PräTrack),
					new WindowsControlLibrary.Parameter("aPostTrack",PostTrack),
					new WindowsControlLibrary.Parameter("TransportSoftwareID",this.TransportSoftware.ID)
				};
			}
		}

		/// <summary>
		/// Diese Methode wird aufgerufen, sobald das Objekt am Schluss noch einige Daten zu speichern hat.
		/// Kann dann in einer erweiterten Klasse überschrieben werden.
		/// </summary>
		protected override void SaveAdditionalData()
		{				
			// Each transport kind is saved before the address, in list order.
			foreach(Transportart t in Transportarten)
			{
				t.Save();
			}
			
			this.Anschrift.Save();
		}

		/// <summary>
		/// Dies Methode wird aufgerufen, wenn das Objekt die Felder aus der Datenbank laden möchte.
		/// Kann dann in einer erweiterten Klasse überschrieben werden.
		/// </summary>
		/// <param name="rd">Der DataReader, von dem die Daten abgefragt werden können.</param>
		protected override void LoadFields(IDataReaderEx rd)
		{			
			Bezeichnung = rd.GetString(table.aBezeichnung.ColumnName);
			Notizen = rd.GetString(table.aNotizen.ColumnName);
			Hompage = rd.GetString(table.aHomepage.ColumnName);
			MatchCode = rd.GetString(table.aMatchcode.ColumnName);
			Vorw = rd.GetString(table.aVorw.ColumnName);
			Tel = rd.GetString(table.aTel.ColumnName);
			Email = rd.GetString(table.aEmail.ColumnName);
			FaxVorw = rd.GetString(table.aFaxVorw.ColumnName);
			Fax = rd.GetString(table.aFax.ColumnName);
			// The tracking columns are read by literal name, not through the table schema.
			PräTrack = rd.GetString("aPreTrack");
			PostTrack = rd.GetString("aPostTrack");

			// When the column is NULL, TransportSoftware keeps its current value instead of being
			// reset.
			if(! rd.IsDBNull("TransportSoftwareID"))
			{
				this.TransportSoftware = new TransportSoftware(rd.GetInt32("TransportSoftwareID"));
			}
			
			// Replaces any address object with one built from the stored address ID.
			anschrift = new WindowsControlLibrary.Anschrift(rd.GetInt32(table.GlAnschriftID.ColumnName));

			// The numeric ID is concatenated into the query. Each returned value is treated as a
			// string and parsed, so "12" becomes transport kind 12.
			IList l = Db.getSingleColumn("select glTransportartenID from transportarten where gltransportdienstID="+ID);
			
			foreach(string t in l)
			{
				// The new object is not stored here; only this service is passed to it.
				new Transportart(this,int.Parse(t));
			}
		}

		#endregion

		#region Properties

		public WindowsControlLibrary.Anschrift Anschrift
		{
			get { return anschrift; }
		}

		public string MatchCode
		{
			get
			{
				return matchcode;
			}
			set
			{
				matchcode = value;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		public string Notizen 
		{
			get
			{
				return notizen;
			}
			set
			{
				notizen = value;
			}
		}

		public string Hompage
		{
			get 
			{
				return homepage;
			}
			set
			{
				homepage = value;
			}
		}

		public string Vorw
		{
			get
			{
				return vorw;
			}
			set
			{
				vorw = value;
			}
		}

		public string Tel
		{
			get
			{
				return tel;
			}
			set
			{
				tel = value;
			}
		}

		public string Email
		{
			get
			{
				return email;
			}
			set
			{
				email = value;
			}
		}

		public string Fax
		{
			get
			{
				return fax;
			}
			set
			{
				fax = value;
			}
		}

		public string PostTrack
		{
			get
			{
				return postTrack;
			}
			set
			{
				postTrack = value;
			}
		}

		public string PräTrack
		{
			get
			{
				return präTrack;
			}
			set
			{
				präTrack = value;
			}
		}

		public string FaxVorw
		{
			get
			{
				return faxvorw;
			}
			set
			{
				faxvorw = value;
			}
		}

		/// <summary>
		/// Returns the live list, not a copy, so items added by callers are saved by
		/// SaveAdditionalData.
		/// </summary>
		public IList Transportarten
		{
			get
			{
				return this.transportarten;
			}
		}

		public TransportSoftware TransportSoftware
		{
			get
			{
				return this.tranportSoftware;
			}
			set
			{
				this.tranportSoftware = value;
			}
		}
		/// <summary>
		/// Same value as the base ID, under a domain name.
		/// </summary>
		public int TransportDienstID
		{
			get
			{
				return this.ID;
			}
		}


		/// <summary>
		/// Returns null when no row matches the matchcode. Otherwise it parses the returned ID and
		/// loads the service with it.
		/// </summary>
		public static Transportdienst LadenFromMatchcode(User user, string matchcode)
		{
			// A null matchcode is searched as an empty string, and each single quote is doubled,
			// so O'Neil becomes O''Neil inside the quoted literal.
			string sicherMatchcode = (matchcode ?? "").Replace("'", "''");
			string tid = user.Datenbankverbindung.gettext("select gltransportdienstID from Transportdienste where aMatchcode='"+sicherMatchcode+"'");
			if(tid != null) 
			{
				return new Transportdienst(int.Parse(tid));
			}
			else return null;
		}
        #endregion
	}
}
