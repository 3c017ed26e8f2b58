using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// A contact person found for a VDA plant/unloading point: its key, address and display name.
	/// </summary>
	public class AnsprechpartnerContainer
	{
		public int AnsprechpartnerID;
		public Anschrift Anschrift;
		public string VollName = "";
		private Ansprechpartner ansprechpartner;

		/// <summary>The contact person, loaded on first use from AnsprechpartnerID.</summary>
		public Ansprechpartner Ansprechpartner
		{
			get
			{
				if (ansprechpartner == null && AnsprechpartnerID > 0)
					ansprechpartner = new Ansprechpartner(Benutzerverwaltung.User.Current, AnsprechpartnerID);
				return ansprechpartner;
			}
			set
			{
				ansprechpartner = value;
				AnsprechpartnerID = value == null ? 0 : value.ID;
			}
		}
	}
}
