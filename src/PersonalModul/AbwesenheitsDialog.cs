/*
 * Edits one holiday, sick note or absence of an employee and writes it back only when the dialog
 * closes with OK. The constructor keeps the entry and its employee, and MaskenLaden then picks, by
 * the entry's runtime type, which kind table fills the combo and which days, kind and remark are
 * shown. OnClosing checks the period and kind, copies the mask into the entry and saves it, then
 * splits the employee's overlapping entries as the class comment describes. Any exception in this
 * path cancels the close and shows a note.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PersonalModul
{
	/// <summary>
	/// A holiday, sick note or absence of an employee, as the working-time window's lists open it:
	/// its first and last day, its kind (from the table of its kinds) and a remark. OK saves it
	/// through its class; a sick note then takes its days from the employee's open holidays and
	/// other sick notes (SplitUrlaub, SplitKrankmeldung), an absence from his other open absences
	/// over whole days (SplitFehlzeit).
	/// </summary>
	public class AbwesenheitsDialog : FenvitoBaseDialog
	{
		private System.Windows.Forms.GroupBox grpEintrag;
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoDatePicker ucVon;
		private WindowsControlLibrary.FenvitoDatePicker ucBis;
		private WindowsControlLibrary.EditableComboBox cobArt;
		private WindowsControlLibrary.FenvitoTextBox tbBemerkungen;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;

		// Der Eintrag (Urlaub, Krankmeldung oder Fehlzeit) und sein Mitarbeiter
		private readonly object eintrag;
		/// <summary>
		/// Its connection fills the kind combo, and its lists are searched for overlaps after a
		/// sick note or absence is saved.
		/// </summary>
		private readonly Personal personal;

		private void InitializeComponent()
		{
			this.grpEintrag = new System.Windows.Forms.GroupBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.ucVon = new WindowsControlLibrary.FenvitoDatePicker();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.ucBis = new WindowsControlLibrary.FenvitoDatePicker();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.cobArt = new WindowsControlLibrary.EditableComboBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBemerkungen = new WindowsControlLibrary.FenvitoTextBox();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.grpEintrag.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpEintrag
			// 
			this.grpEintrag.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label1,
																					this.ucVon,
																					this.label2,
																					this.ucBis,
																					this.label3,
																					this.cobArt,
																					this.label4,
																					this.tbBemerkungen});
			this.grpEintrag.Location = new System.Drawing.Point(0, 0);
			this.grpEintrag.Name = "grpEintrag";
			this.grpEintrag.Size = new System.Drawing.Size(288, 224);
			this.grpEintrag.TabIndex = 0;
			this.grpEintrag.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.Text = "Von";
			// 
			// ucVon
			// 
			this.ucVon.AllowEmpty = false;
			this.ucVon.Location = new System.Drawing.Point(96, 24);
			this.ucVon.Name = "ucVon";
			this.ucVon.Size = new System.Drawing.Size(184, 21);
			this.ucVon.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 24);
			this.label2.Text = "Bis";
			// 
			// ucBis
			// 
			this.ucBis.AllowEmpty = false;
			this.ucBis.Location = new System.Drawing.Point(96, 56);
			this.ucBis.Name = "ucBis";
			this.ucBis.Size = new System.Drawing.Size(184, 21);
			this.ucBis.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 24);
			this.label3.Text = "Art";
			// 
			// cobArt
			// 
			this.cobArt.IsReadOnly = true;
			this.cobArt.Location = new System.Drawing.Point(96, 88);
			this.cobArt.Name = "cobArt";
			this.cobArt.Size = new System.Drawing.Size(184, 21);
			this.cobArt.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 120);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 24);
			this.label4.Text = "Bemerkung";
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.Location = new System.Drawing.Point(96, 120);
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.Size = new System.Drawing.Size(184, 96);
			this.tbBemerkungen.TabIndex = 4;
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(128, 232);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(72, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(208, 232);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(72, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// AbwesenheitsDialog
			// 
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(290, 263);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buAbbrechen,
																		  this.buOK,
																		  this.grpEintrag});
			this.Name = "AbwesenheitsDialog";
			this.grpEintrag.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Konstruktor des Dialogs
		/// </summary>
		/// <param name="eintrag">Urlaub, Krankmeldung oder Fehlzeit</param>
		/// <param name="pers">der Mitarbeiter des Eintrags</param>
		public AbwesenheitsDialog(object eintrag, Personal pers)
		{
			InitializeComponent();
			this.eintrag = eintrag;
			personal = pers;
			MaskenLaden();
		}

		/// <summary>
		/// Lade die Maskeninhalte: a new entry's days start at today, a new holiday at its class's
		/// kind (the holiday type 0).
		/// </summary>
		private void MaskenLaden()
		{
			// Any entry that is neither Urlaub nor Krankmeldung is treated as a Fehlzeit;
			// OnClosing branches in the same order.
			if (eintrag is Urlaub)
			{
				Urlaub urlaub = (Urlaub)eintrag;
				Text = Sprachtools.Translate("Urlaub");
				cobArt.SetContent("Urlaubsarten", personal.dbConn, "urlaubsarten", "UArtID", "aArt");
				Zeigen(urlaub.DateVon, urlaub.DateBis, urlaub.uArt.uArt, urlaub.Bemerkungen);
			}
			else if (eintrag is Krankmeldung)
			{
				Krankmeldung krank = (Krankmeldung)eintrag;
				Text = Sprachtools.Translate("Krankmeldung");
				// Sick-note kinds are later stored by their key, whereas holidays and absences
				// store the combo's text.
				cobArt.SetContent("Krankmeldungsarten", personal.dbConn, "krankmeldungsart", "KrankmeldungsartID", "Krankmeldungsart");
				Zeigen(krank.KrankVon, krank.KrankBis, krank.Krankmeldungsart, krank.Bemerkungen);
			}
			else
			{
				Fehlzeit fehlzeit = (Fehlzeit)eintrag;
				Text = Sprachtools.Translate("Fehlzeit");
				cobArt.SetContent("Fehlzeitarten", personal.dbConn, "fehlzeitarten", "FArtID", "aName");
				Zeigen(fehlzeit.DateVon, fehlzeit.DateBis, fehlzeit.Fehlzeitart, fehlzeit.Bemerkungen);
			}
		}

		private void Zeigen(FenvitoDate von, FenvitoDate bis, string art, string bemerkungen)
		{
			// A null date leaves the picker at the value it already has.
			if (von != null)
				ucVon.FenvitoValue = von;
			if (bis != null)
				ucBis.FenvitoValue = bis;
			// FindStringExact gives -1 when nothing matches, including an empty kind, so the combo
			// then shows no selection.
			cobArt.SelectedIndex = cobArt.FindStringExact(art ?? "");
			tbBemerkungen.Text = bemerkungen;
		}

		/// <summary>
		/// Bearbeite das Schließen des Dialoges: OK saves the entry (a refused entry keeps the
		/// dialog open with its note).
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Cancel or any other result closes without touching the entry.
			if (this.DialogResult != DialogResult.OK)
				return;
			try
			{
				FenvitoDate von = ucVon.FenvitoValue;
				FenvitoDate bis = ucBis.FenvitoValue;
				// Equal days pass, so a one-day entry with von = bis is accepted.
				if (bis < von)
					throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen gültigen Zeitraum aus"));
				// Holidays and absences are saved by their kind's name (sick notes may have none).
				if (cobArt.SelectedIndex < 0 && !(eintrag is Krankmeldung))
					throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie eine Art aus."));
				// A new entry's text fields are handed over empty, as its class reads them back as text.
				if (eintrag is Urlaub)
				{
					Urlaub urlaub = (Urlaub)eintrag;
					urlaub.DateVon = von;
					urlaub.DateBis = bis;
					urlaub.urlaubsart = cobArt.Text;
					urlaub.Bemerkungen = tbBemerkungen.Text;
					if (urlaub.Telefon == null)
						urlaub.Telefon = "";
					urlaub.Save();
				}
				else if (eintrag is Krankmeldung)
				{
					Krankmeldung krank = (Krankmeldung)eintrag;
					krank.KrankVon = von;
					krank.KrankBis = bis;
					// Math.Max stores any negative key as 0; for example, -1 becomes 0.
					krank.KrankmeldungsartID = Math.Max(cobArt.GetSelectedValueDBKey(), 0);
					krank.Bemerkungen = tbBemerkungen.Text;
					if (krank.ArztName == null)
						krank.ArztName = krank.ArztVorw = krank.ArztTel = krank.ArztVorwFax = krank.ArztFax = "";
					// The entry is saved before the lists are read, so it may appear among them;
					// the ID check below keeps it from being split against itself.
					krank.Save();
					foreach (Urlaub urlaub in new Urlaubsliste(personal, false).UListe)
						if (urlaub.DateVon <= bis && urlaub.DateBis >= von)
							urlaub.SplitUrlaub(von, bis);
					foreach (Krankmeldung andere in new KrankListe(personal, false).KListe)
						if (andere.KrankmeldID != krank.KrankmeldID && andere.KrankVon <= bis && andere.KrankBis >= von)
							andere.SplitKrankmeldung(von, bis);
				}
				else
				{
					Fehlzeit fehlzeit = (Fehlzeit)eintrag;
					fehlzeit.DateVon = von;
					fehlzeit.DateBis = bis;
					fehlzeit.Fehlzeitart = cobArt.Text;
					fehlzeit.Bemerkungen = tbBemerkungen.Text;
					if (fehlzeit.Telefon == null)
						fehlzeit.Telefon = "";
					fehlzeit.Save();
					foreach (Fehlzeit andere in new Fehlzeiten(personal, false).Fehlzeitenliste)
						if (andere.FehlzeitID != fehlzeit.FehlzeitID && andere.DateBis != null && andere.DateVon <= bis && andere.DateBis >= von)
							andere.SplitFehlzeit(von, bis);
				}
			}
			catch (Exception exception)
			{
				FenvitoEvents.Notification(exception, Sprachtools.Translate("Eingabefehler"));
				// Cancelling keeps the dialog and its inputs open; anything saved or split before
				// the failing step stays saved.
				e.Cancel = true;
			}
		}
	}
}
