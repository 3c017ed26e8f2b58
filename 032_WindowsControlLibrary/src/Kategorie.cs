namespace WindowsControlLibrary
{
	/// <summary>
	/// A category of a nested-set tree (table kategorien): its subcategories lie between its Left
	/// and Right bounds within the same Root.
	/// </summary>
	public class Kategorie
	{
		public readonly int ID;
		public readonly string Bezeichnung;
		public readonly int Left;
		public readonly int Right;
		public readonly int Root;

		public Kategorie(int id, string bezeichnung, int left, int right, int root)
		{
			ID = id;
			Bezeichnung = bezeichnung;
			Left = left;
			Right = right;
			Root = root;
		}

		public int KategorienID { get { return ID; } }

		public override string ToString()
		{
			return Bezeichnung;
		}
	}
}
