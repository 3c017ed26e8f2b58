namespace WindowsControlLibrary.Interface
{
	/// <summary>The appointment list of a person (PIMModul.TermineControl, loaded by reflection).</summary>
	public interface ITermineControl
	{
		TeilnehmerTyp TeilnehmerTyp { get; set; }
		int TeilnehmerID { get; set; }
		int ProjektID { get; set; }
	}
}
