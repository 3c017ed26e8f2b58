/*
 * Turns a Grobplanung's positions into pixel geometry for a time chart: a time-scale header, one
 * resource row object per position, a bar per position and arrows between dependent positions.
 * ConvertToGraphicObjects fixes the call order. SpaltenbreiteBerechnen first sets the day-aligned
 * display range, the view mode and the column width, and the header and bar passes read that
 * shared state. Convert then maps dates to pixels as days × column width ÷ days per column and
 * stores a DrawObject on each position. PfeileErzeugen comes after Convert because it reads those
 * DrawObjects.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

namespace PPS.Planung.Kapazitätsplanung
{
	public class GraphicsConverter
	{
		private Grobplanung planung;
		private Size imageDrawSize;
		/// <summary>
		/// Display range, set by SpaltenbreiteBerechnen to midnight of the earliest start and
		/// midnight after the latest end.
		/// </summary>
		private DateTime anzeigestart = new DateTime(0);
		private DateTime anzeigeende  = new DateTime(0);
		/// <summary>
		/// Pixel width of one column; a column spans the number of days getFaktor returns for the
		/// current viewMode.
		/// </summary>
		private int spaltenbreite;
		private ArrayList zeitobjekte = new ArrayList();
		private ArrayList spaltenobjekte = new ArrayList();
		private ArrayList pfeilobjekte = new ArrayList();
		private ArrayList unterbrechungsobjekte = new ArrayList();
		
		private ViewMode viewMode;

		public GraphicsConverter(Grobplanung planung)
		{
			this.planung = planung;
		}
		public ArrayList Zeitobjekte
		{
			get{return zeitobjekte;}
		}
		public Grobplanung Planung
		{
			get{return planung;}
		}
		public ArrayList Spaltenobjekte
		{
			get{return spaltenobjekte;}
		}
		public ArrayList Unterbrechungsobjekte
		{
			get{return unterbrechungsobjekte;}
		}
		public ArrayList Pfeilobjekte
		{
			get{return pfeilobjekte;}
		}

		/// <summary>
		/// Returns without touching any list when there is no plan or no position. With reload
		/// true, only the header and the bars are rebuilt; row objects and arrows are built only
		/// when reload is false.
		/// </summary>
		public void ConvertToGraphicObjects(Size imageDrawSize, bool reload)
		{
			if(planung == null) return;
			if(planung.Positionen.Count == 0) return;
			
			this.imageDrawSize = imageDrawSize;
			SpaltenbreiteBerechnen();
			// Cleared here because ZeitobjekteErzeugen only appends and reads back the last
			// element it added.
			zeitobjekte.Clear();
			ZeitobjekteErzeugen();
			if(!reload)SpaltenobjekteErzeugen();
			Convert();
			if(!reload)PfeileErzeugen();
		}
		/// <summary>
		/// Example: positions from 3 March 10:00 to 5 March 14:00 give a range of 3 March 00:00 to
		/// 6 March 00:00, so 3 days, which is Day mode; with 800 px the width is floor(800/4) =
		/// 200.
		/// </summary>
		public void SpaltenbreiteBerechnen()
		{
			anzeigestart = DateTime.MaxValue;
			anzeigeende  = DateTime.MinValue;

			foreach(GrobplanungPosition pos in planung.Positionen)
			{
				if(anzeigestart > pos.Start) anzeigestart = pos.Start;
				if(anzeigeende  < pos.Ende)  anzeigeende  = pos.Ende;
			}
			anzeigestart = new DateTime(anzeigestart.Year, anzeigestart.Month, anzeigestart.Day, 0, 0, 0, 0);
			// Moving the end to the next midnight makes the span at least one whole day, so Minute
			// mode is chosen only when all positions lie on a single calendar day.
			anzeigeende  = new DateTime(anzeigeende.AddDays(1).Year, anzeigeende.AddDays(1).Month, anzeigeende.AddDays(1).Day, 0, 0, 0, 0);
			TimeSpan ts = anzeigeende - anzeigestart;

			if(ts.TotalDays <= 1)
			{
				viewMode = ViewMode.Minute;
				// One column per hour: a one-day range on 960 px gives 40 px.
				spaltenbreite = (int)Math.Floor((double)imageDrawSize.Width/(ts.TotalDays*24));
			}
			else if(ts.TotalDays < 3)
			{
				viewMode = ViewMode.Hour;
				// Eight three-hour columns per day with one extra day of room: 2 days on 960 px
				// gives floor(960/24) = 40.
				spaltenbreite = (int)Math.Floor((double)imageDrawSize.Width/((ts.TotalDays+1)*8));
			}
			else if(ts.TotalDays < 30)
			{
				viewMode = ViewMode.Day;
				spaltenbreite = (int)Math.Floor((double)imageDrawSize.Width/(ts.TotalDays+1));
			}
			else if(ts.TotalDays < 150)
			{
				viewMode = ViewMode.Week;
				spaltenbreite = (int)Math.Floor((double)imageDrawSize.Width/((double)(ts.TotalDays+1)/7));
			}
			else if(ts.TotalDays < 600)
			{
				viewMode = ViewMode.Month;
				spaltenbreite = (int)Math.Floor((double)imageDrawSize.Width/((double)(ts.TotalDays+1)/30));
			}
			else
			{
				viewMode = ViewMode.Year;
				// Unlike the other modes, no extra day is added to the span here.
				spaltenbreite = (int)Math.Floor((double)imageDrawSize.Width/((double)(ts.TotalDays)/365));
			}
		}

		/// <summary>
		/// Steps i across the image width one column at a time, with tempo holding the date of the
		/// current column. A column width of 0, which happens when the image is narrower than the
		/// number of columns, returns early because the loop would otherwise never advance.
		/// </summary>
		private void ZeitobjekteErzeugen()
		{
			Calendar cal = CultureInfo.CurrentCulture.Calendar;
			DateTime tempo    = anzeigestart;
			string tempoDatum = "";
			string tempoWoche = "";
			Rectangle kwRect = new Rectangle(0,0,0,0);
			if(spaltenbreite == 0)return;
			for(int i=0;i<imageDrawSize.Width;i+=spaltenbreite)
			{
				if(viewMode == ViewMode.Minute)
				{
					zeitobjekte.Add(new Zeitobjekt(new Rectangle(new Point(i, 15), new Size(spaltenbreite, 19)), tempo.ToShortTimeString()));
					if(i+spaltenbreite >= imageDrawSize.Width)
					{
						// Adds the date bar over the hours on the last column, dated by the
						// single day the view starts on.
						zeitobjekte.Add(new Zeitobjekt(new Rectangle(new Point(0, 0), new Size(imageDrawSize.Width, 15)), anzeigestart.ToShortDateString()));
					}
					tempo = tempo.AddHours(1); 
				}
				else if(viewMode == ViewMode.Hour)
				{
					// Hour labels are shifted half a column left so they sit on the column
					// boundary; a date bar eight columns (one day) wide is added whenever the date
					// changes.
					Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(i-spaltenbreite/2, 20), new Size(spaltenbreite, 19)), tempo.ToShortTimeString());
					zeitobjekte.Add(zeitRect);
					if(tempoDatum != tempo.ToShortDateString())
					{
						tempoDatum = tempo.ToShortDateString();
						zeitRect = new Zeitobjekt(new Rectangle(new Point(i, 0), new Size(8*spaltenbreite, 19)), tempoDatum);
						zeitobjekte.Add(zeitRect);
					}
					tempo = tempo.AddHours(3); 
				}
				else if(viewMode == ViewMode.Day)
				{
					Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(i, 15), new Size(spaltenbreite, 24)), tempo.ToShortDateString());
					zeitobjekte.Add(zeitRect);

					// Weeks use the first-four-day rule with Monday as first day. When the week
					// number changes, the open week bar is closed at the current column and
					// labelled with the Monday–Sunday range of the previous day.
					if(tempoWoche != cal.GetWeekOfYear(tempo, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString())
					{	
						if(tempoWoche != "")
						{
							kwRect.Size = new Size(i-kwRect.X,15);
							zeitRect = new Zeitobjekt(kwRect, "KW "+ tempoWoche, WochenEckdaten(tempo.AddDays(-1)));
							zeitobjekte.Add(zeitRect);
						}
						tempoWoche = cal.GetWeekOfYear(tempo, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();
						kwRect.Location = new Point(i,0);
					}
					tempo = tempo.AddDays(1);
					// On the last column, the still open week bar is closed at the image edge.
					if(i+spaltenbreite >= imageDrawSize.Width)
					{
						kwRect.Size = new Size(imageDrawSize.Width-kwRect.X,15);
						zeitobjekte.Add(new Zeitobjekt(kwRect, "KW "+ tempoWoche, WochenEckdaten(tempo.AddDays(-1))));
					}
				}
				else if(viewMode == ViewMode.Week)
				{
					// The first column may cover only part of a week: days are counted until the
					// week number changes and the width is scaled by span/7. For example, starting
					// on a Thursday gives span 4, so 70 px becomes 40. This also leaves tempo on
					// the following Monday.
					if(i == 0)
					{
						string tempoWeek = cal.GetWeekOfYear(tempo, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();
						string datum = WochenEckdaten(tempo);
						int span = 0;
						while(cal.GetWeekOfYear(tempo, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString() == tempoWeek)
						{
							span++;
							tempo = tempo.AddDays(1);
						}
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(i, 0), new Size(spaltenbreite*span/7, 39)), "KW "+tempoWeek, datum);
						zeitobjekte.Add(zeitRect);
					}
					else
					{
						string tempoWeek = cal.GetWeekOfYear(tempo, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday).ToString();
						string datum = WochenEckdaten(tempo);
						// Later columns are placed at the right edge of the previously added
						// object, so the first column must have added one and the list must hold
						// only Zeitobjekt.
						Zeitobjekt letztesZeitobjekt = (Zeitobjekt)zeitobjekte[zeitobjekte.Count-1];
						Rectangle rect = letztesZeitobjekt.Rect;
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(rect.Right, 0), new Size(spaltenbreite, 39)), "KW "+tempoWeek, datum);
						zeitobjekte.Add(zeitRect);
						tempo = tempo.AddDays(7);
					}
				}
				else if(viewMode == ViewMode.Month)
				{
					if(i == 0)
					{
						string tempoMonth = tempo.ToString("MMM");
						int span = 0;
						while(tempo.ToString("MMM") == tempoMonth)
						{
							span++;
							tempo = tempo.AddDays(1);
						}
						// After the loop tempo is the first of the next month, so stepping back
						// one day gives the starting month. Example: from 20 April, span is 11 of
						// 30 days, and 60 px becomes 22.
						int DaysInMonth = cal.GetDaysInMonth(tempo.AddDays(-1).Year, tempo.AddDays(-1).Month);
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(i, 0), new Size(spaltenbreite*span/DaysInMonth, 39)), tempoMonth);
						zeitobjekte.Add(zeitRect);
					}
					else
					{
						string tempoMonth = tempo.ToString("MMM");
						Rectangle rect = ((Zeitobjekt)zeitobjekte[zeitobjekte.Count-1]).Rect;
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(rect.Right, 0), new Size(spaltenbreite, 39)), tempoMonth);
						zeitobjekte.Add(zeitRect);
						tempo = tempo.AddMonths(1);
					}
					// The last column adds a filler from the previous object's right edge to the
					// image edge, labelled with the full name of the month tempo has reached.
					if(i+spaltenbreite >= imageDrawSize.Width)
					{
						string tempoMonth = tempo.ToString("MMMM");
						Rectangle rect = ((Zeitobjekt)zeitobjekte[zeitobjekte.Count-1]).Rect;
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(rect.Right, 0), new Size(imageDrawSize.Width-((Zeitobjekt)zeitobjekte[zeitobjekte.Count-1]).Rect.Right, 39)), tempoMonth);
						zeitobjekte.Add(zeitRect);
					}
					
				}
				else if(viewMode == ViewMode.Year)
				{
					if(i == 0)
					{
						string tempoYear = tempo.ToString("yyyy");
						int span = 0;
						while(tempo.ToString("yyyy") == tempoYear)
						{
							span++;
							tempo = tempo.AddDays(1);
						}
						// Same partial-first-column scaling as for months, using the day count of
						// the starting year.
						int DaysInYear = cal.GetDaysInYear(tempo.AddDays(-1).Year);
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(i, 0), new Size(spaltenbreite*span/DaysInYear, 39)), tempoYear);
						zeitobjekte.Add(zeitRect);
					}
					else
					{
						string tempoYear = tempo.ToString("yyyy");
						Rectangle rect = ((Zeitobjekt)zeitobjekte[zeitobjekte.Count-1]).Rect;
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(rect.Right, 0), new Size(spaltenbreite, 39)), tempoYear);
						zeitobjekte.Add(zeitRect);
						tempo = tempo.AddYears(1);
					}
					if(i+spaltenbreite >= imageDrawSize.Width)
					{
						string tempoYear = tempo.ToString("yyyy");
						Rectangle rect = ((Zeitobjekt)zeitobjekte[zeitobjekte.Count-1]).Rect;
						Zeitobjekt zeitRect = new Zeitobjekt(new Rectangle(new Point(rect.Right, 0), new Size(imageDrawSize.Width-((Zeitobjekt)zeitobjekte[zeitobjekte.Count-1]).Rect.Right, 39)), tempoYear);
						zeitobjekte.Add(zeitRect);
					}

				}
			}
		}

		/// <summary>
		/// Returns the Monday–Sunday range of the week containing time. Sunday is counted as day 7,
		/// so it belongs to the week that began six days earlier; a Wednesday (3) steps back 2
		/// days. Dates in the first week after DateTime.MinValue yield an empty string, since
		/// stepping back could go below the smallest DateTime and throw.
		/// </summary>
		static private string WochenEckdaten(DateTime time)
		{
			string eckdaten = "";
			if(time > DateTime.MinValue.AddDays(7))
			{
				DateTime Montag = time.AddDays(1-(time.DayOfWeek==DayOfWeek.Sunday?7:(int)time.DayOfWeek));
				DateTime Sonntag = Montag.AddDays(6);
				eckdaten = Montag.ToShortDateString() + " - " + Sonntag.ToShortDateString();
			}
			return eckdaten;
		}
		/// <summary>
		/// Builds one row object per position from the resources of its Arbeitsgang. The name and
		/// ID lists stay index-aligned: machines, workers and tools add one entry each, and worker
		/// groups add one entry per member. Pools add only their first member, and empty pools add
		/// nothing.
		/// </summary>
		private void SpaltenobjekteErzeugen()
		{
			foreach(GrobplanungPosition pos in planung.Positionen)
			{
				string bezeichnung="";
				ArrayList csbezList = new ArrayList();
				ArrayList cskndIDList = new ArrayList();
				PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang(pos.TechPosKomponentenID);
				foreach(PPS.Planung.Arbeitsgänge.EigenleistungRessourcen eiglRes in ag.Eigenleistung.Ressourcen)
				{
					if(eiglRes.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine)
					{
						bezeichnung = ((PPS.Ressourcen.Maschine)eiglRes.Ressource).Bezeichnung;
					}
					else if(eiglRes.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft)
					{
						bezeichnung = ((PPS.Ressourcen.Arbeitskraft)eiglRes.Ressource).Bezeichnung;
					}
					else if(eiglRes.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.ArbeitskraftGruppe)
					{
						PPS.Ressourcen.ArbeitskraftGruppe arg = (PPS.Ressourcen.ArbeitskraftGruppe)eiglRes.Ressource;
						foreach(PPS.Ressourcen.Arbeitskraft ak in arg.ArbeitskraftListe)
						{
							csbezList.Add(ak.Bezeichnung);
							cskndIDList.Add(((WindowsControlLibrary.IDatabaseRow)ak).ID);
						}
						continue;
					}
					else if(eiglRes.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.LohnPool        ||
							eiglRes.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.MaschinenPool)
					{
						if(((PPS.Ressourcen.Pool.PoolBase)eiglRes.Ressource).MemberList.Count == 0) continue;
						cskndIDList.Add(((IRessourcenInterface)((PPS.Ressourcen.Pool.PoolBase)eiglRes.Ressource).MemberList[0]).ID);
						csbezList.Add( ((IRessourcenInterface)((PPS.Ressourcen.Pool.PoolBase)eiglRes.Ressource).MemberList[0]).Bezeichnung);
						continue;
					}
					else if(eiglRes.Ressource.StrukturTyp == WindowsControlLibrary.SpecialControls.StrukturTyp.Werkzeug)
					{
						bezeichnung = ((PPS.Ressourcen.Werkzeug)eiglRes.Ressource).Bezeichnung;
					}

					csbezList.Add(bezeichnung);
					cskndIDList.Add(eiglRes.Ressource.ID);
				}
				spaltenobjekte.Add(new Spaltenobjekt(csbezList,cskndIDList,ag.Bezeichnung,149,pos.ID));
			}
		}

		/// <summary>
		/// Adds an arrow from pos1 to pos2 for every occurrence of pos1's TechPosID in pos2's
		/// Bedingungspositionen, so repeated IDs give repeated arrows. It reads DrawObject and
		/// therefore needs Convert to have run first.
		/// </summary>
		private void PfeileErzeugen()
		{
			foreach(GrobplanungPosition pos1 in planung.Positionen)
			{
				foreach(GrobplanungPosition pos2 in planung.Positionen)
				{
					foreach(int bedingungsID in pos2.Bedingungspositionen)
					{
						if(pos1.TechPosID == bedingungsID)
						{
							pfeilobjekte.Add(new Bedingungspfeile(pos1.DrawObject, pos2.DrawObject));
						}
					}
				}
			}
		}

		/// <summary>
		/// Example in Day mode with 200 px columns and a display start of 3 March 00:00: a start of
		/// 3 March 12:00 is 0.5 days, giving 100 px, and an end of 4 March 18:00 is 1.75 days,
		/// giving 350 px. That makes a bar 250 px wide and 10 px high at y 0.
		/// </summary>
		private void Convert()
		{
			TimeSpan ts;
			double faktor = getFaktor();

			int start;
			int ende;
			foreach(GrobplanungPosition pos in planung.Positionen)
			{
				ts = pos.Start - anzeigestart;
				start = (int)(ts.TotalDays*spaltenbreite/faktor);
					
				ts = pos.Ende - anzeigestart;
				ende  = (int)(ts.TotalDays*spaltenbreite/faktor);
					
				DrawObject drawObject =  new DrawObject(
					new Point(start,0),
					new Size(ende-start, 10),
					pos.TechPosKomponentenBez,Color.Chocolate,10,
					null,null,StringFormat.GenericTypographic);

				// The bar's size is already fixed, so ende is reused for the RZEnde pixel. RZRect
				// runs from the bar start to RZEnde, and DZRect from RZEnde to the bar's right
				// edge.
				ts = pos.RZEnde - anzeigestart;
				ende  = (int)(ts.TotalDays*spaltenbreite/faktor);
				drawObject.RZRect = new Rectangle(new Point(start, drawObject.boundingRect.Location.Y),
					new Size(ende-start, 10));
				drawObject.DZRect = new Rectangle(new Point(ende, drawObject.boundingRect.Location.Y),
					new Size(drawObject.boundingRect.Right-ende, 10));
				pos.DrawObject = drawObject;
			}
		}

		
		/// <summary>
		/// Days per column for each mode, matching the divisors used in SpaltenbreiteBerechnen:
		/// 1/24 for hours, 1/8 for three-hour columns, then 1, 7, 30 and 365.
		/// </summary>
		private double getFaktor()
		{
			if(viewMode == ViewMode.Minute)
			{
				return 1/24.0;
			}
			else if(viewMode == ViewMode.Hour)
			{
				return 1/8.0;
			}
			else if(viewMode == ViewMode.Day)
			{
				return 1.0;
			}
			else if(viewMode == ViewMode.Week)
			{
				return 7;
			}
			else if(viewMode == ViewMode.Month)
			{
				return 30;
			}
			else if(viewMode == ViewMode.Year)
			{
				return 365;
			}
			else return 0;
		
		}
	}
}
