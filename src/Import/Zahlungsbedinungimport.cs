/*
 * Imports payment terms for one client from a transfer file. A term that matches an existing one
 * is reused; otherwise a new term is created. Each old ID is written with the resulting ID to the
 * Zahlungsbedingung mapping file. The constructor opens the mapping writer and the status dialog,
 * so AllesSchließen must run after the import to close both.
 */
using System;
using Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul;


namespace Import
{
	public class Zahlungsbedinungimport : BasisImport
	{
		private IdZuordnung idzuordnung;
		public int anzahl;

		public Zahlungsbedinungimport(User user, string Transferdatei, string mdnr, string struk)
            : base(user, mdnr, Transferdatei, struk)
		{
			idzuordnung = new IdZuordnung(MDNr, "Zahlungsbedingung", true);
			anzahl = 0;
			stat = new Statusdialog();
			stat.Show();
			stat.UpdateTextBox("Zahlungsbedingung");
			stat.ProgressbarWerteSetzen(Transferdatei, "Z");
		}

		/// <summary>
		/// Schließt alles StreamWriter/Reader, Statusdialog
		/// </summary>
		public override void AllesSchließen()
		{
			idzuordnung.SchreibenSchließen();
			stat.Close();
		}

		/// <summary>
		/// Verdoppelt Hochkommas für die Verwendung in SQL-Texten
		/// </summary>
		private static string SqlText(string wert)
		{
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
					// Only rows whose column 9 equals the client number are imported; column 1
					// holds the old ID.
					if (list[i, 9] == MDNr.ToString())
					{
						// A term matches only when name, discount days, net days and discount rate
						// all equal the row's values, each quoted through SqlText.
						id = dbConn.gettext("select ZBedid from Zahlungsbedingungen where aBezeichnung='" + SqlText(list[i, 2]) +
							"' and SkontoTage='" + SqlText(list[i, 3]) +
							"' and NettoTage='" + SqlText(list[i, 5]) +
							"' and fpSkonto='" + SqlText(list[i, 4]) + "'");
						if (id == null)
						{
							Zahlungsbedingung zB = new Zahlungsbedingung(user);
							zB.Bezeichnung = list[i, 2];
							zB.SkontoTage = Int32.Parse(list[i, 3]);
							zB.NettoTage = Int32.Parse(list[i, 5]);
							// The decimal point becomes a comma before parsing, so "2.5" is read
							// as 2.5 under a culture that uses a comma separator.
							zB.SkontoSatz = Decimal.Parse(list[i, 4].Replace('.', ','));
							// Matchcode takes the ID the term has before Save is called.
							zB.Matchcode = zB.ID.ToString();
							zB.Save();
							id = zB.ID.ToString();
						}
						idzuordnung.Schreiben_(list[i, 1], id, "Not use");
						// Counts every imported row, whether its term was reused or newly created.
						anzahl++;
						stat.Schritt(anzdatensaetze, 0);
					}
				}
			}
			catch (Exception e)
			{
				dbConn.Rollback();
				throw e;
			}
		}
	}
}
