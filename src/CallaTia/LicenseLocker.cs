using System;
using System.Collections;
using System.Windows.Forms;

namespace CallaTia
{
	/// <summary>
	/// Locks or frees licence packages of this tenant: a list of the licences with a tick for each
	/// one that is locked (Lizenzen.GetLicenseLock/SetLicenseLock).
	/// </summary>
	public class LicenseLocker : Form
	{
		private readonly CheckedListBox liste = new CheckedListBox();
		private readonly ArrayList codes = new ArrayList();

		public LicenseLocker()
		{
			Text = "Lizenzen sperren";
			liste.Dock = DockStyle.Fill;
			Button ok = new Button();
			ok.Text = "OK";
			ok.Dock = DockStyle.Bottom;
			ok.Click += delegate { Speichern(); DialogResult = DialogResult.OK; };
			Controls.Add(liste);
			Controls.Add(ok);
			AcceptButton = ok;
		}

		/// <summary>Fills the list from the licence table.</summary>
		public void Init()
		{
			liste.Items.Clear();
			codes.Clear();
			IList list = Lizenzen.GetLicenseList();
			if (list == null)
				return;
			foreach (IList row in list)
			{
				int code = Convert.ToInt32(row[0]);
				if (codes.Contains(code))
					continue;
				codes.Add(code);
				liste.Items.Add(Lizenzen.GetFriendlyName(code), Lizenzen.GetLicenseLock(code));
			}
		}

		private void Speichern()
		{
			for (int i = 0; i < codes.Count; i++)
				Lizenzen.SetLicenseLock((int)codes[i], liste.GetItemChecked(i));
		}
	}
}
