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
				Items.Add(PositionAnfügen(ebg));
		}

		/// <summary>Shows a technology position's sub-assemblies, one row each, leaving out those marked for deletion (by their master technology).</summary>
		public void Refresh(TechPosBaugruppenCollection baugruppen, System.Collections.Hashtable zuLöschende)
		{
			foreach (BaugruppenPosition bgPos in baugruppen)
				if (zuLöschende == null || !zuLöschende.ContainsValue(bgPos) && !IstZuLöschen(bgPos, zuLöschende))
					Items.Add(PositionAnfügen(bgPos));
		}

		private static bool IstZuLöschen(BaugruppenPosition bgPos, System.Collections.Hashtable zuLöschende)
		{
			foreach (BaugruppenPosition p in zuLöschende.Values)
				if (p.MatZuOrdnungID == bgPos.MatZuOrdnungID)
					return true;
			return false;
		}
	}
}
