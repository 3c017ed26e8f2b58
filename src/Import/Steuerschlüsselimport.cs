/*
 * Imports tax keys for one client from a transfer file and records how old key numbers map to new
 * IDs, then assigns tax keys to ledger accounts. Laden chooses the transfer file and structure by
 * the flag 'M' or 'V' and builds the table. ImportVorbereiten opens the mapping file and status
 * dialog when the flag is 'M'. Datenbanktransaktion finds each key or creates it, and numbers 'V'
 * keys 450 above their source number. SteuerschlZuSachkonto reads the Sachkontenstamm mapping file
 * and updates each account's StSchl column.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;


namespace Import
{
	public class Steuerschlüsselimport : BasisImport
	{
		/// <summary>
		/// Holds one account ID and its tax key ID, as read from the sachkonto table.
		/// </summary>
		public struct sSachkonto
		{
			/// <summary>
			/// Id
			/// </summary> 
			public int ID;
			/// <summary>
			/// Steuerschlüssel
			/// </summary>  
			public int StID;
		}

		private IdZuordnung idzuordnung;
		private FiBuModul.Steuerschlüssel steuerschlüssel;
		/// <summary>
		/// Counts only keys that were newly created, not rows that matched an existing key.
		/// </summary>
		public int anzahl;
		char flag;

        public Steuerschlüsselimport(Benutzerverwaltung.User user, string mdnr)
            : base(user, mdnr, null, null)
		{
		}

		/// <summary>
		/// Laden der Daten
		/// </summary>
		/// <param name="s">Zuordnung V oder anderer Mandant M</param>
		/// <param name="T1">Quelldatei</param>
		/// <param name="s1">Struk zu T1</param>
		/// <param name="t2">Quelldatei</param>
		/// <param name="s2">Struk zu T2</param>
		public void Laden(char s, string T1, string s1, string t2, string s2)
		{
			// Any flag other than 'M' or 'V' leaves Transferdatei and Struk unchanged.
			flag = s;
			if (flag == 'M')
			{
				Transferdatei = T1;
				Struk = s1;
			}
			else if (flag == 'V')
			{
				Transferdatei = t2;
				Struk = s2;
			}
			Hashtabelleanlegen();
		}

		/// <summary>
		/// Vorbereitung der Importierung
		/// </summary>
		protected override void ImportVorbereiten()
		{
			if (flag == 'M')
			{
				idzuordnung = new IdZuordnung(MDNr, "Steuerschlüssel", true);
				stat = new Statusdialog();
				stat.Show();
				stat.UpdateTextBox("Steuerschlüssel");
				stat.ProgressbarWerteSetzen(Transferdatei, "ST");
			}
			Transferdateilesen();
		}

		/// <summary>
		/// Schließt alles StreamWriter/Reader, Statusdialog
		/// </summary>
		public override void AllesSchließen()
		{
			if (flag == 'V')
			{
				idzuordnung.SchreibenSchließen();
				stat.Close();
			}
		}

		/// <summary>
		/// Verdoppelt Hochkommas für die Verwendung in SQL-Texten
		/// </summary>
		private static string SqlText(string wert)
		{
			// Doubling backslashes and quotes keeps the value inside the SQL string literal, for example O'Neil
			// becomes O''Neil.
			return wert == null ? null : wert.Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Importierung der Daten in die Datenbank
		/// </summary>
		protected override void Datenbanktransaktion()
		{
			try
			{
				string id = null;
				for (int i = 0; i < anzdatensaetze; i++)
				{
					try
					{
						// Only rows whose column 3 equals the client number are imported; column 1
						// holds the source key number.
						if (list[i, 3] == MDNr.ToString())
						{
							if (flag == 'M')
							{
								// 'M' keys are matched on their own number, passed through SqlText
								// so a quote cannot end the literal.
								id = dbConn.gettext("select steuerschluesselid from steuerschluessel where Nummer='" + SqlText(list[i, 1]) + "'");
							}
							else if (flag == 'V')
							{
								// 'V' keys are matched on source number plus 450. Example: source
								// key 9 is looked up as Nummer 459 and, if missing, created with
								// that number.
								id = dbConn.gettext("select steuerschluesselid from steuerschluessel where Nummer='" +
									(Int32.Parse(list[i, 1]) + 450) + "'");
							}
							if (id == null)
							{
								steuerschlüssel = new FiBuModul.Steuerschlüssel(user);
								if (flag == 'M')
								{
									steuerschlüssel.StSchlNr = Int32.Parse(list[i, 1]);
									// For 'M' keys, columns 4, 5 and 12 give the MwSt, Erlös and
									// MwStNF accounts; for 'V' keys, columns 4 and 5 give the Vst
									// and Kosten accounts instead.
									steuerschlüssel.MwStKonto = KontoFactory.CreateKonto(user, Int32.Parse(list[i, 4]), KontoArt.Sachkonto);
									steuerschlüssel.Erlöskonto = KontoFactory.CreateKonto(user, Int32.Parse(list[i, 5]), KontoArt.Sachkonto);
									steuerschlüssel.MwStNFKonto = KontoFactory.CreateKonto(user, Int32.Parse(list[i, 12]), KontoArt.Sachkonto);
								}
								else if (flag == 'V')
								{
									steuerschlüssel.StSchlNr = Int32.Parse(list[i, 1]) + 450;
									steuerschlüssel.VstKonto = KontoFactory.CreateKonto(user, Int32.Parse(list[i, 4]), KontoArt.Sachkonto);
									steuerschlüssel.Kostenkonto = KontoFactory.CreateKonto(user, Int32.Parse(list[i, 5]), KontoArt.Sachkonto);
								}
								steuerschlüssel.Bezeichnung = list[i, 8];
								// The decimal point becomes a comma before parsing, so "19.00"
								// turns into "19,00", which Decimal.Parse reads as 19 under a
								// culture that uses a comma as decimal separator.
								steuerschlüssel.Steuersatz = Decimal.Parse(list[i, 2].Replace('.', ','));
								steuerschlüssel.SkontoKonto = KontoFactory.CreateKonto(user, Int32.Parse(list[i, 6]), KontoArt.Sachkonto);
								steuerschlüssel.Datev = Int32.Parse(list[i, 11]);
                                steuerschlüssel.SchlüsselCheck();
								steuerschlüssel.Save();
								id = steuerschlüssel.ID.ToString();
								anzahl++;
							}
							// Both existing and new keys are written to the mapping, keyed by the
							// old number.
							idzuordnung.Schreiben_(list[i, 1], id, "Not use");
							stat.Schritt(anzdatensaetze, 0);
						}
					}
					catch (ApplicationException)
					{
						// An ApplicationException on a row deletes the object held in
						// steuerschlüssel and the loop continues; any other exception rolls back
						// and is rethrown.
						steuerschlüssel.Delete();
					}
				}
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}

		/// <summary>
		/// Ordnet die Steuerschlüssel den Sachkonten zu.
		/// </summary>
		public void SteuerschlZuSachkonto()
		{
            sSachkonto s;
            SortedList sks = new SortedList();

            // Loads every account into sks keyed by its ID as a string, matching the string IDs in
            // the mapping file.
            using (IDataReaderEx reader = dbConn.getResultReaderEx("select * from sachkonto"))
            {
                while (reader.Read())
                {
                    s.ID = Int32.Parse(reader["Sachkontoid"].ToString());
                    s.StID = Int32.Parse(reader["StSchl"].ToString());
                    sks.Add(s.ID.ToString(), s);
                }
            }
			StreamReader skntm = new StreamReader(IdZuordnung.Verzeichnis + "Sachkontenstamm_" + MDNr + ".txt", Encoding.GetEncoding(1252));
			string zeile = "";
			while (zeile != null)
			{
				zeile = skntm.ReadLine();
				if (zeile != null)
				{
					string[] konten = zeile.Split('=');
					// A third field of "Not use" means the account has no tax key, so the line is
					// skipped.
					if (konten[2] != "Not use")
					{
						// The tax key is resolved through the "SM" mapping; "NULL" means it is
						// unmapped and the account is left alone.
						Info i = Zuordnung("SM", konten[2]);
						if (i.neuID != "NULL")
						{
							// Field 1 holds the account's new ID and selects its entry in sks.
							s = (sSachkonto)sks[konten[1]];
							try
							{
								// Each update runs in its own transaction; a failure rolls back
								// only that update and rethrows, which ends the loop.
								dbConn.BeginTransaction();
								dbConn.UpdateValues("sachkonto", "sachkontoid= '" + s.ID + "'",
									new Parameter("StSchl", i.neuID));
								dbConn.Commit();
							}
							catch (Exception e)
							{
								dbConn.Rollback();
								throw e;
							}
						}
					}
				}
			}
		}
	}
}
