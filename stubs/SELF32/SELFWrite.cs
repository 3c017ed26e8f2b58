// Stand-in for the DATEV SELF32.DLL COM writer (SELF32Lib.SELFWrite / SELFWriteClass), which can't
// be had here. Called members only. It writes each record it is handed as one text line into
// "<format>.txt" in the target folder: the record type, then "Field=Value" pairs separated by
// ';', in the order the fields were first set (setting a field again replaces its value), so an export can be read back. It finds no errors.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SELF32Lib
{
	public interface SELFWrite
	{
		int Open(string format, string iniDatei, string pfad, int ausgabecode, int option);
		int CreateTempSet(string satzart);
		int SetField(string feld, string wert, out int fehler);
		int WriteTempSet(out int fehler);
		int ResetTempSet();
		int Close();
		int GetErrorCount(out int anzahl);
		int GetErrorAt(int index, out int fehlernummer, out int satzNr, out int kategorie, out int korrigiert,
			out string feldname, out string beschreibung, out string wert, out string wertKorrigiert);
	}

	public class SELFWriteClass : SELFWrite
	{
		private StreamWriter writer;
		private string satzart = "";
		private readonly List<KeyValuePair<string, string>> felder = new List<KeyValuePair<string, string>>();

		/// <summary>The file the last Open wrote to.</summary>
		public string Datei { get; private set; }

		public int Open(string format, string iniDatei, string pfad, int ausgabecode, int option)
		{
			Datei = Path.Combine(pfad, format + ".txt");
			writer = new StreamWriter(Datei, false, ausgabecode == 2 ? Encoding.Default : Encoding.UTF8);
			return 0;
		}

		public int CreateTempSet(string satzart)
		{
			this.satzart = satzart;
			felder.Clear();
			return 0;
		}

		public int SetField(string feld, string wert, out int fehler)
		{
			fehler = 0;
			int i = felder.FindIndex(f => f.Key == feld);
			if (i >= 0)
				felder[i] = new KeyValuePair<string, string>(feld, wert);
			else
				felder.Add(new KeyValuePair<string, string>(feld, wert));
			return 0;
		}

		public int WriteTempSet(out int fehler)
		{
			fehler = 0;
			StringBuilder zeile = new StringBuilder(satzart);
			foreach (KeyValuePair<string, string> f in felder)
				zeile.Append(';').Append(f.Key).Append('=').Append(f.Value);
			writer.WriteLine(zeile.ToString());
			return 0;
		}

		public int ResetTempSet()
		{
			felder.Clear();
			return 0;
		}

		public int Close()
		{
			if (writer != null)
				writer.Close();
			writer = null;
			return 0;
		}

		public int GetErrorCount(out int anzahl)
		{
			anzahl = 0;
			return 0;
		}

		public int GetErrorAt(int index, out int fehlernummer, out int satzNr, out int kategorie, out int korrigiert,
			out string feldname, out string beschreibung, out string wert, out string wertKorrigiert)
		{
			fehlernummer = satzNr = kategorie = korrigiert = 0;
			feldname = beschreibung = wert = wertKorrigiert = "";
			return 0;
		}
	}
}
