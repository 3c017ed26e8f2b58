/*
 * Holds the maintenance schedule of one resource: last and next dates for inspection, test run and
 * maintenance, their intervals by quantity and by weeks, and free-text findings. The ID
 * constructor fills every field from one Wartungsdaten row. Save writes all of them back to the
 * row with that ID inside a transaction. The database connection is taken from the current user at
 * construction.
 */
using System;
using System.Data;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Ressourcen 
{
	/// <summary>
	/// Informationen zur Wartungsplanung und im Kapazitätsplaner
	/// </summary>
	public class Wartung
	{
		#region Member

		/// <summary>
		/// Captured once at construction; later changes of the current user do not affect this
		/// instance.
		/// </summary>
		private Benutzerverwaltung.User user;
		private DB_Connection dbConn;

		public FenvitoDate NächsteInspektion;
		public FenvitoDate LetzteInspektion;
		public FenvitoDate NächsterPrüflauf;
		public FenvitoDate LetzterPrüflauf;
		public FenvitoDate NächsteWartung;
		public FenvitoDate LetzteWartung;
		public decimal PrüflaufNachMenge;
		public decimal InspektionNachMenge;
		public decimal WartungNachMenge;
		public int PrüflaufNachWochen;
		public int InspektionNachWochen;
		public int WartungNachWochen;
		public string PrüflaufBeanstandung;
		public string InspektionBeanstandung;
		public string Wartungstext;
		/// <summary>
		/// Set only by the ID constructor and read-only from outside. It selects the row for both
		/// Load and Save.
		/// </summary>
		private int wartungID;

		#endregion

		#region Konstruktor

		/// <summary>
		/// Loads nothing and leaves wartungID at 0, so Save updates rows with WartungID = 0.
		/// </summary>
		public Wartung()
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// Load throws when no row matches, so this constructor then fails instead of returning an
		/// empty object.
		/// </summary>
		public Wartung(int id)
		{
			user = Benutzerverwaltung.User.Current;
			dbConn = user.Datenbankverbindung;
			wartungID = id;
			this.Load(id);
		}

		#endregion

		private void Load(int id)
		{
			// The using block disposes the reader on both success and failure.
			using(IDataReaderEx r = dbConn.getResultReaderEx("Select * from Wartungsdaten where WartungID=" + id))
			{
                // With no matching row, a FenvitoRecordNotFoundException is thrown and every field
                // keeps its default.
                if(!r.Read()) throw new FenvitoRecordNotFoundException(Sprachtools.Translate("Die Daten wurde nicht gefunden!"));
				// Only the first matching row is read. Each column maps one-to-one onto a public
				// field, the same pairs that Save writes.
				this.LetzteInspektion = r.GetFenvitoDate("datelastInspektion");
				this.NächsteInspektion = r.GetFenvitoDate("dateNextInspektion");
				this.LetzterPrüflauf = r.GetFenvitoDate("datelastPrueflauf");
				this.NächsterPrüflauf = r.GetFenvitoDate("dateNextPrueflauf");
				this.LetzteWartung = r.GetFenvitoDate("datelastWartung");
				this.NächsteWartung = r.GetFenvitoDate("dateNextWartung");
				this.InspektionNachMenge = r.GetDecimal("fpInspektNachMenge");
				this.InspektionNachWochen = r.GetInt32("fpInspektNachWochen");
				this.PrüflaufNachMenge = r.GetDecimal("fpPruefNachMenge");
				this.PrüflaufNachWochen = r.GetInt32("fpPruefNachWochen");
				this.WartungNachMenge = r.GetDecimal("fpWartNachMenge");
				this.WartungNachWochen = r.GetInt32("fpWartNachWochen");
				this.Wartungstext = r.GetString("aWartungText");
				this.InspektionBeanstandung = r.GetString("ABEANSTANDUNGINSPEKTION");
				this.PrüflaufBeanstandung = r.GetString("ABEANSTANDUNGPRUEFLAUF");
			}
		}
		/// <summary>
		/// Writes all fifteen fields in one UpdateValues call. Every field, including ones never
		/// changed, overwrites the stored value.
		/// </summary>
		public void Save()
		{
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("Wartungsdaten", "WartungID = " + this.wartungID,
                                        new Parameter("datelastInspektion", this.LetzteInspektion),
                                        new Parameter("dateNextInspektion", this.NächsteInspektion),
                                        new Parameter("datelastPrueflauf", this.LetzterPrüflauf),
                                        new Parameter("dateNextPrueflauf", this.NächsterPrüflauf),
                                        new Parameter("datelastWartung", this.LetzteWartung),
                                        new Parameter("dateNextWartung", this.NächsteWartung),
                                        new Parameter("fpInspektNachMenge", this.InspektionNachMenge),
                                        new Parameter("fpInspektNachWochen", this.InspektionNachWochen),
                                        new Parameter("fpPruefNachMenge", this.PrüflaufNachMenge),
                                        new Parameter("fpPruefNachWochen", this.PrüflaufNachWochen),
                                        new Parameter("fpWartNachMenge", this.WartungNachMenge),
                                        new Parameter("fpWartNachWochen", this.WartungNachWochen),
                                        new Parameter("aWartungText", this.Wartungstext),
                                        new Parameter("ABEANSTANDUNGINSPEKTION", this.InspektionBeanstandung),
                                        new Parameter("ABEANSTANDUNGPRUEFLAUF", this.PrüflaufBeanstandung));
                dbConn.Commit();
            }
            catch (Exception exp)
            {
                // The connection is rolled back before rethrowing. The new ApplicationException
                // keeps only the message, not the original exception.
                dbConn.Rollback();
                throw new ApplicationException(exp.Message);
            }
		}
		/// <summary>
		/// Returns 0 for an instance made with the parameterless constructor.
		/// </summary>
		public int ID
		{
			get
			{
				return this.wartungID;
			}
		}
	}
}
