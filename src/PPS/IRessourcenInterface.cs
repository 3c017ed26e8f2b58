/*
 * Describes what a resource record exposes beyond IDatensatz and IDatabaseRow: work area, cost
 * object, scheduling object, absences and identifying strings. Most members are get-only, so only
 * the implementing class sets those values.
 */
using System.Collections;
using WindowsControlLibrary;
using PPS.Stammdaten;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Kalkulation;

namespace PPS
{
	public interface IRessourcenInterface : IDatensatz, IDatabaseRow
	{
		bool IsHumanRessource { get; }

		Werkbereich Werkbereich { get; set; }
		WindowsControlLibrary.SpecialControls.StrukturTyp StrukturTyp { get; }
		int RessourcenHeaderID { get; }
		Kostenobjekt Kostenobjekt { get; set; }
		ZeitPlanungObjekt ZeitPlanungObjekt { get; }
		/// <summary>
		/// Untyped ArrayList: readers must cast its elements, and the compiler cannot check their
		/// types.
		/// </summary>
		ArrayList AbwesenheitListe { get; }

		int SchichtModellSetID { get; }

		string Nummer { get; set; }
		string Bezeichnung { get; set; }
		/// <summary>
		/// Unlike Nummer and Bezeichnung, MatchCode cannot be set through this interface.
		/// </summary>
		string MatchCode { get; }
		PPS.Enumerations.Status Status { get; }
		Kostenobjekt GetNeueKostenAusStamm();

	}
}
