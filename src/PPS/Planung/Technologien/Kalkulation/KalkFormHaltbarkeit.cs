using PPS.Planung.Technologien.Kalkulation;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Regelt welche Mode-Einstellung des KalkForms wird bei dessen Erzeugung zuerst angewendet.
	/// </summary>
	public enum KalkFormModus {NurAnzeigen, WarnenBeiNeuerKalkulation, KalkulierenErlauben, KalkulierenUndStatusänderungErlauben, NurKalkulationSuchen }

	/// <summary>
	/// Bestimmt ob beim Kalkulionsaufruf direkt neu kalkuliert wird.
	/// </summary>
	public enum KalkFormAutoNeu{Immer,BeiBedarf,DefaultKalkulation, Nie }
}
