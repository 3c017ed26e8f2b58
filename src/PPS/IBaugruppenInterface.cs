/*
 * Read-only name and number of an object exposed through this interface.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.Logging;

namespace PPS
{
	public interface IBaugruppenInterface
	{
		string Bezeichnung { get; }
		string Nummer { get; }
	}
}
