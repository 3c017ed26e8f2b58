namespace WindowsControlLibrary.Interface
{
	/// <summary>The documents of a project (GeschäftspartnerModul.BelegInfoSuchPanel, loaded by reflection).</summary>
	public interface IBelegInfoPanel
	{
		void FillProjektBelege(int projektID);
	}
}
