/*
 * A dialog that reads the current options of a ProjektDruck into radio buttons, check boxes and
 * two date pickers, and writes them back only when the user picks preview or XML export. Controls
 * are stacked top to bottom by the Check and Radio helpers, which share a running y position.
 * Übernehmen copies every choice to the print object, records the chosen action and closes with
 * OK. The caller then reads DruckAction and, for an export, XmlExportFileName; cancelling leaves
 * the print object unchanged.
 */
using System;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary.DruckEinstellungen;

namespace ProjektModul
{
	/// <summary>
	/// The settings of the project file printout: which parts are printed, for the shown project or
	/// all projects found, the periods of appointments, contacts and documents; then a preview or
	/// an XML export.
	/// </summary>
	public class ProjektDruckeinstellungen : Form
	{
		private readonly ProjektDruck druck;
		private readonly CheckBox cbProjektInfo, cbBeschreibung1, cbBeschreibung2, cbSeitenumbruch, cbTermine, cbKontakte, cbBelege, cbZeitdaten, cbGesamtZeitdaten;
		private readonly RadioButton rbAusgewählt, rbAlle;
		private readonly DateTimePicker dtVon, dtBis;
		/// <summary>
		/// Stays on preview unless XML export is chosen, and is also left at preview when the
		/// dialog is cancelled.
		/// </summary>
		private DruckAction druckAction = DruckAction.DruckVorschau;
		/// <summary>
		/// Set only after the save dialog is confirmed; null otherwise.
		/// </summary>
		private string xmlExportFileName;

		public ProjektDruckeinstellungen(ProjektDruck druck, int anzahlGefunden)
		{
			this.druck = druck;
			Text = Sprachtools.Translate("Projektakte drucken");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new System.Drawing.Size(420, 360);

			// Each Check or Radio call places its control at y and moves y down 24 pixels, so the
			// eleven calls put the date pickers at 8 + 11 × 24 = 272.
			int y = 8;
			// Both radio buttons sit directly on the form, so checking one unchecks the other.
			rbAusgewählt = Radio(Sprachtools.Translate("Nur das ausgewählte Projekt"), ref y, druck.NurAusgewähltesProjektAnzeigen);
			rbAlle = Radio(Sprachtools.Translate("Alle gefundenen Projekte ({0})", anzahlGefunden), ref y, !druck.NurAusgewähltesProjektAnzeigen);
			cbProjektInfo = Check(Sprachtools.Translate("Projektdaten"), ref y, druck.ProjektInfo);
			cbBeschreibung1 = Check(Sprachtools.Translate("Beschreibung"), ref y, druck.Beschreibung1);
			cbBeschreibung2 = Check(Sprachtools.Translate("Text"), ref y, druck.Beschreibung2);
			cbSeitenumbruch = Check(Sprachtools.Translate("Seitenumbruch nach jedem Projekt"), ref y, druck.SeitenumbruchNachJedemProjekt);
			cbTermine = Check(Sprachtools.Translate("Termine"), ref y, druck.ProjektTermine);
			cbKontakte = Check(Sprachtools.Translate("Kontakte"), ref y, druck.ProjektKontakte);
			cbBelege = Check(Sprachtools.Translate("Belege"), ref y, druck.ProjektBelege);
			cbZeitdaten = Check(Sprachtools.Translate("Zeitdaten"), ref y, druck.ProjektZeitdaten);
			cbGesamtZeitdaten = Check(Sprachtools.Translate("Gesamte Zeitdaten"), ref y, druck.ProjektGesamteZeitdaten);

			// Both pickers start from the appointment period; on OK the contact and document
			// periods are overwritten with the same range.
			dtVon = new DateTimePicker { Left = 8, Top = y, Width = 120, Value = Gültig(druck.TermineVon) };
			dtBis = new DateTimePicker { Left = 136, Top = y, Width = 120, Value = Gültig(druck.TermineBis) };
			Controls.Add(dtVon);
			Controls.Add(dtBis);

			Button buVorschau = new Button { Text = Sprachtools.Translate("Vorschau"), Left = 8, Top = y + 40, Width = 120 };
			Button buXml = new Button { Text = Sprachtools.Translate("XML-Export"), Left = 136, Top = y + 40, Width = 120 };
			Button buAbbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, Left = 264, Top = y + 40, Width = 120 };
			buVorschau.Click += delegate { Übernehmen(DruckAction.DruckVorschau); };
			buXml.Click += delegate
			{
				using (SaveFileDialog sfd = new SaveFileDialog { Filter = "XML|*.xml" })
					if (sfd.ShowDialog(this) == DialogResult.OK)
					{
						xmlExportFileName = sfd.FileName;
						Übernehmen(DruckAction.XmlExport);
					}
			};
			Controls.AddRange(new Control[] { buVorschau, buXml, buAbbrechen });
			// Escape or Abbrechen closes with Cancel without calling Übernehmen.
			CancelButton = buAbbrechen;
		}

		private static DateTime Gültig(DateTime d)
		{
			// DateTimePicker rejects values below its minimum, such as DateTime.MinValue for an
			// unset date, so such dates are shown as today.
			return d < DateTimePicker.MinimumDateTime ? DateTime.Today : d;
		}

		private CheckBox Check(string text, ref int y, bool wert)
		{
			CheckBox cb = new CheckBox { Text = text, Left = 8, Top = y, Width = 300, Checked = wert };
			Controls.Add(cb);
			y += 24;
			return cb;
		}

		private RadioButton Radio(string text, ref int y, bool wert)
		{
			RadioButton rb = new RadioButton { Text = text, Left = 8, Top = y, Width = 300, Checked = wert };
			Controls.Add(rb);
			y += 24;
			return rb;
		}

		/// <summary>Hands the chosen settings to the printout and closes with OK.</summary>
		private void Übernehmen(DruckAction action)
		{
			druckAction = action;
			druck.NurAusgewähltesProjektAnzeigen = rbAusgewählt.Checked;
			druck.ProjektInfo = cbProjektInfo.Checked;
			druck.Beschreibung1 = cbBeschreibung1.Checked;
			druck.Beschreibung2 = cbBeschreibung2.Checked;
			druck.SeitenumbruchNachJedemProjekt = cbSeitenumbruch.Checked;
			druck.ProjektTermine = cbTermine.Checked;
			druck.ProjektKontakte = cbKontakte.Checked;
			druck.ProjektBelege = cbBelege.Checked;
			druck.ProjektZeitdaten = cbZeitdaten.Checked;
			druck.ProjektGesamteZeitdaten = cbGesamtZeitdaten.Checked;
			// One range drives all three periods; the start is cut to midnight of the chosen day.
			druck.TermineVon = druck.KontakteVon = druck.BelegeVon = dtVon.Value.Date;
			// The end becomes the last second of the chosen day so that day is included, e.g. 5
			// March gives 5 March 23:59:59.
			druck.TermineBis = druck.KontakteBis = druck.BelegeBis = dtBis.Value.Date.AddDays(1).AddSeconds(-1);
			// Setting DialogResult closes the modal dialog and returns OK to ShowDialog.
			DialogResult = DialogResult.OK;
		}

		public DruckAction DruckAction
		{
			get { return druckAction; }
		}

		public string XmlExportFileName
		{
			get { return xmlExportFileName; }
		}
	}
}
