using System;
using System.Windows.Forms;
using CallaTia;
using Fenvito.Base;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// A licensed mask for one kind of record: the search panel lists the records, the tab control
	/// shows the selected one. The mask creates, loads, saves and deletes its records through the
	/// data class; the subclass loads its tabs (TabLoader) and copies its fields into the record
	/// (DatenÜbernehmen).
	/// </summary>
	public abstract class FenvitoFormular : FenvitoBaseForm
	{
		private FenvitoLockableDatenklasse datensatz;
		private TabLoader tabLoader;
		private TabControl maske;
		/// <summary>The drop-down of the tool bar's "new" button.</summary>
		protected ContextMenu itemMenu = new ContextMenu();

		protected FenvitoFormular(LizenzTyp lzt, string recht) : base(lzt, recht)
		{
		}

		/// <summary>Fills the mask's tabs when they are shown (made when first asked for).</summary>
		protected TabLoader TabLoader
		{
			get
			{
				if (tabLoader == null)
					tabLoader = new TabLoader(delegate { return datensatz != null; });
				return tabLoader;
			}
		}

		/// <summary>The tab control is the mask: its fields mark the record changed in edit mode and are editable only then.</summary>
		protected override void InitFenvitoBaseClass(SuchPanel suchPanel, TabControl tabControl, bool suche)
		{
			base.InitFenvitoBaseClass(suchPanel, tabControl, suche);
			maske = tabControl;
			if (maske != null)
				ChangedHandlerInstallieren(maske);
		}

		protected override IDatensatz Datensatz { get { return datensatz; } }

		protected virtual void UpdateListViewItem(ListViewItem item) { }

		protected virtual FenvitoLockableDatenklasse DatensatzLaden(int id) { return null; }

		protected virtual FenvitoLockableDatenklasse DatensatzErstellen() { return null; }

		protected virtual void AktionenBeiBearbeiten() { }

		protected virtual void AktionenBeiNeu() { }

		/// <summary>Copies the mask's fields into the record.</summary>
		protected virtual void DatenÜbernehmen() { }

		/// <summary>The list's selection changed: the selected record is shown.</summary>
		protected void ActiveListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			FenvitoListView lv = ActiveListView;
			if (lv == null || lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int) || !Speicherabfrage())
				return;
			datensatz = DatensatzLaden((int)lv.SelectedItems[0].Tag);
			Editiermodus(false);
			MaskenLaden();
		}

		/// <summary>Loads the shown record again from the database and shows it.</summary>
		protected void Neuladen()
		{
			if (datensatz == null || datensatz.IsNew)
				return;
			datensatz = DatensatzLaden(datensatz.ID);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			TabLoader.NeuLaden();
		}

		protected override void Neu()
		{
			if (!Speicherabfrage())
				return;
			datensatz = DatensatzErstellen();
			datensatz.SetModified();
			Editiermodus(true);
			MaskenLaden();
			AktionenBeiNeu();
		}

		protected override void Bearbeiten()
		{
			if (datensatz == null)
				return;
			base.Bearbeiten();
			AktionenBeiBearbeiten();
		}

		/// <summary>Saves the record; a record refused as the fields are taken over or saved is reported and stays in the mask.</summary>
		protected override bool Speichern()
		{
			if (datensatz == null)
				return true;
			try
			{
				DatenÜbernehmen();
				datensatz.Save();
			}
			catch (Exception ex) when (ex is FenvitoIllegalOperationException || ex is ArgumentException)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			FenvitoListView lv = ActiveListView;
			if (lv != null)
			{
				ListViewItem item = lv.FindByTag(datensatz.ID);
				bool neu = item == null;
				if (neu)
					item = lv.CreateNewItem(datensatz.ID);
				UpdateListViewItem(item);
				// A new record's row is picked once it is filled, as the list holds it then (a window's update may search anew).
				item = lv.FindByTag(datensatz.ID);
				if (neu && item != null)
					lv.SetSelection(item, true);
			}
			Editiermodus(false);
			return true;
		}

		/// <summary>Drops the changes: a stored record is read again, a new one is dropped.</summary>
		protected override void Verwerfen()
		{
			datensatz = datensatz == null || datensatz.IsNew ? null : DatensatzLaden(datensatz.ID);
			Editiermodus(false);
			MaskenLaden();
		}

		/// <summary>Deletes the shown record and its row of the list.</summary>
		protected override void Löschen()
		{
			if (datensatz == null)
				return;
			if (!datensatz.IsNew)
			{
				datensatz.Delete();
				FenvitoListView lv = ActiveListView;
				ListViewItem item = lv == null ? null : lv.FindByTag(datensatz.ID);
				if (item != null)
					lv.Items.Remove(item);
			}
			datensatz = null;
			Editiermodus(false);
		}
	}
}
