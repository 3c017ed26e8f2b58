namespace WindowsControlLibrary
{
	/// <summary>The kind of person contacts and appointments are kept for.</summary>
	public enum TeilnehmerTyp
	{
		PersonalBewerber,
		Leiharbeiter
	}
}
