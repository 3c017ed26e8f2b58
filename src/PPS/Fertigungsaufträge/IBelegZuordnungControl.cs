namespace PPS.Fertigungsaufträge
{
	/// <summary>The control listing the customer-order positions an order is linked to.</summary>
	public interface IBelegZuordnungControl
	{
		void Init(int AuftragID, int FertigungsID);
	}
}
