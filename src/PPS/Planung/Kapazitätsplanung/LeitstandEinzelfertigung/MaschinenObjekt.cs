using System;
using System.Collections.Generic;
using System.Drawing;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// A machine's row in the control centre's drawing panel: its assignments as bars and, below
	/// them, the machine's time recordings; an assignment dropped on it is placed on that machine
	/// (LEFzuordnung.SetZeichenObjekt).
	/// </summary>
	public class MaschinenObjekt : ZuordnungenObjekt
	{
		private static readonly Color farbeZeiterfassung = Color.FromArgb(0, 160, 0);
		private LEFmaschine lefMaschine;
		private readonly List<LEFmaschZeiterfassung> zeiterfassungen = new List<LEFmaschZeiterfassung>();

		public MaschinenObjekt(LEFmaschine lefMaschine)
			: this(lefMaschine, Color.White, null)
		{
		}

		public MaschinenObjekt(LEFmaschine lefMaschine, Color bgColor, ZeichenPanel panel)
			: base(lefMaschine == null ? "" : lefMaschine.MaschBez, lefMaschine == null ? "" : lefMaschine.MaschNr, bgColor, panel)
		{
			this.lefMaschine = lefMaschine;
		}

		public LEFmaschine LEFMaschine { get { return lefMaschine; } }

		/// <summary>The machine's time recordings shown in the row.</summary>
		public List<LEFmaschZeiterfassung> Zeiterfassungen { get { return zeiterfassungen; } }

		public override int GetHeight(bool breit)
		{
			int h = base.GetHeight(breit);
			ZeiterfassungenAnordnen();
			return height = h + (zeiterfassungen.Count > 0 ? 4 : 0);
		}

		/// <summary>Places the time recordings as a thin bar at the row's bottom.</summary>
		private void ZeiterfassungenAnordnen()
		{
			foreach (LEFmaschZeiterfassung ze in zeiterfassungen)
			{
				if (panel != null)
				{
					ze.DrawCoordLeft = panel.UTC2Offset(ze.StartZeitUTC);
					ze.DrawCoordRight = panel.UTC2Offset(ze.Läuft ? DateTime.UtcNow : ze.EndeZeitUTC);
				}
				ze.DrawCoordTop = LocationY + height - 5;
				ze.DrawCoordBottom = ze.DrawCoordTop + 3;
			}
		}

		public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
		{
			base.Draw(gDraw, offsetX, offsetY, widthDrawPane, heightDrawPane, maxOffsetX);
			int y = LocationY - offsetY;
			if (y > heightDrawPane || y + height < 0)
				return;
			ZeiterfassungenAnordnen();
			foreach (LEFmaschZeiterfassung ze in zeiterfassungen)
				ze.Draw(gDraw, offsetX, offsetY, farbeZeiterfassung);
		}

		/// <summary>
		/// The operation position (agFapID) of the time recording at (x, y) on the whole time line,
		/// with its order text and times; 0 when there is none.
		/// </summary>
		public long GetTechPosIndex(int x, int y, out string bezeichnung, out DateTime von, out DateTime bis)
		{
			foreach (LEFmaschZeiterfassung ze in zeiterfassungen)
			{
				if (x >= ze.DrawCoordLeft && x <= ze.DrawCoordRight && y >= ze.DrawCoordTop - 1 && y <= ze.DrawCoordBottom + 1)
				{
					LEFmaschZeiterfassung.LadeFAbezeichnung(ze.FapAgID, out string fa, out string pos, out string ag);
					bezeichnung = fa + " " + pos + " " + ag;
					von = ze.StartZeitUTC;
					bis = ze.EndeZeitUTC;
					return ze.TechPosIndex;
				}
			}
			bezeichnung = "";
			von = DateTime.MinValue;
			bis = DateTime.MinValue;
			return 0;
		}
	}
}
