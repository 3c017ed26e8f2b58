using System;
using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// The rows of the control centre's drawing panel (machines, placement areas, headings, the
	/// workers' overview) in their display order, and the row colours of the kinds of row.
	/// </summary>
	public partial class ZeichenObjektCollection : List<ZeichenObjekt>, IDisposable
	{
		/// <summary>Background of the even rows of stores, outsourcers and shippers.</summary>
		public static readonly Color colorEvenLager = Color.FromArgb(235, 245, 225);
		public static readonly Color colorEvenFL = Color.FromArgb(245, 235, 225);
		public static readonly Color colorEvenSped = Color.FromArgb(225, 235, 245);
		public static readonly Color colorEvenMaschine = Color.FromArgb(245, 245, 245);
		public static readonly Color colorOdd = Color.White;
		private static readonly Color colorÜberschrift = Color.FromArgb(220, 220, 220);
		private static readonly Brush brushFreieTage = new SolidBrush(Color.FromArgb(240, 240, 240));
		private static readonly Pen penHilfslinie = new Pen(Color.FromArgb(210, 210, 210), 1);

		private int height;
		private ArbeitskraftübersichtObjekt arbeitskraftübersichtObjekt;

		/// <summary>Height of all rows together.</summary>
		public int Height { get { return height; } }

		/// <summary>The workers' overview row (null until the rows are read).</summary>
		public ArbeitskraftübersichtObjekt ArbeitskraftübersichtObjekt { get { return arbeitskraftübersichtObjekt; } }

		/// <summary>Draws an arrow head pointing right with its tip at (x, y).</summary>
		public static void ZeichnePfeil(Graphics g, int x, int y)
		{
			g.FillPolygon(Brushes.Black, new[] { new Point(x, y), new Point(x - 6, y - 4), new Point(x - 6, y + 4) });
		}

		/// <summary>
		/// Builds the rows: the workers' overview, a heading and a row for each machine, then a
		/// heading and rows for the stores, the outsourcers and the shippers; the assignments go to
		/// their machine's or area's row, the time recordings to their machine's row.
		/// </summary>
		public void ObjekteNeuEinlesen(LEFmaschineCollection maschinen, LEFablageCollection ablagen, IList<LEFzuordnung> zuordnungen,
			IList<LEFmaschZeiterfassung> zeiterfassungen, bool breit, ZeichenPanel panel, ArbeitskraftVerfügbarkeitHelper akvh)
		{
			Dispose();
			arbeitskraftübersichtObjekt = new ArbeitskraftübersichtObjekt(Fenvito.Globalization.Sprachtools.Translate("Arbeitskräfte"), colorOdd, panel);
			arbeitskraftübersichtObjekt.Akvh = akvh;
			Add(arbeitskraftübersichtObjekt);

			SortedList<int, MaschinenObjekt> maschinenZeilen = new SortedList<int, MaschinenObjekt>();
			SortedList<int, AblageObjekt> ablageZeilen = new SortedList<int, AblageObjekt>();
			if (maschinen != null && maschinen.Count > 0)
			{
				Add(new ÜberschriftenObjekt(Fenvito.Globalization.Sprachtools.Translate("Maschinen"), colorÜberschrift, LEFzuordnungTyp.MASCHINE));
				int i = 0;
				foreach (LEFmaschine m in maschinen)
				{
					MaschinenObjekt mo = new MaschinenObjekt(m, (i++ % 2 == 0) ? colorEvenMaschine : colorOdd, panel);
					maschinenZeilen[m.ID] = mo;
					Add(mo);
				}
			}
			if (ablagen != null)
			{
				foreach (LEFablageTyp typ in new[] { LEFablageTyp.LAGER, LEFablageTyp.FREMDLEISTER, LEFablageTyp.SPEDITION })
				{
					List<LEFablage> liste = ablagen.FindAll(a => a.LEFablageTyp == typ);
					if (liste.Count == 0)
						continue;
					string titel = typ == LEFablageTyp.LAGER ? "Lager" : typ == LEFablageTyp.FREMDLEISTER ? "Fremdleister" : "Spedition";
					Color gerade = typ == LEFablageTyp.LAGER ? colorEvenLager : typ == LEFablageTyp.FREMDLEISTER ? colorEvenFL : colorEvenSped;
					Add(new ÜberschriftenObjekt(Fenvito.Globalization.Sprachtools.Translate(titel), colorÜberschrift, LeitstandEF.AblageTyp2ZuordnungTyp(typ)));
					int i = 0;
					foreach (LEFablage a in liste)
					{
						AblageObjekt ao = new AblageObjekt(a, (i++ % 2 == 0) ? gerade : colorOdd, panel);
						ablageZeilen[a.ID] = ao;
						Add(ao);
					}
				}
			}

			if (zuordnungen != null)
			{
				foreach (LEFzuordnung lefz in zuordnungen)
				{
					if (lefz.LefMaschineID > 0 && maschinenZeilen.TryGetValue(lefz.LefMaschineID, out MaschinenObjekt mo))
						mo.Zuordnungen.Add(lefz);
					else if (lefz.LefAblageID > 0 && ablageZeilen.TryGetValue(lefz.LefAblageID, out AblageObjekt ao))
						ao.Zuordnungen.Add(lefz);
				}
			}
			if (zeiterfassungen != null)
			{
				foreach (LEFmaschZeiterfassung ze in zeiterfassungen)
					if (maschinenZeilen.TryGetValue(ze.LefMaschineID, out MaschinenObjekt mo))
						mo.Zeiterfassungen.Add(ze);
			}
			if (zuordnungen != null)
				arbeitskraftübersichtObjekt.AkvhPlan = PlanWerte(panel);
			BerechneHöhe(breit);
		}

		/// <summary>Gives every row its height (wide or narrow bars) and its place below the one before.</summary>
		public void BerechneHöhe(bool breit)
		{
			int y = 0;
			foreach (ZeichenObjekt zo in this)
			{
				zo.GetHeight(breit);
				zo.LocationY = y;
				y += zo.GetHeight(breit);
			}
			height = y;
		}

		/// <summary>Draws the rows' labels in the overview column.</summary>
		public void PaintÜbersicht(Graphics g, int offsetY, int heightPane)
		{
			g.Clear(Color.White);
			foreach (ZeichenObjekt zo in this)
				if (zo.ÜbersichtObjekt != null)
					zo.ÜbersichtObjekt.Draw(g, offsetY, heightPane);
		}

		/// <summary>Draws the background of the drawing panel: the rows' colours, days off and guide lines.</summary>
		public void PaintMain(Graphics g, int offsetX, int offsetY, int widthPane, int heightPane, List<int> hilfslinien, List<KoordinatenFreieTage> freieTage)
		{
			g.Clear(Color.White);
			foreach (ZeichenObjekt zo in this)
			{
				int y = zo.LocationY - offsetY;
				int h = zo.GetCurrentHeight();
				if (zo.BGBrush != null && h > 0 && y <= heightPane && y + h >= 0)
					g.FillRectangle(zo.BGBrush, 0, y, widthPane, h);
			}
			if (freieTage != null)
				foreach (KoordinatenFreieTage ft in freieTage)
					g.FillRectangle(brushFreieTage, ft.StartX - offsetX, 0, ft.EndeX - ft.StartX, heightPane);
			if (hilfslinien != null)
				foreach (int x in hilfslinien)
					g.DrawLine(penHilfslinie, x - offsetX, 0, x - offsetX, heightPane);
		}

		/// <summary>The row at y (on all rows), or null.</summary>
		public ZeichenObjekt GetZeichenObjekt(int y)
		{
			foreach (ZeichenObjekt zo in this)
				if (y >= zo.LocationY && y < zo.LocationY + zo.GetCurrentHeight())
					return zo;
			return null;
		}

		/// <summary>The label of the row at y, or null.</summary>
		public ÜbersichtObjekt GetÜbersichtObjekt(int y)
		{
			ZeichenObjekt zo = GetZeichenObjekt(y);
			return zo == null ? null : zo.ÜbersichtObjekt;
		}

		/// <summary>The assignment drawn at (x, y) on the whole drawing, or null.</summary>
		public LEFzuordnung GetLEFzuordnung(int x, int y)
		{
			ZeichenObjekt zo = GetZeichenObjekt(y);
			return zo == null ? null : zo.GetLEFzuordnung(x, y);
		}

		/// <summary>The rows' instance of the assignment (same ID, or the same object) and its row.</summary>
		public LEFzuordnung GetLEFzuordnung(LEFzuordnung lefz, out ZeichenObjekt zeichenObjekt)
		{
			zeichenObjekt = null;
			if (lefz == null)
				return null;
			foreach (ZeichenObjekt zo in this)
				foreach (LEFzuordnung z in zo.Zuordnungen)
					if (object.ReferenceEquals(z, lefz) || (lefz.ID > 0 && z.ID == lefz.ID))
					{
						zeichenObjekt = zo;
						return z;
					}
			return null;
		}

		/// <summary>The first assignment a warning names (its operation on its machine or area) and its row.</summary>
		public LEFzuordnung GetLEFzuordnung(LEFagMeldung meldung, out ZeichenObjekt zeichenObjekt)
		{
			zeichenObjekt = null;
			if (meldung == null)
				return null;
			foreach (ZeichenObjekt zo in this)
				foreach (LEFzuordnung z in zo.Zuordnungen)
					if ((meldung.FapAgID > 0 ? z.FapAgID == meldung.FapAgID : z.WaWiAngebotPositionID == meldung.BelegPosID)
						&& (meldung.LefMaschineID == 0 || z.LefMaschineID == meldung.LefMaschineID)
						&& (meldung.LefAblageID == 0 || z.LefAblageID == meldung.LefAblageID))
					{
						zeichenObjekt = zo;
						return z;
					}
			return null;
		}

		/// <summary>
		/// The middle of the left (links) or right end of the assignment's bar, kept within 0 and
		/// grenze; the bar's own instance in the rows is taken where there is one.
		/// </summary>
		public Point GetPoint(LEFzuordnung lefz, bool links, int grenze, bool vorgänger, ZeichenPanel panel)
		{
			ZeichenObjekt zo;
			LEFzuordnung z = GetLEFzuordnung(lefz, out zo) ?? lefz;
			if (z == null)
				return Point.Empty;
			int x = links ? (panel == null ? z.DrawCoordLeft : panel.UTC2Offset(z.StartZeitUTC)) : (panel == null ? z.DrawCoordRight : panel.UTC2Offset(z.EndeZeitUTC));
			x = Math.Max(0, Math.Min(grenze, x));
			return new Point(x, (z.DrawCoordTop + z.DrawCoordBottom) / 2);
		}

		/// <summary>The IDs of the machines shown.</summary>
		public int[] GetLefMaschinenIDs()
		{
			List<int> ids = new List<int>();
			foreach (ZeichenObjekt zo in this)
				if (zo is MaschinenObjekt && ((MaschinenObjekt)zo).LEFMaschine != null)
					ids.Add(((MaschinenObjekt)zo).LEFMaschine.ID);
			return ids.ToArray();
		}

		/// <summary>Warnings that concern several rows together (none are kept across rows).</summary>
		public List<LEFagMeldung> GetKonflikte(System.Windows.Forms.Form form)
		{
			return new List<LEFagMeldung>();
		}

		/// <summary>
		/// Moves the dragged row (machine or area) to the place of the target row of the same kind
		/// and stores the new order of positions; false when nothing moved.
		/// </summary>
		public bool Tauschen(ÜbersichtObjekt quelle, ÜbersichtObjekt ziel)
		{
			if (quelle == null || ziel == null || object.ReferenceEquals(quelle, ziel) || quelle.ZeichenObjekt.GetType() != ziel.ZeichenObjekt.GetType())
				return false;
			if (quelle.ZeichenObjekt is AblageObjekt && ((AblageObjekt)quelle.ZeichenObjekt).LEFablageTyp != ((AblageObjekt)ziel.ZeichenObjekt).LEFablageTyp)
				return false;
			int zielIndex = IndexOf(ziel.ZeichenObjekt);
			Remove(quelle.ZeichenObjekt);
			Insert(zielIndex, quelle.ZeichenObjekt);

			int position = 1;
			foreach (ZeichenObjekt zo in this)
			{
				if (zo is MaschinenObjekt && quelle.ZeichenObjekt is MaschinenObjekt)
				{
					((MaschinenObjekt)zo).LEFMaschine.Position = position++;
					((MaschinenObjekt)zo).LEFMaschine.Save();
				}
				else if (zo is AblageObjekt && quelle.ZeichenObjekt is AblageObjekt)
				{
					((AblageObjekt)zo).LEFablage.Position = position++;
					((AblageObjekt)zo).LEFablage.Save();
				}
			}
			BerechneHöhe(quelle.ZeichenObjekt.IstBreit);
			return true;
		}

		/// <summary>Lays the assignment's row out again after its times or place changed.</summary>
		public void AktualisiereSortierung(LEFzuordnung lefz)
		{
			ZeichenObjekt zo;
			if (GetLEFzuordnung(lefz, out zo) != null)
				zo.AktualisiereLefZuordnung(lefz);
		}

		/// <summary>
		/// Computes the workers the machines' assignments need over time again; true when the
		/// overview row's height changed with it.
		/// </summary>
		public bool AktualisiereArbeitsübersicht(ZeichenPanel panel)
		{
			if (arbeitskraftübersichtObjekt == null)
				return false;
			int alt = arbeitskraftübersichtObjekt.GetCurrentHeight();
			arbeitskraftübersichtObjekt.AkvhPlan = PlanWerte(panel);
			return arbeitskraftübersichtObjekt.GetHeight(arbeitskraftübersichtObjekt.IstBreit) != alt;
		}

		/// <summary>The workers needed by all machines' assignments, over the time they span.</summary>
		private ArbeitskraftVerfügbarkeitHelper PlanWerte(ZeichenPanel panel)
		{
			List<LEFzuordnung> alle = new List<LEFzuordnung>();
			DateTime von = DateTime.MaxValue, bis = DateTime.MinValue;
			foreach (ZeichenObjekt zo in this)
			{
				if (!(zo is MaschinenObjekt))
					continue;
				foreach (LEFzuordnung z in zo.Zuordnungen)
				{
					alle.Add(z);
					if (z.StartZeitUTC < von) von = z.StartZeitUTC;
					if (z.EndeZeitUTC > bis) bis = z.EndeZeitUTC;
				}
			}
			if (alle.Count == 0)
				return new ArbeitskraftVerfügbarkeitHelper();
			return ArbeitskraftVerfügbarkeitHelper.GetIstWerte(alle, von.ToLocalTime(), bis.ToLocalTime());
		}

		public void Dispose()
		{
			foreach (ZeichenObjekt zo in this)
				zo.Dispose();
			Clear();
			arbeitskraftübersichtObjekt = null;
			height = 0;
		}
	}
}
