namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>A worker as the control centre's availability reads it: the worker's ID and the employee (personal) behind it.</summary>
	public class LightweightArbeitskraft
	{
		public int ID { get; set; }
		public int PersonalID { get; set; }
	}
}
