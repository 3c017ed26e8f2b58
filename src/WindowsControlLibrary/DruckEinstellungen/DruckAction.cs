namespace WindowsControlLibrary.DruckEinstellungen
{
	/// <summary>What a print-settings dialog was closed for.</summary>
	public enum DruckAction
	{
		DruckVorschau,
		XmlExport
	}
}
