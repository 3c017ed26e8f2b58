namespace WindowsControlLibrary
{
	/// <summary>A control whose input is checked and taken over on request.</summary>
	public interface IValidatableControl
	{
		/// <summary>Checks the input and takes it over; false if it is not valid.</summary>
		bool ValidateAndAcceptChanges();
	}
}
