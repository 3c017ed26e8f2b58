/*
 * Runs the main MDI window's behaviour: a repair routine that makes records sharing one
 * multilingual TextID each point to their own text, Escape and F4 key handling, a WndProc override
 * that turns security exceptions into a message box, and menu handlers that arrange child windows
 * or open module forms. Each form-opening handler follows the same sequence:
 * MdiHelper.BeginAddChild, construct the form, EndAddChild with it, and EndAddChild(null) if
 * anything throws, rethrowing everything except a LicenseException. The repair routine works
 * through a scratch table, textid_fix, which it fills, filters, walks in TextID order and finally
 * drops.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Security;
using Mandanten;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using WindowsControlLibrary.Interface;
using CallaTia;
using LicenseException = CallaTia.LicenseException;


using Fenvito.Globalization;

namespace Fenvito
{
	public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
	{
		/// <summary>
		/// Releases the designer-created components only on an explicit dispose, then lets the base
		/// form release its own resources.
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

		/// <summary>
		/// Finds TextIDs referenced by more than one record across ten owner tables and gives every
		/// reference after the first its own copy of the text. It then reports how many shared
		/// entries were found and how many copies succeeded.
		/// </summary>
		private void Fix_Mehrsprachentext()
		{
			try
			{
				DB_Connection db = Benutzerverwaltung.User.Current.Datenbankverbindung;
				// The scratch table collects one row per text reference: owning record id,
				// referenced TextID, a five-character tag naming the owner table, and a flag used
				// to mark shared references.
				db.nonquery( "CREATE TABLE if not exists `textid_fix` (`PIdx` int(11) NOT NULL auto_increment,`RecID` int(11) NOT NULL default '0',`TextID` int(11) NOT NULL default '0',`Tag` varchar(5) NOT NULL default '',`Flag` tinyint(4) NOT NULL default '0',PRIMARY KEY  (`PIdx`),KEY `I_RecID` (`RecID`),KEY `I_TextID` (`TextID`)) ENGINE=MyISAM", new Parameter[0] );

				// CREATE IF NOT EXISTS keeps a table left over from an earlier run that ended in
				// an exception before the final drop, so it is emptied first.
				db.nonquery( "truncate textid_fix", new Parameter[0] );
				// Each insert copies the non-null, non-zero text references of one owner table and
				// labels them with the tag that the switch below dispatches on. Because zero is
				// excluded, a TextID of 0 never reaches the loop.
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT basisartikelid as RecID, kurzbeschrid as TextID, 'BA_KT' as Tag FROM basisartikel where kurzbeschrid is not null and kurzbeschrid != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT basisartikelid as RecID, langbeschrid as TextID, 'BA_LT' as Tag FROM basisartikel where langbeschrid is not null and langbeschrid != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT stuecklistenid as RecID, texteid as TextID, 'STULI' as Tag FROM stuecklisten where texteid is not null and texteid != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT technologieid as RecID, langtextid as TextID, 'TECHN' as Tag FROM technologie where langtextid is not null and langtextid != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT lieferbedingungid as RecID, texteid as TextID, 'LIEFR' as Tag FROM lieferbedingung where texteid is not null and texteid != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT zbedid as RecID, textid as TextID, 'ZLBED' as Tag FROM zahlungsbedingungen where textid is not null and textid != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT Nummer as RecID, MahntextID as TextID, 'MHNST' as Tag FROM mahnstufe where MahntextID is not null and MahntextID != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT ArbeitsgangID as RecID, LangtextID as TextID, 'ARBGN' as Tag FROM arbeitsgang where LangtextID is not null and LangtextID != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT MaschinenID as RecID, LangtextID as TextID, 'MASCH' as Tag FROM maschine where LangtextID is not null and LangtextID != 0", new Parameter[0] );
				db.nonquery( "insert into textid_fix (recid,textid,tag) SELECT glTextmodulID as RecID, TexteID as TextID, 'TXTMD' as Tag FROM textmodul where TexteID is not null and TexteID != 0", new Parameter[0] );

				// The PIdx values of rows whose TextID also appears on another row are gathered in
				// a separate temporary table, so the flag update below reads from a different
				// table than the one it writes.
				db.nonquery( "drop temporary table if exists temp1", new Parameter[0] );
				db.nonquery( "create temporary table temp1 (pidx int)", new Parameter[0] );
				db.nonquery( "insert into temp1 select distinct t1.pidx from textid_fix t1, textid_fix t2 where t1.textid = t2.textid and t1.pidx != t2.pidx", new Parameter[0] );
				db.nonquery( "update textid_fix t1, temp1 t2 set t1.flag=1 where t1.pidx=t2.pidx", new Parameter[0] );
				// Only shared references remain. For example, rows with TextIDs 4, 7, 7, 9, 7
				// leave the three rows with TextID 7.
				db.nonquery( "delete from textid_fix where flag=0", new Parameter[0] );

				// Counts every remaining row, including the first row of each TextID group, which
				// keeps its original text. This number is also the "found" figure in the final
				// message.
				int iCount = System.Convert.ToInt32( db.getSingleColumn_Raw( "select count(*) from textid_fix", new Parameter[0] )[0] );

				// Counts failed copies, not successful ones. The final message subtracts it from
				// iCount.
				int iRepairs = 0;
				int id=0;
				if( iCount > 0 )
				{
					// Column indexes used below: 0 PIdx, 1 RecID, 2 TextID, 3 Tag. Ordering by
					// TextID puts all rows of one group next to each other, but the query does not
					// decide which row of a group comes first.
					FenvitoDataTable table = new FenvitoDataTable( db, "select PIdx,RecID,TextID,Tag from textid_fix order by textid" );
					table.First();
					int prev_id = 0;
					while( ! table.EOF )
					{
						// prev_id is 0 only before the first row, because zero TextIDs were
						// filtered out. The first row therefore keeps its text and starts the
						// first group.
						if( prev_id == 0 ) 
						{
							prev_id = table.GetInt32( 2 );
							table.Next();
							continue;
						}

						int actual_id = table.GetInt32( 2 );
						// A new TextID starts a new group. Its first row keeps the original text,
						// so only the second and later rows of a group fall through to the copy
						// below. With three rows sharing TextID 7, two new text rows are created.
						if( actual_id != prev_id )
						{
							prev_id = actual_id;
							table.Next();
							continue;
						}

						// RecID of the owning record; each case builds its WHERE clause from this
						// value.
						id = table.GetInt32( 1 );

						switch( table.GetString( 3 ) )
						{
							case "BA_KT":
							{
								try
								{
#pragma warning disable 0618
									// Constructing the record and entering edit mode before the
									// update goes through the module's own edit-mode handling for
									// that record; a failure there counts as a failed repair.
									ArtikelModul.BasisArtikel record = new ArtikelModul.BasisArtikel( this.user, id );
#pragma warning restore 0618
									record.QueryEditmode();
									try
									{
									System.Diagnostics.Trace.WriteLine( "$$ BA_KT " + id + ' ' + actual_id );
									// Duplicate returns the ID of a new text copied from the
									// shared one. The owner column is then pointed at that new ID,
									// so the other rows of the group keep the old text.
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "BasisArtikel", "BasisArtikelID=" + id, new Parameter( "KurzBeschrid", neu_id ) );
									}
									finally
									{
										// Leaving edit mode in finally releases it even when the
										// duplication or update throws; the exception then reaches
										// the catch below.
										record.LeaveEditmode();
									}
								}
								catch( Exception ex )
								{
									// Any failure for this row, including one while entering edit
									// mode, is counted and traced, and the loop continues with the
									// next row.
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # BA_KT " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "BA_LT":
							{
								try
								{
#pragma warning disable 0618
									ArtikelModul.BasisArtikel record = new ArtikelModul.BasisArtikel( this.user, id );
#pragma warning restore 0618
									record.QueryEditmode();
									try
									{
									System.Diagnostics.Trace.WriteLine( "$$ BA_LT " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "BasisArtikel", "BasisArtikelID=" + id, new Parameter( "LangBeschrid", neu_id ) );
									}
									finally
									{
										record.LeaveEditmode();
									}
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # BA_LT " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "STULI":
							{
								try
								{
									StücklistenModul.Stückliste record = new StücklistenModul.Stückliste( db, id );
									record.QueryEditmode();
									try
									{
									System.Diagnostics.Trace.WriteLine( "$$ STULI " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "stuecklisten", "stuecklistenid=" + id, new Parameter( "texteid", neu_id ) );
									}
									finally
									{
										record.LeaveEditmode();
									}
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # STULI " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "TECHN":
							{
								try
								{
									DataRowLocker record = new WindowsControlLibrary.DataRowLocker( this.user, "Technologie", "TechnologieID", id );
									record.QueryEditmode();
									try
									{
									System.Diagnostics.Trace.WriteLine( "$$ TECHN " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "Technologie", "TechnologieID=" + id, new Parameter( "LangtextID", neu_id) );
									}
									finally
									{
										record.LeaveEditmode();
									}
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # TECHN " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "LIEFR":
							{
								try
								{
									// For this tag the record is only constructed, with no edit
									// mode entered, before the text is duplicated and the
									// reference updated.
									LieferbedingungsModul.Lieferbedingung record = new LieferbedingungsModul.Lieferbedingung( this.user, id );
									System.Diagnostics.Trace.WriteLine( "$$ LIEFR " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "Lieferbedingung", "LieferbedingungID=" + id, new Parameter( "TexteID", neu_id) );
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # LIEFR " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "ZLBED":
							{
								try
								{
									// Zahlungsbedingungen is keyed by ZbedID, which the insert
									// above stored as RecID.
									FiBuModul.Zahlungsbedingung record = new FiBuModul.Zahlungsbedingung( this.user, id );
									record.QueryEditmode();
									try
									{
									System.Diagnostics.Trace.WriteLine( "$$ ZLBED " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "Zahlungsbedingungen", "ZbedID=" + id, new Parameter( "TextID", neu_id) );
									}
									finally
									{
										record.LeaveEditmode();
									}
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # ZLBED " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "MHNST":
							{
								try
								{
									FiBuModul.MahnStufe record = new FiBuModul.MahnStufe( this.user, id );
									System.Diagnostics.Trace.WriteLine( "$$ MHNST " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									// Mahnstufe rows are identified by Nummer, which the insert
									// stored as RecID.
									db.UpdateValues( "Mahnstufe", "Nummer=" + id, new Parameter( "MahnTextID", neu_id) );
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # MHNST " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "ARBGN":
							{
								try
								{
									// Arbeitsgang and Maschine records are constructed from the id
									// alone, without the user or connection the other cases pass.
									PPS.Planung.Arbeitsgänge.Arbeitsgang record = new PPS.Planung.Arbeitsgänge.Arbeitsgang( id );
									record.QueryEditmode();
									try
									{
									System.Diagnostics.Trace.WriteLine( "$$ ARBGN " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "Arbeitsgang", "ArbeitsgangID=" + id, new Parameter( "LangtextID", neu_id) );
									}
									finally
									{
										record.LeaveEditmode();
									}
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # ARBGN " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "MASCH":
							{
								try
								{
									PPS.Ressourcen.Maschine record = new PPS.Ressourcen.Maschine( id );
									record.QueryEditmode();
									try
									{
									System.Diagnostics.Trace.WriteLine( "$$ MASCH " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "Maschine", "MaschinenID=" + id, new Parameter( "LangtextID", neu_id) );
									}
									finally
									{
										record.LeaveEditmode();
									}
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # MASCH " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							case "TXTMD":
							{
								try
								{
									Textmodul.TextBaustein record = new Textmodul.TextBaustein( this.user, id );
									System.Diagnostics.Trace.WriteLine( "$$ TXTMD " + id + ' ' + actual_id );
									int neu_id = MehrsprachenText.Duplicate( db, actual_id );
									db.UpdateValues( "Textmodul", "glTextmodulID=" + id, new Parameter( "TexteID", neu_id) );
								}
								catch( Exception ex )
								{
									iRepairs++;
									System.Diagnostics.Trace.WriteLine( "$$ # TXTMD " + id + ' ' + actual_id + " Ex=" + ex.Message );
								}
								break;
							}
							default:
							{
								// Reachable only if a tag not written by the inserts above ends up
								// in the table; the row is skipped after the message.
								MessageBox.Show( Sprachtools.Translate("Unbekannter Tag: {0}", table.GetString( 3 ) ) );
								break;
							}
						}

						// Advancing here serves every tag case, whether its repair succeeded or
						// failed. The group-start branches above advance on their own.
						table.Next();
					}
				}
				// The scratch table is dropped only on the success path. An exception skips this
				// line, and the truncate at the start handles the leftover table.
				db.nonquery( "drop table if exists `textid_fix`", new Parameter[0] );
				System.Diagnostics.Trace.WriteLine( "$$ === FERTIG ===" );
				string hinweis;
				if( iCount == 0 )
					hinweis = "Es wurden keine inkonsistenten Einträge gefunden.";
				else
				{
					if( iCount == 1 )
						hinweis = "Es wurde 1 inkonsistenter Eintrag gefunden und ";
					else
						hinweis = "Es wurden " + iCount.ToString() + " inkonsistente Einträge gefunden und ";
				
					// Converts the found count into the repaired count. Example: 5 found with 1
					// failure gives "5 inkonsistente Einträge gefunden und 4 Einträge repariert."
					iCount = iCount - iRepairs;
					if( iCount == 1 )
						hinweis += "1 Eintrag repariert.";
					else
						hinweis = hinweis + iCount.ToString() + " Einträge repariert.";
				}
				MessageBox.Show( hinweis , Sprachtools.Translate(" Mehrsprachenprüfung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch( Exception ex )
			{
				// Any failure outside the per-row catches, such as a failing SQL statement, ends
				// the whole run with only the exception message.
				MessageBox.Show( Sprachtools.Translate("Exc = {0}", ex.Message) );
			}
		}

		/// <summary>
		/// The debugger steps over this handler instead of into it.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void MainWindow_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes the main window when no child is open; otherwise it closes one child.
			// It always marks the key as handled.
			if( e.KeyCode == Keys.Escape )
			{
				e.Handled = true;
				if( MdiChildren.Length == 0 )
				{
					Close();
				}
				else
				{
					// Re-activates the current child, or falls back to the first child when none
					// is active, so that a child is active before it is closed.
					if( ActiveMdiChild != null )
						ActivateMdiChild( ActiveMdiChild );
					if( ActiveMdiChild == null )
						ActivateMdiChild( MdiChildren[0] );
					if( ActiveMdiChild != null )
						ActiveMdiChild.Close();
				}
			}
			else if( e.KeyCode == Keys.F4 )
			{
				// F4 opens the client change dialog only while no child window is open. Otherwise
				// the key is left unhandled for the child.
				if( MdiChildren.Length == 0 )
				{
					e.Handled = true;
					miMandantenwechsel_Click( sender, EventArgs.Empty );
				}
			}
		}

		/// <summary>
		/// Wraps all message processing, so a SecurityException raised by any handler running on
		/// this window's messages shows a rights message box instead of escaping the message loop.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			try
			{
				base.WndProc (ref m);
			}
			catch( SecurityException ex )
			{
				string sMsg = ex.Message;
				try
				{
					// Looks for the stack frame right after the one containing
					// PermissionSet.Demand, which is the method that made the demand, and appends
					// it to the message.
					string[] stack = ex.StackTrace.Split( new char[]{'\r', '\n'} ); 
					bool getNext = false;
					foreach( string t in stack )
					{
						if( t == null ) 
							continue;

						if( getNext && t != "" )
						{
							string stackline = t.Trim();
							// Removes the first three characters of the trimmed frame. For "   at
							// Foo.Bar()" this leaves "Foo.Bar()". The length check keeps Remove
							// from throwing on shorter lines.
							if( stackline.Length > 2 )
								stackline = stackline.Remove( 0, 3 );
							sMsg = sMsg + "\r\n{ " + stackline + " } ";
							break;
						}
						if( t.IndexOf( "PermissionSet.Demand" ) != -1 )
							getNext = true;
					}
				}
				catch{};
				Rechte.SecurityMsgBox( sMsg );
				// Restores the default cursor after the aborted message.
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Closing the client management form or the import form turns the timer back on. No other
		/// closed form affects it.
		/// </summary>
		private void form_Closed( object sender, System.EventArgs e )
		{
			if( sender is Mandantenverwaltung || sender is Import.ImportFormular )
			{
				TimerThreadManager.EnableTimer();
			}
		}

		private void MainWindow_Load(object sender, System.EventArgs e)
		{
			ThreadErinnerung();
		}

		
		/// <summary>
		/// Translates the menu after the base load has run; a window without a main menu is left
		/// untranslated.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if ( Menu == null )
				return;
			
			Sprachtools.MenuÜbersetzen( Menu  );

		}

		private void miSchließen_Click(object sender, System.EventArgs e)
		{
			foreach( Form frm in this.MdiChildren )
				frm.Close();
		}

		private void miKaskade_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi( MdiLayout.Cascade );
		}

		private void miVertikalTeilen_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi( MdiLayout.TileVertical );
		}

		private void miHorizontalTeilen_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi( MdiLayout.TileHorizontal );
		}

		private void miMinimieren_Click(object sender, System.EventArgs e)
		{
			foreach( Form frm in this.MdiChildren )
				frm.WindowState = FormWindowState.Minimized;
		}
		
		/// <summary>
		/// Moves every child in normal window state to the top-left corner of the client area, so
		/// they overlap there. Minimized and maximized children keep their state and place.
		/// </summary>
		private void miAnordnen_Click(object sender, System.EventArgs e)
		{
			Point loc = new Point(0, 0);
			foreach( Form frm in this.MdiChildren )
			{
				if( frm.WindowState == FormWindowState.Normal )
					frm.Location = loc;
			}
		}

		private void miIconsAnordnen_Click(object sender, System.EventArgs e)
		{
			this.LayoutMdi( MdiLayout.ArrangeIcons );
		}

		private void miClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void miLänder_Click(object sender, System.EventArgs e)
		{
			try
			{
				// When BeginAddChild returns false, no form is created and EndAddChild is not
				// called.
				if( ! MdiHelper.BeginAddChild( typeof( Stammdaten.Länder.LänderFormular ) ) ) return;
				Stammdaten.Länder.LänderFormular frm = new Stammdaten.Länder.LänderFormular();
				MdiHelper.EndAddChild( frm );
			}
			catch( Exception ex )
			{
				// Ends the add begun above without a form, so the helper is not left waiting. A
				// license exception is swallowed; any other exception is rethrown.
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		private void miWährungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( ! MdiHelper.BeginAddChild( typeof( WährungsModul.WährungsFormular ) ) ) return;
				WährungsModul.WährungsFormular frm = new WährungsModul.WährungsFormular(user);
				MdiHelper.EndAddChild( frm );
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		private void miStandardbuchung_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Unlike the other handlers, this one passes a second argument, true, to
				// BeginAddChild, and it maximizes the main window before creating the form.
				if( ! MdiHelper.BeginAddChild( typeof( BuchungModul.StandardbuchungDialog1 ), true ) ) return;
				WindowState = FormWindowState.Maximized;
				BuchungModul.StandardbuchungDialog1 frm = 
					new BuchungModul.StandardbuchungDialog1(user);
				MdiHelper.EndAddChild( frm );
				// Sets focus on the dialog only after EndAddChild has taken it over.
				frm.FocusSetzen();
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		private void miSachkonten_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( ! MdiHelper.BeginAddChild( typeof( FiBuModul.SachKontoFormular ) ) ) return;
				FiBuModul.SachKontoFormular frm = new FiBuModul.SachKontoFormular(user);
				MdiHelper.EndAddChild( frm );
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}


		private void miSteuerschlüssel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( ! MdiHelper.BeginAddChild( typeof( FiBuModul.SteuerschlüsselDialog ) ) ) return;
				FiBuModul.SteuerschlüsselDialog frm = new FiBuModul.SteuerschlüsselDialog(user);
				MdiHelper.EndAddChild( frm );
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		private void miZahlungsbedingungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( ! MdiHelper.BeginAddChild( typeof( FiBuModul.ZahlungsbedingungFormular ) ) ) return;
				FiBuModul.ZahlungsbedingungFormular frm = new FiBuModul.ZahlungsbedingungFormular(user);
				MdiHelper.EndAddChild( frm );
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		private void miKostenstellen_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The role check comes before BeginAddChild, so a denial shows the rights message
				// without starting an add. A SecurityException caught below skips
				// EndAddChild(null).
				User.Current.RolePermissionEx( "29", RoleAccess.Read );
				if( ! MdiHelper.BeginAddChild( typeof( FiBuModul.KostenstelleForm ) ) ) return;
				WindowState = FormWindowState.Maximized;
				FiBuModul.KostenstelleForm frm = new FiBuModul.KostenstelleForm();
				MdiHelper.EndAddChild( frm );
			}
			catch( SecurityException ex )
			{
				Rechte.SecurityMsgBox( ex.Message );
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		private void miKostenträger_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( ! MdiHelper.BeginAddChild( typeof( FiBuModul.KostenträgerForm ) ) ) return;
				// The main window is maximized only after BeginAddChild allowed the add, so a
				// refused add leaves the window size unchanged.
				WindowState = FormWindowState.Maximized;
				FiBuModul.KostenträgerForm frm = new FiBuModul.KostenträgerForm();
				MdiHelper.EndAddChild( frm );
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}

		private void miAnreden_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( ! MdiHelper.BeginAddChild( typeof( AnredeModul.AnredeFormular ) ) ) return;
				AnredeModul.AnredeFormular frm = new AnredeModul.AnredeFormular(user);
				MdiHelper.EndAddChild( frm );
			}
			catch( Exception ex )
			{
				MdiHelper.EndAddChild( null );
				if (! (ex is CallaTia.LicenseException)) 
					throw;
			}
		}
	}
}
