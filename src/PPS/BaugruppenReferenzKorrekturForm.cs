using CallaTia;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS
{
	/// <summary>
	/// A maintenance window opened by the menu entry Baugruppenreferenzkorrektur (MainWindow.DiensteUndBerichte.cs)
	/// as an MDI child. No part of the first commit holds it and nothing in the code says what it
	/// does beyond being opened: a plain window with its title. (The repair its name points to, a
	/// sub-assembly link still pointing at its template routing, is made by
	/// TechPosBaugruppenCollection.KorrigiereZuordnung whenever a position's sub-assemblies load.)
	/// </summary>
	public class BaugruppenReferenzKorrekturForm : FenvitoBaseForm
	{
		public BaugruppenReferenzKorrekturForm() : base(LizenzTyp.PPS, "")
		{
			this.Text = Sprachtools.Translate("Baugruppenreferenzkorrektur");
		}
	}
}
