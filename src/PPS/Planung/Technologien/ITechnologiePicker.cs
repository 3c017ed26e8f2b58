namespace PPS.Planung.Technologien
{
	/// <summary>A control that picks a technology (TechnologiePicker).</summary>
	public interface ITechnologiePicker
	{
	}
}
