/*
 * Models one row of the Arbeitsgangstatus table for a production order position: a status, its
 * reported amount in Wert, derived amounts such as Istmenge and Mehrarbeit, and an optional worker
 * or machine. GetHistory loads every row of an order and groups the rows by position. It deletes
 * the BDE rows of some positions, recomputes running totals in query order and writes changed rows
 * back through Update. Save inserts an unsaved entry and stores the generated key, Update rewrites
 * a saved one and Delete removes it. Two comparers sort entries by date, status rank, entry kind
 * and Istmenge.
 */
using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary;
using Benutzerverwaltung;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
	public class FertigungsauftragHistory
	{
        // Felder
        private FertigungsauftragPosition	fap;

        /// <summary>
        /// Position key (column positionID). GetHistory groups entries by this value.
        /// </summary>
        private int				fapID;
		/// <summary>
		/// Primary key of the Arbeitsgangstatus row. Save sets it from the generated key, and
		/// Delete issues no DELETE while it is zero.
		/// </summary>
		private int				fahID;
		/// <summary>
		/// Zero in maschinenID or arbeitskraftID means no machine or no worker. IstMaschineneintrag
		/// and IstPersonaleintrag test exactly this, and Save and Update pass both IDs through
		/// DB_Connection.NullsafeInt.
		/// </summary>
		private int				maschinenID;
		private int				arbeitskraftID;
		private string			arbeitskraftBezeichnung;
		private string			maschinenBezeichnung;
		/// <summary>
		/// Raw status ID. Status converts it to and from Enum.ArbeitsgangStatus via GetByID.
		/// </summary>
		private int				eStatus;
		private FenvitoDate		dateEintrag;

		/// <summary>
		/// The amount this entry reports (column Positionen). GetHistory adds these into
		/// per-position running totals.
		/// </summary>
		private WertEinheit		wert;
		/// <summary>
		/// The five amounts below are created with new WertEinheit() when first read through their
		/// properties, so Save and Update always get an object for them. Wert has no such default.
		/// </summary>
		private WertEinheit		wesollmenge;
		private WertEinheit		weistmenge;
		private WertEinheit		weausschuss;
		private WertEinheit		wenacharbeit;
		private WertEinheit		wemehrarbeit;
		
		/// <summary>
		/// GetHistory and PoolGrößeDecimal raise values below 1 to 1.
		/// </summary>
		public	int				PoolGröße;
		/// <summary>
		/// Stored as bBDEEingabe 1 or 0. When GetHistory loads a row, it sets this only for the
		/// value 1.
		/// </summary>
		public	bool			BDEEingabe = true;

		public	bool			BeiBerechnungIgnorieren;
		public	bool			MarkedAsDeleted;
		/// <summary>
		/// When IstVirtuell is set, Save, Update and Delete return without touching the database.
		/// </summary>
		public	bool			IstVirtuell;

		// Klasseneigenschaften
		private bool			isNew;

		// EIgenschaften
		public FertigungsauftragPosition Fap
		{
			get
			{
                return this.fap;
			}
			set
			{
                this.fap = value;
			}
		}
		public int ID
		{
			get
			{
				return this.fahID;
			}
			set
			{
				this.fahID = value;
			}
		}
		public int FapID
		{
			get
			{
				return this.fapID;
			}
			set
			{
				this.fapID = value;
			}
		}
		public int ArbeitskraftID
		{
			get
			{
				return this.arbeitskraftID;
			}
		}
		public int MaschinenID
		{
			get
			{
				return this.maschinenID;
			}
		}
		public Enum.ArbeitsgangStatus Status
		{
			get
			{
				return Enum.ArbeitsgangStatus.GetByID(this.eStatus);
			}
			set
			{
				this.eStatus = value.ID;
			}
		}
		public FenvitoDate EingetragenAm
		{
			get
			{
				return this.dateEintrag;
			}
			set
			{
				this.dateEintrag = value;
			}
		}
		public WertEinheit Wert
		{
			get
			{
				return this.wert;
			}
			set
			{
				this.wert = value;
			}
		}
		public WertEinheit Sollmenge
		{
			get
			{
				if (this.wesollmenge != null)
				{
					return this.wesollmenge;
				}
				else
				{
					this.wesollmenge = new WertEinheit();
					return this.wesollmenge;
				}
			}
			set
			{
				this.wesollmenge = value;
			}
		}
		public WertEinheit Istmenge
		{
			get
			{
				if (this.weistmenge != null)
				{
					return this.weistmenge;
				}
				else
				{
					this.weistmenge = new WertEinheit();
					return this.weistmenge;
				}
			}
			set
			{
				this.weistmenge = value;
			}
		}
		public WertEinheit Ausschuss
		{
			get
			{
				if (this.weausschuss != null)
				{
					return this.weausschuss;
				}
				else
				{
					this.weausschuss = new WertEinheit();
					return this.weausschuss;
				}
			}
			set
			{
				this.weausschuss = value;
			}
		}
		public WertEinheit Nacharbeit
		{
			get
			{
				if (this.wenacharbeit != null)
				{
					return this.wenacharbeit;
				}
				else
				{
					this.wenacharbeit = new WertEinheit();
					return this.wenacharbeit;
				}
			}
			set
			{
				this.wenacharbeit = value;
			}
		}
		public WertEinheit Mehrarbeit
		{
			get
			{
				if (this.wemehrarbeit != null)
				{
					return this.wemehrarbeit;
				}
				else
				{
					this.wemehrarbeit = new WertEinheit();
					return this.wemehrarbeit;
				}
			}
			set
			{
				this.wemehrarbeit = value;
			}
		}
		public string ArbeitskraftName
		{
			get
			{
				return this.arbeitskraftBezeichnung;
			}
			set
			{
				this.arbeitskraftBezeichnung = value;
			}
		}
		public string Maschinenbezeichung
		{
			get
			{
				return this.maschinenBezeichnung;
			}
			set
			{
				this.maschinenBezeichnung = value;
			}
		}
		/// <summary>
		/// Reads through Fap, which only the copy constructor and the setter assign. Fap must be
		/// set before this is read.
		/// </summary>
		public string PositionsName
		{
			get
			{
				return this.Fap.Bezeichnung;
			}
		}
		public string PositionsNummerText
		{
			get
			{
				return this.Fap.PositionsNummerText;
			}
		}
		/// <summary>
		/// True for entries built by the public constructor and after Delete. False for rows loaded
		/// by GetHistory and after a successful Save.
		/// </summary>
		public bool IsNew
		{
			get
			{
				return this.isNew;
			}
		}
		public bool IstPersonaleintrag
		{
			get
			{
				return !(this.arbeitskraftID == 0);
			}
		}
		public bool IstMaschineneintrag
		{
			get
			{
				return !(this.MaschinenID == 0);
			}
		}
		/// <summary>
		/// The getter also writes back. Example: PoolGröße = -2 yields 1m and leaves the field at
		/// 1.
		/// </summary>
		public decimal PoolGrößeDecimal
		{
			get
			{
				if (this.PoolGröße < 1)
				{
					this.PoolGröße = 1;
				}
				return Convert.ToDecimal(this.PoolGröße);
			}
		}

        // Konstruktoren
		private FertigungsauftragHistory()
		{
		}
		/// <summary>
		/// Creates an unsaved entry, so the first Update inserts it through Save. The entry time
		/// comes from the database connection's GetDateTime, not the local clock.
		/// </summary>
		public FertigungsauftragHistory(int fapID, int arbeitskraftID, int maschinenID, Enum.ArbeitsgangStatus agStatus, WertEinheit menge, int poolGröße, bool bdeEingabe)
		{
			this.FapID			= fapID;
			this.arbeitskraftID	= arbeitskraftID;
			this.maschinenID	= maschinenID;
			this.Status			= agStatus;
			this.EingetragenAm	= new FenvitoDate(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime());
			this.Wert			= menge;
			
			this.PoolGröße	= poolGröße;
			this.BDEEingabe	= bdeEingabe;
			
			this.isNew = true;
		}
		/// <summary>
		/// Copies every private field plus PoolGröße and BDEEingabe. BeiBerechnungIgnorieren,
		/// MarkedAsDeleted and IstVirtuell keep their default false.
		/// </summary>
		public FertigungsauftragHistory(FertigungsauftragHistory fah)
		{
			this.fap						= fah.fap;
			this.fapID						= fah.fapID;
			this.fahID						= fah.fahID;
			this.maschinenID				= fah.maschinenID;
			this.arbeitskraftID				= fah.arbeitskraftID;
			this.arbeitskraftBezeichnung	= fah.arbeitskraftBezeichnung;
			this.maschinenBezeichnung		= fah.maschinenBezeichnung;
			this.eStatus					= fah.eStatus;
			this.dateEintrag				= fah.dateEintrag;
			this.wert						= fah.wert;
			
			this.wesollmenge				= fah.wesollmenge;
			this.weistmenge					= fah.weistmenge;
			this.weausschuss				= fah.weausschuss;
			this.wenacharbeit				= fah.wenacharbeit;
			this.wemehrarbeit				= fah.wemehrarbeit;

			this.PoolGröße					= fah.PoolGröße;
			this.BDEEingabe					= fah.BDEEingabe;
			
			this.isNew						= fah.isNew;
		}

        // Methoden
		public static ArrayList GetHistory(int auftragID)
		{
			// produktionspositionen maps a position ID to an ArrayList of its entries in query
			// order. loeschen collects the IDs of positions whose BDE rows are to be removed.
			ArrayList result			= new ArrayList();
			Hashtable produktionspositionen	= new Hashtable();
			ArrayList loeschen			= new ArrayList();
						
			// statussort ranks status IDs 1, 13, 5, 4, 12 and 7 as 1 to 6 and any other ID as 7.
			// Within a position and timestamp, rows arrive in that order, which matters because
			// the running totals below build up in list order.
			string cmdText = @"
SELECT * FROM 
( SELECT s.*, 
	rhAK.aBezeichnung AS bezAK, 
	rhMasch.aBezeichnung AS bezMasch, 
	pos.fpSollmenge, pos.fpSollmengeWE,
	IF (s.eStatus = 1,1,IF (s.eStatus = 13,2,IF (s.eStatus = 5,3,IF (s.eStatus = 4,4,IF (s.eStatus = 12,5,IF (s.eStatus = 7,6,7)))))) AS statussort
	FROM 
		Arbeitsgangstatus s 
				JOIN fertigungsauftragsposition pos ON s.positionID = pos.PositionID
				LEFT JOIN Arbeitskraft ak ON s.arbeitskraftID = ak.arbeitskraftID
				LEFT JOIN RessourcenHeader rhAK ON rhAK.RessourcenHeaderID = ak.RessourcenHeaderID
				LEFT JOIN Maschine m ON s.MaschinenID = m.MaschinenID
				LEFT JOIN RessourcenHeader rhMasch ON rhMasch.RessourcenHeaderID = m.RessourcenHeaderID 
	WHERE pos.AuftragID = " + auftragID + @" ) AS tabl ORDER BY tabl.positionID ASC, tabl.dateEintrag ASC, tabl.statussort ASC, tabl.arbeitskraftID, tabl.MaschinenID";

			FertigungsauftragHistory fah;
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(cmdText, null))
			{
				while (reader.Read())
				{
					fah							= new FertigungsauftragHistory();
					fah.fapID					= reader.GetInt32("positionID");
					fah.fahID					= reader.GetInt32("ArbeitsgangstatusID");
					fah.arbeitskraftID			= reader.GetNullsafeInt("arbeitskraftID");
					fah.maschinenID				= reader.GetNullsafeInt("maschinenID");
					fah.arbeitskraftBezeichnung	= reader.GetString("bezAK");
					fah.maschinenBezeichnung	= reader.GetString("bezMasch");
					fah.eStatus					= reader.GetInt32("eStatus");
					fah.dateEintrag				= reader.GetFenvitoDate("dateEintrag");

					// The column Positionen becomes Wert. The other amounts are read from their
					// same-named columns.
					fah.wert						= WE.GetWertEinheit(reader, "positionen");
					fah.weistmenge					= WE.GetWertEinheit(reader, "Istmenge");
					fah.wesollmenge					= WE.GetWertEinheit(reader, "Sollmenge"); 
					fah.Mehrarbeit					= WE.GetWertEinheit(reader, "Mehrarbeit");
					fah.Ausschuss					= WE.GetWertEinheit(reader, "Ausschuss");
					fah.Nacharbeit					= WE.GetWertEinheit(reader, "Nacharbeit");

					fah.BDEEingabe					= reader.GetInt16("bBDEEingabe") == 1;
					fah.PoolGröße					= reader.GetInt32("PoolSize");
					
					// A pool size of 0 or negative is stored as 1, the same rule PoolGrößeDecimal
					// applies.
					if (fah.PoolGröße < 1)
					{
						fah.PoolGröße = 1;
					}

					// Marks the position when a non-BDE row has neither worker nor machine and its
					// amount equals the position's fpSollmenge. A position marked twice makes the
					// removal pass run again, but that pass finds no BDE entries left.
					if (!fah.BDEEingabe && fah.arbeitskraftID == 0 && fah.maschinenID == 0 && WE.GetWertEinheit(reader, "fpSollmenge") == fah.wert)
					{
						loeschen.Add(fah.fapID);
					}
					
					fah.isNew					= false;

					// First entry of a position creates its list. Later entries are appended,
					// keeping query order.
					ArrayList fahList = (ArrayList)produktionspositionen[fah.fapID];

					if (fahList == null)
					{
						fahList = new ArrayList();
						produktionspositionen.Add(fah.fapID, fahList);
					}
					
					fahList.Add(fah);
				}
			}

			// For each marked position, every BDE entry is deleted from the database and dropped
			// from the list, while non-BDE entries stay. Iterating backwards keeps RemoveAt from
			// shifting indices that are still to be visited.
			foreach (int fapID in loeschen)
			{
				ArrayList history = (ArrayList)produktionspositionen[fapID];

				if (history != null)
				{
					for (int i = history.Count - 1; i >= 0; i--)
					{
						if (((FertigungsauftragHistory) history[i]).BDEEingabe)
						{
							User.Current.Datenbankverbindung.nonquery("DELETE FROM Arbeitsgangstatus WHERE ArbeitsgangstatusID = " + ((FertigungsauftragHistory) history[i]).ID);
							history.RemoveAt(i);
						}
					}
				}
			}

			// Hashtable enumeration order is unspecified. The result keeps each position's entries
			// together and in query order, but the positions themselves come out in no defined
			// order.
			foreach (DictionaryEntry loop in produktionspositionen)
			{
				ArrayList history = (ArrayList)loop.Value;

				if (history != null)
				{		
					// Running totals, reset for each position: istMenge for quantity reports,
					// istZeit for set-up time, and wkZeit and maZeit for worker and machine time.
					WertEinheit istMenge = null;
					WertEinheit istZeit  = null;
					WertEinheit wkZeit   = null;
					WertEinheit maZeit	 = null;

					for (int i = 0; i < history.Count; i++)
					{
						FertigungsauftragHistory fah2	= (FertigungsauftragHistory) history[i];
						
						// ------------------------------------
						// Nur für Ausschussmeldungen,
						// zurückgemeldet, Mehrarbeit, Nacharbeit
						if (fah2.Status == Enum.ArbeitsgangStatus.Mehrarbeit || fah2.Status == Enum.ArbeitsgangStatus.Zurückgemeldet || fah2.Status == Enum.ArbeitsgangStatus.Ausschuss ||
							fah2.Status == Enum.ArbeitsgangStatus.Nacharbeit)
						{
							// Any exception skips only this entry's write-back. A change made to
							// istMenge before the throw stays in effect for later entries.
							try
							{
								// Mehrarbeit and Zurückgemeldet add their amount, Ausschuss
								// subtracts it, and Nacharbeit adds zero in the same unit.
								WertEinheit tmpMenge = null;

								if (fah2.Status == Enum.ArbeitsgangStatus.Mehrarbeit)
									tmpMenge = new WertEinheit(fah2.Wert);

								if (fah2.Status == Enum.ArbeitsgangStatus.Zurückgemeldet)
									tmpMenge = new WertEinheit(fah2.Wert);

								if (fah2.Status == Enum.ArbeitsgangStatus.Ausschuss)
									tmpMenge = new WertEinheit(0 - fah2.Wert.Wert, fah2.Wert.AktEinheit);

								if (fah2.Status == Enum.ArbeitsgangStatus.Nacharbeit)
								{
									tmpMenge = new WertEinheit(0, fah2.Wert.AktEinheit);
								}

								if (istMenge == null)
									istMenge = new WertEinheit(tmpMenge);
								else
									istMenge += tmpMenge;

								// Example with Sollmenge 100: reports of 60 and 50 bring istMenge
								// to 60, then 110. The second entry gets Istmenge 100 (capped at
								// Sollmenge) and Mehrarbeit 10. A following Ausschuss of 20 brings
								// istMenge to 90, giving Istmenge 90 and Mehrarbeit 0.
								WertEinheit neummenge;
								WertEinheit mehr = new WertEinheit();
								if (fah2.Sollmenge >= istMenge)
								{
									neummenge = new WertEinheit(istMenge);
								}
								else
									neummenge = new WertEinheit(fah2.Sollmenge);
							
								mehr = istMenge - fah2.Sollmenge;
								if (mehr.Wert < 0)
									mehr.Wert = 0;
							
								// Writes back only if Istmenge or Mehrarbeit differs from the
								// stored value, so unchanged entries cause no UPDATE.
								WertEinheit check1 = neummenge - fah2.Istmenge;
								WertEinheit check2 = mehr - fah2.Mehrarbeit;
							
								if (check1.Wert != 0 || check2.Wert != 0)
								{
									fah2.Istmenge	= neummenge;
									fah2.Mehrarbeit = mehr;
									fah2.Update();
								}
							}
							catch
							{
							}

							continue;
						}
						
						// Only worker entries add to istZeit, but every set-up entry receives the
						// current sum as Istmenge. Example: worker 30, machine 20, then worker 15
						// give Istmenge 30, 30 and 45.
						if (fah2.Status == Enum.ArbeitsgangStatus.Rüstzeit)
						{
							try
							{
								if (istZeit == null)
									istZeit	= new WertEinheit(0, fah2.Wert.AktEinheit);

								if (fah2.IstPersonaleintrag)
									istZeit	+= fah2.Wert;

								WertEinheit check = istZeit - fah2.Istmenge;
							
								if (check.Wert != 0) 
								{
									fah2.Istmenge = istZeit;
									fah2.Update();
								}
							}
							catch
							{
							}

							continue;
						}
						
						// Worker time and machine time are summed separately. An entry with both
						// IDs counts toward both sums but is checked against the worker sum.
						// Adding check sets Istmenge to that running sum, and entries with neither
						// ID keep check at 0.
						if (fah2.Status == Enum.ArbeitsgangStatus.Zeiterfassung)
						{
							try
							{
								if (wkZeit == null)
									wkZeit = new WertEinheit(0, fah2.Wert.AktEinheit);

								if (maZeit == null)
									maZeit = new WertEinheit(0, fah2.Wert.AktEinheit);

								if (fah2.IstPersonaleintrag)
									wkZeit += fah2.Wert;

								if (fah2.IstMaschineneintrag)
									maZeit	+= fah2.Wert;
							
								WertEinheit check = new WertEinheit(0, fah2.Wert.AktEinheit);

								if (fah2.IstPersonaleintrag)
									check = wkZeit - fah2.Istmenge;
								else if (fah2.IstMaschineneintrag)
									check = maZeit - fah2.Istmenge;

								if (check.Wert != 0)
								{
									fah2.Istmenge += check;
									fah2.Update();
								}
							}
							catch
							{
							}

							continue;
						}
					}

					// Entries of other statuses pass through unchanged. They are still part of the
					// result.
					result.AddRange(history);
				}
			}

			return result;
		}
		/// <summary>
		/// Only unsaved, non-virtual entries are inserted, and any other call returns silently.
		/// Wert must be set, while the five derived amounts are created on read if missing.
		/// </summary>
		public void Save()
		{
			if (!this.isNew || this.IstVirtuell)
				return;


			try
			{
                Parameter[]	para = new Parameter[]
						{
							new Parameter("PositionID",		this.FapID),
							new Parameter("arbeitskraftID",	DB_Connection.NullsafeInt(this.ArbeitskraftID)), 
							new Parameter("MaschinenID",	DB_Connection.NullsafeInt(this.MaschinenID)), 
							new Parameter("eStatus",		this.Status), 
							new Parameter("dateEintrag",	this.EingetragenAm),
							new Parameter("Positionen",		this.Wert.Wert),
							new Parameter("PositionenWE",	this.Wert.AktEinheit),
							new Parameter("Istmenge",		Istmenge.Wert),
							new Parameter("IstmengeWE",		Istmenge.AktEinheit), 
							new Parameter("Sollmenge",		Sollmenge.Wert), 
							new Parameter("SollmengeWE",	Sollmenge.AktEinheit),
							new Parameter("Ausschuss",		Ausschuss.Wert),
							new Parameter("AusschussWE",	Ausschuss.AktEinheit), 
							new Parameter("Nacharbeit",		Nacharbeit.Wert), 
							new Parameter("NacharbeitWE",	Nacharbeit.AktEinheit),
							new Parameter("Mehrarbeit",		Mehrarbeit.Wert),
							new Parameter("MehrarbeitWE",	Mehrarbeit.AktEinheit),
							new Parameter("PoolSize",		this.PoolGröße),
							new Parameter("bBDEEingabe",	(this.BDEEingabe ? 1 : 0)),
						};

				// InsertValues_ID returns the generated key. isNew is cleared only after the
				// insert succeeds, so a failed Save leaves the entry unsaved.
				this.ID = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("ArbeitsgangStatus", para);

				this.isNew = false;
				
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as FenvitoException, with this template and the original
				// message passed to Sprachtools.Translate.
				string text = "Fehler beim Sichern des Historyeintrages (BDE)!\n{0}";
                throw new FenvitoException(Sprachtools.Translate(text, ex.Message));
			}
		}
		/// <summary>
		/// Virtual entries are skipped and unsaved ones go through Save, which is why GetHistory
		/// can call Update on any entry. A saved row is rewritten by ArbeitsgangStatusID with the
		/// same columns as Save, and exceptions here are not wrapped.
		/// </summary>
		public void Update()
		{
			if (this.IstVirtuell)
				return;

			if (this.isNew)
			{
				this.Save();
				return;
			}

            Parameter[]	para = new Parameter[]
					{
						new Parameter("PositionID",		this.FapID),
						new Parameter("arbeitskraftID",	DB_Connection.NullsafeInt(this.ArbeitskraftID)), 
						new Parameter("MaschinenID",	DB_Connection.NullsafeInt(this.MaschinenID)), 
						new Parameter("eStatus",		this.Status), 
						new Parameter("dateEintrag",	this.EingetragenAm),
						new Parameter("Positionen",		this.Wert.Wert),
						new Parameter("PositionenWE",	this.Wert.AktEinheit),
						new Parameter("Istmenge",		Istmenge.Wert),
						new Parameter("IstmengeWE",		Istmenge.AktEinheit), 
						new Parameter("Sollmenge",		Sollmenge.Wert), 
						new Parameter("SollmengeWE",	Sollmenge.AktEinheit),
						new Parameter("Ausschuss",		Ausschuss.Wert),
						new Parameter("AusschussWE",	Ausschuss.AktEinheit), 
						new Parameter("Nacharbeit",		Nacharbeit.Wert), 
						new Parameter("NacharbeitWE",	Nacharbeit.AktEinheit),
						new Parameter("Mehrarbeit",		Mehrarbeit.Wert),
						new Parameter("MehrarbeitWE",	Mehrarbeit.AktEinheit),
						new Parameter("PoolSize",		this.PoolGröße),
						new Parameter("bBDEEingabe",	(this.BDEEingabe ? 1 : 0)),
					};

			Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("ArbeitsgangStatus", " (ArbeitsgangStatusID = " + this.ID + ") ", para);
		}
		/// <summary>
		/// Skips unsaved and virtual entries. Setting isNew means a later Update or Save inserts
		/// the entry as a new row, and Save then overwrites the old fahID with the new key.
		/// </summary>
		public void Delete()
		{
			if (this.isNew || this.IstVirtuell)
				return;
			
			this.isNew = true;

			if (this.fahID != 0)
			{				
				User.Current.Datenbankverbindung.nonquery("DELETE FROM Arbeitsgangstatus WHERE ArbeitsgangstatusID = " + this.fahID);
			}
		}


		/// <summary>
		/// Zurückgemeldet and Mehrarbeit rank 0, Ausschuss 1, Nacharbeit 2, Zeiterfassung 3 and
		/// Rüstzeit 4. Any other status ranks at its ID plus 100, so such statuses follow the
		/// listed ones and sort among themselves by ID.
		/// </summary>
		public int StatusSortiernummer
		{
			get
			{
				if (this.Status == Enum.ArbeitsgangStatus.Zurückgemeldet)
					return 0;
				else if (this.Status == Enum.ArbeitsgangStatus.Mehrarbeit)
					return 0;
				else if (this.Status == Enum.ArbeitsgangStatus.Ausschuss)
					return 1;
				else if (this.Status == Enum.ArbeitsgangStatus.Nacharbeit)
					return 2;
				else if (this.Status == Enum.ArbeitsgangStatus.Zeiterfassung)
					return 3;
				else if (this.Status == Enum.ArbeitsgangStatus.Rüstzeit)
					return 4;
				else
					return this.Status.ID + 100;
			}
		}
		public bool IstZeitmeldung
		{
			get
			{
				return (this.Status == Enum.ArbeitsgangStatus.Zeiterfassung || this.Status == Enum.ArbeitsgangStatus.Rüstzeit);
			}
		}
	}

	/// <summary>
	/// Orders by EingetragenAm.Date, then by status rank, then worker entries first, then machine
	/// entries first, then by ascending Istmenge. Nulls and non-history objects compare equal to
	/// anything.
	/// </summary>
	public class FertigungsauftragHistoryComparer : IComparer 
	{
		public int Compare( object x, object y ) 
		{  
			FertigungsauftragHistory fah1 = x as FertigungsauftragHistory;
			FertigungsauftragHistory fah2 = y as FertigungsauftragHistory;

			if (fah1 == null || fah2 == null)
				return 0;

			// Zuerst Datum vergleichen
			if (fah1.EingetragenAm.Date < fah2.EingetragenAm.Date)
				return -1;
			else if (fah1.EingetragenAm.Date > fah2.EingetragenAm.Date)
				return 1;

			// Bei identischem Datum: nach Status sortieren
			if (fah1.Status.ID != fah2.Status.ID)
			{
				// Ranks are compared only when status IDs differ. Two statuses with rank 0
				// therefore fall through to the next keys.
				if (fah1.StatusSortiernummer < fah2.StatusSortiernummer)
					return -1;
				if (fah1.StatusSortiernummer > fah2.StatusSortiernummer)
					return 1;
			}
			
			// An entry with both a worker and a machine counts as a worker entry here, so it sorts
			// before a machine-only entry.
			if (fah1.IstPersonaleintrag && !fah2.IstPersonaleintrag)
				return -1;
			if (!fah1.IstPersonaleintrag && fah2.IstPersonaleintrag)
				return 1;
			if (fah1.IstMaschineneintrag && !fah2.IstMaschineneintrag)
				return -1;
			if (!fah1.IstMaschineneintrag && fah2.IstMaschineneintrag)
				return 1;
			
			// An exception while comparing Istmenge is swallowed, and the pair is treated as
			// equal.
			try
			{
				if (fah1.Istmenge < fah2.Istmenge)
					return -1;
				else if (fah1.Istmenge > fah2.Istmenge)
					return 1;
			}
			catch
			{
			}

			return 0;
		}
	}

	/// <summary>
	/// Uses the same keys as FertigungsauftragHistoryComparer, but first groups by ascending FapID.
	/// Here an exception from the Istmenge comparison propagates to the sort.
	/// </summary>
	public class FertigungsauftragHistoryComparerMitAG : IComparer 
	{
		public int Compare( object x, object y ) 
		{  
			FertigungsauftragHistory fah1 = x as FertigungsauftragHistory;
			FertigungsauftragHistory fah2 = y as FertigungsauftragHistory;

			if (fah1 == null || fah2 == null)
				return 0;

			if (fah1.FapID < fah2.FapID)
				return -1;
			else if (fah1.FapID > fah2.FapID)
				return 1;

			if (fah1.EingetragenAm.Date < fah2.EingetragenAm.Date)
				return -1;
			else if (fah1.EingetragenAm.Date > fah2.EingetragenAm.Date)
				return 1;

			// Bei identischem Datum: nach Status sortieren
			if (fah1.Status.ID != fah2.Status.ID)
			{
				if (fah1.StatusSortiernummer < fah2.StatusSortiernummer)
					return -1;
				if (fah1.StatusSortiernummer > fah2.StatusSortiernummer)
					return 1;
			}
			
			if (fah1.IstPersonaleintrag && !fah2.IstPersonaleintrag)
				return -1;
			if (!fah1.IstPersonaleintrag && fah2.IstPersonaleintrag)
				return 1;
			if (fah1.IstMaschineneintrag && !fah2.IstMaschineneintrag)
				return -1;
			if (!fah1.IstMaschineneintrag && fah2.IstMaschineneintrag)
				return 1;
			
			if (fah1.Istmenge < fah2.Istmenge)
				return -1;
			else if (fah1.Istmenge > fah2.Istmenge)
				return 1;

			return 0;
		}
	}
}
