using System.Collections;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Asks before the month-end closing of the staff (all active ones, or those given who are still
	/// missing) and runs it on OK. Creating it opens the closing of the month (mon).
	/// </summary>
	public class MonatsabschlussDialog : AbschlussDialog
	{
		public Monatsabschluss mon;

		public MonatsabschlussDialog(User user, int jahr, int monat, IList personalIDs, IList leiharbeiterIDs)
			: base(Sprachtools.Translate("Monatsabschluss {0}/{1}", monat, jahr),
				Sprachtools.Translate("Soll der Monatsabschluss für {0}/{1} durchgeführt werden?", monat, jahr), personalIDs, leiharbeiterIDs)
		{
			mon = new Monatsabschluss(user, jahr, monat);
		}

		protected override IList Personalliste { get { return mon.personalliste; } }
		protected override IList Leiharbeiterliste { get { return mon.leiharbeiterliste; } }
		protected override void Abschließen(Personal p) { mon.MonatsabschlussDurchführen(p); }
		protected override void Abschließen(Leiharbeiter l) { mon.MonatsabschlussDurchführen(l); }
	}
}
