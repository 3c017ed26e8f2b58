using System.Data;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace FiBuModul
{
	/// <summary>
	/// Diese Klasse behandelt die Zuordnung eines Kontos anhand von Kosten- und Ertragsstellen. 
	/// </summary>
	public class KstKontoZuordnung : KontoBase2, WindowsControlLibrary.IDatensatz, WindowsControlLibrary.IDatabaseRow
	{
		private DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		bool isnew;
		bool modified;

		private int kontoID;
		private int kstKontoID;
		private int kostenstelleID;

		public KstKontoZuordnung (Benutzerverwaltung.User user, Kostenstelle KST, SachKonto KTO)
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
			kostenstelleID = KST.ID;
			kontoID = KTO.ID;

			// If the cost centre and account pair has no row yet, one is inserted. If the insert
			// hits a duplicate entry, the existing row is loaded instead and isnew stays false, so
			// Reject never deletes a row this instance did not create.
			if (!Load (kostenstelleID, kontoID))
			{
				try
				{
					// The catch below depends on the insert raising FenvitoDuplicateEntryException.
					dbConn.EnableExceptions ();
					kstKontoID = dbConn.InsertValues_ID ("kstkontozuordnung",
						new Parameter ("KostenstelleID", kostenstelleID), 
						new Parameter ("SachkontoID", kontoID));
					isnew = true;
				}
				catch (FenvitoDuplicateEntryException)
				{
					Load (kostenstelleID, kontoID);
				}
			}
		}
		private bool Load (int KostenstelleID, int KontoID)
		{
			using (IDataReaderEx reader = dbConn.getResultReaderEx (
				"SELECT * FROM kstkontozuordnung WHERE KostenstelleID=" + KostenstelleID
				+ " AND SachkontoID=" + KontoID))
			{
				if (!reader.Read())
				{
					return false;
				}

				base.Load (reader);

				kstKontoID = reader.GetInt32("KostenstelleKontoID");

				return true;
			}
		}
		
		public bool Modified
		{
			set
			{
				modified = value;
			}
			get
			{
				return modified;
			}
		}	

		public void SetModified()
		{
			modified = true;
		}

		public bool IsNew
		{
			set
			{
				isnew = value;
			}
			get
			{
				return isnew;
			}
		}

		public int ID
		{
			get
			{
				return kstKontoID;
			}
		}

		public void Save()
		{
			System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder ("UPDATE kstkontozuordnung SET");
			// This marks where the SET list starts. If PreSave appends nothing, no UPDATE is sent.
			int updateStart = sqlBuilder.Length;

			base.PreSave (ref sqlBuilder);

			// ein Update sollte nur erfolgen,
			// wenn es was zu updaten gibt
			if (sqlBuilder.Length > updateStart)
			{
				// This drops the comma after the last SET assignment.
				if (sqlBuilder [sqlBuilder.Length - 1] == ',')
				{
					sqlBuilder.Length -= 1;
				}

				dbConn.nonquery (sqlBuilder.Append ("\r\n WHERE KostenstelleKontoID="
					+ kstKontoID).ToString ());
			}
			// This runs whether or not an UPDATE was sent.
			base.PostSave ();
		}

		public void Reject()
		{
			if (isnew)
			{
				Delete();
			}
			Modified=false;
		}

		public void Delete()
		{   
			dbConn.nonquery("DELETE FROM kstkontozuordnung WHERE KostenstelleKontoID=" + ID);
		}

		/// <summary>
		/// Diese Methode ermittelt die gebuchten Umsätze, ordnet sie der
		/// Periode zu und besonderheiten des Jahresabschlusses.
		/// </summary>
		/// <param name="UmsatzSoll">Diese Variable enthält die zu integrierenden Sollumsätze.</param>
		/// <param name="UmsatzHaben">Diese Variable enthält die zu integrierenden Habenumsätze.</param>
		/// <param name="buchPeriode"> Hier wird das BuchungPeriode Objekt übergeben in dem das
		/// PeriodenStatus und das Jahresabschluss Feld einen gewisses Statuts besitzt.</param>
		public void UmsatzBuchen (decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
		{
			// In a locked period nothing changes and nothing is saved.
			if (!buchPeriode.Gesperrt)
			{
				// Buchende Periode
				if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
				{
					UmsatzHabenAktPeriode += UmsatzHaben;
					UmsatzSollAktPeriode += UmsatzSoll;
					// Current, following and previous periods all count toward the current year's
					// totals.
					UmsatzHabenJahr += UmsatzHaben;
					UmsatzSollJahr += UmsatzSoll;
				}
					// Folgeperiode
				else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
				{
					UmsatzHabenFolgePeriode += UmsatzHaben;
					UmsatzSollFolgePeriode += UmsatzSoll;
					UmsatzHabenJahr += UmsatzHaben;
					UmsatzSollJahr += UmsatzSoll;
				}
					//Letzte Monat im Vorjahr
				else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
				{
					UmsatzHabenLMVorJahr += UmsatzHaben;
					UmsatzSollLMVorJahr += UmsatzSoll;
					// The last month of the prior year counts toward the prior year's totals
					// instead of the current year's.
					UmsatzHabenVorJahr += UmsatzHaben;
					UmsatzSollVorJahr += UmsatzSoll;
				}
					//Vorperiode
				else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
				{
					UmsatzHabenVorPeriode += UmsatzHaben;
					UmsatzSollVorPeriode += UmsatzSoll;
					UmsatzHabenJahr += UmsatzHaben;
					UmsatzSollJahr += UmsatzSoll;
				}
					//Vorlaeufiger Jahresabschluss
				else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
				{
					UmsatzHabenVorJahr += UmsatzHaben;
					UmsatzSollVorJahr += UmsatzSoll;
				}

				// Gesamt
				UmsatzHabenGesamt += UmsatzHaben;
				UmsatzSollGesamt += UmsatzSoll;

				// Each booking is written immediately as its own UPDATE.
				Save();
			}
		}

		/// <summary>
		/// Im Gegensatz zur Integration werden die übergebenen Umsätze von
		/// den gespeicherten Grundsätzen abgezogen.
		/// 
		/// Diese Methode ermittelt die gebuchten Umsätze, ordnet sie anhand
		/// des Periodenstatus zu und beobachtet demensprechend den Jahresabschluss.
		/// </summary>
		/// <param name="UmsatzSoll">Die Sollumsätze die abgezogen werden sollen.</param>
		/// <param name="UmsatzHaben">Die Habenumsätze die abgezogen werden sollen.</param>
		/// <param name="buchPeriode">Hier wird das BuchungPeriode Objekt übergeben, in
		/// diesem befindet sich der Periodenstatus und der Jahresabschluss.</param>
		public void UmsatzLöschen (decimal UmsatzSoll, decimal UmsatzHaben, BuchungPeriode buchPeriode)
		{
			// This mirrors UmsatzBuchen branch for branch, so deleting the amounts just booked in
			// the same period restores the totals.
			if (!buchPeriode.Gesperrt)
			{
				// Buchende Periode
				if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
				{
					UmsatzHabenAktPeriode -= UmsatzHaben;
					UmsatzSollAktPeriode -= UmsatzSoll;
					UmsatzHabenJahr -= UmsatzHaben;
					UmsatzSollJahr -= UmsatzSoll;
				}
					// Folgeperiode
				else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
				{
					UmsatzHabenFolgePeriode -= UmsatzHaben;
					UmsatzSollFolgePeriode -= UmsatzSoll;
					UmsatzHabenJahr -= UmsatzHaben;
					UmsatzSollJahr -= UmsatzSoll;
				}
					//Vorperiode
				else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
				{
					UmsatzHabenVorPeriode -= UmsatzHaben;
					UmsatzSollVorPeriode -= UmsatzSoll;
					UmsatzHabenJahr -= UmsatzHaben;
					UmsatzSollJahr -= UmsatzSoll;
				}
					//Letzte Monat im Vorjahr
				else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
				{
					UmsatzHabenLMVorJahr -= UmsatzHaben;
					UmsatzSollLMVorJahr -= UmsatzSoll;
					UmsatzHabenVorJahr -= UmsatzHaben;
					UmsatzSollVorJahr -= UmsatzSoll;
				}
					//Vorlaeufiger Jahresabschluss
				else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
				{
					UmsatzHabenVorJahr -= UmsatzHaben;
					UmsatzSollVorJahr -= UmsatzSoll;
				}

				UmsatzHabenGesamt -= UmsatzHaben;
				UmsatzSollGesamt -= UmsatzSoll;

				Save();
			}
		}

		/// <summary>
		/// Diese Methode führt einen Periodenabschluss aus. Dabei werden 
		/// die Umsatzbeträge, die zur Fortschreibung gedacht waren in die 
		/// jeweils neue Periode übernommen.
		/// Anschließend werden die Fortschreibungsbeträge gelöscht.
		/// Die Fortschreibungsbeträge sind die Beträge für die
		/// Folgeperiode ("jetzige" Periode = 0).
		/// </summary>
		/// <param name="dbConn"> Datenbankverbindung im entsprechenden
		/// Mandanten and MJ.</param>
		public static void PeriodenAbschluss (DB_Connection dbConn)
		{
			// The totals shift down one period: Akt moves into Vor before Akt is overwritten, and
			// Folge moves into Akt. Example with Akt=100 and Folge=30: Vor=100, Akt=30, Folge=0.
			// There is no WHERE clause, so every row of the table reachable through dbConn is
			// rolled forward.
			dbConn.nonquery ("UPDATE kstkontozuordnung SET " +
				" fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode, " +
				" fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode, " +
				" fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, " +
				" fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, " +
				" fpUmsatzSollFolgePeriode=0, fpUmsatzHabenFolgePeriode=0");
		}

		/// <summary>
		/// Diese Methode führt einen vorläufigen Jahresabschluss aus, indem
		/// die Umsatzbeträge aus den Perioden in die sachkontbezogenen Felder der
		/// aktuellen Periode eingelesen. Die aktuellen Umsatzbeträge der Sachkonten
		/// werden auf die Perioden verteilt.
		/// Anschließend werden die Umsatzbeträge der Perioden, die davor liegen,
		/// gelöscht.
		/// </summary>
		/// <param name="dbConn"> Datenbankverbindung im entsprechenden
		/// Mandanten and MJ.</param>
		public static void VorlJahresAbschluss (DB_Connection dbConn)
		{
			// Each column is read before it is overwritten, so the result is the same whether the
			// database applies the assignments left to right or all from the old row. Example for
			// Soll with Jahr=500, FolgePeriode=30 and AktPeriode=120: VorJahr=470, Jahr=30,
			// LMVorjahr=120, AktPeriode=30, FolgePeriode=0. Saldo2VorJahr is taken from the
			// previous year's figures before they are replaced.
			dbConn.nonquery ("UPDATE kstkontozuordnung SET " +
				" fpSaldo2VorJahr=fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr, " +
				" fpUmsatzSollVorJahr=fpUmsatzSollJahr-fpUmsatzSollFolgePeriode, " +
				" fpUmsatzHabenVorJahr=fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode, " +
				" fpUmsatzSollJahr=fpUmsatzSollFolgePeriode, " +
				" fpUmsatzHabenJahr=fpUmsatzHabenFolgePeriode, " +
				" fpUmsatzSollVorPeriode=0, fpUmsatzHabenVorPeriode=0, " +
				" fpUmsatzSollLMVorjahr=fpUmsatzSollAktPeriode, " +
				" fpUmsatzHabenLMVorjahr=fpUmsatzHabenAktPeriode, " +
				" fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, " +
				" fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, " +
				" fpUmsatzSollFolgePeriode=0, fpUmsatzHabenFolgePeriode=0");
		}
	}
}
