using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The month calendar the date fields drop down.</summary>
	public class FenvitoMonthCalendar : MonthCalendar
	{
	}
}
