/*
 * Builds one of three vehicle reports (logbook, costs or tax view) and shows it in a report
 * toolbar that fills the dialog. The constructor hooks up the toolbar click handler and then runs
 * StarteAuswertung. For the chosen type, that method asks for the report parameters in a
 * configuration dialog, loads the stored report layout, fills an Auswertung with the chosen range
 * and filters, and binds its DataSet to the toolbar kernel. The filled DataSet is kept in ds for
 * printing, and while ds is null only the exit button reacts. flag tells the caller that no report
 * was produced after a cancel or a load error.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using Logistik.Tools;
using FormularModul;
using Fenvito.Globalization;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Startet die Auswertungen je nach TYP.
	/// Anschliessend werden die Berichte aufbereitet und im CR-Toolbar angezeigt.
	/// </summary>
	public class DruckenDlg : WindowsControlLibrary.FenvitoDialog
	{
		private FormularModul.CR_Toolbar cR_Toolbar1;
		/// <summary>
		/// signalisiert an den Aufrufer ob die Ansicht gelöscht wurde. Das passiert bei Lade-Fehlern.
		/// </summary>
		public bool flag;
		/// <summary>
		/// Data of the last filled evaluation. It stays null when the user cancels, declines the
		/// warning or loading fails, and the click handler then ignores every button except exit.
		/// </summary>
		private DataSet ds;
		private Auswertungstyp typ;
		private int fahrzeugID;
	
		void InitializeComponent()
		{
			this.cR_Toolbar1 = new FormularModul.CR_Toolbar();
			this.SuspendLayout();
			// 
			// cR_Toolbar1
			// 
			this.cR_Toolbar1.Ausgedruckt = false;
			this.cR_Toolbar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cR_Toolbar1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cR_Toolbar1.Location = new System.Drawing.Point(0, 0);
			this.cR_Toolbar1.Name = "cR_Toolbar1";
			this.cR_Toolbar1.ShowLoadButton = true;
			this.cR_Toolbar1.Size = new System.Drawing.Size(730, 439);
			this.cR_Toolbar1.TabIndex = 1001;
			// 
			// DruckenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(730, 479);
			this.Controls.Add(this.cR_Toolbar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.Name = "DruckenDlg";
			this.Text = "Drucken";
			this.Controls.SetChildIndex(this.cR_Toolbar1, 0);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Initialisiert den Dialog und startet die gewünschte Auswertung.
		/// </summary>
		public DruckenDlg(int FahrzeugID, Auswertungstyp Typ)
		{
			// Initialisierungen
			InitializeComponent();
			// Both fields must be set before StarteAuswertung runs, since it branches on typ and
			// passes fahrzeugID to every step.
			typ = Typ;
			fahrzeugID = FahrzeugID;
			cR_Toolbar1.CR_TB_Click+=new ToolBarButtonEventHandler(cR_Toolbar1_CR_TB_Click);
			StarteAuswertung();
		}

		/// <summary>
		/// Hier wird die gewünschte Auswertung gestartet.
		/// Danach wird sie aufbereitet und dem CrToolbar übergeben.
		/// </summary>
		void StarteAuswertung()
		{
			// Any other type leaves the toolbar empty and ds null.
			if (typ==Auswertungstyp.Fahrtenbuch)
			{
				// Zuerst prüfen ob es unverbuchte Fahrten gibt
				if (Logistik.Tools.FBToolkit.GetNextBuchungsID(fahrzeugID)!=0)
				{
					if (MessageBox.Show(Sprachtools.Translate("Unverbuchte Fahrten werden nicht berichtet.\nWollen Sie trotzdem weiter machen?"),Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Warning)!=DialogResult.Yes)
					{
						// Declining returns without setting flag; ds stays null, so only the exit
						// button works.
						return;
					}
				}
				// Konfigurations-Dialog für die Auswertung starten
				AuswertungsConfigDlg dlg = new AuswertungsConfigDlg(fahrzeugID,Auswertungstyp.Fahrtenbuch);
				try
				{
					if (dlg.ShowDialog()==DialogResult.OK)
					{
						// Bericht aus der DB laden
						DateTime formdate;
						ReportDocumentHolder hold = ReportLoader.LoadReport(FormularModul.Tools.EncodeID(15,1,1,1),out formdate);
						cR_Toolbar1.FormDate = formdate;
						// Auswertung erzeugen und Startenund laden
						Auswertung Fb = new Auswertung(Auswertungstyp.Fahrtenbuch);
						Fb.FahrzeugID = fahrzeugID;
						Fb.Von = dlg.Von;
						// The dialog delivers the end day at midnight, and adding 23:59:59 makes
						// that day inclusive. For example, an end day D at 00:00 becomes D
						// 23:59:59.
						Fb.Bis = dlg.Bis+new TimeSpan(0,23,59,59);
						// A selected driver restricts the logbook to that driver; a null driver
						// means all drivers.
						Fb.EinFahrer = (dlg.Fahrer!=null)?true:false;
						Fb.Fahrer = dlg.Fahrer;
						// The search text is only passed when the dialog marks the text filter as
						// active; otherwise an empty string is used.
						Fb.TextFilter = (dlg.IsTextFilter)?dlg.TextFilter:"";
						Fb.FilterInBemerkungen = dlg.FilterInBemerkung;
						Fb.FilterInNutzung = dlg.FilterInNutzung;
						Fb.FilterInStartZiel = dlg.FilterInStartZiel;
						Fb.ShowFahrerNamen = dlg.ShowFahrernamen;
						Fb.ShowGeschäft = dlg.ShowGeschäftlich;
						Fb.ShowPrivat = dlg.ShowPrivat;
						Fb.ShowWA = dlg.ShowWA;
						Fb.FillDataSet();
						// FillDataSet must run first, because PrepareReport binds Fb.Daten to the
						// loaded layout before the layout becomes the toolbar's document.
						cR_Toolbar1.Kernel.PrepareReport(hold,false,true,null,Fb.Daten,null,null,"");
						cR_Toolbar1.Document = hold;
						ds = Fb.Daten;
					}
					// Wurde abgebrochen -> schliessen
					else
					{
						// On a cancelled configuration, flag tells the caller that nothing was
						// loaded, and the dialog closes.
						flag = true;
						this.Close();
					}
				}
				catch (Exception)
				{
					// alles löschen -> sinnlos
					if (MessageBox.Show(Sprachtools.Translate("Es wurden keine verbuchten Fahrten gefunden, der Bericht wird geleert."),Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation)==DialogResult.OK)
					{
						// Any exception from loading the layout through preparing the report lands
						// here and is reported as "no booked trips". ds is assigned last in the
						// try block, so it is still null at this point.
						flag = true;
						return;
					}
				}
				finally
				{
					// Runs on the OK, cancel and exception paths alike.
					dlg.Dispose();
				}
			}
			else if (typ==Auswertungstyp.Kosten)
			{
				// Costs take only the vehicle and the date range from the configuration dialog,
				// with the same inclusive end day.
				using (AuswertungsConfigDlg dlg = new AuswertungsConfigDlg(fahrzeugID,Auswertungstyp.Kosten))
				if (dlg.ShowDialog()==DialogResult.OK)
				{
					DateTime formdate;
					ReportDocumentHolder hold = ReportLoader.LoadReport(FormularModul.Tools.EncodeID(15,1,2,1),out formdate);
					cR_Toolbar1.FormDate = formdate;
					Auswertung Fb = new Auswertung(Auswertungstyp.Kosten);
					Fb.FahrzeugID = fahrzeugID;
					Fb.Von = dlg.Von;
					Fb.Bis = dlg.Bis+new TimeSpan(0,23,59,59);
					Fb.FillDataSet();
					cR_Toolbar1.Kernel.PrepareReport(hold,false,true,null,Fb.Daten,null,null,"");
					cR_Toolbar1.Document = hold;
					ds = Fb.Daten;
				}
			}
			else if (typ == Auswertungstyp.Steuerbetrachtung)
			{
				using (AuswertungSteuerDlg dlg = new AuswertungSteuerDlg())
				if (dlg.ShowDialog()==DialogResult.OK)
				{
					DateTime formdate;
					ReportDocumentHolder hold = ReportLoader.LoadReport(FormularModul.Tools.EncodeID(15,1,3,1),out formdate);
					cR_Toolbar1.FormDate = formdate;
					Auswertung Fb = new Auswertung(Auswertungstyp.Steuerbetrachtung);
					// The tax view covers whole months of one year. With VonMonat 1 and BisMonat
					// 3, Von is the first of month 1, and Bis is the first of month 4 minus one
					// second, which is the last second of month 3.
					Fb.Von = new DateTime(dlg.Jahr,dlg.VonMonat,1);
					DateTime bis = new DateTime(dlg.Jahr,dlg.BisMonat,1);
					bis = bis.AddMonths(1);
					bis -= new TimeSpan(0,0,0,1,0);
					Fb.Bis = bis;
					Fb.FahrzeugID = fahrzeugID;
					Fb.FillDataSet();
					cR_Toolbar1.Kernel.PrepareReport(hold,false,true,null,Fb.Daten,null,null,"");
					cR_Toolbar1.Document = hold;
					ds = Fb.Daten;
				}
			}
		}

		/// <summary>
		/// Dispatches on the button's Tag string; tags other than tbDrucken and tbExit do nothing.
		/// </summary>
		private void cR_Toolbar1_CR_TB_Click(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Nothing is loaded when the user cancelled or loading failed, so buttons but Exit are ignored.
			if (ds==null && e.Button.Tag.ToString()!="tbExit") return;
			string tag = e.Button.Tag.ToString();
			switch (tag)
			{
				case "tbDrucken":
					// Printing uses a new kernel for the current user and the kept DataSet, and
					// its result is stored in the toolbar's Ausgedruckt flag.
					IKernel kernel = KernelBase.CreateKernel(Benutzerverwaltung.User.Current);
					cR_Toolbar1.Ausgedruckt=kernel.StdPrint(0,"",cR_Toolbar1.Document,cR_Toolbar1.Pages,cR_Toolbar1.CurrentPage,new ArrayList(),true,true,ds,null, false);
					break;
				case "tbExit":
					this.Close();
					break;
			}
		}	
	}
}
