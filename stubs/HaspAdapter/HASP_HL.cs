// Stand-in for the HASP HL dongle library (namespace HaspAdapter), which can't be had here.
// It has no dongle to talk to: every login is refused, so no licence can be opened.
namespace HaspAdapter
{
	public class HASP_HL
	{
		public HASP_HL(int feature, int mode)
		{
		}

		/// <summary>Always false: there is no dongle.</summary>
		public bool Login(uint progID)
		{
			return false;
		}

		public bool Logout() { return true; }

		public uint GetKeyID() { return 0; }

		public int GetNetType() { return -1; }

		public int Get_LicCount(int progID) { return -1; }

		public string GetOwner() { return ""; }

		public bool Ping() { return false; }

		public bool SetIdleTime(ushort minutes) { return false; }

		/// <summary>Never OK: 1 is LizenzStatus.InitError.</summary>
		public int CheckLicense() { return 1; }

		public string Get_C2V() { return ""; }

		public string GetKeyServer() { return ""; }

		public bool CheckExtendedFeature(object hasp, string featureReqCode, int featureID) { return false; }
	}
}
