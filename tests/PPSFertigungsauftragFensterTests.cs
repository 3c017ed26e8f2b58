using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	/// <summary>
	/// The jobs of the order windows and dialogs (022 Fertigungsauftr_ge, issue 15): completing,
	/// deleting old orders in bulk. The windows themselves are licensed; the
	/// jobs run through the classes and unlicensed dialogs they use.
	/// </summary>
	public class PPSFertigungsauftragFensterTests
	{
		private static DB_Connection Db
		{
			get { return Datenbank.User.Datenbankverbindung; }
		}

		/// <summary>
		/// J8: an order of 10 whose operation reported 6 is completed with 8 pieces produced
		/// (the completion dialog's manual matching): the operation's target becomes 8, matching
		/// sets its actual quantity to 8, and the order is stored as Abgeschlossen.
		/// </summary>
		[Fact]
		public void AbschliessenMitIstSollAbgleich()
		{
			FertigungsauftragPosition ag = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9301, 10m, 6m);
			int id = ag.FEAuftrag.ID;
			Db.nonquery("DELETE FROM Fertigungsauftragsposition WHERE AuftragID=@a AND aPositionsNummer='1.1'", new Parameter("a", id));
			Fertigungsauftrag fa = new Fertigungsauftrag(id);
			Einheit stück = fa.Sollmenge.AktEinheit;

			Hashtable mengen = new PPS.FertigungsauftragsMatrix(fa).BerechneSollMengenRückwärtsOhneSpeichern(new WertEinheit(8m, stück), true, fa.AusschussNachProduktionsmenge);
			Assert.Equal(8m, ((WertEinheit)mengen[ag.ID]).Wert);
			// the completion's manual matching (internal to the program)
			typeof(Fertigungsauftrag).GetMethod("IstSollAbgleichUnterpositionen", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ArrayList), typeof(Hashtable) }, null)
				.Invoke(fa, new object[] { new ArrayList(), mengen });
			FAStatiChanger.Eingesteuert2Abgeschlossen(fa);

			Assert.Equal("8.0000", Db.gettext("SELECT fpIstMenge FROM Fertigungsauftragsposition WHERE PositionID=@p", new Parameter("p", ag.ID)));
			Assert.Equal(FertigungsauftragStatus.Abgeschlossen.ID.ToString(), Db.gettext("SELECT eStatus FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", id)));
		}

		/// <summary>
		/// J9 (bulk): the delete dialog with "created up to" (31.12.2007) finds the stock order
		/// created in 2007 as "LA9302", not the one created today; deleting the found orders as its
		/// OK button does removes it.
		/// </summary>
		[Fact]
		public void AlteAufträgeLöschen()
		{
			int alt = PPSFertigungsauftragTests.AuftragMitArbeitsgang(9302, 10m, 0m).FEAuftrag.ID;
			int neu = PPSFertigungsauftragTests.NeuerAuftrag(9303, FertigungsauftragStatus.Erstellt.ID);
			Db.nonquery("UPDATE Fertigungsauftrag SET dateAngelegt='2007-06-01' WHERE AuftragID=@a", new Parameter("a", alt));

			ArrayList gefunden = new ArrayList();
			using (FertigungsaufträgeLöschenDlg dlg = new FertigungsaufträgeLöschenDlg())
			{
				BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
				((System.Windows.Forms.CheckBox)typeof(FertigungsaufträgeLöschenDlg).GetField("cbErstellt", f).GetValue(dlg)).Checked = true;
				foreach (object faw in (ArrayList)typeof(FertigungsaufträgeLöschenDlg).GetField("aufträge", f).GetValue(dlg))
				{
					int faID = (int)faw.GetType().GetField("ID").GetValue(faw);
					if (faID == alt || faID == neu)
						gefunden.Add(faID + ":" + faw.GetType().GetField("Nummer").GetValue(faw));
				}
			}

			Assert.Equal(new object[] { alt + ":LA9302" }, gefunden.ToArray());
			new Fertigungsauftrag(alt).Delete(false);
			Assert.Equal("0", Db.gettext("SELECT COUNT(*) FROM Fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", alt)));
		}
	}
}
