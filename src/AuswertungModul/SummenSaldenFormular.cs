using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using FormularModul;
using WindowsControlLibrary;
using Fenvito.Mailing;

namespace AuswertungModul
{
	/// <summary>
	/// The trial balance: its search panel lists the ledger, customer or supplier accounts of a
	/// period range (SummenSaldenSuchPanel.SucheBeginnen); printing hands the panel's data set and
	/// its totals to the report 10/1/4.
	/// </summary>
	public class SummenSaldenFormular : FenvitoBaseForm
	{
		private SummenSaldenSuchPanel ucSuchPanel;
		private MailMessage emh = new MailMessage();

		public SummenSaldenFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buDrucken, buHilfe, buBeenden });
			buDrucken.Enabled = false;
			ucSuchPanel.AuswahlGeändert += delegate { buDrucken.Enabled = ucSuchPanel.DataSet != null; };
			ucSuchPanel.SuchfeldFokussieren();
		}

		protected override void Drucken()
		{
			if (ucSuchPanel.DataSet == null)
				return;
			try
			{
				AuswertungsDruck.Vorschau(user, 4, Text, Druckparameter(user, ucSuchPanel), ucSuchPanel.DataSet, emh);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// The report's parameters after the panel's search: the head, the kind of accounts, and
		/// the totals the search worked out: per account class (ledger accounts: Vortrag, Soll,
		/// Haben and Saldo with the class number) and over all (GesamtVortrag, GesamtSoll,
		/// GesamtHaben, Saldo; for customers and suppliers their own sums).
		/// </summary>
		public static ArrayList Druckparameter(User user, SummenSaldenSuchPanel panel)
		{
			ArrayList parameter = AuswertungsDruck.Parameter(user, AuswertungsDruck.Zeitraum(panel.PeriodeVon.BuchPeriode, panel.PeriodeBis.BuchPeriode));
			parameter.Add(new FormParam("Jahr", panel.Jahr.DateBeginn.ToShortDateString() + " - " + panel.Jahr.DateEnde.ToShortDateString()));
			parameter.Add(new FormParam("Konten", panel.Sachkonten ? "Sachkonten" : panel.Kunden ? "Kunden" : "Lieferanten"));
			decimal[] gesamt;
			if (panel.Sachkonten)
			{
				decimal[,] klassen = {
					{ 0, panel.Vortrag0, panel.AnlageuKapitalSoll, panel.AnlageuKapitalHaben, panel.Saldo0 },
					{ 1, panel.Vortrag1, panel.FinanzuPrivatSoll, panel.FinanzuPrivatHaben, panel.Saldo1 },
					{ 2, panel.Vortrag2, panel.AbgrenzgSoll, panel.AbgrenzgHaben, panel.Saldo2 },
					{ 3, panel.Vortrag3, panel.WareneingangSoll, panel.WareneingangHaben, panel.Saldo3 },
					{ 4, panel.Vortrag4, panel.BetriebAufwSoll, panel.BetriebAufwHaben, panel.Saldo4 },
					{ 7, panel.Vortrag7, panel.ErzeugnisseSoll, panel.ErzeugnisseHaben, panel.Saldo7 },
					{ 8, panel.Vortrag8, panel.ErlöseSoll, panel.ErlöseHaben, panel.Saldo8 },
					{ 9, panel.Vortrag9, panel.VortragskontenSoll, panel.VortragskontenHaben, panel.Saldo9 } };
				for (int i = 0; i < klassen.GetLength(0); i++)
				{
					parameter.Add(new FormParam("Vortrag" + klassen[i, 0], klassen[i, 1]));
					parameter.Add(new FormParam("Soll" + klassen[i, 0], klassen[i, 2]));
					parameter.Add(new FormParam("Haben" + klassen[i, 0], klassen[i, 3]));
					parameter.Add(new FormParam("Saldo" + klassen[i, 0], klassen[i, 4]));
				}
				gesamt = new decimal[] { panel.GesamtVortrag, panel.GesamtSoll, panel.GesamtHaben, panel.SaldoGesamt1 };
			}
			else if (panel.Kunden)
				gesamt = new decimal[] { panel.VortragKunden, panel.UmsatzSollKunden, panel.UmsatzHabenKunden, panel.SaldoKunden };
			else
				gesamt = new decimal[] { panel.VortragLieferanten, panel.UmsatzSollLieferanten, panel.UmsatzHabenLieferanten, panel.SaldoLieferanten };
			parameter.Add(new FormParam("GesamtVortrag", gesamt[0]));
			parameter.Add(new FormParam("GesamtSoll", gesamt[1]));
			parameter.Add(new FormParam("GesamtHaben", gesamt[2]));
			parameter.Add(new FormParam("Saldo", gesamt[3]));
			return parameter;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new SummenSaldenSuchPanel();
			SuspendLayout();
			ucSuchPanel.Dock = DockStyle.Fill;
			ClientSize = new System.Drawing.Size(760, 600);
			Controls.Add(ucSuchPanel);
			Controls.SetChildIndex(ucSuchPanel, 0);
			Name = "SummenSaldenFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Summen und Salden");
			WindowState = FormWindowState.Maximized;
			ResumeLayout(false);
		}
	}
}
