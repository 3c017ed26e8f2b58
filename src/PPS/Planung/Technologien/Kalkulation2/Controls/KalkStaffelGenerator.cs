/*
 * Dialog that takes a start quantity, an end quantity and a step, and on closing with OK generates
 * and saves quantity tiers for a costing. The Closing handler checks the three values in order and
 * cancels the close with a notification at the first failure. It then makes sure the costing has a
 * tier collection and hands over to GenerateStaffeln. That method shows a progress dialog, and
 * ProgressStaffelGenerator saves one tier per step. The progress maximum is derived from the same
 * three inputs that drive the loop.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	/// <summary>
	/// Dialog zur Generierung der Kalkulationsmengenstaffeln.
	/// </summary>
	public class KalkStaffelGenerator : FenvitoDialog
	{
		/// <summary>
		/// Costing template passed to the constructor; every generated tier is attached to it and
		/// to its KalkulationCollection.
		/// </summary>
		private PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private FenvitoLabel label1;
		private FenvitoLabel label2;
		private DecimalTextBox dtbVon;
		private DecimalTextBox dtbBis;
		private DecimalTextBox dtbSW;
		private FenvitoLabel label3;

		/// <summary>
		/// Generiert die angegebenen Kalkulationsmengenstaffeln.
		/// </summary>
		/// <param name="kalkulation">Kalkulationstemplate mit Technologieposition und
		/// Kalkulationseinstellungen darin</param>
		public KalkStaffelGenerator(PPS.Planung.Technologien.Kalkulation.Kalkulation kalkulation)
		{
			InitializeComponent();
			this.kalkulation = kalkulation;
			this.dtbVon.Focus();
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

		/// <summary>
		/// Runs on every close. Validation and generation happen only when DialogResult is OK, so
		/// any other close creates no tiers.
		/// </summary>
		private void KalkStaffelGenerator_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( this.DialogResult == DialogResult.OK )
			{
				// Values below 0.1 are rejected, although the message says zero or more.
				if( this.dtbVon.Value < 0.1M )
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der 'von - Wert' muss größer oder gleich '0' sein!"));
					e.Cancel = true;
					return;
				}
				// Example: start 5 and end 5 is rejected, because the end must be strictly greater
				// than the start.
				if( this.dtbVon.Value >= this.dtbBis.Value )
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Der 'bis - Wert' muss größer als der 'von - Wert' sein!"));
					e.Cancel = true;
					return;
				}
				// Besides rejecting the input, this check keeps the loop from never advancing and
				// keeps the division in SetMaximum from hitting zero.
				if( this.dtbSW.Value <= 0M )
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Die Schrittweite muss größer als 0 sein!"));
					e.Cancel = true;
					return;
				}
				//Wurde noch keine Kalkulation gerechnet, existiert entsprechendes Objekt nicht
				if(this.kalkulation.KalkulationCollection == null)
				{
					// The collection is created here because tiers are generated into it.
					this.kalkulation.KalkulationCollection = new PPS.Planung.Technologien.Kalkulation.KalkulationCollection(this.kalkulation);
				}
				
				// Runs inside the Closing handler, so an exception from generation propagates out
				// of the handler.
				this.GenerateStaffeln();
						
			}
		}

		private void GenerateStaffeln()
		{
			ProgressDialog3 pd = new ProgressDialog3();
			pd.Text = Sprachtools.Translate("Kalkulationsmengenstaffeln werden generiert!");
			pd.ShowCancelButton = false;
			pd.Show();
			// Runs synchronously after Show; the called method closes pd itself.
			this.ProgressStaffelGenerator(pd);
		}
					
		private void ProgressStaffelGenerator(ProgressDialog3 pd)
		{
			try
			{
				// Example: from 1 to 10 with step 2 gives (10-1)/2 = 4.5, which is cut to 4 whole
				// steps plus the start tier, a maximum of five tiers (1, 3, 5, 7, 9).
				pd.SetMaximum(Convert.ToInt32(Math.Floor((dtbBis.Value - dtbVon.Value) / dtbSW.Value)) + 1);

				// The end value is included only if the start plus whole steps hits it exactly;
				// each tier is saved straight away, so an exception leaves the tiers saved before
				// it in place.
				for (decimal i = dtbVon.Value; i <= dtbBis.Value; i += dtbSW.Value)
				{
					//Menge von 0 zählt nicht! Menge bis zählt mit!
					if( i > 0M )
					{
						PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel ms = new PPS.Planung.Technologien.Kalkulation.KalkMengenStaffel(this.kalkulation.KalkulationCollection, this.kalkulation);
						// Each tier gets the quantity i in the unit with ID 32.
						ms.MengeAb = new WertEinheit(i, Einheiten.GetEinheitByID(32));
						ms.Save();
						// After validation the start is at least 0.1, so every loop pass saves a
						// tier and advances the bar.
						pd.Increment(1);
					}
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// The progress dialog is closed on both success and failure.
				pd.CloseDialog(false);
			}
		}


		#region Vom Designer generiert
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dtbVon = new WindowsControlLibrary.DecimalTextBox();
			this.dtbBis = new WindowsControlLibrary.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.dtbSW = new WindowsControlLibrary.DecimalTextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dtbSW);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dtbBis);
			this.groupBox1.Controls.Add(this.dtbVon);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 76);
			this.groupBox1.TabIndex = 1002;
			this.groupBox1.TabStop = false;
			// 
			// dtbVon
			// 
			this.dtbVon.Format = "n2";
			this.dtbVon.Location = new System.Drawing.Point(48, 16);
			this.dtbVon.MaxLength = 18;
			this.dtbVon.MaxValue = new decimal(new int[] {
															 1316134902,
															 2328,
															 0,
															 65536});
			this.dtbVon.MinValue = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.dtbVon.Name = "dtbVon";
			this.dtbVon.Size = new System.Drawing.Size(128, 21);
			this.dtbVon.TabIndex = 0;
			this.dtbVon.Text = "0,00";
			this.dtbVon.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  0});
			// 
			// dtbBis
			// 
			this.dtbBis.Format = "n2";
			this.dtbBis.Location = new System.Drawing.Point(240, 16);
			this.dtbBis.MaxLength = 18;
			this.dtbBis.MaxValue = new decimal(new int[] {
															 1316134902,
															 2328,
															 0,
															 65536});
			this.dtbBis.MinValue = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.dtbBis.Name = "dtbBis";
			this.dtbBis.Size = new System.Drawing.Size(128, 21);
			this.dtbBis.TabIndex = 1;
			this.dtbBis.Text = "0,00";
			this.dtbBis.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  0});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "von";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 24);
			this.label3.TabIndex = 4;
			this.label3.Text = "Schrittweite";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbSW
			// 
			this.dtbSW.Format = "n2";
			this.dtbSW.Location = new System.Drawing.Point(88, 48);
			this.dtbSW.MaxLength = 18;
			this.dtbSW.MaxValue = new decimal(new int[] {
															1316134902,
															2328,
															0,
															65536});
			this.dtbSW.MinValue = new decimal(new int[] {
															1,
															0,
															0,
															393216});
			this.dtbSW.Name = "dtbSW";
			this.dtbSW.Size = new System.Drawing.Size(128, 21);
			this.dtbSW.TabIndex = 5;
			this.dtbSW.Text = "1,00";
			this.dtbSW.Value = new decimal(new int[] {
														 100,
														 0,
														 0,
														 131072});
			// 
			// KalkStaffelGenerator
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 119);
			this.Controls.Add(this.groupBox1);
			this.Name = "KalkStaffelGenerator";
			this.Text = "Kalkulationstaffelgenerator";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.KalkStaffelGenerator_Closing);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
