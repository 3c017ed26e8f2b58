namespace WindowsControlLibrary.Interface
{
	/// <summary>The project prices of articles (ArtikelModul.Rabatte.*ProjektArtikelpreiseControl, loaded by reflection).</summary>
	public interface IProjektRabatteControl
	{
		int ProjektID { get; set; }
	}
}
