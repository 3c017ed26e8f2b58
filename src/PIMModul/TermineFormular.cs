using System;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace PIMModul
{
	/// <summary>
	/// The user's calendar: a month to pick a day from and the appointments of that day; an
	/// appointment is opened, or a new one recorded, in the appointment dialog.
	/// </summary>
	public class TermineFormular : FenvitoBaseForm
	{
		private readonly User user;
		private readonly MonthCalendar kalender = new MonthCalendar();
		private readonly FenvitoListView lvTermine = new FenvitoListView();

		public TermineFormular(User user) : base(user, LizenzTyp.WaWi)
		{
			this.user = user;
			Text = Sprachtools.Translate("Termine");
			kalender.Dock = DockStyle.Left;
			kalender.MaxSelectionCount = 1;
			kalender.DateSelected += delegate { TagLaden(); };
			lvTermine.Dock = DockStyle.Fill;
			lvTermine.View = View.Details;
			lvTermine.FullRowSelect = true;
			lvTermine.Columns.Add(Sprachtools.Translate("Uhrzeit"), 120);
			lvTermine.Columns.Add(Sprachtools.Translate("Betreff"), 300);
			lvTermine.ItemActivate += delegate { Öffnen(); };
			Controls.Add(lvTermine);
			Controls.Add(kalender);
			TagLaden();
		}

		/// <summary>Lists the user's appointments of the chosen day.</summary>
		private void TagLaden()
		{
			lvTermine.Items.Clear();
			foreach (Termin t in new Tageseinträge(user, kalender.SelectionStart, false).TListe)
			{
				ListViewItem item = new ListViewItem(new[] {
					t.OhneUhrzeit ? TerminEinstellung.OhneUhrzeitString : t.TerminBeginn.ToShortTimeString() + " - " + t.TerminEnde.ToShortTimeString(), t.Betreff });
				item.Tag = t.ID;
				lvTermine.Items.Add(item);
			}
		}

		private void Öffnen()
		{
			if (lvTermine.SelectedItems.Count == 0)
				return;
			using (TerminDialog dlg = new TerminDialog(new Termin(user, (int)lvTermine.SelectedItems[0].Tag)))
				dlg.ShowDialog(this);
			TagLaden();
		}

		/// <summary>Records a new appointment on the chosen day.</summary>
		protected override void Neu()
		{
			Termin t = new Termin(user);
			t.TerminBeginn = kalender.SelectionStart.Date;
			t.TerminEnde = kalender.SelectionStart.Date;
			using (TerminDialog dlg = new TerminDialog(t))
				if (dlg.ShowDialog(this) != DialogResult.OK && t.IsNew)
					t.Delete();
			TagLaden();
		}
	}
}
