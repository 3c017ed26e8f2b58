using System.Windows.Forms;

namespace PPS.Ressourcen
{
	/// <summary>
	/// The worker teams' window, opened by the resource pickers to pick one. No part of the first
	/// commit holds it: a plain form with the members its callers use.
	/// </summary>
	public class ArbeitskraftGruppeFormular : Form
	{
		private readonly bool auswahl;
		private readonly string startNummer;

		/// <param name="auswahl">Opened to pick one (OK hands it back).</param>
		/// <param name="startNummer">The number the search starts from.</param>
		/// <summary>The window opened from the menu, not for picking.</summary>
		public ArbeitskraftGruppeFormular() : this(false, "")
		{
		}

		public ArbeitskraftGruppeFormular(bool auswahl, string startNummer)
		{
			this.auswahl = auswahl;
			this.startNummer = startNummer;
		}

		/// <summary>The one the user picked; null until one is confirmed.</summary>
		public ArbeitskraftGruppe GewaehlteArbeitskraftGruppe { get; set; }
	}
}
