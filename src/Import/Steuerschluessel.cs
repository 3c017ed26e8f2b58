/*
 * Maps the tax keys on imported vouchers to tax-key IDs whose rate matches the rate the voucher
 * asks for. The constructor loads every Steuerschluessel row into StSchl keyed by ID, opens an
 * error log and opens the HilfsSteuerschlüssel mapping file for writing. GetSteuerschluessel tries
 * the voucher's key, then a helper key created earlier in this run, then the "HS" mapping. When
 * none of these has the requested rate, it creates a helper key through Create. Schließen closes
 * both writers at the end.
 */
using System;
using System.IO;
using System.Collections;
using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;


namespace Import
{
	public class Steuerschluessel : BasisImport
	{
		private SortedList StSchl;
		private SortedList HStSchl;
		private Info i;
		private IdZuordnung hilfssteuerschlüssel;

		public Steuerschluessel(User user, string MDNr)
			: base(user, MDNr)
		{
			this.user = user;
			StSchl = new SortedList();
			HStSchl = new SortedList();
			ReadSteuerschluessel();
			error = new ErrorLog("Steuerschlüssel");
			error.ErrologSchreiben("//STEUERSCHLÜSSEL");
			try
			{
				// Reads the "HS" mapping once; on failure the field is marked "NULL", the value
				// GetSteuerschluessel treats as no mapping.
				i = Zuordnung("HS", null);
			}
			catch
			{
				i.neuID = "NULL";
			}
			hilfssteuerschlüssel = new IdZuordnung(MDNr, "HilfsSteuerschlüssel", true);
		}

		/// <summary>
		/// Liest die Steuerschlüssel ein
		/// </summary>
		private void ReadSteuerschluessel()
		{
			Steuer st = new Steuer();
			dbConn = user.Datenbankverbindung;
			using(IDataReaderEx reader = dbConn.getResultReaderEx("select * from Steuerschluessel"))
			{
                while (reader.Read())
			    {
                    // IDs, numbers and rates are parsed from their string form, so a non-numeric
                    // column throws and aborts the constructor.
                    st.ID = Int32.Parse(reader["SteuerschluesselID"].ToString());
				    st.Nummer = Int32.Parse(reader["Nummer"].ToString());
				    st.bez = (string)reader["aBezeichnung"];
				    st.Steuersatz = Decimal.Parse(reader["fpSteuersatz"].ToString());
                    st.eSchlüsselart = reader.GetInt32("eSchluesselart");
                    st.Erloeskonto = reader.GetNullsafeInt("Erloeskonto"); 
                    st.MwStKonto = reader.GetNullsafeInt("MwStKonto");
                    st.MwStNFKonto = reader.GetNullsafeInt("MwStNFKonto");
                    st.Kostenkonto = reader.GetNullsafeInt("KostenKonto");
                    st.VstKonto = reader.GetNullsafeInt("VStKonto");
                    st.SkontoKonto = reader.GetNullsafeInt("SkontoKonto");
                    st.Datev = reader.GetNullsafeInt("Datev");
                    st.OriginalNummer = new LaufendeNummer(reader["NummerOriginal"].ToString());
				    // SortedList.Add throws on a duplicate key, so each SteuerschluesselID may
				    // appear only once.
				    StSchl.Add(st.ID, st);
			    }
            }
		}

		/// <summary>
		/// Ordnet die alten Steuerschlüssel den neuen Schlüsseln mit passendem Steuersatz zu.
		/// </summary>
		/// <param name="StSchlBeleg">Alter Steuerschlüssel</param>
		/// <param name="Satz">Steuersatz, der verlangt wird</param>
		/// <returns>Id des neuen Steuerschlüssels</returns>
		public int GetSteuerschluessel(int StSchlBeleg, int Satz)
		{
			try
			{
				// A key missing from StSchl yields null, and using it throws, which the outer
				// catch turns into -1. Example: if key 5 has rate 19 and Satz is 19, key 5's ID is
				// returned at once.
				Steuer s = (Steuer)StSchl[StSchlBeleg];
				if (s.Steuersatz == (decimal)Satz)
					return s.ID;
				else
				{
					try
					{
						s = (Steuer)HStSchl[StSchlBeleg];
					}
					catch
					{
						// When the helper lookup throws, the rate is set to -1 so the comparison
						// below fails and the mapping lookup runs next.
						s.Steuersatz = -1;
					}
					if (s.Steuersatz == (decimal)Satz)
						return s.ID;
					else
					{
						try
						{
							// i is a field, so this overwrites the value the constructor read.
							i = Zuordnung("HS", StSchlBeleg.ToString());
						}
						catch
						{
							return Create(s, Satz, StSchlBeleg);
						}
						if (i.neuID != "NULL")
						{
							try
							{
								// The mapped ID is looked up first among the loaded keys and, if
								// that throws, among the helper keys created in this run.
								s = (Steuer)StSchl[Int32.Parse(i.neuID)];
							}
							catch
							{
								s = (Steuer)HStSchl[Int32.Parse(i.neuID)];
							}
							if (s.Steuersatz == (decimal)Satz)
								return s.ID;
							else
								return Create(s, Satz, StSchlBeleg);
						}
						else
							return Create(s, Satz, StSchlBeleg);
					}
				}
			}
			catch
			{
				// Any failure inside, including an unknown voucher key, is logged with the key in
				// quotes and reported as -1.
				error.ErrologSchreiben("'" + StSchlBeleg + "'");
				return -1;
			}
		}

		/// <summary>
		/// Erstellt einen Steuerschüssel
		/// </summary>
		/// <param name="s">Steuerschlüsselobjeckt vom alten Schlüssel</param>
		/// <param name="aSatz">Zu erzeugender Satz</param>
		/// <param name="StSchlBeleg">Alte Schlüsselnummer</param>
		/// <returns>Id des neuen Steuerschlüssels</returns>
		private int Create(Steuer s, int aSatz, int StSchlBeleg)
		{
			Steuer ss = s;
			// The new key is created from the old key's ID and the requested rate; its name, ID,
			// number and rate then replace the fields of the copy.
			FiBuModul.Steuerschlüssel st = FiBuModul.Steuerschlüssel.CreateImportSchlüssel(s.ID, aSatz);
			ss.bez = st.Bezeichnung;
			ss.ID = st.ID;
			ss.Nummer = st.StSchlNr;
			ss.Steuersatz = aSatz;
			// SortedList.Add throws if the key is already present; the exception reaches the outer
			// catch in GetSteuerschluessel.
			HStSchl.Add(s.ID, ss);
			// Writes the three-field form old=new=Not use, which IdZuordnung.Lesen_ parses.
			hilfssteuerschlüssel.Schreiben_(StSchlBeleg.ToString(), st.ID.ToString(), "Not use");
			return st.ID;
		}

		/// <summary>
		/// Schließt den Error und Id Zuordnung StreamWriter
		/// </summary>
		public void Schließen()
		{
			error.SchreibenSchließen();
			hilfssteuerschlüssel.SchreibenSchließen();
		}
	}
}
