using System.Windows.Forms;
using WindowsControlLibrary;

namespace FiBuModul
{
	/// <summary>
	/// Picker for a line of the VAT return of one kind (the advance return, or the annual return):
	/// the number box shows the line's code (Kennzahl, looked up by UStPositionLaden), the
	/// description box its text; the search opens USTESuchDialog.
	/// </summary>
	public class UStPositionPicker : BasePicker
	{
		private readonly UStPosition.PositionsTyp typ;
		private UStPosition position;

		public UStPositionPicker(UStPosition.PositionsTyp typ) : base(true)
		{
			this.typ = typ;
		}

		public UStPosition Position
		{
			get { return position; }
			set
			{
				position = value;
				OnAuswahlGeändert();
				tbNummer.Text = value == null ? "" : value.Kennzahl.ToString();
				tbBezeichnung.Text = value == null ? "" : value.Bezeichnung + " " + value.Detailliert;
			}
		}

		protected override void PickerValidating()
		{
			Position = tbNummer.Text == "" ? null : UStPosition.UStPositionLaden(User, tbNummer.Text, typ);
		}

		protected override bool Suchen()
		{
			using (USTESuchDialog dlg = new USTESuchDialog(User, typ == UStPosition.PositionsTyp.Voranmeldung ? UStVoranmeldungArt.Monatliche : UStVoranmeldungArt.Jährliche))
			{
				if (dlg.ShowDialog() != DialogResult.OK)
					return false;
				Position = new UStPosition(User, dlg.UStID);
				return true;
			}
		}
	}
}
