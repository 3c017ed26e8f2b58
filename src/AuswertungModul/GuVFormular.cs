using System;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using FiBuModul;
using WindowsControlLibrary;
using Fenvito.Mailing;

namespace AuswertungModul
{
	/// <summary>
	/// The profit and loss statement: its search panel lists the periods and fiscal years; the
	/// periods selected there (else the panel's period range), or the selected fiscal year, are
	/// worked out by GuVRechnung, which refuses while a booked account has no P&amp;L or balance
	/// position. Printing stores the lines in the table guv (GuV) for the report 10/1/9.
	/// </summary>
	public class GuVFormular : FenvitoBaseForm
	{
		private GuVSuchPanel ucSuchPanel;
		private MailMessage emh = new MailMessage();

		public GuVFormular(User user) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buDrucken, buHilfe, buBeenden });
			ucSuchPanel.SucheBeginnen();
			ucSuchPanel.SuchfeldFokussieren();
		}

		protected override void Drucken()
		{
			try
			{
				GeschaeftsJahr jahr = null;
				int von = ucSuchPanel.PeriodeVon.PeriodeID;
				int bis = ucSuchPanel.PeriodeBis.PeriodeID;
				if (ucSuchPanel.tcGuV.SelectedTab != ucSuchPanel.tabPeriode)
				{
					if (ucSuchPanel.GeschäftsjahrListView.SelectedItems.Count == 0)
						return;
					jahr = new GeschaeftsJahr(user, (int)ucSuchPanel.GeschäftsjahrListView.SelectedItems[0].Tag);
				}
				else if (ucSuchPanel.PeriodeListView.SelectedItems.Count > 0)
				{
					// the periods selected in the list: from the first to the last of them
					von = int.MaxValue;
					bis = 0;
					foreach (ListViewItem item in ucSuchPanel.PeriodeListView.SelectedItems)
					{
						von = Math.Min(von, (int)item.Tag);
						bis = Math.Max(bis, (int)item.Tag);
					}
				}
				Druckdaten(user, new GuVRechnung(user, null, jahr, von, bis));
				string zeitraum = jahr != null ? jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString()
					: AuswertungsDruck.Zeitraum(new BuchungPeriode(user, von), new BuchungPeriode(user, bis));
				AuswertungsDruck.Vorschau(user, 9, Text, AuswertungsDruck.Parameter(user, zeitraum), null, emh);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Stores the statement's lines for the report: the table guv is emptied (GuV) and gets
		/// one row per line of the calculation, named as its field (Z1 … Z20 for the range, J1 …
		/// J20 for the accounts' year values).
		/// </summary>
		public static void Druckdaten(User user, GuVRechnung rechnung)
		{
			GuV guv = new GuV(user);
			foreach (FieldInfo feld in typeof(GuVRechnung).GetFields())
			{
				if (feld.FieldType != typeof(decimal))
					continue;
				guv.Bezeichnung = feld.Name;
				guv.Betrag = (decimal)feld.GetValue(rechnung);
				guv.Save();
			}
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new GuVSuchPanel();
			SuspendLayout();
			ucSuchPanel.Dock = DockStyle.Fill;
			ClientSize = new System.Drawing.Size(440, 600);
			Controls.Add(ucSuchPanel);
			Controls.SetChildIndex(ucSuchPanel, 0);
			Name = "GuVFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("GuV");
			ResumeLayout(false);
		}
	}
}
