namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>A structure tree: its nodes hang below the root node.</summary>
	public class Struktur
	{
		private readonly int root;

		public Struktur(int root)
		{
			this.root = root;
		}

		/// <summary>The ID of the tree's root node.</summary>
		public int Root
		{
			get { return root; }
		}
	}
}
