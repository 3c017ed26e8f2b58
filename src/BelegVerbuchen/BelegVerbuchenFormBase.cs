using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelegeModul;
using Benutzerverwaltung;
using BuchungModul;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace BelegVerbuchen
{
	/// <summary>
	/// The screen that posts the finished documents of one trade area (purchase or sales): the
	/// list of documents (BelegeSuchPanel) restricted to that area. Verbuchen posts the documents
	/// chosen in the list of unposted ones (BelegBuchung); Verrechnen offsets the document chosen
	/// in the list of posted ones against its open items (OPVerrechnungDialog). Both work in the
	/// user's open session of the current period, or in a new one where there is none.
	/// </summary>
	public class BelegVerbuchenFormBase : FenvitoBaseForm
	{
		protected readonly WaWiBereich bereich;
		protected BelegeSuchPanel ucSuchPanel;
		private Sitzung aktSitzung;

		public BelegVerbuchenFormBase(User user, WaWiBereich bereich)
			: base(user, CallaTia.LizenzTyp.RW)
		{
			this.bereich = bereich;
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, null, true);
			ucSuchPanel.GebuchteBelegeListView.ItemActivate += delegate { Verrechnen(); };
		}

		/// <summary>
		/// The document list above its buttons; the window as wide as the list's designer makes it
		/// (its search fields, the date bounds among them, are seen) and high enough for rows of
		/// both lists (it kept a form's default size, widened to the tool bar as it loads).
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new BelegeSuchPanel();
			ucSuchPanel.Bereich = bereich;
			ucSuchPanel.Dock = DockStyle.Fill;
			FlowLayoutPanel leiste = new FlowLayoutPanel();
			leiste.Dock = DockStyle.Bottom;
			leiste.Height = 32;
			leiste.Controls.Add(Knopf("Verbuchen", Verbuchen));
			leiste.Controls.Add(Knopf("Verrechnen", Verrechnen));
			ClientSize = new System.Drawing.Size(1054, 648);
			Controls.Add(ucSuchPanel);
			Controls.Add(leiste);
		}

		private static FenvitoButton Knopf(string text, Action aktion)
		{
			FenvitoButton bu = new FenvitoButton();
			bu.Text = Sprachtools.Translate(text);
			bu.Width = 120;
			bu.Click += delegate { aktion(); };
			return bu;
		}

		/// <summary>Puts the focus into the document list's search field.</summary>
		public void FocusSetzen()
		{
			ucSuchPanel.SuchfeldFokussieren();
		}

		/// <summary>The user's open session of the current period; a new one where there is none.</summary>
		private Sitzung BuchungsSitzung()
		{
			if (aktSitzung == null || !aktSitzung.Aktiv)
				aktSitzung = Sitzung.SitzungAktPeriode() ?? new Sitzung(user);
			return aktSitzung;
		}

		/// <summary>
		/// Posts the documents chosen in the list of unposted ones; the documents that could not be
		/// posted are named with the reason.
		/// </summary>
		private void Verbuchen()
		{
			List<IBeleg> belege = new List<IBeleg>();
			foreach (ListViewItem item in ucSuchPanel.BelegeListView.SelectedItems)
				belege.Add(Belege.BelegLaden(user, Convert.ToInt32(item.Tag)));
			if (belege.Count == 0)
				return;
			try
			{
				BelegBuchung buchung = new BelegBuchung(user);
				buchung.aktSitzung = BuchungsSitzung();
				buchung.VerbuchenBelegListe(belege);
				if (buchung.Fehler != "")
					FenvitoEvents.Notification(buchung.Fehler, Sprachtools.Translate("Achtung"));
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			ucSuchPanel.SucheBeginnen();
		}

		/// <summary>Offsets the document chosen in the list of posted ones against its open items.</summary>
		private void Verrechnen()
		{
			if (ucSuchPanel.GebuchteBelegeListView.SelectedItems.Count == 0)
				return;
			IBeleg beleg = Belege.BelegLaden(user, Convert.ToInt32(ucSuchPanel.GebuchteBelegeListView.SelectedItems[0].Tag));
			using (OPVerrechnungDialog dlg = new OPVerrechnungDialog(user, beleg, BuchungsSitzung()))
				dlg.ShowDialog(this);
			ucSuchPanel.SucheBeginnen();
		}
	}
}
