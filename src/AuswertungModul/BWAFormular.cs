/*
 * Turns a period range and an optional cost centre into a BWA print preview. The constructor cuts
 * the toolbar down to print, help and exit and binds the cost-centre picker to the user. Drucken
 * then runs in a fixed order: it checks the account assignment, fills the BWA data, builds the
 * report parameters and opens the preview.
 */
using System;
using System.Collections;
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
	/// The business analysis (BWA): its mask takes a period range and, if wanted, one cost
	/// centre. Printing works the figures out into the BWA structure (BWAposition.BWA fills
	/// bwaaufbau and kontenauswertung for the report settings' evaluation range) and opens the
	/// report 10/1/8 on them; booked accounts without a BWA or balance position are named first.
	/// </summary>
	public class BWAFormular : FenvitoBaseForm
	{
		private FenvitoTabControl tcFormular;
		private TabPage tabBWA;
		private BuchPeriodePicker ucPeriodeVon;
		private BuchPeriodePicker ucPeriodeBis;
		private KostenstellePicker ucKostenstelle;
		private MailMessage emh = new MailMessage();

		public BWAFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(null, tcFormular, false);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buDrucken, buHilfe, buBeenden });
			ucKostenstelle.user = user;
			ucKostenstelle.Typ = KstKtrTyp.Kostenstelle;
		}

		protected override void Drucken()
		{
			// Unless both periods are chosen, nothing happens and no message is shown.
			if (ucPeriodeVon.BuchPeriode == null || ucPeriodeBis.BuchPeriode == null)
				return;
			try
			{
				string fehlermeldung = SachKonto.BWAKonsistenzprüfung();
				// The consistency message is only informative, so once it is closed the
				// calculation still runs.
				if (fehlermeldung != "")
					MessageBox.Show(this, fehlermeldung, Fenvito.Globalization.Sprachtools.Translate("Kontenzuordnung"));
				// This must run before Vorschau, because the report reads the tables that BWA
				// fills.
				BWAposition.BWA(ucPeriodeVon.PeriodeID, ucPeriodeBis.PeriodeID, AuswertungEinrichtung.GetEinrichtung(user).AuswertungsBereich, ucKostenstelle.Kostenstelle, false);
				ArrayList parameter = AuswertungsDruck.Parameter(user, AuswertungsDruck.Zeitraum(ucPeriodeVon.BuchPeriode, ucPeriodeBis.BuchPeriode));
				// With no cost centre picked the report gets an empty string, matching the null
				// cost centre passed to BWA above.
				parameter.Add(new FormParam("Kostenstelle", ucKostenstelle.Kostenstelle == null ? "" : ucKostenstelle.Kostenstelle.ToString()));
				AuswertungsDruck.Vorschau(user, 8, Text, parameter, null, emh);
			}
			catch (ApplicationException ex)
			{
				// Only ApplicationException is caught, so any other exception leaves Drucken.
				FenvitoEvents.Notification(ex);
			}
		}

		private void InitializeComponent()
		{
			tcFormular = new FenvitoTabControl();
			tabBWA = new TabPage(Fenvito.Globalization.Sprachtools.Translate("BWA"));
			ucPeriodeVon = new BuchPeriodePicker();
			ucPeriodeBis = new BuchPeriodePicker();
			ucKostenstelle = new KostenstellePicker();
			SuspendLayout();
			tcFormular.SetBounds(0, 56, 480, 160);
			tcFormular.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcFormular.Controls.Add(tabBWA);
			string[] beschriftungen = { "Zeitraum von", "bis", "Kostenstelle" };
			Control[] felder = { ucPeriodeVon, ucPeriodeBis, ucKostenstelle };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 32, 110, 21);
				felder[i].SetBounds(120, 16 + i * 32, i < 2 ? 200 : 330, 21);
				tabBWA.Controls.Add(label);
				tabBWA.Controls.Add(felder[i]);
			}
			ClientSize = new System.Drawing.Size(480, 220);
			Controls.Add(tcFormular);
			Name = "BWAFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("BWA");
			ResumeLayout(false);
		}
	}
}
