/*
 * Carries a driver's name, a personal flag and an ID between callers as a plain holder whose
 * properties read and write the backing fields without any checks.
 */
using Fenvito.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace Logistik.Tools
{
	#region Klasse Fahrerdaten
	/// <summary>
	/// Transferklasse zur vereinfachten Übergabe von Fahrerdaten
	/// </summary>
	public class Fahrerdaten
	{
		/// <summary>
		/// A new instance starts with an empty name, the flag set to true and ID 0.
		/// </summary>
		private string name = "";
		private bool isPersonal = true;
		private int iD = 0;

		public Fahrerdaten()
		{
		}
        
		// Properties
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		public bool IsPersonal
		{
			get
			{
				return isPersonal;
			}
			set
			{
				isPersonal = value;
			}
		}
		public int ID
		{
			get
			{
				return iD;
			}
			set
			{
				iD = value;
			}
		}

		#endregion
	}
}
