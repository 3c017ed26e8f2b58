namespace WindowsControlLibrary
{
	/// <summary>Handles a text typed into a combo box that is no entry yet.</summary>
	public delegate void NeuerEintragEventHandler(object sender, NeuerEintragEventArgs e);
}
