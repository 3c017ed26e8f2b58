namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// The kinds of resources and structure elements a resource picker offers. The resources'
	/// numbers are the TypID their RessourcenHeader rows carry (022 reads them back into this
	/// enum): tools 2, machines 3, workers 4, worker pools 7, machine pools 8.
	/// </summary>
	public enum StrukturTyp
	{
		Maschinengruppe = 0,
		Betriebsmittel = 1,
		Werkzeug = 2,
		Maschine = 3,
		Arbeitskraft = 4,
		/// <summary>A worker (the BDE dialog's name).</summary>
		Mitarbeiter = Arbeitskraft,
		/// <summary>The categories of the vehicles of the fleet.</summary>
		FuhrparkKategorie = 5,
		/// <summary>The purposes of the log book's trips.</summary>
		Fahrtenbuch,
		/// <summary>The production resources and structure elements of PPS.</summary>
		LohnPool = 7,
		MaschinenPool = 8,
		ArbeitskraftGruppe,
		/// <summary>A team's header type (its TypID), the number the resource factory reads as ArbeitskraftGruppe.</summary>
		Ressource = ArbeitskraftGruppe,
		/// <summary>The worker pool under the name the resource dialog and the pool-size rule use.</summary>
		PersonalPool = LohnPool,
		Werkbereich = 11,
		Material,
		Team,
		TransportSchein,
		Mehrarbeiter,
		/// <summary>The worker under the name the wage pool's member dialog (PoolRessAddDlg) gives its picker.</summary>
		Lohngruppe = Arbeitskraft,
		Artikel = 17,
		Arbeitsplatz,
		/// <summary>A work centre, planned like a machine (capacity planning).</summary>
		Arbeitszentrum,
		/// <summary>A team of workers under the name the worker window's team picker and the BDE's time capture use.</summary>
		Gruppe = ArbeitskraftGruppe,
		PlanungMaschinen = 21,
		/// <summary>The work areas under the name the machine window's work-area picker uses.</summary>
		PlanungWerkbereich = Werkbereich,
		Bereich = 23,
		/// <summary>The staff: the worker under the name the order windows give their history's worker filter.</summary>
		Personal = Arbeitskraft,
		A_Plan = 25,
		A_Traeger,
		Maschinenpool = MaschinenPool,
		/// <summary>The machine of a team and a machine/plant.</summary>
		RessTeamMasch,
		Masch_Anlage,
		/// <summary>
		/// A worker's profile and a site, as the operation search filters resources by them (numbers of
		/// their own: counted on from the aliases above they were Werkbereich's and Material's).
		/// </summary>
		Profil = 27,
		Standort,
		/// <summary>
		/// The roles a resource of a calculated operation has, under the names the calculation uses:
		/// the ones paid as labour (MaschinenBuchung, GruppenBuchung, Gruppenrüster) are the human
		/// kinds an operation carries (worker, team, worker pool), the others its machine kinds
		/// (machine, tool, machine pool), as RessourcenHilfsklasse.IsHumanRessource sorts them.
		/// </summary>
		MaschinenBuchung = Arbeitskraft,
		GruppenBuchung = ArbeitskraftGruppe,
		Gruppenrüster = LohnPool,
		Maschinenrüster = Maschine,
		Terminalrüster = Werkzeug,
		TerminalBuchung = MaschinenPool,
		/// <summary>The resource kinds the order search offers: departments are work areas, workshops workplaces; operations, outsourcers and suppliers are kinds of their own.</summary>
		TypAbteilung = Werkbereich,
		TypWerkstaette = Arbeitsplatz,
		TypMaschine = Maschine,
		TypArbeitsgang = 30,
		TypFremdleister,
		TypLieferant,
		/// <summary>A single resource (neither pool nor group): post-calculation lists each one's costs.</summary>
		Einzelobjekt,
		// the personnel kinds the calculation's result list shows with the personnel factor
		// (its third one, Mitarbeiter, is the worker named above):
		Bediener = Mehrarbeiter,
		Monteur = Team,
		/// <summary>The BDE dialog's names for a machine and for a worker (at a machine).</summary>
		RessourcenMaschine = Maschine,
		RessourcenArbeitskraft = Arbeitskraft,
		RessourcenMaschinenArbeitskraft = Arbeitskraft
	}
}
