namespace WindowsControlLibrary
{
	/// <summary>A picker of an employee whose data other modules read.</summary>
	public interface IPersonalPicker
	{
		Anschrift Anschrift { get; }
		string Abteilung { get; }
		string Funktion { get; }
		string Nachname { get; }
		string Vorname { get; }
		string Titel { get; }
	}
}
