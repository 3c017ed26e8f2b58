using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito.Customizing
{
	/// <summary>
	/// The mask the Customizing windows share: the search panel of the records on the left, an
	/// input field per public text or flag field of the record on the right. New inserts the row
	/// at once, Speichern writes the fields, Verwerfen drops a new row, Löschen deletes.
	/// </summary>
	public abstract class CustomizingMaske : FenvitoBaseForm
	{
		private SuchPanel suche;
		private Panel maske;
		private Dictionary<FieldInfo, Control> felder;
		private ILockableDatensatz datensatz;

		protected CustomizingMaske(User user, SuchPanel suche, string titel, params string[] feldnamen) : base(user, LizenzTyp.Customizing, "4D")
		{
			MaskeAufbauen(suche, titel, feldnamen);
		}

		/// <summary>
		/// The mask after the licence check: the search panel, a field per record field (marking the
		/// record changed in edit mode); picking a row asks to save the changed record first.
		/// </summary>
		private void MaskeAufbauen(SuchPanel suche, string titel, string[] feldnamen)
		{
			this.suche = suche;
			maske = new Panel();
			felder = new Dictionary<FieldInfo, Control>();
			Text = Fenvito.Globalization.Sprachtools.Translate(titel);
			ClientSize = new System.Drawing.Size(900, 500);
			suche.Dock = DockStyle.Left;
			suche.Width = 520;
			maske.Dock = DockStyle.Fill;
			maske.AutoScroll = true;
			Controls.Add(maske);
			Controls.Add(suche);
			int y = 8;
			foreach (string name in feldnamen)
			{
				FieldInfo fi = DatensatzTyp.GetField(name);
				Label l = new Label();
				l.Text = name.Substring(1);
				l.SetBounds(8, y + 3, 110, 20);
				Control c = fi.FieldType == typeof(bool) ? (Control)new FenvitoCheckBox() : new FenvitoTextBox();
				c.SetBounds(120, y, 240, 20);
				maske.Controls.Add(l);
				maske.Controls.Add(c);
				felder[fi] = c;
				y += 26;
			}
			ChangedHandlerInstallieren(maske);
			InitFenvitoBaseClass(suche, null, true);
			if (suche.ActiveListView != null)
				suche.ActiveListView.SelectedIndexChanged += delegate
				{
					ListView lv = suche.ActiveListView;
					if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int))
						return;
					// Saving searches again, which empties the list: the row picked is taken first.
					int id = (int)lv.SelectedItems[0].Tag;
					if (Speicherabfrage())
						Zeigen(Laden(id));
				};
			Zeigen(null);
		}

		/// <summary>The data class of the records (its public fields are shown).</summary>
		protected abstract System.Type DatensatzTyp { get; }

		protected abstract ILockableDatensatz Laden(int id);

		protected abstract ILockableDatensatz Erstellen();

		protected override IDatensatz Datensatz { get { return datensatz; } }

		/// <summary>Shows the record, out of edit mode.</summary>
		private void Zeigen(ILockableDatensatz ds)
		{
			datensatz = ds;
			Editiermodus(false);
			foreach (KeyValuePair<FieldInfo, Control> f in felder)
			{
				object wert = ds == null ? null : f.Key.GetValue(ds);
				if (f.Value is CheckBox)
					((CheckBox)f.Value).Checked = wert is bool && (bool)wert;
				else
					f.Value.Text = wert == null ? "" : wert.ToString();
				f.Value.Enabled = ds != null;
			}
			UpdateButtons();
		}

		/// <summary>The new record (its row inserted at once) is shown in edit mode, its fields open.</summary>
		protected override void Neu()
		{
			Zeigen(Erstellen());
			Editiermodus(true);
		}

		protected override bool Speichern()
		{
			if (datensatz == null)
				return true;
			foreach (KeyValuePair<FieldInfo, Control> f in felder)
				f.Key.SetValue(datensatz, f.Value is CheckBox ? (object)((CheckBox)f.Value).Checked : f.Value.Text);
			datensatz.SetModified();
			DatensatzTyp.GetMethod("Save").Invoke(datensatz, null);
			suche.SucheBeginnen();
			return true;
		}

		protected override void Verwerfen()
		{
			if (datensatz != null)
				DatensatzTyp.GetMethod("Reject").Invoke(datensatz, null);
			Zeigen(null);
		}

		protected override void Löschen()
		{
			if (datensatz == null)
				return;
			DatensatzTyp.GetMethod("Delete").Invoke(datensatz, null);
			Zeigen(null);
			suche.SucheBeginnen();
		}
	}
}
