namespace WindowsControlLibrary
{
	/// <summary>
	/// A postal address.
	/// </summary>
	public class Anschrift
	{
		public string Straße = "";
		public string Postfach = "";
		public string PLZ = "";
		public string Ort = "";
		public int LandID;

		public string Plz
		{
			get { return PLZ; }
			set { PLZ = value; }
		}
	}
}
