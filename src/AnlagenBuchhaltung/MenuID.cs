namespace AnlagenBuchhaltung
{
	/// <summary>
	/// The asset module's print layouts by menu entry (mask of module 101); the asset schedule
	/// shares the mask of the asset evidence reports.
	/// </summary>
	public enum MenuID
	{
		Anlagespiegel = 1
	}
}
