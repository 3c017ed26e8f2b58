using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Customizing;
using Fenvito.Customizing.Controls;
using Fenvito.Customizing.MenuConfig;
using WindowsControlLibrary;
using Xunit;

namespace Fenvito.Tests
{
	public class FenvitoCustomizingTests
	{
		[Fact]
		public void SynapsePflegen()
		{
			User u = Datenbank.User;
			Synapse s = new Synapse(u);
			s.aModul = "Kunden";
			s.aKlasse = "X.Y";
			s.aPfad = "C:\\p";
			s.bEnabled = true;
			s.Save();

			Synapse geladen = new Synapse(u, s.ID);
			Assert.Equal(new[] { "Kunden", "X.Y", "C:\\p" }, new[] { geladen.aModul, geladen.aKlasse, geladen.aPfad });
			Assert.True(geladen.bEnabled);
			// A network path keeps its doubled backslashes when the hook is saved again.
			geladen.aPfad = "\\\\srv\\p";
			geladen.Save();
			geladen.Save();
			Assert.Equal("\\\\srv\\p", new Synapse(u, s.ID).aPfad);

			// A new hook that is dropped takes its placeholder row with it.
			Synapse neu = new Synapse(u);
			neu.Reject();
			Assert.Equal("0", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Synapse WHERE SynapseID=" + neu.ID));
			Assert.Equal("1", u.Datenbankverbindung.gettext("SELECT COUNT(*) FROM Synapse WHERE SynapseID=" + s.ID));
		}

		/// <summary>
		/// The hooks window (licensed) made as its constructor makes it: a hook picked in its list
		/// shows its fields locked, Bearbeiten opens them, and its description changed enables
		/// Speichern; picking another hook asks to save the changed one, Yes stores the new
		/// description, and the other hook is shown unchanged (locked). Neu shows a new hook open.
		/// </summary>
		[Fact]
		public void SynapseImFensterÄndernUndVerlassen()
		{
			User u = Datenbank.User;
			BindingFlags alle = BindingFlags.NonPublic | BindingFlags.Instance;
			Synapse[] synapsen = { new Synapse(u), new Synapse(u) };
			foreach (Synapse s in synapsen)
			{
				s.aBeschreibung = "Alt";
				s.Save();
			}
			using (SynapseForm f = PPSRessourcenTests.Fenster<SynapseForm>())
			{
				SynapseSuchPanel suche = new SynapseSuchPanel();
				typeof(CustomizingMaske).GetMethod("MaskeAufbauen", alle).Invoke(f, new object[] { suche, "Synapsen", new[] { "aModul", "aFormular", "aMethode", "aPfad", "aKlasse", "aBeschreibung", "bEnabled" } });
				f.Show();
				Action<Synapse> wählen = s =>
				{
					suche.SucheBeginnen();
					suche.ActiveListView.SelectedItems.Clear();
					suche.ActiveListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == s.ID).Selected = true;
				};
				TextBoxBase feld = (TextBoxBase)((Dictionary<FieldInfo, Control>)typeof(CustomizingMaske).GetField("felder", alle).GetValue(f)).Single(x => x.Key.Name == "aBeschreibung").Value;
				wählen(synapsen[0]);
				Assert.True(feld.ReadOnly);
				typeof(FenvitoBaseForm).GetMethod("Bearbeiten", alle).Invoke(f, null);
				Assert.False(feld.ReadOnly);
				feld.Text = "Neu";
				ToolBarButton speichern = (ToolBarButton)typeof(FenvitoBaseForm).GetField("buSpeichern", alle).GetValue(f);
				Assert.True(speichern.Enabled);
				FenvitoTests.MitAntwort(m => m.GetType().Name == "MessageBoxForm" && m.DialogResult == DialogResult.None, m => m.DialogResult = DialogResult.Yes, () => wählen(synapsen[1]));
				Assert.False(speichern.Enabled);
				Assert.True(feld.ReadOnly);
				typeof(FenvitoBaseForm).GetMethod("Neu", alle).Invoke(f, null);
				Assert.False(feld.ReadOnly);
			}
			Assert.Equal("Neu", new Synapse(u, synapsen[0].ID).aBeschreibung);
		}

		[Fact]
		public void DynamischeMenüpunkteImHauptmenü()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM DynMenu;", Datenbank.Tenant);
			DynMenu über = new DynMenu(u);
			über.aMenuPath = "Datei/Beenden";
			über.bAlignment = false;
			über.aText = "Plugin oben";
			über.aDll = "Plugins\\Test.dll";
			über.aClass = "Test.Formular";
			über.Save();
			DynMenu unter = new DynMenu(u);
			unter.aMenuPath = "Datei/Öffnen";
			unter.aText = "Plugin unten";
			unter.Save();
			DynMenu fremd = new DynMenu(u);
			fremd.aMenuPath = "Gibt es nicht/Nirgends";
			fremd.Save();

			MainMenu menü = new MainMenu(new[] { new MenuItem("&Datei", new[] { new MenuItem("Ö&ffnen"), new MenuItem("&Beenden") }) });
			DynamicMenu.LoadMenu(menü);

			MenuItem datei = menü.MenuItems[0];
			Assert.Equal(new[] { "Ö&ffnen", "Plugin unten", "Plugin oben", "&Beenden" },
				new[] { datei.MenuItems[0].Text, datei.MenuItems[1].Text, datei.MenuItems[2].Text, datei.MenuItems[3].Text });
			DynamicMenuItem mi = Assert.IsType<DynamicMenuItem>(datei.MenuItems[2]);
			Assert.Equal("Plugins\\Test.dll", mi.Dll);
			Assert.Equal("Test.Formular", mi.Klasse);
			// An entry whose menu item is not there is left out.
			Assert.Equal(1, menü.MenuItems.Count);
			// A DLL on a network path keeps its doubled backslashes when the entry is saved again.
			über.aDll = "\\\\srv\\Test.dll";
			über.Save();
			über.Save();
			Assert.Equal("\\\\srv\\Test.dll", new DynMenu(u, über.ID).aDll);
		}

		[Fact]
		public void DynSynapseOhneKlasseBleibtAus()
		{
			User u = Datenbank.User;
			DynSynapse d = new DynSynapse(u);
			d.aModul = "Kunden";
			d.bSynapseEnabled = true;
			d.aPfad = "Plugins\\Feld.dll";
			d.Save();
			// Without a class the hook is stored switched off.
			Assert.False(new DynSynapse(u, d.ID).bSynapseEnabled);

			d.aKlasse = "Feld.Steuerelement";
			d.Save();
			Assert.True(new DynSynapse(u, d.ID).bSynapseEnabled);
			// A network path keeps its doubled backslashes when the hook is saved again.
			d.aPfad = "\\\\srv\\Feld.dll";
			d.Save();
			d.Save();
			Assert.Equal("\\\\srv\\Feld.dll", new DynSynapse(u, d.ID).aPfad);
		}
		/// <summary>
		/// A dynamic field of a window (customizing): a combo box added to it ("Hinzufügen › ComboBox")
		/// is stored with the field; the entries "Rot" and "Blau" added to its own list (AddText) are
		/// offered by the box when the window's field is loaded anew; a button added ("Hinzufügen ›
		/// Button") and named "Start" in its caption dialog shows "Start" there too.
		/// </summary>
		[Fact]
		public void DynamischeComboBoxBehältIhreEinträge()
		{
			User u = Datenbank.User;
			using (Form f = new Form())
			{
				DynamischesFeld feld = new DynamischesFeld();
				f.Controls.Add(feld);
				feld.InitializeDynamicField();
				Assert.Null(FenvitoTests.Hinweis(() => typeof(DynamischesFeld).GetMethod("newEditableComboBox_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(feld, new object[] { null, System.EventArgs.Empty })));
				DynEditableComboBox box = Assert.Single(feld.Controls.OfType<DynEditableComboBox>());
				box.AddText("Rot");
				box.AddText("Blau");
				FenvitoTests.MitAntwort(d => d is ControlDialog, d =>
				{
					d.Controls.OfType<FenvitoTextBox>().Single().Text = "Start";
					((Button)typeof(FenvitoDialog).GetField("buOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d)).PerformClick();
				}, () => typeof(DynamischesFeld).GetMethod("newButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(feld, new object[] { null, System.EventArgs.Empty }));
			}
			using (Form f = new Form())
			{
				DynamischesFeld feld = new DynamischesFeld();
				f.Controls.Add(feld);
				feld.InitializeDynamicField();
				Assert.Equal(new[] { "Rot", "Blau" }, Assert.Single(feld.Controls.OfType<DynEditableComboBox>()).Items.Cast<string>());
				Assert.Equal("Start", Assert.Single(feld.Controls.OfType<FenvitoButton>()).Text);
			}
		}

			[Fact]
		public void EigeneSpalteAnlegen()
		{
			User u = Datenbank.User;
			Datenbank.Sql("DELETE FROM tabelle; DELETE FROM Datenbankfelder; INSERT INTO tabelle (TabelleID,aTabellenName) VALUES (7,'kunden');", Datenbank.Tenant);

			using (DynControlContentEditDialog dlg = new DynControlContentEditDialog(null, null, "kunden"))
			{
				dlg.Show();
				((Control)dlg.Controls.Find("fenvitoTextBoxName", true)[0]).Text = " Branche ";
				((ComboBox)dlg.Controls.Find("fenvitoComboBoxType", true)[0]).SelectedIndex = 5;
				((Control)dlg.Controls.Find("fenvitoTextBoxChar", true)[0]).Text = "50";
				((Button)dlg.Controls.Find("fenvitoButtonOK", true)[0]).PerformClick();
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}

			// The column gets the tenant prefix and the lower-case name; it is registered with its table and type.
			Assert.Equal("varchar(50)", u.Datenbankverbindung.gettext("SELECT COLUMN_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='kunden' AND COLUMN_NAME='xbranche'"));
			Assert.Equal("7|1|xbranche|branche", u.Datenbankverbindung.gettext("SELECT CONCAT_WS('|',TabelleID,eTyp,aFeld,aBezeichnung) FROM Datenbankfelder"));
			u.Datenbankverbindung.nonquery("ALTER TABLE kunden DROP COLUMN xbranche");

			// A decimal column with ten decimal places, opened again from the column list and
			// confirmed, keeps them.
			using (DynControlContentEditDialog dlg = new DynControlContentEditDialog(null, null, "kunden"))
			{
				dlg.Show();
				((Control)dlg.Controls.Find("fenvitoTextBoxName", true)[0]).Text = "Rabatt";
				((ComboBox)dlg.Controls.Find("fenvitoComboBoxType", true)[0]).SelectedIndex = 2;
				((Control)dlg.Controls.Find("fenvitoTextBoxDec1", true)[0]).Text = "15";
				((Control)dlg.Controls.Find("fenvitoTextBoxDec2", true)[0]).Text = "10";
				((Button)dlg.Controls.Find("fenvitoButtonOK", true)[0]).PerformClick();
			}
			string spalte = "SELECT COLUMN_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='kunden' AND COLUMN_NAME='xrabatt'";
			using (DynControlContentEditDialog dlg = new DynControlContentEditDialog(null, null, "kunden", "rabatt", u.Datenbankverbindung.gettext(spalte), "YES", ""))
			{
				dlg.Show();
				((Button)dlg.Controls.Find("fenvitoButtonOK", true)[0]).PerformClick();
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			Assert.Equal("decimal(15,10)", u.Datenbankverbindung.gettext(spalte));
			u.Datenbankverbindung.nonquery("ALTER TABLE kunden DROP COLUMN xrabatt");
		}

		/// <summary>
		/// The data-source dialog of a tenant's own field, as the dynamic field's menu opens it for a
		/// field without a source: its first row, the field's own table, is preselected; a double
		/// click on it (the list's action Bearbeiten) edits nothing and throws nothing.
		/// </summary>
		[Fact]
		public void EigeneTabelleImQuellenDialogDoppelklicken()
		{
			User u = Datenbank.User;
			TextBox feld = new TextBox();
			feld.Tag = new DynControlTag(0, "", "");
			using (DynControlContentSelectDialog dlg = new DynControlContentSelectDialog(true, null, null, feld, "kunden"))
			{
				dlg.Show();
				EditableListView liste = (EditableListView)dlg.Controls.Find("fenvitoListView", true)[0];
				Assert.Equal("*** Eigene Tabelle ***", Assert.Single(liste.SelectedItems.Cast<ListViewItem>()).Text);
				Assert.Null(FenvitoTests.Hinweis(() => PPSRessourcenTests.Doppelklick(liste, 0)));
			}
		}

		/// <summary>
		/// The data-target dialog of a tenant's own field (no own-table row), the table's only own
		/// column clicked: "Spalte zuweisen" is open and stores that column as the field's target.
		/// </summary>
		[Fact]
		public void ErsteEigeneSpalteAlsZielZuweisen()
		{
			User u = Datenbank.User;
			u.Datenbankverbindung.nonquery("ALTER TABLE kunden ADD xziel VARCHAR(50) NULL");
			DynSynapse d = new DynSynapse(u);
			d.Save();
			TextBox feld = new TextBox();
			feld.Tag = new DynControlTag(d.ID, "", "");
			using (DynControlContentSelectDialog dlg = new DynControlContentSelectDialog(false, null, null, feld, "kunden"))
			{
				dlg.Show();
				EditableListView liste = (EditableListView)dlg.Controls.Find("fenvitoListView", true)[0];
				PPSRessourcenTests.MausKlick(liste, liste.Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "xziel").Index, 20, false);
				((Button)dlg.Controls.Find("fenvitoButtonOK", true)[0]).PerformClick();
			}
			u.Datenbankverbindung.nonquery("ALTER TABLE kunden DROP COLUMN xziel");
			Assert.Equal("xziel", new DynSynapse(u, d.ID).aDynControlDestination);
		}

		/// <summary>
		/// The dynamic controls' search panel, its search field "Option2" picked with the search text
		/// empty: the search lists the hooks and throws nothing.
		/// </summary>
		[Fact]
		public void DynSynapseNachOption2Suchen()
		{
			User u = Datenbank.User;
			DynSynapse d = new DynSynapse(u);
			d.Save();
			using (DynSynapseSuchPanel suche = new DynSynapseSuchPanel())
			{
				suche.User = u;
				ComboBox felder = (ComboBox)suche.Controls.Find("cobSuchFelder", true)[0];
				felder.SelectedIndex = felder.Items.IndexOf("Option2");
				Assert.Contains(suche.ActiveListView.Items.Cast<ListViewItem>(), i => (int)i.Tag == d.ID);
			}
		}
	}
}
