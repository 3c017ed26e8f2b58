using GeschäftspartnerModul;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Picks a contact person of a business partner.
	/// </summary>
	public class AnsprechpartnerPicker : BasePicker
	{
		private Ansprechpartner ansprechpartner;

		public int AnspID
		{
			get { return ansprechpartner == null ? 0 : ansprechpartner.ID; }
			set { }
		}

		/// <summary>The picked contact person (null: none); setting it raises AuswahlGeändert.</summary>
		public Ansprechpartner Ansprechpartner
		{
			get { return ansprechpartner; }
			set
			{
				ansprechpartner = value;
				OnAuswahlGeändert();
			}
		}

		public GeschäftspartnerModul.BelegArt BelegArt { get; set; }

		/// <summary>The button that opens the partner's window is offered.</summary>
		public bool GeschäftspartnerFormularButtonEnabled { get; set; }

		/// <summary>The partner whose contact persons are offered.</summary>
		public Geschäftspartner Firma { get; set; }
	}
}
