namespace FormularModul
{
	/// <summary>
	/// The mask (second key) of a module's print layouts. The asset module's asset card is mask
	/// 2 and its scrapping list mask 4 (its dialogs pass them as numbers).
	/// </summary>
	public enum PreviewReportNummer
	{
		Anlagennachweise = 1,
		Abschreibungsplan = 3
	}
}
