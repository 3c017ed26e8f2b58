namespace FormularModul
{
	/// <summary>
	/// The sub-mask (third key) of a print layout within its mask.
	/// </summary>
	public enum PreviewReport
	{
		AnlagespiegelTabellarisch = 1,
		AbschreibungsplanTabellarischJährlich = 1,
		AbschreibungsplanTabellarischMonatlich = 2
	}
}
