using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Import
{
	/// <summary>
	/// Maps old record IDs to new ones through text files {Name}_{MDNr}.txt in the folder Verzeichnis,
	/// encoded in Windows-1252.
	/// </summary>
	public class IdZuordnung
	{
		private string MDNr;
		private string Name;
		private StreamWriter schreiben;
		private StreamReader lesen;
		private StringBuilder pfad;
		public SortedList id;
		private bool schreib;

        /// <summary>
        /// Zuordnung der Ids der Daten aus der Musterdatenbank zum Windowsprogramm bzw. umgekehrt. Schreibt/Liest die Id-Zuordnung von jeweilige Daten (z.B. Steuerschlüssel, Sachkonten,...)
        /// </summary>
        /// <param name="mdnr">Mandantennnummer</param>
        /// <param name="name">Dateiname (Steuerschüssel, Sachkonten, Kundenstamm, Kreditorenstamm, ...)</param>
        /// <param name="Schreiben">Ob Daten geschrieben, oder gelsesen werden.</param>
		public IdZuordnung(string mdnr, string name, bool Schreiben)
		{
			MDNr = mdnr;
			Name = name;
			schreib = Schreiben;
			pfad = new StringBuilder();
			pfad.Append(Verzeichnis);
			pfad.Append(Name);
			pfad.Append('_');
			pfad.Append(MDNr);
			pfad.Append(".txt");
			// Write mode truncates any existing file; in read mode no writer exists, so the
			// Schreiben methods throw.
			if (schreib)
                schreiben = new StreamWriter(pfad.ToString(), false, Encoding.GetEncoding(1252));
		}

		/// <summary>
		/// The folder of the mapping files: setting "Importtemp" of the program's registry key,
		/// else C:\Importtemp\.
		/// </summary>
		public static string Verzeichnis
		{
			get
			{
				using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Valnefen\FENVITO DEMO"))
				{
					object v = rk == null ? null : rk.GetValue("Importtemp");
					return v == null ? "C:\\Importtemp\\" : v.ToString();
				}
			}
		}

		/// <summary>
		/// Erzeugt ein IdZuordnung
		/// </summary>
		public IdZuordnung()
		{}
		
		/// <summary>
		/// Schreibt Zeilen mit Id Werten
		/// </summary>
		/// <param name="alteid">Id des Datensatzs einer Tabelle aus der Musterdatenbank</param>
		/// <param name="neueid">Id des Datensatzs einer Tabelle des Windowsprogramms</param>
		public void Schreiben(string alteid, string neueid)
		{
            StringBuilder sb = new StringBuilder();
			sb.Append(alteid);
			sb.Append("=");
			sb.Append(neueid);
            schreiben.WriteLine(sb.ToString());
            // Resetting the builder length has no effect because sb is local.
            sb.Length = 0;
		}

		/// <summary>
		/// Schreibt Zeilen mit Id Werten
		/// </summary>
		/// <param name="alteid">Id des Datensatzs einer Tabelle aus der Musterdatenbank</param>
		/// <param name="neueid">Id des Datensatzs einer Tabelle des Windowsprogramms</param>
		/// <param name="zusatz">Zusatz, z.B. "Not use" wenn für das Sachkonto kein Steuerschlüssel gesetzt ist</param>
		public void Schreiben_(string alteid, string neueid, string zusatz)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(alteid);
			sb.Append("=");
			sb.Append(neueid);
			sb.Append("=");
			sb.Append(zusatz);
			schreiben.WriteLine(sb.ToString());
            sb.Length = 0;
		}
		
		/// <summary>
		/// Schließt den StreamWriter von Id Zuordnung
		/// </summary>
		public void SchreibenSchließen()
		{
			schreiben.Close();
		}

		/// <summary>
		/// Schließt den StreamReader von Id Zuordnung
		/// </summary>
		public void LesenSchließen()
		{
			if (lesen != null)
				lesen.Close();
		}

        /// <summary>
        /// Öffnet den StreamReader und liest die Daten aus Datei, ohne Zusatz (neue Id). Schreibt in Objeckt id, als StreamList.
        /// </summary>
		public void Lesen()
		{
            // A later call replaces lesen and id without closing the earlier reader.
            lesen = new StreamReader(pfad.ToString(), Encoding.GetEncoding(1252));
			id = new SortedList();
			string zeile = "";
			while (zeile != null)
			{
				zeile = lesen.ReadLine();
				if (zeile != null)
				{
					string[] ids = zeile.Split('=');
					if (ids.Length >= 2)
					{
						try
						{
							// Duplicate keys or non-numeric IDs trigger a message box showing both
							// values, and reading continues.
							id.Add(ids[0], Int32.Parse(ids[1]));
						}
						catch
						{
							MessageBox.Show(Sprachtools.Translate("{0} {1}", ids[0],ids[1]));
						}
					}
				}
			}
		}

        /// <summary>
        /// Öffnet den StreamReader und liest die Daten aus Datei, mit Zusatz (neue Id + Zusatz (bzw. nur Id ohne Zusatz)) und ordnet iha lse Info Struktur zu Objeckt id einer SortedList
        /// zu.
        /// </summary>
		public void Lesen_()
		{
			string path = pfad.ToString();
			// A missing file shows a message unless the name starts with "User_"; either way
			// reading stops with an empty list.
			if (File.Exists(path) == false)
			{
				if (Name.IndexOf("User_") != 0)
					MessageBox.Show("Die Datei '" + path + "' konnte nicht gefunden werden. Ohne diese Datei können keine Beleg importiert werden!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				id = new SortedList();
				return;
			}

            lesen = new StreamReader(path, Encoding.GetEncoding(1252));
			// One Info is reused for every line; each Add stores a copy of it only if Info is a
			// struct.
			Info i = new Info();
			id = new SortedList();
			string zeile = "";
			while (zeile != null)
			{
				zeile = lesen.ReadLine();
				if (zeile != null)
				{
					string[] ids = zeile.Split('=');
                    // Keys are uppercased and the first occurrence wins; lines with fewer than
                    // three fields are skipped.
                    if (ids.Length >= 3 && !id.ContainsKey(ids[0].ToUpper()))
					{
						i.neuID = ids[1];
                        i.Text = ids[2];
						id.Add(ids[0].ToUpper(), i);
					}
				}
			}
		}
	}
}
