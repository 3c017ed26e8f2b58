namespace PPS.Planung.Technologien
{
	/// <summary>The pictures of the rows of the quantity views: a material, a sub-assembly, and each as a summed row (WX).</summary>
	public enum TreeListViewFertigungsauftragIcons
	{
		Material = 0,
		Baugruppe = 1,
		MaterialWX = 2,
		BaugruppeWX = 3
	}
}
