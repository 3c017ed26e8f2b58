namespace WindowsControlLibrary
{
	/// <summary>The period of a VAT return.</summary>
	public enum UStVoranmeldungArt
	{
		Monatliche,
		Vierteljährliche,
		Jährliche
	}
}
