namespace Fenvito.Customizing.Controls
{
	/// <summary>A field of a mask that lays out the dynamic controls of its form and saves their values.</summary>
	public interface IDynamicField
	{
		void InitializeDynamicField(System.Windows.Forms.TabControl tabControl);

		void MaskenLaden(int id);

		bool SaveRecord();
	}
}
