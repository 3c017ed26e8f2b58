using System;
using Microsoft.Win32;

namespace Fenvito.RegistryHelper
{
	/// <summary>Carries the settings of the full version (Software\\Valnefen\\FENVITO) over to this program's key.</summary>
	public class RegistryHelper
	{
		private const string quelle = @"Software\Valnefen\FENVITO";
		private const string ziel = @"Software\Valnefen\FENVITO DEMO";

		/// <summary>Copies every value and subkey of the old key that the new key lacks.</summary>
		public void Regkopieren()
		{
			using (RegistryKey q = Registry.CurrentUser.OpenSubKey(quelle))
			using (RegistryKey z = Registry.CurrentUser.CreateSubKey(ziel))
				if (q != null)
					Kopieren(q, z);
		}

		private static void Kopieren(RegistryKey q, RegistryKey z)
		{
			foreach (string name in q.GetValueNames())
				if (z.GetValue(name) == null)
					z.SetValue(name, q.GetValue(name), q.GetValueKind(name));
			foreach (string sub in q.GetSubKeyNames())
				using (RegistryKey qs = q.OpenSubKey(sub))
				using (RegistryKey zs = z.CreateSubKey(sub))
					Kopieren(qs, zs);
		}
	}
}
