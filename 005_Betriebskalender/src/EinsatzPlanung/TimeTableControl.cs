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

		/// <summary>Fills the day view with the resources and their shifts.</summary>
		public void TagAusfuellung(ArrayList einsatzObj, ArrayList hilfsObj, DateTime datum)
		{
			AktDate = datum;
			TagHeadAusfuellung(datum);
			lvTag.Items.Clear();
			foreach (EinsatzplanungObj obj in einsatzObj)
			{
				ListViewItem item = new ListViewItem(new string[] { obj.Bezeichnung, obj.SchichtBezeichnung });
				item.BackColor = obj.Color;
				item.Tag = obj;
				lvTag.Items.Add(item);
			}
		}
	}
}
