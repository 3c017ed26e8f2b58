namespace Fenvito.Interfaces
{
	/// <summary>
	/// A control of a plugin placed in a dynamic field of a mask: it is told the mask's record and
	/// saves its own data with it.
	/// </summary>
	public interface IUserControl
	{
		void RecordChanged(object record);

		/// <summary>Saves the control's data; false stops the saving.</summary>
		bool SaveRecord();
	}
}
