using System;
using WindowsControlLibrary;

namespace BelegeModul
{
	/// <summary>
	/// Picks a document of the given type by its number.
	/// </summary>
	public class BelegPicker : BasePicker
	{
		private IBeleg beleg;

		/// <summary>The picked document, or null; its number is shown in the number field.</summary>
		public IBeleg Beleg
		{
			get { return beleg; }
			set
			{
				beleg = value;
				tbNummer.Text = value == null ? "" : value.BelegNummer;
			}
		}

		public string BelegNummer
		{
			get { return Beleg == null ? "" : Beleg.BelegNummer; }
			set { }
		}

		/// <summary>The kind of documents offered.</summary>
		public BelegTyp BelegTyp { get; set; }

		/// <summary>Whether a document opened from the picker is an MDI child window (false: a dialog).</summary>
		public bool BelegEditFormMDI { get; set; } = true;

		/// <summary>Which documents the search offers for the manual control centre (Keiner: all).</summary>
		public LEFsuchmodus LefSuchmodus { get; set; }

		/// <summary>The document of the picker's kind with the number typed; a number with none behind it is refused.</summary>
		protected override void PickerValidating()
		{
			string nummer = tbNummer.Text.Trim();
			if (beleg != null && beleg.BelegNummer == nummer)
				return;
			string id = nummer == "" ? null : User.Datenbankverbindung.gettext("SELECT BelegID FROM einkaufbeleg WHERE BelegTyp=@typ AND aBelegNummer=@nr",
				new Parameter("typ", (int)BelegTyp), new Parameter("nr", nummer));
			if (nummer != "" && id == null)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Beleg {0} nicht gefunden", nummer));
			Beleg = id == null ? null : Belege.BelegLaden(User, int.Parse(id));
			OnAuswahlGeändert();
		}
	}
}
