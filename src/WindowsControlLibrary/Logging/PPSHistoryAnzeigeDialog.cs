using System.Windows.Forms;

namespace WindowsControlLibrary.Logging
{
	/// <summary>
	/// Shows the change log of one production record (its LoggingTabelle rows) in a LogControl.
	/// </summary>
	public class PPSHistoryAnzeigeDialog : FenvitoBaseDialog
	{
		private readonly LogControl logControl = new LogControl();

		/// <summary>The change log of the record, without its number in the title.</summary>
		public PPSHistoryAnzeigeDialog(HistoryTables tabelle, int datensatzID) : this(tabelle, datensatzID, "")
		{
		}

		/// <param name="tabelle">The kind of record.</param>
		/// <param name="datensatzID">The record's ID.</param>
		/// <param name="nummer">The record's number, shown in the title.</param>
		public PPSHistoryAnzeigeDialog(HistoryTables tabelle, int datensatzID, string nummer)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Änderungshistorie {0} {1}", tabelle.ToString(), nummer);
			Size = new System.Drawing.Size(480, 360);
			StartPosition = FormStartPosition.CenterParent;
			logControl.Dock = DockStyle.Fill;
			Controls.Add(logControl);
			logControl.Init(datensatzID, tabelle, nummer);
		}
	}
}
