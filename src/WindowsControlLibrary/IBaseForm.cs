namespace WindowsControlLibrary
{
	/// <summary>
	/// A mask whose records carry the tenant's own fields: its customizing (the table and the
	/// values of the own columns), the record shown, and its search panel.
	/// </summary>
	public interface IBaseForm
	{
		Fenvito.Customizing.Base Customizing { get; }

		object Record { get; }

		/// <summary>Builds the search panel again (its columns changed).</summary>
		void ReloadSearchPanel();
	}
}
