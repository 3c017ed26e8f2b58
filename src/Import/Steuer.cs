using WindowsControlLibrary;

namespace Import
{
	/// <summary>A row of table steuerschluessel as the import caches it.</summary>
	public struct Steuer
	{
		public int ID;
		public int Nummer;
		public string bez;
		public decimal Steuersatz;
		public int eSchlüsselart;
		public int Erloeskonto;
		public int MwStKonto;
		public int MwStNFKonto;
		public int Kostenkonto;
		public int VstKonto;
		public int SkontoKonto;
		public int Datev;
		public LaufendeNummer OriginalNummer;
	}
}
