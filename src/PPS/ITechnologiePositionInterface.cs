/*
 * Record interface with editable number, name and description text.
 */
using WindowsControlLibrary;

namespace PPS
{
	public interface ITechnologiePositionInterface : IDatensatz, IDatabaseRow
	{
		string Nummer { get; set; }
		string Bezeichnung { get; set; }
		string Beschreibung { get; set; }
	}
}
