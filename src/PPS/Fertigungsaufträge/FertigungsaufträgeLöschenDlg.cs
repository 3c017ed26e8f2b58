/*
 * Shows a dialog that finds production orders (rows of fertigungsauftrag) up to chosen cutoff
 * dates and deletes them one at a time. Three checkbox and date-picker pairs each add an OR
 * condition to the query built by suchQuery. Any checkbox change or validated date reruns Suchen,
 * which reloads the wrapper list and updates the count label and the OK button. Deleting rechecks
 * that each row still exists, collects per-order errors into a log window, and then searches
 * again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


namespace PPS.Fertigungsaufträge
{
	public class FertigungsaufträgeLöschenDlg : System.Windows.Forms.Form
	{
		private WindowsControlLibrary.FenvitoDatePicker ucDisponiert;
		private WindowsControlLibrary.FenvitoButton buOK;
		private WindowsControlLibrary.FenvitoButton buCancel;
		private WindowsControlLibrary.FenvitoDatePicker ucEingesteuert;
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private WindowsControlLibrary.FenvitoDatePicker ucErstellt;
		private WindowsControlLibrary.FenvitoCheckBox cbErstellt;
		private WindowsControlLibrary.FenvitoCheckBox cbDisponiert;
		private WindowsControlLibrary.FenvitoCheckBox cbEingesteuert;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Last accepted date for each picker; a Validated handler restores it when the picker is
		/// cleared, and compares against it before clamping.
		/// </summary>
		private System.DateTime dtEingesteuert;
		private System.DateTime dtDisponiert;
		/// <summary>
		/// Shared by the constructor and the three Validated handlers so that value assignments
		/// made while it is set don't start nested searches.
		/// </summary>
		private bool validating;
		private System.DateTime dtErstellt;

		/// <summary>
		/// Result of the last Suchen, which buOK_Click iterates when deleting.
		/// </summary>
		private ArrayList aufträge;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Der Konstruktor
		/// </summary>
		public FertigungsaufträgeLöschenDlg()  
		{
			// Das Fenster wird vom Windows Form-Designer benötigt.
			InitializeComponent();
			// Without a current user there is no database connection, so the constructor stops
			// here: aufträge is never created and no search runs.
			if(Benutzerverwaltung.User.Current == null) 
				return;

			validating = true;
			aufträge = new ArrayList();
			// All three pickers start at 31 Dec 2007, the same upper limit the Validated handlers
			// clamp to.
			dtEingesteuert = new DateTime(2007, 12, 31);
			dtDisponiert = new DateTime(2007, 12, 31);
			dtErstellt = new DateTime(2007, 12, 31);
			ucEingesteuert.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtEingesteuert);
			ucDisponiert.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtDisponiert);
			ucErstellt.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtErstellt);
			validating = false;

			// The designer checks only cbEingesteuert, so the first list holds orders eingesteuert
			// on or before the start date.
			Suchen();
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertigungsaufträgeLöschenDlg));
			this.ucDisponiert = new WindowsControlLibrary.FenvitoDatePicker();
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.buCancel = new WindowsControlLibrary.FenvitoButton();
			this.label = new System.Windows.Forms.Label();
			this.ucEingesteuert = new WindowsControlLibrary.FenvitoDatePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.ucErstellt = new WindowsControlLibrary.FenvitoDatePicker();
			this.cbErstellt = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbDisponiert = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbEingesteuert = new WindowsControlLibrary.FenvitoCheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ucDisponiert
			// 
			this.ucDisponiert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucDisponiert.Location = new System.Drawing.Point(240, 32);
			this.ucDisponiert.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDisponiert.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDisponiert.Name = "ucDisponiert";
			this.ucDisponiert.Protected = true;
			this.ucDisponiert.Size = new System.Drawing.Size(86, 20);
			this.ucDisponiert.TabIndex = 5;
			this.ucDisponiert.TabStop = false;
			this.ucDisponiert.Validated += new System.EventHandler(this.ucDisponiert_Validated);
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.Location = new System.Drawing.Point(131, 128);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(176, 31);
			this.buOK.TabIndex = 9;
			this.buOK.Text = "Fertigungsaufträge löschen";
			this.buOK.UseVisualStyleBackColor = true;
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buCancel
			// 
			this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buCancel.Location = new System.Drawing.Point(315, 128);
			this.buCancel.Name = "buCancel";
			this.buCancel.Size = new System.Drawing.Size(176, 31);
			this.buCancel.TabIndex = 10;
			this.buCancel.Text = "Schließen";
			this.buCancel.UseVisualStyleBackColor = true;
			this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
			// 
			// label
			// 
			this.label.AutoSize = true;
			this.label.Location = new System.Drawing.Point(32, 36);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(193, 13);
			this.label.TabIndex = 2;
			this.label.Text = "Fertigungsaufträge löschen, die bis zum";
			// 
			// ucEingesteuert
			// 
			this.ucEingesteuert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucEingesteuert.Location = new System.Drawing.Point(240, 56);
			this.ucEingesteuert.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucEingesteuert.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucEingesteuert.Name = "ucEingesteuert";
			this.ucEingesteuert.Size = new System.Drawing.Size(86, 20);
			this.ucEingesteuert.TabIndex = 6;
			this.ucEingesteuert.Validated += new System.EventHandler(this.ucEingesteuert_Validated);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(32, 60);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(193, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Fertigungsaufträge löschen, die bis zum";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(336, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 13);
			this.label2.TabIndex = 12;
			this.label2.Text = "eingesteuert wurden.";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(336, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "disponiert wurden.";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(336, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(78, 13);
			this.label4.TabIndex = 15;
			this.label4.Text = "erstellt wurden.";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(32, 12);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(193, 13);
			this.label5.TabIndex = 14;
			this.label5.Text = "Fertigungsaufträge löschen, die bis zum";
			// 
			// ucErstellt
			// 
			this.ucErstellt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucErstellt.Location = new System.Drawing.Point(240, 8);
			this.ucErstellt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucErstellt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucErstellt.Name = "ucErstellt";
			this.ucErstellt.Protected = true;
			this.ucErstellt.Size = new System.Drawing.Size(86, 20);
			this.ucErstellt.TabIndex = 4;
			this.ucErstellt.TabStop = false;
			this.ucErstellt.Validated += new System.EventHandler(this.ucErstellt_Validated);
			// 
			// cbErstellt
			// 
			this.cbErstellt.AutoSize = true;
			this.cbErstellt.Location = new System.Drawing.Point(8, 12);
			this.cbErstellt.Name = "cbErstellt";
			this.cbErstellt.Size = new System.Drawing.Size(15, 14);
			this.cbErstellt.TabIndex = 1;
			this.cbErstellt.UseVisualStyleBackColor = true;
			this.cbErstellt.CheckedChanged += new System.EventHandler(this.cbErstellt_CheckedChanged);
			// 
			// cbDisponiert
			// 
			this.cbDisponiert.AutoSize = true;
			this.cbDisponiert.Location = new System.Drawing.Point(8, 36);
			this.cbDisponiert.Name = "cbDisponiert";
			this.cbDisponiert.Size = new System.Drawing.Size(15, 14);
			this.cbDisponiert.TabIndex = 17;
			this.cbDisponiert.UseVisualStyleBackColor = true;
			this.cbDisponiert.CheckedChanged += new System.EventHandler(this.cbDisponiert_CheckedChanged);
			// 
			// cbEingesteuert
			// 
			this.cbEingesteuert.AutoSize = true;
			this.cbEingesteuert.Checked = true;
			this.cbEingesteuert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbEingesteuert.Location = new System.Drawing.Point(8, 60);
			this.cbEingesteuert.Name = "cbEingesteuert";
			this.cbEingesteuert.Size = new System.Drawing.Size(15, 14);
			this.cbEingesteuert.TabIndex = 18;
			this.cbEingesteuert.UseVisualStyleBackColor = true;
			this.cbEingesteuert.CheckedChanged += new System.EventHandler(this.cbEingesteuert_CheckedChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 104);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(438, 13);
			this.label6.TabIndex = 19;
			this.label6.Text = "Während des Löschens der Fertigungsaufträge sollte kein weiterer Benutzer eingelo" +
				"ggt sein.";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 88);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(155, 13);
			this.label7.TabIndex = 20;
			this.label7.Text = "0 Fertigungsaufträge gefunden.";
			// 
			// FertigungsaufträgeLöschenDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(496, 167);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.cbEingesteuert);
			this.Controls.Add(this.cbDisponiert);
			this.Controls.Add(this.cbErstellt);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.ucErstellt);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ucEingesteuert);
			this.Controls.Add(this.label);
			this.Controls.Add(this.buCancel);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.ucDisponiert);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FertigungsaufträgeLöschenDlg";
			this.Text = "Fertigungsauftäge löschen";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Starts with "1=0" so each enabled filter can simply be appended with OR; with no box
		/// checked the bracket is false and nothing is found. Example: only cbEingesteuert checked
		/// yields "(1=0 OR f.dateEingesteuert &lt;= '&lt;date&gt;' ) AND f.eStatus &lt; 6". The
		/// disponiert filter compares dateAngelegt and also requires eStatus above 1.
		/// </summary>
		private string suchQuery
		{
			get
			{
				string sql = "SELECT f.* FROM fertigungsauftrag f WHERE (1=0 ";
				if(cbEingesteuert.Checked)
					sql += "OR f.dateEingesteuert <= '" + ucEingesteuert.FenvitoValue + "' ";
				if(cbErstellt.Checked)
					sql += "OR f.dateAngelegt <= '" + ucErstellt.FenvitoValue + "' ";
				if(cbDisponiert.Checked)
					sql += "OR (f.dateAngelegt <= '" + ucDisponiert.FenvitoValue + "' AND f.eStatus > 1)";

				return sql + ") AND f.eStatus < 6 ORDER BY aAuftragNummer";
			}
		}



		/// <summary>
		/// Rebuilds aufträge from the current query and prefixes each number by eArt: 1 gives "LA",
		/// 2 gives "UA", anything else "FA"; eArt 2 with number "123" becomes "UA123".
		/// </summary>
		private void Suchen()
		{
			aufträge.Clear();
			using(WindowsControlLibrary.IDataReaderEx reader = 
					  Benutzerverwaltung.User.Current.Datenbankverbindung.
					  getResultReaderEx(suchQuery))
			{
				WindowsControlLibrary.ProgressDialogAsync.StartProgressbar(null, 
							Fenvito.Globalization.Sprachtools.Translate("lade Fertigungsaufträge..."));
				try
				{
					while(reader.Read())
					{
						int id;

						id = reader.GetInt32("AuftragID");

						// A row whose eArt or number can't be read is skipped silently and not
						// counted.
						try
						{
							string typ = "FA";
						
							if(reader.GetInt16("eArt") == 1)
								typ = "LA";						
							if(reader.GetInt16("eArt") == 2)
								typ = "UA";						

							FAWrapper f = new FAWrapper(id, typ + reader.GetNullsafeString("aAuftragNummer"));
							aufträge.Add(f);
						}
						catch
						{
						}
					}
				}
				finally
				{
					// Closes the progress bar even when reading fails.
					WindowsControlLibrary.ProgressDialogAsync.DisposeProgressbar();
				}
			}
			label7.Text = aufträge.Count.ToString() + " Fertigungsaufträge gefunden.";
			// Deleting is only offered when something was found.
			buOK.Enabled = aufträge.Count > 0;
		}

		private void cbEingesteuert_CheckedChanged(object sender, System.EventArgs e)
		{
			// The date can be edited only while its filter is switched on.
			this.ucEingesteuert.Protected = !this.cbEingesteuert.Checked;
			this.Suchen();
		}

		private void cbDisponiert_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ucDisponiert.Protected = !this.cbDisponiert.Checked;
			this.Suchen();
		}

		private void cbErstellt_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ucErstellt.Protected = !this.cbErstellt.Checked;
			this.Suchen();
		}

		/// <summary>
		/// A cleared value falls back to the last accepted date; a changed date after 31 Dec 2007
		/// is reset to that day, so entering 1 Mar 2008 gives 31 Dec 2007.
		/// </summary>
		private void ucErstellt_Validated(object sender, System.EventArgs e)
		{
			if(validating) 
				return;

			// Assigning FenvitoValue inside the handler can raise Validated again; the flag makes
			// that nested call return without a second search.
			this.validating = true;
			if(ucErstellt.FenvitoValue == null)
				ucErstellt.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtErstellt);
			else if(ucErstellt.FenvitoValue.Date != dtErstellt && ucErstellt.FenvitoValue.Date > new DateTime(2007, 12, 31))
				ucErstellt.FenvitoValue = new WindowsControlLibrary.FenvitoDate(new DateTime(2007, 12, 31));
			dtErstellt = ucErstellt.FenvitoValue.Date;
			Suchen();
			this.validating = false;
		}

		/// <summary>
		/// Same rules as ucErstellt_Validated, applied to the disponiert picker and dtDisponiert.
		/// </summary>
		private void ucDisponiert_Validated(object sender, System.EventArgs e)
		{
			if(validating) 
				return;

			this.validating = true;
			if(ucDisponiert.FenvitoValue == null)
				ucDisponiert.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtDisponiert);
			else if(ucDisponiert.FenvitoValue.Date != dtDisponiert && ucDisponiert.FenvitoValue.Date > new DateTime(2007, 12, 31))
				ucDisponiert.FenvitoValue = new WindowsControlLibrary.FenvitoDate(new DateTime(2007, 12, 31));
			dtDisponiert = ucDisponiert.FenvitoValue.Date;
			Suchen();
			this.validating = false;
		}

		/// <summary>
		/// Same rules as ucErstellt_Validated, applied to the eingesteuert picker and
		/// dtEingesteuert.
		/// </summary>
		private void ucEingesteuert_Validated(object sender, System.EventArgs e)
		{
			if(validating) 
				return;

			this.validating = true;
			if(ucEingesteuert.FenvitoValue == null)
				ucEingesteuert.FenvitoValue = new WindowsControlLibrary.FenvitoDate(dtEingesteuert);
			else if(ucEingesteuert.FenvitoValue.Date != dtEingesteuert && ucEingesteuert.FenvitoValue.Date > new DateTime(2007, 12, 31))
				ucEingesteuert.FenvitoValue = new WindowsControlLibrary.FenvitoDate(new DateTime(2007, 12, 31));
			dtEingesteuert = ucEingesteuert.FenvitoValue.Date;
			Suchen();
			this.validating = false;
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			ArrayList errorList = new ArrayList();

			// Searches again first so the list matches the database at the moment of deleting.
			Suchen();
			if(aufträge.Count == 0)
				MessageBox.Show("Es gibt keine Fertigungsaufträge zu löschen.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
			{
				if(System.Windows.Forms.MessageBox.Show("Fertigungsaufträge, die Suchfilter entsprechen, unwiderruflich löschen?", "Achtung", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					return;

				TimeProgress pr = new TimeProgress(true, true, false);

				pr.SetDescription("Bitte warten...");
				pr.SetDetailDescription("");
				// The range is one step larger than the number of orders.
				pr.SetRange(0, aufträge.Count + 1);
				pr.Show();
				int counter = 0;
				foreach(FAWrapper faw in aufträge)
					{
					try
					{
					// Failures of the progress display are ignored so they can't stop the
					// deletion.
					pr.Increment(1);
					}
					catch{}
					counter++;
					// Aborting stops before the current order; orders already deleted stay
					// deleted.
					if(pr.IsAborting)
						break;
					// Löschen von Fertigungsaufträgen, die von anderen gelöscht wurden zu verhindern
					using(WindowsControlLibrary.IDataReaderEx rd = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT AuftragID FROM fertigungsauftrag WHERE AuftragID = " + faw.ID))
					{
						// The row is already gone, so it is skipped without an error entry.
						if(!rd.Read())
							continue;
					}

					pr.SetDetailDescription("Lösche " + faw.Nummer + " - Fertigungsauftrag " + counter + " von " + aufträge.Count);
					try
					{
						Fertigungsauftrag f = new Fertigungsauftrag(faw.ID);
						f.Delete(false);
					}
					catch(Exception exc)
					{
						// Each failure is recorded with the order's prefixed number and the loop
						// continues with the next order.
						errorList.Add(faw.Nummer + ": " + exc.Message);
					}
				}
				pr.Close();

				if(errorList.Count > 0)
				{
					string error = "Folgende Fertigungsaufträge konnten nicht gelöscht werden:\r\n\r\n";
					// Empty entries are left out of the message.
					foreach(string err in errorList)
						if(err != null && err != "")
							error += err + "\r\n";
		
					WindowsControlLibrary.EventLogWindow DLG = new WindowsControlLibrary.EventLogWindow(error);
					DLG.ShowDialog(this);
				}
			}
			// Refreshes the count and the OK button after deleting or after the no-orders message.
			Suchen();
		}

		private void buCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The key configured for the Cancel action closes the dialog through buCancel.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.Cancel))
			{
				this.buCancel.PerformClick();
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		/// <summary>
		/// Holds only the ID and the prefixed number, enough to recheck, load and report each
		/// order.
		/// </summary>
		private class FAWrapper
		{
			public FAWrapper(int id, string nummer)
			{
				this.ID = id;
				this.Nummer = nummer;
			}
			public int ID;
			public string Nummer; 
		}
	}
}
