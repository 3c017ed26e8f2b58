using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// A contact person found for a code (e.g. the plant and unloading point of a VDA call-off):
	/// its id, address and full name, and the contact itself once one is picked.
	/// </summary>
	public class AnsprechpartnerContainer
	{
		public int AnsprechpartnerID;
		public Anschrift Anschrift;
		public string VollName = "";
		public Ansprechpartner Ansprechpartner;
	}
}
