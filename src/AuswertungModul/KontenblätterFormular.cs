using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using FiBuModul;
using FormularModul;
using WindowsControlLibrary;
using Fenvito.Mailing;

namespace AuswertungModul
{
	/// <summary>
	/// The account sheets: its mask takes a period range and, if wanted, an account range;
	/// printing hands every booking line of those accounts in that range, sorted as the report
	/// settings say (account number or name, document date), to the report 10/1/6.
	/// </summary>
	public class KontenblätterFormular : FenvitoBaseForm
	{
		private FenvitoTabControl tcFormular;
		private TabPage tabKontenblatt;
		private BuchPeriodePicker ucPeriodeVon;
		private BuchPeriodePicker ucPeriodeBis;
		private KontoPicker ucKontoVon;
		private KontoPicker ucKontoBis;
		private MailMessage emh = new MailMessage();

		public KontenblätterFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(null, tcFormular, false);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buDrucken, buHilfe, buBeenden });
			foreach (KontoPicker picker in new KontoPicker[] { ucKontoVon, ucKontoBis })
			{
				picker.user = user;
				picker.SetKontoArt();
			}
		}

		protected override void Drucken()
		{
			if (ucPeriodeVon.BuchPeriode == null || ucPeriodeBis.BuchPeriode == null)
				return;
			try
			{
				ArrayList parameter = AuswertungsDruck.Parameter(user, AuswertungsDruck.Zeitraum(ucPeriodeVon.BuchPeriode, ucPeriodeBis.BuchPeriode));
				parameter.Add(new FormParam("SeiteJeKonto", AuswertungEinrichtung.GetEinrichtung(user).SeiteJeKonto));
				AuswertungsDruck.Vorschau(user, 6, Text, parameter,
					Druckdaten(user, ucPeriodeVon.PeriodeID, ucPeriodeBis.PeriodeID, ucKontoVon.Konto, ucKontoBis.Konto), emh);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// The report's data: the table "Kontenblatt", one row per booking line (account type,
		/// number and name, booking number, period, document date and number, contra account,
		/// text, Soll, Haben) in the periods <paramref name="vonID"/> … <paramref name="bisID"/>
		/// of the report settings' evaluation range; with both accounts given only the accounts of
		/// their type between their numbers.
		/// </summary>
		public static DataSet Druckdaten(User user, int vonID, int bisID, IKontoInterface kontoVon, IKontoInterface kontoBis)
		{
			string filter = kontoVon == null || kontoBis == null ? ""
				: " AND bv.eKontoArtKonto = " + kontoVon.KontoArt.ID + " AND bv.Konto BETWEEN " + kontoVon.KontoNr + " AND " + kontoBis.KontoNr;
			return Kontenblätter(user, vonID, bisID, filter, "", "");
		}

		/// <summary>
		/// The booking lines of the periods vonID … bisID that pass <paramref name="filter"/>
		/// (conditions on bv), with the columns and join of <paramref name="kst"/> and
		/// <paramref name="kstJoin"/> (the cost centre's, whose rows then come first in the order).
		/// </summary>
		internal static DataSet Kontenblätter(User user, int vonID, int bisID, string filter, string kst, string kstJoin)
		{
			AuswertungEinrichtung ein = AuswertungEinrichtung.GetEinrichtung(user);
			string sql = "SELECT bv.eKontoArtKonto, bv.Konto, IFNULL(s.aBezeichnung, CONCAT(IFNULL(k.aFirm1,''),' ',IFNULL(k.aFirm2,''))) AS Bezeichnung,"
				+ " b.Nummer, bp.Monat, bp.Jahr, b.dateBelegDatum, bv.aBelegNr1, bv.eKontoArtGegenKonto, bv.GegenKonto, bv.aBuchungsText, bv.fpUmsatzSoll, bv.fpUmsatzHaben" + kst
				+ " FROM buchungsvorgang bv JOIN buchung b ON b.BuchungID = bv.BuchungID JOIN buchungsperiode bp ON bp.PeriodeID = b.PeriodeID"
				+ " LEFT JOIN sachkonto s ON bv.eKontoArtKonto = " + KontoArt.Sachkonto.ID + " AND s.Nummer = bv.Konto AND s.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID
				+ " LEFT JOIN kunden k ON bv.eKontoArtKonto <> " + KontoArt.Sachkonto.ID + " AND k.Nummer = bv.Konto" + kstJoin
				+ " WHERE b.PeriodeID BETWEEN " + vonID + " AND " + bisID + filter;
			// Journal counts the bookings of closed sessions (flag 1), Stapel those of open ones
			if (ein.AuswertungsBereich == AuswertungsBereich.Journal)
				sql += " AND b.eStapelKennzeichen = 1";
			else if (ein.AuswertungsBereich == AuswertungsBereich.Stapel)
				sql += " AND b.eStapelKennzeichen = 0";
			sql += " ORDER BY " + (kst == "" ? "" : "Kst, ") + (ein.SortiertKontenBezK ? "Bezeichnung" : "bv.eKontoArtKonto, bv.Konto")
				+ (ein.SortiertBelegdatumK ? ", b.dateBelegDatum" : "") + ", b.Nummer";

			DataTable table = new DataTable("Kontenblatt");
			if (kst != "")
			{
				table.Columns.Add("Kst", typeof(int));
				table.Columns.Add("KstBezeichnung", typeof(string));
			}
			table.Columns.Add("Kontoart", typeof(string));
			table.Columns.Add("Konto", typeof(int));
			table.Columns.Add("Bezeichnung", typeof(string));
			table.Columns.Add("Nummer", typeof(int));
			table.Columns.Add("Periode", typeof(string));
			table.Columns.Add("Belegdatum", typeof(DateTime));
			table.Columns.Add("Belegnummer", typeof(string));
			table.Columns.Add("GegenKonto", typeof(string));
			table.Columns.Add("Text", typeof(string));
			table.Columns.Add("Soll", typeof(decimal));
			table.Columns.Add("Haben", typeof(decimal));
			using (IDataReaderEx dataReader = user.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (dataReader.Read())
				{
					DataRow row = table.NewRow();
					if (kst != "")
					{
						row["Kst"] = dataReader.GetInt32("Kst");
						row["KstBezeichnung"] = dataReader.GetString("KstBezeichnung");
					}
					row["Kontoart"] = KontoArt.GetByID(dataReader.GetInt32("eKontoArtKonto")).Bezeichnung;
					row["Konto"] = dataReader.GetInt32("Konto");
					row["Bezeichnung"] = dataReader.GetString("Bezeichnung");
					row["Nummer"] = dataReader.GetInt32("Nummer");
					row["Periode"] = dataReader.GetString("Monat") + " / " + dataReader.GetString("Jahr");
					row["Belegdatum"] = dataReader.GetDateTime("dateBelegDatum").Date;
					row["Belegnummer"] = dataReader.GetString("aBelegNr1");
					row["GegenKonto"] = KontoArt.GetByID(dataReader.GetInt32("eKontoArtGegenKonto")) + dataReader.GetString("GegenKonto");
					row["Text"] = dataReader.GetString("aBuchungsText");
					row["Soll"] = dataReader.GetDecimal("fpUmsatzSoll");
					row["Haben"] = dataReader.GetDecimal("fpUmsatzHaben");
					table.Rows.Add(row);
				}
			}
			DataSet ds = new DataSet("Kontenblatt");
			ds.Tables.Add(table);
			return ds;
		}

		private void InitializeComponent()
		{
			tcFormular = new FenvitoTabControl();
			tabKontenblatt = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Kontenblätter"));
			ucPeriodeVon = new BuchPeriodePicker();
			ucPeriodeBis = new BuchPeriodePicker();
			ucKontoVon = new KontoPicker();
			ucKontoBis = new KontoPicker();
			SuspendLayout();
			tcFormular.SetBounds(0, 56, 480, 190);
			tcFormular.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcFormular.Controls.Add(tabKontenblatt);
			string[] beschriftungen = { "Zeitraum von", "bis", "Konto von", "Konto bis" };
			Control[] felder = { ucPeriodeVon, ucPeriodeBis, ucKontoVon, ucKontoBis };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, 200, 21);
				tabKontenblatt.Controls.Add(label);
				tabKontenblatt.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(480, 250);
			Controls.Add(tcFormular);
			Name = "KontenblätterFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Kontenblätter");
			ResumeLayout(false);
		}
	}
}
