using System.Collections;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// Asks before the year-end closing of the staff (all active ones, or those given who are still
	/// missing) and runs it on OK. Creating it opens the closing of the year (jab).
	/// </summary>
	public class JahresabschlussDialog : AbschlussDialog
	{
		public Jahresabschluss jab;

		public JahresabschlussDialog(User user, int jahr, IList personalIDs, IList leiharbeiterIDs)
			: base(Sprachtools.Translate("Jahresabschluss {0}", jahr),
				Sprachtools.Translate("Soll der Jahresabschluss für {0} durchgeführt werden?", jahr), personalIDs, leiharbeiterIDs)
		{
			jab = new Jahresabschluss(user, jahr);
		}

		protected override IList Personalliste { get { return jab.personalliste; } }
		protected override IList Leiharbeiterliste { get { return jab.leiharbeiterliste; } }
		protected override void Abschließen(Personal p) { jab.JahresabschlussDurchführen(p); }
		protected override void Abschließen(Leiharbeiter l) { jab.JahresabschlussDurchführen(l); }
	}
}
