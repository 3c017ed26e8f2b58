using System.Windows.Forms;
using Fenvito.Globalization;

namespace Disposition.Verbrauchsgesteuert
{
	/// <summary>
	/// Summary description for FaktorWertZuordnung.
	/// </summary>
	public class FaktorWertZuordnung
	{
		private int periode; //Periode
		private decimal faktorGewog; //Faktor für die Gewichtung

		public FaktorWertZuordnung()
		{
		}
		
		#region Properties
		public int Periode
		{
			get { return periode; }
			set { periode = value; }
		}
		public decimal FaktorGewog
		{
			get { return faktorGewog; }
			set 
			{ 
				//Überprüfung, ob der Faktorwert kleiner 0 oder grösser 100 ist
				if (value < 0 || value > 100)
				{
					MessageBox.Show(Sprachtools.Translate("Der eingegebene Faktor darf nicht unter 0 und nicht über 100 Prozent liegen!"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				// The value is stored even outside 0 to 100; the message box only warns, so
				// callers cannot rely on the range being held.
				faktorGewog = value; 
			}
		}
		#endregion
	}
}
