/*
 * Employee contract: a lockable person record that adds an employee type and an address.
 */
using WindowsControlLibrary;
using Fenvito.Personen;

namespace PersonalModul
{
	public interface IMitarbeiter : ILockableDatensatz, IPerson
	{
		MitarbeiterTyp MitarbeiterTyp { get; }

		Anschrift Anschrift { get; }
	}
}
