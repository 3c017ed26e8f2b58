using System;
using System.Net;
using System.Net.Sockets;

namespace WindowsControlLibrary
{
	/// <summary>Resolves a host name to its addresses.</summary>
	public class Resolver
	{
		private readonly IPAddress[] addresses;

		public Resolver(string host)
		{
			try
			{
				IPAddress ip;
				addresses = IPAddress.TryParse(host, out ip) ? new IPAddress[] { ip } : Dns.GetHostAddresses(host);
			}
			catch (SocketException)
			{
				addresses = new IPAddress[0];
			}
		}

		/// <summary>The index-th IPv4 address in dotted form, or null.</summary>
		public string DottetAddress(int index)
		{
			int n = 0;
			foreach (IPAddress a in addresses)
				if (a.AddressFamily == AddressFamily.InterNetwork && n++ == index)
					return a.ToString();
			return null;
		}
	}
}
