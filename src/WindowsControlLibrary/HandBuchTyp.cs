namespace WindowsControlLibrary
{
	/// <summary>The chapters of the user manual a window opens on F1.</summary>
	public enum HandBuchTyp
	{
		Keiner,
		/// <summary>The user manual.</summary>
		Anwenderhandbuch,
		WinSTL_RohstoffpreiseVerwalten,
		FiBu_Standard,
		Kostenstellenrechnung,
		UStErklaerungPositionen,
		LeistungsBeschreibung,
		Fenvito,
		WaWi,
		FiBu,
		Mehrfachmodule,
		Administratoren,
		Edifact,
		EdifactImport,
		EDIFACT_Profile,
		EDIFACTWerkzeugkasten,
		Technikmodule,
		Planung,
		Maschinen_Maschinenstundensatzberechnung_Arbeitsmittel_Material,
		Produktionsvorbereitung,
		// The manual control centre's chapters:
		LeitstandEinzelfertigung,
		InfoBriefEinzelfertigung,
		Handbuch_Lageranpassung,
		Arbeitskräftezuordnung,
		Stammdaten,
		Uebersicht,
		PPS,
		/// <summary>Planning: technologies (two names the windows use).</summary>
		PlanungTechnologie,
		PPS_Planung_Technologien = PlanungTechnologie,
		/// <summary>Production orders (the disposition dialog).</summary>
		Fertigungsauftrag
	}
}
