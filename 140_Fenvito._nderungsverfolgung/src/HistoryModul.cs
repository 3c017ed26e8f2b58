namespace Fenvito.Änderungsverfolgung
{
	/// <summary>The modules whose records keep a change history.</summary>
	public enum HistoryModul
	{
		Projekt,
		Aufgaben
	}
}
