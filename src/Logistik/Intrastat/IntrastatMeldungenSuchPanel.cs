/*
 * Shows Intrastat reports in a searchable list: the search text, the chosen field and a from/to
 * date range are turned into a SQL SELECT on the IntrastatMeldungen table. That query is handed to
 * the virtual list view, which loads the rows keyed by IntraMeldungsID. Changing the text, the
 * field or either date reruns the query, but only once a user is set. AddListViewItem and
 * UpdateListViewItem insert or refresh single rows without a new query. They find rows by the
 * report ID stored in each item's Tag.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace Logistik.Intrastat
{
	/// <summary>
	/// SuchPanel für die Intrastat-Meldungen.
	/// </summary>
	public class IntrastatMeldungenSuchPanel : SuchPanel
   {
      private System.Windows.Forms.TextBox tbSuchbegriff;
      private WindowsControlLibrary.FenvitoComboBox cobIntraSuchFeld;
      private System.Windows.Forms.ColumnHeader chDatumBis;
      private System.Windows.Forms.ColumnHeader chDatumVon;
      private System.Collections.IList searchResults = new ArrayList(240);
      /// <summary>
      /// These texts serve both as the combo box entries and as the switch labels in
      /// AbfrageZusammenBauen, so the two must stay identical or a selection will match no case.
      /// </summary>
      private const string AlleFelder = "Alle Felder";
      private const string Datum = "Datum";
      private const string Bemerkungen = "Bemerkungen";
      private const string Abgeschlossen = "Abgeschlossen";
      private const string Offen = "Offen";
      private WindowsControlLibrary.FenvitoLabel label2;
      private WindowsControlLibrary.FenvitoLabel label3;
      private System.Windows.Forms.GroupBox gbIntraSuche;
      private System.Windows.Forms.GroupBox gbMeldung;
      private WindowsControlLibrary.WinFormsDateTimePicker dateVon;
      private WindowsControlLibrary.WinFormsDateTimePicker dateBis;
      public WindowsControlLibrary.FenvitoTabControl tcMeldungen;
      public System.Windows.Forms.TabPage tpMeldungen;
      private System.Windows.Forms.ColumnHeader chDatum;
      private System.Windows.Forms.ColumnHeader chBemerkungen;
      private System.Windows.Forms.ColumnHeader chAbgeschlossen;
      private WindowsControlLibrary.FenvitoVirtualListView lvMeldungen;
      private WindowsControlLibrary.FenvitoLabel label1;
      private System.ComponentModel.Container components;
      public string query;
      private WindowsControlLibrary.FenvitoLabel laErgebnisse;

      /// <summary>
      /// Darf von der Datenbank abhängende Felder enthalten.
      /// </summary>
      public IntrastatMeldungenSuchPanel()
      {
         InitializeComponent();
         this.cobIntraSuchFeld.Items.Add(AlleFelder);
         this.cobIntraSuchFeld.Items.Add(Datum);
         this.cobIntraSuchFeld.Items.Add(Bemerkungen);
         this.cobIntraSuchFeld.Items.Add(Abgeschlossen);
         this.cobIntraSuchFeld.Items.Add(Offen);

         // The items must be added before this line, otherwise index 0 does not exist; selecting
         // it fires SelectedIndexChanged, which only queries if a user is already set.
         this.cobIntraSuchFeld.SelectedIndex = 0;

         // ListViewSortierung:

			this.lvMeldungen.SetColumnTypes(new FenvitoColumnTypes[] {FenvitoColumnTypes.Date, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.Date, FenvitoColumnTypes.Date});

         // Assigned after InitializeComponent so the setter can also take the database connection
         // from the current user.
         User = User.Current;
      }
    



		#region Designer
		private void InitializeComponent()
		{
         this.gbIntraSuche = new System.Windows.Forms.GroupBox();
         this.laErgebnisse = new WindowsControlLibrary.FenvitoLabel();
         this.cobIntraSuchFeld = new WindowsControlLibrary.FenvitoComboBox();
         this.tbSuchbegriff = new System.Windows.Forms.TextBox();
         this.label1 = new WindowsControlLibrary.FenvitoLabel();
         this.dateBis = new WindowsControlLibrary.WinFormsDateTimePicker();
         this.dateVon = new WindowsControlLibrary.WinFormsDateTimePicker();
         this.label3 = new WindowsControlLibrary.FenvitoLabel();
         this.label2 = new WindowsControlLibrary.FenvitoLabel();
         this.gbMeldung = new System.Windows.Forms.GroupBox();
         this.tcMeldungen = new WindowsControlLibrary.FenvitoTabControl();
         this.tpMeldungen = new System.Windows.Forms.TabPage();
         this.lvMeldungen = new WindowsControlLibrary.FenvitoVirtualListView();
         this.chDatum = new System.Windows.Forms.ColumnHeader();
         this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
         this.chAbgeschlossen = new System.Windows.Forms.ColumnHeader();
         this.chDatumVon = new System.Windows.Forms.ColumnHeader();
         this.chDatumBis = new System.Windows.Forms.ColumnHeader();
         this.gbIntraSuche.SuspendLayout();
         this.gbMeldung.SuspendLayout();
         this.tcMeldungen.SuspendLayout();
         this.tpMeldungen.SuspendLayout();
         this.SuspendLayout();
         // 
         // gbIntraSuche
         // 
         this.gbIntraSuche.Controls.Add(this.laErgebnisse);
         this.gbIntraSuche.Controls.Add(this.cobIntraSuchFeld);
         this.gbIntraSuche.Controls.Add(this.tbSuchbegriff);
         this.gbIntraSuche.Controls.Add(this.label1);
         this.gbIntraSuche.Controls.Add(this.dateBis);
         this.gbIntraSuche.Controls.Add(this.dateVon);
         this.gbIntraSuche.Controls.Add(this.label3);
         this.gbIntraSuche.Controls.Add(this.label2);
         this.gbIntraSuche.Dock = System.Windows.Forms.DockStyle.Top;
         this.gbIntraSuche.Location = new System.Drawing.Point(0, 0);
         this.gbIntraSuche.Name = "gbIntraSuche";
         this.gbIntraSuche.Size = new System.Drawing.Size(320, 111);
         this.gbIntraSuche.TabIndex = 0;
         this.gbIntraSuche.TabStop = false;
         this.gbIntraSuche.Text = "Suche";
         // 
         // laErgebnisse
         // 
         this.laErgebnisse.AutoSize = true;
         this.laErgebnisse.Location = new System.Drawing.Point(8, 87);
         this.laErgebnisse.Name = "laErgebnisse";
         this.laErgebnisse.Size = new System.Drawing.Size(74, 15);
         this.laErgebnisse.TabIndex = 9;
         this.laErgebnisse.Text = "Ergebnisse:";
         this.laErgebnisse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // cobIntraSuchFeld
         // 
         this.cobIntraSuchFeld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cobIntraSuchFeld.Location = new System.Drawing.Point(176, 24);
         this.cobIntraSuchFeld.Name = "cobIntraSuchFeld";
         this.cobIntraSuchFeld.Size = new System.Drawing.Size(121, 23);
         this.cobIntraSuchFeld.TabIndex = 8;
         this.cobIntraSuchFeld.SelectedIndexChanged += new System.EventHandler(this.cobIntraSuchFeld_SelectedIndexChanged);
         // 
         // tbSuchbegriff
         // 
         this.tbSuchbegriff.Location = new System.Drawing.Point(64, 24);
         this.tbSuchbegriff.Name = "tbSuchbegriff";
         this.tbSuchbegriff.Size = new System.Drawing.Size(112, 21);
         this.tbSuchbegriff.TabIndex = 7;
         this.tbSuchbegriff.TextChanged += new System.EventHandler(this.tbSuchbegriff_TextChanged);
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(8, 26);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(49, 21);
         this.label1.TabIndex = 6;
         this.label1.Text = "Felder";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // dateBis
         // 
         this.dateBis.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         this.dateBis.Location = new System.Drawing.Point(208, 56);
         this.dateBis.Name = "dateBis";
         this.dateBis.Size = new System.Drawing.Size(88, 21);
         this.dateBis.TabIndex = 4;
         this.dateBis.ValueChanged += new System.EventHandler(this.dateBis_ValueChanged);
         // 
         // dateVon
         // 
         this.dateVon.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         this.dateVon.Location = new System.Drawing.Point(64, 56);
         this.dateVon.Name = "dateVon";
         this.dateVon.Size = new System.Drawing.Size(88, 21);
         this.dateVon.TabIndex = 3;
         this.dateVon.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
         this.dateVon.ValueChanged += new System.EventHandler(this.dateVon_ValueChanged);
         // 
         // label3
         // 
         this.label3.Location = new System.Drawing.Point(176, 56);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(24, 21);
         this.label3.TabIndex = 2;
         this.label3.Text = "bis";
         this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(8, 56);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(33, 21);
         this.label2.TabIndex = 1;
         this.label2.Text = "von";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // gbMeldung
         // 
         this.gbMeldung.Controls.Add(this.tcMeldungen);
         this.gbMeldung.Dock = System.Windows.Forms.DockStyle.Fill;
         this.gbMeldung.Location = new System.Drawing.Point(0, 111);
         this.gbMeldung.Name = "gbMeldung";
         this.gbMeldung.Size = new System.Drawing.Size(320, 457);
         this.gbMeldung.TabIndex = 1;
         this.gbMeldung.TabStop = false;
         // 
         // tcMeldungen
         // 
         this.tcMeldungen.ControlGuid = new System.Guid("20cbf499-0d3a-4559-bdf0-b77d2d796340");
         this.tcMeldungen.Controls.Add(this.tpMeldungen);
         this.tcMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tcMeldungen.Location = new System.Drawing.Point(3, 17);
         this.tcMeldungen.Name = "tcMeldungen";
         this.tcMeldungen.SelectedIndex = 0;
         this.tcMeldungen.Size = new System.Drawing.Size(314, 437);
         this.tcMeldungen.TabIndex = 0;
         // 
         // tpMeldungen
         // 
         this.tpMeldungen.Controls.Add(this.lvMeldungen);
         this.tpMeldungen.Location = new System.Drawing.Point(4, 24);
         this.tpMeldungen.Name = "tpMeldungen";
         this.tpMeldungen.Size = new System.Drawing.Size(306, 409);
         this.tpMeldungen.TabIndex = 0;
         this.tpMeldungen.Text = "Intrastat-Meldungen";
         // 
         // lvMeldungen
         // 
         this.lvMeldungen.AllowColumnReorder = true;
         this.lvMeldungen.BackColor = System.Drawing.SystemColors.Window;
         this.lvMeldungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                       this.chDatum,
                                                                                       this.chBemerkungen,
                                                                                       this.chAbgeschlossen,
                                                                                       this.chDatumVon,
                                                                                       this.chDatumBis});
         this.lvMeldungen.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lvMeldungen.ForeColor = System.Drawing.SystemColors.ControlText;
         this.lvMeldungen.FullRowSelect = true;
         this.lvMeldungen.GridLines = true;
         this.lvMeldungen.HideSelection = false;
         this.lvMeldungen.Location = new System.Drawing.Point(0, 0);
         this.lvMeldungen.Name = "lvMeldungen";
         this.lvMeldungen.Protected = false;
         this.lvMeldungen.Size = new System.Drawing.Size(306, 409);
         this.lvMeldungen.Sorting = System.Windows.Forms.SortOrder.Ascending;
         this.lvMeldungen.TabIndex = 0;
         this.lvMeldungen.UseCompatibleStateImageBehavior = false;
         this.lvMeldungen.View = System.Windows.Forms.View.Details;
         // 
         // chDatum
         // 
         this.chDatum.Text = "Datum";
         this.chDatum.Width = 80;
         // 
         // chBemerkungen
         // 
         this.chBemerkungen.Text = "Bemerkungen";
         this.chBemerkungen.Width = 120;
         // 
         // chAbgeschlossen
         // 
         this.chAbgeschlossen.Text = "Abgeschlossen";
         this.chAbgeschlossen.Width = 98;
         // 
         // chDatumVon
         // 
         this.chDatumVon.Text = "Datum von";
         this.chDatumVon.Width = 80;
         // 
         // chDatumBis
         // 
         this.chDatumBis.Text = "Datum bis";
         this.chDatumBis.Width = 80;
         // 
         // IntrastatMeldungenSuchPanel
         // 
         this.Controls.Add(this.gbMeldung);
         this.Controls.Add(this.gbIntraSuche);
         this.Name = "IntrastatMeldungenSuchPanel";
         this.Size = new System.Drawing.Size(320, 568);
         this.gbIntraSuche.ResumeLayout(false);
         this.gbIntraSuche.PerformLayout();
         this.gbMeldung.ResumeLayout(false);
         this.tcMeldungen.ResumeLayout(false);
         this.tpMeldungen.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion


      #region Db-bezogen

      public FenvitoVirtualListView IntrastatListView 
      { 
         get { return this.lvMeldungen; }
      }

      public override FenvitoListView ActiveListView
      {
         get 
         {
            // There is only one tab, so the list is reported as active only while that tab is
            // selected and null otherwise.
            if (tcMeldungen.SelectedTab == tpMeldungen) return this.lvMeldungen;
            return null;
         }
      }
      
      /// <summary>
      /// Setzt den Suchtext auf eine bestimmte Intranummer.
      /// </summary>
      /// <param name="nummer"></param>
      public void VorauswahlSetzen(string nummer)
      {
         // A null or empty number falls back to the translated "*"; setting Text raises
         // TextChanged, so either branch starts a new search.
         if(null != nummer && "" != nummer)
         {
            this.tbSuchbegriff.Text = nummer;
         }
         else
         {
            this.tbSuchbegriff.Text = "*".Translate();
         }
      }
      /// <summary>
      /// Fuegt einen neue Meldung in die Suchliste ein.
      /// </summary>
      /// <param name="meldung"></param>
      public void AddListViewItem(Intrastat meldung)
      {
         // The array is sized to the column count so every SubItems index used below exists;
         // columns left unset, such as Von or Bis when null, stay empty.
         System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[this.IntrastatListView.Columns.Count]);
         item.SubItems[this.chAbgeschlossen.Index].Text =
            meldung.Abgeschlossen ? "Ja" : "Nein";
         item.SubItems[this.chBemerkungen.Index].Text = meldung.Bemerkungen;
         item.SubItems[this.chDatum.Index].Text = meldung.IntraDatum.ToShortDateString();

         if(meldung.Von != null)
            item.SubItems[this.chDatumVon.Index].Text = meldung.Von.Date.ToShortDateString();
            
         if(meldung.Bis != null)
            item.SubItems[this.chDatumBis.Index].Text = meldung.Bis.Date.ToShortDateString();

         // The ID in Tag is what UpdateListViewItem later uses with FindByTag to locate this row
         // again.
         item.Tag = meldung.ID;
         item.Selected = true;
         item.Focused = true;
         this.lvMeldungen.Items.Add(item);

      }
      /// <summary>
      /// Aktualisiert die ListViewItems.
      /// </summary>
      /// <param name="meldung"></param>
      public void UpdateListViewItem(Intrastat meldung)
      {
         this.IntrastatListView.BeginUpdate();
         // Expects a row for this ID to exist already, e.g. one added by AddListViewItem or loaded
         // by the query.
         System.Windows.Forms.ListViewItem item = this.lvMeldungen.FindByTag(meldung.ID);
         item.SubItems[this.chAbgeschlossen.Index].Text =
            meldung.Abgeschlossen ? "Ja" : "Nein";
         item.SubItems[this.chBemerkungen.Index].Text = meldung.Bemerkungen;
         item.SubItems[this.chDatum.Index].Text = meldung.IntraDatum.ToShortDateString();

         if(meldung.Von != null)
            item.SubItems[this.chDatumVon.Index].Text = meldung.Von.Date.ToShortDateString();
            
         if(meldung.Bis != null)
            item.SubItems[this.chDatumBis.Index].Text = meldung.Bis.Date.ToShortDateString();

         item.Tag = meldung.ID;
         // Keeps the Tag and selects the refreshed row, all between BeginUpdate and EndUpdate so
         // the list redraws once.
         this.lvMeldungen.SetSelection(item, true);
         this.IntrastatListView.EndUpdate();
      }

      public override Benutzerverwaltung.User User
      {
         get
         {
            // Every read re-syncs user and dbConn with User.Current, so a value given to the
            // setter is replaced here on the next read.
            user = Benutzerverwaltung.User.Current;
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
            return Benutzerverwaltung.User.Current;
         }
         set
         {
            user = value;
            if (value != null)
               dbConn = user.Datenbankverbindung;
         }
      }

      public void NeuLaden()
      {
         // Unlike SucheBeginnen this does not check for a user first and always rebuilds the query
         // from the current controls.
         AbfrageZusammenBauen(this.tbSuchbegriff.Text, this.cobIntraSuchFeld.Text);
      }


      public override void SuchfeldFokussieren()
      {
         this.tbSuchbegriff.Focus();
      }

      private void AbfrageZusammenBauen(string suchBegriff, 
         string IntraSuchFelder)
      // Die Abfrage für die ListView wird hier zusammengestellt.
      {
			// Empty input is widened to a search over all fields with the "*" pattern.
			if(suchBegriff == "")
				suchBegriff = "*";
			if(IntraSuchFelder == "")
				IntraSuchFelder = AlleFelder;
            
         searchResults.Clear();
         query = "";

         query += "SELECT m.Datum, m.aBemerkungen, if(m.bAbgeschlossen=1, 'Ja', 'Nein') as bAbgeschlossen, m.dateMeldungVon, m.dateMeldungBis ";

         // hier die PK
         query += ", m.IntraMeldungsID ";

         query += "FROM IntrastatMeldungen m ";
         query += "WHERE ";
         // Dates are written as yyyy-MM-dd with the invariant culture, so the SQL literal does not
         // depend on the UI culture.
         query += "m.Datum >= '" + dateVon.Value.Date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "' ";
         // The upper bound is the day after dateBis and is exclusive, so all of that last day is
         // included: bis on the 7th gives Datum < the 8th, which still matches 23:59 on the 7th.
         query += "AND m.Datum < '" + dateBis.Value.Date.AddDays(1).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) + "' AND (";
      
         // The SucheToolkit condition goes inside the parentheses opened above; the two status
         // cases ignore the search text and test bAbgeschlossen against 1 or 0.
         switch(IntraSuchFelder)
         {
            case AlleFelder :
               query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                  new string[] {"m.Datum", "m.aBemerkungen", 
                                 "m.bAbgeschlossen"}, suchBegriff);
               break;
            case Datum :
               // Searching by date checks the report date and both period dates.
               query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                  new string[] {"m.Datum", "m.dateMeldungVon", "m.dateMeldungBis"}, suchBegriff);
               break;
            case Bemerkungen :
               query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                  new string[] {"m.aBemerkungen"}, suchBegriff);
               break;
            case Abgeschlossen :
               query +=WindowsControlLibrary.SucheToolkit.GetSuchString(
                  new string[] {"m.bAbgeschlossen"}, "1");
               break;
            case Offen :
               query += WindowsControlLibrary.SucheToolkit.GetSuchString(
                  new string[] {"m.bAbgeschlossen"}, "0");
               break;
               
         }
         
         query += ")";
         // The connection is re-read from the current user right before loading, so a changed
         // login is picked up.
         dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
         lvMeldungen.Init(dbConn, this.query, 
            "IntraMeldungsID", 100);
         // The count is read after Init, so it reflects the items the list view holds once loading
         // is done.
         DisplayResultStatus(this.laErgebnisse,this.lvMeldungen.Items.Count);
      }
      #endregion

      protected void DisplayResultStatus(System.Windows.Forms.Control lbSearchresult, int count)
      {
         // A count of zero shows a message instead of "0".
         if (count == 0)
            lbSearchresult.Text = "Keine Datensätze gefunden.".Translate();
         else
         {
            lbSearchresult.Text = "Datensätze: ".Translate();
            lbSearchresult.Text += " " + count;
         }
         lbSearchresult.BackColor = SystemColors.Control;
      }

      /// <summary>
      /// Every keystroke reruns the full query.
      /// </summary>
      private void tbSuchbegriff_TextChanged(object sender, System.EventArgs e)
      {
         SucheBeginnen();
      }

      public override void SucheBeginnen()
      {
         // Without a user there is no connection to query, so the search is skipped.
         if (this.user != null)
            this.AbfrageZusammenBauen(this.tbSuchbegriff.Text, this.cobIntraSuchFeld.Text);
      }

      private void cobIntraSuchFeld_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         if (this.user != null)
            this.AbfrageZusammenBauen(this.tbSuchbegriff.Text, this.cobIntraSuchFeld.Text);
      }

      private void dateVon_ValueChanged(object sender, System.EventArgs e)
      {
         if (this.user != null)
            this.AbfrageZusammenBauen(this.tbSuchbegriff.Text, this.cobIntraSuchFeld.Text);
      }

      private void dateBis_ValueChanged(object sender, System.EventArgs e)
      {
         if (this.user != null)
            this.AbfrageZusammenBauen(this.tbSuchbegriff.Text, this.cobIntraSuchFeld.Text);
      }

		/// <summary>
		/// Releases the designer components container, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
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
      /// Relies on fixed positions in a dd.mm.yyyy string of at least ten characters, e.g.
      /// characters 6 to 9 become the year; a shorter string makes Substring throw
      /// ArgumentOutOfRangeException.
      /// </summary>
      private string datumWandeln(string d)
      {
         // von dd.mm.jjjj nach jjjj-mm-dd
         return d.Substring(6, 4) + "-" + d.Substring(3, 2) + "-" + d.Substring(0, 2);
      }
   }
}
