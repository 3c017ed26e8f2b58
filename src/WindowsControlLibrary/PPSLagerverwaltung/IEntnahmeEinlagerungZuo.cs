namespace WindowsControlLibrary.PPSLagerverwaltung
{
	/// <summary>One withdrawal or return of material for a production order position.</summary>
	public interface IEntnahmeEinlagerungZuo
	{
		int LagerEinzelobjektID { get; set; }
	}
}
