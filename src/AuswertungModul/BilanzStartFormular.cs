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
	/// The balance sheet: its search panel lists the periods; printing works out the balance
	/// sheet up to the selected period (Bilanzposition.BilanzLaden fills bilanzaufbau and
	/// kontenauswertung) and opens the report 10/1/10 on it, with the parts the report settings
	/// choose (cover sheet, balance sheet, P&amp;L, account list, …) as parameters.
	/// </summary>
	public class BilanzStartFormular : FenvitoBaseForm
	{
		private BilanzSuchPanel ucSuchPanel;
		private MailMessage emh = new MailMessage();

		public BilanzStartFormular(User user, bool suche) : base(user, LizenzTyp.RW)
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, null, suche);
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] { buDrucken, buHilfe, buBeenden });
			ucSuchPanel.SuchfeldFokussieren();
		}

		protected override void Drucken()
		{
			if (ucSuchPanel.PeriodeListView.SelectedItems.Count == 0)
				return;
			try
			{
				BuchungPeriode bis = new BuchungPeriode(user, (int)ucSuchPanel.PeriodeListView.SelectedItems[0].Tag);
				BuchungPeriode von = new BuchungPeriode(user, BilanzBerechnen(user, bis));
				AuswertungEinrichtung ein = AuswertungEinrichtung.GetEinrichtung(user);
				ArrayList parameter = AuswertungsDruck.Parameter(user, AuswertungsDruck.Zeitraum(von, bis));
				parameter.Add(new FormParam("Jahresergebnis", Bilanzposition.Jahresergebnis));
				parameter.Add(new FormParam("Bilanzsumme", Bilanzposition.Bilanzsumme));
				parameter.Add(new FormParam("Deckblatt", ein.Deckblatt));
				parameter.Add(new FormParam("Bilanz", ein.Bilanz));
				parameter.Add(new FormParam("GuV", ein.GuV));
				parameter.Add(new FormParam("Kontennachweis", ein.Kontennachweis));
				parameter.Add(new FormParam("Personenkonten", ein.Personenkonten));
				parameter.Add(new FormParam("KstKtr", ein.KstKtr));
				parameter.Add(new FormParam("NullKonten", ein.NullKonten));
				parameter.Add(new FormParam("Schlussbemerkung", ein.Schlussbemerkung));
				AuswertungsDruck.Vorschau(user, 10, Text, parameter, null, emh);
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Works the balance sheet out up to the period <paramref name="bis"/>: with the report
		/// settings' cumulated values (Kumuliert) from the first period of its fiscal year, else of
		/// that period alone, over the settings' evaluation range. Returns the first period's ID.
		/// </summary>
		public static int BilanzBerechnen(User user, BuchungPeriode bis)
		{
			AuswertungEinrichtung ein = AuswertungEinrichtung.GetEinrichtung(user);
			int von = ein.Kumuliert ? new GeschaeftsJahr(user, bis.JahrID).ErstePeriodeID : bis.ID;
			Bilanzposition.BilanzLaden(von, bis.ID, ein.AuswertungsBereich);
			return von;
		}

		private void InitializeComponent()
		{
			ucSuchPanel = new BilanzSuchPanel();
			SuspendLayout();
			ucSuchPanel.Dock = DockStyle.Fill;
			ClientSize = new System.Drawing.Size(440, 600);
			Controls.Add(ucSuchPanel);
			Controls.SetChildIndex(ucSuchPanel, 0);
			Name = "BilanzStartFormular";
			Text = Fenvito.Globalization.Sprachtools.Translate("Bilanz");
			ResumeLayout(false);
		}
	}
}
