/*
 * Caches one shared instance of the global control station settings, loaded from table
 * lefglobaleeinstellungen on the first GetGlobaleEinstellungen call. Bit 1 of column optionen
 * holds SchichtmodelleLaden, and column timer holds the interval. Reset drops the cache so the
 * next call reloads, and Save replaces the table contents with a single row.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using System;
	using WindowsControlLibrary;
	using Benutzerverwaltung;

	public class LeitstandEFGlobaleEinstellungen
	{
		private static LeitstandEFGlobaleEinstellungen e;

		public bool SchichtmodelleLaden;
		private int timerInterval;
		#region Parameter
		/// <summary>
		/// Intervall-Zeit f. den Ressourcenverteilungsgraph in Minuten
		/// </summary>
		public int TimerInterval
		{
			get
			{
				return timerInterval;
			}
			set
			{
				if (value == timerInterval) return;
				// Clamps to 1 to 120 minutes: 0 becomes 1 and 500 becomes 120.
				timerInterval = Math.Max(1,Math.Min(120,value));
			}
		}
		#endregion

		#region Konstruktor und Laden/Saven

		private LeitstandEFGlobaleEinstellungen()
		{
			SchichtmodelleLaden = false;
			timerInterval = 10;
		}

		public static LeitstandEFGlobaleEinstellungen GetGlobaleEinstellungen()
		{
			if (e == null)
			{
				e = new LeitstandEFGlobaleEinstellungen();
				using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT * FROM lefglobaleeinstellungen"))
				{
					if (dr.Read())
					{
						int ausgabeoptionen = dr.GetInt32("optionen");
						e.SchichtmodelleLaden = ((ausgabeoptionen & 1) == 1);
						e.timerInterval = dr.GetInt32("timer");
					}
					else
					{
						// Without a row, the defaults are kept and also written, so the table
						// holds a row from then on.
						User.Current.Datenbankverbindung.nonquery("INSERT INTO lefglobaleeinstellungen (optionen, timer) VALUES (0,10)");
					}
				}
			}
			return e;
		}

		public static void Reset()
		{
			e = null;
		}

		public void Save()
		{
			int ausgabeoptionen = 0;
			if (SchichtmodelleLaden)
				ausgabeoptionen += 1;

			// Deleting first keeps exactly one row in the table.
			User.Current.Datenbankverbindung.nonquery("DELETE FROM lefglobaleeinstellungen");

			User.Current.Datenbankverbindung.nonquery("INSERT INTO lefglobaleeinstellungen (optionen, timer) VALUES (" + ausgabeoptionen + "," + timerInterval + ")");
		}
		#endregion
	}
}
