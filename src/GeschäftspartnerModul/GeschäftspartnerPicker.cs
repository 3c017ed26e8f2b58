using System;
using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// Picks a business partner (customer or supplier) by its key; the name box shows the
	/// company name.
	/// </summary>
	public class GeschäftspartnerPicker : BasePicker
	{
		private Geschäftspartner geschäftspartner;

		public GeschäftspartnerPicker() : base(true)
		{
		}

		public Geschäftspartner Geschäftspartner
		{
			get { return geschäftspartner; }
			set
			{
				geschäftspartner = value;
				tbNummer.Text = value == null ? "" : value.Nummer.ToString();
				tbBezeichnung.Text = value == null ? "" : value.Firmenname;
				OnAuswahlGeändert();
			}
		}

		public override int DatensatzID
		{
			get { return geschäftspartner == null ? 0 : geschäftspartner.ID; }
			set { Geschäftspartner = DatensatzToolkit.IsValidID(value) ? Geschäftspartner.CreateGeschäftspartner(value) : null; }
		}
	}
}
