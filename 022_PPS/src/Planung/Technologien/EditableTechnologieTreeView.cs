namespace PPS.Planung.Technologien
{
	/// <summary>The technology tree list in which the user adds, edits and deletes the positions.</summary>
	public class EditableTechnologieTreeView : TechnologieTreeView
	{
		/// <summary>Shows an operation's sub-assemblies (EigenleistungBaugruppe), one row each.</summary>
		public void Refresh(System.Collections.ArrayList baugruppen)
		{
			Empty();
			foreach (PPS.Planung.Arbeitsgänge.EigenleistungBaugruppe ebg in baugruppen)
				PositionAnfügen(ebg);
		}
	}
}
