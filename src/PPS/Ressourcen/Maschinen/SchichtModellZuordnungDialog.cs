/*
 * Lets a user assign a shift model to a machine for a date range, together with the shift it
 * starts with, and rejects ranges that clash with the machine's stored history sets. The picker
 * and the start date drive cobSchichtArtAusfuellung, which loads the shifts the model defines for
 * the start date's weekday into the combo box. Pressing OK runs OnClosing, which builds a new
 * history set from the controls and checks it with SchichtModellPruefung. On any conflict the
 * dialog stays open; if the clashing set uses model 1, the standard model, the user is offered its
 * deletion instead. The caller reads the result from GewaehlteSchichtModellHistorySet after OK.
 */
namespace PPS.Ressourcen.Maschinen
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Fenvito.Data;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;
	using Betriebskalender.SchichtModell;
	using Betriebskalender;
	using Benutzerverwaltung;
	using Fenvito.Globalization;

	/// <summary>
	/// Zusammenfassung für SchichtModellZuordnungDialog.
	/// </summary>
		
	public class SchichtModellZuordnungDialog : WindowsControlLibrary.FenvitoBaseDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.FenvitoLabel laKeinAufbau;
		private WindowsControlLibrary.FenvitoComboBox cobSchichtArt;
		private WindowsControlLibrary.FenvitoLabel label44;
		public WindowsControlLibrary.FenvitoDatePicker dataStartdatum;
		private WindowsControlLibrary.FenvitoLabel label43;
		private Betriebskalender.SchichtModellPicker ucSM;
		private WindowsControlLibrary.FenvitoLabel label65;
		/// <summary>
		/// Built in OnClosing from the controls on each OK attempt and handed to the caller through
		/// GewaehlteSchichtModellHistorySet.
		/// </summary>
		private Betriebskalender.SchichtModell.SchichtModellHistorySet aktSchichtModellHistorySet;
		private System.ComponentModel.Container components = null;
		private Benutzerverwaltung.User user;
		private WindowsControlLibrary.DB_Connection dbConn;
		public WindowsControlLibrary.FenvitoDatePicker dateEnddatum;
		private WindowsControlLibrary.FenvitoLabel label1;
		/// <summary>
		/// Machine whose history sets SchichtModellPruefung loads; set by both constructors.
		/// </summary>
		private int maschineID;
		/// <summary>
		/// Stays 0 when adding; only compared while bEdit is true.
		/// </summary>
		private int schichtModellHistorySetID;

		/// <summary>
		/// True only after the edit constructor; makes SchichtModellPruefung skip the edited set so
		/// it cannot clash with itself.
		/// </summary>
		private bool bEdit;

		/// <summary>
		/// Add mode: the start date defaults to the database's current date. Validating is wired
		/// here because InitializeComponent wires only ContentChanged.
		/// </summary>
		public SchichtModellZuordnungDialog(int id)
		{

			InitializeComponent();

			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;

			this.dataStartdatum.Value = this.dbConn.GetDate();
			this.maschineID = id;

			this.ucSM.Validating += new System.ComponentModel.CancelEventHandler(ucSM_Validating);
		}

		/// <summary>
		/// Edit mode: prefills dates, model and start shift from an existing set. The combo is
		/// filled before its text is set, so the loaded entries exist when the stored start shift
		/// name is written. This constructor leaves user and dbConn unset; SchichtModellPruefung
		/// assigns them before use.
		/// </summary>
		public SchichtModellZuordnungDialog(
			Betriebskalender.SchichtModell.SchichtModellHistorySet aktSchichtModellHistorySet, 
			int id)
		{

			InitializeComponent();

			this.dataStartdatum.FenvitoValue = aktSchichtModellHistorySet.Eintrittsdatum;
			this.dateEnddatum.FenvitoValue = aktSchichtModellHistorySet.Austrittsdatum;

			this.ucSM.SchichtModell = aktSchichtModellHistorySet.AktSchichtModell;
			this.cobSchichtArtAusfuellung(this.ucSM.SchichtModell.ID, this.dataStartdatum.Value);
			this.cobSchichtArt.Text = aktSchichtModellHistorySet.Anfangsschicht;
			this.maschineID = id;

			this.schichtModellHistorySetID = aktSchichtModellHistorySet.SchichtModellHistorySetID;
			this.bEdit = true;

			this.ucSM.Validating += new System.ComponentModel.CancelEventHandler(ucSM_Validating);
		}
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// OnClosing replaces this with a new object on every OK attempt, even when the overlap
		/// check then fails, so its value is the accepted set only when the dialog returned OK.
		/// </summary>
		public Betriebskalender.SchichtModell.SchichtModellHistorySet GewaehlteSchichtModellHistorySet
		{
			get
			{
				return this.aktSchichtModellHistorySet;
			}
			set
			{
				this.aktSchichtModellHistorySet = value;
			}
		}


		/// <summary>
		// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.laKeinAufbau = new WindowsControlLibrary.FenvitoLabel();
			this.cobSchichtArt = new WindowsControlLibrary.FenvitoComboBox();
			this.label44 = new WindowsControlLibrary.FenvitoLabel();
			this.dataStartdatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.label43 = new WindowsControlLibrary.FenvitoLabel();
			this.ucSM = new Betriebskalender.SchichtModellPicker();
			this.label65 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.dateEnddatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laKeinAufbau);
			this.groupBox1.Controls.Add(this.cobSchichtArt);
			this.groupBox1.Controls.Add(this.label44);
			this.groupBox1.Controls.Add(this.dataStartdatum);
			this.groupBox1.Controls.Add(this.label43);
			this.groupBox1.Controls.Add(this.ucSM);
			this.groupBox1.Controls.Add(this.label65);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateEnddatum);
			this.groupBox1.Location = new System.Drawing.Point(8, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(592, 168);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// laKeinAufbau
			// 
			this.laKeinAufbau.BackColor = System.Drawing.SystemColors.Info;
			this.laKeinAufbau.ForeColor = System.Drawing.Color.Red;
			this.laKeinAufbau.Location = new System.Drawing.Point(248, 130);
			this.laKeinAufbau.Name = "laKeinAufbau";
			this.laKeinAufbau.Size = new System.Drawing.Size(304, 24);
			this.laKeinAufbau.TabIndex = 16;
			this.laKeinAufbau.Text = "Für dieses Schichtmodell existiert keine Datensätze!";
			this.laKeinAufbau.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.laKeinAufbau.Visible = false;
			// 
			// cobSchichtArt
			// 
			this.cobSchichtArt.Location = new System.Drawing.Point(112, 132);
			this.cobSchichtArt.Name = "cobSchichtArt";
			this.cobSchichtArt.Protected = false;
			this.cobSchichtArt.Size = new System.Drawing.Size(121, 23);
			this.cobSchichtArt.TabIndex = 15;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(8, 60);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(88, 16);
			this.label44.TabIndex = 12;
			this.label44.Text = "Eintrittsdatum:";
			// 
			// dataStartdatum
			// 
			this.dataStartdatum.AllowEmpty = true;
			this.dataStartdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dataStartdatum.Location = new System.Drawing.Point(112, 58);
			this.dataStartdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dataStartdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dataStartdatum.Name = "dataStartdatum";
			this.dataStartdatum.Protected = false;
			this.dataStartdatum.Size = new System.Drawing.Size(88, 20);
			this.dataStartdatum.TabIndex = 14;
			this.dataStartdatum.ContentChanged += new System.EventHandler(this.dataStartdatum_ContentChanged);
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(8, 24);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(88, 23);
			this.label43.TabIndex = 11;
			this.label43.Text = "Schichtmodell";
			// 
			// ucSM
			// 
			this.ucSM.AllowEmpty = true;
			this.ucSM.BezeichnungVisible = true;
			this.ucSM.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSM.Location = new System.Drawing.Point(112, 20);
			this.ucSM.Name = "ucSM";
			this.ucSM.Nummer = "";
			this.ucSM.Protected = false;
			this.ucSM.Size = new System.Drawing.Size(472, 22);
			this.ucSM.TabIndex = 10;
			this.ucSM.ContentChanged += new System.EventHandler(this.ucSM_ContentChanged);
			// 
			// label65
			// 
			this.label65.Location = new System.Drawing.Point(8, 128);
			this.label65.Name = "label65";
			this.label65.Size = new System.Drawing.Size(72, 32);
			this.label65.TabIndex = 13;
			this.label65.Text = "Mit welcher Schicht:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 12;
			this.label1.Text = "Austrittsdatum:";
			// 
			// dateEnddatum
			// 
			this.dateEnddatum.AllowEmpty = true;
			this.dateEnddatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateEnddatum.Location = new System.Drawing.Point(112, 94);
			this.dateEnddatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateEnddatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateEnddatum.Name = "dateEnddatum";
			this.dateEnddatum.Protected = false;
			this.dateEnddatum.Size = new System.Drawing.Size(88, 20);
			this.dateEnddatum.TabIndex = 14;
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(432, 176);
			this.buOK.Name = "buOK";
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(520, 176);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// SchichtModellZuordnungDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(610, 207);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.groupBox1);
			this.Name = "SchichtModellZuordnungDialog";
			this.Text = "Schichtplan hinzufügen";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Any failure is replaced by an ApplicationException with a translated in-use message,
		/// which the catch in OnClosing shows while the dialog stays open.
		/// </summary>
		private void StandardSchichtModellLoeschen(int historySetIDDel)
		{
			try
			{
				this.dbConn.DeleteRow("SchichtModellHistorySet", "SchichtModellHistorySetID = " + historySetIDDel);
			}
			catch (System.Exception)
			{
				System.ApplicationException tx = new System.ApplicationException(Sprachtools.Translate("Datensatz wird noch verwendet!"));
				throw (tx);
			}

		}

		/// <summary>
		/// Hides the no-records warning; cobSchichtArtAusfuellung shows it again if the new model
		/// has no shifts for the weekday.
		/// </summary>
		private void ucSM_ContentChanged(object sender, System.EventArgs e)
		{
			this.laKeinAufbau.Visible = false;
		}

		/// <summary>
		/// Füllt die Combobox in Abhängigkeit vom Schichtmodell und aktuellen History Set Datum.
		/// </summary>
		private void cobSchichtArtAusfuellung(int schichtModellID, System.DateTime datum)
		{
			// The entries depend on the weekday of datum, so the same model can offer different
			// shifts on different dates.
			FenvitoDataTable dtA = CobSchichtArtLaden(schichtModellID, datum);

			// Cleared first, so each early return below leaves an empty list.
			this.cobSchichtArt.Items.Clear();

			// Without a model number in the picker the list stays empty and no warning is shown.
			if (this.ucSM.SchichtmodellNummer == "")
			{
				this.cobSchichtArt.Text = Sprachtools.Translate("");
				return;
			}

			// The model defines no shift for this weekday, so the red warning label appears.
			if (dtA.RowCount == 0)
			{
				this.laKeinAufbau.Visible = true;
				this.cobSchichtArt.Text = Sprachtools.Translate("");
				return;
			}

			foreach (FenvitoDataRow dr in dtA)
			{
				// Each row becomes a Betriebskalendar carrying only ID and name; OnClosing casts
				// the selected item back to this type to read BetriebskalenderID as the start
				// shift.
				Betriebskalender.Betriebskalender.Betriebskalendar bk = new Betriebskalender.Betriebskalender.Betriebskalendar(true);
				bk.BetriebskalenderID = dr.GetInt32("BetriebskalendarID");
				bk.Bezeichnung = dr.GetString("aBezeichnung");

				this.cobSchichtArt.Items.Add(bk);

				this.cobSchichtArt.DisplayMember = "Bezeichnung";
			}

			// Preselects the first shift, so a selected item exists whenever rows were loaded.
			this.cobSchichtArt.SelectedIndex = 0;
		}

		/// <summary>
		/// Lädt die Betriebsschichten aus der Datenbank in abhängigkeit vom Schichtmodell und aktuellen Datum
		/// </summary>
		/// <param name="schichtModellID">dient der Eingrenzung</param>
		/// <param name="datum">dient der Eingrenzung</param>
		/// <returns>Betriebsschichten</returns>
		/// 

		public FenvitoDataTable CobSchichtArtLaden(int schichtModellID, DateTime datum)
		{
			int dayName; 

			DateTime aktDatum = datum.Date;

			// In .NET ist der Sonntag der Wochentag 0, im Modellaufbau aber der Wochentag 7,
			// daher wird der Sonntag auf 7 geschoben

			dayName = (int)aktDatum.DayOfWeek;

			// Example: a Wednesday gives 3 and stays 3, a Sunday gives 0 and becomes 7, so dayName
			// lies in 1 to 7.
			if (dayName == 0)
				dayName = 7;

			// LEFT JOIN keeps shifts of the model with no matching betriebskalender row; DISTINCT
			// drops repeated combinations of model, shift and weekday.
			string strSQL = "SELECT DISTINCT " +
				"modellaufbau.SchichtModellID, modellaufbau.SchichtID, modellaufbau.WochenTag, " +
				"betriebskalender.BetriebskalendarID, betriebskalender.aBezeichnung " +
				"FROM modellaufbau " +
				"LEFT JOIN betriebskalender ON modellaufbau.schichtID = betriebskalender.BetriebskalendarID " +
				"WHERE modellaufbau.SchichtModellID = " + schichtModellID + " AND " +
				" modellaufbau.WochenTag = " + dayName;

			ColumnDescriptor[] cds = 
			{
				new ColumnDescriptor("BetriebskalendarID", "int"),
				new ColumnDescriptor("aBezeichnung", "string")
			};

			// Only BetriebskalendarID and aBezeichnung are mapped, keyed by BetriebskalendarID,
			// using the current user's connection rather than dbConn.
			FenvitoDataTable dta = new FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
				"Betriebskalender",
				strSQL, cds, new string[] { "BetriebskalendarID" });

			return dta;
		}

		/// <summary>
		/// Returns false at the first existing set that clashes with the range von to bis, true
		/// when none does. For a clashing model-1 set, bStandardModellAngelegt is set and its ID
		/// goes to historySetIDDel; a new range starting before a model-1 set sets
		/// neuesModellFrueherStandardModell instead. Each flag is set right before a return, so at
		/// most one is set per call.
		/// </summary>
		private bool SchichtModellPruefung(int id, int schichtModellHistorySetID,
			FenvitoDate von, FenvitoDate bis, 
			ref bool bStandardModellAngelegt, ref bool neuesModellFrueherStandardModell, ref int historySetIDDel)
		{
			ArrayList alSMListe = new ArrayList();
	
			// Assigned here because the edit constructor leaves them unset; OnClosing later
			// deletes through dbConn.
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = this.user.Datenbankverbindung;

			// Sets come back sorted by Eintrittsdatum, which the next-set lookups below rely on;
			// through the LEFT JOIN a machine without sets still yields one row with a null
			// Eintrittsdatum.
			string query = "SELECT Maschine.MaschinenID, SchichtModellHistorySet.SchichtModellHistorySetID, " +
				"SchichtModellHistorySet.SchichtModellID, SchichtModellHistorySet.Eintrittsdatum, " +
				"SchichtModellHistorySet.Austrittsdatum FROM Maschine " +
				"LEFT JOIN SchichtModellHistorySet ON Maschine.SchichtModellSetID = SchichtModellHistorySet.SchichtModellSetID " +
				"WHERE Maschine.MaschinenID = " + this.maschineID + " " +
				"ORDER BY Maschine.MaschinenID,  SchichtModellHistorySet.Eintrittsdatum";

			IDataReaderEx result = this.dbConn.getResultReaderEx(query);
			using(result)
			{
				while(result.Read())
				{
					{
						// Skips that empty row, so a machine without sets leaves the list empty
						// and the check returns true.
						if (result.GetFenvitoDate("Eintrittsdatum") != null)
						{
							SchichtModellHistorySet smhse = new SchichtModellHistorySet();
							smhse.SchichtModellHistorySetID = result.GetInt32("SchichtModellHistorySetID");
							smhse.Eintrittsdatum = result.GetFenvitoDate("Eintrittsdatum");
							smhse.Austrittsdatum = result.GetFenvitoDate("Austrittsdatum");
							smhse.AktSchichtModell = new SchichtModell(true);
							smhse.AktSchichtModell.ID = result.GetInt32("SchichtModellID");

							// Falls editiert wird
							if (this.bEdit) 
							{
								
								// wenn veändert wurde, Liste mit anderem History Set vergleichen
								if (this.schichtModellHistorySetID != smhse.SchichtModellHistorySetID)
								{
									alSMListe.Add(smhse);
								}

							}
							else
							{
								// SchichtModellentity schon eintragen, um alle SM für die Maschine zu sammeln.
								alSMListe.Add(smhse);
							}
						}
					}
				}

			}

			// Position of smhs in the sorted list, used to reach the following set and to detect
			// the last one.
			int i = 0;

			if (alSMListe.Count != 0)
			{
				foreach (SchichtModellHistorySet smhs in alSMListe)
				{
					if (bis != null)
					{
						// Closed existing set: a clash when von or bis falls inside it, bounds
						// included. Example: set from day 10 to 20, new range 15 to 25: von lies
						// inside, so false.
						if (smhs.Austrittsdatum != null)
						{
							//Prüfung ob irgendwo ein Ende/Austrittsdatum schon vorhanden ist
							if ((von >= smhs.Eintrittsdatum && von <= smhs.Austrittsdatum)
								|| (bis >= smhs.Eintrittsdatum && bis <= smhs.Austrittsdatum))
							{
								// um Standardmodell zu löschen bei Datumüberlauf
								if (smhs.AktSchichtModell.ID == 1)
								{
									bStandardModellAngelegt = true;
									historySetIDDel = smhs.SchichtModellHistorySetID;
								}

								return false;
							}
						}
						// wenn noch Daten kommen sollen, das Eintrittsdatum vom nächsten holen. bis überlap kann nicht passieren, da Eintrittsdatum von nächsten größer ist
						if (smhs.Austrittsdatum == null && (i < alSMListe.Count - 1))
						{
							// An open set followed by another effectively runs up to the next
							// Eintrittsdatum. Example: open set from day 10, next from day 30; new
							// 12 to 35 clashes, new 12 to 25 passes here.
							if ((von >= smhs.Eintrittsdatum && von <= ((SchichtModellHistorySet)alSMListe[i + 1]).Eintrittsdatum 
								&& bis > ((SchichtModellHistorySet)alSMListe[i + 1]).Eintrittsdatum)
								
								// ein Modell das gerade angelegt wird darf bestehende nicht einklemmen 
								|| (von <= smhs.Eintrittsdatum && bis >= smhs.Eintrittsdatum))

							{
								// um Standardmodell zu löschen bei Datumüberlauf
								if (smhs.AktSchichtModell.ID == 1)
								{
									bStandardModellAngelegt = true;
									historySetIDDel = smhs.SchichtModellHistorySetID;
								}
								
								return false;
							}
						}

						// Prüfung, ob bis > als das letzte Eintrittsdatum (unendlich Austrittsdatum)
						if (smhs.Austrittsdatum == null && i == alSMListe.Count - 1)
						{
							// Last open set: a clash only when the new range contains its start,
							// e.g. set from day 10 and new range 5 to 15.
							if (von <= smhs.Eintrittsdatum &&  bis >= smhs.Eintrittsdatum)
							{
								// um Standardmodell zu löschen bei Datumüberlauf
								if (smhs.AktSchichtModell.ID == 1)
								{
									bStandardModellAngelegt = true;
									historySetIDDel = smhs.SchichtModellHistorySetID;
								}

								return false;
							}

						}
					}

					// Open-ended new range: it clashes with a closed set only when von lies inside
					// it, and with an open set only when both start on the same day.
					if (bis == null)
					{
						if (smhs.Austrittsdatum != null)
						{
							// auch 3. Standardmodell muss geprüft werden
							if ((von >= smhs.Eintrittsdatum && von <= smhs.Austrittsdatum))
							{
								if (smhs.AktSchichtModell.ID == 1)
								{
									bStandardModellAngelegt = true;
									historySetIDDel = smhs.SchichtModellHistorySetID;
								}

								return false;
							}
						}

						if (smhs.Austrittsdatum == null)
						{
							if (von == smhs.Eintrittsdatum)
							{
								if (smhs.AktSchichtModell.ID == 1)
								{
									bStandardModellAngelegt = true;
									historySetIDDel = smhs.SchichtModellHistorySetID;
								}

								return false;
							}
						}	
					}

					// Falls das neue Standardmodell früher angelegt wird als das schon vorhandene.
					// Dies wird verboten
					if (smhs.AktSchichtModell.ID == 1) 
					{
						// Runs after the overlap tests for the same set, so an overlapping model-1
						// set sets bStandardModellAngelegt instead. Example: model-1 set from day
						// 10, new open range from day 5: no overlap found above, so this flag is
						// set.
						if (von < smhs.Eintrittsdatum)
						{
							neuesModellFrueherStandardModell = true;
							return false;
						}
					}

					++i;
				}
			}
	
			return true;
		}
		/// <summary>
		/// Refills the shift list when an editable start date gets a value, because the offered
		/// shifts depend on its weekday.
		/// </summary>
		private void dataStartdatum_ContentChanged(object sender, System.EventArgs e)
		{
			if(this.dataStartdatum.Protected == false && this.dataStartdatum.FenvitoValue != null )
			{
				this.laKeinAufbau.Visible = false;

				if(this.ucSM.SchichtModell != null)
				{
					this.cobSchichtArtAusfuellung(this.ucSM.SchichtModell.ID, this.dataStartdatum.Value);

				}
			}

		}

		/// <summary>
		/// Refills the list when focus leaves the picker, so a newly chosen model shows its shifts
		/// for the current start date.
		/// </summary>
		private void ucSM_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(this.ucSM.SchichtModell != null)
			{
				this.cobSchichtArtAusfuellung(this.ucSM.SchichtModell.ID, this.dataStartdatum.Value);

			}

		}



		#region EventHandlers

		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			// Any result other than OK passes straight to the base class.
			if ( this.DialogResult == System.Windows.Forms.DialogResult.OK )
			{

				if (base.ValidateAllControls(this) == false)
				{
					e.Cancel = true;
					return;
				}

				if (this.ucSM.SchichtModell == null)
				{
					e.Cancel = true;
					FenvitoEvents.Notification(Sprachtools.Translate("Es muss ein Schichtmodell zugewiesen werden!"));

					return;
				}

				try
				{
					// Set up front so every failing path, including exceptions caught below, keeps
					// the dialog open; only the two accepted branches clear it.
					e.Cancel = true;
					//History Set löschen,falls später und früher angelegt.
					int historySetIDDel = 0;
					bool bStandardModellAngelegt = false;
					bool neuesModellFrueherStandardModell = false;
					
					this.aktSchichtModellHistorySet = new SchichtModellHistorySet();
	
					// A missing start date throws, which the catch shows as a notification.
					if( this.dataStartdatum.FenvitoValue  == null)
					{
						throw new ApplicationException(Sprachtools.Translate("Bitte geben Sie ein Startdatum ein."));
					}

					if (this.ucSM.SchichtModell != null)
					{
						this.aktSchichtModellHistorySet.AktSchichtModell = this.ucSM.SchichtModell;

						this.aktSchichtModellHistorySet.Eintrittsdatum = this.dataStartdatum.FenvitoValue;
						this.aktSchichtModellHistorySet.Austrittsdatum = this.dateEnddatum.FenvitoValue;
			
						// The combo holds the Betriebskalendar objects added by
						// cobSchichtArtAusfuellung.
						this.aktSchichtModellHistorySet.AnfangsschichtID = ((Betriebskalender.Betriebskalender.Betriebskalendar)this.cobSchichtArt.SelectedItem).BetriebskalenderID;

						if (this.SchichtModellPruefung(this.maschineID, this.schichtModellHistorySetID,
							this.dataStartdatum.FenvitoValue, this.dateEnddatum.FenvitoValue,
							ref bStandardModellAngelegt, ref neuesModellFrueherStandardModell,
							ref historySetIDDel) == false)
						{
							// Neither flag means a plain overlap; bStandardModellAngelegt offers
							// deleting the clashing standard set; neuesModellFrueherStandardModell
							// rejects a start before the standard model.
							if (bStandardModellAngelegt == false && neuesModellFrueherStandardModell == false)
							{
								FenvitoEvents.Notification(Sprachtools.Translate("Prüfen Sie bitte Ihre Eingabe nach Überschneidung!"), Sprachtools.Translate("Achtung!"));
							}
							else if (neuesModellFrueherStandardModell == false)
							{
								if (MessageBox.Show(Sprachtools.Translate("Für diesen Zeitraum ist schon ein " +
									"Standardschichtmodell angelegt.\nMöchten Sie dieses löschen?"),
									Sprachtools.Translate("Achtung!"),
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Question) == DialogResult.Yes)
								{
									// A failed delete throws into the catch, and the dialog stays
									// open.
									this.StandardSchichtModellLoeschen(historySetIDDel);
									e.Cancel = false;
									this.DialogResult = DialogResult.OK;
								}
							}

							if (neuesModellFrueherStandardModell)
							{
								FenvitoEvents.Notification(Sprachtools.Translate("Neues Modell muss später als Standardschichtmodell angefangen werden!"), 
									Sprachtools.Translate("Achtung!"));
							}

						}
						else
						{
							e.Cancel = false;
							this.DialogResult = DialogResult.OK;
						}

					}

				}
				catch (Exception ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}

			base.OnClosing (e);
		}
		#endregion
	}
}
