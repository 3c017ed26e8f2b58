namespace LagerModul
{
	/// <summary>An article with the place and stock object (serial, batch, quantity) a booking puts it on.</summary>
	public class ArtikelObjekt
	{
		public ArtikelModul.Artikel Artikel;
		public LagerPlatz LagerPlatz;
		public ILagerObjekt LagerObjekt;
		public int EKFaktorID;
	}
}
