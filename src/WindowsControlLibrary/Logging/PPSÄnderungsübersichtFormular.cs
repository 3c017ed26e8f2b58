using System.Windows.Forms;

namespace WindowsControlLibrary.Logging
{
	/// <summary>
	/// The overview of the changes to all production records of one kind (the first 500 rows of
	/// LoggingTabelle for it), in a LogControl.
	/// </summary>
	public class PPSÄnderungsübersichtFormular : Form
	{
		private readonly LogControl logControl = new LogControl();

		public PPSÄnderungsübersichtFormular(HistoryTables tabelle)
		{
			Text = Fenvito.Globalization.Sprachtools.Translate("Änderungsübersicht {0}", tabelle.ToString());
			Size = new System.Drawing.Size(560, 420);
			StartPosition = FormStartPosition.CenterParent;
			logControl.Dock = DockStyle.Fill;
			Controls.Add(logControl);
			logControl.ListviewFüllen(History.GetHistoryObjekteByOptionen(tabelle, new System.DateTime(), new System.DateTime(), null, "", "1"));
		}
	}
}
