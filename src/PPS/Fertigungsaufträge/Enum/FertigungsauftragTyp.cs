namespace PPS.Fertigungsaufträge.Enum
{
	/// <summary>
	/// Type of a production order (column fertigungsauftrag.bFertigungsauftragTyp) and of a resource
	/// booking (ressourcenbelegung.eFertigungsauftragtyp). No part of the first commit holds it; the
	/// callers name the same values differently: 0 is the offer (the SQL reads a type of 0 as an
	/// offer, Planung's "Angebote" tab lists Planung), 1 the order to produce (the SQL filters orders
	/// with bFertigungsauftragTyp=1 as Auftrag). Bookings that belong to no order take the further
	/// values.
	/// </summary>
	public enum FertigungsauftragTyp
	{
		Angebot = 0,
		Auftrag = 1,
		/// <summary>A resource booking of no order.</summary>
		Belegung = 2,
		/// <summary>A booking for servicing, maintenance or conversion of the resource.</summary>
		Instandhaltung_Wartung_Umbau = 3,
		/// <summary>A booking of a framework plan.</summary>
		Rahmenplan = 4,

		// Further names the callers use:
		Fertigungsangebot = Angebot,
		Angebotsfertigung = Angebot,
		Planung = Angebot,
		Planungsauftrag = Angebot,
		Fertigungsauftrag = Auftrag,
		Normal = Auftrag,
		Standard = Auftrag,
		Lagerauftrag = Auftrag,
		Lagerfertigung = Auftrag,
		Hauptauftrag = Auftrag,
		Einzelfertigung = Auftrag,
		Produktion = Auftrag,
		PRODUKTIONSFA = Auftrag
	}
}
