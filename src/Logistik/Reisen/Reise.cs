using Benutzerverwaltung;
using Fenvito.Base;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;

namespace Logistik.Reisen
{
	/// <summary>
	/// A trip template (table Fahrtenbuchreise): its number and name; its legs are the ReiseFahrt
	/// records (Fahrtenbuchreisezuordnung) that name it as parent.
	/// </summary>
	public class Reise : FenvitoLockableDatenklasse
	{
		private string nummer = "";
		private string reiseName = "";
		private FenvitoDate aufschlag;
		private readonly FahrtenbuchreiseTable table = Tables.Fahrtenbuchreise;

		/// <summary>A new trip, without extra time (00:00).</summary>
		public Reise(User user)
			: base()
		{
			aufschlag = new FenvitoDate(System.DateTime.Today);
		}

		public Reise(User user, int id)
			: base(id)
		{
		}

		public string Nummer
		{
			get { return nummer; }
			set { nummer = value; }
		}

		public string ReiseName
		{
			get { return reiseName; }
			set { reiseName = value; }
		}

		/// <summary>Extra time for the whole trip (its time of day), shared evenly among the legs.</summary>
		public FenvitoDate Aufschlag
		{
			get { return aufschlag; }
			set { aufschlag = value; }
		}

		protected override void CreateEntityParameter(EntityParams parms)
		{
			parms.Tabelle = Tables.Fahrtenbuchreise;
			parms.EntityBezeichnung = "Reise";
			parms.EntityGeschlecht = Geschlecht.Weiblich;
		}

		protected override Parameter[] GetSaveFields()
		{
			return new Parameter[]
			{
				new Parameter(table.aNummer, nummer),
				new Parameter(table.aReiseName, reiseName),
				new Parameter(table.DatetimeAufschlag, aufschlag)
			};
		}

		protected override void LoadFields(IDataReaderEx rd)
		{
			nummer = rd.GetString(table.aNummer.ColumnName);
			reiseName = rd.GetString(table.aReiseName.ColumnName);
			aufschlag = rd.GetFenvitoDate(table.DatetimeAufschlag.ColumnName);
		}
	}
}
