using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using FiBuModul;
using WindowsControlLibrary;

namespace AuswertungModul
{
	/// <summary>
	/// The values of one key figure over a range of booking periods: per period the balance
	/// (Soll - Haben) of the accounts assigned to the key figure (sachkonto.KategorieID = KZID),
	/// shown in a list and kept as the data set "Kennzahlen" (Periode, Wert) the chart prints.
	/// </summary>
	public class FormelSuchPanel : UserControl
	{
		private FenvitoListView lvWerte;
		private User user;
		private DataSet dataSet = new DataSet("Kennzahlen");

		public FormelSuchPanel()
		{
			lvWerte = new FenvitoListView();
			lvWerte.Dock = DockStyle.Fill;
			lvWerte.View = View.Details;
			lvWerte.Columns.Add("Periode", 120);
			lvWerte.Columns.Add("Wert", 120, HorizontalAlignment.Right);
			Controls.Add(lvWerte);
		}

		public User User
		{
			get { return user; }
			set { user = value; }
		}

		/// <summary>The values last computed.</summary>
		public DataSet DataSet
		{
			get { return dataSet; }
		}

		/// <summary>
		/// Computes the key figure's value for each period of the fiscal year from vonID to bisID.
		/// </summary>
		public void SucheBeginnen(Kennzahlen kennzahl, int vonID, int bisID, GeschaeftsJahr jahr)
		{
			DataTable werte = new DataTable("Kennzahlen");
			werte.Columns.Add("Periode", typeof(string));
			werte.Columns.Add("Wert", typeof(decimal));
			lvWerte.Items.Clear();
			using (var rdr = user.Datenbankverbindung.getResultReaderEx(
				"SELECT bp.PeriodeID, bp.Monat, bp.Jahr, IFNULL(SUM(w.Saldo),0) AS Wert FROM buchungsperiode bp"
				+ " LEFT JOIN (SELECT b.PeriodeID, bv.fpUmsatzSoll - bv.fpUmsatzHaben AS Saldo FROM buchungsvorgang bv"
				+ " JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN sachkonto sk ON sk.Nummer = bv.Konto"
				+ " WHERE sk.KategorieID = @kz AND sk.SKRNummer = @skr) w ON w.PeriodeID = bp.PeriodeID"
				+ " WHERE bp.JahrID = @jahr AND bp.PeriodeID BETWEEN @von AND @bis"
				+ " GROUP BY bp.PeriodeID, bp.Monat, bp.Jahr ORDER BY bp.PeriodeID",
				new Parameter("kz", kennzahl.ID), new Parameter("skr", FiBuParameter.GetFibuParameter().SKR.ID),
				new Parameter("jahr", jahr.ID), new Parameter("von", vonID), new Parameter("bis", bisID)))
			{
				while (rdr.Read())
				{
					string periode = rdr.GetInt32("Monat") + " / " + rdr.GetInt32("Jahr");
					decimal wert = rdr.GetDecimal("Wert");
					werte.Rows.Add(periode, wert);
					lvWerte.Items.Add(new ListViewItem(new[] { periode, wert.ToString("n2") }));
				}
			}
			dataSet = new DataSet("Kennzahlen");
			dataSet.Tables.Add(werte);
		}
	}
}
