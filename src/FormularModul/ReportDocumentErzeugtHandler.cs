namespace FormularModul
{
	/// <summary>Raised when a report document has been loaded, before it is prepared.</summary>
	public delegate void ReportDocumentErzeugtHandler(object sender, ReportDocumentErzeugtEventArgs args);
}
