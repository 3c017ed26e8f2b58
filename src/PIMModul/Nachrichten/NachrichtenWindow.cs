/*
 * Runs a reminder window that lists due appointments (Termin objects), shows details of the
 * selected one and lets the user open, finish, postpone, accept, reject or acknowledge them. The
 * host pushes the full current list through TermineHinzufügen, which beeps for new entries,
 * rebuilds every row via UpdateItem and raises Änderung when the count changes. Selecting a row
 * fills the details group in lvNachrichten_SelectedIndexChanged. Actions that finish an entry save
 * it and call TerminEntfernen, which drops the row, hides the window once the list is empty and
 * raises Änderung. Closing only hides the window, so one instance is reused.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Fenvito.Personen;
using Fenvito.Globalization;

using Benutzerverwaltung;

using WindowsControlLibrary;

using PersonalModul;
using ProjektModul.Aufgaben;

using LieferantenModul;
using KundenModul;
                    
using GeschäftspartnerModul;

namespace PIMModul.Nachrichten
{
	public class NachrichtenWindow : WindowsControlLibrary.FenvitoBaseDialog
	{	
		#region Constants
		/// <summary>
		/// Image list indices for the priority icons. UpdateItem assigns them as ImageIndex, and
		/// the tooltip handler maps them back to text; indices 2, 3 and 4 are used for assignment
		/// states instead.
		/// </summary>
		private const int Normal = 1;
        private const int Hoch = 0;
		#endregion Constants
		#region Events
		/// <summary>
		/// Raised through OnÄnderung when a rebuild changes the row count and after every row
		/// removal.
		/// </summary>
		public event EventHandler Änderung;
		/// <summary>
		/// Raised after an entry that is still open was edited and confirmed in the TerminDialog,
		/// so the host can reload its data.
		/// </summary>
		public event EventHandler QueryReload;
		#endregion Events
		#region Class Designer Members
		private System.Windows.Forms.ImageList imageList;
		private WindowsControlLibrary.FenvitoListView lvNachrichten;
		private System.Windows.Forms.ColumnHeader chBetreff;
		private System.Windows.Forms.ColumnHeader chGeschäftspartner;
		private System.Windows.Forms.GroupBox gbTerminliste;
		private WindowsControlLibrary.FenvitoButton buÖffnen;
		private WindowsControlLibrary.FenvitoButton buErledigt;
		private WindowsControlLibrary.FenvitoSplitter splErinnerungslisteUndDetails;
		private System.Windows.Forms.GroupBox gbTerminUhrzeit;
		private WindowsControlLibrary.FenvitoLabel label5;
		private WindowsControlLibrary.FenvitoTextBox tbOrt;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoDatePicker dateDatumdesTermines;
		private WindowsControlLibrary.FenvitoRichTextBox riBemerkungen;
		private WindowsControlLibrary.FenvitoTextBox tbTime;
		private WindowsControlLibrary.FenvitoLabel label6;
		private WindowsControlLibrary.FenvitoTextBox tbTeilnehmer;
		private WindowsControlLibrary.FenvitoTextBox tbAnsp;
		private WindowsControlLibrary.FenvitoLabel label7;
		private WindowsControlLibrary.FenvitoButton buOK;
		private WindowsControlLibrary.FenvitoTextBox tbTelefon;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoTextBox tbTeilnehmerNr;
		private WindowsControlLibrary.FenvitoButton buSpäter;
		private System.Windows.Forms.ColumnHeader chTermin;
		private WindowsControlLibrary.FenvitoButton buAnnehmen;
		private WindowsControlLibrary.FenvitoButton buAblehnen;
		private Panel paZusendung;
		private Panel paBestätigung;
		private WindowsControlLibrary.FenvitoButton buBestätigt;
		private WindowsControlLibrary.FenvitoButton buGeheZu;
		private Label label8;
		private WindowsControlLibrary.FenvitoTextBox tbAbsender;
		private System.ComponentModel.IContainer components;
		#endregion Class Designer Members
		#region Member Variables
		/// <summary>
		/// True while the sender row is shown and the other detail controls sit 38 pixels lower.
		/// SteuerelementeAb and SteuerelementeAuf read it so the shift is applied or undone only
		/// once, and the selection handler updates it after calling them.
		/// </summary>
		private bool anzeigeAbsenderSichtbar;
		#endregion
		#region Constructors
		public NachrichtenWindow() : base()
		{			
			InitializeComponent();
			// One slot per column. Only the Termin column is given a type; the other slots keep
			// the enum's default value.
			FenvitoColumnTypes[] spaltenTypen = new FenvitoColumnTypes[lvNachrichten.Columns.Count];
			spaltenTypen[chTermin.Index] = FenvitoColumnTypes.Termin;

			lvNachrichten.SetColumnTypes(spaltenTypen);
		}
		#endregion
		#region Interface Implementation
		#endregion
		#region Class Implementation
		/// <summary>
		/// Win32 Beep: frequency in hertz and duration in milliseconds. It is used for the sound on
		/// new entries.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "Beep", CharSet = CharSet.Unicode)]
		private static extern int Beep(int freq, int length);

		/// <summary>
		/// Number of rows currently listed. That is the size of the last list passed to
		/// TermineHinzufügen, less the rows removed since.
		/// </summary>
		public int AnzahlTermine
		{
			get
			{
				return lvNachrichten.Items.Count;
			}
		}
		/// <summary>
		/// Runs the selection handler first so the buttons and details match the current selection.
		/// It then makes sure a row is selected, brings the window to the front and re-sorts the
		/// list.
		/// </summary>
		public void Anzeigen()
		{
			lvNachrichten_SelectedIndexChanged(this, EventArgs.Empty);
			lvNachrichten.EnsureSelected();			
			Visible = true;
			BringToFront();
			Activate();
			lvNachrichten.SortBy();
		}
		/// <summary>
		/// Uses the database server's clock, not the local one. A timed entry is missed once now is
		/// later than TerminBeginn. An entry without a time is missed only once today's date is
		/// later than Datum, so one dated today is not missed before tomorrow. Finished entries are
		/// never missed.
		/// </summary>
		private bool TerminVerpaßt(Termin termin)
		{
			bool verpaßt;
			if (!termin.Erledigt && ((Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime() > termin.TerminBeginn && !termin.OhneUhrzeit) ||
				(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime().Date > termin.Datum && termin.OhneUhrzeit)))
			{
				verpaßt = true;
			}
			else
			{
				verpaßt = false;
			}

			return verpaßt;
		}

		/// <summary>
		/// Stores the entry in Tag, where every other handler casts it back from. The Termin column
		/// shows "Heute" for an untimed entry today, the date for any other day, and "HH:mm Uhr"
		/// for a timed entry today. For example, a timed entry today at 9:05 shows "09:05 Uhr".
		/// </summary>
		private void UpdateItem(Termin termin, ListViewItem lvi)
		{
			// Binden
			lvi.Tag = termin;			
			// Uhrzeit-Text
			if (termin.OhneUhrzeit && 
				termin.Datum == Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate())
			{
				lvi.SubItems[chTermin.Index].Text = Sprachtools.Translate("Heute");
			}
			else if (termin.Datum != Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate())
			{
				lvi.SubItems[chTermin.Index].Text = Fenvito.Format.Date(termin.Datum);
			}
			else
			{
				lvi.SubItems[chTermin.Index].Text = String.Format("{0:00}:{1:00} Uhr", termin.TerminBeginn.Hour,
					termin.TerminBeginn.Minute);
			}
			// Betreff-Prefix
			bool terminVerpaßt = TerminVerpaßt(termin);
			// For assignment entries the SendenAn flags are checked in order: bestätigt gives
			// image 3, else angeschaut gives image 4, else image 2. The missed prefix is never
			// used here.
			if (termin is SendenAn.ZusendungsTermin)
			{
				SendenAn.ZusendungsTermin zus = termin as SendenAn.ZusendungsTermin;
				if (zus.SendenAn.bestätigt)
				{
                    lvi.SubItems[chBetreff.Index].Text = Sprachtools.Translate("Bestätigt: {0}", termin.Betreff);
					lvi.ImageIndex = 3;
				}
				else if (zus.SendenAn.angeschaut)
				{
                    lvi.SubItems[chBetreff.Index].Text = Sprachtools.Translate("Abgelehnt: {0}", termin.Betreff);
					lvi.ImageIndex = 4;
				}
				else
				{
                    lvi.SubItems[chBetreff.Index].Text = Sprachtools.Translate("Zuweisung: {0}", termin.Betreff);
					lvi.ImageIndex = 2;
				}
				
			}
			else
			{
                // Ordinary entries get the "Verpasst" prefix when missed. Their icon comes from
                // the priority: Hoch gives 0, Mittel gives 1, and any other priority gives -1 (no
                // image).
                if (terminVerpaßt)
                {
                    lvi.SubItems[chBetreff.Index].Text = Sprachtools.Translate("Verpasst: {0}", termin.Betreff);
                }
                else
                {
                    lvi.SubItems[chBetreff.Index].Text = termin.Betreff;
                }
				if (termin.Priorität == Priorität.Hoch)
				{
					lvi.ImageIndex = Hoch;
				}
				else if (termin.Priorität == Priorität.Mittel)
				{
					lvi.ImageIndex = Normal;
				}
				else
				{
					lvi.ImageIndex = -1;
				}
			}
			// Geschäftspartnername
			IPerson person = Person.GetPerson(termin.TeilnehmerTyp, termin.TeilnehmerID, termin.AnsprechpartnerID);
			if (person != null)
			{
				lvi.SubItems[chGeschäftspartner.Index].Text = person.Kontaktdaten.VollName;
			}
			else
			{
				lvi.SubItems[chGeschäftspartner.Index].Text = Sprachtools.Translate("");

			}
		}

		/// <summary>
		/// Works in two passes over the incoming list. The first pass compares each entry's ID with
		/// every listed row and beeps twice for entries not yet listed that have Sound set. For
		/// example, with rows 1 and 2 listed and incoming 1, 2 and 3, only entry 3 can beep.
		/// Entries repeated in the incoming list beep once each.
		/// </summary>
		public void TermineHinzufügen(System.Collections.IList termine)
		{
			// Melden
			foreach (Termin termin in termine)
			{
				bool contains = false;

				foreach (ListViewItem item in lvNachrichten.Items)
				{
					if (((Termin)item.Tag).ID == termin.ID)
					{
						contains = true;
					}
				}

				if (contains || !termin.Sound)
				{
					continue;
				}

				Beep(350, 200);
				Beep(440, 200);
			}

			// Binden
			int lastcount = lvNachrichten.Items.Count;
			// Every row is rebuilt from scratch, so any previous selection is dropped.
			lvNachrichten.Items.Clear();
			foreach (Termin termin in termine)
			{
				// The string array gives SubItems one slot per column before UpdateItem writes
				// into them by column index.
				ListViewItem item = new ListViewItem(new string[lvNachrichten.Columns.Count]);
				UpdateItem(termin, item);
				lvNachrichten.Items.Add(item);
			}

			// Only a change in count reacts. Going from 2 to 3 rows shows the window and raises
			// Änderung, going from 3 to 2 only raises Änderung, and a different list of the same
			// size raises nothing.
			if (termine.Count != lastcount)
			{
				if (termine.Count > lastcount)
				{
					Anzeigen();
				}
				OnÄnderung();
			}
		}

		/// <summary>
		/// Focus moves to the main window first. e.Cancel is set after the base call, so the form
		/// is always hidden and its settings saved instead of being closed; Anzeigen shows the same
		/// instance again.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			MainWindow.Select();
			base.OnClosing (e);
			e.Cancel = true;
			Visible = false;
			SaveWindowValues();
		}

		/// <summary>
		/// Disposes the designer's component container, which owns the image list.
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
		
		#region Component Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor bearbeitet werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NachrichtenWindow));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.lvNachrichten = new WindowsControlLibrary.FenvitoListView();
			this.chTermin = new System.Windows.Forms.ColumnHeader();
			this.chBetreff = new System.Windows.Forms.ColumnHeader();
			this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
			this.gbTerminliste = new System.Windows.Forms.GroupBox();
			this.paBestätigung = new System.Windows.Forms.Panel();
			this.buBestätigt = new WindowsControlLibrary.FenvitoButton();
			this.paZusendung = new System.Windows.Forms.Panel();
			this.buAnnehmen = new WindowsControlLibrary.FenvitoButton();
			this.buAblehnen = new WindowsControlLibrary.FenvitoButton();
			this.buGeheZu = new WindowsControlLibrary.FenvitoButton();
			this.buÖffnen = new WindowsControlLibrary.FenvitoButton();
			this.buErledigt = new WindowsControlLibrary.FenvitoButton();
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.buSpäter = new WindowsControlLibrary.FenvitoButton();
			this.splErinnerungslisteUndDetails = new WindowsControlLibrary.FenvitoSplitter();
			this.gbTerminUhrzeit = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbAbsender = new WindowsControlLibrary.FenvitoTextBox();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.tbOrt = new WindowsControlLibrary.FenvitoTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.dateDatumdesTermines = new WindowsControlLibrary.FenvitoDatePicker();
			this.riBemerkungen = new WindowsControlLibrary.FenvitoRichTextBox();
			this.tbTime = new WindowsControlLibrary.FenvitoTextBox();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTeilnehmer = new WindowsControlLibrary.FenvitoTextBox();
			this.tbAnsp = new WindowsControlLibrary.FenvitoTextBox();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTelefon = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbTeilnehmerNr = new WindowsControlLibrary.FenvitoTextBox();
			this.gbTerminliste.SuspendLayout();
			this.paBestätigung.SuspendLayout();
			this.paZusendung.SuspendLayout();
			this.gbTerminUhrzeit.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			// 
			// lvNachrichten
			// 
			this.lvNachrichten.AllowColumnReorder = true;
			this.lvNachrichten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvNachrichten.BackColor = System.Drawing.SystemColors.Window;
			this.lvNachrichten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chTermin,
																							 this.chBetreff,
																							 this.chGeschäftspartner});
			this.lvNachrichten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNachrichten.FullRowSelect = true;
			this.lvNachrichten.GridLines = true;
			this.lvNachrichten.HideSelection = false;
			this.lvNachrichten.Location = new System.Drawing.Point(8, 19);
			this.lvNachrichten.Name = "lvNachrichten";
			this.lvNachrichten.Protected = false;
			this.lvNachrichten.Size = new System.Drawing.Size(520, 213);
			this.lvNachrichten.SmallImageList = this.imageList;
			this.lvNachrichten.TabIndex = 1;
			this.lvNachrichten.UseCompatibleStateImageBehavior = false;
			this.lvNachrichten.View = System.Windows.Forms.View.Details;
			this.lvNachrichten.ItemActivate += new System.EventHandler(this.lvNachrichten_ItemActivate);
			this.lvNachrichten.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.lvNachrichten_RequestToolTip);
			this.lvNachrichten.SelectedIndexChanged += new System.EventHandler(this.lvNachrichten_SelectedIndexChanged);
			// 
			// chTermin
			// 
			this.chTermin.Text = "Termin";
			this.chTermin.Width = 84;
			// 
			// chBetreff
			// 
			this.chBetreff.Text = "Betreff";
			this.chBetreff.Width = 257;
			// 
			// chGeschäftspartner
			// 
			this.chGeschäftspartner.Text = "Geschäftspartner";
			this.chGeschäftspartner.Width = 175;
			// 
			// gbTerminliste
			// 
			this.gbTerminliste.Controls.Add(this.paBestätigung);
			this.gbTerminliste.Controls.Add(this.paZusendung);
			this.gbTerminliste.Controls.Add(this.buGeheZu);
			this.gbTerminliste.Controls.Add(this.buÖffnen);
			this.gbTerminliste.Controls.Add(this.lvNachrichten);
			this.gbTerminliste.Controls.Add(this.buErledigt);
			this.gbTerminliste.Controls.Add(this.buOK);
			this.gbTerminliste.Controls.Add(this.buSpäter);
			this.gbTerminliste.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbTerminliste.Location = new System.Drawing.Point(0, 0);
			this.gbTerminliste.Name = "gbTerminliste";
			this.gbTerminliste.Size = new System.Drawing.Size(648, 240);
			this.gbTerminliste.TabIndex = 3;
			this.gbTerminliste.TabStop = false;
			// 
			// paBestätigung
			// 
			this.paBestätigung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.paBestätigung.Controls.Add(this.buBestätigt);
			this.paBestätigung.Location = new System.Drawing.Point(536, 111);
			this.paBestätigung.Name = "paBestätigung";
			this.paBestätigung.Size = new System.Drawing.Size(104, 56);
			this.paBestätigung.TabIndex = 12;
			// 
			// buBestätigt
			// 
			this.buBestätigt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buBestätigt.Image = ((System.Drawing.Image)(resources.GetObject("buBestätigt.Image")));
			this.buBestätigt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buBestätigt.Location = new System.Drawing.Point(0, 0);
			this.buBestätigt.Name = "buBestätigt";
			this.buBestätigt.Size = new System.Drawing.Size(104, 24);
			this.buBestätigt.TabIndex = 10;
			this.buBestätigt.Text = "Bestätigt";
			this.buBestätigt.Click += new System.EventHandler(this.buBestätigt_Click);
			// 
			// paZusendung
			// 
			this.paZusendung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.paZusendung.Controls.Add(this.buAnnehmen);
			this.paZusendung.Controls.Add(this.buAblehnen);
			this.paZusendung.Location = new System.Drawing.Point(536, 111);
			this.paZusendung.Name = "paZusendung";
			this.paZusendung.Size = new System.Drawing.Size(104, 56);
			this.paZusendung.TabIndex = 11;
			// 
			// buAnnehmen
			// 
			this.buAnnehmen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buAnnehmen.Image = ((System.Drawing.Image)(resources.GetObject("buAnnehmen.Image")));
			this.buAnnehmen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buAnnehmen.Location = new System.Drawing.Point(0, 0);
			this.buAnnehmen.Name = "buAnnehmen";
			this.buAnnehmen.Size = new System.Drawing.Size(104, 24);
			this.buAnnehmen.TabIndex = 10;
			this.buAnnehmen.Text = "Annehmen";
			this.buAnnehmen.Click += new System.EventHandler(this.buAnnehmen_Click);
			// 
			// buAblehnen
			// 
			this.buAblehnen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buAblehnen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buAblehnen.Image = ((System.Drawing.Image)(resources.GetObject("buAblehnen.Image")));
			this.buAblehnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buAblehnen.Location = new System.Drawing.Point(0, 32);
			this.buAblehnen.Name = "buAblehnen";
			this.buAblehnen.Size = new System.Drawing.Size(104, 24);
			this.buAblehnen.TabIndex = 10;
			this.buAblehnen.Text = "Ablehnen";
			this.buAblehnen.Click += new System.EventHandler(this.buAblehnen_Click);
			// 
			// buGeheZu
			// 
			this.buGeheZu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buGeheZu.Image = ((System.Drawing.Image)(resources.GetObject("buGeheZu.Image")));
			this.buGeheZu.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buGeheZu.Location = new System.Drawing.Point(536, 81);
			this.buGeheZu.Name = "buGeheZu";
			this.buGeheZu.Size = new System.Drawing.Size(104, 24);
			this.buGeheZu.TabIndex = 11;
			this.buGeheZu.Text = "Gehe zu ";
			this.buGeheZu.Click += new System.EventHandler(this.buGeheZu_Click);
			// 
			// buÖffnen
			// 
			this.buÖffnen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buÖffnen.Image = ((System.Drawing.Image)(resources.GetObject("buÖffnen.Image")));
			this.buÖffnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buÖffnen.Location = new System.Drawing.Point(536, 51);
			this.buÖffnen.Name = "buÖffnen";
			this.buÖffnen.Size = new System.Drawing.Size(104, 24);
			this.buÖffnen.TabIndex = 10;
			this.buÖffnen.Text = "Öffnen";
			this.buÖffnen.Click += new System.EventHandler(this.buÖffnen_Click);
			// 
			// buErledigt
			// 
			this.buErledigt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buErledigt.Image = ((System.Drawing.Image)(resources.GetObject("buErledigt.Image")));
			this.buErledigt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buErledigt.Location = new System.Drawing.Point(536, 143);
			this.buErledigt.Name = "buErledigt";
			this.buErledigt.Size = new System.Drawing.Size(104, 24);
			this.buErledigt.TabIndex = 10;
			this.buErledigt.Text = "Erledigt";
			this.buErledigt.Click += new System.EventHandler(this.buErledigt_Click);
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Image = ((System.Drawing.Image)(resources.GetObject("buOK.Image")));
			this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buOK.Location = new System.Drawing.Point(536, 19);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(104, 24);
			this.buOK.TabIndex = 10;
			this.buOK.Text = "Schließen";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buSpäter
			// 
			this.buSpäter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buSpäter.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buSpäter.Image = ((System.Drawing.Image)(resources.GetObject("buSpäter.Image")));
			this.buSpäter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buSpäter.Location = new System.Drawing.Point(536, 111);
			this.buSpäter.Name = "buSpäter";
			this.buSpäter.Size = new System.Drawing.Size(104, 24);
			this.buSpäter.TabIndex = 10;
			this.buSpäter.Text = "Später..";
			this.buSpäter.Click += new System.EventHandler(this.buSpäter_Click);
			// 
			// splErinnerungslisteUndDetails
			// 
			this.splErinnerungslisteUndDetails.Dock = System.Windows.Forms.DockStyle.Top;
			this.splErinnerungslisteUndDetails.Location = new System.Drawing.Point(0, 240);
			this.splErinnerungslisteUndDetails.MinExtra = 50;
			this.splErinnerungslisteUndDetails.MinSize = 50;
			this.splErinnerungslisteUndDetails.Name = "splErinnerungslisteUndDetails";
			this.splErinnerungslisteUndDetails.Size = new System.Drawing.Size(648, 16);
			this.splErinnerungslisteUndDetails.TabIndex = 4;
			this.splErinnerungslisteUndDetails.TabStop = false;
			// 
			// gbTerminUhrzeit
			// 
			this.gbTerminUhrzeit.Controls.Add(this.label8);
			this.gbTerminUhrzeit.Controls.Add(this.tbAbsender);
			this.gbTerminUhrzeit.Controls.Add(this.label5);
			this.gbTerminUhrzeit.Controls.Add(this.tbOrt);
			this.gbTerminUhrzeit.Controls.Add(this.label4);
			this.gbTerminUhrzeit.Controls.Add(this.label3);
			this.gbTerminUhrzeit.Controls.Add(this.label2);
			this.gbTerminUhrzeit.Controls.Add(this.dateDatumdesTermines);
			this.gbTerminUhrzeit.Controls.Add(this.riBemerkungen);
			this.gbTerminUhrzeit.Controls.Add(this.tbTime);
			this.gbTerminUhrzeit.Controls.Add(this.label6);
			this.gbTerminUhrzeit.Controls.Add(this.tbTeilnehmer);
			this.gbTerminUhrzeit.Controls.Add(this.tbAnsp);
			this.gbTerminUhrzeit.Controls.Add(this.label7);
			this.gbTerminUhrzeit.Controls.Add(this.tbTelefon);
			this.gbTerminUhrzeit.Controls.Add(this.label1);
			this.gbTerminUhrzeit.Controls.Add(this.tbTeilnehmerNr);
			this.gbTerminUhrzeit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbTerminUhrzeit.Location = new System.Drawing.Point(0, 256);
			this.gbTerminUhrzeit.Name = "gbTerminUhrzeit";
			this.gbTerminUhrzeit.Size = new System.Drawing.Size(648, 292);
			this.gbTerminUhrzeit.TabIndex = 5;
			this.gbTerminUhrzeit.TabStop = false;
			this.gbTerminUhrzeit.Text = "Details";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(60, 15);
			this.label8.TabIndex = 24;
			this.label8.Text = "Absender";
			this.label8.Visible = false;
			// 
			// tbAbsender
			// 
			this.tbAbsender.BackColor = System.Drawing.Color.Beige;
			this.tbAbsender.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAbsender.Location = new System.Drawing.Point(112, 21);
			this.tbAbsender.Name = "tbAbsender";
			this.tbAbsender.Protected = true;
			this.tbAbsender.ReadOnly = true;
			this.tbAbsender.Size = new System.Drawing.Size(224, 21);
			this.tbAbsender.TabIndex = 23;
			this.tbAbsender.TabStop = false;
			this.tbAbsender.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(352, 21);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(23, 21);
			this.label5.TabIndex = 22;
			this.label5.Text = "Ort";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbOrt
			// 
			this.tbOrt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbOrt.BackColor = System.Drawing.Color.Beige;
			this.tbOrt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbOrt.Location = new System.Drawing.Point(384, 21);
			this.tbOrt.Name = "tbOrt";
			this.tbOrt.Protected = true;
			this.tbOrt.ProtectedSperre = true;
			this.tbOrt.ReadOnly = true;
			this.tbOrt.Size = new System.Drawing.Size(248, 21);
			this.tbOrt.TabIndex = 21;
			this.tbOrt.TabStop = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 124);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(86, 21);
			this.label4.TabIndex = 5;
			this.label4.Text = "Bemerkungen:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(42, 21);
			this.label3.TabIndex = 4;
			this.label3.Text = "Datum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(216, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 21);
			this.label2.TabIndex = 3;
			this.label2.Text = "Uhrzeit";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateDatumdesTermines
			// 
            this.dateDatumdesTermines.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateDatumdesTermines.Location = new System.Drawing.Point(112, 21);
            this.dateDatumdesTermines.MaxDate = new DateTime(9999, 1, 1);
            this.dateDatumdesTermines.MinDate = new DateTime(1900, 1, 1);
			this.dateDatumdesTermines.Name = "dateDatumdesTermines";
			this.dateDatumdesTermines.Protected = true;
			this.dateDatumdesTermines.ProtectedSperre = true;
			this.dateDatumdesTermines.Size = new System.Drawing.Size(88, 24);
			this.dateDatumdesTermines.TabIndex = 5;
			this.dateDatumdesTermines.TabStop = false;
			// 
			// riBemerkungen
			// 
			this.riBemerkungen.AcceptsTab = true;
			this.riBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.riBemerkungen.BackColor = System.Drawing.Color.Beige;
			this.riBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riBemerkungen.HideSelection = false;
			this.riBemerkungen.Location = new System.Drawing.Point(112, 124);
			this.riBemerkungen.Name = "riBemerkungen";
			this.riBemerkungen.Protected = true;
			this.riBemerkungen.ProtectedSperre = true;
			this.riBemerkungen.ReadOnly = true;
			this.riBemerkungen.Size = new System.Drawing.Size(520, 156);
			this.riBemerkungen.TabIndex = 1;
			this.riBemerkungen.TabStop = false;
			this.riBemerkungen.Text = "";
			// 
			// tbTime
			// 
			this.tbTime.BackColor = System.Drawing.Color.Beige;
			this.tbTime.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTime.Location = new System.Drawing.Point(272, 21);
			this.tbTime.Name = "tbTime";
			this.tbTime.Protected = true;
			this.tbTime.ProtectedSperre = true;
			this.tbTime.ReadOnly = true;
			this.tbTime.Size = new System.Drawing.Size(64, 21);
			this.tbTime.TabIndex = 6;
			this.tbTime.TabStop = false;
			this.tbTime.Text = "00:00 Uhr";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 53);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(67, 21);
			this.label6.TabIndex = 22;
			this.label6.Text = "Teilnehmer";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTeilnehmer
			// 
			this.tbTeilnehmer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTeilnehmer.BackColor = System.Drawing.Color.Beige;
			this.tbTeilnehmer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTeilnehmer.Location = new System.Drawing.Point(208, 61);
			this.tbTeilnehmer.Name = "tbTeilnehmer";
			this.tbTeilnehmer.Protected = true;
			this.tbTeilnehmer.ProtectedSperre = true;
			this.tbTeilnehmer.ReadOnly = true;
			this.tbTeilnehmer.Size = new System.Drawing.Size(424, 21);
			this.tbTeilnehmer.TabIndex = 21;
			this.tbTeilnehmer.TabStop = false;
			// 
			// tbAnsp
			// 
			this.tbAnsp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbAnsp.BackColor = System.Drawing.Color.Beige;
			this.tbAnsp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnsp.Location = new System.Drawing.Point(112, 93);
			this.tbAnsp.Name = "tbAnsp";
			this.tbAnsp.Protected = true;
			this.tbAnsp.ProtectedSperre = true;
			this.tbAnsp.ReadOnly = true;
			this.tbAnsp.Size = new System.Drawing.Size(280, 21);
			this.tbAnsp.TabIndex = 21;
			this.tbAnsp.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 85);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(97, 21);
			this.label7.TabIndex = 22;
			this.label7.Text = "Ansprechpartner";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTelefon
			// 
			this.tbTelefon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTelefon.BackColor = System.Drawing.Color.Beige;
			this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTelefon.Location = new System.Drawing.Point(464, 93);
			this.tbTelefon.Name = "tbTelefon";
			this.tbTelefon.Protected = true;
			this.tbTelefon.ProtectedSperre = true;
			this.tbTelefon.ReadOnly = true;
			this.tbTelefon.Size = new System.Drawing.Size(168, 21);
			this.tbTelefon.TabIndex = 21;
			this.tbTelefon.TabStop = false;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(408, 93);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 21);
			this.label1.TabIndex = 22;
			this.label1.Text = "Telefon";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTeilnehmerNr
			// 
			this.tbTeilnehmerNr.BackColor = System.Drawing.Color.Beige;
			this.tbTeilnehmerNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTeilnehmerNr.Location = new System.Drawing.Point(112, 61);
			this.tbTeilnehmerNr.Name = "tbTeilnehmerNr";
			this.tbTeilnehmerNr.Protected = true;
			this.tbTeilnehmerNr.ProtectedSperre = true;
			this.tbTeilnehmerNr.ReadOnly = true;
			this.tbTeilnehmerNr.Size = new System.Drawing.Size(88, 21);
			this.tbTeilnehmerNr.TabIndex = 21;
			this.tbTeilnehmerNr.TabStop = false;
			this.tbTeilnehmerNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// NachrichtenWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(648, 548);
			this.Controls.Add(this.gbTerminUhrzeit);
			this.Controls.Add(this.splErinnerungslisteUndDetails);
			this.Controls.Add(this.gbTerminliste);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(656, 512);
			this.Name = "NachrichtenWindow";
			this.Text = "Erinnerungen";
			this.gbTerminliste.ResumeLayout(false);
			this.paBestätigung.ResumeLayout(false);
			this.paZusendung.ResumeLayout(false);
			this.gbTerminUhrzeit.ResumeLayout(false);
			this.gbTerminUhrzeit.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		/// <summary>
		/// Shows the sender row. When the controls are not yet shifted, it moves every other
		/// control in the details group down 38 pixels and shrinks the remarks box by the same
		/// amount, so the box keeps its bottom edge.
		/// </summary>
		void SteuerelementeAb(Termin aktTermin)
		{
			tbAbsender.Visible = true;
			label8.Visible = true;
			if (!anzeigeAbsenderSichtbar)
			{
				foreach (Control con in gbTerminUhrzeit.Controls)
				{
					if (con.Name != "label8" && con.Name != "tbAbsender")
					{
						con.Location = new Point(con.Location.X,
							con.Location.Y + 38);
					}
				}
				riBemerkungen.Height -= 38;
			}
		}
		/// <summary>
		/// Reverses SteuerelementeAb: hides the sender row, and when the controls are shifted,
		/// moves them back up 38 pixels and grows the remarks box again.
		/// </summary>
		void SteuerelementeAuf(Termin aktTermin)
		{
			tbAbsender.Visible = false;
			label8.Visible = false;
			if (anzeigeAbsenderSichtbar)
			{
				foreach (Control con in gbTerminUhrzeit.Controls)
				{
					if (con.Name != "label8" && con.Name != "tbAbsender")
					{
						con.Location = new Point(con.Location.X,
							con.Location.Y - 38);
					}
				}
				riBemerkungen.Height += 38;
			}
		}
		#region Event-Implementation
		/// <summary>
		/// The three action buttons are marked Protected whenever nothing is selected. The sender
		/// text and both reply panels are reset first and then shown again only as the selected
		/// entry requires.
		/// </summary>
		private void lvNachrichten_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			buÖffnen.Protected = lvNachrichten.SelectedItems.Count == 0;
			buErledigt.Protected = lvNachrichten.SelectedItems.Count == 0;
			buSpäter.Protected = lvNachrichten.SelectedItems.Count == 0;
			tbAbsender.Clear();
			paZusendung.Hide();
			paBestätigung.Hide();
			if (lvNachrichten.SelectedItems.Count != 0)
			{
				Termin aktTermin = lvNachrichten.SelectedItems[0].Tag as Termin;
				
				// Entries linked to a valid task cannot be marked done from here.
				if (DatensatzToolkit.IsValidID(aktTermin.AufgabenID))
				{
					buErledigt.Protected = true;
				}
				// When the assignment is addressed to the current user, the accept and reject
				// panel is shown. Otherwise the confirmation panel is shown. Both panels share one
				// location.
				if (aktTermin is SendenAn.ZusendungsTermin)
				{
					if (((SendenAn.ZusendungsTermin)aktTermin).SendenAn.AnUserID ==
					    Benutzerverwaltung.User.Current.ID)
					{    //damit der Empfänger bestätigen kann
						paZusendung.Visible = true;
					}
					else
					{
						paBestätigung.Visible = true;
					}
					SteuerelementeAb(aktTermin);
					tbAbsender.Text = ((SendenAn.ZusendungsTermin)aktTermin).SendenAn.AbsenderName();
					anzeigeAbsenderSichtbar = true;
				}
				else
				{
					// For ordinary entries the sender row appears only when the entry comes from
					// another user.
					if (aktTermin.AbsenderID != Benutzerverwaltung.User.Current.UserID)
					{
						SteuerelementeAb(aktTermin);
						tbAbsender.Text = aktTermin.AbsenderName();
						anzeigeAbsenderSichtbar = true;
					}
					else
					{
						SteuerelementeAuf(aktTermin);
						anzeigeAbsenderSichtbar = false;
					}
				}
				if (aktTermin.TeilnehmerTyp == TeilnehmerTyp.Kein)
				{
					buGeheZu.Enabled = false;
				}
				else
				{
					buGeheZu.Enabled = true;
				}
				// Missed entries cannot be postponed.
				if (TerminVerpaßt(aktTermin))
				{
					buSpäter.Protected = true;
				}
				else
				{
					buSpäter.Protected = false;
				}
				
				if (aktTermin.OhneUhrzeit)
				{
                    tbTime.Text = Sprachtools.Translate("ohne");
				}
				else
				{
                    tbTime.Text = Sprachtools.Translate("{0} Uhr", aktTermin.TerminBeginn.ToShortTimeString());
				}
				dateDatumdesTermines.FenvitoValue = (FenvitoDate)aktTermin.Datum;
				
				// Name and number come from a lookup without the contact ID, while the phone
				// number further down uses a lookup that includes it.
				IPerson teilnehmer = Person.GetPerson(aktTermin.TeilnehmerTyp,
					aktTermin.TeilnehmerID);
				if (teilnehmer != null)
				{
					tbTeilnehmer.Text = teilnehmer.Kontaktdaten.VollName;
					tbTeilnehmerNr.Text = teilnehmer.Kontaktdaten.Nummer;
				}
				else
				{
                    tbTeilnehmer.Text = Sprachtools.Translate("");
                    tbTeilnehmerNr.Text = Sprachtools.Translate("");
				}
						
				// Any exception from the contact lookup leaves the field empty instead of stopping
				// the rest of the handler.
				try
				{
					IPerson ansp = Person.GetAnsprechpartner(aktTermin.TeilnehmerTyp,
						aktTermin.TeilnehmerID,
						aktTermin.AnsprechpartnerID);
						
					if (ansp != null)
					{
						tbAnsp.Text = ansp.Kontaktdaten.VollName;
					}
					else
					{
                        tbAnsp.Text = Sprachtools.Translate("");
					}
				}
				catch
				{
					tbAnsp.Text = String.Empty;
				}
						
                tbOrt.Text = Sprachtools.Translate("{0}, {1}", aktTermin.Anschrift.Ort,
					aktTermin.Anschrift.Straße);

				IPerson teilnehmer2 = Person.GetPerson(aktTermin.TeilnehmerTyp,
					aktTermin.TeilnehmerID, aktTermin.AnsprechpartnerID);

				if (teilnehmer2 != null)
				{
					tbTelefon.Text = Fenvito.Format.Telefonnummer(teilnehmer2.Kontaktdaten.TelefonVorw, teilnehmer2.Kontaktdaten.Telefon);
				}
				else
				{
					tbTelefon.Text = Sprachtools.Translate("");
				}
				
				// Remarks may be stored as RTF or as plain text, and each form goes to the
				// matching property.
				if (Converter.IsRichText(aktTermin.Bemerkungen))
				{
					riBemerkungen.Rtf = aktTermin.Bemerkungen;
				}
				else
				{
					riBemerkungen.Text = aktTermin.Bemerkungen;
				}

				// This check overrides the TeilnehmerTyp-based setting above, so the button's
				// final state depends only on whether Teilnehmer is empty.
				if (aktTermin.Teilnehmer == String.Empty)
				{
					buGeheZu.Enabled = false;
				}
				else
				{
					buGeheZu.Enabled = true;
				}
			}
			else
			{
				// With no selection, the helper resets the details group.
				FenvitoDialogHelper.LeereMaskeLaden(gbTerminUhrzeit);
			}
		}
				
		/// <summary>
		/// Opens the edit dialog for the selected row. After OK, a finished entry is removed;
		/// otherwise its row is redrawn and the host is asked to reload. The details are refreshed
		/// in both cases. Focus then returns to this window and the list is re-sorted whether or
		/// not OK was chosen.
		/// </summary>
		private void lvNachrichten_ItemActivate(object sender, System.EventArgs e)
		{
			if (lvNachrichten.SelectedItems.Count != 0)
			{
				ListViewItem lvi = lvNachrichten.SelectedItems[0];
				Termin termin = (Termin)lvi.Tag;
				TerminDialog dialog = new TerminDialog(termin);
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					if (termin.Erledigt)
					{
						TerminEntfernen(lvi);
					}
					else
					{
						UpdateItem(termin, lvi);
						OnQueryReload();
					}
					lvNachrichten_SelectedIndexChanged(this, EventArgs.Empty);
				}
				Select();
				lvNachrichten.SortBy();
			}
		}


		/// <summary>
		/// Escape goes through Close, which OnClosing turns into hiding. The key is still passed on
		/// to the base class.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{			
			if (keyData == Keys.Escape)
			{
				Close();
			}
			return base.ProcessDialogKey(keyData);
		}
		#endregion
		#region Event-Handling
		/// <summary>
		/// Raises the event only when there are subscribers.
		/// </summary>
		private void OnÄnderung()
		{
			if (Änderung != null)
			{
				Änderung(this, EventArgs.Empty);
			}
		}

		private void OnQueryReload()
		{
			if (QueryReload != null)
			{
				QueryReload(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Does nothing without a selection. Otherwise it saves the entry as done before removing
		/// its row.
		/// </summary>
		private void buErledigt_Click(object sender, System.EventArgs e)
		{
			if (lvNachrichten.SelectedItems.Count != 0)
			{
				ListViewItem lvi = lvNachrichten.SelectedItems[0];
				Termin termin = (Termin)lvi.Tag;
				termin.Erledigt = true;
				termin.Save();
				TerminEntfernen(lvi);
			}
		}

		/// <summary>
		/// After removal, EnsureSelected moves the selection to a remaining row. When the list is
		/// empty, Close hides the window; Änderung is raised in both cases.
		/// </summary>
		private void TerminEntfernen(ListViewItem lvi)
		{
			lvi.Remove();
			lvNachrichten.EnsureSelected();
			if (lvNachrichten.Items.Count == 0)
			{
				this.Close();
			}
			OnÄnderung();
		}

		private void buÖffnen_Click(object sender, System.EventArgs e)
		{
			lvNachrichten_ItemActivate(this, EventArgs.Empty);
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Sets the reminder to the database's current time plus the interval chosen in the dialog,
		/// turns reminders on, saves, and removes the row. For example, 10:00 plus 15 minutes gives
		/// a reminder at 10:15.
		/// </summary>
		private void buSpäter_Click(object sender, System.EventArgs e)
		{
			SpäterErinnernDialog dlg = new SpäterErinnernDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				ListViewItem lvi = lvNachrichten.SelectedItems[0];
				Termin termin = (Termin)lvi.Tag;
				termin.TerminErinnerung = (FenvitoDate)User.Current
					.Datenbankverbindung.GetDateTime().Add(dlg.Wiedererinnern);
				if (!termin.Erinnerung)
				{
					termin.Erinnerung = true;
				}
				termin.Save();
				TerminEntfernen(lvi);
			}
		}

		/// <summary>
		/// For a linked task, stamps Bestätigt with the database time in edit mode; the finally
		/// block leaves edit mode even when saving fails. The assignment is then marked seen and
		/// confirmed and saved, and its row is removed. Finally a Termin is built from the one
		/// loaded by TerminID, assigned to the recipient's user ID and saved. The removal comes
		/// before that last step, which still works because zus is held locally.
		/// </summary>
		private void buAnnehmen_Click(object sender, EventArgs e)
		{
			SendenAn.ZusendungsTermin zus = lvNachrichten.SelectedItems[0].Tag as SendenAn.ZusendungsTermin;
			if (zus != null)
			{
				Aufgabe aufgabe = null;
				if (DatensatzToolkit.IsValidID(zus.AufgabenID))
				{    // Bestätigt
					aufgabe = new Aufgabe(zus.AufgabenID);
					aufgabe.QueryEditmode();
					try
					{
						aufgabe.Bestätigt = (FenvitoDate)Benutzerverwaltung.User.Current
							.Datenbankverbindung.GetDateTime();
						aufgabe.Save();
					}
					finally
					{
						aufgabe.LeaveEditmode();
					}
				}
				zus.SendenAn.angeschaut = true;
				zus.SendenAn.bestätigt = true;
				zus.SendenAn.Save();
				TerminEntfernen(lvNachrichten.SelectedItems[0]);
				Termin ber = new Termin(new Termin(Benutzerverwaltung.User.Current,
					zus.SendenAn.TerminID));
				ber.User_ID = zus.SendenAn.AnUserID;
				ber.Save();                
			}
		}

		/// <summary>
		/// For a linked task, asks for a reason. If the current user is the task's Bearbeiter,
		/// Bearbeiter is set to the current user's personnel record; otherwise Auftraggeber becomes
		/// the sending user. The task is then rejected and saved, and edit mode is left in finally.
		/// zus.Delete runs whether or not the reason dialog was confirmed. The assignment is then
		/// marked seen but not confirmed, which UpdateItem shows as "Abgelehnt".
		/// </summary>
		private void buAblehnen_Click(object sender, EventArgs e)
		{
			SendenAn.ZusendungsTermin zus = lvNachrichten.SelectedItems[0].Tag as SendenAn.ZusendungsTermin;
			if (zus != null)
			{
				if (DatensatzToolkit.IsValidID(zus.AufgabenID))
				{
					Aufgabe aufgabe = new Aufgabe(zus.AufgabenID);
					aufgabe.QueryEditmode();
                    try
                    {
                        AblehnungsgrundDialog dialog = new AblehnungsgrundDialog();
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            if (DatensatzToolkit.Vergleich(aufgabe.Bearbeiter, Benutzerverwaltung.User.Current))
                            {
                                aufgabe.Bearbeiter = new Personal(Benutzerverwaltung.User.Current,
                                    Benutzerverwaltung.User.Current.ID);
                            }
                            else
                            {
                                aufgabe.Auftraggeber = new Benutzerverwaltung.User(Benutzerverwaltung.User.Current,
                                    zus.SendenAn.VonUserID);
                            }
                            aufgabe.Ablehnen(dialog.Ablehnungsgrund);
                            aufgabe.Save();
                        }
                    }
                    finally
                    {
                        aufgabe.LeaveEditmode();
                    }
					zus.Delete();					
				}
				zus.SendenAn.angeschaut = true;
				zus.SendenAn.Save();
				TerminEntfernen(lvNachrichten.SelectedItems[0]);
			}
		}

		/// <summary>
		/// The sender acknowledges a handled assignment by deleting its SendenAn record and
		/// removing the row.
		/// </summary>
		private void buBestätigt_Click(object sender, EventArgs e)
		{
			SendenAn.ZusendungsTermin zus = lvNachrichten.SelectedItems[0].Tag as SendenAn.ZusendungsTermin;
			if (zus != null)
			{
				zus.SendenAn.Delete();
				TerminEntfernen(lvNachrichten.SelectedItems[0]);
			}
		}

		/// <summary>
		/// Only the two priority icons get a tooltip; assignment icons and rows without an icon get
		/// none.
		/// </summary>
		private void lvNachrichten_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
			switch (e.Item.ImageIndex)
			{
				case Normal:
                    e.SetToolTip(Sprachtools.Translate("Priorität: Normal"));
					break;
				case Hoch:
                    e.SetToolTip(Sprachtools.Translate("Priorität: Hoch"));
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Maps the participant type to a form type. For Personal it loads the record to choose
		/// between the Bewerber form and the Personal form. Open MDI children of that type are
		/// offered for reuse. The new form is then opened between BeginAddChild and EndAddChild,
		/// using the Nummer read from the database for the participant ID, and this window closes
		/// on success.
		/// </summary>
		private void buGeheZu_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nr = 0;
				if (lvNachrichten.SelectedItems.Count == 0)
				{
					return;
				}
				Termin termin = lvNachrichten.SelectedItems[0].Tag as Termin;				
				if (termin != null)
				{
					TeilnehmerTyp type = termin.TeilnehmerTyp;
					Type form;
					switch (type)
					{
						// Each case matches through a when guard that compares with ==. The first
						// true guard wins, and any other type returns without action.
						case var _ when type == TeilnehmerTyp.Kunde:
							form = typeof(KundenFormular);
							break;
						case var _ when type == TeilnehmerTyp.Lieferant:
							form = typeof(LieferantenFormular);
							break;
						case var _ when type == TeilnehmerTyp.Personal:
							Personal pers = new Personal(Benutzerverwaltung.User.Current, termin.TeilnehmerID);
							if (!pers.Bewerber)
							{
								form = typeof(PersonalModul.PersonalFormular);
							}
							else
							{	
								form = typeof(PersonalModul.BewerberFormular);
							}
							break;
						case var _ when type == TeilnehmerTyp.Leiharbeiter:
							form = typeof(PersonalModul.LeiharbeiterFormular);
							break;
						default:
							return;
					}
					// Answering Yes closes the existing window. Answering No leaves it open, and
					// the code below still goes on to open a new one.
					foreach (Form aktForm in MainWindow.MdiChildren)
					{
						if (aktForm.GetType() == form)
						{
							if (MessageBox.Show(
								Sprachtools.Translate("Das Formular '{0}' ist bereits geöffnet. Wollen Sie das alte Fenster wiederverwenden?", aktForm.Text),
                                Sprachtools.Translate("Offenes Fenster wiederverwenden?"), MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								aktForm.Close();
							}
						}
					}
					switch (type)
					{
						case var _ when type == TeilnehmerTyp.Kunde:
							if (!MdiHelper.BeginAddChild(typeof(KundenFormular)))
							{
								return;
							}
							nr = Int32.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext
								("Select Nummer from Kunden where KundenID = " + termin.TeilnehmerID.ToString()));
							KundenFormular kunde = new KundenFormular(false, nr.ToString());
							if (kunde == null)
							{
								return;
							}
							MdiHelper.EndAddChild(kunde);
							// For customers the contact is preselected after EndAddChild; for
							// suppliers it happens before EndAddChild.
							if (termin.AnsprechpartnerID != 0)
							{
								int index = kunde.ucSuchPanel.lvAnsp.FindByTag(termin.AnsprechpartnerID).Index;
								kunde.ucSuchPanel.lvAnsp.Items[index].Selected = true;
								kunde.ucSuchPanel.lvAnsp.EnsureSelected();
							}
							break;
						case var _ when type == TeilnehmerTyp.Lieferant:
							if (!MdiHelper.BeginAddChild(typeof(LieferantenFormular)))
							{
								return;
							}
							nr = Int32.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext
								("Select Nummer from Kunden where KundenID = " + termin.TeilnehmerID.ToString()));
							LieferantenFormular liefer = new LieferantenFormular(LieferantenTyp.Beides, false, nr.ToString());
							if (liefer == null)
							{
								return;
							}
							if (termin.AnsprechpartnerID != 0)
							{
								int index = liefer.ucSuchPanel.lvAnsp.FindByTag(termin.AnsprechpartnerID).Index;
								liefer.ucSuchPanel.lvAnsp.Items[index].Selected = true;
								liefer.ucSuchPanel.lvAnsp.EnsureSelected();
							}
							MdiHelper.EndAddChild(liefer);
							break;
						case var _ when type == TeilnehmerTyp.Personal:
							// The Personal branch reads the number with Convert.ToInt32 and then
							// calls BeginAddChild for whichever of the two forms was chosen above.
							nr = Convert.ToInt32(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("Select Nummer from Personal where PersID = " + termin.TeilnehmerID.ToString()));
							if (form == typeof(PersonalFormular))
							{
								if (!MdiHelper.BeginAddChild(typeof(PersonalFormular)))
								{
									return;
								}
								PersonalFormular pers = new PersonalFormular(Benutzerverwaltung.User.Current, false, nr.ToString());
								if (pers == null)
								{
									return;
								}
								MdiHelper.EndAddChild(pers);
							}
							else if (form == typeof(BewerberFormular))
							{
								if (!MdiHelper.BeginAddChild(typeof(BewerberFormular)))
								{
									return;
								}
								BewerberFormular pers = new BewerberFormular(Benutzerverwaltung.User.Current, nr);
								if (pers == null)
								{
									return;
								}
								MdiHelper.EndAddChild(pers);
							}
							break;
						case var _ when type == TeilnehmerTyp.Leiharbeiter:
							if (!MdiHelper.BeginAddChild(typeof(LeiharbeiterFormular)))
							{
								return;
							}
							nr = Int32.Parse(Benutzerverwaltung.User.Current.Datenbankverbindung.gettext
								("Select Nummer from Leiharbeiter where LeihArbID = " + termin.TeilnehmerID.ToString()));
							LeiharbeiterFormular leiharbeiter = new LeiharbeiterFormular(Benutzerverwaltung.User.Current, false, nr.ToString());
							if (leiharbeiter == null)
							{
								return;
							}
							MdiHelper.EndAddChild(leiharbeiter);
							break;
						default:
							return;
					}
					// Close hides this window through OnClosing.
					Close();
				}
			}
			catch (Exception ex)
			{
				// EndAddChild(null) is called after any failure, including one that happened
				// before BeginAddChild ran. A message box follows for every exception except
				// LicenseException.
				Trace.WriteLine(ex.Message, "NachrichtenWindow");
				MdiHelper.EndAddChild(null);
				// A refused licence has shown its own message already.
				if (!(ex is CallaTia.LicenseException))
					MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
	}
}
