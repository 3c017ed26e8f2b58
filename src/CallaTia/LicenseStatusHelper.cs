namespace CallaTia
{
	/// <summary>
	/// Helferklasse für den LicenseStatus
	/// </summary>
	public class LicenseStatusHelper
	{
		#region Konstruktoren

		public LicenseStatusHelper()
		{
		}

		#endregion

		/// <summary>
		/// Holt den String für den LicenseStatus zum weiterreichen in den Webdienst
		/// </summary>
		/// <param name="ls">der LicenseStatus des Programmes</param>
		/// <returns>Den String für den LicenseStatus</returns>
		public static string GetStatusCode(LizenzStatus ls)
		{
			// These codes are passed on to the web service, so changing a string changes what the
			// service receives.
			switch (ls)
			{
				case LizenzStatus.OK:
					// OK maps to an empty code, so a non-empty code always means some problem.
					return "";
				case LizenzStatus.InitError:
					return "IT";
				case LizenzStatus.TimespanError:
					return "TS";
				case LizenzStatus.HP_Error:
					return "HP";
				case LizenzStatus.ZM_Error:
					return "ZM";
				case LizenzStatus.ReadError:
					return "RD";
				case LizenzStatus.VersionError:
					return "VS";
				case LizenzStatus.LicenseError:
					return "LC";
				case LizenzStatus.DemoEndError:
					return "DE";
				case LizenzStatus.MandantOffline:
					return "OF";
				default:
					// Any value without a case here, including one cast from an unmatched number,
					// becomes "UK".
					return "UK";
			}
		}
	}
}
