namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	using System;
	using System.Collections.Generic;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using System.Drawing;

	/// <summary>
	/// Colours for orders and work steps, loaded once per process into static lists that grow as
	/// new ids are requested.
	/// </summary>
	public class LeitstandEFfarben
	{
		private static bool geladen = false;
		private static readonly Random zufall = new Random();
		public static SortedList<int, Color> fertigungsaufträge = new SortedList<int, Color>();
		public static SortedList<int, Color> arbeitsgänge = new SortedList<int, Color>();
		
		private Color color;

		private LeitstandEFfarben(Color color)
		{
			this.color = color;
		}

		private static void Laden()
		{
			using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM leffarbtabelle"))
			{
				while (dr.Read())
				{
					int id;
					//FA-Farben
					if (!dr.IsDBNull("fertigungsauftragid"))
					{
						id = dr.GetInt32("fertigungsauftragid");
						// Duplicate ids in the table are ignored, so the first row read wins.
						if (!fertigungsaufträge.ContainsKey(id))
							fertigungsaufträge.Add(id, Color.FromArgb(dr.GetInt32("farbwert")));
					}//AG-Farben
					else if (!dr.IsDBNull("arbeitsgangid"))
					{
						id = dr.GetInt32("arbeitsgangid");
						if (!arbeitsgänge.ContainsKey(id))
							arbeitsgänge.Add(id, Color.FromArgb(dr.GetInt32("farbwert")));
					}
				}
			}
			geladen = true;
		}

		public static Color GetFarbeFertigungsauftrag(int faID)
		{
			// Id 0 always gives white and is neither stored nor kept in memory.
			if (faID == 0) return Color.White;
			if (!geladen) Laden();
			Color c;
			if (fertigungsaufträge.ContainsKey(faID))
				return fertigungsaufträge[faID];
			else
				c = Zufallsfarbe;
			fertigungsaufträge.Add(faID, c);
			// The colour stays in memory even if the insert fails, so it holds for the rest of the
			// session.
			try
			{
				User.Current.Datenbankverbindung.nonquery("INSERT INTO leffarbtabelle (farbwert,fertigungsauftragid) VALUES (" + c.ToArgb() + "," + faID + ")");
			}
			catch{}
			return c;
		}

		public static Color GetFarbeArbeitsgang(int arbeitsgangID)
		{
			if (arbeitsgangID == 0) return Color.White;
			if (!geladen) Laden();
			Color c;
			if (arbeitsgänge.ContainsKey(arbeitsgangID))
				return arbeitsgänge[arbeitsgangID];
			else
				c = Zufallsfarbe;
			arbeitsgänge.Add(arbeitsgangID, c);
			try
			{
				User.Current.Datenbankverbindung.nonquery("INSERT INTO leffarbtabelle (farbwert,arbeitsgangid) VALUES (" + c.ToArgb() + "," + arbeitsgangID + ")");
			}
			catch{}
			return c;
		}

		/// <summary>
		/// Zufassfarbe mit bunten Farben, keine Grautöne
		/// </summary>
		public static Color Zufallsfarbe
		{
			get
			{
				// One generator for all calls, so calls that follow quickly get different colours.
				System.Random r = zufall;
				// Six patterns put some channels in 0..127 and the others in 128..255; for
				// example, b=1 gives R low, G high, B low, which is a clear hue and not grey.
				int b = r.Next(6);
				int F1 = (b == 0 || b == 1 || b == 2) ? 0 : 128;
				int F2 = (b == 2 || b == 3 || b == 4) ? 0 : 128;
				int F3 = (b == 4 || b == 5 || b == 0) ? 0 : 128;
				return Color.FromArgb(r.Next(128) + F1, r.Next(128) + F2, r.Next(128) + F3);
			}
		}

		/// <summary>
		/// Gibt für die übergebene Farbe zurück, ob sie dunkel ist, also für eine Schriftfarbe nicht benutzbar
		/// </summary>
		public static bool IstDunkel(Color color)
		{
			// Weighted brightness: G*4 + R*2 + B, below 896 counts as dark; pure white gives 1785.
			return (color.G * 4 + color.R * 2 + color.B < 1024 - 128);
		}

		/// <summary>
		/// Gibt für die übergebene Farbe zurück, ob sie Rötlich ist, also für eine Schriftfarbe schlecht benutzbar
		/// <para>Trifft zu, wenn der Rot-wert größer ist als das Doppelte des Rest-Wertes</para>
		/// </summary>
		public static bool IstRötlich(Color color)
		{
			return color.R * 2 > color.G * 2 + color.B;
		}
	}
}
