/*
 * Names the fertigungsauftragpositionzeiterfassung table and thirteen of its columns as plain
 * Column objects. After FapzID, PositionID, Mitarbeiter and Maschine come three parallel sets, TA,
 * TSLohn and TSMasch(ine). Each set has a DatetimeStart column, a Sec column and a b...running
 * column. The key is left to the base Table.
 */
namespace Fenvito.Dal.Schema
{
	/// <summary>The running clocks of the order positions (one row per position, worker and machine).</summary>
	public class FertigungsauftragpositionzeiterfassungTable : Table
	{
		public readonly Column FapzID = new Column("FapzID");
		public readonly Column PositionID = new Column("PositionID");
		public readonly Column Mitarbeiter = new Column("Mitarbeiter");
		public readonly Column Maschine = new Column("Maschine");
		public readonly Column DatetimeStartTA = new Column("DatetimeStartTA");
		public readonly Column DatetimeStartTSLohn = new Column("DatetimeStartTSLohn");
		public readonly Column DatetimeStartTSMaschine = new Column("DatetimeStartTSMaschine");
		public readonly Column TASec = new Column("TASec");
		public readonly Column TSLohnSec = new Column("TSLohnSec");
		public readonly Column TSMaschSec = new Column("TSMaschSec");
		public readonly Column bTArunning = new Column("bTArunning");
		public readonly Column bTSLohnrunning = new Column("bTSLohnrunning");
		public readonly Column bTSMaschinerunning = new Column("bTSMaschinerunning");

		public FertigungsauftragpositionzeiterfassungTable() : base("fertigungsauftragpositionzeiterfassung")
		{
		}
	}
}
