namespace ArtikelModul
{
	/// <summary>The unit keys (table einheit) of an article's PPS quantity kinds.</summary>
	public enum ArtikelPPSMengentyp
	{
		eStk = 32
	}
}
