using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Betriebskalender.EinsatzPlanung
{
	/// <summary>
	/// The deployment plan's display: one line per resource (EinsatzplanungObj) for the shown day,
	/// with the shift of that day, and the heads of day, calendar week and month.
	/// </summary>
	public class TimeTableControl : UserControl
	{
		private readonly Label lbKopf = new Label();
		private readonly ListView lvTag = new ListView();

		public TimeTableControl()
		{
			lbKopf.Dock = DockStyle.Top;
			lvTag.Dock = DockStyle.Fill;
			lvTag.View = View.Details;
			lvTag.FullRowSelect = true;
			lvTag.Columns.Add("Bezeichnung", 200);
			lvTag.Columns.Add("Schicht", 120);
			lvTag.ContextMenu = new ContextMenu();
			Controls.Add(lvTag);
			Controls.Add(lbKopf);
		}

		/// <summary>The day shown.</summary>
		public DateTime AktDate { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList ArrEinsatzObj { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList ArrEinsatzHilfsObj { get; set; }

		/// <summary>The day view.</summary>
		public ListView LVTag
		{
			get { return lvTag; }
		}

		/// <summary>The colour of the entry under the selection, or Color.Empty.</summary>
		public Color PointColor
		{
			get
			{
				if (lvTag.SelectedItems.Count == 0 || !(lvTag.SelectedItems[0].Tag is EinsatzplanungObj))
					return Color.Empty;
				return ((EinsatzplanungObj)lvTag.SelectedItems[0].Tag).Color;
			}
		}

		public void TagHeadAusfuellung(DateTime datum)
		{
			lbKopf.Text = datum.ToString("D");
		}

		public void KWHeadAusfuellung(DateTime datum)
		{
			lbKopf.Tag = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(datum, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
		}

		public void MonatHeadAusfuellung(DateTime datum)
		{
		}

		/// <summary>
		/// Fills the day view with the resources and their shifts: einsatzObj holds for each resource
		/// the rows of its shift models (EinsatzplanungObj, one a model week and weekday), and the row
		/// of the shown day gives its line the shift (none on a day off).
		/// </summary>
		public void TagAusfuellung(ArrayList einsatzObj, ArrayList hilfsObj, DateTime datum)
		{
			AktDate = datum;
			TagHeadAusfuellung(datum);
			lvTag.Items.Clear();
			foreach (ArrayList zeilen in einsatzObj)
			{
				if (zeilen.Count == 0)
					continue;
				EinsatzplanungObj schicht = Schicht(zeilen, datum.Date);
				EinsatzplanungObj obj = schicht ?? (EinsatzplanungObj)zeilen[0];
				ListViewItem item = new ListViewItem(new string[] { obj.Bezeichnung, schicht == null ? "" : schicht.SchichtBezeichnung });
				item.BackColor = obj.Color;
				item.Tag = obj;
				lvTag.Items.Add(item);
			}
		}

		/// <summary>
		/// The row worked on the day: of the model assigned then, the row of the day's weekday (1 is
		/// Monday) in the model week the day falls in, counted in weeks from the assignment's first
		/// day, which lies in the model week of the first shift (as EinsatzplanungListe finds it).
		/// </summary>
		private static EinsatzplanungObj Schicht(ArrayList zeilen, DateTime tag)
		{
			Func<DateTime, DateTime> montag = d => d.Date.AddDays(-(((int)d.DayOfWeek + 6) % 7));
			foreach (EinsatzplanungObj z in zeilen)
			{
				if (z.AbDatum.Date > tag || z.BisDatum != null && z.BisDatum.Date < tag)
					continue;
				int start = 1;
				foreach (EinsatzplanungObj s in zeilen)
					if (s.SchichtModellHistorySetID == z.SchichtModellHistorySetID && s.SchichtID == s.BeginWithSchichtID)
					{
						start = s.WoNummer;
						break;
					}
				int wochen = (int)((montag(tag) - montag(z.AbDatum)).TotalDays / 7);
				if (z.WoNummer == (start - 1 + wochen) % Math.Max(1, z.WoAnzahl) + 1 && z.WoTag == ((int)tag.DayOfWeek + 6) % 7 + 1)
					return z;
			}
			return null;
		}
	}
}
