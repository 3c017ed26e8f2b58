namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// A picker of inspection plans as the article mask uses it: assigns the picked plan to an
	/// item under inspection and shows a plan by its id.
	/// </summary>
	public interface IPrüfplanPickerWaWiExt
	{
		void PrüflingPlanZuordnen(IPrüfling datensatz);
		void LoadPlanIntoPicker(int planID);
	}
}
