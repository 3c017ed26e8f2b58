using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// The document settings of the merchandise system. Offered after a month close: archiving
	/// the closed documents, which the document lists then leave out.
	/// </summary>
	public class WaWiEinrichtung
	{
		private static WaWiEinrichtung einrichtung;

		private WaWiEinrichtung()
		{
		}

		public static WaWiEinrichtung GetEinrichtung()
		{
			if (einrichtung == null)
				einrichtung = new WaWiEinrichtung();
			return einrichtung;
		}

		/// <summary>Stock moves only when a document is closed (booked), not as its lines are written.</summary>
		public bool LagerbewegungErstNachBuchen { get; set; }

		/// <summary>Marks every closed document as archived.</summary>
		public void AlteBelegeArchivieren()
		{
			User.Current.Datenbankverbindung.nonquery("UPDATE einkaufbeleg SET bArchiviert = 1 WHERE bAbgeschlossen = 1");
		}
	}
}
