using System;

namespace WindowsControlLibrary.Interface
{
	/// <summary>An appointment as other modules read it (PIMModul.Termin).</summary>
	public interface ITermin
	{
		string Betreff { get; }
		string Bemerkungen { get; }
		DateTime TerminBeginn { get; }
		bool OhneUhrzeit { get; }
	}
}
