namespace WindowsControlLibrary.Interface
{
	/// <summary>
	/// What PersonalModul calls on the production module's worker class, which it loads at run
	/// time (PPS.Ressourcen.Arbeitskraft): create the PPS worker of a person, hired or temporary.
	/// </summary>
	public interface IPPSPersonalLoader
	{
		bool CreatePPSArbeitskraft(int persID, int art);
	}
}
