namespace FormularModul
{
	/// <summary>
	/// The kernel of the ActiveX report viewer (registry "!CrystalViewer (A,N,S)" = "A"): the .NET
	/// kernel's work on documents marked as ActiveX ones, which have no dot-matrix printing.
	/// </summary>
	public class KernelAx : KernelNET
	{
		internal KernelAx(Benutzerverwaltung.User user) : base(user, CRViewerType.ActiveX)
		{
		}
	}
}
