namespace WindowsControlLibrary.Interface
{
	/// <summary>
	/// The production planning's worker resource (PPS.Ressourcen.Arbeitskraft), which the personnel
	/// module loads by reflection to keep a person's resource in step.
	/// </summary>
	public interface IPPSPersonalLoader
	{
		/// <summary>Makes or renames the resource of the person (art 1 employee, 2 temporary worker).</summary>
		bool CreatePPSArbeitskraft(int persID, int art);
	}
}
