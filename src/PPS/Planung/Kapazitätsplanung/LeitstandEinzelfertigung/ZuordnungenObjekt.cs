using System;
using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// A row of the drawing panel that holds assignments (a machine or a placement area): its
	/// assignments are laid out as bars in sub-rows (an assignment goes into the first sub-row
	/// where it overlaps none), placed by the panel's time scale; assignments can be dropped on
	/// it and dragged off it.
	/// </summary>
	public abstract class ZuordnungenObjekt : ZeichenObjekt
	{
		private const int ZeilenhöheBreit = 20;
		private const int ZeilenhöheSchmal = 12;
		private static readonly Font font = new Font("Arial", 8);
		protected readonly List<LEFzuordnung> zuordnungen = new List<LEFzuordnung>();
		private int locationY;

		protected ZuordnungenObjekt(string bezeichnung, string bezeichnung2, Color bgColor, ZeichenPanel panel)
		{
			this.BGBrush = new SolidBrush(bgColor);
			this.panel = panel;
			this.übersichtObjekt = new ÜbersichtObjekt(bezeichnung, bezeichnung2, new Font("Arial", 9, FontStyle.Bold), font, Brushes.Black, this);
		}

		public override List<LEFzuordnung> Zuordnungen { get { return zuordnungen; } }

		public override List<LEFagMeldung> Meldungen { get { return new List<LEFagMeldung>(); } }

		public override int LocationY
		{
			get { return locationY; }
			set { locationY = value; Anordnen(); }
		}

		public override bool IstBreit { get { return istBreit; } }

		private int Zeilenhöhe { get { return istBreit ? ZeilenhöheBreit : ZeilenhöheSchmal; } }

		public override int GetHeight(bool breit)
		{
			istBreit = breit;
			Anordnen();
			return height = Math.Max(1, zeilen) * Zeilenhöhe + 2;
		}

		/// <summary>Puts the assignments into sub-rows (by start) and sets their drawing coordinates.</summary>
		protected void Anordnen()
		{
			zuordnungen.Sort((a, b) => a.StartZeitUTC.CompareTo(b.StartZeitUTC));
			List<DateTime> zeilenEnde = new List<DateTime>();
			foreach (LEFzuordnung lefz in zuordnungen)
			{
				int ebene = zeilenEnde.FindIndex(ende => ende <= lefz.StartZeitUTC);
				if (ebene < 0)
				{
					ebene = zeilenEnde.Count;
					zeilenEnde.Add(lefz.EndeZeitUTC);
				}
				else
				{
					zeilenEnde[ebene] = lefz.EndeZeitUTC;
				}
				lefz.DrawLevel = ebene;
				if (panel != null)
				{
					lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
					lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
				}
				lefz.DrawCoordTop = locationY + 1 + ebene * Zeilenhöhe;
				lefz.DrawCoordBottom = lefz.DrawCoordTop + Zeilenhöhe - 2;
			}
			zeilen = Math.Max(1, zeilenEnde.Count);
		}

		public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
		{
			int y = locationY - offsetY;
			if (y > heightDrawPane || y + height < 0)
				return;
			foreach (LEFzuordnung lefz in zuordnungen)
			{
				if (lefz.DrawCoordRight - offsetX < 0 || lefz.DrawCoordLeft - offsetX > widthDrawPane)
					continue;
				lefz.Draw(gDraw, offsetX, offsetY, false);
			}
			gDraw.DrawLine(penGray, 0, y + height - 1, widthDrawPane, y + height - 1);
		}

		public override LEFzuordnung GetLEFzuordnung(int x, int y)
		{
			foreach (LEFzuordnung lefz in zuordnungen)
				if (x >= lefz.DrawCoordLeft && x <= lefz.DrawCoordRight && y >= lefz.DrawCoordTop && y <= lefz.DrawCoordBottom)
					return lefz;
			return null;
		}

		public override void InsertZuordnung(LEFzuordnung lefz)
		{
			if (!zuordnungen.Contains(lefz))
				zuordnungen.Add(lefz);
			Anordnen();
		}

		public override void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz)
		{
			zuordnungen.Remove(lefz);
			Anordnen();
		}

		public override void AktualisiereLefZuordnung(LEFzuordnung lefz)
		{
			Anordnen();
		}

		public override void AktualisiereNachbarObjekte(List<LEFzuordnung> nachbarObjekte)
		{
			Anordnen();
		}

		/// <summary>The row's assignments of the same order (or the same document line) as lefz, lefz itself excluded.</summary>
		public override List<LEFzuordnung> GetVerwandteZuordnungen(LEFzuordnung lefz)
		{
			List<LEFzuordnung> liste = new List<LEFzuordnung>();
			if (lefz == null)
				return liste;
			foreach (LEFzuordnung z in zuordnungen)
				if (!object.ReferenceEquals(z, lefz) && ((lefz.FertigungsauftragID > 0 && z.FertigungsauftragID == lefz.FertigungsauftragID)
					|| (lefz.FertigungsauftragID == 0 && lefz.WaWiAngebotPositionID > 0 && z.WaWiAngebotPositionID == lefz.WaWiAngebotPositionID)))
					liste.Add(z);
			return liste;
		}

		/// <summary>
		/// Places the dragged assignments on this row: the first starts (vorwärts) or ends at the
		/// dropped time, the others keep their distance to it; each is saved, taken off its former
		/// row and laid out here.
		/// </summary>
		public override List<LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item, int x, int y, int offsetX, int offsetY, int widthDrawPane,
			int heightDrawPane, int maxOffsetX, bool vorwärts, out bool exception)
		{
			exception = false;
			if (item == null || item.LEFzuordnungen == null || item.LEFzuordnungen.Count == 0 || panel == null)
				return null;
			DateTime zielUTC = panel.Offset2UTC(offsetX + x);
			LEFzuordnung erste = item.LEFzuordnungen[0];
			TimeSpan verschiebung = vorwärts ? zielUTC - erste.StartZeitUTC : zielUTC - erste.EndeZeitUTC;
			List<LEFzuordnung> liste = new List<LEFzuordnung>();
			foreach (LEFzuordnung lefz in item.LEFzuordnungen)
			{
				try
				{
					if (item.Source != null && !object.ReferenceEquals(item.Source, this))
						item.Source.Remove(item, lefz);
					lefz.SetZeichenObjekt(this);
					lefz.SetStartZeitUTC(lefz.StartZeitUTC + verschiebung, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
					lefz.Save();
					InsertZuordnung(lefz);
					liste.Add(lefz);
				}
				catch (Exception)
				{
					exception = true;
				}
			}
			Anordnen();
			return liste;
		}

		/// <summary>The text shown when the mouse rests on the row at (x, y) (whole time line): the assignment there, if any.</summary>
		public string GetToolTip(int x, int y)
		{
			LEFzuordnung lefz = GetLEFzuordnung(x, y);
			if (lefz == null)
				return übersichtObjekt.Bezeichnung;
			return lefz.Bezeichnung + "\r\n" + lefz.StartZeitUTC.ToLocalTime().ToString("g") + " - " + lefz.EndeZeitUTC.ToLocalTime().ToString("g");
		}
	}
}
