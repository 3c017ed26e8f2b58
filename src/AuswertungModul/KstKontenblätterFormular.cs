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
	/// The account sheets of the cost centres or cost units: its mask takes the kind, a period
	/// range and, if wanted, a range of them; printing hands their booking lines, per cost centre
	/// and account, to the report 10/1/7.
	/// </summary>
	public class KstKontenblätterFormular : FenvitoBaseForm
	{
		private FenvitoTabControl tcFormular;
		private TabPage tabKontenblatt;
		private FenvitoComboBox cobTyp;
		private BuchPeriodePicker ucPeriodeVon;
		private BuchPeriodePicker ucPeriodeBis;
		private KostenstellePicker ucKstVon;
		private KostenstellePicker ucKstBis;
		private MailMessage emh = new MailMessage();

		public KstKontenblätterFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(null, tcFormular, false);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buDrucken, buHilfe, buBeenden });
			ucKstVon.user = user;
			ucKstBis.user = user;
			cobTyp.Items.AddRange(KstKtrTyp.GetValues());
			cobTyp.SelectedIndexChanged += delegate
			{
				ucKstVon.Typ = ucKstBis.Typ = (KstKtrTyp)cobTyp.SelectedItem;
				ucKstVon.Kostenstelle = ucKstBis.Kostenstelle = null;
			};
			cobTyp.SelectedItem = KstKtrTyp.Kostenstelle;
		}

		protected override void Drucken()
		{
			if (ucPeriodeVon.BuchPeriode == null || ucPeriodeBis.BuchPeriode == null)
				return;
			try
			{
				ArrayList parameter = AuswertungsDruck.Parameter(user, AuswertungsDruck.Zeitraum(ucPeriodeVon.BuchPeriode, ucPeriodeBis.BuchPeriode));
				parameter.Add(new FormParam("Typ", ((KstKtrTyp)cobTyp.SelectedItem).Bezeichnung));
				parameter.Add(new FormParam("SeiteJeKonto", AuswertungEinrichtung.GetEinrichtung(user).SeiteJeKonto));
				AuswertungsDruck.Vorschau(user, 7, Text, parameter, Druckdaten(user, ucPeriodeVon.PeriodeID, ucPeriodeBis.PeriodeID,
					(KstKtrTyp)cobTyp.SelectedItem, ucKstVon.Kostenstelle, ucKstBis.Kostenstelle), emh);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// The report's data: the account sheets' table "Kontenblatt" (as KontenblätterFormular
		/// builds it) of the booking lines carrying a cost centre (or, for cost units, a cost unit)
		/// of the kind <paramref name="typ"/>, with its number and name in front (Kst,
		/// KstBezeichnung) and ordered by it; with both given only those between their numbers.
		/// </summary>
		public static DataSet Druckdaten(User user, int vonID, int bisID, KstKtrTyp typ, Kostenstelle kstVon, Kostenstelle kstBis)
		{
			string spalte = typ == KstKtrTyp.Kostenträger ? "KostentraegerID" : "KostenstelleID";
			string filter = kstVon == null || kstBis == null ? "" : " AND kst.Nummer BETWEEN " + kstVon.Nummer + " AND " + kstBis.Nummer;
			return KontenblätterFormular.Kontenblätter(user, vonID, bisID, filter, ", kst.Nummer AS Kst, kst.aName AS KstBezeichnung",
				" JOIN kostenstelle kst ON kst.KostenstelleID = bv." + spalte + " AND kst.eTyp = " + typ.ID);
		}

		private void InitializeComponent()
		{
			tcFormular = new FenvitoTabControl();
			tabKontenblatt = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Kostenstellen-Kontenblätter"));
			cobTyp = new FenvitoComboBox();
			ucPeriodeVon = new BuchPeriodePicker();
			ucPeriodeBis = new BuchPeriodePicker();
			ucKstVon = new KostenstellePicker();
			ucKstBis = new KostenstellePicker();
			SuspendLayout();
			tcFormular.SetBounds(0, 56, 520, 220);
			tcFormular.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcFormular.Controls.Add(tabKontenblatt);
			cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			string[] beschriftungen = { "Art", "Zeitraum von", "bis", "von", "bis" };
			Control[] felder = { cobTyp, ucPeriodeVon, ucPeriodeBis, ucKstVon, ucKstBis };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, i < 3 ? 200 : 330, 21);
				tabKontenblatt.Controls.Add(label);
				tabKontenblatt.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(520, 280);
			Controls.Add(tcFormular);
			Name = "KstKontenblätterFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Kostenstellen-Kontenblätter");
			ResumeLayout(false);
		}
	}
}
