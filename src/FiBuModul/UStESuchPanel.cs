/*
 * Lists USt positions from the ustpositionen table: one bold header row per position, followed by
 * that position's detail lines. The constructor fills the year combo box with the distinct years
 * found. Changing the year, or calling SucheBeginnen, reloads the list through SucheBeginnen_USt
 * for the kind set in Typ. The queries need dbConn, which comes from DataBase or the User setter;
 * until then a search does nothing.
 */
namespace FiBuModul
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Fenvito.Dal;
	using Fenvito.Dal.Schema;

	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Data;

	/// <summary>
	/// Suchpanel für die USt-Positionen.
	/// </summary>
	public class UStESuchPanel : WindowsControlLibrary.SuchPanel
	{
		int displayMax;
		private WindowsControlLibrary.FenvitoLabel zlYear;
		private WindowsControlLibrary.FenvitoComboBox zcbYear;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.FenvitoListView lvUSTDetailliertListView;
		private System.Windows.Forms.ColumnHeader chUSTID;
		private System.Windows.Forms.ColumnHeader chBereich;
		private System.Windows.Forms.ColumnHeader chUSTZeile;
		private System.Windows.Forms.ColumnHeader chUSTSpalte;
		private System.Windows.Forms.ColumnHeader chKZ;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.Drawing.Font detailFont;

		WindowsControlLibrary.UStVoranmeldungArt typ;

		public UStESuchPanel()
		{
			this.displayMax = 5000;
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Without a current user no years are read, so the combo box keeps only "Alle".
			if (Benutzerverwaltung.User.Current == null)
				return;

			// Daten in Jahrgang-Combobox eintragen
			TableColumn id = Tables.Ustpositionen.Jahr;

			SelectQuery query = new SelectQuery();
			query.Distinct();
			query.Select(id);
			query.From(Tables.Ustpositionen);
			query.Where(id > 0);
			// Descending order puts the newest year right after "Alle" and the oldest year last.
			query.OrderBy(id, Fenvito.Dal.SortOrder.Desc);

			using (DataReaderEx dre = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(query.QueryString))
			{
				while (dre.Read())
				{
					// Years are stored as strings; SucheBeginnen_USt parses the selected text back
					// to int.
					this.zcbYear.Items.Add(dre.GetString(0));
				}
			}

			// Selects the last entry, which is the oldest year, or "Alle" when no year was found.
			// This raises SelectedIndexChanged and so starts a search, which returns at once while
			// dbConn is still null.
			this.zcbYear.SelectedIndex = this.zcbYear.Items.Count - 1;
		}

		public int DisplayMax
		{
			get { return this.displayMax; }
			set { this.displayMax = value; }
		}

		public WindowsControlLibrary.DB_Connection DataBase
		{
			set {this.dbConn = value;}
		}

		public WindowsControlLibrary.FenvitoListView UStDetailliertListView
		{
			get{return this.lvUSTDetailliertListView;}
		}

		public WindowsControlLibrary.UStVoranmeldungArt Typ
		{
			get {return this.typ;}
			set {this.typ = value;}
		}


		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// detailFont is created by the first search and shared by every header row, so it
				// is freed together with the panel.
				if (this.detailFont != null)
				{
					this.detailFont.Dispose();
					this.detailFont = null;
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.zlYear = new WindowsControlLibrary.FenvitoLabel();
			this.zcbYear = new WindowsControlLibrary.FenvitoComboBox();
			this.lvUSTDetailliertListView = new WindowsControlLibrary.FenvitoListView();
			this.chUSTID = new System.Windows.Forms.ColumnHeader();
			this.chBereich = new System.Windows.Forms.ColumnHeader();
			this.chUSTZeile = new System.Windows.Forms.ColumnHeader();
			this.chUSTSpalte = new System.Windows.Forms.ColumnHeader();
			this.chKZ = new System.Windows.Forms.ColumnHeader();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// zlYear
			// 
			this.zlYear.Location = new System.Drawing.Point(3, 0);
			this.zlYear.Name = "zlYear";
			this.zlYear.Size = new System.Drawing.Size(64, 23);
			this.zlYear.TabIndex = 5;
			this.zlYear.Text = "Ab Jahr";
			this.zlYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zcbYear
			// 
			this.zcbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zcbYear.Items.AddRange(new object[] {
														 "Alle"});
			this.zcbYear.Location = new System.Drawing.Point(88, 0);
			this.zcbYear.Name = "zcbYear";
			this.zcbYear.Size = new System.Drawing.Size(96, 23);
			this.zcbYear.TabIndex = 4;
			this.zcbYear.SelectedIndexChanged += new System.EventHandler(this.zcbYear_SelectedIndexChanged);
			// 
			// lvUSTDetailliertListView
			// 
			this.lvUSTDetailliertListView.AllowColumnReorder = true;
			this.lvUSTDetailliertListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvUSTDetailliertListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvUSTDetailliertListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									   this.chUSTID,
																									   this.chBereich,
																									   this.chUSTZeile,
																									   this.chUSTSpalte,
																									   this.chKZ});
			this.lvUSTDetailliertListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUSTDetailliertListView.FullRowSelect = true;
			this.lvUSTDetailliertListView.GridLines = true;
			this.lvUSTDetailliertListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvUSTDetailliertListView.HideSelection = false;
			this.lvUSTDetailliertListView.Location = new System.Drawing.Point(0, 40);
			this.lvUSTDetailliertListView.Name = "lvUSTDetailliertListView";
			this.lvUSTDetailliertListView.Protected = false;
			this.lvUSTDetailliertListView.Size = new System.Drawing.Size(640, 176);
			this.lvUSTDetailliertListView.TabIndex = 3;
			this.lvUSTDetailliertListView.UseCompatibleStateImageBehavior = false;
			this.lvUSTDetailliertListView.View = System.Windows.Forms.View.Details;
			// 
			// chUSTID
			// 
			this.chUSTID.Text = "USt-ID";
			this.chUSTID.Width = 55;
			// 
			// chBereich
			// 
			this.chBereich.Text = "USt-Posten";
			this.chBereich.Width = 374;
			// 
			// chUSTZeile
			// 
			this.chUSTZeile.Text = "USt-Zeile";
			this.chUSTZeile.Width = 71;
			// 
			// chUSTSpalte
			// 
			this.chUSTSpalte.Text = "USt-Spalte";
			this.chUSTSpalte.Width = 73;
			// 
			// chKZ
			// 
			this.chKZ.Text = "Kennzahl";
			this.chKZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chKZ.Width = 63;
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// UStESuchPanel
			// 
			this.Controls.Add(this.lvUSTDetailliertListView);
			this.Controls.Add(this.zcbYear);
			this.Controls.Add(this.zlYear);
			this.Name = "UStESuchPanel";
			this.Size = new System.Drawing.Size(640, 216);
			this.ResumeLayout(false);

		}
		#endregion

		public override void SuchfeldFokussieren()
		{
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen_USt(this.typ);
		}

		public override void Listenwechsel()
		{
			this.lvUSTDetailliertListView.Focus();
			this.lvUSTDetailliertListView.Select();

			if (this.lvUSTDetailliertListView.Items.Count > 0)
				this.lvUSTDetailliertListView.Items[0].Selected = true;
		}

		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get {return this.lvUSTDetailliertListView;}
		}

		public override Benutzerverwaltung.User User
		{
			set
			{
				this.user = value;

				if (value != null)
				{
					// A null user leaves the previous connection in place.
					this.dbConn = this.user.Datenbankverbindung;
				}
			}
		}

		#region Hilfmethoden
		private void SucheBeginnen_USt(WindowsControlLibrary.UStVoranmeldungArt art)
		{
			// Returns before the list is cleared, so any earlier items stay visible.
			if (this.dbConn == null)
				return;

			this.lvUSTDetailliertListView.Items.Clear();

			IList drs = null;
			if (this.detailFont == null)
				this.detailFont = new Font("Arial", 12, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			System.Drawing.Font fontdetailliert = this.detailFont;
			// One row per position. Example: Typ Jährliche with "Alle" selected gives WHERE eTyp>0
			// AND UStSpalte>0 AND Options BETWEEN -1 AND 0 GROUP BY UstPosition, with no year
			// filter. Any other kind uses eTyp=0, and a chosen year adds AND Jahr= with that year.
			drs = this.dbConn.getmore
				(
				"SELECT UstPosition,aBezeichnung FROM ustpositionen" + string.Format(" WHERE eTyp{0}0",(art == WindowsControlLibrary.UStVoranmeldungArt.Jährliche ? '>' : '=')) + " AND UStSpalte>0 AND Options BETWEEN -1 AND 0" + 
				(this.zcbYear.SelectedIndex == 0 ? "" : " AND Jahr=" + int.Parse(this.zcbYear.Text)) +
				" GROUP BY UstPosition"
				);

			foreach(IList ilDr in drs)
			{
				#region Detalliert hinzufügen
				ListViewItem lvi = new ListViewItem(ilDr[0].ToString());
				lvi.SubItems.Add(ilDr[1].ToString());

				// Header rows are bold and get no Tag, which sets them apart from the detail rows.
				lvi.Font = fontdetailliert;
				lvUSTDetailliertListView.Items.Add(lvi);
				#endregion

				#region Detaillierte Items hinzufügen
				// Repeats the kind filter for this one position; with "Alle" the year part becomes
				// Jahr>=0, so the clause still has a complete comparison.
				string strWhere = 
					string.Format(" WHERE eTyp{0}0 AND UstPosition={1} AND Jahr{2}",(art == WindowsControlLibrary.UStVoranmeldungArt.Jährliche ? '>' : '='),ilDr[0].ToString(),(this.zcbYear.SelectedIndex == 0 ? ">=0"  : "=" + int.Parse(this.zcbYear.Text)));

				IList drdetails = this.dbConn.getmore
					(
					"SELECT UStID,aDetailliert,UStZeile,UStSpalte,Kennzahl FROM ustpositionen" + strWhere + " AND UStSpalte>0 " +
					"AND Options BETWEEN -1 AND 0" + " ORDER BY UStZeile,UStSpalte"
					);

				foreach(IList ilDrDetail in drdetails)
				{
					// Detail rows leave the first column empty and indent the description by five
					// spaces; the UStID goes into Tag as int rather than into a column.
					lvi = new ListViewItem();
					lvi.SubItems.Add("     " + ilDrDetail[1].ToString());
					lvi.SubItems.Add(ilDrDetail[2].ToString());
					lvi.SubItems.Add(ilDrDetail[3].ToString());
					lvi.SubItems.Add(ilDrDetail[4].ToString());
					lvi.Tag = int.Parse(ilDrDetail[0].ToString());
					lvUSTDetailliertListView.Items.Add(lvi);
				}
				#endregion
			}
		}
		#endregion

		/// <summary>
		/// Stops first, so each start of the timer leads to a single search.
		/// </summary>
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			this.suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}

		private void zcbYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SucheBeginnen();
		}
	}
}
