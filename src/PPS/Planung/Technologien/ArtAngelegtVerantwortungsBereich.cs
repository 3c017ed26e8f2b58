using System.Data.SqlClient;
using System.Windows.Forms;
using WindowsControlLibrary;


namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Wird verwendet, um die T§vergabe f§r die einzelnen Optionen zu steuern.
    /// </summary>
    public enum ArtAngelegtVerantwortungsBereich : int
	{
		/// <summary>
		/// User is 0, so an unset value reads as User.
		/// </summary>
		User,
		System
	}
}
