using System;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
	/// <summary>
	/// Whether a depreciation plan lists one period a year or one a month.
	/// </summary>
	public enum PeriodenTyp
	{
		Jährlich,
		Monatlich
	}
}
