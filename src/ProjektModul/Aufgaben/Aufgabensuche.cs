/*
 * Builds, without running it, an SQL query text for a task search. Suchen appends one condition
 * per filter that is set to a shared WHERE list. It then uses that list in a union of selects so
 * that matching tasks and their related main tasks come back together, sorted so each group stays
 * together.
 */
namespace ProjektModul.Aufgaben
{
	using System;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;

	public class Aufgabensuche
	{
		private DateTime heutigesDatum = User.Current.Datenbankverbindung.GetDateTime();

		public Aufgabensuche()
		{
		}

		/// <summary>
		/// Kategorie must not be null because its ID is read unconditionally; the other reference
		/// filters may be null to skip them.
		/// </summary>
		public string Suchen(string suchbegriffe,
			AufgabenSuchfelder suchtyp,
			FenvitoDate von,
			FenvitoDate bis,
			PersonalModul.Personal bearbeiter,
			Projekt projekt,
			AufgabenStatus status,
			AufgabenPriorität priorität,
			bool hauptaufgabenAnzeigen,
			bool abgeschlosseneAnzeigen,
			Kategorie kategorie
		)
		{
			// Collects the WHERE conditions; each fragment ends in " and" so the next one can
			// follow directly. 0=0 keeps the list from being empty when nothing is set.
			string sql = " 0=0 and";
			if (von != null)
			{
				// Von limits the start date and bis limits the completion date of the task aliased
				// as unter.
				sql += " unter.dateStart>=" + DbTools.ValueToDBValue(von) + " and";
			}

			if (bis != null)
			{
				sql += " unter.dateAbschluss<=" + DbTools.ValueToDBValue(bis) + " and";
			}

			string kategfilter = " ";
			// Choosing the root AufgabenKategorien ID adds no join; any other category joins on
			// the nested set range, so with Left 4 and Right 9 a category with lft 5 and rgt 6 in
			// the same root matches too.
			if (kategorie.KategorienID != (int)(EnumWrapper)KategorienTyp.AufgabenKategorien)
			{
				kategfilter = string.Format(
					" join kategorien kat on kat.lft>={0} and kat.rgt<={1} and kat.root={2} and unter.kategorienID=kat.kategorienID ",
					kategorie.Left, kategorie.Right, kategorie.Root);
			}

			if (!abgeschlosseneAnzeigen)
			{
				// With closed tasks hidden, a task is dropped if either it or its main task is
				// finished, cancelled or interrupted.
				sql += "\t  unter.eStatus!=" + AufgabenStatus.Abgeschlossen.ID +
					" and unter.eStatus!=" + AufgabenStatus.Abgebrochen.ID +
					" and unter.eStatus!=" + AufgabenStatus.Unterbrochen.ID +
					" and haupt.eStatus!=" + AufgabenStatus.Abgeschlossen.ID +
					" and haupt.eStatus!=" + AufgabenStatus.Abgebrochen.ID +
					" and haupt.eStatus!=" + AufgabenStatus.Unterbrochen.ID + " and";
			}

			// The cast to object makes this a plain reference null test, not any operator the type
			// overloads.
			if ((object)status != null)
			{
				sql += " unter.eStatus = " + status.ID + " and";
			}

			if ((object)priorität != null)
			{
				sql += " unter.ePrioritaet = " + priorität.ID + " and";
			}

			if ((object)bearbeiter != null)
			{
				if (User.Current.IsInRole("91"))
				{
					sql += "(unter.bearbeiterID=" + bearbeiter.ID +
						" or unter.auftraggeberID=" + User.Current.UserID + ") and";
				}
				else
				{
					// Inside the parentheses "and" binds before "or", so this reads (assigned to
					// bearbeiter and not Neu) or commissioned by the current user.
					sql += "(unter.bearbeiterID=" + bearbeiter.ID + " and unter.eStatus!=" + AufgabenStatus.Neu.ID +
						" or unter.auftraggeberID=" + User.Current.UserID + ") and";
				}
			}

			if (projekt != null)
			{
				sql += " unter.ProjektID = " + projekt.ID + " and";
			}

			// Suchtyp is compared by reference with the fixed instances; if it matches none, no
			// text condition is added.
			if ((object)suchtyp == (object)AufgabenSuchfelder.AlleFelder)
			{
				sql += SucheToolkit.GetSuchString(new string[] { "unter.aufgabenNummer", "unter.aBezeichnung", "unter.aBeschreibung" }, suchbegriffe);
			}
			else if ((object)suchtyp == (object)AufgabenSuchfelder.Nummer)
			{
				sql += SucheToolkit.GetSuchString(new string[] { "unter.aufgabenNummer" }, suchbegriffe);
			}
			else if ((object)suchtyp == (object)AufgabenSuchfelder.Bezeichnung)
			{
				sql += SucheToolkit.GetSuchString(new string[] { "unter.aBezeichnung" }, suchbegriffe);
			}
			else if ((object)suchtyp == (object)AufgabenSuchfelder.Beschreibung)
			{
				sql += SucheToolkit.GetSuchString(new string[] { "unter.aBeschreibung" }, suchbegriffe);
			}

			// Removes a trailing "where " or " and" so the condition list does not end in a
			// dangling keyword (no search field adds no search condition).
			if (sql.EndsWith("where "))
			{
				sql = sql.Substring(0, sql.Length - 6);
			}
			if (sql.EndsWith(" and"))
			{
				// With no filters set, " 0=0 and" becomes " 0=0".
				sql = sql.Substring(0, sql.Length - 4);
			}

			// Kept because sql is overwritten with the full query but the third select below still
			// needs the bare condition list.
			string bedingung = sql;
			// The second select applies the same conditions with haupt as the returned row and
			// unter as the row its hauptaufgabenid points to; UNION drops duplicate rows.
			sql =
				"SELECT unter.*, p.abezeichnung as projektbez, concat(per.aName,' ',per.aVName) as bearbeitername from aufgaben unter left join aufgaben haupt on unter.hauptaufgabenid = haupt.aufgabenid left join projekte p on unter.projektID=p.projektID join personal per on unter.bearbeiterID=per.persID" + kategfilter + "where " + sql
				+ " union\r\n\t\t\t\tSELECT haupt.*, p.abezeichnung as projektbez, concat(per.aName,' ',per.aVName) as bearbeitername from aufgaben haupt\r\n\t\t\t\tleft join aufgaben unter on haupt.hauptaufgabenid = unter.aufgabenid\r\n\t\t\t\tleft join projekte p on haupt.projektID=p.projektID join personal per on haupt.bearbeiterID=per.persID " + kategfilter + "where " + sql;

			if (hauptaufgabenAnzeigen)
			{
				// Returns the main task of every matching subtask.
				sql += " union \r\n\t\t\t\tSELECT haupt.*, p.abezeichnung as projektbez , concat(per.aName,' ',per.aVName) as bearbeitername from aufgaben unter\r\n\t\t\t\tleft join aufgaben haupt on unter.hauptaufgabenid=haupt.aufgabenid\r\n\t\t\t\tleft join projekte p on haupt.projektID=p.projektID join personal per on haupt.bearbeiterID=per.persID " + kategfilter + "where " + bedingung;
			}

			// Rows whose aufgabenid equals hauptaufgabenid give 0 and sort before other rows of
			// the same group, then higher priority, lower status and higher IDs come first.
			sql += " order by hauptaufgabenid, aufgabenid!=hauptaufgabenid, ePrioritaet desc, eStatus asc, aufgabenID desc ";

			return sql;
		}
	}
}
