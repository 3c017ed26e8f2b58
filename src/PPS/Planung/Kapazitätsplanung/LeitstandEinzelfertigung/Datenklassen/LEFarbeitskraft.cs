using Benutzerverwaltung;
using WindowsControlLibrary;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
	/// <summary>
	/// The control centre's entry for one worker, stored in lefarbeitskraft (one row per
	/// arbeitskraftid): whether the worker's availability is counted in the control centre.
	/// Number and name come from the worker's resource header; a worker who has left (exit date
	/// passed or entry date still ahead) counts as archived.
	/// </summary>
	public class LEFarbeitskraft
	{
		private int id;
		private int arbeitskraftID;
		private int personalID;
		private string arbeitskraftNr;
		private string arbeitskraftBez;
		private LEFsichtbarkeit sichtbarkeit = LEFsichtbarkeit.NICHT_ARCHIVIERT;
		private bool archiv;
		internal bool modified;

		internal LEFarbeitskraft(int id, int arbeitskraftID, int personalID, string arbeitskraftNr, string arbeitskraftBez, LEFsichtbarkeit sichtbarkeit, bool archiv)
		{
			this.id = id;
			this.arbeitskraftID = arbeitskraftID;
			this.personalID = personalID;
			this.arbeitskraftNr = arbeitskraftNr;
			this.arbeitskraftBez = arbeitskraftBez;
			this.sichtbarkeit = sichtbarkeit;
			this.archiv = archiv;
			this.modified = id == 0;
		}

		public int ID { get { return id; } }
		public int ArbeitskraftID { get { return arbeitskraftID; } }
		public int PersonalID { get { return personalID; } }
		public string ArbeitskraftNr { get { return arbeitskraftNr; } }
		public string ArbeitskraftBez { get { return arbeitskraftBez; } }
		public bool Archiv { get { return archiv; } }

		/// <summary>IMMER and NIE override the archive state; NICHT_ARCHIVIERT shows the worker until he leaves.</summary>
		public LEFsichtbarkeit Sichtbarkeit
		{
			get { return sichtbarkeit; }
			set
			{
				if (sichtbarkeit != value)
				{
					sichtbarkeit = value;
					modified = true;
				}
			}
		}

		/// <summary>Whether the control centre counts the worker (the visibility rule applied to the archive state).</summary>
		public bool Sichtbar
		{
			get { return sichtbarkeit == LEFsichtbarkeit.IMMER || (sichtbarkeit == LEFsichtbarkeit.NICHT_ARCHIVIERT && !archiv); }
		}

		/// <summary>Writes only when something changed; a new entry is inserted.</summary>
		public void Save()
		{
			if (!modified)
				return;
			Parameter[] parameter = new Parameter[] {
				new Parameter("ArbeitskraftID", arbeitskraftID),
				new Parameter("eSichtbar", (int)sichtbarkeit)
			};
			if (id == 0)
				id = User.Current.Datenbankverbindung.InsertValues_ID("lefarbeitskraft", parameter);
			else
				User.Current.Datenbankverbindung.UpdateValues("lefarbeitskraft", "lefarbeitskraftid=" + id, parameter);
			modified = false;
		}

		public override string ToString()
		{
			return arbeitskraftBez;
		}
	}
}
