/*
 * Builds and shows a print preview of project files, with optional sections for appointments,
 * contacts, documents and hours per project. SetSuchParams stores the search query and a header
 * text, and the constructor and Save load and store the print options as per-user values.
 * DataSetErzeugen then collects the projects, which are either every search hit or only
 * AktProjekt. The fill methods each add one table to their own DataSet, keyed by project ID.
 * DruckVorschau passes these DataSets as the main report and its subreports, and
 * CreateExportDataSet copies the same tables into one DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.DruckEinstellungen;
using WindowsControlLibrary.Interface;

using Benutzerverwaltung;
using BelegeModul;

using PersonalModul;
using FiBuModul;
using FormularModul;

namespace ProjektModul
{
	/// <summary>
	/// Print job for project reports; one instance holds the options, the search query, the
	/// collected projects and the filled DataSets.
	/// </summary>
	public class ProjektDruck
	{
		// **********
		// ** Felder

		private string query;
		/// <summary>
		/// Each DataSet gets exactly one table from its fill method; DruckVorschau and
		/// CreateExportDataSet look these tables up by name.
		/// </summary>
		private System.Data.DataSet dsProjekt = new System.Data.DataSet("Projekt");
		private System.Data.DataSet dsZeit = new System.Data.DataSet("Zeit");
		private System.Data.DataSet dsKontakt = new System.Data.DataSet("Kontakt");
		private System.Data.DataSet dsBeleg = new System.Data.DataSet("Beleg");
		private System.Data.DataSet dsTermin = new System.Data.DataSet("Termin");
		private System.Data.DataSet dsGesamtZeit = new System.Data.DataSet("GesamtZeit");

		/// <summary>
		/// Projects to print, appended to by DataSetErzeugen and read by every fill method.
		/// </summary>
		private System.Collections.IList projekte = new System.Collections.ArrayList();
		
		/// <summary>
		/// Header text for the report, set by SetSuchParams and passed to the form as
		/// BerichtsInformationen.
		/// </summary>
		public string BerichtsInformationen;
		public bool ProjektInfo;
		public bool Beschreibung1;
		public bool Beschreibung2;
		public bool SeitenumbruchNachJedemProjekt;
		/// <summary>
		/// When true, only AktProjekt is printed; when false, every project the stored search query
		/// finds is printed.
		/// </summary>
		public bool NurAusgewähltesProjektAnzeigen;
		public bool ProjektTermine;
		public bool ProjektKontakte;
		public bool ProjektBelege;
		public bool ProjektZeitdaten;
		public bool ProjektGesamteZeitdaten;

		/// <summary>
		/// A from/to date equal to DateTime.MinValue is passed on as no bound (null) by the fill
		/// methods.
		/// </summary>
		public System.DateTime TermineVon;
		public System.DateTime TermineBis;
		public System.DateTime KontakteVon;
		public System.DateTime KontakteBis;
		public System.DateTime BelegeVon;
		public System.DateTime BelegeBis;
		public WindowsControlLibrary.DruckEinstellungen.Zeitraum TermineZeitraum;
		public WindowsControlLibrary.DruckEinstellungen.Zeitraum KontakteZeitraum;
		public WindowsControlLibrary.DruckEinstellungen.Zeitraum BelegeZeitraum;

		/// <summary>
		/// Line limits for LimitString; 0 means no limit.
		/// </summary>
		public int Beschreibung1Limit;
		public int Beschreibung2Limit;
		public int KontaktdatenLimit;
		public int TermindatenLimit;

		private Projekt aktuellesProjekt;

		// **********************
		// ** Eigenschaften

		public Projekt AktProjekt
		{
			get
			{
				return this.aktuellesProjekt;
			}
			set
			{
				this.aktuellesProjekt = value;
			}
		}

		// *********************
		// ** Methoden

		public void SetSuchParams(string suchtext, string suchArt, bool aktive, bool offene, bool abgeschlossene, Personal betreuer, FenvitoDate von, FenvitoDate bis)
		{
			// The returned query is kept for DataSetErzeugen, which rewrites its select list when
			// all hits are printed.
			this.query = ProjektSuche.Suchen(suchtext, suchArt, aktive, offene, abgeschlossene, betreuer, von, bis);

			string Info = "Projektakte\r\n";
			Info += "Alle ";

			if (aktive)
				Info += "aktiven, ";

			if (offene)
				Info += "offenen, ";
			
			if (abgeschlossene)
				Info += "abgeschlossenen, ";
			
			// Removes the trailing ", " of the last status, so aktive and offene give "Alle
			// aktiven, offenen"; with no status selected only "Alle" remains.
			Info = Info.TrimEnd(',', ' ');
			
			Info += " Projekte ";
			Info += " die mit '" + suchtext + "' übereinstimmen.\r\n";
			
			if (betreuer != null)
				Info += "Betreuer: " + betreuer.VollName + "\r\n";
			
			// A null date bound is left out of the header.
			if (von != null)
				Info += "Datum Von: " + von.Date.ToShortDateString() + "\r\n";
			
			if (bis != null)
				Info += "Datum Bis: " + bis.Date.ToShortDateString() + "\r\n";
			
			this.BerichtsInformationen = Info;
		}

		/// <summary>
		/// Option values are stored per current user under the ProjektDruck type; the key names
		/// here must match those used in Save.
		/// </summary>
		private bool GetBool(string keyname, bool defval)
		{
			return Benutzerverwaltung.User.Current.GetBoolValue(typeof(ProjektDruck), keyname, defval);
		}

		private void SetBool(string keyname, bool val)
		{
			Benutzerverwaltung.User.Current.SetBoolValue(typeof(ProjektDruck), keyname, val);
		}

		private int GetInt(string keyname, int defval)
		{
			return Benutzerverwaltung.User.Current.GetIntValue(typeof(ProjektDruck), keyname, defval);
		}

		private void SetInt(string keyname, int val)
		{
			Benutzerverwaltung.User.Current.SetIntValue(typeof(ProjektDruck), keyname, val);
		}

		private System.DateTime GetDate(string keyname, System.DateTime defval)
		{
			return Benutzerverwaltung.User.Current.GetDateValue(typeof(ProjektDruck), keyname, defval);
		}

		private void SetDate(string keyname, System.DateTime val)
		{
			Benutzerverwaltung.User.Current.SetDateValue(typeof(ProjektDruck), keyname, val);
		}

		/// <summary>
		/// Cuts text to at most limit lines and limit*120 characters. Example: limit 2 and
		/// "a\r\nb\r\nc" splits on '\n', trims "\r" from each part, joins "a" and "b" with "\r\n",
		/// and then TrimEnd drops the last line break.
		/// </summary>
		private string LimitString(string s, int limit)
		{
			s = s.Trim();

			// Limit 0 returns the whole trimmed text unchanged.
			if(limit == 0)
				return s;

			string[] orgtext = s.Split('\n');

			// 80 characters per line is only the starting capacity; the real cap is applied below.
			StringBuilder sb = new StringBuilder(80 * limit);

			for(int i = 0; i < Math.Min(limit, orgtext.Length); i++)
			{
				sb.Append(orgtext[i].Trim());
				sb.Append("\r\n");
			}
			// A hard cap of 120 characters per kept line, so a few very long lines cannot overflow
			// the field.
			s = sb.ToString().Substring(0, Math.Min(sb.ToString().Length, limit * 120)).TrimEnd();

			return s;
		}

		/// <summary>
		/// Loads all print options from the user's stored values, with the defaults given here for
		/// keys not yet stored.
		/// </summary>
		public ProjektDruck()
		{
			this.ProjektInfo				= this.GetBool("ProjektInfo", true);
			this.Beschreibung1				= this.GetBool("Beschreibung1", true);
			this.Beschreibung2				= this.GetBool("Beschreibung2", true);
			this.SeitenumbruchNachJedemProjekt = this.GetBool("SeitenumbruchNachJedemProjekt", false);
			this.NurAusgewähltesProjektAnzeigen = this.GetBool("NurAusgewähltesProjektAnzeigen", true);
			this.ProjektTermine				= this.GetBool("ProjektTermine", false);
			this.ProjektKontakte			= this.GetBool("ProjektKontakte", false);
			this.ProjektBelege				= this.GetBool("ProjektBelege", false);
			this.ProjektZeitdaten			= this.GetBool("ProjektZeitdaten", false);
			this.ProjektGesamteZeitdaten	= this.GetBool("ProjektGesamteZeitdaten", false);

			this.Beschreibung1Limit = this.GetInt("Beschreibung1Limit", 0);
			this.Beschreibung2Limit = this.GetInt("Beschreibung2Limit", 0);
			this.KontaktdatenLimit = this.GetInt("KontaktdatenLimit", 0);
			this.TermindatenLimit = this.GetInt("TermindatenLimit", 0);

			// Period choices are stored by their ID and looked up again through Zeitraum.GetByID,
			// with ID 0 as the default.
			this.TermineZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(this.GetInt("TermineZeitraum", 0));
			this.KontakteZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(this.GetInt("KontakteZeitraum", 0));
			this.BelegeZeitraum = WindowsControlLibrary.DruckEinstellungen.Zeitraum.GetByID(this.GetInt("BelegeZeitraum", 0));

			// An unstored date defaults to the value returned by the database connection's
			// GetDateTime.
			this.TermineVon = this.GetDate("TermineVon", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			this.TermineBis	= this.GetDate("TermineBis", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());

			this.KontakteVon = this.GetDate("KontakteVon", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			this.KontakteBis = this.GetDate("KontakteBis", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());

			this.BelegeVon	= this.GetDate("BelegeVon", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			this.BelegeBis	= this.GetDate("BelegeBis", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
		}
		
		/// <summary>
		/// Writes every option back under the same keys the constructor reads, so the next instance
		/// starts with these values.
		/// </summary>
		public void Save()
		{
			this.SetBool("ProjektInfo", ProjektInfo);
			this.SetBool("Beschreibung1", Beschreibung1);
			this.SetBool("Beschreibung2", Beschreibung2);
			this.SetBool("SeitenumbruchNachJedemProjekt", SeitenumbruchNachJedemProjekt);
			this.SetBool("NurAusgewähltesProjektAnzeigen", NurAusgewähltesProjektAnzeigen);
			this.SetBool("ProjektTermine", ProjektTermine);
			this.SetBool("ProjektKontakte", ProjektKontakte);
			this.SetBool("ProjektBelege", ProjektBelege);
			this.SetBool("ProjektZeitdaten", ProjektZeitdaten);
			this.SetBool("ProjektGesamteZeitdaten", ProjektGesamteZeitdaten);

			this.SetInt("Beschreibung1Limit",	Beschreibung1Limit);
			this.SetInt("Beschreibung2Limit",	Beschreibung2Limit);
			this.SetInt("KontaktdatenLimit",	KontaktdatenLimit);
			this.SetInt("TermindatenLimit",		TermindatenLimit);
			
			this.SetDate("TermineVon",	TermineVon);
			this.SetDate("TermineBis",	TermineBis);
			this.SetDate("KontakteVon", KontakteVon);
			this.SetDate("KontakteBis", KontakteBis);
			this.SetDate("BelegeVon",	BelegeVon);
			this.SetDate("BelegeBis",	BelegeBis);

			// Periods are stored as their ID, matching the GetByID lookup in the constructor.
			this.SetInt("TermineZeitraum",	TermineZeitraum.ID);
			this.SetInt("KontakteZeitraum", KontakteZeitraum.ID);
			this.SetInt("BelegeZeitraum",	BelegeZeitraum.ID);
		}

		/// <summary>
		/// Turns a value into something a DataRow cell accepts: a date wrapper becomes its Date,
		/// null becomes DBNull.Value, and anything else is passed through.
		/// </summary>
		private object NullConvert(object obj)
		{
			if(obj is FenvitoDate) return ((FenvitoDate)obj).Date;
			if(obj != null) return obj;
			return System.DBNull.Value;
		}

		// druck

		public void DruckVorschau()
		{
			// Fills dsProjekt and the subreport DataSets first; the returned export copy is not
			// used here.
			this.DataSetErzeugen();

			ArrayList param = new ArrayList();
			param.Add(new FormularModul.FormParam("BerichtsInformationen",this.BerichtsInformationen));
			param.Add(new FormularModul.FormParam("ProjektdatenAnzeigen",this.ProjektInfo));
			param.Add(new FormularModul.FormParam("Beschreibung1Anzeigen",this.Beschreibung1));
			param.Add(new FormularModul.FormParam("Beschreibung2Anzeigen",this.Beschreibung2));
			param.Add(new FormularModul.FormParam("SeitenumbruchNachJedemProjekt",this.SeitenumbruchNachJedemProjekt));
			param.Add(new FormularModul.FormParam("ProjektKontakte",this.ProjektKontakte));
			param.Add(new FormularModul.FormParam("ProjektTermine",this.ProjektTermine));
			param.Add(new FormularModul.FormParam("ProjektBelege",this.ProjektBelege));
			param.Add(new FormularModul.FormParam("ProjektZeitdaten",this.ProjektZeitdaten));
			param.Add(new FormularModul.FormParam("ProjektGesamteZeitdaten",this.ProjektGesamteZeitdaten));

			User user = User.Current;
			// Fixed module, report and area numbers passed unchanged to PreviewForm.
			int modulid = 14;
			int rptid = 1;
			int rptarea = 1;
			int dxerrtype = 0;
			ArrayList frmParams = param;
			string schmNam = string.Empty;
			DataSet dSRoot = dsProjekt;
			bool inclUsrParams = true;
			bool isTrainingMode = false;
			// Each subreport name is paired with the DataSet that holds its table.
			PreviewForm dlg = new PreviewForm(user, modulid, rptid, rptarea, dxerrtype, frmParams, schmNam, dSRoot, null, inclUsrParams, isTrainingMode, null,
				new SubreportDataSource("ZeitdatenUnterbericht",dsZeit),
				new SubreportDataSource("KontakteUnterbericht",dsKontakt),
				new SubreportDataSource("TermineUnterbericht",dsTermin),
				new SubreportDataSource("BelegeUnterbericht",dsBeleg),
				new SubreportDataSource("GesamtZeit",dsGesamtZeit));

			// Shows the preview as an MDI child window instead of a modal dialog.
			WindowsControlLibrary.MdiHelper.AddChild(dlg);
		}

		/// <summary>
		/// Collects the projects, fills every report table and returns a combined copy. In the
		/// all-hits case SetSuchParams must have run first, because the stored query is used;
		/// otherwise AktProjekt must be set.
		/// </summary>
		public System.Data.DataSet DataSetErzeugen()
		{
			if(!this.NurAusgewähltesProjektAnzeigen)
			{	//alle gefundenen Projekte erfassen

				//nur die IDs der gefundenen erfassen
				this.query = System.Text.RegularExpressions.Regex.Replace(this.query, "select(.*?)from", "select pr.projektID from", RegexOptions.IgnoreCase | RegexOptions.Singleline);

				IList projIDs = User.Current.Datenbankverbindung.getSingleColumn_Raw(query);

				//Projekte erzeugen
				Projekt p;
				// Each value of the ID column is unboxed as int, and one Projekt is created per
				// ID.
				foreach(int id in projIDs)
				{
					p = new Projekt(id);
					this.projekte.Add(p);
				}
			}
			else
			{
				this.projekte.Add(this.aktuellesProjekt);
			}

			// Each fill method first adds its (possibly empty) table and only then checks its
			// option flag, so the report always finds every table.
			ProjektFüllen(projekte);
			KontakteFüllen(projekte);
			TermineFüllen(projekte);
			BelegeFüllen(projekte);
			ZeitDatenErfassung(projekte);
			GesamtZeitErfassung(projekte);
			return this.CreateExportDataSet();
		}

		/// <summary>
		/// Copies the tables because a DataTable can belong to only one DataSet, and the originals
		/// stay in the DataSets the preview uses. Must run after the fill methods, since it looks
		/// the tables up by name.
		/// </summary>
		private System.Data.DataSet CreateExportDataSet()
		{
			System.Data.DataSet ds = new System.Data.DataSet("ExportDataSet");
			ds.Tables.AddRange(new System.Data.DataTable[]{
				dsProjekt.Tables["Projekt"].Copy(),
				dsZeit.Tables["ZeitDatenTable"].Copy(),
				dsTermin.Tables["Termine"].Copy(),
				dsBeleg.Tables["Belege"].Copy(),
				dsKontakt.Tables["Kontakte"].Copy(),
				dsGesamtZeit.Tables["GesamtZeitDatenTable"].Copy()
			});
			return ds;
		}

		/// <summary>
		/// One hours entry for a staff member or temp worker on a project.
		/// </summary>
		class ZeitDatenSatz
		{
			private int personNummer;
			private int projektID;
			private string vorName;
			private string name;
			private decimal stunden;
			private string bezeichnung;
			private typ eTyp;

			#region Konstruktor

			public ZeitDatenSatz(int PersonNummer, string VorName, string Name, decimal Stunden, string Bezeichnung, typ t, int ProjektID)
			{
				this.personNummer = PersonNummer;
				this.vorName = VorName;
				this.name = Name;
				this.stunden = Stunden;
				this.bezeichnung = Bezeichnung;
				this.eTyp = t;
				this.projektID = ProjektID;
			}
			#endregion

			#region Eigenschaften
			public int PersonNummer
			{
				get
				{
					return this.personNummer;
				}
			}

			public string VorName
			{
				get 
				{
					return this.vorName;
				}
			}

			public string Name
			{
				get 
				{
					return this.name;
				}
			}

			public decimal Stunden
			{
				get 
				{
					return this.stunden;
				}
			}

			public string Bezeichnung
			{
				get 
				{
					return this.bezeichnung;
				}
			}

			/// <summary>
			/// Returns the enum name, "Personal" or "Leiharbeiter", which ends up in the Typ
			/// column.
			/// </summary>
			public string Typ
			{
				get 
				{
					return this.eTyp.ToString();
				}
			}

			public int ProjektID
			{
				get 
				{
					return this.projektID;
				}
			}

			#endregion

			#region Methoden
			/// <summary>
			/// fügt den Stunden eines Projektes zur bereits vorhandenen Zahl hinzu
			/// (z.B: bei einem Leiharbeiter oder Personalsatz, bei dem mehr als nur eine Buchung für das Projekt vorhanden ist.
			/// </summary>
			/// <param name="h">Stundenwert, der hinzugefügt werden soll</param>
			public void Add2Stunden(decimal h)
			{
				this.stunden = this.stunden + h;
			}

			/// <summary>
			/// Two entries count as equal when person number and type match; project ID, hours and
			/// remark are ignored. GetPersonalZuProjekt relies on this to merge the hours of one
			/// person through IndexOf.
			/// </summary>
			public override bool Equals(object obj)
			{
				if(obj.GetType() != typeof(ZeitDatenSatz))
					return false;
				if(this.PersonNummer == ((ZeitDatenSatz)obj).PersonNummer && this.eTyp == ((ZeitDatenSatz)obj).eTyp)
					return true;
				else
					return false;
			}

			/// <summary>
			/// Consistent with Equals: staff hash to their number and temp workers to its negative,
			/// so the same number of each kind stays apart.
			/// </summary>
			public override int GetHashCode()
			{
				if(this.eTyp == typ.Personal)
					return this.PersonNummer;
				else
					return (-1 * this.PersonNummer);
			}

			public override string ToString()
			{
				return this.vorName + " " + this.name + ", " + this.bezeichnung;
			}

			#endregion
			public enum typ
			{
				Personal = 0,
				Leiharbeiter = 1
			}
		}

		/// <summary>
		/// Adds one entry per Projektstunden row of a staff member without merging, so a person
		/// with three bookings gives three entries. The list is created on the first row and stays
		/// null if no project has any row.
		/// </summary>
		private void BeteiligtesPersonalErfassen(ref System.Collections.Generic.List<ZeitDatenSatz> beteiligte, IList Projekte)
		{
			string query;
			for(int i = 0; i < projekte.Count; i++)
			{
				query = string.Empty;

				query += "select pers.nummer, pers.aVName, pers.aName, ps.fpstunden, ps.aBemerkungen ";
				query += "from Personal pers, Projektstunden ps, Projekte p, ProjektRessourcen pr ";
				query += "where p.projektid=pr.projektid and pr.persid=pers.persid and ps.projektressourcenid=pr.projektressourcenid ";
				// The project ID is joined into the SQL as an integer, one query per project.
				query += "and p.projektid=" + ((Projekt)projekte[i]).ID;

				using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
				{
					while(reader.Read())
					{
						if(beteiligte == null)
						{
							beteiligte = new System.Collections.Generic.List<ZeitDatenSatz>();
							beteiligte.Add(new ZeitDatenSatz(reader.GetInt32(0), reader.GetNullsafeString(1), reader.GetNullsafeString(2), reader.GetDecimal(3), reader.GetNullsafeString(4), ZeitDatenSatz.typ.Personal, ((Projekt)projekte[i]).ID));
						}
						else
						{
							beteiligte.Add(new ZeitDatenSatz(reader.GetInt32(0), reader.GetNullsafeString(1), reader.GetNullsafeString(2), reader.GetDecimal(3), reader.GetNullsafeString(4), ZeitDatenSatz.typ.Personal, ((Projekt)projekte[i]).ID));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as BeteiligtesPersonalErfassen but for temp workers, joined through leiharbid and
		/// marked as typ.Leiharbeiter.
		/// </summary>
		private void BeteiligteLeiharbeiterErfassen(ref System.Collections.Generic.List<ZeitDatenSatz> beteiligte, IList Projekte)
		{
			string selString;

			for(int i = 0; i < projekte.Count; i++)
			{
				selString = string.Empty;
				selString += "select l.nummer, l.aVName, l.aName, ps.fpStunden, ps.aBemerkungen ";
				selString += "from Leiharbeiter l, Projekte p, ProjektRessourcen pr, ProjektStunden ps ";
				selString += "where p.projektid=pr.projektid and pr.leiharbid=l.leiharbid and ps.projektressourcenid=pr.projektressourcenid ";
				selString += "and p.projektid =" + ((Projekt)projekte[i]).ID;

				using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(selString))
				{
					while(reader.Read())
					{
						if(beteiligte == null)
						{
							beteiligte = new System.Collections.Generic.List<ZeitDatenSatz>();
							beteiligte.Add(new ZeitDatenSatz(reader.GetInt32(0), reader.GetNullsafeString(1), reader.GetNullsafeString(2), reader.GetDecimal(3), reader.GetNullsafeString(4), ZeitDatenSatz.typ.Leiharbeiter, ((Projekt)projekte[i]).ID));
						}
						else
						{
							beteiligte.Add(new ZeitDatenSatz(reader.GetInt32(0), reader.GetNullsafeString(1), reader.GetNullsafeString(2), reader.GetDecimal(3), reader.GetNullsafeString(4), ZeitDatenSatz.typ.Leiharbeiter, ((Projekt)projekte[i]).ID));
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills ZeitDatenTable with the unmerged single bookings: all staff rows first, then all
		/// temp-worker rows.
		/// </summary>
		private void ZeitDatenErfassung(IList Projekte)
		{
			System.Collections.Generic.List<ZeitDatenSatz> zdsList = null;

			System.Data.DataTable dt = new System.Data.DataTable("ZeitDatenTable");
			DataColumn pID = dt.Columns.Add("ProjektID",typeof(int));
			DataColumn typ = dt.Columns.Add("Typ",typeof(string));
			DataColumn pNum = dt.Columns.Add("PersNummer",typeof(string));
			DataColumn vorN = dt.Columns.Add("Vorname",typeof(string));
			DataColumn nam  = dt.Columns.Add("Name",typeof(string));
			DataColumn h = dt.Columns.Add("Stunden",typeof(string));
			DataColumn bm   = dt.Columns.Add("Bezeichnung",typeof(string));

			// The table is added before the flag check so it exists even when this section is
			// switched off.
			dsZeit.Tables.Add(dt);

			if(!ProjektZeitdaten)
				return;

			this.BeteiligtesPersonalErfassen(ref zdsList, Projekte);
			this.BeteiligteLeiharbeiterErfassen(ref zdsList, Projekte);

			// Null means neither query returned a row for any project.
			if(zdsList != null)
			{
				System.Data.DataRow dr = null;

				//alle DatenSätze in dynamische Liste packen
				for(int i = 0; i < zdsList.Count; i++)
				{
					dr = dt.NewRow();
					dr[pID] = zdsList[i].ProjektID;
					dr[typ] = zdsList[i].Typ;
					dr[pNum] = zdsList[i].PersonNummer;
					dr[vorN] = zdsList[i].VorName;
					dr[nam] = zdsList[i].Name;
					// Hours are stored as text in the current culture's number format, since the
					// column is a string.
					dr[h] = zdsList[i].Stunden.ToString();
					dr[bm] = zdsList[i].Bezeichnung;

					dt.Rows.Add(dr);
				}
			}
		}

		/// <summary>
		/// Adds one row per project. ID is always set; the other columns are filled only when
		/// ProjektInfo is set, otherwise they stay empty.
		/// </summary>
		private void ProjektFüllen(IList projekte)
		{
			System.Data.DataTable dt = new System.Data.DataTable("Projekt");
			DataColumn id  = dt.Columns.Add("ID", typeof(int));
			DataColumn nr  = dt.Columns.Add("nummer", typeof(string));
			DataColumn bez = dt.Columns.Add("Bezeichnung", typeof(string));
			DataColumn von = dt.Columns.Add("DateStart", typeof(System.DateTime));
			DataColumn bis = dt.Columns.Add("DateEnde", typeof(System.DateTime));
			DataColumn bea = dt.Columns.Add("Bearbeiter", typeof(string));
			DataColumn b1  = dt.Columns.Add("Beschreibung1", typeof(string));
			DataColumn b2  = dt.Columns.Add("Beschreibung2", typeof(string));
			dsProjekt.Tables.Add(dt);

			foreach(Projekt p in projekte)
			{
				DataRow row = dt.NewRow();

				row[id] = p.ID;
				if(ProjektInfo)
				{
					row[nr] = p.Nummer;
					row[b1] = p.Beschreibung;
					row[b2] = p.Text;
					// A missing editor becomes an empty string instead of an error.
					row[bea] = p.Bearbeiter==null ? "" : p.Bearbeiter.VollName;
					row[bez] = p.Bezeichnung;
					// Start and end go through NullConvert, so a missing date becomes DBNull in
					// the DateTime column.
					row[von] = NullConvert(p.Start);
					row[bis] = NullConvert(p.Abschluss);
				}
				
				dt.Rows.Add(row);
			}
		}

		/// <summary>
		/// Loads each project's appointments through a static method found by type and method name
		/// in the PIM assembly, within the stored from/to bounds.
		/// </summary>
		private void TermineFüllen(IList projekte)
		{
			System.Data.DataTable dt = new System.Data.DataTable("Termine");
			DataColumn id = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn terminzeit = dt.Columns.Add("Zeit", typeof(string));
			DataColumn betreff = dt.Columns.Add("Betreff", typeof(string));
			DataColumn terminDaten = dt.Columns.Add("Daten", typeof(string));
			dsTermin.Tables.Add(dt);

			if(ProjektTermine)
			{
				ITermin[] termine;

				foreach(Projekt p in projekte)
				{
					termine = (ITermin[])ObjectSupport.InvokeStaticMethod(Dlls.PimModul, "PIMModul.Termin", "ProjektTermine",
						p.ID, this.TermineVon==System.DateTime.MinValue ? null : new FenvitoDate(this.TermineVon), this.TermineBis==System.DateTime.MinValue ? null : new FenvitoDate(this.TermineBis));

					foreach(ITermin x in termine)
					{
						DataRow row = dt.NewRow();
						row[id] = p.ID;
						row[betreff] = x.Betreff;

						string bemerkungen;
						// RTF remarks are converted to plain text before LimitString counts their
						// lines.
						if(Converter.IsRichText(x.Bemerkungen))
							//wenn Text im RTF Format vorliegt, dann muss der Text erst konvertiert werden
							bemerkungen = Converter.ConvertRtfToText(x.Bemerkungen);
						else
							bemerkungen = x.Bemerkungen;
						row[terminDaten] = LimitString(bemerkungen, TermindatenLimit);
						// Shows date and start time, or only the date when the appointment has no
						// time.
						row[terminzeit] = x.TerminBeginn.Date.ToShortDateString() + (x.OhneUhrzeit ? "" : " "+x.TerminBeginn.ToShortTimeString());

						dt.Rows.Add(row);
					}
				}
			}
		}

		/// <summary>
		/// Like TermineFüllen but for contacts from the merchandise assembly; the Projekt object,
		/// not its ID, is passed to the static method.
		/// </summary>
		private void KontakteFüllen(IList projekte)
		{
			System.Data.DataTable dt = new System.Data.DataTable("Kontakte");
			DataColumn id    = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn ansID = dt.Columns.Add("AnsprechpartnerID", typeof(int));
			DataColumn art   = dt.Columns.Add("Art", typeof(string));
			DataColumn datzeit = dt.Columns.Add("Zeit", typeof(string));
			DataColumn betr  = dt.Columns.Add("Betreff", typeof(string));
			DataColumn dat   = dt.Columns.Add("Daten", typeof(string));
			dsKontakt.Tables.Add(dt);

			if(ProjektKontakte)
			{
				IKontakt[] kon;

				foreach(Projekt p in projekte)
				{
					kon = (IKontakt[])ObjectSupport.InvokeStaticMethod(Dlls.WaWi, "MarketingModul.Kontakt", "ProjektKontakte",
						p, this.KontakteVon==System.DateTime.MinValue ? null : new FenvitoDate(this.KontakteVon), this.KontakteBis==System.DateTime.MinValue ? null : new FenvitoDate(this.KontakteBis));

					foreach(IKontakt k in kon)
					{
						DataRow row = dt.NewRow();
						row[id] = p.ID;
						// Date and the contact's time text are joined with one space.
						row[datzeit] = k.Date.Date.ToShortDateString() + " " + k.Uhrzeit;
						row[art] = k.Kontaktart;
						row[betr] = k.Betreff;

						string bemerkungen;
						if(Converter.IsRichText(k.Bemerkungen))
							//wenn Text im RTF Format vorliegt, dann muss der Text erst konvertiert werden
							bemerkungen = Converter.ConvertRtfToText(k.Bemerkungen);
						else
							bemerkungen = k.Bemerkungen;
						row[dat] = LimitString(bemerkungen, KontaktdatenLimit);

						dt.Rows.Add(row);
					}
				}
			}
		}

		/// <summary>
		/// The static BelegSuche method returns a SQL string for the project's documents within the
		/// date bounds, and that string is then run here.
		/// </summary>
		private void BelegeFüllen(IList projekte)
		{
			System.Data.DataTable dt = new System.Data.DataTable("Belege");
			DataColumn id    = dt.Columns.Add("ProjektID", typeof(int));
			DataColumn Typ   = dt.Columns.Add("BelegTyp", typeof(string));
			DataColumn Adr 	 = dt.Columns.Add("Objekt", typeof(string));
			DataColumn pos   = dt.Columns.Add("Positionen", typeof(int));
			DataColumn bnr   = dt.Columns.Add("Belegnummer", typeof(string));
			DataColumn dat   = dt.Columns.Add("BelegDatum", typeof(System.DateTime));
			DataColumn faell = dt.Columns.Add("Fälligkeitsdatum", typeof(System.DateTime));
			DataColumn geswert = dt.Columns.Add("Gesamtwert", typeof(decimal));
			dsBeleg.Tables.Add(dt);

			if(ProjektBelege)
			{
				foreach(Projekt p in projekte)
				{
					string query = (string)ObjectSupport.InvokeStaticMethod(Dlls.WaWi, "BelegeModul.BelegSuche", "ProjektBelegeLaden",
						p.ID, this.BelegeVon==System.DateTime.MinValue ? null : new FenvitoDate(this.BelegeVon), this.BelegeBis==System.DateTime.MinValue ? null : new FenvitoDate(this.BelegeBis));

					using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(query))
					{
						while(reader.Read())
						{
							DataRow row = dt.NewRow();
							row[id]   = p.ID;
							// The numeric document type is mapped to its short symbol for the
							// BelegTyp column.
							BelegTyp typ = (BelegTyp)reader.GetInt32("BelegTyp");
							row[Typ]  = BelegeModul.BelegeToolkit.BelegTypKurzzeichen(typ);
							row[bnr]  = reader.GetString("belegnummer");
							row[pos]  = reader.GetString("positionen");
							row[Adr]  = reader.GetString("aObjektBez");
							row[dat]   = reader.GetDateTime("dateAusgang");
							row[faell] = reader.GetDateTime("dateFaellig");
							decimal gesamtwert = reader.GetDecimal("fpGesamtwert");
							BruttoNetto bruttoNetto = BruttoNetto.GetByID(reader.GetInt32("eBruttoNetto")); 
							// Net totals are taken as they are; any other setting adds the tax
							// amount. For example, 100 plus 19 tax gives 119 formatted with two
							// decimals.
							if(bruttoNetto == BruttoNetto.Netto)
							{
								row[geswert] = gesamtwert;
							}
							else
							{
								row[geswert] = (gesamtwert+reader.GetDecimal("fpSteuerBetrag")).ToString("n2");
							}
							
							dt.Rows.Add(row);
						}
					} // using
				}
			}
		}

		/// <summary>
		/// Reads all hour bookings of one kind for one project and merges them per person into
		/// leute. For example, two rows for person 17 with 3.5 and 2 hours become one entry with
		/// 5.5 hours, which keeps the first row's remark.
		/// </summary>
		private void GetPersonalZuProjekt(ref System.Collections.Generic.List<ZeitDatenSatz> leute, Projekt p, ZeitDatenSatz.typ typ)
		{
			ZeitDatenSatz zds;

			// nummer, aVName, aName, fpStunden, aBemerkungen 
			string selString = string.Empty;
			int index = -1;

			if(typ == ZeitDatenSatz.typ.Personal)
			{
				selString += "select pers.nummer, pers.aVName, pers.aName, ps.fpstunden, ps.aBemerkungen ";
				selString += "from Personal pers, Projektstunden ps, Projekte p, ProjektRessourcen pr ";
				selString += "where p.projektid=pr.projektid and pr.persid=pers.persid and ps.projektressourcenid=pr.projektressourcenid ";
			}
			else if(typ == ZeitDatenSatz.typ.Leiharbeiter)
			{
				selString += "select l.nummer, l.aVName, l.aName, ps.fpStunden, ps.aBemerkungen ";
				selString += "from Leiharbeiter l, Projekte p, ProjektRessourcen pr, ProjektStunden ps ";
				selString += "where p.projektid=pr.projektid and pr.leiharbid=l.leiharbid and ps.projektressourcenid=pr.projektressourcenid ";
			}
			// The project filter is appended to whichever of the two queries was built.
			selString += "and p.projektid=" + p.ID;

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(selString))
			{
				while(reader.Read())
				{
					// The first row of a null list is added directly; once the list exists, even
					// empty after Clear, each row goes through the IndexOf merge.
					if(leute == null)
					{
						leute = new System.Collections.Generic.List<ZeitDatenSatz>();
						leute.Add(new ZeitDatenSatz(reader.GetInt32(0), reader.GetNullsafeString(1), reader.GetNullsafeString(2), reader.GetDecimal(3), reader.GetNullsafeString(4), typ, p.ID));
					}
					else
					{
						zds = new ZeitDatenSatz(reader.GetInt32(0), reader.GetNullsafeString(1), reader.GetNullsafeString(2), reader.GetDecimal(3), reader.GetNullsafeString(4), typ, p.ID);
						index = leute.IndexOf(zds);
						if(index == -1)
							leute.Add(zds);
						else
							leute[index].Add2Stunden(zds.Stunden);
					}
				}
			}
		}

		/// <summary>
		/// Fills GesamtZeitDatenTable with merged totals per person: for each project, staff first,
		/// then temp workers.
		/// </summary>
		private void GesamtZeitErfassung(IList projekte)
		{
			#region Spalten und allgemeine Variablen setzen

			System.Collections.Generic.List<ZeitDatenSatz> zdsList = null;

			System.Data.DataTable dt = new System.Data.DataTable("GesamtZeitDatenTable");
			DataColumn pID = dt.Columns.Add("ProjektID",typeof(int));
			DataColumn typ = dt.Columns.Add("Typ",typeof(string));
			DataColumn pNum = dt.Columns.Add("PersNummer",typeof(string));
			DataColumn vorN = dt.Columns.Add("Vorname",typeof(string));
			DataColumn nam  = dt.Columns.Add("Name",typeof(string));
			DataColumn h = dt.Columns.Add("Stunden",typeof(string));
			DataColumn bm   = dt.Columns.Add("Bezeichnung",typeof(string));

			dsGesamtZeit.Tables.Add(dt);

			if(!ProjektGesamteZeitdaten)
				return;
		
			#endregion

			foreach(Projekt p in projekte)
			{
				//Personal erfassen
				GetPersonalZuProjekt(ref zdsList, p, ZeitDatenSatz.typ.Personal);

				System.Data.DataRow dr = null;

				// Ensures a list exists even when the project has no staff bookings, so Clear and
				// the following merge calls work on it.
				if(zdsList == null)
					zdsList = new System.Collections.Generic.List<ZeitDatenSatz>();

				//alle DatenSätze in dynamische Liste packen
				for(int i = 0; i < zdsList.Count; i++)
				{
					dr = dt.NewRow();
					dr[pID] = zdsList[i].ProjektID;
					dr[typ] = zdsList[i].Typ;
					dr[pNum] = zdsList[i].PersonNummer;
					dr[vorN] = zdsList[i].VorName;
					dr[nam] = zdsList[i].Name;
					dr[h] = zdsList[i].Stunden.ToString();
					dr[bm] = zdsList[i].Bezeichnung;
					dt.Rows.Add(dr);
				}
				// Cleared so temp workers are not merged into staff entries and the next project
				// starts empty.
				zdsList.Clear();

				//Leiharbeiter erfassen
				GetPersonalZuProjekt(ref zdsList, p, ZeitDatenSatz.typ.Leiharbeiter);

				if(zdsList == null)
					return;

				//alle DatenSätze in dynamische Liste packen
				for(int i = 0; i < zdsList.Count; i++)
				{
					dr = dt.NewRow();
					dr[pID] = zdsList[i].ProjektID;
					dr[typ] = zdsList[i].Typ;
					dr[pNum] = zdsList[i].PersonNummer;
					dr[vorN] = zdsList[i].VorName;
					dr[nam] = zdsList[i].Name;
					dr[h] = zdsList[i].Stunden.ToString();
					dr[bm] = zdsList[i].Bezeichnung;
					dt.Rows.Add(dr);
				}
				// Cleared again so the next project's staff totals start from zero.
				zdsList.Clear();
			}
		}
	}
}
