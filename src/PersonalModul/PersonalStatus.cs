namespace PersonalModul
{
	/// <summary>Where a person is right now (Personal.GetStatus, Leiharbeiter.GetStatus).</summary>
	public enum PersonalStatus
	{
		/// <summary>No attendance recorded today.</summary>
		NichtErfaßt,
		Anwesend,
		Abwesend,
		AußerHaus,
		Urlaub,
		Krank,
		Fehlzeit
	}
}
