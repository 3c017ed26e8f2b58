using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>Picks a temporary worker by his number ("Fremdpersonalnummer").</summary>
	public class LeiharbeiterPicker : WindowsControlLibrary.BasePicker
	{
		private Leiharbeiter leiharbeiter;

		public LeiharbeiterPicker() : base(true)
		{
			this.Name = "LeiharbeiterPicker";
		}

		public override int DatensatzID
		{
			get { return leiharbeiter == null ? 0 : leiharbeiter.ID; }
			set { Leiharbeiter = value == 0 ? null : new Leiharbeiter(value); }
		}

		protected override bool Suchen()
		{
			LeiharbeiterFormular formular = new LeiharbeiterFormular(User, true, this.tbNummer.Text);
			if (formular.ShowDialog() == DialogResult.OK)
			{
				this.Leiharbeiter = formular.Leiharbeiter;
				return true;
			}
			return false;
		}

		protected override void PickerValidating()
		{
			if (this.tbNummer.Text == "")
			{
				this.Leiharbeiter = null;
				return;
			}
			this.Leiharbeiter = Leiharbeiter.LeiharbeiterLaden(int.Parse(this.tbNummer.Text));
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Leiharbeiter Leiharbeiter
		{
			get { return leiharbeiter; }
			set
			{
				leiharbeiter = value;
				this.tbNummer.Text = value == null ? "" : value.Nummer.ToString();
				this.tbBezeichnung.Text = value == null ? "" : value.VollName;
				OnAuswahlGeändert();
			}
		}
	}
}
