using System;
using WindowsControlLibrary;

namespace LieferantenModul
{
	/// <summary>
	/// Picks a supplier by its key; the name box shows the company name.
	/// </summary>
	public class LieferantPicker : BasePicker
	{
		private Lieferant lieferant;

		public LieferantPicker() : base(true)
		{
		}

		public Lieferant Lieferant
		{
			get { return lieferant; }
			set
			{
				lieferant = value;
				tbNummer.Text = value == null ? "" : value.Nummer.ToString();
				tbBezeichnung.Text = value == null ? "" : value.Firmenname;
				OnAuswahlGeändert();
			}
		}

		public override int DatensatzID
		{
			get { return lieferant == null ? 0 : lieferant.ID; }
			set { Lieferant = DatensatzToolkit.IsValidID(value) ? new Lieferant(value) : null; }
		}
	}
}
