using System.IO;
using System.Text;

namespace Import
{
	/// <summary>
	/// The error log of an import: Errorlog_{Name}.txt in the import folder (see
	/// IdZuordnung.Verzeichnis), Windows-1252, started anew by each import.
	/// </summary>
	public class ErrorLog
	{
		private readonly StreamWriter schreiben;

		public ErrorLog(string name)
		{
			schreiben = new StreamWriter(IdZuordnung.Verzeichnis + "Errorlog_" + name + ".txt", false, Encoding.GetEncoding(1252));
		}

		public void ErrologSchreiben(string zeile)
		{
			schreiben.WriteLine(zeile);
		}

		public void SchreibenSchließen()
		{
			schreiben.Close();
		}
	}
}
