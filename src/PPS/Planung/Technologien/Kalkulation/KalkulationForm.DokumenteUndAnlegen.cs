using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Misc;
using ArtikelModul;
using PPS.Planung.Technologien.Kalkulation2.Controls;
using Benutzerverwaltung;
using ProjektModul;
using Fenvito.Globalization;
using FormularModul;

namespace PPS.Planung.Technologien.Kalkulation
{
	//diese Referenz ist notwendig, um diverse Funktionen des FormularServers auch hier zur Verfügung zu haben.
	using CrystalDecisions.Shared;
	using PPS.Planung.Technologien.Druckoptionen;
	using PPS.Planung.Technologien.Kalkulation2;


	/// <summary>
	/// Kalkulations-Maske
	/// </summary>
	public partial class KalkulationForm : FenvitoBaseForm
	{
		/// <summary>
		/// sorgt dafür, dass ein Doukument in die Tabelle RundDokumente eingetragen wird(erstellt als Datei, in VB(WaWi) aus CrystallReports
		/// </summary>
		/// <param name="rdh">CrystallReport (mit aktuellen Daten schon gefüllt)</param>
		/// <param name="Name">Ausgabedateiname (erstes Teilelement)</param>
		/// <param name="techNumber">Ausgabedateiname (zweites Teilelement)</param>
		/// <param name="kalkNumber">Ausgabedateiname (drittes Teilelement)</param>
		/// <param name="ID">ID, im Falle einer Datei gleich Bezug in RundDokumente, daher verbindet "derID" mit dem ersten Parameter der Tabelle RundDokumente</param>
		/// <param name="TableName">Das sind immer die TächenNamen (Artikel, Projekte..) Wozu es in RundDokumente gespiegelt wird</param>
		private bool InsertToDocumentControl(IKernel kernel, ReportDocumentHolder rdh, string Name, string techNumber, int kalkNumber, int ID, string TableName) 
		{
			string ffName = "";
			string pathName = "";
			try 
			{
				//Dateiname aus technologienamen, nummer und IDKalk zus.sezten
				ffName = Name.Trim() + "_" + techNumber.Trim() + "_" + kalkNumber;
				// Name, technology number and calculation number come from data and may contain
				// characters Windows rejects in file names, so they are replaced before the path
				// is built.
				ffName = ValidateFileName(ffName);						
				string pfad = GetDocumentPath("Artikel", ID);
				if (pfad.Length > 0 && !Directory.Exists(pfad)) 
				{
					// Den benötigten Unterordner erstellen, falls er nicht existiert
					// NOTE: Directory.Create() erstellt ggf. auch weitere benötigte Unterordner
					// zwischen dem angegebenen Unterordner und der existierenden Wurzel
					// (siehe http://msdn.microsoft.com/en-us/library/54a0at6s(VS.71,loband).aspx)
					Directory.CreateDirectory( pfad);
				}
				// Also reached when GetDocumentPath returned an empty string, since no directory
				// is created for it; the exception is then shown by the catch below instead of
				// exporting to a relative path.
				if (!Directory.Exists(pfad)) 
				{
					// Der angegebene Unterordner konnte nicht erstellt werden
					// (siehe auch http://msdn.microsoft.com/en-us/library/10fe24b9(loband,VS.71).aspx)
					throw new DirectoryNotFoundException(Sprachtools.Translate("Der Dokumentenpfad ist ungültig."));
				}
				string tmpName = ffName + ".pdf";
				int counter = 0;
				// The loop stops at the first name not yet present in the directory; suffixes
				// count from 0, e.g. "A_T_5.pdf" exists, then "A_T_5(0).pdf", "A_T_5(1).pdf" are
				// tried in turn.
				while (File.Exists(pfad + tmpName)) 
				{
					tmpName = ffName + "(" + counter++ + ").pdf"; //wenn die Datei schon vorhanden ist, dies anhängen
				}
				ffName = tmpName;
				pathName = pfad + ffName;				
				// Checked after the suffix has been appended, so the limit applies to the name
				// that is actually written, including any "(n)" counter.
				if (pathName.Length >= MAX_PATH) 
				{
					// Der Name der erstellten Datei ist zu lang
					throw new PathTooLongException(Sprachtools.Translate("Der Dokumentenpfad ist länger als {0} Zeichen.", MAX_PATH));
				}
				//Export der übergebenen Datei als PDF nach Pfad
				kernel.ExportToDisk(rdh, ExportFormatType2.PortableDocFormat, pathName);
				//Ersatz für InsertFileToDocuments aus WaWi
				if (!InsertFileToDocumentTable(TableName, ID, pathName))
				{
					throw new IOException(Sprachtools.Translate("Das Dokument konnte nicht in die Dokumententabelle eingetragen werden."));
				}
				// True only after both the PDF export and the document table insert ran; a failed
				// insert is shown by the catch below and reported as false.
				return true;
			}
			catch(Exception e)
			{
				// Before the full path is built only the file name is known, so the message shows
				// whichever was reached last.
				string msg = e.Message + "\r\rAusnahme: " + e.GetType().ToString()
					+ "\rDateiname: " + (pathName == "" ? ffName : pathName);
				MessageBox.Show( msg, "Fehler", 
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return false;
			}
		}

		/// <summary>
		/// Überprüft einen übergebenen Dateinamen auf Ausschlusszeichen(böse Zeichen: siehe getInvalidFilenameChars) und ersetzt diese durch _
		/// </summary>
		/// <param name="strFileName">zu prüfender Dateiname</param>
		private string ValidateFileName (string strFileName) 
		{
			char [] arrInvalidChars= Path.GetInvalidFileNameChars();

			foreach( char chrInvalidChar in arrInvalidChars ) 
			{
				// Replaces each invalid character one at a time; a name that consists only of
				// invalid characters becomes all underscores, not empty.
				strFileName = strFileName.Replace(chrInvalidChar, '_'); //ersetze böse Zeichen mit dem Unterstrich
			}			
			// Trimmed again because replacing characters can leave leading or trailing spaces that
			// were inside the parts.
			return strFileName.Trim();
		}

		/// <summary>
		/// prüft, ob ein Tabellen- oder Spaltenname nur aus Buchstaben, Ziffern, '_' und '.' besteht
		/// </summary>
		private static bool IsValidSqlName(string name)
		{
			// Column and table names are concatenated into SQL, so only letters, digits, '_' and
			// '.' are accepted; null or empty is rejected.
			if (string.IsNullOrEmpty(name))
				return false;
			foreach (char ch in name)
			{
				if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '.')
					return false;
			}
			return true;
		}

		/// <summary>
		/// liest den Dokumentenpfad aus der Datenbank, und hängt die aktuelle TechnologieID als Unterverzeichnis aus artikelmodul std. ein (Artikelmodul->Artikel->Kalkulation)
		/// </summary>
		/// <param name="Column"></param>
		/// <param name="TechID">Technologie-ID</param>
		private string GetDocumentPath(string Column, int TechID) 
		{
			string pfad = string.Empty;			
			// An invalid column name yields an empty path without querying the database.
			if (!IsValidSqlName(Column))
				return pfad;
			string sql = "SELECT " +Column+" FROM Dokumentenpfade";
			try 
			{
				using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql, null)) 
				{
					// Only the first row of Dokumentenpfade is used.
					if (reader.Read()) 
					{
						// An empty stored value would fail on the index below; that exception is
						// swallowed by the catch and the partly built path is returned.
						pfad = reader.GetString(Column);
						//sorgt dafür, dass am Ende "/" oder "\" gehängt wird
						if (pfad[pfad.Length - 1] != Path.DirectorySeparatorChar) 
						{
							pfad += Path.DirectorySeparatorChar;
						}
						//Technologie-ID als Unterordner
						pfad += TechID.ToString() + Path.DirectorySeparatorChar;
					}
				}
			} 
			catch { } //kein Datensatz gefunden dann returniert er einen leeren string
			return pfad;
		}
		
		/// <summary>
		/// trägt die übergebene Datei in die RundDokumenten-Tabelle ein (Transfer aus WaWi(VB==>FenvitoDataTable))
		/// </summary>
		/// <param name="DocTable">Tabelle - in WaWi "Artikel"</param>
		/// <param name="TechID">Artikel-ID</param>
		/// <param name="PathName">Pfad zur PDF kalkulation</param>		
		private bool InsertFileToDocumentTable(string DocTable, int TechID, string PathName) 
		{
			bool isSuccess = false;
			// Nothing is written when the exported file is missing; the row takes its size and
			// dates from the file on disk.
			if (File.Exists(PathName) && IsValidSqlName(DocTable)) 
			{
				try 
				{
					// The row insert runs in its own transaction so a failing Update leaves no
					// partial row; the PDF file itself stays on disk either way.
					User.Current.Datenbankverbindung.BeginTransaction();
					string sql = "SELECT * FROM " + DocTable;
					ColumnDescriptor[] cd = new ColumnDescriptor[1];
					cd[0] = new ColumnDescriptor("aUser");

					//Tabelle RundDokumente
					FenvitoDataTable db = new FenvitoDataTable(
						User.Current.Datenbankverbindung	//Datenbankverbindung
						, DocTable													//Tabelle RundDokumente
						, sql														//sql via case
						, cd														//Spalte -> Fehlermeldungen
						, new string[] { "ID" });									//string, der Autoincrement-Spalten enthält - Primärschlüssel
					//neue Zeile anfügen
					db.AddDataRow();
					//die neue Zeile initialisieren
					db["dokumentenid"] = TechID;						//dokumenten id
					db["aPfad"] = PathName;								//Pfadname Datei				
					db["aDateiName"] = Path.GetFileName(PathName);		//Dateiname
					db["aVerzeichnis"] = Path.GetDirectoryName(PathName);//Pfadname
					// Substring(1) drops the leading dot; this relies on the path always having an
					// extension, which holds for the ".pdf" names built above.
					db["aTyp"] = Path.GetExtension(PathName).Substring(1);//Erweiterung, pdf

					db["DateErstellt"] = File.GetCreationTime(PathName);//Erstell und Änderungsdatum aus der Datei holen

					db["DateGeaendert"] = File.GetLastWriteTime(PathName);
					FileInfo fileInfo = new FileInfo(PathName);
					db["fpGroesse"] = fileInfo.Length;					//Filegröße
					db["bMove"] = 0;									
					db["aQuelle"] = "";
					// Falls die neue Datei dem angebundenen Object hinzugefügt wird,
					// die Description verwenden
					if (tbBeschreibung.Text == "") 
					{
						// Without a description the current date and time are used so several
						// entries stay distinguishable.
						db["aBeschreibung"] = "Kalkulation vom " + DateTime.Now.ToString();
					} 
					else 
					{
						db["aBeschreibung"] = tbBeschreibung.Text;
					}
					db["dateRunAt"] = DateTime.Now;
					db["dateRunTo"] = 0;
					db["aZielVerzeichnis"] = TechID.ToString();
					db["aPcName"] = SystemInformation.ComputerName;
					db.Update(); //Zeilen-Update
					User.Current.Datenbankverbindung.Commit();
					isSuccess = true;
				} 
				catch 
				{
					User.Current.Datenbankverbindung.Rollback();
				}
			}
			return isSuccess;
		}

		protected override void MaskenLaden()
		{
			// isLoading and the cleared edit mode keep control change handlers from treating the
			// values filled in below as user edits; edit mode is restored at the end.
			isLoading = true;
			bool saveeditmode = editiermodus;
			editiermodus = false;
			ucKalkStaffelErgebnis.ActiveListView.Empty();
			if( aktKalkulation != null && aktTechnologie != null)
			{
				ucTechnologie.Technologie = aktTechnologie;
				// Panel fuer den Technologiestatus anhand des angezeigten Feldes anzeigen oder nicht.
				if( optionen == KalkFormModus.KalkulierenUndStatusänderungErlauben && aktTechnologie != null)
				{
					cobTechStatus.Protected = false;
					cobTechStatus.DropDownStyle = ComboBoxStyle.DropDownList;
					cobTechStatus.Items.Clear();
					cobTechStatus.Items.AddRange(Enumerations.TechnologieStatus.GetValues());
					cobTechStatus.SelectedItem = aktTechnologie.Status;
				}
				else
				{
					cobTechStatus.Visible = false;
					// The status combo box is hidden, so the technology control is widened to take
					// its place.
					ucTechnologie.Size = new Size(484, 23);
				}
				ucDateKalkAm.FenvitoValue = aktKalkulation.ZuletztKalkAm;
				ucDateLetzteWaWiÜbernahme.FenvitoValue = aktKalkulation.ZuletztInWawiÜbernommen;
				ucBearbKalk.Mitarbeiter = aktKalkulation.Bearbeiter;
				
				cbAktuell.Checked = aktKalkulation.Status;
				tbZuschlagMaterial.Value = aktKalkulation.FaktorMaterial;
				tbZuschlagFL.Value = aktKalkulation.FaktorFremdleistung;
				tbZuschlagLohn.Value = aktKalkulation.FaktorPersonal;
				tbZuschlagMaschine.Value = aktKalkulation.FaktorRessourcen;
				ucKalkPrintOptions.Flags = (KalkPrintOptions)aktKalkulation.DruckFlags;
				ucKalkPrintOptions.Refresh();
				cbMaschinenkosten.Checked = aktKalkulation.MaschinenKosten;
				cbLohnkosten.Checked = aktKalkulation.LohnKosten;
				cbFremdleistungkosten.Checked = aktKalkulation.FremdleistungsKosten;
				cbMaterialkosten.Checked = aktKalkulation.MaterialKosten;
				tbBeschreibung.Text = aktKalkulation.Bezeichnung;
				rtbKommentar.Text = string.Empty;
				if( aktKalkulation.LangText != null)
				{
					// Only the first language text is shown; if it is not a SprachText the comment
					// field stays empty.
					WindowsControlLibrary.SprachText tmp = aktKalkulation.LangText.Texte[0] as WindowsControlLibrary.SprachText;
					if( tmp != null)
						rtbKommentar.Rtf = tmp.Rtf;
				}
				lStrategie.Text = PPSEinrichtung.KalkulationsSchemaBezeichnung(aktKalkulation.GetPPSKalkulationsSchema());
				if( aktKalkulation.AusschussNachProduktionsmenge)
					lAusschussBezug.Text = Sprachtools.Translate("abzügl.");
				else
					lAusschussBezug.Text = Sprachtools.Translate("zuzügl.");
				// The quantity tier list is only refilled when both a calculation and a technology
				// are present; otherwise it stays empty from the Empty() call above.
				ucKalkStaffelErgebnis.Init(aktKalkulation);
			}
			UpdateButtons();
			editiermodus = saveeditmode;
			SetProtected();
			isLoading = false;
		}

		/// <summary>
		/// Robustheits-Query, um alle alten Staffeln auf Alt zu setzen, im Falle von Staffelfehlern.
		/// </summary>
		private void repairStaffeln()
		{
			// Resets the current flag of all calculations without a technology, so stray tiers are
			// never taken as current.
			dbConn.nonquery("update kalkulation set bAktuell = 0 where technologieid is null");
		}

		/// <summary>
		/// Aktualisiert die StaffelListview und selektiert den taktuellen Eintrag.
		/// Staffeln werden neu geladen, Kalkulationsergebnisse-Listview gelöscht und auf kaltillligholen gesetzt
		/// </summary>
		private void UpdateListViews()
		{
			if(ucKalkStaffelErgebnis.ActiveListView.Items.Count > 0)
			{
				// Tries to reselect the previously shown quantity; if it is no longer in the list,
				// the first tier is selected instead.
				if(!SelectListViewItem(ZeigeMenge))
				{
					ucKalkStaffelErgebnis.Select();
					ucKalkStaffelErgebnis.Focus();
					ucKalkStaffelErgebnis.ActiveListView.Items[0].Selected = true; // dann erste Staffel
				}
			}
			else
			{
				ucKalkStaffelErgebnis.Clear();
				ucKalkulationErgebnis.Clear();
			}
		}

		/// <summary>
		/// Takes surcharge factors and the cost type switches from the current setup; used when no
		/// previous calculation exists.
		/// </summary>
		private static void ZuschlagsfaktorenSetzen(Kalkulation newKalk)
		{
			// Zuschlagsfaktoren aus der Einrichtung holen!
			PPSEinrichtung tmpEinrichtung = PPSEinrichtung.GetEinrichtung();
			newKalk.FaktorRessourcen = tmpEinrichtung.MaschineZuschlag;
			newKalk.FaktorMaterial = tmpEinrichtung.MaterialZuschlag;
			newKalk.FaktorPersonal = tmpEinrichtung.LohnZuschlag;
			newKalk.FaktorFremdleistung = tmpEinrichtung.FremdleistungZuschlag;
			newKalk.MaterialKosten = tmpEinrichtung.MaterialKosten;
			newKalk.LohnKosten = tmpEinrichtung.LohnKosten;
			newKalk.FremdleistungsKosten = tmpEinrichtung.FremdleistungsKosten;
			newKalk.MaschinenKosten = tmpEinrichtung.MaschinenKosten;

		}
		/// <summary>
		/// Keeps the surcharge factors of the previous calculation, but the cost type switches
		/// still come from the setup.
		/// </summary>
		private static void ZuschlagsfaktorenSetzen(Kalkulation newKalk, decimal FaktorRessourcen,
			decimal FaktorMaterial, decimal FaktorPersonal, decimal FaktorFremdleistung)
		{
			// Zuschlagsfaktoren aus Parameter uebersetzen
			PPSEinrichtung tmpEinrichtung = PPSEinrichtung.GetEinrichtung();
			newKalk.FaktorRessourcen = FaktorRessourcen;
			newKalk.FaktorMaterial = FaktorMaterial;
			newKalk.FaktorPersonal = FaktorPersonal;
			newKalk.FaktorFremdleistung = FaktorFremdleistung;
			newKalk.MaterialKosten = tmpEinrichtung.MaterialKosten;
			newKalk.LohnKosten = tmpEinrichtung.LohnKosten;
			newKalk.FremdleistungsKosten = tmpEinrichtung.FremdleistungsKosten;
			newKalk.MaschinenKosten = tmpEinrichtung.MaschinenKosten;
		}

		protected void SchnellKalkulation()
		{
			if(aktKalkulation == null) // versuchen aus der Datenbank zu laden
			{
				DB_Connection dbConn = User.Current.Datenbankverbindung;
				using (IDataReaderEx reader = dbConn.getResultReaderEx(@"SELECT KalkulationsID FROM Kalkulation WHERE TechnologieID=" + aktTechnologie.ID + " AND bAktuell=1"))
				// Only one current calculation per technology is expected; if several were marked,
				// the last one read wins.
				while(reader.Read())
				{   // es kann nur eine aktuelle Kalkulation geben
					aktKalkulation = new Kalkulation(aktTechnologie, reader.GetInt32("KalkulationsID"));
				}
				if(aktKalkulation == null)
				{
					Neu(); // keine aktuelle Kalkulation vorhanden, auf Neu() upgraden.
					return;
				}
			}
			else if(aktKalkulation.Nummer == 0 || aktKalkulation.KalkulationCollection.Count == 0)
			{
				Neu(); // falls nichts kalkuliert ist, auf das Benutzerfreundliche Neu() upgraden.
				return;
			}
			kalkulationSuchPanel1.SucheBeginnen();
			Kalkulation newKalk = null;
			FenvitoEvents.BeginCacheEvents();
			try
			{
				SetProtected();
				newKalk = new Kalkulation(aktTechnologie, true);
				using (TechnologieChoozerDialog dialog = new TechnologieChoozerDialog(newKalk))
				{
					DialogResult res = DialogResult.OK;
					if (dialog.MustShow)
					{ // Dialog anzeigen wenn erlaubt
						res = dialog.ShowDialog(this);
					}
					else
					{   // andernfalls zufriedenstellende Verhältnisse herstellen.
						dialog.CreateKalkulationGrundlagenFromKalkulationTreeView();
					}
					string msg = dialog.UnZertifiziert();
					if (msg.Length > 0)
					{
						if (MessageBox.Show("Die Technologie der Baugruppe \r\n" + msg +
							"\r\n\r\nist nicht zertifiziert.\r\n\r\nWollen Sie die Kalkulation ohne die Baugruppe durchführen?",
							"Nicht zertifizierte Baugruppen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							res = DialogResult.OK;
						}
						else
						{
							res = DialogResult.Cancel;
							FenvitoEvents.Notification(Sprachtools.Translate("Kalkulation wurde durch den Benutzer abgebrochen"));
						}
					}
					if (res == DialogResult.OK)
					{
						if (aktKalkulation == null)
						{
							ZuschlagsfaktorenSetzen(newKalk);
						}
						else
						{
							ZuschlagsfaktorenSetzen(newKalk, aktKalkulation.FaktorRessourcen, aktKalkulation.FaktorMaterial,
								aktKalkulation.FaktorPersonal, aktKalkulation.FaktorFremdleistung);
						}

						// Tiers are copied from the current calculation; this relies on
						// aktKalkulation having been found above.
						aktKalkulation.KalCollCopy(newKalk); // kopiere Staffeln hinüber.
						newKalk.SetPPSKalkulationsSchema(aktPPSEinrichtung.GetPPSKalkulationsSchema());
						newKalk.Save();
						newKalk.Bearbeiter = User.Current;

						// The transaction covers calculation and status switch, so an abort or
						// error rolls back both.
						dbConn.BeginTransaction();
						using (TimeProgressDialog waitForCalc = new TimeProgressDialog(true, true, true))
						{
							Kalkulationsfehler = false;
							waitForCalc.Tag = newKalk;
							if (PROGRESS_DLG_HAS_OWN_THREAD)
							{
								ThreadPool.QueueUserWorkItem(new WaitCallback(Kalkulieren), waitForCalc);
								waitForCalc.ShowProgressDialog();
							}
							else
							{
								Kalkulieren(waitForCalc);
							}

							// On abort the new calculation is saved, leaves edit mode and is
							// deleted so no half-finished record remains; the cache events started
							// above are closed before returning.
							if (waitForCalc.IsAborting)
							{
								newKalk.Save();
								newKalk.LeaveEditmode();
								newKalk.Delete();
								dbConn.Rollback();
								FenvitoEvents.ClearCache();
								FenvitoEvents.EndCacheEvents(null);
								return;
							}
							// Order matters: all older calculations become "not current" before
							// the new one is flagged current and saved, so exactly one stays
							// current.
							repairStaffeln();
							Kalkulation.SetKalksNotActual(aktTechnologie); // die letzte Kalk wird "alt"
							//letzte Kalk wird "aktuell"
							newKalk.Status = true;
							newKalk.SaveDateLastKalk();
							newKalk.Save();
							newKalk.LeaveEditmode();
							// Checked because the calculation may already have ended the
							// transaction.
							if (dbConn.InTransaction) dbConn.Commit();
							aktKalkulation = newKalk;
							MaskenLaden();
							UpdateButtons();
							kalkulationSuchPanel1.ActiveListView.InsertNewItem(aktKalkulation.ID);                            
							kalkulationSuchPanel1.UpdateListView();
							kalkulationSuchPanel1.ActiveListView.SelectNextItem();

							History.SaveLogInfo("Technologie kalkuliert", aktTechnologie, HistoryTables.Technologie); //neu laden
							MaskenLaden();                            
							UpdateListViews();
							return;
						} // using (TimeProgressDialog waitForCalc = new TimeProgressDialog())
					} // if(res == DialogResult.OK)					
				}
				// Reached only when the dialogs were cancelled; the unused new calculation is
				// removed again.
				newKalk.Save();
				newKalk.LeaveEditmode();
				newKalk.Delete();
				kalkulationSuchPanel1.UpdateListView();
				kalkulationSuchPanel1.ActiveListView.SelectNextItem();
				MaskenLaden();
				UpdateListViews();
			}
			catch(Exception ex)
			{				
				if (dbConn.InTransaction)
				{
					dbConn.Rollback();
				}
				// On failure the new record is marked not current and deleted.
				if (newKalk != null && newKalk.AktuelleTechnologie != null)
				{
					newKalk.Status = false;
					newKalk.Save();
					newKalk.LeaveEditmode();
					newKalk.Delete();
				}
				FenvitoEvents.ClearCache();
				// When the calculation itself already reported its error, no second notification
				// is shown.
				if(!Kalkulationsfehler)
					FenvitoEvents.Notification(ex);
			}
			finally
			{
				// Guarded because the abort branches already closed the cache events before
				// returning.
				if(FenvitoEvents.IsCacheEventsActive)
					FenvitoEvents.EndCacheEvents(null);
			}
		}

		protected void DefaultKalkulation()
		{
			// Without a valid default quantity scale the user falls back to the interactive
			// new-calculation path.
			if(aktPPSEinrichtung.StaffelNummer <= 0 || !Kalkulation.Exists(aktPPSEinrichtung.StaffelNummer))
			{
				Neu();
				return;
			}
			FenvitoEvents.BeginCacheEvents();
			// Unlike the other paths the transaction starts before the dialog, so a cancel ends
			// with the rollback below.
			dbConn.BeginTransaction();
			try
			{
				SetProtected();
				Kalkulation defaultKalk = new Kalkulation(aktPPSEinrichtung.StaffelNummer.ToString());
				Kalkulation newKalk = new Kalkulation(aktTechnologie, true);
				// The tiers of the default scale are copied into the new calculation before it is
				// chosen and calculated.
				defaultKalk.CopyTo(newKalk);
				using (TechnologieChoozerDialog dialog = new TechnologieChoozerDialog(newKalk))
				{
					DialogResult res = DialogResult.OK;
					if (dialog.MustShow)
					{ // Dialog anzeigen wenn erlaubt.
						res = dialog.ShowDialog();
					}
					else
					{   // andernfalls auf andere Weise sicherstellen, dass Dateibaum vollständig aber keine unnötigen Elemente haben
						dialog.CreateKalkulationGrundlagenFromKalkulationTreeView();
					}

					string msg = dialog.UnZertifiziert();
					if (msg.Length > 0)
					{
						if (MessageBox.Show("Die Technologie der Baugruppe \r\n" + msg +
							"\r\n\r\nist nicht zertifiziert.\r\n\r\nWollen Sie die Kalkulation ohne die Baugruppe durchführen?",
							"Nicht zertifizierte Baugruppen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							res = DialogResult.OK;
						}
						else
						{
							res = DialogResult.Cancel;
							FenvitoEvents.Notification(Sprachtools.Translate("Kalkulation wurde durch den Benutzer abgebrochen"));
						}
					}
					if (res == DialogResult.OK)
					{
						ZuschlagsfaktorenSetzen(newKalk);
						newKalk.SetPPSKalkulationsSchema(aktPPSEinrichtung.GetPPSKalkulationsSchema());
						newKalk.Save();
						newKalk.Bearbeiter = User.Current;
						using (TimeProgressDialog waitForCalc = new TimeProgressDialog(true, true, true))
						{
							waitForCalc.Tag = newKalk;
							Kalkulationsfehler = false;
							if (PROGRESS_DLG_HAS_OWN_THREAD)
							{
								ThreadPool.QueueUserWorkItem(new WaitCallback(Kalkulieren), waitForCalc);
								waitForCalc.ShowProgressDialog();
							}
							else
							{
								Kalkulieren(newKalk);
							}
							if (waitForCalc.IsAborting)
							{
								dbConn.Rollback();
								FenvitoEvents.ClearCache();
								FenvitoEvents.EndCacheEvents(null);
								return;
							}
							repairStaffeln();
							Kalkulation.SetKalksNotActual(aktTechnologie); // die letzte Kalk wird "alt"
							// letzte Kalk wird "aktuell"
							newKalk.Status = true;
							newKalk.SaveDateLastKalk();
							newKalk.Save();
							newKalk.LeaveEditmode();
							dbConn.Commit();
							aktKalkulation = newKalk;
							MaskenLaden();
							UpdateButtons();
							kalkulationSuchPanel1.ActiveListView.InsertNewItem(aktKalkulation.ID);                    
							kalkulationSuchPanel1.UpdateListView();
							kalkulationSuchPanel1.ActiveListView.SelectNextItem();

							History.SaveLogInfo("Technologie kalkuliert", aktTechnologie, HistoryTables.Technologie); //neu laden
							MaskenLaden();                            
							UpdateListViews();
							return;
						}
					}
				}
				dbConn.Rollback();
				// Marks the form as cancelled.
				abbruch = true;
				kalkulationSuchPanel1.UpdateListView();
				kalkulationSuchPanel1.ActiveListView.SelectNextItem();
				MaskenLaden();                
				UpdateListViews();        
			}
			catch(Exception ex)
			{
				dbConn.Rollback();
				if(!Kalkulationsfehler)
					FenvitoEvents.Notification(ex);
			}
			finally
			{
				if(FenvitoEvents.IsCacheEventsActive)
					FenvitoEvents.EndCacheEvents(null);
			}
		}

		protected override void Neu()
		{
			// Only in warning mode the user must confirm; answering No leaves without creating
			// anything.
			if(optionen == KalkFormModus.WarnenBeiNeuerKalkulation && MessageBox.Show(Sprachtools.Translate("Der Fertigungsauftrag ist hat den Status 'abgeschlossen'.\r\nSoll dennoch eine neue Kalkulation erstellt werden?"), Sprachtools.Translate("Kalkulation erstellen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
				return;

			Kalkulation newKalk = null;
			FenvitoEvents.BeginCacheEvents();
			try
			{
				SetProtected();
				newKalk = new Kalkulation(aktTechnologie, true);
				using( TechnologieChoozerDialog dialog = new TechnologieChoozerDialog(newKalk))
				{
					DialogResult res = DialogResult.OK;
					if(dialog.MustShow)
					{   // Dialog anzeigen wenn erlaubt.
						res = dialog.ShowDialog();
					}
					else
					{   // andernfalls auf andere Weise sicherstellen, dass Dateibaum vollständig aber keine unnötigen Elemente haben
						dialog.CreateKalkulationGrundlagenFromKalkulationTreeView();
					}
					string msg = dialog.UnZertifiziert();
					if(msg.Length > 0)
					{
						if(MessageBox.Show("Die Technologie der Baugruppe \r\n" + msg +
							"\r\n\r\nist nicht zertifiziert.\r\n\r\nWollen Sie die Kalkulation ohne die Baugruppe durchführen?",
							"Nicht zertifizierte Baugruppen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							res = DialogResult.OK;
						}
						else
						{
							res = DialogResult.Cancel;
							FenvitoEvents.Notification(Sprachtools.Translate("Kalkulation wurde durch den Benutzer abgebrochen"));
						}
					}
					if(res == DialogResult.OK)
					{
						using(KalkulationStaffelDialog dlg = new KalkulationStaffelDialog(newKalk, zeigemenge))
						{	
                            // The dialog is owned by the form's owner when there is one, otherwise
                            // by this form.
                            if(dlg.ShowDialog((this.Owner ?? this)) == DialogResult.OK)
                            {
                                newKalk.SetPPSKalkulationsSchema(dlg.KalkulationsSchema);
                                newKalk.Save();
                                newKalk.Bearbeiter = User.Current;

                                dbConn.BeginTransaction();
                                using (TimeProgressDialog waitForCalc = new TimeProgressDialog(true, true, true))
                                {
                                    waitForCalc.Tag = newKalk;
                                    if (PROGRESS_DLG_HAS_OWN_THREAD)
                                    {
                                        ThreadPool.QueueUserWorkItem(new WaitCallback(Kalkulieren), waitForCalc);
                                        waitForCalc.ShowProgressDialog();
                                    }
                                    else
                                    {
                                        Kalkulieren(newKalk);
                                    }
                                    if (waitForCalc.IsAborting)
                                    {
                                        newKalk.Save();
                                        newKalk.LeaveEditmode();
                                        newKalk.Delete();
                                        dbConn.Rollback();
                                        FenvitoEvents.ClearCache();
                                        FenvitoEvents.EndCacheEvents(null);
                                        return;
                                    }
                                    repairStaffeln();
                                    Kalkulation.SetKalksNotActual(aktTechnologie); // die letzte Kalk wird "alt"
                                    // letzte Kalk wird "aktuell"
                                    newKalk.Status = true;
                                    newKalk.SaveDateLastKalk();
                                    newKalk.Save();
                                    newKalk.LeaveEditmode();
                                    if (dbConn.InTransaction) dbConn.Commit();
                                    aktKalkulation = newKalk;
                                    MaskenLaden();
                                    UpdateButtons();
                                    kalkulationSuchPanel1.ActiveListView.InsertNewItem(aktKalkulation.ID);
                                    kalkulationSuchPanel1.UpdateListView();
                                    kalkulationSuchPanel1.ActiveListView.SelectNextItem();

                                    History.SaveLogInfo("Technologie kalkuliert", aktTechnologie, HistoryTables.Technologie); //neu laden
                                    MaskenLaden();
                                    UpdateListViews();
                                    return;
                                } // using (TimeProgressDialog waitForCalc = new TimeProgressDialog())                        
                            }
						} // using(KalkulationStaffelDialog dlg = new KalkulationStaffelDialog())
					} // if(res == DialogResult.OK)					
				}
				// Saved only if never stored, so Delete has a record to remove.
				if(newKalk.IsNew) newKalk.Save();
                newKalk.LeaveEditmode();
				newKalk.Delete();
				kalkulationSuchPanel1.UpdateListView();
				kalkulationSuchPanel1.ActiveListView.SelectNextItem();
				MaskenLaden();				
				UpdateListViews();
			}
			catch(Exception ex)
			{
                if (dbConn.InTransaction)
                {
                    dbConn.Rollback();
                }
                if (newKalk != null && newKalk.AktuelleTechnologie != null)
                {
                    newKalk.Status = false;
                    newKalk.Save();
                    newKalk.LeaveEditmode();
                    newKalk.Delete();
                }
                FenvitoEvents.ClearCache();
				FenvitoEvents.Notification(ex);
			}
			finally
			{
				if(FenvitoEvents.IsCacheEventsActive)
					FenvitoEvents.EndCacheEvents(null);
			}            
		}

		private void TestKalkulation(Kalkulation kalk)
		{
			// Supplier cache is emptied so the test run reads current supplier data.
			KalkulationLieferantenCache.ClearCache();
			dbConn.BeginTransaction();
			try
			{
				StringBuilder msgBox = new StringBuilder();
				kalk.AusschussNachProduktionsmenge = aktPPSEinrichtung.AusschussNachProduktionsmenge;
				Hashtable materialLager = new Hashtable();
				Hashtable materialLieferanten = new Hashtable();
				Hashtable fremdleistungLieferanten = new Hashtable();
				KalkulationMatrix mat = new KalkulationMatrix(kalk);
				// Article data is cached only for the duration of the loop and switched off again
				// on both success and error.
				Artikel.CacheDataFromDB = true;
				foreach(KalkMengenStaffel ks in kalk.KalkulationCollection)
				{
					ErmittleMaterialLieferant(ks, kalk, mat, materialLager, materialLieferanten
						, fremdleistungLieferanten);
					PPS.Planung.Technologien.Kalkulation2.Kalkulator.KalkulierenOptionalMitCache(ks, kalk, true, mat, msgBox, false   /*arbeitsplaene wo kalkulieren?*/);
				}
				Artikel.CacheDataFromDB = false;
				dbConn.Commit();
				// Collected messages of all tiers are shown once after commit instead of per tier.
				if(msgBox.Length > 0)
				{
					FenvitoEvents.Notification(msgBox.ToString());
				}
			}
			catch(Exception ex)
			{
				Artikel.CacheDataFromDB = false;
				dbConn.Rollback();
				MessageBox.Show(ex.Message);
			}
		}
	}
}
