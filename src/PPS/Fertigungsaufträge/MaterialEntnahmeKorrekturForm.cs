/*
 * Lists production orders whose material withdrawal still needs correcting, and lets the user book
 * it afterwards. The constructor and buKorrigieren_Click call Suche, which queries the database,
 * fills lvFA and stores each order's auftragid in the row's Tag. The selection buttons only change
 * which rows are selected. Korrigieren then walks the selected rows, loads each order by its Tag,
 * gives it a WunschStart and a disposition, and calls MaterialentnahmeNachholen on every position.
 * After each run the list is reloaded, so orders that no longer match the query drop out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge.Enum;
using Benutzerverwaltung;
using System.Data;

namespace PPS.Fertigungsaufträge
{
	public class MaterialEntnahmeKorrekturForm : FenvitoBaseForm
	{
		/// <summary>
		/// Only Suche fills this list, and each item's Tag holds the order's auftragid as an int,
		/// which Korrigieren casts back.
		/// </summary>
		private WindowsControlLibrary.FenvitoListView lvFA;
		private System.Windows.Forms.ColumnHeader chFANummer;
		private System.Windows.Forms.ColumnHeader chTechn;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chFertiggestellt;
		private System.Windows.Forms.ColumnHeader chSollmenge;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chErstellt;
		private System.Windows.Forms.Label labelHead;
		private System.Windows.Forms.Button buKorrigieren;
		private System.Windows.Forms.Button buUmkehren;
		private System.Windows.Forms.Button buAbgeschlossene;
		private System.Windows.Forms.Button buAlle;
		private System.Windows.Forms.Label label1;
		private Panel bgPanel;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// No single record is bound to this form, so Datensatz is always null.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return null; }
		}

		public MaterialEntnahmeKorrekturForm()
			: base(CallaTia.LizenzTyp.PPS, "50")
		{
			InitializeComponent();

			// Suche and Korrigieren reach the database through User.Current, so without a current
			// user the setup and the first search are skipped and the list stays empty.
			if (Benutzerverwaltung.User.Current == null)
				return;

			InitFenvitoBaseClass(null, null, false);
			// The base form's toolbar and its OK, cancel and extend buttons are hidden, because
			// every action here runs through the form's own buttons.
			toolBar.Visible = false;
			buAbbrechen.Visible = false;
			buOK.Visible = false;
			buErweitern.Visible = false;

			if (WindowState == FormWindowState.Maximized)
				WindowState = FormWindowState.Maximized;

			Suche();
		}

		/// <summary>
		/// Clears lvFA and refills it from the database, then enables or disables the buttons
		/// depending on whether any row was found.
		/// </summary>
		private void Suche()
		{
			lvFA.Items.Clear();

			// Selects orders with eStatus above 2 that have at least one position of type 2 under
			// a parent position, or of type 6, and whose dateSpaetester and datewunschstart are
			// both null. DISTINCT collapses the one row per matching position that the join yields
			// into one row per order.
			string sql = "SELECT DISTINCT \n"
						+ "	f.auftragid,\n"
						+ "	f.technologieID,\n"
						+ " f.fpSollmenge,\n"
						+ " f.fpSollmengeWE,\n"
						+ " f.eArt,\n"
						+ " f.aAuftragNummer,\n"
						+ " f.dateAngelegt,\n"
						+ " f.dateFertiggestellt,\n"
						+ " t.aTechnologienummer,\n"
						+ " t.aBezeichnung,\n"
						+ " f.eStatus\n"
						+ "FROM fertigungsauftrag f\n"
						+ "	JOIN fertigungsauftragsposition fap\n"
						+ "		on fap.auftragid = f.auftragid\n"
						+ "	JOIN technologie t\n"
						+ "		on t.TechnologieID = f.TechnologieID\n"
						+ " WHERE f.estatus > 2\n"
						+ "	 AND\n"
						+ "	 (\n"
						+ "		(fap.etyp = 2 AND NOT fap.oberPositionID is null)\n"
						+ "		OR\n"
						+ "		(fap.etyp = 6)\n"
						+ "	 )\n"
						+ "	 AND f.dateEingesteuert > '2008-06-17 00:00:00'\n"
						+ "	 AND\n"
						+ "	 (\n"
						+ "	(dateSpaetester is null AND datewunschstart is null)\n"
						+ "	OR (1=0)\n"
						+ "	)\n"
						+ " ORDER BY f.aAuftragNummer DESC";

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				int result = reader.Rows;

				while (reader.Read())
				{
					// The array is sized to the column count so that every SubItems index used
					// below exists before its text is set.
					ListViewItem lvi = new ListViewItem(new string[lvFA.Columns.Count]);

					string faNummer = "";
					// The prefix comes from eArt: 0 gives FA, 1 gives LA and any other value gives
					// UA, so eArt 1 with number 4711 shows as LA4711.
					if (reader.GetInt32("eArt") == 0)
						faNummer = "FA" + reader.GetString("aAuftragNummer");
					else if (reader.GetInt32("eArt") == 1)
						faNummer = "LA" + reader.GetString("aAuftragNummer");
					else
						faNummer = "UA" + reader.GetString("aAuftragNummer");

					lvi.SubItems[chFANummer.Index].Text = faNummer;


					lvi.SubItems[chTechn.Index].Text = reader.GetString("aTechnologienummer");
					lvi.SubItems[chStatus.Index].Text = Enum.FertigungsauftragStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;
					// The quantity is formatted with the configured PPS decimal places, so a
					// setting of 2 gives the format n2, and 1234.5 shows as 1,234.50 under en-US.
					lvi.SubItems[chSollmenge.Index].Text = WE.GetWertEinheit(reader, "fpSollmenge").ToString("n" + FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
					lvi.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
					// Both dates are optional, and a null leaves the cell empty.
					if (!reader.IsDBNull("dateFertiggestellt"))
						lvi.SubItems[chFertiggestellt.Index].Text = reader.GetDateTime("dateFertiggestellt").ToShortDateString();
					if (!reader.IsDBNull("dateAngelegt"))
						lvi.SubItems[chErstellt.Index].Text = reader.GetDateTime("dateAngelegt").ToShortDateString();

					// Korrigieren reads this back with an int cast, so it must stay a boxed int.
					lvi.Tag = reader.GetInt32("auftragid");

					lvFA.Items.Add(lvi);
				}
			}

			// With no rows, all four buttons are disabled and a notice is shown. Otherwise
			// buKorrigieren is left to lvFA_SelectedIndexChanged, because it needs a selection.
			if (lvFA.Items.Count == 0)
			{
				label1.Text = "Es wurden keine fehlerhaften Fertigungsaufträge gefunden.";
				buUmkehren.Enabled = false;
				buAbgeschlossene.Enabled = false;
				buAlle.Enabled = false;
				buKorrigieren.Enabled = false;
			}
			else
			{
				label1.Text = "";
				buUmkehren.Enabled = true;
				buAbgeschlossene.Enabled = true;
				buAlle.Enabled = true;
			}
		}

		/// <summary>
		/// Processes the selected rows in turn; a failure on one order is reported and the loop
		/// moves to the next, unless the user chooses to stop in the error dialog.
		/// </summary>
		private void Korrigieren()
		{
			for (int i = 0; i < lvFA.SelectedItems.Count; i++)
			{
				ListViewItem lvi = lvFA.SelectedItems[i];
				Fertigungsauftrag fa = new Fertigungsauftrag((int)lvi.Tag);
				// An order that already has a disposition but no WunschStart gets its creation
				// date as WunschStart, in its own transaction. If that fails, the transaction is
				// rolled back without a message and processing continues.
				if (fa.Disponiert)
				{
					try
					{
						User.Current.Datenbankverbindung.BeginTransaction();
						if (fa.WunschStart == null)
						{
							fa.WunschStart = fa.AngelegtAm;
						}
						fa.Save();
						User.Current.Datenbankverbindung.Commit();
					}
					catch
					{
						User.Current.Datenbankverbindung.Rollback();
					}
				}
				// In the second transaction, a still missing WunschStart becomes the current time,
				// the order is auto-disposed if needed, saved, and its positions are loaded before
				// the commit.
				try
				{
					User.Current.Datenbankverbindung.BeginTransaction();
					FenvitoDate dat = fa.WunschStart;
					if (dat == null)
					{
						dat = new FenvitoDate(DateTime.Now);
					}

					FenvitoDate neuDat = new FenvitoDate(dat.Date);
					fa.WunschStart = dat;

					if (!fa.Disponiert)
						fa.AutoDisponierenOhneMeldung();

					fa.Save();

					ArrayList positionen = fa.GetAllePositionen();
					User.Current.Datenbankverbindung.Commit();
					// Material withdrawal runs after the commit, so the order keeps its new
					// WunschStart and disposition even if a position fails; the handler below
					// decides whether to undo that.
					try
					{
						foreach (FertigungsauftragPosition fapos in positionen)
						{
							fapos.MaterialentnahmeNachholen();
						}
					}
					catch (Exception ex)
					{
						string msg = "Bei der Meterialentnahme für Auftrag " + lvi.SubItems[chFANummer.Index].Text + "sind Fehler aufgetreten:\n\n" + ex.Message + "\n\n";
						// The branch depends on the status text shown in the list, not on the
						// loaded order. A completed order is always reset, and Yes stops the whole
						// run.
						if (lvi.SubItems[chStatus.Index].Text == FertigungsauftragStatus.Abgeschlossen.Bezeichnung)
						{
							Zurücksetzen(fa);
							msg += "Der Fertigungsauftrag wird wieder zurückgesetzt.\n\n";
							msg += "Soll der Korrekturlauf abgebrochen werden?";
							if (MessageBox.Show(msg, "Fehler", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
								break;
						}
						else
						{
							msg += "Soll die angelegte Disposition für den Auftrag gelöscht werden?\n\n";
							msg += "Ja: Der Fertigungsauftrag wird wieder in seinen alten (fehlerhaften) Zustand zurückversetzt.\n";
							msg += "Es ist möglich das Material später über diesen Dialog erneut abzubuchen.\n\n";
							msg += "Nein: Die Disposition wird behalten. Es ist möglich das Material später via BDE-Meldung,\n";
							msg += "manuelle Entnahme oder Soll-Ist-Abgleich beim Abschließen zu abzubuchen. Der Auftrag wird\n";
							msg += "dann nicht mehr hier im Korrektur-Tool aufgelistet.\n\n";
							msg += "Abbrechen: Material-Entnahme-Korrektur jetzt beenden.";
							// Yes resets the order through Zurücksetzen, No keeps the disposition,
							// and Cancel stops processing the remaining selected rows.
							DialogResult res = MessageBox.Show(msg, "Fehler", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
							if (res == DialogResult.Yes)
								Zurücksetzen(fa);
							if (res == DialogResult.Cancel)
								break;
						}
					}
				}
				catch
				{
					// A failure anywhere in the second transaction block is rolled back and
					// reported by the order's list number, and the loop moves on.
					User.Current.Datenbankverbindung.Rollback();
					MessageBox.Show(lvi.SubItems[chFANummer.Index].Text + " kann nicht korrigiert werden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Removes the disposition and clears WunschStart. Exceptions are caught, and a failed
		/// reset is reported in a message box.
		/// </summary>
		private void Zurücksetzen(Fertigungsauftrag fa)
		{
			try
			{
				PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(fa, false, true);
				fa.WunschStart = null;
				fa.Save();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Der Fertigungsauftrag konnte nicht zurückgesetzt werden:\n\n" + ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the configured close key gets the base form's command-key handling. Every other key
		/// returns false and is not handled as a command key here.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Close))
				return base.ProcessCmdKey(ref msg, keyData);

			return false;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaterialEntnahmeKorrekturForm));
			this.lvFA = new WindowsControlLibrary.FenvitoListView();
			this.chFANummer = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chTechn = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chErstellt = new System.Windows.Forms.ColumnHeader();
			this.chFertiggestellt = new System.Windows.Forms.ColumnHeader();
			this.chSollmenge = new System.Windows.Forms.ColumnHeader();
			this.bgPanel = new System.Windows.Forms.Panel();
			this.buKorrigieren = new System.Windows.Forms.Button();
			this.buUmkehren = new System.Windows.Forms.Button();
			this.buAbgeschlossene = new System.Windows.Forms.Button();
			this.buAlle = new System.Windows.Forms.Button();
			this.labelHead = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.bgPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(624, 42);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(215, 406);
			this.buAbbrechen.Size = new System.Drawing.Size(84, 27);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(121, 406);
			this.buOK.Size = new System.Drawing.Size(84, 27);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(308, 406);
			this.buErweitern.Size = new System.Drawing.Size(37, 27);
			// 
			// lvFA
			// 
			this.lvFA.AllowColumnReorder = true;
			this.lvFA.BackColor = System.Drawing.SystemColors.Window;
			this.lvFA.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFANummer,
            this.chBezeichnung,
            this.chTechn,
            this.chStatus,
            this.chErstellt,
            this.chFertiggestellt,
            this.chSollmenge});
			this.lvFA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvFA.FullRowSelect = true;
			this.lvFA.GridLines = true;
			this.lvFA.HideSelection = false;
			this.lvFA.Location = new System.Drawing.Point(8, 125);
			this.lvFA.MultiSelect = true;
			this.lvFA.Name = "lvFA";
			this.lvFA.Protected = false;
			this.lvFA.Size = new System.Drawing.Size(608, 394);
			this.lvFA.TabIndex = 47;
			this.lvFA.UseCompatibleStateImageBehavior = false;
			this.lvFA.View = System.Windows.Forms.View.Details;
			this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
			// 
			// chFANummer
			// 
			this.chFANummer.Text = "Auftrag";
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			// 
			// chTechn
			// 
			this.chTechn.Text = "Techn.-Nr.";
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chErstellt
			// 
			this.chErstellt.Text = "erstellt";
			// 
			// chFertiggestellt
			// 
			this.chFertiggestellt.Text = "fertiggestellt";
			// 
			// chSollmenge
			// 
			this.chSollmenge.Text = "Sollmenge";
			this.chSollmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// bgPanel
			// 
			this.bgPanel.Controls.Add(this.label1);
			this.bgPanel.Controls.Add(this.buKorrigieren);
			this.bgPanel.Controls.Add(this.buUmkehren);
			this.bgPanel.Controls.Add(this.buAbgeschlossene);
			this.bgPanel.Controls.Add(this.buAlle);
			this.bgPanel.Controls.Add(this.labelHead);
			this.bgPanel.Controls.Add(this.lvFA);
			this.bgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bgPanel.Location = new System.Drawing.Point(0, 0);
			this.bgPanel.Name = "bgPanel";
			this.bgPanel.Size = new System.Drawing.Size(624, 584);
			this.bgPanel.TabIndex = 48;
			// 
			// buKorrigieren
			// 
			this.buKorrigieren.Enabled = false;
			this.buKorrigieren.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buKorrigieren.Location = new System.Drawing.Point(472, 547);
			this.buKorrigieren.Name = "buKorrigieren";
			this.buKorrigieren.Size = new System.Drawing.Size(144, 32);
			this.buKorrigieren.TabIndex = 52;
			this.buKorrigieren.Text = "korrigieren";
			this.buKorrigieren.UseVisualStyleBackColor = true;
			this.buKorrigieren.Click += new System.EventHandler(this.buKorrigieren_Click);
			// 
			// buUmkehren
			// 
			this.buUmkehren.Enabled = false;
			this.buUmkehren.Location = new System.Drawing.Point(320, 547);
			this.buUmkehren.Name = "buUmkehren";
			this.buUmkehren.Size = new System.Drawing.Size(144, 32);
			this.buUmkehren.TabIndex = 51;
			this.buUmkehren.Text = "Markierung umkehren";
			this.buUmkehren.UseVisualStyleBackColor = true;
			this.buUmkehren.Click += new System.EventHandler(this.buUmkehren_Click);
			// 
			// buAbgeschlossene
			// 
			this.buAbgeschlossene.Enabled = false;
			this.buAbgeschlossene.Location = new System.Drawing.Point(168, 547);
			this.buAbgeschlossene.Name = "buAbgeschlossene";
			this.buAbgeschlossene.Size = new System.Drawing.Size(144, 32);
			this.buAbgeschlossene.TabIndex = 50;
			this.buAbgeschlossene.Text = "nur abgeschlossene";
			this.buAbgeschlossene.UseVisualStyleBackColor = true;
			this.buAbgeschlossene.Click += new System.EventHandler(this.buAbgeschlossene_Click);
			// 
			// buAlle
			// 
			this.buAlle.Enabled = false;
			this.buAlle.Location = new System.Drawing.Point(8, 547);
			this.buAlle.Name = "buAlle";
			this.buAlle.Size = new System.Drawing.Size(152, 32);
			this.buAlle.TabIndex = 49;
			this.buAlle.Text = "alle markieren";
			this.buAlle.UseVisualStyleBackColor = true;
			this.buAlle.Click += new System.EventHandler(this.buAlle_Click);
			// 
			// labelHead
			// 
			this.labelHead.Location = new System.Drawing.Point(8, 8);
			this.labelHead.Name = "labelHead";
			this.labelHead.Size = new System.Drawing.Size(608, 114);
			this.labelHead.TabIndex = 48;
			this.labelHead.Text = resources.GetString("labelHead.Text");
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 526);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 15);
			this.label1.TabIndex = 53;
			// 
			// MaterialEntnahmeKorrekturForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(624, 584);
			this.Controls.Add(this.bgPanel);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(632, 611);
			this.MinimumSize = new System.Drawing.Size(632, 611);
			this.Name = "MaterialEntnahmeKorrekturForm";
			this.Text = "Materialentnahme-Korrektur";
			this.Controls.SetChildIndex(this.bgPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.bgPanel.ResumeLayout(false);
			this.bgPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void lvFA_SelectedIndexChanged(object sender, EventArgs e)
		{
			// buKorrigieren is usable only while at least one row is selected.
			this.buKorrigieren.Enabled = this.lvFA.SelectedItems.Count > 0;
		}

		private void buAlle_Click(object sender, EventArgs e)
		{
			// The handler is detached while selecting so that it does not run once per changed
			// item; it is then called once directly to update buKorrigieren.
			this.lvFA.SelectedIndexChanged -= new System.EventHandler(this.lvFA_SelectedIndexChanged);
			for (int i = 0; i < this.lvFA.Items.Count; i++) this.lvFA.Items[i].Selected = true;
			this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
			lvFA_SelectedIndexChanged(null, null);
		}

		private void buAbgeschlossene_Click(object sender, EventArgs e)
		{
			this.lvFA.SelectedIndexChanged -= new System.EventHandler(this.lvFA_SelectedIndexChanged);
			// Selects exactly the rows whose status text matches the completed status and
			// deselects all the others.
			for (int i = 0; i < this.lvFA.Items.Count; i++) this.lvFA.Items[i].Selected = this.lvFA.Items[i].SubItems[this.chStatus.Index].Text == Fertigungsaufträge.Enum.FertigungsauftragStatus.Abgeschlossen.Bezeichnung;
			this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
			lvFA_SelectedIndexChanged(null, null);
		}

		private void buUmkehren_Click(object sender, EventArgs e)
		{
			this.lvFA.SelectedIndexChanged -= new System.EventHandler(this.lvFA_SelectedIndexChanged);
			for (int i = 0; i < this.lvFA.Items.Count; i++) this.lvFA.Items[i].Selected = !this.lvFA.Items[i].Selected;
			this.lvFA.SelectedIndexChanged += new System.EventHandler(this.lvFA_SelectedIndexChanged);
			lvFA_SelectedIndexChanged(null, null);
		}

		private void buKorrigieren_Click(object sender, EventArgs e)
		{
			// The list is reloaded after correcting, so its rows and the button states match the
			// database again.
			Korrigieren();
			Suche();
		}
	}
}
