/*
 * Links a supplier, a catalog article and a discount, with an optional quantity bracket.
 * GetStaffelPasst tests a quantity against that bracket.
 */
namespace PPS.Planung.Technologien.Kalkulation2
{
	/// <summary>
	/// Diese Klasse enthält die Zuordnung der AGs mit MaterialIDs zu den LieferantenIDs
	/// </summary>
	public class LieferantenZuordnung
	{
		public int LieferantID;
		public int KatalogartikelID;
		public int RabattID;
		private decimal menge;
		private bool mengeAb = true;

		public LieferantenZuordnung()
		{
		}

		public LieferantenZuordnung(int LieferantID, int KatalogartikelID, int RabattID)
		{
			this.LieferantID = LieferantID;
			this.KatalogartikelID = KatalogartikelID;
			this.RabattID = RabattID;
		}

		public LieferantenZuordnung(int LieferantID, int KatalogartikelID, int RabattID, bool MengeAb, decimal Menge)
			: this(LieferantID, KatalogartikelID, RabattID)
		{
			this.mengeAb = MengeAb;
			this.menge = Menge;
		}

		public bool GetStaffelPasst(decimal ppsmenge)
		{
			// A bracket of 0 means no limit. With mengeAb true and menge 100, a quantity of 150
			// passes and 50 fails. With mengeAb false, 100 is an upper bound.
			if ( menge != 0)
			{
				if ( mengeAb && menge <= ppsmenge ||
					!mengeAb && menge >= ppsmenge )							
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else 
			{
				return true;
			}
		}

		public void SetStaffelPasst()
		{
			// From now on, every quantity passes.
			this.menge = 0;
		}
	}
}
