/*
 * Reads, writes and removes the attachment rows of a task in table aufgabenanhang through the
 * current user's database connection. GetAnhängeFürAufgabe turns every row carrying the task's ID
 * into an object bound to that task. Save inserts or updates depending on whether the object
 * already has a row ID, and Delete removes the row and clears that ID.
 */
using System.Collections.Generic;
using Benutzerverwaltung;
using Fenvito.Berichtsgenerator;
using WindowsControlLibrary;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Ein Anhang einer Aufgabe: ein Verweis auf ein Objekt (Typ und ID) mit Bemerkungen und
	/// Bearbeitungsstatus; eine Zeile der Tabelle aufgabenanhang.
	/// </summary>
	public class AufgabenAnhang
	{
		private readonly Aufgabe aufgabe;
		/// <summary>
		/// Row ID in aufgabenanhang; 0 means the attachment has no row yet.
		/// </summary>
		private int id;

		public FeldTyp ObjektTyp = FeldTyp.Kein;
		public int ObjektID;
		public string Bemerkungen = "";
		public AufgabenAnhangStatus Status = AufgabenAnhangStatus.Neu;

		public AufgabenAnhang(Aufgabe aufgabe)
		{
			this.aufgabe = aufgabe;
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>Die gespeicherten Anhänge der Aufgabe.</summary>
		public static AufgabenAnhang[] GetAnhängeFürAufgabe(Aufgabe aufgabe)
		{
			List<AufgabenAnhang> liste = new List<AufgabenAnhang>();
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(
				"SELECT * FROM aufgabenanhang WHERE AufgabenID = @id", new Parameter("id", aufgabe.ID)))
			{
				while (rd.Read())
				{
					AufgabenAnhang a = new AufgabenAnhang(aufgabe);
					a.id = rd.GetInt32("AufgabenAnhangID");
					// If the type lookup yields null, the object type becomes Kein rather than
					// staying null.
					a.ObjektTyp = FeldTyp.GetByID(rd.GetNullsafeInt("eObjektTyp")) ?? FeldTyp.Kein;
					a.ObjektID = rd.GetNullsafeInt("ObjektID");
					a.Bemerkungen = rd.GetNullsafeString("aBemerkungen");
					a.Status = AufgabenAnhangStatus.GetByID(rd.GetNullsafeInt("eStatus"));
					liste.Add(a);
				}
			}
			return liste.ToArray();
		}

		public void Save()
		{
			// A null type or status is written as 0 and null remarks as an empty string.
			Parameter[] felder = {
				new Parameter("AufgabenID", aufgabe.ID),
				new Parameter("eObjektTyp", ObjektTyp == null ? 0 : ObjektTyp.ID),
				new Parameter("ObjektID", ObjektID),
				new Parameter("aBemerkungen", Bemerkungen ?? ""),
				new Parameter("eStatus", Status == null ? 0 : Status.ID) };
			// The insert returns the new row ID, which is kept so a second Save updates that row
			// instead of inserting another.
			if (id == 0)
				id = User.Current.Datenbankverbindung.InsertValues_ID("aufgabenanhang", felder);
			else
				User.Current.Datenbankverbindung.UpdateValues("aufgabenanhang", "AufgabenAnhangID = " + id, felder);
		}

		public void Delete()
		{
			if (id != 0)
				User.Current.Datenbankverbindung.DeleteRow("aufgabenanhang", "AufgabenAnhangID = " + id);
			// Reset even when nothing was deleted, so a later Save writes the attachment as a new
			// row.
			id = 0;
		}
	}
}
