using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Edits an address: street, postcode, place and federal state. A known postcode fills in the
	/// place, its federal state and (in the pop-up) its dialling code from the table ort.
	/// </summary>
	public class AnschriftsFeld : UserControl, IProtectableControl
	{
		public readonly FenvitoTextBox tbStraße = new FenvitoTextBox();
		public readonly FenvitoTextBox tbPLZ = new FenvitoTextBox();
		public readonly FenvitoTextBox tbOrt = new FenvitoTextBox();
		/// <summary>Post-office box, country and federal state as the masks that show them read them.</summary>
		public readonly FenvitoTextBox tbPostfach = new FenvitoTextBox();
		public readonly FenvitoComboBox cobLand = new FenvitoComboBox();
		public readonly FenvitoComboBox cobBundesland = new FenvitoComboBox();
		private readonly FenvitoTextBox tbBundesland = new FenvitoTextBox();
		private readonly AnschriftsPopUp popUp = new AnschriftsPopUp();
		private Anschrift anschrift;
		private bool geschützt;

		public AnschriftsFeld()
		{
			tbStraße.SetBounds(0, 0, 260, 21);
			tbPLZ.SetBounds(0, 26, 60, 21);
			tbOrt.SetBounds(66, 26, 194, 21);
			tbBundesland.SetBounds(0, 52, 260, 21);
			popUp.SetBounds(0, 78, 80, 21);
			Controls.AddRange(new Control[] { tbStraße, tbPLZ, tbOrt, tbBundesland, popUp });
			tbPLZ.Validated += delegate { OrtSuchen(); };
			foreach (FenvitoTextBox tb in new FenvitoTextBox[] { tbStraße, tbPLZ, tbOrt, tbBundesland })
				tb.TextChanged += delegate { Modified = true; ValidateAndAcceptChanges(); };
		}

		/// <summary>The fields were changed since the address was shown (the mask resets it).</summary>
		public bool Modified { get; set; }

		/// <summary>The user whose connection looks the places up.</summary>
		public User User { get; set; }

		public AnschriftsPopUp PopUp { get { return popUp; } }

		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				foreach (FenvitoTextBox tb in new FenvitoTextBox[] { tbStraße, tbPLZ, tbOrt, tbBundesland })
					tb.Protected = value;
			}
		}

		/// <summary>The address shown; a field the user changes is written into it at once (ValidateAndAcceptChanges).</summary>
		public Anschrift Anschrift
		{
			get { return anschrift; }
			set
			{
				anschrift = null;
				tbStraße.Text = value == null ? "" : value.Straße;
				tbPLZ.Text = value == null ? "" : value.PLZ;
				tbOrt.Text = value == null ? "" : value.Ort;
				tbBundesland.Text = value == null ? "" : value.Bundesland;
				anschrift = value;
			}
		}

		/// <summary>Writes the fields into the address; false without one.</summary>
		public bool ValidateAndAcceptChanges()
		{
			if (anschrift == null)
				return false;
			anschrift.Straße = tbStraße.Text;
			anschrift.PLZ = tbPLZ.Text;
			anschrift.Ort = tbOrt.Text;
			anschrift.Bundesland = tbBundesland.Text;
			return true;
		}

		private void OrtSuchen()
		{
			if (User == null || tbPLZ.Text == "")
				return;
			using (DataReaderEx rd = User.Datenbankverbindung.getResultReaderEx(
				"SELECT o.aOrt, o.aVorwahl, b.aBundName FROM ort o LEFT JOIN bundesland b ON o.BundID=b.BundID WHERE o.aPLZ=@plz LIMIT 1",
				new Parameter("plz", tbPLZ.Text)))
			{
				if (!rd.Read())
					return;
				if (tbOrt.Text == "")
					tbOrt.Text = rd.GetString("aOrt");
				if (tbBundesland.Text == "")
					tbBundesland.Text = rd.GetString("aBundName");
				popUp.Vorwahl.Text = rd.GetString("aVorwahl");
			}
		}
	}
}
