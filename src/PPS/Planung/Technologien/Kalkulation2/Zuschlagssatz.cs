/*
 * Holds a decimal Satz with its Bezeichnung text. Satz starts at 0 and Bezeichnung at an empty
 * string, and neither setter checks its value.
 */
namespace PPS.Planung.Technologien.Kalkulation2
{
	public class Zuschlagssatz
	{
		#region Fields

		private decimal 		satz;
		private string			bezeichnung = "";
	
		#endregion

		#region Constructors
		public Zuschlagssatz()
		{
		}
		#endregion
		#region Properties
		public decimal Satz
		{
			get { return satz; }
			set { satz = value; }
		}
		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value; }
		}
		#endregion
	}
}
