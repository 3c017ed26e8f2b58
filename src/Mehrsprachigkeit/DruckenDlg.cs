/*
 * Shows a print preview of the language texts for a given set of search settings. A caller passes
 * the settings to InitAuswertung, which stores them in fields and at once runs StarteAuswertung.
 * That method loads the report layout, copies every setting onto an Auswertung, lets it fill its
 * data set, and opens a modal preview over that data with the selected language as its only report
 * parameter.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using CallaTia;
using WindowsControlLibrary;
using Benutzerverwaltung;
using FormularModul;

namespace Mehrsprachigkeit
{
	public class DruckenDlg : FenvitoBaseForm
	{
	
		private string suchbegriff;
		private string auswahl;
		private int mandantenspracheid;
		private string aktivesprache;
		private string version;
		private string leereFelder;
		private int deutschid;
		private string nichtgeändert;

		private System.Data.DataSet ds;

		private System.ComponentModel.Container components = null;

		public DruckenDlg() : base(LizenzTyp.Server, "00")
		{
			InitializeComponent();
		}
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// toolBar
			//
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(682, 44);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Name = "buErweitern";
			// 
			// DruckenDlg
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(682, 527);
			this.Name = "DruckenDlg";
			this.Text = "DruckenDlg";
			this.ResumeLayout(false);

		}
		#endregion

		#region Auswertung


		/// <summary>
		/// Call after construction; the preview opens and closes before this method returns,
		/// because StarteAuswertung shows it modally.
		/// </summary>
		public void InitAuswertung(string Suchbegriff, string Auswahl, int MandantenspracheID, string AktiveSprache, string Version, string leerefelder, int DeutschID, string Nichtgeändert)
		{
			this.suchbegriff = Suchbegriff;
			this.auswahl = Auswahl;
			this.mandantenspracheid = MandantenspracheID;
			this.aktivesprache = AktiveSprache;
			this.version = Version;
			this.leereFelder = leerefelder;
			this.deutschid = DeutschID;
			this.nichtgeändert = Nichtgeändert;
			StarteAuswertung();
		}

		private void StarteAuswertung()
		{                       
			DateTime formdate;
			ReportLoader.LoadReport(Tools.EncodeID(16, 1, 1, 1), out formdate);
			
			Auswertung auswertung = new Auswertung();

			auswertung.Suchbegriff = suchbegriff;
			auswertung.Auswahl = auswahl;
			auswertung.MandantenSpracheID = mandantenspracheid;
			auswertung.Aktivesprache = aktivesprache;
			auswertung.Version = version;
			auswertung.LeereFelder = leereFelder;
			auswertung.DeutschID = deutschid;
			auswertung.Nichgeändert = nichtgeändert;
			
			// Runs only after all eight settings are assigned, because Daten is read straight
			// after it.
			auswertung.FillDataSet();
			ds = auswertung.Daten;
			// die Parameter zur Auswertung
			ArrayList parms = new ArrayList();
			parms.Add(new FormParam("AusgewählteSprache", aktivesprache));

			PreviewForm vorschau = new PreviewForm(user,16,1,1,0, parms, ds);
			
			vorschau.ShowDialog();
			// ShowDialog blocks until the preview closes, so the form is released only once the
			// user is done with it.
			vorschau.Dispose();
		}

		#endregion
	}
}
