namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The kinds of resources and structure elements a resource picker offers.</summary>
	public enum StrukturTyp
	{
		Maschine,
		Maschinengruppe,
		Werkzeug,
		Betriebsmittel,
		/// <summary>The categories of the vehicles of the fleet.</summary>
		FuhrparkKategorie,
		/// <summary>The purposes of the log book's trips.</summary>
		Fahrtenbuch,
		/// <summary>The production resources and structure elements of 022_PPS.</summary>
		Arbeitskraft,
		ArbeitskraftGruppe,
		LohnPool,
		MaschinenPool,
		PersonalPool,
		Werkbereich,
		Ressource,
		Material,
		Team,
		TransportSchein,
		Mehrarbeiter,
		Lohngruppe,
		Artikel,
		Arbeitsplatz,
		Maschinenpool = MaschinenPool,
		/// <summary>The machine of a team and a machine/plant.</summary>
		RessTeamMasch,
		Masch_Anlage,
		/// <summary>
		/// The roles a resource of a calculated operation has, under the names the calculation uses:
		/// the ones paid as labour (MaschinenBuchung, GruppenBuchung, Gruppenrüster) are the human
		/// kinds, the others the machine kinds (RessourcenHilfsklasse.IsHumanRessource).
		/// </summary>
		MaschinenBuchung = Arbeitskraft,
		GruppenBuchung = Mehrarbeiter,
		Gruppenrüster = Team,
		Maschinenrüster = Arbeitsplatz,
		Terminalrüster = Material,
		TerminalBuchung = Artikel
	}
}
