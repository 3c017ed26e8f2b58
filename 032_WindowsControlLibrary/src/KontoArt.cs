namespace WindowsControlLibrary
{
	/// <summary>The kinds of account an account number can name.</summary>
	public class KontoArt
	{
		private readonly int id;
		private readonly string bezeichnung;

		private KontoArt(int id, string bezeichnung)
		{
			this.id = id;
			this.bezeichnung = bezeichnung;
		}

		public int ID { get { return id; } }

		public string Bezeichnung { get { return bezeichnung; } }

		public override string ToString()
		{
			return bezeichnung;
		}

		public static readonly KontoArt Sachkonto = new KontoArt(1, "Sachkonto");
	}
}
