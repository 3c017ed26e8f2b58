/*
 * Wraps one row of the Zahlungsposition table, which belongs to a Zahlung and carries bank data,
 * company names, amounts, customer data and four purpose lines. One constructor inserts a new row
 * right away and keeps its generated key, while the other loads an existing row by key. Save
 * writes the current field values back to that same row. Delete removes the row's assignments in
 * OPZahlungZuordnung before the row itself. The two list properties read those assignment rows
 * once, build objects from them and then keep returning the cached lists.
 */
using System;
using System.Data;
using Benutzerverwaltung;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace BuchungModul
{
	public class Zahlungsposition
	{
		// Properties passen nicht zum wilden Durcheinander der Datenbank
		#region Attributes
		User user;
		DB_Connection dbConn;
		string name;
		string name2;
		long blz;
		long kontoNr;
		public decimal Betrag;
		public decimal OPBetrag;
		public decimal SkontoBetrag;
		public string KundenNummer;
		public string KundenOrt;
		public string KundenStrasse;
		public string VZweck1, VZweck2, VZweck3, VZweck4;
		int zahlungspositionID;
		int zahlungID;
		IList opList;
		IList positionList;
		#endregion

		#region Constructors
				
		/// <summary>
		/// Creates the database row immediately, so the row exists even if Save is never called.
		/// Only ZahlungID is set; every other column keeps its database default until Save runs.
		/// </summary>
		public Zahlungsposition(User user, Zahlung zahlung)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.zahlungID = zahlung.ID;
			// Neuen Beleg anlegen
			this.zahlungspositionID = dbConn.InsertValues_ID("Zahlungsposition", 
				new Parameter("ZahlungID",zahlungID) );
		}

		/// <summary>
		/// Reads the row whose key is id. If no row matches, the constructor throws an
		/// ApplicationException with a translated message.
		/// </summary>
		public Zahlungsposition(User user, int id)
		{
			this.user = user;
			this.dbConn = user.Datenbankverbindung;
			this.zahlungspositionID = id;

			using (IDataReaderEx dr = dbConn.getResultReaderEx(" select * from Zahlungsposition " +
				"where ZahlungspositionID = " + this.ID))
			{
				if (!dr.Read())
				{
					throw new ApplicationException(Sprachtools.Translate("Die Zahlungsposition konnte nicht gefunden werden"));
				}
				this.zahlungID = dr.GetNullsafeInt("zahlungID");
				this.kontoNr = dr.GetInt64("Kontonummer");
				this.blz = dr.GetInt64("BLZ");
				this.name = dr.GetString("aFirmenname");
				this.name2 = dr.GetString("aFirmenname2");
				this.Betrag = dr.GetDecimal("fpBetrag");
				this.OPBetrag = dr.GetDecimal("fpOPBetrag");
				this.SkontoBetrag = dr.GetDecimal("fpSkonto");
				// NULL values in these columns are read as null strings.
				this.KundenNummer = dr["aKundenNummer"] as string;
				this.KundenOrt = dr["aOrt"] as string;
				this.VZweck1 = dr["aVerwZweck1"] as string;
				this.VZweck2 = dr["aVerwZweck2"] as string;
				this.VZweck3 = dr["aVerwZweck3"] as string;
				this.VZweck4 = dr["aVerwZweck4"] as string;
				dr.Close();
			}
		}
		#endregion

		#region MemberMethods
		public void Save()
		{
			// Overwrites every mapped column of the row identified by ID with the current field
			// values, including nulls held in the string fields.
			dbConn.UpdateValues("Zahlungsposition", "ZahlungspositionID =" + this.ID,
				new Parameter("ZahlungID",DB_Connection.NullsafeInt(this.ZahlungID)),
				new Parameter("Kontonummer",this.kontoNr),
				new Parameter("BLZ",this.blz),
				new Parameter("fpBetrag",this.Betrag),
				new Parameter("fpOPBetrag",this.OPBetrag),
				new Parameter("fpSkonto",this.SkontoBetrag),
				new Parameter("aKundenNummer",this.KundenNummer),
				new Parameter("aOrt",this.KundenOrt),
				new Parameter("aFirmenname",this.name),
				new Parameter("aFirmenname2",this.name2),
				new Parameter("aVerwZweck1",this.VZweck1),
				new Parameter("aVerwZweck2",this.VZweck2),
				new Parameter("aVerwZweck3",this.VZweck3),
				new Parameter("aVerwZweck4",this.VZweck4));
		}

		public void Delete()
		{
			// Assignment rows go first, so none is left pointing at a position that no longer
			// exists.
			dbConn.DeleteMultipleRows("OPZahlungZuordnung","ZahlungspositionID="+this.ID);
			dbConn.DeleteRow("Zahlungsposition", "ZahlungspositionID=" + this.ID);
			
		}
		#endregion

		#region Properties

		public string Firmenname
		{
			get {return this.name;}
			set {this.name = value;}
		}

		public string Firmenname2
		{
			get {return this.name2;}
			set {this.name2 = value;}
		}
    
		public long KontoNr
		{
			get {return this.kontoNr;}
			set {this.kontoNr = value;}
		}

		public long BLZ
		{
			get {return this.blz;}
			set {this.blz = value;}
		}

		public int ID
		{
			get {return this.zahlungspositionID;}
		}

		public int ZahlungID
		{
			get {return this.zahlungID;}
		}

		/// <summary>
		/// Built lazily. The first access queries the OPID values assigned to this position and
		/// creates one OffenePosten per value, and later accesses return that same list. Each value
		/// is cast to string and parsed with int.Parse, so it must come back as a numeric string.
		/// Assignments added or removed after the first access do not show up.
		/// </summary>
		public IList OffenePosten
		{
			get 
			{
				if (this.opList == null)
				{
					this.opList = new ArrayList();
					// Erst einmal alle Ids einsammeln
					IList ids = 
						dbConn.getSingleColumn("SELECT OPID FROM opzahlungzuordnung WHERE ZahlungspositionID=" + this.ID);

					// dann die Objekte anlegen und der Liste hinzufuegen
					IEnumerator enumerator = ids.GetEnumerator();
					while (enumerator.MoveNext())
					{
						OffenePosten op = new OffenePosten(user,int.Parse((string)enumerator.Current));
						opList.Add(op);
					}
				}
				return this.opList;
			}
		}
				/// <summary>
				/// Uses the same lazy, cached pattern as OffenePosten, but it builds
				/// OPZahlungZuordnung objects from the opZahlungID values of this position's
				/// assignment rows.
				/// </summary>
				public IList OPZahlungZuordnung
				{
					get
					{
						if (this.positionList == null)
						{
							this.positionList = new ArrayList();
							// Erst einmal alle Ids einsammeln
							IList ids = 
								dbConn.getSingleColumn("select opZahlungID from opzahlungzuordnung where zahlungspositionID="+this.ID);

							// dann die Objekte anlegen und der Liste hinzufuegen
							IEnumerator enumerator = ids.GetEnumerator();
							while (enumerator.MoveNext())
							{
								OPZahlungZuordnung opz = new OPZahlungZuordnung(user,int.Parse((string)enumerator.Current));
								positionList.Add(opz);
							}
						}
						return this.positionList;
					}
				}
				#endregion
			}
		}
