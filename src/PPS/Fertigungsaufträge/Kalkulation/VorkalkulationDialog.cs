/*
 * Shows a production order's pre-calculation and, unless the user keeps an existing one, first
 * builds a new one. The constructor asks whether to recalculate when one exists.
 * MakeVorkalkulation then lets the user pick routing parts, saves a quantity tier and surcharge
 * factors, runs the calculator, replaces the old calculation and links the new one to the order.
 * InitView fills both result controls from the order's current pre-calculation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito;
using TechKalkulation = PPS.Planung.Technologien.Kalkulation;
using Kalkulation2 = PPS.Planung.Technologien.Kalkulation2;


namespace PPS.Fertigungsaufträge.Kalkulation
{
	/// <summary>
	/// Summary description for VorkalkulationDialog.
	/// </summary>
	public class VorkalkulationDialog : FenvitoDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private Kalkulation2.Controls.KalkulationErgebnisControl ucKalkulationErgebnis;
		private Kalkulation2.Controls.KalkulationStaffelErgebnisControl ucKalkulationErgebnisStaffel;

		private Fertigungsauftrag auftrag;
		
		public VorkalkulationDialog(Fertigungsauftrag auftrag)
		{
			InitializeComponent();

			this.auftrag = auftrag;
			this.Text = Fenvito.Globalization.Sprachtools.Translate("Vorkalkulation von {0}", auftrag.VolleNummer);

			// The question appears only when a pre-calculation exists; No shows that one
			// unchanged, while Yes, or having none, falls through to a new run.
			if (auftrag.Vorkalkulation != null&&
				MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Es existiert bereits eine Vorkalkulation für diesen Fertigungsauftrag! Möchten Sie dass eine neue Vorkalkulation durchgeführt wird?"),Fenvito.Globalization.Sprachtools.Translate("Frage..."),MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
			{
				InitView();
				return;
			}

			// Calculation comes before the view because InitView reads auftrag.Vorkalkulation,
			// which must already be linked to the new result.
			MakeVorkalkulation();
			InitView();
		}

		/// <summary>
		/// initialisiert die Ansichten
		/// </summary>
		private void InitView()
		{
			this.ucKalkulationErgebnisStaffel.Init(auftrag.Vorkalkulation);
			// Only the first calculation of the collection is shown in detail, while the tier
			// control gets the whole pre-calculation.
			this.ucKalkulationErgebnis.Init(auftrag.Vorkalkulation.KalkulationCollection[0], auftrag.Vorkalkulation);
		}

		/// <summary>
		/// führt eine Vorkalkulation durch für den Fertigungsauftrag durch
		/// </summary>
		private void MakeVorkalkulation()
		{	
			TechKalkulation.Kalkulation vorKalk = new TechKalkulation.Kalkulation(auftrag.Technologie, true);

			Kalkulation2.Controls.TechnologieChoozerDialog choozerDlg = new Kalkulation2.Controls.TechnologieChoozerDialog(vorKalk);


			// Cancelling throws out of the constructor before the tier, the factors or the order
			// are saved.
			if (choozerDlg.ShowDialog() != DialogResult.OK)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Abbruch der Kalkulation!"));
							
			
			TechKalkulation.KalkMengenStaffel staffel = new TechKalkulation.KalkMengenStaffel(vorKalk.KalkulationCollection,vorKalk);

			// The tier starts at the order's total quantity, so costs are worked out for that
			// amount.
			staffel.MengeAb = auftrag.MengeGesamt;
			staffel.Save();

			// The four surcharge factors come from the PPS settings.
			vorKalk.FaktorFremdleistung = PPSEinrichtung.GetEinrichtung().FremdleistungZuschlag;
			vorKalk.FaktorMaterial = PPSEinrichtung.GetEinrichtung().MaterialZuschlag;
			vorKalk.FaktorPersonal = PPSEinrichtung.GetEinrichtung().LohnZuschlag;
			vorKalk.FaktorRessourcen = PPSEinrichtung.GetEinrichtung().MaschineZuschlag;
			vorKalk.SaveDateLastKalk();
			vorKalk.Status = false;
			vorKalk.Save();

			vorKalk.LeaveEditmode();

			Kalkulation2.Kalkulator.KalkulierenOptional(staffel,vorKalk,true,null, null,false);

			// The old pre-calculation is deleted only now that the new one has run, so cancelling
			// the routing selection keeps it.
			if (auftrag.Vorkalkulation != null)
			{
				auftrag.Vorkalkulation.Delete();
			}

			// The order is re-pointed and saved last, after the new calculation has run and the
			// old one is gone.
			auftrag.VorkalkulationID = vorKalk.ID;
			auftrag.Save();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucKalkulationErgebnis = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationErgebnisControl();
			this.ucKalkulationErgebnisStaffel = new PPS.Planung.Technologien.Kalkulation2.Controls.KalkulationStaffelErgebnisControl();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucKalkulationErgebnis);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 80);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(902, 471);
			this.groupBox1.TabIndex = 1001;
			this.groupBox1.TabStop = false;
			// 
			// ucKalkulationErgebnis
			// 
			this.ucKalkulationErgebnis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKalkulationErgebnis.Location = new System.Drawing.Point(3, 17);
			this.ucKalkulationErgebnis.Name = "ucKalkulationErgebnis";
			this.ucKalkulationErgebnis.Size = new System.Drawing.Size(896, 451);
			this.ucKalkulationErgebnis.TabIndex = 20;
			this.ucKalkulationErgebnisStaffel.Dock = System.Windows.Forms.DockStyle.Top;
			this.ucKalkulationErgebnisStaffel.Location = new System.Drawing.Point(0, 0);
			this.ucKalkulationErgebnisStaffel.Name = "ucKalkulationErgebnisStaffel";
			this.ucKalkulationErgebnisStaffel.Size = new System.Drawing.Size(902, 80);
			this.ucKalkulationErgebnisStaffel.TabIndex = 21;
			// 
			// VorkalkulationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(902, 591);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.ucKalkulationErgebnisStaffel);
			this.Name = "VorkalkulationDialog";
			this.Text = "VorkalkulationDialog";
			this.Controls.SetChildIndex(this.ucKalkulationErgebnisStaffel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
