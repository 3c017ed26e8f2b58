using System;
using HaspAdapter;
using System.Security;
using System.Security.Permissions;

namespace CallaTia
{
	/// <summary>
	/// Wrapper class for HASP_HL.
	/// </summary>
	public sealed class Dongle
	{
		#region private Variables

		/// <summary>
		/// Written only by __GetLastStatus, which always stores 0; nothing in this class copies a
		/// status from the key, so __GetLastError reports 0 unless that call changes.
		/// </summary>
		private static int		error;		// Haspstatus of last operation
		private static int		warning;	// Haspstatus of last operation
		#endregion

		static Dongle() {
			error   = 0;
			warning = 0;
		}

		#region Static members to check Dongle

		/// <summary>
		/// Login to the Haspkey. Must be called before calling any other method.
		/// Returns a Handle to the Haspkey or null.
		/// </summary>
		/// <param name="ProgID">String representing the program ID.</param>
		public static object __Login(uint ProgID)
		{
			// A new HASP_HL is created per call, so every successful login yields its own handle
			// that the caller must pass to the other methods and finally to __Logout.
			HASP_HL hasp = new HASP_HL(0, 2);

			// A constructor result is never null, so this test always passes; a failed Login falls
			// through to return null.
			if (hasp != null) {
				if (hasp.Login(ProgID))
					return hasp;
			}
			return null;
			
		}

		/// <summary>
		/// Logout of the Haspkey. Must be called as last call before disposing.
		/// </summary>
		public static bool __Logout(object hasp)
		{
			((HASP_HL)hasp).Logout();
			// Always true: the result of Logout is not inspected, and a handle that is not a
			// HASP_HL throws InvalidCastException instead.
			return true;
		}


		/// <summary>
		/// Gets the individual HASP_HL ID.
		/// </summary>
		public static uint __ID(object hasp)
		{
			return ((HASP_HL)hasp).GetKeyID();
		}

		/// <summary>
		/// Gets the type of the HASP_HL Network Key (HARDLOCK_TYPE_NET_STD
		/// or HARDLOCK_TYPE_NET_PRO)
		/// </summary>
		public static int __NetType(object hasp) {
			return ((HASP_HL)hasp).GetNetType();
		}

		/// <summary>
		/// Gets the count of licences for this program (n>0 = ok, 0=unlimited; 1 Error -1=unknown)
		/// </summary>
		public static int __LicCount(object hasp, int ProgID) {
			return ((HASP_HL)hasp).Get_LicCount(ProgID);
		}

		/// <summary>
		/// Gets the owner of this license
		/// </summary>
		public static string __Owner(object hasp) {
			return ((HASP_HL)hasp).GetOwner();
		}

		/// <summary>
		/// Gets the last status and the last error and warning status of performed operation.
		/// </summary>
		public static int __GetLastStatus(object hasp) {
			// All three values are fixed at 0 and the handle is not read, so calling this resets
			// the stored error and warning to 0 and always returns 0.
			int status;
			int err, warn;

			status = 0;
			err    = 0;
			warn   = 0;

			error   = err;
			warning = warn;

			return status;
		}

		/// <summary>
		/// Gets the last HASP_HL ERROR state. May be useful after failing
		/// "Login" or "ManualLogin".
		/// </summary>
		public static int __GetLastError() {
			return error;
		}

		/// <summary>
		/// Gets the last HASP_HL WARNING state. May be useful after failing
		/// "Login" or "ManualLogin".
		/// </summary>
		public static int __GetLastWarning() {
			return warning;
		}

		/// <summary>
		/// Ping the server (if a network licence was used). Useful to check for a lost 
		/// server connection.
		/// </summary>
		public static bool __Ping(object hasp) {
			return ((HASP_HL)hasp).Ping();
		}


		/// <summary>
		/// Sets the time in minutes of inactivity, after that a calculation unit is sent 
		/// back to the server (only if a network licence was used).
		/// </summary>
		public static bool __SetIdleTime(object hasp, ushort IdleTime) {
			return ((HASP_HL)hasp).SetIdleTime(IdleTime);
		}

		/// <summary>
		/// Check the used by user (DueDate, CustomerNo, LicenseNumber)
		/// </summary>
		public static LizenzStatus __CheckHASP(object hasp) {

			// The numeric result of CheckLicense is cast straight to LizenzStatus, so both
			// numberings must stay in step; an unmatched value becomes an unnamed enum value that
			// GetStatusCode maps to "UK".
			return (LizenzStatus) ((HASP_HL)hasp).CheckLicense();

		}

		public static string __Get_C2V(object hasp) {
			return ((HASP_HL)hasp).Get_C2V();
		}

		public static string __KeyServer(object hasp) {
			return ((HASP_HL)hasp).GetKeyServer();
		}

		/// <summary>
		/// Gets the end date of the dongle license
		/// </summary>
		public static DateTime __GetEndDate(object hasp) {
			// Always DateTime.MaxValue regardless of the handle, so any expiry comparison against
			// this date never trips.
			return DateTime.MaxValue;
		}

		/// <summary>
		/// Checks if an extended feature is included in the license, also activates it.
		/// </summary>
		/// <param name="hasp">Login handle</param>
		/// <param name="FeatureReqCode">Extended feature request code from application license manager</param>
		/// <param name="FeatureID">Extended feature id</param>
		/// <returns>True if feature id is located in the license and activated successfully</returns>
		public static bool __CheckExtendedFeature(object hasp, string FeatureReqCode, int FeatureID) {
			// The handle is passed both as the call target and again as the first argument.
			return ((HASP_HL)hasp).CheckExtendedFeature(hasp, FeatureReqCode, FeatureID);
		}

		public static void ErrorBox() {}

		#endregion
	}


	/// <summary>
	/// Durch eine Klasse mit einem Attribut gesichert. Im Hauptprogramm abfragen, statt WurdeGeladen.
	/// </summary>
	internal sealed class HASP_Dummy
	{
		public readonly bool valid;

		/// <summary>
		/// LinkDemand checks the immediate caller's strong-name public key at link time; a caller
		/// signed with another key gets a SecurityException before the constructor runs.
		/// </summary>
		[StrongNameIdentityPermissionAttribute(SecurityAction.LinkDemand, PublicKey="002400000480000094000000060200000024000052534131000400000100010039F085D4DEF2CC0A1DE0F49313D382AB942556F20737943624891965EEAAFC4093B27E3EBBF8BC1C68D00531B1335EE7B7428B4C06879A6E78F7ED1876F3AF931582EAFFCD25832BBF1D54B7077D8ACB214E2FFAFE88091438E90750C8A9AE8C23ADBBBB76C7C7FE70EFC1A56C05B0D8119B34DE7969BC370F4DB5A0B0A137B4")]
		public HASP_Dummy()
		{
			valid = false;
			// Even a permitted caller never gets an instance, because the constructor always
			// throws after setting valid.
			throw new System.Security.SecurityException("Es konnte keine Dummy-Lizenz erzeugt werden.");
		}
	}
}
