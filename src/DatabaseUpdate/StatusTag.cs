namespace DatabaseUpdate
{
	/// <summary>What the update script does with a table, field, key or constraint (Default: not yet compared).</summary>
	public enum StatusTag
	{
		Default = 0,
		None,
		Checked,
		Equal,
		Not_Equal,
		Add,
		Drop,
		Modify,
		Rename
	}
}
