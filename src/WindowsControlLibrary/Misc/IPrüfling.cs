namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// An item under inspection (an article or a piece of test equipment): inspection orders and
	/// samples save it, read its plan and its stock in the inspection store.
	/// </summary>
	public interface IPrüfling
	{
		int ID { get; }
		bool Modified { get; }
		string Zeichnungsnummer { get; }
		int PrüfplanID { get; set; }
		void Save();
		decimal GetMengeInLager(int lagerOrtID);
	}
}
