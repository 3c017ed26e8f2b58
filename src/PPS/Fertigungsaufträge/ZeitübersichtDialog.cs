/*
 * Lists, for one production order, every time slot stored in the ressourcenbelegung table, walking
 * the positions of the order's technology and adding one row per slot. The constructor taking an
 * order sets the caption from its full number and status and fills the list at once through Laden;
 * the parameterless constructor only builds the controls and leaves the list empty. Each row shows
 * the work step, whether the slot is setup or processing, the completion percentage of the
 * matching order position, and start and end time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Fenvito.Globalization;

namespace PPS.Fertigungsaufträge
{
  /// <summary>
  /// Zeigt die Rüst- und Bearbeitungszeiten des übergebenen Fertigungsauftrags an
  /// </summary>
  public class ZeitübersichtDialog : System.Windows.Forms.Form
  {
	private System.Windows.Forms.Button buClose;
	private System.Windows.Forms.GroupBox groupBox1;
	private FenvitoListView lvÜbersicht;
	private System.Windows.Forms.ColumnHeader chArbeitsgang;
	private System.Windows.Forms.ColumnHeader chTyp;
	private System.Windows.Forms.ColumnHeader chBeginn;
	private System.Windows.Forms.ColumnHeader chEnde;
	/// <summary>
	/// Erforderliche Designervariable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.ColumnHeader chFertigZuProzent;
	/// <summary>
	/// Null after the parameterless constructor, which never calls Laden.
	/// </summary>
	private Fertigungsauftrag auftrag;

	public ZeitübersichtDialog()
	{
	  InitializeComponent();
	}

	/// <summary>
	/// Initialisiert eine neue Instanz der ZeitübersichtDialog-Klasse anhand des übergebenen Fertigungsauftrages
	/// </summary>
	public ZeitübersichtDialog(Fertigungsauftrag fa)
	{
	  this.auftrag = fa;
	  //
	  // Erforderlich für die Unterstützung des Windows Form-Designers
	  //
	  InitializeComponent();
	  // Caption example: the translated "Zeitübersicht", the full order number, then the
	  // translated status in brackets.
	  this.Text = Sprachtools.Translate("Zeitübersicht") + " " + fa.VolleNummer + " (" + fa.Status.Bezeichnung_Translate + ")";
	  this.Laden();
	}

	private void buClose_Click(object sender, System.EventArgs e)
	{
	  this.Close();
	}

	private void Laden()
	{
	  FenvitoDataTable zdt = null;

	  foreach (PPS.Planung.Technologien.TechnologiePosition tpos in this.auftrag.Technologie.Positioncollection)
	  {
		// One query per technology position, limited to this order's ID and that position's PosID;
		// a position without slots adds no rows.
		string sSql = "SELECT dateVon, dateBis, eBearbeitungstyp FROM ressourcenbelegung WHERE feauid = " + this.auftrag.ID + " AND posID = " + tpos.PosID;
		zdt = new WindowsControlLibrary.Data.FenvitoDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung, sSql);
		// Looked up once per technology position; its percentage is repeated on every slot row of
		// that position.
		FertigungsauftragPosition fapos = auftrag.FindFapByTechPosID(tpos.PosID);
		while (!zdt.EOF)
		{
		  // The array sized to the column count creates one empty subitem per column, so subitems
		  // can be addressed by each header's Index even though the column order differs ("fertig
		  // zu" sits third).
		  ListViewItem lvi = new ListViewItem(new string[lvÜbersicht.Columns.Count]);
		  lvi.SubItems[this.chArbeitsgang.Index].Text = tpos.Arbeitsgang.Bezeichnung;
		  // Type code 1 is shown as processing; every other value is shown as setup.
		  if (zdt.GetInt32("eBearbeitungstyp") == 1)
		  {
			lvi.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Bearbeitung");
		  }
		  else
		  {
			lvi.SubItems[this.chTyp.Index].Text = Sprachtools.Translate("Rüsten");
		  }
		  lvi.SubItems[this.chBeginn.Index].Text = zdt.GetDateTime("dateVon").ToString();
		  lvi.SubItems[this.chEnde.Index].Text = zdt.GetDateTime("dateBis").ToString();
		  // n0 formats without decimals, e.g. 42.6 gives 43, which is then put into the translated
		  // "{0} %" pattern.
		  lvi.SubItems[this.chFertigZuProzent.Index].Text = Sprachtools.Translate("{0} %", fapos.StatusProzent.ToString("n0"));
		  lvÜbersicht.Items.Add(lvi);
		  // Advances the cursor; without it the loop would never reach EOF.
		  zdt.Next();
		}
	  }
	}
	#region Vom Windows Form-Designer generierter Code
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

	private void InitializeComponent()
	{
	  System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZeitübersichtDialog));
	  this.buClose = new System.Windows.Forms.Button();
	  this.groupBox1 = new System.Windows.Forms.GroupBox();
	  this.lvÜbersicht = new WindowsControlLibrary.FenvitoListView();
	  this.chArbeitsgang = new System.Windows.Forms.ColumnHeader();
	  this.chTyp = new System.Windows.Forms.ColumnHeader();
	  this.chBeginn = new System.Windows.Forms.ColumnHeader();
	  this.chEnde = new System.Windows.Forms.ColumnHeader();
	  this.chFertigZuProzent = new System.Windows.Forms.ColumnHeader();
	  this.groupBox1.SuspendLayout();
	  this.SuspendLayout();
	  // 
	  // buClose
	  // 
	  this.buClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
	  this.buClose.Location = new System.Drawing.Point(424, 248);
	  this.buClose.Name = "buClose";
	  this.buClose.Size = new System.Drawing.Size(80, 24);
	  this.buClose.TabIndex = 0;
	  this.buClose.Text = "&Schließen";
	  this.buClose.Click += new System.EventHandler(this.buClose_Click);
	  // 
	  // groupBox1
	  // 
	  this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
		  | System.Windows.Forms.AnchorStyles.Left)
		  | System.Windows.Forms.AnchorStyles.Right)));
	  this.groupBox1.Controls.Add(this.lvÜbersicht);
	  this.groupBox1.Location = new System.Drawing.Point(0, 0);
	  this.groupBox1.Name = "groupBox1";
	  this.groupBox1.Size = new System.Drawing.Size(512, 240);
	  this.groupBox1.TabIndex = 1;
	  this.groupBox1.TabStop = false;
	  this.groupBox1.Text = "Übersicht";
	  // 
	  // lvÜbersicht
	  // 
	  this.lvÜbersicht.AllowColumnReorder = true;
	  this.lvÜbersicht.BackColor = System.Drawing.SystemColors.Window;
	  this.lvÜbersicht.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				   this.chArbeitsgang,
																				   this.chTyp,
																				   this.chFertigZuProzent,
																				   this.chBeginn,
																				   this.chEnde});
	  this.lvÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
	  this.lvÜbersicht.ForeColor = System.Drawing.SystemColors.ControlText;
	  this.lvÜbersicht.FullRowSelect = true;
	  this.lvÜbersicht.GridLines = true;
	  this.lvÜbersicht.HideSelection = false;
	  this.lvÜbersicht.Location = new System.Drawing.Point(3, 16);
	  this.lvÜbersicht.MultiSelect = true;
	  this.lvÜbersicht.Name = "lvÜbersicht";
	  this.lvÜbersicht.Protected = false;
	  this.lvÜbersicht.Size = new System.Drawing.Size(506, 221);
	  this.lvÜbersicht.TabIndex = 0;
	  this.lvÜbersicht.View = System.Windows.Forms.View.Details;
	  // 
	  // chArbeitsgang
	  // 
	  this.chArbeitsgang.Text = "Arbeitsgang";
	  this.chArbeitsgang.Width = 96;
	  // 
	  // chTyp
	  // 
	  this.chTyp.Text = "Typ";
	  this.chTyp.Width = 105;
	  // 
	  // chBeginn
	  // 
	  this.chBeginn.Text = "Beginn";
	  this.chBeginn.Width = 89;
	  // 
	  // chEnde
	  // 
	  this.chEnde.Text = "Ende";
	  this.chEnde.Width = 104;
	  // 
	  // chFertigZuProzent
	  // 
	  this.chFertigZuProzent.Text = "fertig zu";
	  // 
	  // ZeitübersichtDialog
	  // 
	  this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
	  this.ClientSize = new System.Drawing.Size(512, 277);
	  this.ControlBox = false;
	  this.Controls.Add(this.groupBox1);
	  this.Controls.Add(this.buClose);
	  this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	  this.Name = "ZeitübersichtDialog";
	  this.Text = "Zeitübersicht";
	  this.groupBox1.ResumeLayout(false);
	  this.ResumeLayout(false);
	}
	#endregion
  }
}
