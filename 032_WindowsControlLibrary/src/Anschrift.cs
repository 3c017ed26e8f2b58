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
		/// <summary>The federal state (key of Bundesland), whose holidays apply.</summary>
		public int BundID;

		public string Plz
		{
			get { return PLZ; }
			set { PLZ = value; }
		}
	}
}
