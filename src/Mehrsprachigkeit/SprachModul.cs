/*
 * The selected key's record is held in sprache, and the panel's MandSpID holds the language shown.
 * Changing the language or the selected row first goes through Speicherabfrage, and a refusal
 * keeps the current edit. Saving copies the three text boxes into sprache and refreshes the
 * matching list row. The static helpers work directly on a connection: SpracheAnlegen gives every
 * key an empty text, Exportieren writes one XML file per language, and QuellcodeDurchsuchen adds
 * rows for keys found in source files.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CallaTia;
using WindowsControlLibrary;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// The window of the language module, opened from the main window's menu (Sprachen): the
	/// search panel lists the keys with their German text and their text in the language chosen
	/// above it, the tab shows the selected key (Sprachverwaltung) to edit its texts. New makes a
	/// language (NeueSprache); the buttons rename it, import and export language files and harvest
	/// new keys from source files; print hands the panel's selection to DruckenDlg.
	/// </summary>
	public class SprachModul : FenvitoBaseForm
	{
		private SprachSuchPanel ucSuchPanel;
		private ComboBox cbSprache;
		private Button buUmbenennen;
		private Button buImportieren;
		private Button buExportieren;
		private Button buQuellcode;
		private FenvitoTabControl tcSprache;
		private TabPage tabSchlüssel;
		private FenvitoTextBox tbSchlüssel;
		private FenvitoTextBox tbDeutsch;
		private FenvitoTextBox tbAusgeSprache;
		/// <summary>
		/// Kept parallel to cbSprache.Items: the combo box entry at index i belongs to the
		/// MandantenspracheID at index i here.
		/// </summary>
		private readonly ArrayList sprachIDs = new ArrayList();
		private Sprachverwaltung sprache;

		public SprachModul() : base(LizenzTyp.Sprachen, "00")
		{
			InitializeComponent();
			InitFenvitoBaseClass(ucSuchPanel, tcSprache, false);
			ucSuchPanel.ActiveListView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
			ucSuchPanel.ActiveListView.ItemActivate += delegate { Bearbeiten(); };
			// The base form's delete button is hidden in this window.
			buLöschen.Visible = false;
			// The tab starts read-only; Editiermodus(true), reached through Bearbeiten, makes it
			// editable.
			SetEditable(tcSprache, false);
			// Passing 0 selects the first language that is not German.
			SprachenLaden(0);
		}

		/// <summary>
		/// The record the base form works on; it is null while no key is selected.
		/// </summary>
		protected override IDatensatz Datensatz { get { return sprache; } }

		/// <summary>Fills the language choice and selects the given language (else the first that is not German).</summary>
		private void SprachenLaden(int auswahl)
		{
			cbSprache.Items.Clear();
			sprachIDs.Clear();
			using (DataReaderEx rd = dbConn.getResultReaderEx("SELECT MandantenspracheID, aBezeichnung FROM MandantenSprache ORDER BY MandantenspracheID"))
				while (rd.Read())
				{
					sprachIDs.Add(rd.GetInt32("MandantenspracheID"));
					cbSprache.Items.Add(rd.GetString("aBezeichnung"));
					// auswahl is replaced only while it is 0, so the first non-German row wins:
					// with DeutschID 1 and rows 1, 2, 3, it becomes 2.
					if (auswahl == 0 && rd.GetInt32("MandantenspracheID") != ucSuchPanel.DeutschID)
						auswahl = rd.GetInt32("MandantenspracheID");
				}
			// IndexOf gives -1 for an ID that is not listed, and Math.Max turns that into the
			// first entry. Setting the index after Clear raises cbSprache_SelectedIndexChanged,
			// which reloads the panel.
			cbSprache.SelectedIndex = Math.Max(sprachIDs.IndexOf(auswahl), 0);
		}

		private void cbSprache_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cancel (or a failed save) keeps the edit: the choice goes back to the language shown.
			if (!Speicherabfrage())
			{
				// The handler is detached while the index is set back, so restoring the old choice
				// does not rerun this method and Speicherabfrage.
				cbSprache.SelectedIndexChanged -= new EventHandler(cbSprache_SelectedIndexChanged);
				// The panel still holds the previous language here, because MandSpID is only
				// updated further down.
				cbSprache.SelectedIndex = sprachIDs.IndexOf(ucSuchPanel.MandSpID);
				cbSprache.SelectedIndexChanged += new EventHandler(cbSprache_SelectedIndexChanged);
				return;
			}
			// The selected record holds the old language's text, so it is dropped and the mask is
			// emptied before the panel switches.
			sprache = null;
			Editiermodus(false);
			MaskenLaden();
			ucSuchPanel.MandSpID = (int)sprachIDs[cbSprache.SelectedIndex];
			ucSuchPanel.AusgeSprache = cbSprache.Text;
			// Renaming is offered only for languages other than German.
			buUmbenennen.Enabled = ucSuchPanel.MandSpID != ucSuchPanel.DeutschID;
			ucSuchPanel.SucheBeginnen();
		}

		private void ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = ucSuchPanel.ActiveListView;
			// Only one selected row with an int key loads a record; a multi-selection, a row
			// without a key or a refused save leaves the current record in place.
			if (lv.SelectedItems.Count != 1 || !(lv.SelectedItems[0].Tag is int) || !Speicherabfrage())
				return;
			sprache = new Sprachverwaltung((int)lv.SelectedItems[0].Tag, ucSuchPanel.DeutschID, ucSuchPanel.MandSpID);
			Editiermodus(false);
			MaskenLaden();
		}

		protected override void MaskenLaden()
		{
			tbSchlüssel.Text = sprache == null ? "" : sprache.Schlüssel;
			tbDeutsch.Text = sprache == null ? "" : sprache.Deutsch;
			tbAusgeSprache.Text = sprache == null ? "" : sprache.AusgeSprache;
		}

		protected override void Bearbeiten()
		{
			if (sprache == null)
				return;
			try
			{
				// An ApplicationException from QueryEditmode is shown as a notification, and edit
				// mode is not entered.
				sprache.QueryEditmode();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return;
			}
			// The record is marked modified as soon as editing starts, before any text changes.
			sprache.SetModified();
			Editiermodus(true);
			tbAusgeSprache.Focus();
		}

		protected override bool Speichern()
		{
			if (sprache == null)
				return true;
			// All three boxes are written back, including the key and the German text, not only
			// the chosen language's text.
			sprache.Schlüssel = tbSchlüssel.Text;
			sprache.Deutsch = tbDeutsch.Text;
			sprache.AusgeSprache = tbAusgeSprache.Text;
			try
			{
				sprache.Save();
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
				return false;
			}
			// Edit mode is left only after a successful Save; a failed Save returns false with the
			// edit still open.
			sprache.LeaveEditmode();
			// The saved key's row: when another row is picked, the selection is already on that one.
			ListViewItem item = ucSuchPanel.ActiveListView.FindByTag(sprache.ID);
			// item is null when the saved key is not in the current list; then no row is
			// refreshed.
			if (item != null)
				ucSuchPanel.UpdateListView(item, sprache);
			Editiermodus(false);
			return true;
		}

		protected override void Verwerfen()
		{
			if (sprache != null)
			{
				sprache.LeaveEditmode();
				// Reloaded by its ID, so the mask shows the stored texts instead of the discarded
				// ones.
				sprache = new Sprachverwaltung(sprache.ID, ucSuchPanel.DeutschID, ucSuchPanel.MandSpID);
			}
			MaskenLaden();
			Editiermodus(false);
		}

		protected override void Editiermodus(bool an)
		{
			// The base form switches its own state first, then the tab's fields follow.
			base.Editiermodus(an);
			SetEditable(tcSprache, an);
		}

		/// <summary>A new language, named and chosen in NeueSprache.</summary>
		protected override void Neu()
		{
			using (NeueSprache dlg = new NeueSprache())
				if (dlg.ShowDialog(this) == DialogResult.OK)
					SprachenLaden(SpracheAnlegen(dbConn, dlg.GewählteSprache, dlg.EigeneSprache));
		}

		/// <summary>Prints the keys the panel shows, with its search and filters (DruckenDlg).</summary>
		protected override void Drucken()
		{
			try
			{
				// The dialog itself is never shown: InitAuswertung opens the preview modally, and
				// the dialog is disposed after the preview closes.
				using (DruckenDlg dlg = new DruckenDlg())
					dlg.InitAuswertung(ucSuchPanel.ztbSuchen.Text, ucSuchPanel.zcbSuchen.SelectedItem.ToString(), ucSuchPanel.MandSpID, ucSuchPanel.AusgeSprache,
						ucSuchPanel.Version, ucSuchPanel.leereFelder, ucSuchPanel.DeutschID, ucSuchPanel.nichtgeändert);
			}
			catch (LicenseException)
			{
			}
		}

		/// <summary>
		/// A LicenseException raised while printing ends it without a message.
		/// </summary>
		private void buUmbenennen_Click(object sender, EventArgs e)
		{
			using (SpracheUmbennen dlg = new SpracheUmbennen())
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					SpracheUmbenennen(dbConn, ucSuchPanel.MandSpID, dlg.EigeneSprache);
					// Reloading with the current ID keeps the renamed language selected and shows
					// its new name.
					SprachenLaden(ucSuchPanel.MandSpID);
				}
		}

		private void buImportieren_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "XML (*.xml)|*.xml";
				if (ofd.ShowDialog(this) != DialogResult.OK)
					return;
				Importieren imp = new Importieren();
				imp.Import(ofd.FileName);
				// When imp.mandid is 0, the language shown before the import stays selected.
				SprachenLaden(imp.mandid != 0 ? imp.mandid : ucSuchPanel.MandSpID);
			}
		}

		private void buExportieren_Click(object sender, EventArgs e)
		{
			// Nothing is written unless both the language choice and the folder are confirmed;
			// each chosen name becomes name.xml in that folder, replacing a file of that name.
			using (SpracheExportieren dlg = new SpracheExportieren())
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
				if (dlg.ShowDialog(this) == DialogResult.OK && fbd.ShowDialog(this) == DialogResult.OK)
					foreach (string bezeichnung in dlg.Exportieren)
						Exportieren(dbConn, bezeichnung, Path.Combine(fbd.SelectedPath, bezeichnung + ".xml"));
		}

		private void buQuellcode_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
				if (fbd.ShowDialog(this) == DialogResult.OK)
				{
					// The search then runs again so newly found keys appear in the panel.
					QuellcodeDurchsuchen(dbConn, ucSuchPanel.DeutschID, fbd.SelectedPath, Font);
					ucSuchPanel.SucheBeginnen();
				}
		}

		/// <summary>
		/// Makes the language (SprachID of the chosen Sprache) under its own name, with an empty text
		/// for every key; returns its MandantenspracheID.
		/// </summary>
		public static int SpracheAnlegen(DB_Connection db, string sprache, string bezeichnung)
		{
			// The base language's glSprachID is looked up by its name aSprache, and
			// InsertValues_ID returns the new row's ID.
			int id = db.InsertValues_ID("MandantenSprache", new Parameter("SprachID", Convert.ToInt32(db.gettext("SELECT glSprachID FROM Sprache WHERE aSprache=?", new Parameter("aSprache", sprache)))),
				new Parameter("aBezeichnung", bezeichnung));
			// One SprachString row with empty text is made per existing StringKey, so every key
			// has an entry in the new language.
			db.nonquery("INSERT INTO SprachString (MandantenspracheID, StringKeyID, aText) SELECT ?, StringKeyID, '' FROM StringKey", new Parameter("MandantenspracheID", id));
			return id;
		}

		public static void SpracheUmbenennen(DB_Connection db, int mandantenSpracheID, string bezeichnung)
		{
			db.nonquery("UPDATE MandantenSprache SET aBezeichnung=? WHERE MandantenspracheID=?", new Parameter("aBezeichnung", bezeichnung), new Parameter("MandantenspracheID", mandantenSpracheID));
		}

		/// <summary>
		/// Writes the language as Importieren reads it: its Sprache and name, then every key with its
		/// width and its text in the language (line breaks as &amp;apos;n and &amp;apos;r).
		/// </summary>
		public static void Exportieren(DB_Connection db, string bezeichnung, string datei)
		{
			using (XmlTextWriter xw = new XmlTextWriter(datei, System.Text.Encoding.UTF8))
			{
				xw.Formatting = Formatting.Indented;
				xw.WriteStartDocument();
				xw.WriteStartElement("Sprachdatei");
				Parameter name = new Parameter("aBezeichnung", bezeichnung);
				// Both the language and its texts are found by the display name aBezeichnung, so
				// the export is keyed by that name.
				xw.WriteElementString("aSprache", db.gettext("SELECT s.aSprache FROM MandantenSprache m JOIN Sprache s ON s.glSprachID=m.SprachID WHERE m.aBezeichnung=?", name));
				xw.WriteElementString("aBezeichnung", bezeichnung);
				// The LEFT JOIN keeps keys that have no text in this language, and IFNULL writes
				// them as an empty Text.
				using (DataReaderEx rd = db.getResultReaderEx("SELECT k.aKey, k.MaxPixelBreite, IFNULL(s.aText,'') AS aText FROM StringKey k LEFT JOIN SprachString s ON s.StringKeyID=k.StringKeyID"
					+ " AND s.MandantenspracheID=(SELECT MandantenspracheID FROM MandantenSprache WHERE aBezeichnung=?) ORDER BY k.StringKeyID", name))
					while (rd.Read())
					{
						xw.WriteStartElement("Schlüssel");
						// Line breaks become the text &apos;n and &apos;r; because the writer
						// escapes the ampersand, the file holds &amp;apos;n.
						xw.WriteAttributeString("aKey", rd.GetString("aKey").Replace("\n", "&apos;n").Replace("\r", "&apos;r"));
						xw.WriteElementString("MaxPixel", rd.GetInt32("MaxPixelBreite").ToString());
						xw.WriteElementString("Text", rd.GetString("aText").Replace("\n", "&apos;n").Replace("\r", "&apos;r"));
						xw.WriteEndElement();
					}
				xw.WriteEndElement();
			}
		}

		/// <summary>
		/// Harvests the keys of all C# files in the folder and below (CodeDurchsuchung, one run so
		/// keys met once count as known); each new key gets its German text and an empty text in
		/// the other languages.
		/// </summary>
		public static void QuellcodeDurchsuchen(DB_Connection db, int deutschID, string ordner, Font font)
		{
			// The known keys are passed to every file's scan, and each key found is added, so the
			// list grows from file to file.
			ArrayList schlüssel = new ArrayList(db.getSingleColumn("SELECT aKey FROM StringKey"));
			using (CodeDurchsuchung cd = new CodeDurchsuchung())
			{
				foreach (string datei in Directory.GetFiles(ordner, "*.cs", SearchOption.AllDirectories))
					foreach (object key in cd.Quellcode_Auslesen(schlüssel, datei, font))
						if (!schlüssel.Contains(key))
							schlüssel.Add(key);
				// cd.Deutsch is read in pairs, with the text at i and the key at i+1; a Count of 5
				// gives pairs (0,1) and (2,3), and the last entry is skipped.
				for (int i = 0; i + 1 < cd.Deutsch.Count; i += 2)
					db.nonquery("INSERT INTO SprachString (MandantenspracheID, StringKeyID, aText) SELECT m.MandantenspracheID, k.StringKeyID, IF(m.MandantenspracheID=@deutsch, @text, '')"
						+ " FROM StringKey k, MandantenSprache m WHERE k.aKey=@key AND NOT EXISTS (SELECT * FROM SprachString s WHERE s.StringKeyID=k.StringKeyID AND s.MandantenspracheID=m.MandantenspracheID)",
						new Parameter("deutsch", deutschID), new Parameter("text", cd.Deutsch[i]), new Parameter("key", cd.Deutsch[i + 1]));
			}
		}

		/// <summary>
		/// Buttons sit 130 pixels apart from x 280 and are wired by index to their handlers; the
		/// three text boxes sit 112 pixels apart down the tab.
		/// </summary>
		private void InitializeComponent()
		{
			ucSuchPanel = new SprachSuchPanel();
			cbSprache = new ComboBox();
			buUmbenennen = new Button();
			buImportieren = new Button();
			buExportieren = new Button();
			buQuellcode = new Button();
			tcSprache = new FenvitoTabControl();
			tabSchlüssel = new TabPage(Fenvito.Globalization.Sprachtools.Translate("Schlüssel"));
			tbSchlüssel = new FenvitoTextBox();
			tbDeutsch = new FenvitoTextBox();
			tbAusgeSprache = new FenvitoTextBox();
			SuspendLayout();
			FenvitoLabel lbSprache = new FenvitoLabel();
			lbSprache.Text = Fenvito.Globalization.Sprachtools.Translate("Sprache");
			lbSprache.SetBounds(8, 52, 60, 21);
			cbSprache.DropDownStyle = ComboBoxStyle.DropDownList;
			cbSprache.SetBounds(70, 50, 200, 21);
			cbSprache.SelectedIndexChanged += new EventHandler(cbSprache_SelectedIndexChanged);
			string[] knöpfe = { "Umbenennen", "Importieren", "Exportieren", "Quellcode durchsuchen" };
			Button[] buttons = { buUmbenennen, buImportieren, buExportieren, buQuellcode };
			EventHandler[] handler = { buUmbenennen_Click, buImportieren_Click, buExportieren_Click, buQuellcode_Click };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Text = Fenvito.Globalization.Sprachtools.Translate(knöpfe[i]);
				buttons[i].SetBounds(280 + i * 130, 49, 124, 23);
				buttons[i].Click += handler[i];
				Controls.Add(buttons[i]);
			}
			ucSuchPanel.SetBounds(0, 80, 552, 440);
			ucSuchPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tcSprache.SetBounds(552, 80, 400, 440);
			tcSprache.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tcSprache.Controls.Add(tabSchlüssel);
			string[] beschriftungen = { "Schlüssel", "Deutsch", "Ausgewählte Sprache" };
			FenvitoTextBox[] felder = { tbSchlüssel, tbDeutsch, tbAusgeSprache };
			for (int i = 0; i < felder.Length; i++)
			{
				FenvitoLabel label = new FenvitoLabel();
				label.Text = Fenvito.Globalization.Sprachtools.Translate(beschriftungen[i]);
				label.SetBounds(8, 16 + i * 112, 360, 21);
				felder[i].Multiline = true;
				felder[i].SetBounds(8, 40 + i * 112, 370, 80);
				tabSchlüssel.Controls.Add(label);
				tabSchlüssel.Controls.Add(felder[i]);
			}
			ClientSize = new Size(952, 524);
			Controls.Add(lbSprache);
			Controls.Add(cbSprache);
			Controls.Add(tcSprache);
			Controls.Add(ucSuchPanel);
			Name = "SprachModul";
			Text = Fenvito.Globalization.Sprachtools.Translate("Sprachen");
			ResumeLayout(false);
		}
	}
}
