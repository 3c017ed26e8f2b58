namespace WindowsControlLibrary
{
	/// <summary>One language's text of a MehrsprachenText (table sprachtext).</summary>
	public class SprachText
	{
		private readonly int sprachID;

		internal SprachText(int sprachID, string text, string rtf)
		{
			this.sprachID = sprachID;
			Text = text;
			Rtf = rtf;
		}

		public int SprachID { get { return sprachID; } }

		public string Text { get; set; }

		public string Rtf { get; set; }
	}
}
