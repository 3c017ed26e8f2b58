namespace PPS.Planung.Technologien
{
	/// <summary>The technology tree list in which the user adds, edits and deletes the positions.</summary>
	public class EditableTechnologieTreeView : TechnologieTreeView
	{
	}
}
