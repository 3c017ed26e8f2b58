/*
 * Handles calculating the current technology, copying positions in from other technologies,
 * loading the lower tabs on demand, keyboard shortcuts, and synchronising a sub-assembly
 * technology with its master technology in either direction, plus cost and full synchronisation of
 * operations. All of it works on the shared aktTechnologie and refreshes the form afterwards
 * through KalkulationLaden, MaskenLaden or TreeViewLoad. Each synchronisation path first asks
 * BaugruppenInEditMode whether affected assemblies are being edited and stops on any message. The
 * two assembly paths then write inside a dbConn transaction. Load flags such as dokumenteloaded
 * are cleared so the affected views are built again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvito.Globalization;
using Fenvito.Änderungsverfolgung;

using WindowsControlLibrary;
using WindowsControlLibrary.Logging;
using LieferantenModul;
using LagerModul;

using PPS.Enumerations;
using PPS.Planung.Arbeitsgänge;
using PPS.Stammdaten;
using PPS.Ressourcen;
using PPS.Planung.Technologien.CONTROLS;
using PPS.Planung.Technologien.Kalkulation;

namespace PPS
{
	namespace Planung.Technologien
	{
		/// <summary>
		/// Zusammenfassende Beschreibung für TechnologieEditForm.
		/// </summary>
		public partial class TechnologieEditForm : FenvitoBaseForm
		{
			/// <summary>
			/// Berechnet die Technologiekalkulation
			/// </summary>
			/// <param name="bDefaultKalkulation">Gibt an, ob die zuletzt verwendete Kalkulation vorgeschlagen werden soll.
			/// False wenn die Einstellungsseite angezeigt werden soll.</param>
			private void Kalkulieren( bool bDefaultKalkulation )
			{
				// Without a loaded technology nothing happens, not even the focus changes at the
				// end.
				if( aktTechnologie != null )
				{
					// An empty position list only produces a notification, before any dialog or
					// handler runs.
					if( aktTechnologie.Positioncollection.Count == 0 )
					{
						FenvitoEvents.Notification(
							Sprachtools.Translate( "Keine Elemente zum Kalkulieren hinterlegt!" ) );
						return;
					}

					try
					{
						// Runs the short-text tab's Leave handler directly, so whatever it does on
						// leaving happens before the calculation reads the technology.
						this.tabSprachenKurztext_Leave( null, null );

						// The calculation goes ahead only when a current calculation exists and
						// its CheckPositionZumKalkulieren returns true; otherwise the try block
						// ends with no message.
						if( aktTechnologie.AktKalkulation != null && aktTechnologie.AktKalkulation.CheckPositionZumKalkulieren() )
						{
							// A unit conflict between the last operation's output and the lot size
							// blocks the calculation; only a warning is shown.
							if( aktTechnologie.EinheitenkonfliktLosgrößeLetzterAG() )
							{
								// allgemeine Meldung anzeigen
								string meldLetzterAG = Sprachtools.Translate( "nicht definiert" );

								// The "last" operation is the one with the highest
								// PositionsNummer, not the last in list order. For numbers 10, 30,
								// 20 the loop settles on the position numbered 30.
								TechnologiepositionCollection techPosCol = aktTechnologie.Positioncollection;
								if( techPosCol.Count > 0 )
								{
									TechnologiePosition lastPos = techPosCol[0];

									for( int i = 1; i < techPosCol.Count; i++ )
									{
										TechnologiePosition pos = techPosCol[i];
										if( pos.PositionsNummer > lastPos.PositionsNummer ) lastPos = pos;
									}
									// If anything in this chain is missing, the exception is
									// swallowed and the message keeps the translated "nicht
									// definiert" text.
									try
									{
										meldLetzterAG = lastPos.Arbeitsgang.Bearbeitungsmenge.AktEinheit.Kategorie.Bezeichnung;
									}
									catch
									{}
								}
								MessageBox.Show( Sprachtools.Translate( "Technologie {0} - {1}: Die Einheiten der Ausbringmenge des letzten Arbeitsganges (Kategorie: {2}) und der Losgröße der Technologie (Kategorie: {3}) sind verschieden!\r\n",
									aktTechnologie.TechnologieNummer, aktTechnologie.Bezeichnung,
									meldLetzterAG, aktTechnologie.Losgröße.AktEinheit.Kategorie.Bezeichnung ),
									Sprachtools.Translate( "Kalkulation" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
							}
							else
							{
								// Resource costs are brought up to date before KalkulationForm is
								// built from the technology.
								aktTechnologie.UpdateKostenEigenleistungRessourcen();

								// Kalkulieren
								using( KalkulationForm kalkFrm = new KalkulationForm( this, aktTechnologie, aktTechnologie.Losgröße,
									KalkFormModus.KalkulierenUndStatusänderungErlauben,
									bDefaultKalkulation ? KalkFormAutoNeu.DefaultKalkulation : KalkFormAutoNeu.Nie ) )
								{
									// This is checked before the dialog is shown, so a cancel
									// recorded while the form was being constructed skips the
									// dialog and leaves the current calculation untouched.
									if( !kalkFrm.AbbruchDurchBenutzer )
									{
										kalkFrm.ShowDialog();
										// Whatever the dialog holds as GewählteKalkulation becomes
										// current, however the dialog was closed.
										aktTechnologie.AktKalkulation = kalkFrm.GewählteKalkulation;
										KalkulationLaden();
										// Cleared so the document data counts as not loaded and is
										// built again later, as miBGSynch_Click does with its
										// flags.
										dokumenteloaded = false;
									}
								}
								// The form runs in a mode that allows status changes, so the
								// status box is refreshed from the technology.
								cobStatus.SelectedItem = aktTechnologie.Status;
								MaskenLaden();
							}
						}
					}
					catch( ApplicationException ex )
					{
						// Only ApplicationException is turned into a notification; other
						// exceptions leave the method before the focus calls below.
						FenvitoEvents.Notification(
							Sprachtools.Translate( "Es ist ein Fehler aufgetreten: {0}", ex.Message ) );
					}
					// Selecting the main window and then this form brings focus back here after
					// the dialogs have closed.
					MainWindow.Select();
					this.Select();
				}
			}

			private void kalkulationBenutzerdefiniert_Click(object sender, EventArgs e)
			{
				// Passing false means the last calculation is not proposed and the settings page
				// is shown.
				Kalkulieren( false );
			}

			private void Transferieren()
			{
				using( TransferDlg transDlg = new TransferDlg() )
				{
					if( transDlg.ShowDialog() != DialogResult.OK )
						return;

					// Only a single selection counts as a target; no selection or several selected
					// items both append at the end of the technology.
					TreeListViewItem selectedItem = tlvArbeitsgänge.SelectedItems.Count == 1 ? tlvArbeitsgänge.SelectedItems[0] : null;
					if( selectedItem != null && selectedItem.Level > 0 )
					{
						// Sub-positions (Level > 0) are rejected before any position is copied.
						FenvitoEvents.Notification( Sprachtools.Translate( "Der Transfer in Unterpositionen wird noch nicht unterstützt." ) );
						return;
					}

					foreach( TechnologiePosition oldTechPos in transDlg.GewähltePositionen )
					{
						NeuePositionAnfügen( oldTechPos, selectedItem );
					}

					// Collapsing and renumbering run once, after all chosen positions have been
					// inserted.
					tlvArbeitsgänge.CollapseAll();
					tlvArbeitsgänge.NeuNummerieren();
				}
			}

			private void NeuePositionAnfügen( TechnologiePosition oldTechPos, TreeListViewItem selectedItem )
			{
				TechnologiePosition tp;

				// A fresh Technologie with the current ID serves as the owner passed to Copy for
				// top-level inserts; the copy is then placed in the tree by PositionAnfügen.
				Technologie dummyTech = new Technologie( aktTechnologie.ID );

				if( selectedItem != null )
				{
					if( selectedItem.Level == 0 )
					{
						tp = oldTechPos.Copy( oldTechPos, dummyTech.Positioncollection, dummyTech, false );
						// The copy takes the selected item's position number, and PositionAnfügen
						// inserts it relative to that item.
						tp.PositionsNummer = ( selectedItem.Tag as TechnologiePosition ).PositionsNummer;
						tlvArbeitsgänge.PositionAnfügen( tp, selectedItem );
					}
					else
					{
						TreeListViewItem techItem = getParentTechItem( selectedItem );
						TreeListViewItem techPosItem = getParentTechPosItem( selectedItem );

						tp = oldTechPos.Copy( oldTechPos, ( techItem.Tag as Technologie ).Positioncollection, ( techItem.Tag as Technologie ), false );
						// tempPosNr numbers successive copies under the same parent: the first
						// takes the parent position's number, each later one adds 10. For a parent
						// numbered 20 the copies get 20, 30, 40.
						tempPosNr = tempPosNr == 0 ? ( techPosItem.Tag as TechnologiePosition ).PositionsNummer : tempPosNr + 10;
						tp.PositionsNummer = tempPosNr;
					}
				}
				else
				{
					tp = oldTechPos.Copy( oldTechPos, dummyTech.Positioncollection, dummyTech, false );
					// With no target the copy gets GetMaxPosNumber and is appended to
					// aktTechnologie.
					tp.PositionsNummer = tlvArbeitsgänge.GetMaxPosNumber();
					tlvArbeitsgänge.PositionAnfügen( tp, aktTechnologie );
				}
				// Copies are marked as not new once they are in place.
				if( tp != null )
					tp.IsNew = false;
			}

			private void tcListview_SelectedIndexChanged(object sender, EventArgs e)
			{
				// Tabs react only for a technology that is already saved; for a new one, switching
				// tabs loads nothing.
				if( aktTechnologie != null && !aktTechnologie.IsNew )
				{
					TabPage tpSelected = tcListview.SelectedTab;

					if( this.tcListview.SelectedTab == this.tabPosition )
					{
						// Showing the position tab hides the quantity and stock tabs and renames
						// the structure tab.
						this.tcListview.TabPages.Remove( this.tabMenge );
						this.tcListview.TabPages.Remove( this.tabLager );
						this.tcListview.TabPages.Remove( this.tabLagerStruktur );
						this.tabStruktur.Text = "Mengenübersicht";
					}
					else if( this.tcListview.SelectedTab == this.tabStruktur )
					{
						// The Contains check stops the three tabs from being inserted twice. It
						// puts them back at indices 1 to 3, in the order quantity, stock, stock
						// structure.
						if( !tcListview.TabPages.Contains( tabMenge ) )
						{
							this.tcListview.TabPages.Insert( 1, tabMenge );
							this.tcListview.TabPages.Insert( 2, this.tabLager );
							this.tcListview.TabPages.Insert( 3, this.tabLagerStruktur );
						}

						tabStruktur.Text = "Strukturstückliste";
						// Each evaluation tab fills its control for the technology's lot size,
						// differing only in the MengenAuswertArt passed.
						ucStruktur.InitAuswahl( aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.StrukturStückliste );
					}
					else if( tpSelected == tabMenge )
					{
						// Mengenposition
						this.ucMengen.InitAuswahl( aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.MengenStückliste );
					}
					else if( tpSelected == tabLager )
					{
						// Lager Übersicht
						this.ucLager.InitAuswahl( aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.LagerÜbersicht );
					}
					else if( tpSelected == tabLagerStruktur )
					{
						// LagerStruktur Übersicht
						this.ucLagerStruktur.InitAuswahl( aktTechnologie, aktTechnologie.Losgröße, null, MengenAuswertArt.LagerStrukturÜbersicht );
					}
				}
			}

			private void tcHeader_SelectedIndexChanged( object sender, EventArgs e )
			{
				// Switching header tabs rebuilds the masks through MaskenLaden.
				MaskenLaden();
			}


			private void TechnologieEditForm_Closed( object sender, EventArgs e )
			{
				// A new technology is discarded on close; an existing one has both descriptions
				// saved again.
				if( aktTechnologie.IsNew )
				{
					this.Verwerfen();
				}
				else
				{
					// !!!!!!!! Sicherheitshalber noch mal speichern
					if( aktTechnologie != null )
					{
						aktTechnologie.LangBeschreibung.Save();
						aktTechnologie.KurzBeschreibung.Save();
					}
				}

				// The dialog result is OK however the form was closed.
				this.DialogResult = DialogResult.OK;

				// The notice appears only when a sub-assembly technology (isUBG) was saved in this
				// session.
				if( isUBG && isSaved && aktTechnologie != null )
				{
					// The user setting defaults to true, so the notice shows until the user opts
					// out.
					if( Benutzerverwaltung.User.Current.GetBoolValue( this.GetType(), "UBGtechSpeichernWarnung", true ) )
					{
						Technologie stammtech = aktTechnologie.GetStammtechnologie();
						string appendText = "";
						// The master's number and name are added only when GetStammtechnologie
						// returns one.
						if( stammtech != null )
							appendText = "\r\nDie Stammtechnologie '" + stammtech.TechnologieNummer + " - " + stammtech.Bezeichnung + "' wurde nicht verändert.";

						FenvitoNichtMehrAnzeigenDialog hinweisDlg = new FenvitoNichtMehrAnzeigenDialog( false,
							Sprachtools.Translate( "Es wurde nur die Unterbaugruppen-Technologie bearbeitet." + appendText ),
							Sprachtools.Translate( "Achtung" ), false );
						hinweisDlg.ShowDialog();

						// Opting out clears the user setting and also sets BearbBaugrupp to false
						// in the PPS setup.
						if( hinweisDlg.GetCheckedState() )
						{
							Benutzerverwaltung.User.Current.SetBoolValue( this.GetType(), "UBGtechSpeichernWarnung", false );
							PPSEinrichtung.GetEinrichtung().BearbBaugrupp = false;
						}
					}
				}
			}

			private void cobEinheitKat_SelectedIndexChanged( object sender, EventArgs e )
			{
				// A null selection skips the assignment, but ContentChanged is still raised.
				if( this.cobEinheitKat.SelectedItem != null )
				{
					this.ucLosgröße.EinheitKategorie = (EinheitKategorie) this.cobEinheitKat.SelectedItem;
				}
				this.control_ContentChanged( sender, e );
			}

			private Control CheckFocus()
			{
				return this.ActiveControl;
			}


			/// <summary>
			/// Checks keyData against each configured shortcut in turn, and the first match wins.
			/// Every matched key returns true, so it does not reach the base class; anything else
			/// falls through to base.ProcessCmdKey.
			/// </summary>
			protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
			{
				if( keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.Kalkulieren ) )
				{
					if( aktTechnologie != null )
						Kalkulieren( false );
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.NeueTechPosition ) )
				{
					// The shortcut toggles focus. The first press remembers the active control and
					// jumps to the operations tree. The next press, while the tree has focus,
					// returns to the remembered control.
					if( CheckFocus() != tlvArbeitsgänge )
					{
						lastFocusedControl = this.ActiveControl;
						this.tlvArbeitsgänge.Focus();
						this.tlvArbeitsgänge.Select();
					}
					else if( lastFocusedControl != null )
					{
						lastFocusedControl.Focus();
					}
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.Transferieren ) )
				{
					// Speicherabfrage runs before the transfer dialog opens.
					this.Speicherabfrage();
					this.Transferieren();
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.KalkulierenBenutzerdefiniert ) )
				{
					this.Kalkulieren( false );
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.KostenSynchronisation ) )
				{
					this.miKostenSynch_Click( null, null );
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.KomplettSynchronisation ) )
				{
					this.miFullSynch_Click( null, null );
					return true;
				}
				else if( keyData == FenvitoTastenBelegung.GetKey( FenvitoKeyActions.BaugruppenSynchronisation ) )
				{
					// Assembly synchronisation runs only for a copy (KopieNummer > 0), but the key
					// is consumed either way.
					if( aktTechnologie.KopieNummer > 0 )
						this.miBGSynch_Click( null, null );
					return true;
				}
				else if( keyData == Keys.Escape )
				{
					this.Close();
					return true;
				}

				return base.ProcessCmdKey( ref msg, keyData );
			}


			private void tlvArbeitsgänge_ReihenfolgeGeändert(object sender, TechnologiePosition pos)
			{
				if( aktTechnologie != null )
				{
					// Positions are updated first so the collection matches the new order before
					// the item Tags are refreshed.
					aktTechnologie.UpdatePositionen();
				}

				// Die Tags der Items aktualisieren - alte Position aus der DB holen und Tag aktualisieren
				foreach( TreeListViewItem item in tlvArbeitsgänge.Items )
				{
					if( item.Tag is TechnologiePosition )
					{
						// Each item's Tag is swapped for the collection's position object with the
						// same PosID, so items point at current objects rather than old ones.
						item.Tag = aktTechnologie.Positioncollection.PositionByID( ( item.Tag as TechnologiePosition ).PosID );
					}
				}
			}

			private void techVerantwortungBereichControl_VerantwortungsBereicheGeändert( object sender, EventArgs e )
			{
				// Changing responsibility areas only marks the technology modified; saving happens
				// elsewhere.
				aktTechnologie.SetModified();
				UpdateButtons();
			}

			/// <summary>
			/// gibt Information zu letzter History-Änderung aus
			/// </summary>
			private void buHistoryInfo_Click( object sender, EventArgs e )
			{
				// The history shown belongs to the technology's BasisArtikel.
				HistoryAnzeigeDialog historyDialog = new HistoryAnzeigeDialog( aktTechnologie.BasisArtikel.History );
				historyDialog.ShowDialog( this );
			}


			private void miFullSynch_Click( object sender, EventArgs e )
			{
				aktTechnologie.GetVerwandeBaugruppen();

				if( aktTechnologie != null && aktTechnologie.Positioncollection.Count == 0 )
				{
					MessageBox.Show( Sprachtools.Translate( "Die aktuelle Technologie enthält keine Positionen, die mit Stammarbeitsgängen abgeglichen werden können."), Sprachtools.Translate( "Synchronisation der Arbeitsgänge"), MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				KomplettSynchronisationDialog kdlg = new KomplettSynchronisationDialog( this.aktTechnologie );
				// Cancelling or choosing no positions ends here, before any edit-mode check.
				if( kdlg.ShowDialog( this ) == DialogResult.Cancel || kdlg.TechPosIDs.Length == 0 )
				{
					return;
				}

				// Returns one message per conflicting assembly. Any message aborts; null or empty
				// entries are left out of the listed text.
				string[] meldungen = this.aktTechnologie.BaugruppenInEditMode( false, kdlg.TechPosIDs );
				if( meldungen.Length > 0 )
				{
					string sError = Sprachtools.Translate( "Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n" );
					foreach( string sBgNN in meldungen )
					{
						if( sBgNN != null && sBgNN != "" )
							sError += sBgNN + "\r\n";
					}

					EventLogWindow dlg = new EventLogWindow( sError );
					dlg.ShowDialog( this );
					return;
				}

				// The progress bar is closed before the exception is rethrown, so it does not stay
				// open on failure.
				ProgressDialogAsync.StartProgressbar( this, Sprachtools.Translate( "Arbeitsgänge werden synchronisiert..." ) );
				try
				{
					this.aktTechnologie.KomplettSynchronisation( kdlg.TechPosIDs );
				}
				catch
				{
					ProgressDialogAsync.DisposeProgressbar();
					throw;
				}

				// Eigenleistungsressourcen in Stammtechnologien und nicht mehr benötigte löschen
				ArrayList gelöschteRessourcenListe = new ArrayList();
				{
					// The five cache flags are saved, forced on for the resource loop, and
					// restored in finally even when an exception leaves the loop.
					bool rfcCache = RessourcenFactory.CacheDataFromDB;
					bool rakCache = Arbeitskraft.CacheDataFromDB;
					bool rmaCache = Maschine.CacheDataFromDB;
					bool wbCache = Werkbereich.CacheDataFromDB;
					bool lfCache = Lieferant.CacheDataFromDB_Lieferanten;

					RessourcenFactory.CacheDataFromDB = true;
					Arbeitskraft.CacheDataFromDB = true;
					Maschine.CacheDataFromDB = true;
					Werkbereich.CacheDataFromDB = true;
					Lieferant.CacheDataFromDB_Lieferanten = true;

					try
					{
						// Each selected ID is matched by a linear search, and only the first
						// position with that ID is handled before break.
						foreach( int techPosID in kdlg.TechPosIDs )
						{
							foreach( TechnologiePosition techPos in this.aktTechnologie.Positioncollection )
							{
								if( techPos.ID == techPosID )
								{
									// Only positions whose operation takes values from the master
									// are updated. Resources removed by the update are collected
									// with their position for the deletion dialog.
									if( techPos.Arbeitsgang != null && techPos.Arbeitsgang.WerteAusStamm )
									{
										ArrayList arGelRessArr = techPos.Arbeitsgang.UpdateKostenEigenleistungRessourcen();
										if( arGelRessArr.Count > 0 )
											gelöschteRessourcenListe.Add( new TechnologiePositionRessourcenWrapper( arGelRessArr, techPos ) );
									}
									break;
								}
							}
						}
					}
					catch
					{
						ProgressDialogAsync.DisposeProgressbar();
						throw;
					}
					finally
					{
						RessourcenFactory.CacheDataFromDB = rfcCache;
						Arbeitskraft.CacheDataFromDB = rakCache;
						Maschine.CacheDataFromDB = rmaCache;
						Werkbereich.CacheDataFromDB = wbCache;
						Lieferant.CacheDataFromDB_Lieferanten = lfCache;
					}

					// The progress bar closes before the deletion dialog opens, and the tree is
					// reloaded afterwards.
					ProgressDialogAsync.DisposeProgressbar();

					this.InaktiveRessourcenLöschen( gelöschteRessourcenListe );
					this.TreeViewLoad();
				}
			}

			private void miBGSynch_Click(object sender, EventArgs e)
			{
				// Answering No leaves the sub-assembly unchanged.
				if( MessageBox.Show( Sprachtools.Translate( "Soll diese Baugruppe mit der Stammtechnologie abgeglichen werden?\r\nÄnderungen an dieser Baugruppe gehen dabei verloren." ),
					Sprachtools.Translate( "Synchronisation" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.No )
				{
					return;
				}

				string[] meldungen = this.aktTechnologie.BaugruppenInEditMode( false, new int[0] );
				if( meldungen.Length > 0 )
				{
					string sError = Sprachtools.Translate( "Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n" );
					foreach( string sBgNN in meldungen )
					{
						if( sBgNN != null && sBgNN != "" )
							sError += sBgNN + "\r\n";
					}

					EventLogWindow dlg = new EventLogWindow( sError );
					dlg.ShowDialog( this );
					return;
				}

				// Emptying the positions, copying from the master, saving both descriptions and
				// logging history commit together or are rolled back together.
				this.dbConn.BeginTransaction();
				try
				{
					// UBG-Tech löschen
					for( int i = this.aktTechnologie.Positioncollection.Count - 1; i >= 0; i-- )
					{
						// Removing from the last index down keeps the lower indices valid while
						// items are removed.
						aktTechnologie.Positioncollection.Remove( aktTechnologie.Positioncollection[ i ] );
					}

					// UBGTech = StammTech kopieren
					Technologie tech = this.aktTechnologie.GetStammtechnologie();
					tech.TechnologieKopierenNach( aktTechnologie );
					aktTechnologie.SetModified();
					aktTechnologie.Save();
					aktTechnologie.KurzBeschreibung.Save();
					aktTechnologie.LangBeschreibung.Save();
					WindowsControlLibrary.Logging.History.SaveLogInfo( "Synchronisation mit Stammtechnologie", aktTechnologie, HistoryTables.Technologie );
					dbConn.Commit();

					this.TreeViewLoad();
				}
				catch( Exception ex )
				{
					dbConn.Rollback();
					// Positioncollection erneut aus der DB laden
					this.aktTechnologie.Positioncollection = null;
					this.TreeViewLoad();
					MessageBox.Show( Sprachtools.Translate( "Baugruppe konnte nicht mit der Stammtechnologie synchronisiert werden.\r\n{0}", ex.Message ), Sprachtools.Translate( "Synchronisation" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}

				// alle Variablen rücksetzen
				this.stammloaded = false;
				// These resets and MaskenLaden run after both success and failure. They rebind the
				// text tabs to the description objects aktTechnologie now holds.
				this.kostenloaded = false;
				this.dokumenteloaded = false;
				this.printLoaded = false;
				this.tabSprachenLangtext.MehrsprachenText = aktTechnologie.LangBeschreibung;
				this.tabSprachenKurztext.MehrsprachenText = aktTechnologie.KurzBeschreibung;
				this.MaskenLaden();
			}

			private void miBGSynch2_Click( object sender, EventArgs e )
			{
				// This is the reverse direction: the sub-assembly overwrites its master
				// technology.
				if( MessageBox.Show( Sprachtools.Translate( "Diese Baugruppe wird in die Stammtechnologie '{0}' kopiert.\r\nAlle Änderungen an der Stammtechnologie gehen verloren.", aktTechnologie.Nummer ),
					Sprachtools.Translate( "Synchronisation - Stammtechnologie überschreiben" ), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) == DialogResult.Cancel )
				{
					return;
				}

				string[] meldungen = this.aktTechnologie.BaugruppenInEditMode( false, new int[0] );
				if( meldungen.Length > 0 )
				{
					string sError = Sprachtools.Translate( "Baugruppen werden zur Zeit bearbeitet. Synchronisation abgebrochen.\r\n\r\n" );
					foreach( string sBgNN in meldungen )
					{
						if( sBgNN != null && sBgNN != "" )
							sError += sBgNN + "\r\n";
					}

					EventLogWindow dlg = new EventLogWindow( sError );
					dlg.ShowDialog( this );
					return;
				}

				Technologie stammtech = null;

				// The master and its BasisArtikel enter edit mode inside the transaction; the
				// finally block leaves edit mode on both paths.
				this.dbConn.BeginTransaction();
				try
				{
					stammtech = this.aktTechnologie.GetStammtechnologie();
					stammtech.QueryEditmode();
					stammtech.BasisArtikel.QueryEditmode();

					ProgressDialogAsync.StartProgressbar( this, Sprachtools.Translate( "aktualisiere Stammtechnologie {0}...", stammtech.Nummer ) );

					// vorhandene Stammtechnologie löschen
					for( int i = stammtech.Positioncollection.Count - 1; i >= 0; i-- )
					{
						stammtech.Positioncollection.Remove( stammtech.Positioncollection[ i ] );
					}

					// UBGTech = StammTech kopieren
					this.aktTechnologie.TechnologieKopierenNach( stammtech );
					stammtech.SetModified();
					// The master is reset to KopieNummer 0 after receiving the copy.
					stammtech.KopieNummer = 0;

					// Technologie speichern
					stammtech.Save();
					stammtech.KurzBeschreibung.Save();
					stammtech.LangBeschreibung.Save();
					WindowsControlLibrary.Logging.History.SaveLogInfo( "Synchronisation mit Stammtechnologie", stammtech, HistoryTables.Technologie );
					dbConn.Commit();

					// The progress bar is closed on success here and on failure in the catch
					// block.
					ProgressDialogAsync.DisposeProgressbar();
				}
				catch( Exception ex )
				{
					dbConn.Rollback();
					ProgressDialogAsync.DisposeProgressbar();
					MessageBox.Show( Sprachtools.Translate( "Stammtechnologie konnte nicht synchronisiert werden.\r\n{0}", ex.Message ), Sprachtools.Translate( "Synchronisation" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				finally
				{
					// The null-conditional covers a failure in GetStammtechnologie, where
					// stammtech is still null.
					stammtech?.LeaveEditmode();
					stammtech?.BasisArtikel.LeaveEditmode();
				}
			}

			private void miKostenSynch_Click(object sender, EventArgs e)
			{
				// Nothing happens for a missing technology or one without positions.
				if( aktTechnologie == null || aktTechnologie.Positioncollection.Count == 0 )
					return;

				// ruft Kostensynchronisations-Dialog auf
				KostenSynchronisationDialog kostsynchdlg = new KostenSynchronisationDialog( this.aktTechnologie );

				// History is logged and the positions are reloaded only when the dialog returns
				// OK.
				if( kostsynchdlg.ShowDialog() == DialogResult.OK )
				{
					// in History eintragen
					WindowsControlLibrary.Logging.History.SaveLogInfo( "Synchronisation der Ressourcen wurde ausgeführt.", this.aktTechnologie, HistoryTables.Technologie );

					// Positioncollection erneut laden
					// Positioncollection enthält die Technologiepositionen
					this.aktTechnologie.Positioncollection = null;

					// positionen aktualisieren neu aufbauen - TextBoxen für Berechungsgrößen werden erst dann gefüllt
					// geschieht in MaskenLaden()
					MaskenLaden();

					// The deletion dialog and tree reload run only when the dialog reported
					// removed resources.
					if( kostsynchdlg.TechPosResWrappers.Count > 0 )
					{
						this.InaktiveRessourcenLöschen( kostsynchdlg.TechPosResWrappers );
						this.TreeViewLoad();
					}
				}
			}

			private void InaktiveRessourcenLöschen( ArrayList techPosResWrappers )
			{
				// Shows a dialog over the wrapper list. On OK, every resource of each wrapper the
				// dialog returns is removed from that position's Eigenleistung, from the last
				// entry to the first.
				if( techPosResWrappers.Count > 0 )
				{
					InaktiveRessourcenLöschenDialog dlg = new InaktiveRessourcenLöschenDialog( techPosResWrappers );

					if( dlg.ShowDialog( this ) == DialogResult.OK )
					{
						// ausgewählte inaktive Ressourcen löschen
						foreach( TechnologiePositionRessourcenWrapper techPosRessW in dlg.TechPosResWrappers )
						{
							for( int i = techPosRessW.ELRessourcen.Count - 1; i >= 0; i-- )
							{
								techPosRessW.TechPosition.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource( (EigenleistungRessourcen) techPosRessW.ELRessourcen[ i ] );
							}
						}
					}
				}
			}

			protected override void Dispose( bool disposing )
			{
				// components is disposed only on explicit disposal, and base.Dispose is called in
				// every case.
				if( disposing && components != null )
				{
					components.Dispose();
				}
				base.Dispose( disposing );
			}
		}
	}
}
