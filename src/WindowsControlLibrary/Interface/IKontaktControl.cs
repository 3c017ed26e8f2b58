namespace WindowsControlLibrary.Interface
{
	/// <summary>The contact list of a person (MarketingModul.ucKontaktControl, loaded by reflection).</summary>
	public interface IKontaktControl
	{
		TeilnehmerTyp TeilnehmerTyp { get; set; }
		int TeilnehmerID { get; set; }
		int ProjektID { get; set; }
	}
}
