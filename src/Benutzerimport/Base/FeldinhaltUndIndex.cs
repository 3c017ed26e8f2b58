namespace Benutzerimport.Base
{
	/// <summary>
	/// One field of a record read from the transfer file: its text and the index of the target
	/// column it is mapped to.
	/// </summary>
	public class FeldinhaltUndIndex
	{
		public string FeldInhalt;
		public int ZielIndex;

		public FeldinhaltUndIndex(string feldInhalt, int zielIndex)
		{
			FeldInhalt = feldInhalt;
			ZielIndex = zielIndex;
		}
	}
}
