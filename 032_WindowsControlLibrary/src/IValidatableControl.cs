namespace WindowsControlLibrary
{
	/// <summary>A control that checks its input before the mask takes it.</summary>
	public interface IValidatableControl
	{
		/// <summary>Validates the input and takes it; false when it is not valid.</summary>
		bool ValidateAndAcceptChanges();
	}
}
