using System;

namespace FormularModul
{
	/// <summary>
	/// Static access only; the private constructor prevents instances.
	/// </summary>
	public sealed class ReportLoader
	{
		private ReportLoader() { }

		/// <summary>
		/// Lädt den Report aus der DB anhand der Drei Kenn-Nummern sowie der Variante. Die EncodeID-Funktion wird benutzt um aus den vier Zahlen eine einzigstige ID zu erzeugen.
		/// Diese wird als Schlüssel zur Referenzierung des Formulars in der DB benutzt.
		/// </summary>
		/// <param name="Timestamp">Der letzte Bearbeitungsstand des Formulars.</param>
		public static ReportDocumentHolder LoadReport(ModulNummer modul, int maske, int submaske, int variante, out DateTime Timestamp)
		{
			// Forms are stored under this single ID, so the same four numbers must encode to the
			// same ID as when the form was saved.
			int formularID = Tools.EncodeID((int) modul, maske, submaske, variante);
			return LoadReport(formularID, out Timestamp);
		}

		/// <summary>
		/// Lädt den Report anhand einer ID aus der Datenbank heraus.
		/// </summary>
		/// <param name="Timestamp">Der letzte Bearbeitungsstand des Formulars.</param>
		public static ReportDocumentHolder LoadReport(int formularID, out DateTime Timestamp)
		{
			// A kernel is created for the current user on each call. LoadFormular sets Timestamp.
			IKernel myKernel = KernelBase.CreateKernel(Benutzerverwaltung.User.Current);
			return myKernel.LoadFormular(formularID, out Timestamp);
		}
	}
}
