using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The good quantity of an operation while a BDE report is booked
	/// (FertigungsauftragPosition.MengenMelden): it starts at the quantity reported so far and adds
	/// each reported part; its actual quantity is the good quantity up to the target, what lies
	/// above counts as extra work. Soll 100, 90 reported, 15 more: Gutmenge 105, Istmenge 100.
	/// No part of the first commit holds it.
	/// </summary>
	public class GutmengenWrapper
	{
		private readonly WertEinheit sollmenge;
		private WertEinheit gutmenge;

		public GutmengenWrapper(WertEinheit sollmenge, WertEinheit gutmenge)
		{
			this.sollmenge = sollmenge;
			this.gutmenge = gutmenge;
		}

		/// <summary>All good pieces reported, extra work included.</summary>
		public WertEinheit Gutmenge
		{
			get { return gutmenge; }
			set { gutmenge = value; }
		}

		/// <summary>The good quantity counted toward the target: at most the target.</summary>
		public WertEinheit Istmenge
		{
			get { return gutmenge > sollmenge ? new WertEinheit(sollmenge) : gutmenge; }
		}
	}
}
