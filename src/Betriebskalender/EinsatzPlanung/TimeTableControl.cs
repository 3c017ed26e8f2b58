using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Betriebskalender.EinsatzPlanung
{
	/// <summary>
	/// The deployment plan's display: the heads of day (a date field the user moves the plan to
	/// another day with), calendar week and month, and one line per resource (EinsatzplanungObj)
	/// for the shown day, with the shift and the absence mark of that day.
	/// </summary>
	public class TimeTableControl : UserControl
	{
		private readonly DateTimePicker dtpTag = new DateTimePicker();
		private readonly Label lbKW = new Label();
		private readonly Label lbMonat = new Label();
		private readonly ListView lvTag = new ListView();

		public TimeTableControl()
		{
			Panel kopf = new Panel();
			kopf.Dock = DockStyle.Top;
			kopf.Height = 24;
			dtpTag.Format = DateTimePickerFormat.Long;
			dtpTag.Dock = DockStyle.Left;
			dtpTag.Width = 250;
			// A day picked by the user shows that day from the lists the window handed over.
			dtpTag.ValueChanged += delegate
			{
				if (dtpTag.Value.Date != AktDate.Date)
					TagAusfuellung(ArrEinsatzObj, ArrEinsatzHilfsObj, dtpTag.Value.Date);
			};
			lbKW.Dock = DockStyle.Left;
			lbKW.TextAlign = ContentAlignment.MiddleCenter;
			lbMonat.Dock = DockStyle.Fill;
			lbMonat.TextAlign = ContentAlignment.MiddleLeft;
			kopf.Controls.Add(lbMonat);
			kopf.Controls.Add(lbKW);
			kopf.Controls.Add(dtpTag);
			lvTag.Dock = DockStyle.Fill;
			lvTag.View = View.Details;
			lvTag.FullRowSelect = true;
			lvTag.Columns.Add("Bezeichnung", 200);
			lvTag.Columns.Add("Schicht", 120);
			lvTag.Columns.Add("Abwesenheit", 150);
			lvTag.ContextMenu = new ContextMenu();
			Controls.Add(lvTag);
			Controls.Add(kopf);
		}

		/// <summary>The day shown.</summary>
		public DateTime AktDate { get; set; }

		/// <summary>The resources' shift rows (one list a resource), as the window hands them over.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList ArrEinsatzObj { get; set; } = new ArrayList();

		/// <summary>The resources' helper rows (EinsatzHilfsObj: entry, exit, absences), one a resource with shift rows.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList ArrEinsatzHilfsObj { get; set; } = new ArrayList();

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
			dtpTag.Value = datum;
		}

		public void KWHeadAusfuellung(DateTime datum)
		{
			lbKW.Text = Sprachtools.Translate("KW {0}", CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(datum, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday));
		}

		public void MonatHeadAusfuellung(DateTime datum)
		{
			lbMonat.Text = datum.ToString("MMMM yyyy");
		}

		/// <summary>
		/// Shows the day: its heads, and the resources with their shifts: einsatzObj holds for each
		/// resource the rows of its shift models (EinsatzplanungObj, one a model week and weekday), and
		/// the row of the day gives its line the shift (none on a day off); hilfsObj holds one helper
		/// row a resource with rows, in their order, which gives the line its absence mark.
		/// </summary>
		public void TagAusfuellung(ArrayList einsatzObj, ArrayList hilfsObj, DateTime datum)
		{
			AktDate = datum;
			TagHeadAusfuellung(datum);
			KWHeadAusfuellung(datum);
			MonatHeadAusfuellung(datum);
			lvTag.Items.Clear();
			int nr = 0;
			foreach (ArrayList zeilen in einsatzObj)
			{
				if (zeilen.Count == 0)
					continue;
				EinsatzplanungObj schicht = Schicht(zeilen, datum.Date);
				EinsatzplanungObj obj = schicht ?? (EinsatzplanungObj)zeilen[0];
				ListViewItem item = new ListViewItem(new string[] { obj.Bezeichnung, schicht == null ? "" : schicht.SchichtBezeichnung,
					Abwesenheit((EinsatzHilfsObj)hilfsObj[nr++], datum.Date) });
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

		/// <summary>
		/// The day's mark from the resource's helper row: "nicht beschäftigt" before its entry or
		/// after its exit, else the kind of an absence that takes in the day, else none.
		/// </summary>
		private static string Abwesenheit(EinsatzHilfsObj hilfe, DateTime tag)
		{
			if (hilfe.RessEintrittsdatum > tag || hilfe.RessAustrittsdatum < tag)
				return Sprachtools.Translate("nicht beschäftigt");
			foreach (AbwesenheitObj abwesenheit in hilfe.ArrAbwesenheit)
				if (abwesenheit.AbwesenheitVon < tag.AddDays(1) && !(abwesenheit.AbwesenheitBis < tag))
					return abwesenheit.AbwesenheitArt.Bezeichnung_Translate;
			return "";
		}
	}
}
