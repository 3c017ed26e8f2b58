namespace WindowsControlLibrary.Interface
{
	/// <summary>A mask's field of dynamic controls, which shows and saves the record's own fields.</summary>
	public interface IDynamischesFeld
	{
		void RecordChanged(object record);

		bool SaveRecord();
	}
}
