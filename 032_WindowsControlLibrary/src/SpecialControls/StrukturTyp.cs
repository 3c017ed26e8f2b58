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
		/// <summary>The machine of a team, and the kinds of the terminal's and groups' setters and bookings.</summary>
		RessTeamMasch,
		Masch_Anlage,
		Maschinenrüster,
		MaschinenBuchung,
		Gruppenrüster,
		GruppenBuchung,
		Terminalrüster,
		TerminalBuchung
	}
}
