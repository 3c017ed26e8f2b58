using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Benutzerimport.Log
{
	/// <summary>
	/// The protocol file of an import profile, &lt;StartupPath&gt;\Import_Log\&lt;profile&gt;.log:
	/// one line per logged script run.
	/// </summary>
	public class LogFile
	{
		private string pfad;
		private ArrayList logEinträge = new ArrayList();

		public ArrayList LogEinträge
		{
			get { return logEinträge; }
		}

		/// <summary>Opens the profile's protocol file (creating its folder) and returns its path.</summary>
		public string NeuesLogFile(string name)
		{
			string ordner = Path.Combine(Application.StartupPath, "Import_Log");
			Directory.CreateDirectory(ordner);
			pfad = Path.Combine(ordner, name + ".log");
			return pfad;
		}

		/// <summary>Appends the collected entries to the file and empties the list.</summary>
		public void LogSchreiben()
		{
			StringBuilder text = new StringBuilder();
			foreach (LogEintrag eintrag in logEinträge)
				text.AppendLine(eintrag.ToString());
			File.AppendAllText(pfad, text.ToString(), Encoding.UTF8);
			logEinträge.Clear();
		}

		public void Schließen()
		{
			if (logEinträge.Count > 0)
				LogSchreiben();
		}
	}
}
