namespace FormularModul
{
	/// <summary>Module numbers, the first part of an encoded form ID (Tools.EncodeID).</summary>
	public enum ModulNummer
	{
		Personal = 12,
		AnlagenBuchhaltung = 101
	}
}
