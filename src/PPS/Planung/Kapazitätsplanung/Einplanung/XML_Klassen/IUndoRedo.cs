using WindowsControlLibrary;

using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Ressourcen;


namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
	using Fertigungsauftrag = PPS.Fertigungsaufträge.Fertigungsauftrag; // PPS.Fertigungsauftrag is also a namespace (its print options)
	/// <summary>
	/// Each method gets the affected order and returns a bool reporting its outcome.
	/// </summary>
	public interface IUndoRedo
	{
		bool Undo(Fertigungsauftrag auftrag);
		bool Redo(Fertigungsauftrag auftrag);
	}
}
