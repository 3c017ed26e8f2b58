/*
 * Plain data holder with four public integer fields and no behaviour.
 */
namespace Betriebskalender.EinsatzPlanung
{
	public class ErsteDatensatzHistory
	{
		public int  WoTag;
		public int  WoNr;
		public int  LviAbstand;
		public int ZeileNr;

		public ErsteDatensatzHistory()
		{
		}
	}
}
