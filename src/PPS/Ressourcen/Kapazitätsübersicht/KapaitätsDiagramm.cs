/*
 * A Windows Forms control that draws a seven-day bar chart of booked minutes per day, with a red
 * bar on top for each day's remaining capacity, and shows a tooltip for the bar under the mouse.
 * InitKapaitätsDiagramm stores the entry list, the first day and the scale maximum, empties the
 * bar cache and repaints. The Paint handler draws the axes and day labels and, on the first paint
 * after initialisation, fills the cache through InitGrafikobjekte. It then draws grid lines and
 * every cached bar. MouseMove searches the same cache, so tooltips always match the bars last
 * drawn.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace PPS.Ressourcen.Kapazitätsübersicht
{
	public class KapaitätsDiagramm : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		/// <summary>
		/// Cache of DiagrammKomponenten bars, built lazily in Paint and reused by MouseMove until
		/// the next InitKapaitätsDiagramm.
		/// </summary>
		private System.Collections.ArrayList grafikobjekte = new System.Collections.ArrayList();
		private System.Collections.ArrayList tmparraylist;
		private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
		private System.DateTime tmpWochenbeginn;
		/// <summary>
		/// Scale maximum: a value of this size maps to the full 300-pixel plot height.
		/// </summary>
		private int höchsteWochenkapa;
		private System.Drawing.Font schrift = new System.Drawing.Font("arial",8);


		public KapaitätsDiagramm()
		{
			InitializeComponent();
		}

		public void InitKapaitätsDiagramm(System.Collections.ArrayList tmparray, System.DateTime tmpDate, int MaxWoKapa, IRessourcenInterface ressourcenInterface)
		{
			// Cached bars are dropped on every reinitialisation, so new data is always drawn.
			grafikobjekte.Clear();
			höchsteWochenkapa = MaxWoKapa;
			tmparraylist = tmparray;
			tmpWochenbeginn = tmpDate;
			this.Refresh();
		}

		private void KapazitätsDiagramm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.StringFormat showformat = new System.Drawing.StringFormat();
			showformat.Alignment = StringAlignment.Center;

			// The vertical axis runs from the baseline at Height-20 up 301 pixels, just past the
			// top grid line at Height-320.
			e.Graphics.DrawLine(System.Drawing.Pens.Black,15,this.Height-20,15,this.Height-300-21);
			e.Graphics.DrawLine(System.Drawing.Pens.Black,15,this.Height-20,470,this.Height-20);
			e.Graphics.DrawString("min",schrift,System.Drawing.Brushes.Black,new PointF(15,this.Height-300-35),showformat);
			
			string[] tage = {"Montag", "Dienstag", "Mittwoch", "Donnerstag", "Freitag", "Samstag", "Sonntag"};
			// Labels are centred at 55, 115, ..., matching the bar centres (x 25+10 plus half of
			// the 40-pixel width).
			int tstx = 25;
			for (int j = 0; j < 7; j++)
			{
				e.Graphics.DrawString(tage[j],schrift,System.Drawing.Brushes.Black,new PointF(tstx+30,this.Height-15),showformat);
				tstx = tstx+60;
			}

			if (tmparraylist != null)
			{
				if (grafikobjekte.Count == 0)
				{
					InitGrafikobjekte();
				}
			
				// Grid lines are skipped for a zero maximum, because Balkenhöhe divides by it.
				if (höchsteWochenkapa != 0)
				{
					e.Graphics.DrawLine(System.Drawing.Pens.LightSlateGray,15,this.Height-20-300,470,this.Height-20-300);
					e.Graphics.DrawString(höchsteWochenkapa.ToString(),schrift,System.Drawing.Brushes.Black,new PointF(460,this.Height-32-300),showformat);
					// Example: a maximum of 450 gives lines at 100, 200, 300 and 400 under the
					// labelled top line at 450.
					for (int f = 100; f < höchsteWochenkapa; f = f+100)
					{
						e.Graphics.DrawLine(System.Drawing.Pens.LightSlateGray,15,this.Height-20-Balkenhöhe(höchsteWochenkapa,f),470,this.Height-20-Balkenhöhe(höchsteWochenkapa,f));
						e.Graphics.DrawString(f.ToString(),schrift,System.Drawing.Brushes.Black,new PointF(460,this.Height-32-Balkenhöhe(höchsteWochenkapa,f)),showformat);
						
					}
				}
				foreach (DiagrammKomponenten item in grafikobjekte)
				{
					item.Draw(e.Graphics);
				}
			}
			showformat.Dispose();
		}

		private System.Drawing.Color GetColor()
		{
			System.Random rr = new Random();
			return Color.FromArgb(rr.Next(0,255),rr.Next(0,255),rr.Next(0,255));
		}
		
		private void InitGrafikobjekte()
		{
			// aktDatum is compared with each entry's Schichtbeginn.Date, so tmpWochenbeginn must
			// have no time of day or no entry matches.
			System.DateTime aktDatum = tmpWochenbeginn;
			// Starting one day early makes the first matching entry compute that day's free
			// capacity.
			System.DateTime freierTag = tmpWochenbeginn.AddDays(-1);

			int tmpWoktnr = 0;
			int tmpWokapa = 0;
			int tmpFreiwoche = 0;
			int balkenpositionx = 25;
			
			string tmpfertigungsauftrag = "";

			for (int i = 0; i < 7; i++)
			{
				// The stacking offset starts at the baseline (Height-20) and moves up by each
				// bar's height, so each rectangle's y is the top of that bar.
				int tmpbalkenpositiony = -20;
				tmpFreiwoche = 0;
				for (int j = 0; j < tmparraylist.Count; j++)
				{
					if (((Kapazitätswerte)tmparraylist[j]).Schichtbeginn.Date == aktDatum)
					{
						Kapazitätswerte ktw = (Kapazitätswerte)tmparraylist[j];
						// tmpWoktnr starts at 0, so the scale is taken from höchsteWochenkapa as
						// soon as an entry carries a different week number.
						if (tmpWoktnr != ktw.WochenNr)
						{
							tmpWokapa = höchsteWochenkapa;
							tmpWoktnr = ktw.WochenNr;
						}
					
						// Free capacity is computed once per date, not once per entry of that
						// date.
						if (freierTag != ktw.Schichtbeginn.Date)
						{
							tmpFreiwoche = FreieTagesKapa(tmparraylist, ktw.Schichtbeginn.Date, ktw.GesamtKapa);
							freierTag = ktw.Schichtbeginn.Date;
						}
					
						if (ktw.TeilTagesAuslastungsMinuten != 0)
						{
							tmpfertigungsauftrag = "LA"+ktw.FertigungsauftragsNr;
							tmpbalkenpositiony = tmpbalkenpositiony - Balkenhöhe(tmpWokapa,ktw.TeilTagesAuslastungsMinuten);
								if (tmpbalkenpositiony > 300)
								{
									if(ktw.TeilTagesAuslastungsMinuten == tmpWokapa)
									{
										tmpbalkenpositiony = 300;
									}
								}

							// The bar colour comes from the entry's Farbe read as an ARGB integer.
							grafikobjekte.Add(new DiagrammKomponenten(new Rectangle(balkenpositionx+10,this.Height+tmpbalkenpositiony,40,Balkenhöhe(tmpWokapa,ktw.TeilTagesAuslastungsMinuten)),Color.FromArgb(ktw.Farbe),tmpfertigungsauftrag,ktw.Arbeitsgangbezeichnung,ktw.TeilTagesAuslastungsMinuten,aktDatum.Date));
						}
					}
				}
				// tmpFreiwoche is reset per day, so a day with no entries draws no free bar.
				if (tmpFreiwoche != 0)
				{
					int korrekturFreieKapa = 0;
					tmpbalkenpositiony = tmpbalkenpositiony - Balkenhöhe(tmpWokapa,tmpFreiwoche);
					// A top landing at -318 or -319 is moved to -320 and the bar made one pixel
					// taller.
					if (-318 >= tmpbalkenpositiony && tmpbalkenpositiony > -320)
					{
						tmpbalkenpositiony = -320;
						korrekturFreieKapa = 1;
					}
					// For a top above the plot, the top is pinned to -320 and the height cut by
					// one pixel, unless the bar is at the 1-pixel minimum.
					if (tmpbalkenpositiony < -320)
					{
						if(Balkenhöhe(tmpWokapa,tmpFreiwoche) != 1)
						{
							tmpbalkenpositiony = -320;
							korrekturFreieKapa = -1;
						}
					}
					grafikobjekte.Add(new DiagrammKomponenten(new Rectangle(balkenpositionx+10,this.Height+tmpbalkenpositiony,40,Balkenhöhe(tmpWokapa,tmpFreiwoche)+korrekturFreieKapa),Color.Red,"Frei","Frei",tmpFreiwoche,aktDatum.Date));

				}
				aktDatum = aktDatum.AddDays(1);
				// Days are 60 pixels apart; each bar is 40 wide and starts 10 pixels into its
				// slot.
				balkenpositionx = balkenpositionx+60;
			}
		}

		private void KapaitätsDiagramm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The first bar that contains the pointer sets the tooltip. Outside all bars the
			// previous text stays.
			foreach (DiagrammKomponenten ktn in grafikobjekte)
			{
				if (ktn.HitTest(new Point(e.X,e.Y)))
				{
					toolTip.SetToolTip(this, ktn.GetTooltip);
					this.toolTip.ShowAlways = true; 
					break;
				}
			}
		}
		
		/// <summary>
		/// Subtracts every load minute booked on the date from the day's total and floors the
		/// result at 0. Example: 480 minus 300 and 240 gives 0.
		/// </summary>
		private int FreieTagesKapa(ArrayList tmpListe, System.DateTime aktDatum, int tmpMaxTagesKap)
		{
			for(int i = 0; i < tmpListe.Count; i++)
			{
				if (((Kapazitätswerte)tmpListe[i]).Schichtbeginn.Date == aktDatum)
				{
					tmpMaxTagesKap = tmpMaxTagesKap - ((Kapazitätswerte)tmpListe[i]).TeilTagesAuslastungsMinuten;
				}
			}
			if (tmpMaxTagesKap < 0)
			{
				tmpMaxTagesKap = 0;
			}
			return tmpMaxTagesKap;
		}
		
		/// <summary>
		/// Integer scaling into 300 pixels with a 1-pixel minimum. Example: 480 of 2400 gives
		/// 144000/2400 = 60, and 5 of 2400 gives 0, raised to 1.
		/// </summary>
		private int Balkenhöhe(int HöchsteWoKapa, int TeilKapa)
		{
			int tmpbalkenhöhe = (TeilKapa*300)/HöchsteWoKapa;
			if (tmpbalkenhöhe < 1)
			{
				tmpbalkenhöhe = 1;
			}
	
			return tmpbalkenhöhe;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The control's own font is disposed here.
				schrift.Dispose();
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.Name = "KapaitätsDiagramm";
			this.Size = new System.Drawing.Size(552, 352);
			this.Paint += new System.Windows.Forms.PaintEventHandler(KapazitätsDiagramm_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(KapaitätsDiagramm_MouseMove);
		}
	}
}
