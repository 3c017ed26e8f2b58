namespace FormularModul
{
	/// <summary>A stored form by its encoded ID and name (PreviewForm.GetValidFilename).</summary>
	public class FormZ2
	{
		public int id;
		public string Name;

		public FormZ2(int id, string Name)
		{
			this.id = id;
			this.Name = Name;
		}
	}
}
