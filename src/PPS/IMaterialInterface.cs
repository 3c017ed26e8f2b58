/*
 * Record interface with editable name and number, plus removing an assignment by machine ID.
 */
using WindowsControlLibrary;
using PPS.Stammdaten;

namespace PPS
{
	public interface IMaterialInterface : IDatensatz, IDatabaseRow
	{
		string Bezeichnung { get; set;	}
		string Nummer { get; set; }
		void ZuordnungAufheben(int maschinenID);
	}
}
