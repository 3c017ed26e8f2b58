namespace VDA
{
	/// <summary>A tax key given for a call-off (entry of IVDA4905Ordnungssatz.Steuerschlüsselliste).</summary>
	public class VDAsteuerschlüssel
	{
		public FiBuModul.Steuerschlüssel Steuerschlüssel;
	}
}
