/*
 * Three display enums: the material planning mode, the planning direction (forward or backward)
 * and the time scale of a view.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

using WindowsControlLibrary;
using WindowsControlLibrary.Logging;

using PPS.Ressourcen;

namespace PPS.Planung.Kapazitätsplanung
{
	#region Darstellungsklassen

	public enum Materialplanungstyp {aus, vorlauf, bestellungen, bestellungenBestätigt}
	public enum Planungstyp {vorwärts, rückwärts}

	/// <summary>
	/// Members run from the finest unit to the coarsest, 0 for minutes up to 5 for years.
	/// </summary>
	public enum ViewMode
	{
		Minute,         //min
		Hour,           //h
		Day,            //Tag
		Week,           //Woche
		Month,          //Monat
		Year            //Jahr
	}



	#endregion
}
