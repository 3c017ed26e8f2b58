using Benutzerverwaltung;
using WindowsControlLibrary;

namespace WaWi.Bedarfsliste
{
	/// <summary>
	/// A purchase proposal of the demand list (table Einkaufsvorschlag): an article, the quantity
	/// to buy and the date it is wanted by, entered by a user.
	/// </summary>
	public class Einkaufsvorschlag
	{
		private readonly User user;
		private int id;

		public int ArtikelID;
		public string Bez1 = "";
		public decimal Menge;
		public FenvitoDate Lieferfrist;

		/// <param name="neu">A new proposal, saved as a new row.</param>
		public Einkaufsvorschlag(User user, bool neu)
		{
			this.user = user;
		}

		public void Save()
		{
			Parameter[] p = {
				new Parameter("ArtikelID", ArtikelID),
				new Parameter("aBez1", Bez1),
				new Parameter("fpMenge", Menge),
				new Parameter("dateLieferfrist", Lieferfrist == null ? null : (object)Lieferfrist.Date),
				new Parameter("UserID", user.ID)
			};
			DB_Connection dbc = user.Datenbankverbindung;
			if (id == 0)
				id = dbc.InsertValues_ID("Einkaufsvorschlag", p);
			else
				dbc.UpdateValues("Einkaufsvorschlag", "EinkaufsvorschlagID=" + id, p);
		}
	}
}
