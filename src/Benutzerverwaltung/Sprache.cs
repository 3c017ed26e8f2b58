namespace Benutzerverwaltung
{
	/// <summary>A user's language: the language whose texts are shown and printed for him.</summary>
	public class Sprache
	{
		private readonly int basisSprachID;

		public Sprache(int basisSprachID)
		{
			this.basisSprachID = basisSprachID;
		}

		/// <summary>The number of the language in the multilingual texts (sprachtext.SprachID).</summary>
		public int BasisSprachID { get { return basisSprachID; } }
	}
}
