namespace ArtikelModul
{
	/// <summary>
	/// The outsourced-work history of a production article, a mask of PPS that the article's
	/// window shows: it is given the article variant whose history it lists.
	/// </summary>
	public interface IPPSFremdleistungHistorieMaske
	{
		void LadenProdArtDaten(Artikel aktuelleVariante);
	}
}
