using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Arbeitsgänge
{
	/// <summary>
	/// Asks which operations take the current resource costs from the master data: the current
	/// one, the ones found by the search, or all master operations; whether operations with fixed
	/// values are updated too, and whether inactive resources are dropped.
	/// </summary>
	public class ArbeitsgangSynchronisierenDialog : FenvitoDialog
	{
		/// <summary>Which operations are synchronised.</summary>
		public enum AuswahlModus
		{
			AktuellerArbeitsgang,
			Sucheinträge,
			AlleArbeitsgänge
		}

		private readonly RadioButton rbAktuell = new RadioButton();
		private readonly RadioButton rbSuche = new RadioButton();
		private readonly RadioButton rbAlle = new RadioButton();
		private readonly CheckBox cbImmerAusStamm = new CheckBox();
		private readonly CheckBox cbInaktiveLöschen = new CheckBox();
		private readonly Label laAchtung = new Label();

		/// <param name="achtungAnzeigen">Shows the warning that fixed values are overwritten.</param>
		/// <param name="aktuellerArbeitsgang">There is a current operation to choose.</param>
		public ArbeitsgangSynchronisierenDialog(bool achtungAnzeigen, bool aktuellerArbeitsgang)
		{
			Text = Sprachtools.Translate("Arbeitsgänge synchronisieren");
			ClientSize = new System.Drawing.Size(380, 220);
			rbAktuell.Text = Sprachtools.Translate("Aktueller Arbeitsgang");
			rbAktuell.SetBounds(12, 12, 350, 20);
			rbAktuell.Enabled = aktuellerArbeitsgang;
			rbSuche.Text = Sprachtools.Translate("Arbeitsgänge der Suche");
			rbSuche.SetBounds(12, 36, 350, 20);
			rbAlle.Text = Sprachtools.Translate("Alle Arbeitsgänge");
			rbAlle.SetBounds(12, 60, 350, 20);
			(aktuellerArbeitsgang ? rbAktuell : rbSuche).Checked = true;
			cbImmerAusStamm.Text = Sprachtools.Translate("Auch Arbeitsgänge mit festen Werten");
			cbImmerAusStamm.SetBounds(12, 92, 350, 20);
			cbInaktiveLöschen.Text = Sprachtools.Translate("Inaktive Ressourcen entfernen");
			cbInaktiveLöschen.SetBounds(12, 116, 350, 20);
			laAchtung.Text = Sprachtools.Translate("Achtung: feste Werte werden mit den Werten der Stammdaten überschrieben.");
			laAchtung.SetBounds(12, 142, 350, 32);
			laAchtung.Visible = achtungAnzeigen;
			Controls.AddRange(new Control[] { rbAktuell, rbSuche, rbAlle, cbImmerAusStamm, cbInaktiveLöschen, laAchtung });
		}

		/// <summary>The chosen AuswahlModus.</summary>
		public int Auswahlmodus
		{
			get { return (int)(rbAktuell.Checked ? AuswahlModus.AktuellerArbeitsgang : rbSuche.Checked ? AuswahlModus.Sucheinträge : AuswahlModus.AlleArbeitsgänge); }
		}

		/// <summary>Operations with fixed values take the master values too.</summary>
		public bool ImmerWerteAusStamm
		{
			get { return cbImmerAusStamm.Checked; }
		}

		/// <summary>Inactive resources are removed from the operations.</summary>
		public bool InaktiveRessourcenLöschen
		{
			get { return cbInaktiveLöschen.Checked; }
		}
	}
}
