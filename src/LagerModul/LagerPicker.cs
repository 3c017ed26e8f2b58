/*
 * Lets the user pick a storage area from a drop-down and, when a place combo is attached, a place
 * inside that area. Setting LagerBereich or Lagerplatz refills both lists through Anzeigen and
 * PlätzeFüllen. The füllen flag stops the two SelectedIndexChanged handlers from treating those
 * changes made in code as user choices. A real user choice updates the fields and raises
 * OnContentChanged. The area list reads every lagerbereich row through User.Current and keeps only
 * those whose type passes the ZulässigeLagerTypen filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace LagerModul
{
	/// <summary>Chooses a storage area (and with it a place): a list of the areas of the allowed kinds;
	/// a place combo handed in lists the places of the chosen area. The number field and search
	/// button of the picker base are not shown.</summary>
	public class LagerPicker : BasePicker
	{
		private readonly FenvitoComboBox cobBereich = new FenvitoComboBox();
		private FenvitoComboBox lagerplatzCombo;
		private readonly List<LagerTyp> zulässigeLagerTypen = new List<LagerTyp>();
		private LagerBereich lagerBereich;
		private LagerPlatz lagerplatz;
		/// <summary>
		/// True while the lists are refilled in code; both selection handlers return early then, so
		/// a selection made while filling raises no content change.
		/// </summary>
		private bool füllen;

		public LagerPicker() : base(false)
		{
			tbNummer.Visible = false;
			buSuchen.Visible = false;
			cobBereich.DropDownStyle = ComboBoxStyle.DropDownList;
			cobBereich.Dock = DockStyle.Fill;
			cobBereich.SelectedIndexChanged += new EventHandler(cobBereich_SelectedIndexChanged);
			Controls.Add(cobBereich);
			// The picker is as tall as the single combo that fills it.
			Height = cobBereich.Height;
		}

		/// <summary>The article the stock is chosen for.</summary>
		public ArtikelModul.Artikel Artikel { get; set; }

		/// <summary>Whether the choice is made for a stocktaking.</summary>
		public bool LagerAuswahlAusInventur { get; set; }

		/// <summary>Kinds of areas offered; empty: all.</summary>
		public List<LagerTyp> ZulässigeLagerTypen { get { return zulässigeLagerTypen; } }

		public override bool Protected
		{
			get { return base.Protected; }
			// Protecting the picker also disables the area combo, so the area cannot be changed.
			set { base.Protected = value; cobBereich.Protected = value; cobBereich.Enabled = !value; }
		}

		/// <summary>The combo listing the places of the chosen area.</summary>
		public FenvitoComboBox LagerplatzCombo
		{
			get { return lagerplatzCombo; }
			set
			{
				// Unhooks the handler from the previous combo so that combo no longer drives this
				// picker, then fills the new one at once.
				if (lagerplatzCombo != null)
					lagerplatzCombo.SelectedIndexChanged -= new EventHandler(cobPlatz_SelectedIndexChanged);
				lagerplatzCombo = value;
				if (lagerplatzCombo != null)
					lagerplatzCombo.SelectedIndexChanged += new EventHandler(cobPlatz_SelectedIndexChanged);
				PlätzeFüllen();
			}
		}

		/// <summary>The chosen area; setting it chooses the area's default place.</summary>
		public LagerBereich LagerBereich
		{
			get { return lagerBereich; }
			set
			{
				lagerBereich = value;
				lagerplatz = value == null ? null : value.DefaultLagerPlatz;
				Anzeigen();
			}
		}

		/// <summary>The chosen place; setting it chooses its area.</summary>
		public LagerPlatz Lagerplatz
		{
			get { return lagerplatz; }
			set
			{
				lagerplatz = value;
				// The area always follows the place, so the two fields never disagree; Anzeigen
				// then selects both.
				lagerBereich = value == null ? null : value.LagerBereich;
				Anzeigen();
			}
		}

		private void Anzeigen()
		{
			// Set before clearing, because Items.Clear and the selections below raise
			// SelectedIndexChanged.
			füllen = true;
			try
			{
				cobBereich.Items.Clear();
				User user = User.Current;
				// Without a current user or connection the area list stays empty and nothing is
				// selected.
				if (user != null && user.Datenbankverbindung != null)
				{
					using (DataReaderEx rd = user.Datenbankverbindung.getResultReaderEx("SELECT LagerbereichID, eTyp FROM lagerbereich ORDER BY aBez"))
					{
						List<int> ids = new List<int>();
						while (rd.Read())
						{
							// When GetByID gives null, the area counts as Normal, so it passes any
							// filter that contains Normal.
							LagerTyp typ = LagerTyp.GetByID(rd.GetNullsafeInt("eTyp")) ?? LagerTyp.Normal;
							if (zulässigeLagerTypen.Count == 0 || zulässigeLagerTypen.Contains(typ))
								ids.Add(rd.GetNullsafeInt("LagerbereichID"));
						}
						rd.Close();
						// The areas are created only after the reader has been closed.
						foreach (int id in ids)
							cobBereich.Items.Add(new BereichEintrag(new LagerBereich(user, id)));
					}
				}
				// Matches by ID because the list holds newly built LagerBereich objects, not the
				// one that was set; if nothing matches, no area is selected.
				foreach (BereichEintrag eintrag in cobBereich.Items)
					if (lagerBereich != null && eintrag.Bereich.ID == lagerBereich.ID)
						cobBereich.SelectedItem = eintrag;
				PlätzeFüllen();
			}
			finally
			{
				// Clears the flag even when a query throws.
				füllen = false;
			}
		}

		/// <summary>
		/// Lists the places of the current area ordered by aNummer and selects the one whose ID
		/// equals lagerplatz; without an attached combo it does nothing.
		/// </summary>
		private void PlätzeFüllen()
		{
			if (lagerplatzCombo == null)
				return;
			// Saves and restores the flag because Anzeigen and the area handler call this while
			// the flag is already set, and it must not be cleared early.
			bool warFüllen = füllen;
			füllen = true;
			lagerplatzCombo.Items.Clear();
			if (lagerBereich != null)
			{
				List<int> ids = new List<int>();
				using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LagerplatzID FROM lagerplatz WHERE LagerbereichID=@id ORDER BY aNummer", new Parameter("id", lagerBereich.ID)))
				{
					while (rd.Read())
						ids.Add(rd.GetNullsafeInt("LagerplatzID"));
				}
				// Places are built after the reader is disposed, since each LagerPlatz runs its
				// own query on the connection.
				foreach (int id in ids)
				{
					LagerPlatz lp = LagerManager.GetLagerPlatz(User.Current, id);
					lagerplatzCombo.Items.Add(lp);
					// If the current place is not in this area, no place stays selected.
					if (lagerplatz != null && lagerplatz.ID == id)
						lagerplatzCombo.SelectedItem = lp;
				}
			}
			füllen = warFüllen;
		}

		/// <summary>
		/// A user's area choice replaces the place with the area's default place, refills the place
		/// list and only then reports the change.
		/// </summary>
		private void cobBereich_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (füllen)
				return;
			BereichEintrag eintrag = cobBereich.SelectedItem as BereichEintrag;
			lagerBereich = eintrag == null ? null : eintrag.Bereich;
			lagerplatz = lagerBereich == null ? null : lagerBereich.DefaultLagerPlatz;
			füllen = true;
			PlätzeFüllen();
			füllen = false;
			OnContentChanged();
		}

		private void cobPlatz_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (füllen)
				return;
			// A null selection clears the place but leaves the area as it is.
			lagerplatz = lagerplatzCombo.SelectedItem as LagerPlatz;
			OnContentChanged();
		}

		/// <summary>
		/// Wraps an area for the combo so that the list shows its Bezeichnung.
		/// </summary>
		private class BereichEintrag
		{
			public readonly LagerBereich Bereich;

			public BereichEintrag(LagerBereich bereich)
			{
				Bereich = bereich;
			}

			public override string ToString()
			{
				return Bereich.Bezeichnung;
			}
		}
	}
}
