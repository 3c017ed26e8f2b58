using System.Collections;
using System.Data;
using Benutzerverwaltung;
using FiBuModul;
using FormularModul;
using Fenvito.Mailing;

namespace AuswertungModul
{
	/// <summary>
	/// What the part's report windows hand to their reports (module 10, mask 1): the head
	/// parameters (firm, period range, the report settings' print date and time flags) and the
	/// preview itself, as the posting journal and the key figures print.
	/// </summary>
	internal static class AuswertungsDruck
	{
		internal static ArrayList Parameter(User user, string zeitraum)
		{
			AuswertungEinrichtung ein = AuswertungEinrichtung.GetEinrichtung(user);
			ArrayList parameter = new ArrayList();
			parameter.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
			parameter.Add(new FormParam("Zeitraum", zeitraum));
			parameter.Add(new FormParam("Druckdatum", ein.Druckdatum));
			parameter.Add(new FormParam("Druckzeit", ein.Druckzeit));
			return parameter;
		}

		/// <summary>"month / year - month / year", as the key figures print their range.</summary>
		internal static string Zeitraum(BuchungPeriode von, BuchungPeriode bis)
		{
			return von.Monat + " / " + von.Jahr + " - " + bis.Monat + " / " + bis.Jahr;
		}

		/// <summary>The report 10/1/<paramref name="submaske"/> with the window's data; the mail gets its title.</summary>
		internal static void Vorschau(User user, int submaske, string titel, ArrayList parameter, DataSet ds, MailMessage emh)
		{
			emh.Betreff = titel;
			emh.Anhang = titel;
			PreviewForm pf = new PreviewForm(user, 10, 1, submaske, 0, parameter, ds, emh, null);
			pf.Caption = titel;
			pf.ShowDialog();
		}
	}
}
