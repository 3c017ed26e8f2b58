/*
 * Builds a periodic report for a chosen year and period, lists its rows grouped by customer and
 * tax line with totals, and offers a print preview and an XML export. The constructor fills the
 * year list from the booking periods, preselects defaults through MaskenLaden and then calls Neu,
 * so a report is loaded as soon as the form opens. Neu creates the ZMeldung object and calls
 * MaskenLaden, which hands off to PositionenAuflisten to fill the list and the totals. Drucken and
 * XML read the zMeldung field and return early while it is null, and UpdateButtons enables their
 * buttons only once a report exists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Text;
using Fenvito.Data;
using Fenvito.Globalization;

using FormularModul;
using Mailing = Fenvito.Mailing;


using WindowsControlLibrary;
using CallaTia;

namespace PeriodenAbschluss
{
	public class ZMeldungFormular : FenvitoBaseForm
	{
		/// <summary>
		/// Null until the first successful Neu. A failed Neu keeps the previous report, so printing
		/// and export then use the older data.
		/// </summary>
		private ZMeldung zMeldung;
		private ToolBarButton buAktualisieren;
		private System.Windows.Forms.ToolBarButton buXML;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton buÜbersicht;
		private System.Windows.Forms.ToolBarButton buBerichtigt;
		private WindowsControlLibrary.FenvitoTabControl tcFormular;
		private System.Windows.Forms.TabPage tabMeldung;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoComboBox cobJahr;
		private WindowsControlLibrary.FenvitoComboBox cobZeitraum;
		private WindowsControlLibrary.FenvitoLabel label12;
		/// <summary>
		/// Default file name offered in the save dialog; the user can change it before the file is
		/// written.
		/// </summary>
		private string xmlExportFileName = "Zusammenfassende Meldung (ZM).xml";
		/// <summary>
		/// The three totals are filled only by PositionenAuflisten and reset at its start.
		/// </summary>
		private decimal gesamtWaren = 0;
		private decimal gesamtDreieck = 0;
		private decimal gesamtSteuer = 0;
		private System.Windows.Forms.ColumnHeader chUStID;
		private System.Windows.Forms.GroupBox gbGesamt;
		private WindowsControlLibrary.FenvitoLabel laBrutto;
		private WindowsControlLibrary.FenvitoLabel laGesamtNetto;
		private System.Windows.Forms.ColumnHeader chErweitern;
		private System.Windows.Forms.ColumnHeader chKundenNr;
		private System.Windows.Forms.ColumnHeader chKunde;
		private System.Windows.Forms.ColumnHeader chBelegNr;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chBetrag;
		private System.Windows.Forms.ColumnHeader chSL1;
		private System.Windows.Forms.ColumnHeader chSB1;
		private WindowsControlLibrary.DecimalTextBox tbGesamtSteuer;
		private System.Windows.Forms.GroupBox gbPositionen;
		private WindowsControlLibrary.SpecialControls.PPSComponentTreeView tlvPositionen;
		private System.Windows.Forms.ColumnHeader chDreieck;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.DecimalTextBox tbDreieckgeschäfte;
		private WindowsControlLibrary.DecimalTextBox tbWarenlieferungen;
        private FenvitoTextBox tbTeilnehmerNr;
        private FenvitoCheckBox cbBerichtigt;
        private FenvitoTextBox tbUstIdNr;
		/// <summary>
		/// Kept in a field so the finally block in Neu can close the window after the load succeeds
		/// or fails.
		/// </summary>
		private Mandanten.warteWin wawi;
		/// <summary>
		/// Added to cobZeitraum in this order, so an entry's position is the period index passed to
		/// ZMeldung; reordering the array changes which period is loaded.
		/// </summary>
		private string[] Zeitraum = new string[5] {"Kalenderjahr", "1. Quartal", "2. Quartal", "3. Quartal", "4. Quartal"};
		
		/// <summary>
		/// If buchungsperiode has no rows, MaskenLaden sets cobJahr.SelectedIndex to -1, so
		/// cobJahr.Text stays empty and the Neu call at the end only shows the notification.
		/// </summary>
		public ZMeldungFormular(Benutzerverwaltung.User user)
            : base(user, LizenzTyp.RW, "20")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitFenvitoBaseClass(null, tcFormular, false);
			buAktualisieren = new ToolBarButton("Aktualisieren");
			buAktualisieren.ToolTipText = "Aktualisiert die Übersicht-F7"; 
			// The icon is taken from the form's own imageList1 and copied into the toolbar's list,
			// and the index returned by that copy is the one assigned.
			buAktualisieren.ImageIndex = AddImageToImageList(imageList1.Images[(int)Images.Reload]);
			buXML = new System.Windows.Forms.ToolBarButton("XML");
            buXML.ToolTipText = "Schreibt eine XML-Datei - F2";
			buXML.ImageIndex = AddImageToImageList(imageList1.Images[(int)Images.Disc]);
			// One type per column, in the designer's column order: customer number Int32, document
			// date DateTime, and amount and tax amount Decimal. Adding or moving a column needs a
			// matching change here.
			tlvPositionen.SetColumnTypes(new FenvitoColumnTypes[]{FenvitoColumnTypes.Default,FenvitoColumnTypes.Int32,FenvitoColumnTypes.Default,FenvitoColumnTypes.Default,FenvitoColumnTypes.DateTime,FenvitoColumnTypes.Decimal,FenvitoColumnTypes.Default,FenvitoColumnTypes.Decimal,FenvitoColumnTypes.Default,FenvitoColumnTypes.Default});
			//Ablauf
			IList jahr = user.Datenbankverbindung.getSingleColumn("SELECT DISTINCT(Jahr) FROM buchungsperiode ORDER BY 1");
			// The year column is read as strings; cobJahr.Text is later parsed with int.Parse in
			// Neu().
			foreach(string j in jahr)
			{
				cobJahr.Items.Add(j);
			}
			cobZeitraum.Items.AddRange(Zeitraum);
			MaskenLaden();
			LoadDefaultButtons();
			Neu();

		}

		/// <summary>
		/// The form edits no single record, so the base class gets no record object.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get
			{
				return null;
			}
		}

		protected override void UpdateButtons()
		{
			buDrucken.Enabled = zMeldung != null;
			// The XML export needs at least one listed row, while printing only needs a loaded
			// report.
			buXML.Enabled = zMeldung != null && tlvPositionen.ItemsCount>0;
		}

		private void LoadDefaultButtons()
		{						
			// The base toolbar buttons are replaced so that only refresh, XML, print, help and
			// close are offered.
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[]{buAktualisieren, buXML, buDrucken, buHilfe, buBeenden});
		}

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

		protected override void MaskenLaden()
		{
			// With a loaded report only the list is rebuilt and the year, period and VAT ID fields
			// keep their values. Without one the mask is reset to defaults.
			if(zMeldung != null)
			{
				PositionenAuflisten();
			}
			else
			{
				LeereMaskeLaden(tcFormular);
				// The last year is preselected; the years are loaded in ascending order, so this
				// is the latest booking year.
				cobJahr.SelectedIndex = cobJahr.Items.Count-1;
				cobZeitraum.SelectedIndex = 0;
				// The VAT ID comes from the current client and is protected, so the printout and
				// export always use the client's own number.
				tbUstIdNr.Text = Benutzerverwaltung.User.Current.Mandant.UST_ID;
				// The totals group is read-only because its values are always recomputed from the
				// rows.
				this.SetEditable(gbGesamt,false);
				tbUstIdNr.Protected = true;
			}
		}

		/// <summary>
		/// Walks ZM_Positionen once from First to EOF. Each change of customer number or tax line
		/// opens a new group row, and every row becomes a child of the current group. Example: rows
		/// (K1, line A, 100.40), (K1, line A, 50.30), (K2, line B, 10.00) give a K1 group showing
		/// 151 and a K2 group showing 10. Math.Round uses banker's rounding, so 150.50 becomes 150
		/// and 151.50 becomes 152.
		/// </summary>
		private void PositionenAuflisten()
		{
			// The initial group is only a placeholder; it is replaced as soon as the first row
			// starts a new group.
			System.Windows.Forms.TreeListViewItem Gruppe = new System.Windows.Forms.TreeListViewItem(new string[tlvPositionen.Columns.Count]);
			// The key of the previous row, compared with the current row to detect the start of a
			// group.
			string nummer = "";
			int uststeuerzeile = 0;
			// All totals are reset so that a reload does not add onto the previous period.
			gesamtDreieck = 0;
			gesamtWaren = 0;
			gesamtSteuer = 0;
			// Running amount and tax of the current group only, written into the group row when it
			// closes.
			decimal gesamt = 0;
			decimal gesamtSt = 0;
			tlvPositionen.Empty();

			tlvPositionen.BeginUpdate();
			// On an empty result the list stays empty and all totals show zero.
			if(zMeldung.ZM_Positionen.RowCount>0)
			{
				zMeldung.ZM_Positionen.First();
				while(!zMeldung.ZM_Positionen.EOF)
				{
					// Each row counts toward exactly one of the two totals, triangular business or
					// goods deliveries, but its tax always goes into the tax total.
					if(zMeldung.ZM_Positionen.GetInt32("UStZeile") == zMeldung.UStZeile_Dreiecksgeschäft)
					{
						gesamtDreieck += zMeldung.ZM_Positionen.GetDecimal("summ");
					}
					else
					{
						gesamtWaren +=  zMeldung.ZM_Positionen.GetDecimal("summ");
					}
					gesamtSteuer += zMeldung.ZM_Positionen.GetDecimal("fpsteuerbetrag1");
					System.Windows.Forms.TreeListViewItem item;
					// Rows are grouped by customer number together with tax line, so the query
					// must return them sorted by both; unsorted rows would split one customer into
					// several groups.
					if(nummer != zMeldung.ZM_Positionen.GetString("Nummer") || uststeuerzeile != zMeldung.ZM_Positionen.GetInt32("UStZeile"))
					{
						// Starting a new group resets the running amount and tax to this row's
						// values instead of adding to them.
						gesamt = zMeldung.ZM_Positionen.GetDecimal("summ");
						gesamtSt = zMeldung.ZM_Positionen.GetDecimal("fpsteuerbetrag1");
						Gruppe = new System.Windows.Forms.TreeListViewItem(new string[tlvPositionen.Columns.Count]);
						// The two firm name fields are joined with no separator between them.
						Gruppe.SubItems[chKunde.Index].Text = Sprachtools.Translate("{0}{1}", zMeldung.ZM_Positionen.GetString("aFirm1"), zMeldung.ZM_Positionen.GetString("aFirm2"));
						Gruppe.SubItems[chKundenNr.Index].Text = zMeldung.ZM_Positionen.GetString("Nummer");
						Gruppe.SubItems[chUStID.Index].Text = zMeldung.ZM_Positionen.GetString("UST");
						// The triangular flag compares with the literal 42, while the totals above
						// compare with zMeldung.UStZeile_Dreiecksgeschäft; the two must stay equal
						// or the column and the totals disagree.
						Gruppe.SubItems[chDreieck.Index].Text =  zMeldung.ZM_Positionen.GetInt32("UStZeile") == 42 ? "Ja":"nein";

						// Apart from resetting the running totals instead of adding to them, this
						// branch builds the same child row as the else branch. A change to the
						// child columns must be made in both places.
						item = new System.Windows.Forms.TreeListViewItem(new string[tlvPositionen.Columns.Count]);
						item.SubItems[chDatum.Index].Text = zMeldung.ZM_Positionen.GetDateTime("dateBelegdatum").ToShortDateString();
						item.SubItems[chBelegNr.Index].Text = zMeldung.ZM_Positionen.GetString("aBelegNr1");
						item.SubItems[chBetrag.Index].Text = zMeldung.ZM_Positionen.GetDecimal("summ").ToString("n2");
						item.SubItems[chSL1.Index].Text = Sprachtools.Translate("{0}%", zMeldung.ZM_Positionen.GetDecimal("fpsteuersatz1").ToString("n2"));
						item.SubItems[chSB1.Index].Text = zMeldung.ZM_Positionen.GetDecimal("fpsteuerbetrag1").ToString("n2");
						Gruppe.Items.Add(item);
					}
					else
					{
						gesamt += zMeldung.ZM_Positionen.GetDecimal("summ");
						gesamtSt += zMeldung.ZM_Positionen.GetDecimal("fpsteuerbetrag1");
						item = new System.Windows.Forms.TreeListViewItem(new string[tlvPositionen.Columns.Count]);
						item.SubItems[chDatum.Index].Text = zMeldung.ZM_Positionen.GetDateTime("dateBelegdatum").ToShortDateString();
						item.SubItems[chBelegNr.Index].Text = zMeldung.ZM_Positionen.GetString("aBelegNr1");
						item.SubItems[chBetrag.Index].Text = zMeldung.ZM_Positionen.GetDecimal("summ").ToString("n2");
						item.SubItems[chSL1.Index].Text = Sprachtools.Translate("{0}%", zMeldung.ZM_Positionen.GetDecimal("fpsteuersatz1").ToString("n2"));
						item.SubItems[chSB1.Index].Text = zMeldung.ZM_Positionen.GetDecimal("fpsteuerbetrag1").ToString("n2");
						Gruppe.Items.Add(item);
					}
					// The key is taken before Next so the check below compares the row just
					// handled with the following one.
					nummer = zMeldung.ZM_Positionen.GetString("Nummer");
					uststeuerzeile = zMeldung.ZM_Positionen.GetInt32("UStZeile");
					zMeldung.ZM_Positionen.Next();
					// After Next() the cursor may already be at EOF; a change of customer number
					// or tax line there closes the current group and adds it to the list with its
					// rounded total.
					if(nummer != zMeldung.ZM_Positionen.GetString("Nummer") || uststeuerzeile != zMeldung.ZM_Positionen.GetInt32("UStZeile"))
					{
						// The group amount is rounded to whole units and shown without decimals,
						// but the group tax keeps two decimals.
						Gruppe.SubItems[chBetrag.Index].Text = System.Math.Round(gesamt).ToString("n0");
						Gruppe.SubItems[chSB1.Index].Text = gesamtSt.ToString("n2");
						tlvPositionen.Items.Add(Gruppe);
					}
				}
			}
			tlvPositionen.EndUpdate();
			// The delivery totals are rounded to whole units, while the tax total is shown
			// unrounded.
			tbWarenlieferungen.Value = System.Math.Round(gesamtWaren);
			tbDreieckgeschäfte.Value = System.Math.Round(gesamtDreieck);
			tbGesamtSteuer.Value = gesamtSteuer;
		}

		protected override void Neu()
		{
			// Restored in finally, so the wait cursor does not remain after an exception.
			Cursor oldCursor = this.Cursor;
			// Without a year and period no report can be built, so the previous report and list
			// stay as they were.
			if(cobJahr.Text == "" || cobZeitraum.Text == "")
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum aus"));
				return;
			}
			try
			{
				this.Cursor = Cursors.WaitCursor;
				wawi = new Mandanten.warteWin("Die Daten werden  geladen ...");
				wawi.timer1.Interval = 33;
				wawi.timer1.Start();
				// The wait window is shown and the message queue pumped once so the window paints
				// before the blocking load starts.
				wawi.Show();
				Application.DoEvents();

				// The selected index of cobZeitraum is passed as the period: 0 is the calendar
				// year and 1 to 4 are the quarters, following the order of the Zeitraum array.
				zMeldung = new ZMeldung(cobZeitraum.SelectedIndex, int.Parse(cobJahr.Text),cbBerichtigt.Checked);
				// zMeldung is set at this point, so MaskenLaden lists the rows instead of
				// resetting the mask.
				MaskenLaden();
				cobJahr.Focus();
				UpdateButtons();
			}
			catch(Exception exc)
			{
			    FenvitoEvents.Notification(exc);
			}
			finally
			{
				// Runs after success or failure, so the wait window never stays open after Neu.
				if(wawi != null)
				{
					wawi.bDenyClosing = false;
					wawi.Close();
				}
				this.Cursor = oldCursor;
			}
		}

		protected override void Bearbeiten()
		{

		}

		protected override void Verwerfen()
		{
			if(!buVerwerfen.Enabled)
			{
				return;
			}
		}

		protected override bool Speichern()
		{
			// The form holds nothing to store, so saving always reports success.
			return true;
		}

		protected override void Drucken()
		{
			// Without a loaded report there is nothing to preview, and no message is shown.
			if(zMeldung == null)
			{
				return;
			}
			try
			{
				ArrayList formParams = new ArrayList();
                Mailing.MailMessage msgData = new Mailing.MailMessage();
				msgData.Betreff = "Zusammenfassende Meldung";
				// For the first quarter the attachment name is ZM_1. Quartal_ followed by the year
				// text.
				msgData.Anhang = "ZM_" + cobZeitraum.Text+"_"+cobJahr.Text;
				formParams.Add(new FormParam("Zeitraum",cobZeitraum.Text + " " + cobJahr.Text));
				formParams.Add(new FormParam("UStIdNr",tbUstIdNr.Text));
                formParams.Add(new FormParam("Mandant", Benutzerverwaltung.User.Current.Mandant.Firma1 + " " + Benutzerverwaltung.User.Current.Mandant.Firma2));
				// The report receives the loaded DataSet together with the period, VAT ID and
				// client name as parameters; the mail attachment name is made from the period and
				// the year.
				PreviewForm PForm = new PreviewForm(base.user, 10, 1, 59, 0, formParams, zMeldung.DataSet, msgData, null);
				PForm.Caption = "Zusammenfassende Meldung";
				// The preview opens as an MDI child beside this form, so the form stays open.
				MdiHelper.AddChild(PForm,this);
			}
			catch(ApplicationException exc)
			{
			    FenvitoEvents.Notification(exc);
			}
		}

		protected override void Schnelldrucken()
		{
		}

		protected override void Kopieren()
		{
		}

		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// After the XML or refresh handling, the base handler still runs for every button,
			// including these two.
			if(e.Button == buXML)
			{
				XML();
			}
			else if(e.Button == buAktualisieren)
			{
				Neu();
			}					
			// The base handler still runs after the form's own buttons, so the standard buttons
			// keep working.
			base.OnToolbarButtonClick(e);
		}

		/// <summary>
		/// The export needs a loaded report and an eight-character participant number. If the user
		/// cancels the save dialog, nothing is written and no message appears.
		/// </summary>
		public void XML()
		{
			if(zMeldung == null)
			{
				return;
			}
			// The participant number is read when exporting rather than when loading, so edits
			// made after loading still go into the file.
			zMeldung.TeilnehmerNr = tbTeilnehmerNr.Text.Trim();

			// Only the length of the trimmed number is checked, not its characters.
			if(this.zMeldung.TeilnehmerNr.Length != 8)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte überprüfen sie ihre Teilnehmernummer."), Sprachtools.Translate("XML"));
				return;
			}
			try
			{
				SaveFileDialog dlgSave = new SaveFileDialog();
				dlgSave.FileName = xmlExportFileName;
				dlgSave.Filter = "XML Dateien (*.xml)|*.xml";
				if(dlgSave.ShowDialog() == DialogResult.OK)
				{
					// The report writes the file itself from its loaded data. Any exception, such
					// as a file access error, is caught below and shown as a notification.
					zMeldung.ExportXML(dlgSave.FileName);
					FenvitoEvents.Notification(Sprachtools.Translate("Die Auslagerung wurde erfolgreich abgeschlossen."), Sprachtools.Translate("XML"));
				}
			}
			catch(Exception exc)
			{
			    FenvitoEvents.Notification(exc);
			}
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZMeldungFormular));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buÜbersicht = new System.Windows.Forms.ToolBarButton();
            this.buBerichtigt = new System.Windows.Forms.ToolBarButton();
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tabMeldung = new System.Windows.Forms.TabPage();
            this.gbGesamt = new System.Windows.Forms.GroupBox();
            this.tbDreieckgeschäfte = new WindowsControlLibrary.DecimalTextBox();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.tbGesamtSteuer = new WindowsControlLibrary.DecimalTextBox();
            this.tbWarenlieferungen = new WindowsControlLibrary.DecimalTextBox();
            this.laBrutto = new WindowsControlLibrary.FenvitoLabel();
            this.laGesamtNetto = new WindowsControlLibrary.FenvitoLabel();
            this.gbPositionen = new System.Windows.Forms.GroupBox();
            this.tlvPositionen = new WindowsControlLibrary.SpecialControls.PPSComponentTreeView();
            this.chErweitern = new System.Windows.Forms.ColumnHeader();
            this.chKundenNr = new System.Windows.Forms.ColumnHeader();
            this.chKunde = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chSL1 = new System.Windows.Forms.ColumnHeader();
            this.chSB1 = new System.Windows.Forms.ColumnHeader();
            this.chUStID = new System.Windows.Forms.ColumnHeader();
            this.chDreieck = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbTeilnehmerNr = new WindowsControlLibrary.FenvitoTextBox();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.cbBerichtigt = new WindowsControlLibrary.FenvitoCheckBox();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.tbUstIdNr = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobJahr = new WindowsControlLibrary.FenvitoComboBox();
            this.cobZeitraum = new WindowsControlLibrary.FenvitoComboBox();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.tcFormular.SuspendLayout();
            this.tabMeldung.SuspendLayout();
            this.gbGesamt.SuspendLayout();
            this.gbPositionen.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "Info2.gif");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "Historie.gif");
            this.imageList.Images.SetKeyName(19, "reload.gif");
            this.imageList.Images.SetKeyName(20, "lkw2.gif");
            // 
            // buDrucken
            // 
            this.buDrucken.ToolTipText = "Druckt die Positionen aus - F9";
            this.buDrucken.Visible = true;
            // 
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(688, 42);
            this.toolBar.TabIndex = 1;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(288, 16);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(384, 16);
            this.buOK.Size = new System.Drawing.Size(96, 24);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(480, 8);
            this.buErweitern.Size = new System.Drawing.Size(38, 24);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            this.imageList1.Images.SetKeyName(10, "");
            this.imageList1.Images.SetKeyName(11, "");
            this.imageList1.Images.SetKeyName(12, "");
            this.imageList1.Images.SetKeyName(13, "");
            this.imageList1.Images.SetKeyName(14, "");
            // 
            // buÜbersicht
            // 
            this.buÜbersicht.ImageIndex = 5;
            this.buÜbersicht.Name = "buÜbersicht";
            this.buÜbersicht.Text = "Übersicht";
            // 
            // buBerichtigt
            // 
            this.buBerichtigt.ImageIndex = 5;
            this.buBerichtigt.Name = "buBerichtigt";
            this.buBerichtigt.Text = "Berichtigt";
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("9f69de24-e1a2-4c63-a5de-902b7f4816ed");
            this.tcFormular.Controls.Add(this.tabMeldung);
            this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFormular.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tcFormular.Location = new System.Drawing.Point(0, 42);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(688, 611);
            this.tcFormular.TabIndex = 46;
            // 
            // tabMeldung
            // 
            this.tabMeldung.Controls.Add(this.gbGesamt);
            this.tabMeldung.Controls.Add(this.gbPositionen);
            this.tabMeldung.Controls.Add(this.groupBox1);
            this.tabMeldung.Location = new System.Drawing.Point(4, 24);
            this.tabMeldung.Name = "tabMeldung";
            this.tabMeldung.Size = new System.Drawing.Size(680, 583);
            this.tabMeldung.TabIndex = 3;
            this.tabMeldung.Text = "Zusammenfassende Meldung";
            // 
            // gbGesamt
            // 
            this.gbGesamt.Controls.Add(this.tbDreieckgeschäfte);
            this.gbGesamt.Controls.Add(this.label3);
            this.gbGesamt.Controls.Add(this.tbGesamtSteuer);
            this.gbGesamt.Controls.Add(this.tbWarenlieferungen);
            this.gbGesamt.Controls.Add(this.laBrutto);
            this.gbGesamt.Controls.Add(this.laGesamtNetto);
            this.gbGesamt.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbGesamt.Location = new System.Drawing.Point(0, 519);
            this.gbGesamt.Name = "gbGesamt";
            this.gbGesamt.Size = new System.Drawing.Size(680, 64);
            this.gbGesamt.TabIndex = 7;
            this.gbGesamt.TabStop = false;
            this.gbGesamt.Text = "Gesamt";
            // 
            // tbDreieckgeschäfte
            // 
            this.tbDreieckgeschäfte.BackColor = System.Drawing.SystemColors.Window;
            this.tbDreieckgeschäfte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDreieckgeschäfte.Location = new System.Drawing.Point(400, 24);
            this.tbDreieckgeschäfte.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbDreieckgeschäfte.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbDreieckgeschäfte.Name = "tbDreieckgeschäfte";
            this.tbDreieckgeschäfte.SucheBeginnenBeiEnter = false;
            this.tbDreieckgeschäfte.Size = new System.Drawing.Size(96, 21);
            this.tbDreieckgeschäfte.TabIndex = 5;
            this.tbDreieckgeschäfte.Value = new decimal(new int[] {
            -539222988,
            2,
            0,
            131072});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(256, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 40);
            this.label3.TabIndex = 4;
            this.label3.Text = "Innergemeinschaftliche Dreieckgeschäfte";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbGesamtSteuer
            // 
            this.tbGesamtSteuer.BackColor = System.Drawing.SystemColors.Window;
            this.tbGesamtSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbGesamtSteuer.Location = new System.Drawing.Point(576, 24);
            this.tbGesamtSteuer.MaxValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbGesamtSteuer.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbGesamtSteuer.Name = "tbGesamtSteuer";
            this.tbGesamtSteuer.SucheBeginnenBeiEnter = false;
            this.tbGesamtSteuer.Size = new System.Drawing.Size(80, 21);
            this.tbGesamtSteuer.TabIndex = 3;
            this.tbGesamtSteuer.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // tbWarenlieferungen
            // 
            this.tbWarenlieferungen.BackColor = System.Drawing.SystemColors.Window;
            this.tbWarenlieferungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWarenlieferungen.Location = new System.Drawing.Point(152, 24);
            this.tbWarenlieferungen.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbWarenlieferungen.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbWarenlieferungen.Name = "tbWarenlieferungen";
            this.tbWarenlieferungen.SucheBeginnenBeiEnter = false;
            this.tbWarenlieferungen.Size = new System.Drawing.Size(96, 21);
            this.tbWarenlieferungen.TabIndex = 2;
            this.tbWarenlieferungen.Value = new decimal(new int[] {
            -539222988,
            2,
            0,
            131072});
            // 
            // laBrutto
            // 
            this.laBrutto.Location = new System.Drawing.Point(520, 16);
            this.laBrutto.Name = "laBrutto";
            this.laBrutto.Size = new System.Drawing.Size(48, 40);
            this.laBrutto.TabIndex = 1;
            this.laBrutto.Text = "Steuer";
            this.laBrutto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGesamtNetto
            // 
            this.laGesamtNetto.Location = new System.Drawing.Point(8, 16);
            this.laGesamtNetto.Name = "laGesamtNetto";
            this.laGesamtNetto.Size = new System.Drawing.Size(136, 40);
            this.laGesamtNetto.TabIndex = 0;
            this.laGesamtNetto.Text = "Innergemeinschaftliche Warenlieferungen";
            this.laGesamtNetto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbPositionen
            // 
            this.gbPositionen.Controls.Add(this.tlvPositionen);
            this.gbPositionen.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPositionen.Location = new System.Drawing.Point(0, 88);
            this.gbPositionen.Name = "gbPositionen";
            this.gbPositionen.Size = new System.Drawing.Size(680, 432);
            this.gbPositionen.TabIndex = 6;
            this.gbPositionen.TabStop = false;
            this.gbPositionen.Text = "Positionen";
            // 
            // tlvPositionen
            // 
            this.tlvPositionen.AllowColumnReorder = true;
            this.tlvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.tlvPositionen.CollapseOnDblClick = true;
            this.tlvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chErweitern,
            this.chKundenNr,
            this.chKunde,
            this.chBelegNr,
            this.chDatum,
            this.chBetrag,
            this.chSL1,
            this.chSB1,
            this.chUStID,
            this.chDreieck});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvPositionen.Comparer = treeListViewItemCollectionComparer1;
            this.tlvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvPositionen.GridLines = true;
            this.tlvPositionen.HideSelection = false;
            this.tlvPositionen.IsSortable = true;
            this.tlvPositionen.Location = new System.Drawing.Point(3, 17);
            this.tlvPositionen.Name = "tlvPositionen";
            this.tlvPositionen.Protected = false;
            this.tlvPositionen.SucheErmöglichen = false;
            this.tlvPositionen.Size = new System.Drawing.Size(674, 412);
            this.tlvPositionen.TabIndex = 5;
            this.tlvPositionen.UseCompatibleStateImageBehavior = false;
            // 
            // chErweitern
            // 
            this.chErweitern.Text = "";
            this.chErweitern.Width = 40;
            // 
            // chKundenNr
            // 
            this.chKundenNr.Text = "Ku-Nr.";
            this.chKundenNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chKunde
            // 
            this.chKunde.Text = "Kunde";
            this.chKunde.Width = 100;
            // 
            // chBelegNr
            // 
            this.chBelegNr.Text = "Belegnummer";
            // 
            // chDatum
            // 
            this.chDatum.Text = "Belegdatum";
            this.chDatum.Width = 89;
            // 
            // chBetrag
            // 
            this.chBetrag.Text = "Betrag";
            this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chSL1
            // 
            this.chSL1.Text = "Steuersatz";
            this.chSL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chSB1
            // 
            this.chSB1.Text = "St.Betrag";
            this.chSB1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chUStID
            // 
            this.chUStID.Text = "USt-IdNr.";
            // 
            // chDreieck
            // 
            this.chDreieck.Text = "Dreiecksgeschäft";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbTeilnehmerNr);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cbBerichtigt);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbUstIdNr);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobJahr);
            this.groupBox1.Controls.Add(this.cobZeitraum);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(680, 88);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // tbTeilnehmerNr
            // 
            this.tbTeilnehmerNr.Location = new System.Drawing.Point(144, 56);
            this.tbTeilnehmerNr.Name = "tbTeilnehmerNr";
            this.tbTeilnehmerNr.SucheBeginnenBeiEnter = false;
            this.tbTeilnehmerNr.Size = new System.Drawing.Size(112, 21);
            this.tbTeilnehmerNr.TabIndex = 318;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 21);
            this.label4.TabIndex = 317;
            this.label4.Text = "Teilnehmernummer";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBerichtigt
            // 
            this.cbBerichtigt.Location = new System.Drawing.Point(384, 56);
            this.cbBerichtigt.Name = "cbBerichtigt";
            this.cbBerichtigt.Size = new System.Drawing.Size(16, 24);
            this.cbBerichtigt.TabIndex = 316;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(280, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 21);
            this.label2.TabIndex = 313;
            this.label2.Text = "Berichtigung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbUstIdNr
            // 
            this.tbUstIdNr.Location = new System.Drawing.Point(144, 24);
            this.tbUstIdNr.Name = "tbUstIdNr";
            this.tbUstIdNr.SucheBeginnenBeiEnter = false;
            this.tbUstIdNr.Size = new System.Drawing.Size(112, 21);
            this.tbUstIdNr.TabIndex = 312;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 21);
            this.label1.TabIndex = 311;
            this.label1.Text = "Umsatzsteuer - IdNr.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobJahr
            // 
            this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobJahr.ItemHeight = 15;
            this.cobJahr.Location = new System.Drawing.Point(504, 24);
            this.cobJahr.Name = "cobJahr";
            this.cobJahr.Size = new System.Drawing.Size(64, 23);
            this.cobJahr.TabIndex = 310;
            // 
            // cobZeitraum
            // 
            this.cobZeitraum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobZeitraum.ItemHeight = 15;
            this.cobZeitraum.Location = new System.Drawing.Point(384, 24);
            this.cobZeitraum.Name = "cobZeitraum";
            this.cobZeitraum.Size = new System.Drawing.Size(112, 23);
            this.cobZeitraum.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(280, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(96, 21);
            this.label12.TabIndex = 309;
            this.label12.Text = "Meldezeitraum";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ZMeldungFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(688, 653);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ZMeldungFormular";
            this.Text = "Zusammenfassende Meldung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabMeldung.ResumeLayout(false);
            this.gbGesamt.ResumeLayout(false);
            this.gbGesamt.PerformLayout();
            this.gbPositionen.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion		
	}
}
