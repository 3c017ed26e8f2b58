using System.Windows.Forms;

namespace PPS.Stammdaten
{
	/// <summary>
	/// The work areas' window, opened by the main menu and, to pick one, by the
	/// OrganisationseinheitPicker. No part of the first commit holds it: a plain form with the
	/// members its callers use.
	/// </summary>
	public class WerkbereichFormular : Form
	{
		private readonly bool auswahl;
		private readonly string startNummer;

		public WerkbereichFormular() : this(false, "")
		{
		}

		/// <param name="auswahl">Opened to pick a work area (OK hands it back).</param>
		/// <param name="startNummer">The number the search starts from.</param>
		public WerkbereichFormular(bool auswahl, string startNummer)
		{
			this.auswahl = auswahl;
			this.startNummer = startNummer;
			Text = "Werkbereiche";
		}

		/// <summary>The work area the user picked; null until one is confirmed.</summary>
		public Werkbereich GewaehlterWerkbereich { get; set; }
	}
}
