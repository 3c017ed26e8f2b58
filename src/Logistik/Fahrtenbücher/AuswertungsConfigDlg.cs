/*
 * Collects the settings for a logbook or cost report: a date range, trip-type checkboxes, an
 * optional driver and text filter, and a driver-name option, all read back through read-only
 * properties. The constructor presets the range to the current month. For a logbook report it
 * fills the driver combo box and keeps the source list in the combo's Tag. For a cost report it
 * hides everything but the time period group, and it refuses tax reports. The checkbox handlers
 * switch the driver combo and the text box on and off. The Closing handler checks the driver
 * choice and settles Tag for the Fahrer property.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;
using Logistik.Tools;
using WindowsControlLibrary;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Dialog zur Einstellung einer Auswertung.
	/// </summary>
	public class AuswertungsConfigDlg : FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbOptionen;
		private System.Windows.Forms.CheckBox cbFahrernamen;
		private System.Windows.Forms.Button btnFAStd;
		private System.Windows.Forms.GroupBox gbFilter;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox tbTextFilter;
		private System.Windows.Forms.CheckBox cbTextFilter;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox cbWA;
		private System.Windows.Forms.CheckBox cbPrivat;
		private System.Windows.Forms.CheckBox cbGeschäft;
		private System.Windows.Forms.ComboBox cobFahrer;
		private System.Windows.Forms.CheckBox cbFahrer;
		private System.Windows.Forms.GroupBox gbZeitraum;
		private System.Windows.Forms.Button btnVJBis;
		private System.Windows.Forms.Button btnJahrAnfangBis;
		private System.Windows.Forms.Button btnVJVon;
		private System.Windows.Forms.Button btnJahrAnfangVon;
		private FenvitoLabel label2;
		private FenvitoLabel label1;
		private FenvitoDatePicker pickVon;
		private System.Windows.Forms.RadioButton rbStartZiel;
		private System.Windows.Forms.RadioButton rbNutzung;
		private System.Windows.Forms.RadioButton rbInfo;
		private FenvitoDatePicker pickBis;

		#region Windows Form Designer generated code
		/// <summary>
		/// The defaults set here are what the caller gets if the user changes nothing: all three
		/// trip types ticked, Start/Ziel selected, the text filter set to "*", and the combo box
		/// and text box disabled until their checkboxes are ticked. Both pickers accept dates from
		/// 1900 up to the first day of 9999.
		/// </summary>
		private void InitializeComponent() 
		{
			this.gbOptionen = new System.Windows.Forms.GroupBox();
			this.cbFahrernamen = new System.Windows.Forms.CheckBox();
			this.btnFAStd = new System.Windows.Forms.Button();
			this.gbFilter = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rbInfo = new System.Windows.Forms.RadioButton();
			this.rbNutzung = new System.Windows.Forms.RadioButton();
			this.rbStartZiel = new System.Windows.Forms.RadioButton();
			this.tbTextFilter = new System.Windows.Forms.TextBox();
			this.cbTextFilter = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cbWA = new System.Windows.Forms.CheckBox();
			this.cbPrivat = new System.Windows.Forms.CheckBox();
			this.cbGeschäft = new System.Windows.Forms.CheckBox();
			this.cobFahrer = new System.Windows.Forms.ComboBox();
			this.cbFahrer = new System.Windows.Forms.CheckBox();
			this.gbZeitraum = new System.Windows.Forms.GroupBox();
			this.btnVJBis = new System.Windows.Forms.Button();
			this.btnJahrAnfangBis = new System.Windows.Forms.Button();
			this.btnVJVon = new System.Windows.Forms.Button();
			this.btnJahrAnfangVon = new System.Windows.Forms.Button();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.pickVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.pickBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.gbOptionen.SuspendLayout();
			this.gbFilter.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.gbZeitraum.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbOptionen
			// 
			this.gbOptionen.Controls.Add(this.cbFahrernamen);
			this.gbOptionen.Controls.Add(this.btnFAStd);
			this.gbOptionen.Location = new System.Drawing.Point(0, 264);
			this.gbOptionen.Name = "gbOptionen";
			this.gbOptionen.Size = new System.Drawing.Size(378, 48);
			this.gbOptionen.TabIndex = 1013;
			this.gbOptionen.TabStop = false;
			this.gbOptionen.Text = "Sonstige Optionen";
			// 
			// cbFahrernamen
			// 
			this.cbFahrernamen.Location = new System.Drawing.Point(8, 16);
			this.cbFahrernamen.Name = "cbFahrernamen";
			this.cbFahrernamen.Size = new System.Drawing.Size(160, 24);
			this.cbFahrernamen.TabIndex = 1010;
			this.cbFahrernamen.Text = "Fahrernamen ausgeben";
			// 
			// btnFAStd
			// 
			this.btnFAStd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFAStd.Location = new System.Drawing.Point(264, 16);
			this.btnFAStd.Name = "btnFAStd";
			this.btnFAStd.Size = new System.Drawing.Size(104, 24);
			this.btnFAStd.TabIndex = 1009;
			this.btnFAStd.Text = "Standard für FA";
			this.toolTip.SetToolTip(this.btnFAStd, "Standardeinstellung für das Finanzamt");
			this.btnFAStd.Click += new System.EventHandler(this.btnFAStd_Click);
			// 
			// gbFilter
			// 
			this.gbFilter.Controls.Add(this.panel2);
			this.gbFilter.Controls.Add(this.panel1);
			this.gbFilter.Location = new System.Drawing.Point(0, 80);
			this.gbFilter.Name = "gbFilter";
			this.gbFilter.Size = new System.Drawing.Size(378, 184);
			this.gbFilter.TabIndex = 1012;
			this.gbFilter.TabStop = false;
			this.gbFilter.Text = "Filter";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rbInfo);
			this.panel2.Controls.Add(this.rbNutzung);
			this.panel2.Controls.Add(this.rbStartZiel);
			this.panel2.Controls.Add(this.tbTextFilter);
			this.panel2.Controls.Add(this.cbTextFilter);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(3, 109);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(372, 72);
			this.panel2.TabIndex = 1;
			// 
			// rbInfo
			// 
			this.rbInfo.Location = new System.Drawing.Point(240, 48);
			this.rbInfo.Name = "rbInfo";
			this.rbInfo.TabIndex = 5;
			this.rbInfo.Text = "Info";
			// 
			// rbNutzung
			// 
			this.rbNutzung.Location = new System.Drawing.Point(240, 24);
			this.rbNutzung.Name = "rbNutzung";
			this.rbNutzung.TabIndex = 4;
			this.rbNutzung.Text = "Nutzung";
			// 
			// rbStartZiel
			// 
			this.rbStartZiel.Checked = true;
			this.rbStartZiel.Location = new System.Drawing.Point(240, 0);
			this.rbStartZiel.Name = "rbStartZiel";
			this.rbStartZiel.Size = new System.Drawing.Size(120, 24);
			this.rbStartZiel.TabIndex = 3;
			this.rbStartZiel.TabStop = true;
			this.rbStartZiel.Text = "Start oder Zielort";
			// 
			// tbTextFilter
			// 
			this.tbTextFilter.Enabled = false;
			this.tbTextFilter.Location = new System.Drawing.Point(8, 40);
			this.tbTextFilter.Name = "tbTextFilter";
			this.tbTextFilter.Size = new System.Drawing.Size(216, 21);
			this.tbTextFilter.TabIndex = 2;
			this.tbTextFilter.Text = "*";
			// 
			// cbTextFilter
			// 
			this.cbTextFilter.Location = new System.Drawing.Point(8, 8);
			this.cbTextFilter.Name = "cbTextFilter";
			this.cbTextFilter.Size = new System.Drawing.Size(216, 24);
			this.cbTextFilter.TabIndex = 1;
			this.cbTextFilter.Text = "Filter nach Textbestandteilen";
			this.cbTextFilter.CheckedChanged += new System.EventHandler(this.cbTextFilter_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cbWA);
			this.panel1.Controls.Add(this.cbPrivat);
			this.panel1.Controls.Add(this.cbGeschäft);
			this.panel1.Controls.Add(this.cobFahrer);
			this.panel1.Controls.Add(this.cbFahrer);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(3, 17);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(372, 79);
			this.panel1.TabIndex = 0;
			// 
			// cbWA
			// 
			this.cbWA.Checked = true;
			this.cbWA.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbWA.Location = new System.Drawing.Point(240, 56);
			this.cbWA.Name = "cbWA";
			this.cbWA.Size = new System.Drawing.Size(128, 24);
			this.cbWA.TabIndex = 4;
			this.cbWA.Text = "Fahrten W/A";
			// 
			// cbPrivat
			// 
			this.cbPrivat.Checked = true;
			this.cbPrivat.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbPrivat.Location = new System.Drawing.Point(240, 32);
			this.cbPrivat.Name = "cbPrivat";
			this.cbPrivat.Size = new System.Drawing.Size(128, 24);
			this.cbPrivat.TabIndex = 3;
			this.cbPrivat.Text = "Privatfahrten";
			// 
			// cbGeschäft
			// 
			this.cbGeschäft.Checked = true;
			this.cbGeschäft.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbGeschäft.Location = new System.Drawing.Point(240, 8);
			this.cbGeschäft.Name = "cbGeschäft";
			this.cbGeschäft.Size = new System.Drawing.Size(128, 24);
			this.cbGeschäft.TabIndex = 2;
			this.cbGeschäft.Text = "Geschäftsfahrten";
			// 
			// cobFahrer
			// 
			this.cobFahrer.Enabled = false;
			this.cobFahrer.Location = new System.Drawing.Point(8, 40);
			this.cobFahrer.Name = "cobFahrer";
			this.cobFahrer.Size = new System.Drawing.Size(216, 23);
			this.cobFahrer.TabIndex = 1;
			this.cobFahrer.Text = "Bitte Fahrer wählen";
			// 
			// cbFahrer
			// 
			this.cbFahrer.Location = new System.Drawing.Point(8, 8);
			this.cbFahrer.Name = "cbFahrer";
			this.cbFahrer.Size = new System.Drawing.Size(216, 24);
			this.cbFahrer.TabIndex = 0;
			this.cbFahrer.Text = "Fahrten eines bestimmten Fahrers";
			this.cbFahrer.CheckedChanged += new System.EventHandler(this.cbFahrer_CheckedChanged);
			// 
			// gbZeitraum
			// 
			this.gbZeitraum.Controls.Add(this.btnVJBis);
			this.gbZeitraum.Controls.Add(this.btnJahrAnfangBis);
			this.gbZeitraum.Controls.Add(this.btnVJVon);
			this.gbZeitraum.Controls.Add(this.btnJahrAnfangVon);
			this.gbZeitraum.Controls.Add(this.label2);
			this.gbZeitraum.Controls.Add(this.label1);
			this.gbZeitraum.Controls.Add(this.pickVon);
			this.gbZeitraum.Controls.Add(this.pickBis);
			this.gbZeitraum.Location = new System.Drawing.Point(0, 0);
			this.gbZeitraum.Name = "gbZeitraum";
			this.gbZeitraum.Size = new System.Drawing.Size(378, 80);
			this.gbZeitraum.TabIndex = 1011;
			this.gbZeitraum.TabStop = false;
			this.gbZeitraum.Text = "Zeitraum";
			// 
			// btnVJBis
			// 
			this.btnVJBis.Location = new System.Drawing.Point(248, 48);
			this.btnVJBis.Name = "btnVJBis";
			this.btnVJBis.Size = new System.Drawing.Size(32, 24);
			this.btnVJBis.TabIndex = 1009;
			this.btnVJBis.Text = "VJ";
			this.btnVJBis.Click += new System.EventHandler(this.btnVJBis_Click);
			// 
			// btnJahrAnfangBis
			// 
			this.btnJahrAnfangBis.Location = new System.Drawing.Point(280, 48);
			this.btnJahrAnfangBis.Name = "btnJahrAnfangBis";
			this.btnJahrAnfangBis.Size = new System.Drawing.Size(88, 24);
			this.btnJahrAnfangBis.TabIndex = 1008;
			this.btnJahrAnfangBis.Text = "Jahresende";
			this.btnJahrAnfangBis.Click += new System.EventHandler(this.btnJahrAnfangBis_Click);
			// 
			// btnVJVon
			// 
			this.btnVJVon.Location = new System.Drawing.Point(16, 48);
			this.btnVJVon.Name = "btnVJVon";
			this.btnVJVon.Size = new System.Drawing.Size(32, 24);
			this.btnVJVon.TabIndex = 1007;
			this.btnVJVon.Text = "VJ";
			this.btnVJVon.Click += new System.EventHandler(this.btnVJVon_Click);
			// 
			// btnJahrAnfangVon
			// 
			this.btnJahrAnfangVon.Location = new System.Drawing.Point(48, 48);
			this.btnJahrAnfangVon.Name = "btnJahrAnfangVon";
			this.btnJahrAnfangVon.Size = new System.Drawing.Size(88, 24);
			this.btnJahrAnfangVon.TabIndex = 1006;
			this.btnJahrAnfangVon.Text = "Jahresanfang";
			this.btnJahrAnfangVon.Click += new System.EventHandler(this.btnJahrAnfangVon_Click);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(248, 25);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 24);
			this.label2.TabIndex = 1004;
			this.label2.Text = "bis";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 24);
			this.label1.TabIndex = 1003;
			this.label1.Text = "von";
			// 
			// pickVon
			// 
			this.pickVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.pickVon.Format = System.Windows.Forms.DateTimePickerFormat.Long;
			this.pickVon.Location = new System.Drawing.Point(48, 24);
			this.pickVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickVon.Name = "pickVon";
			this.pickVon.Size = new System.Drawing.Size(88, 24);
			this.pickVon.TabIndex = 1001;
			// 
			// pickBis
			// 
			this.pickBis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pickBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((Byte)(0)));
			this.pickBis.Location = new System.Drawing.Point(280, 25);
			this.pickBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickBis.Name = "pickBis";
			this.pickBis.Size = new System.Drawing.Size(88, 24);
			this.pickBis.TabIndex = 1002;
			// 
			// AuswertungsConfigDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(378, 351);
			this.Controls.Add(this.gbOptionen);
			this.Controls.Add(this.gbFilter);
			this.Controls.Add(this.gbZeitraum);
			this.Name = "AuswertungsConfigDlg";
			this.Text = "Bericht erstellen";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AuswertungsConfigDlg_Closing);
			this.Controls.SetChildIndex(this.gbZeitraum, 0);
			this.Controls.SetChildIndex(this.gbFilter, 0);
			this.Controls.SetChildIndex(this.gbOptionen, 0);
			this.gbOptionen.ResumeLayout(false);
			this.gbFilter.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.gbZeitraum.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public AuswertungsConfigDlg(int FahrzeugID, Auswertungstyp typ)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Vorbelegung Start/Endzeitraum auf aktuellen Monat
			pickVon.FenvitoValue = new FenvitoDate(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1));
			// The end of the month is built as the first of this month at 23:59:59, plus one
			// month, minus one day. For example, March 1 23:59:59 becomes April 1, then March 31
			// 23:59:59, which also covers February in leap years.
			DateTime tempDatum = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59);
			tempDatum = tempDatum.AddMonths(1);
			tempDatum = tempDatum.Subtract(new TimeSpan(1, 0, 0, 0));
			this.pickBis.FenvitoValue = new FenvitoDate(tempDatum);

			// Any other report type falls to default and keeps the full dialog with an empty
			// driver combo. Tag stays null in that case, so Closing skips the driver check and
			// Fahrer returns null.
			switch (typ)
			{
				case Auswertungstyp.Fahrtenbuch:
					// Fahrerliste holen
					ArrayList srcListe = FBToolkit.GetFahrernamen();
					// The full list is kept in Tag so that Closing can map the selected index back
					// to a Fahrerdaten.
					this.cobFahrer.Tag = srcListe;
					foreach (Fahrerdaten f in srcListe)
					{
						this.cobFahrer.Items.Add(f.Name);
					}
					break;
				case Auswertungstyp.Kosten:
						// Company reports hide the filter and option groups and shrink the dialog
						// to the time period group. No driver list is loaded, so Tag stays null
						// and Closing does no driver check.
						this.gbOptionen.Visible = false;
						this.gbFilter.Visible = false;
						// Only the height changes, from 351 to 120; the width is kept. The time
						// period group itself is 80 high.
						this.ClientSize = new System.Drawing.Size(ClientSize.Width, 120);
					break;
				// Tax reports are refused here; the constructor throws for this type.
				case Auswertungstyp.Steuerbetrachtung:
					throw new ArgumentException(Sprachtools.Translate("Für die Auswertung Steuerbetrachtung bitte AuswertungSteuerDlg aufrufen."));
				default:
					break;
			}
		}

		public DateTime Von
		{
			get
			{
				return this.pickVon.Value;
			}
		}
		public DateTime Bis
		{
			get
			{
				return this.pickBis.Value;
			}
		}
		/// <summary>
		/// Read this only after the dialog has closed. Before that, Tag still holds the ArrayList,
		/// and the cast would throw.
		/// </summary>
		public Fahrerdaten Fahrer
		{
			get
			{
				if (cobFahrer.Tag != null)
				{
					return (Fahrerdaten)cobFahrer.Tag;
				}
				else
				{
					return null;
				}
			}
		}
		public bool ShowGeschäftlich
		{
			get
			{
				return this.cbGeschäft.Checked;
			}
		}
		public bool ShowPrivat
		{
			get
			{
				return this.cbPrivat.Checked;
			}
		}
		public bool ShowWA
		{
			get
			{
				return this.cbWA.Checked;
			}
		}
		public bool IsTextFilter
		{
			get
			{
				return this.cbTextFilter.Checked;
			}
		}
		/// <summary>
		/// This returns the box's text even while IsTextFilter is false, and "*" when it was never
		/// edited, so IsTextFilter decides whether the text applies at all.
		/// </summary>
		public string TextFilter
		{
			get
			{
				return this.tbTextFilter.Text;
			}
		}
		/// <summary>
		/// The three radio buttons share panel2, so only one of FilterInStartZiel, FilterInNutzung
		/// and FilterInBemerkung is true at a time. Start/Ziel is the default.
		/// </summary>
		public bool FilterInStartZiel
		{
			get
			{
				return this.rbStartZiel.Checked;
			}
		}
		public bool FilterInNutzung
		{
			get
			{
				return this.rbNutzung.Checked;
			}
		}
		public bool FilterInBemerkung
		{
			get
			{
				return this.rbInfo.Checked;
			}
		}
		public bool ShowFahrernamen
		{
			get
			{
				return this.cbFahrernamen.Checked;
			}
		}

		#region Events

		/// <summary>
		/// Unticking only disables the combo box and keeps its selected index. Closing looks at
		/// cbFahrer.Checked, so the leftover selection is ignored.
		/// </summary>
		private void cbFahrer_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbFahrer.Checked == true)
			{
				cobFahrer.Enabled = true;
			}
			else
			{
				cobFahrer.Enabled = false;
			}
		}

		private void cbTextFilter_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbTextFilter.Checked == true)
			{
				tbTextFilter.Enabled = true;
			}
			else
			{
				tbTextFilter.Enabled = false;
			}
		}

		#endregion

		#region Standardwerte

		/// <summary>
		/// Preset for the tax office: the whole current year, all trip types, and no driver or text
		/// filter.
		/// </summary>
		private void btnFAStd_Click(object sender, System.EventArgs e)
		{
			// Setting cbTextFilter and cbFahrer to false raises their CheckedChanged handlers,
			// which also disable the text box and the driver combo.
			cbTextFilter.Checked = false;
			cbFahrernamen.Checked = false;
			cbFahrer.Checked = false;
			cbGeschäft.Checked = true;
			cbPrivat.Checked = true;
			cbWA.Checked = true;

			// The start is January 1 at midnight and the end is December 31 at 23:59:59, so trips
			// on the last day of the year fall inside the range.
			pickVon.FenvitoValue = new FenvitoDate(new DateTime(DateTime.Now.Year, 1, 1));
			pickBis.FenvitoValue = new FenvitoDate(new DateTime(DateTime.Now.Year, 12, 31, 23, 59, 59));
		}
		private void btnJahrAnfangVon_Click(object sender, System.EventArgs e)
		{
			pickVon.FenvitoValue = new FenvitoDate(new DateTime(DateTime.Now.Year, 1, 1));
		}

		private void btnJahrAnfangBis_Click(object sender, System.EventArgs e)
		{
			pickBis.FenvitoValue = new FenvitoDate(new DateTime(DateTime.Now.Year, 12, 31, 23, 59, 59));
		}

		private void btnVJVon_Click(object sender, System.EventArgs e)
		{
			// DateTime.Now.Year - 1 gives January 1 of the previous year at midnight, which pairs
			// with btnVJBis for a full previous-year range.
			pickVon.FenvitoValue = new FenvitoDate(new DateTime(DateTime.Now.Year - 1, 1, 1));
		}

		private void btnVJBis_Click(object sender, System.EventArgs e)
		{
			// Unlike the other end dates, this one is midnight with no 23:59:59, so trips later on
			// December 31 of last year may fall outside the range.
			pickBis.FenvitoValue = new FenvitoDate(new DateTime(DateTime.Now.Year - 1, 12, 31));
		}
		#endregion

		#region dann werden die Daten übergeben
		/// <summary>
		/// Closing is cancelled only when a driver list was loaded, the driver box is ticked and no
		/// driver is selected. In every other case the dialog closes and Tag is settled for the
		/// Fahrer property.
		/// </summary>
		private void AuswertungsConfigDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// wurden überhaupt Fahrerdaten geladen?
			if (cobFahrer.Tag != null)
			{
				// kein Fahrer und Checkbox ist gesetzt
				if (cobFahrer.SelectedIndex == -1 && cbFahrer.Checked)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte einen Fahrer wählen."));
					// With the close cancelled, Tag still holds the driver list, so the user can
					// pick a driver and close again and this check runs once more.
					e.Cancel = true;
				}
				else
				{
					e.Cancel = false;
					// When the box is ticked, the index must be valid here: the first branch
					// already caught -1, so fL can be indexed directly.
					if(cbFahrer.Checked) 
					{
						// Fahrer holen, so integer-Problem mit der Liste vermieden ;)
						ArrayList fL = (ArrayList) cobFahrer.Tag;
						// Tag changes meaning here: it held the ArrayList of all drivers and from
						// now on holds the one Fahrerdaten chosen, which the Fahrer property
						// casts. The index lines up with the list because the items were added in
						// list order.
						cobFahrer.Tag = (fL[cobFahrer.SelectedIndex] as Fahrerdaten);
					} 
					else 
					{
						// A null Tag makes Fahrer return null, which means no driver filter.
						cobFahrer.Tag = null;
					}
				}
			}
		}
		#endregion
	}
}
