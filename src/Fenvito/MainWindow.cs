/*
 * Sets up the main MDI window after login and tears it down on exit. MainWindow_Init runs a fixed
 * sequence: it loads the menu and window state, checks the report runtime, reads per-user registry
 * options, applies permissions to menu items, and opens the license with retries. It then runs the
 * one-time demo setup, starts a five-minute keep-alive timer, deletes leftover report temp files
 * and calls database housekeeping. The license handle kept in main_liz is shared with alive_Tick,
 * which pings it. OnClosing asks for confirmation, closes child windows, releases the user's
 * document locks and can restart the executable. Application_ThreadExit frees licenses and logs
 * the user out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using LicenseLibrary;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using WindowsControlLibrary.Data;
using PPS;
using Fenvito;
using CallaTia;
using LicenseException = CallaTia.LicenseException;
using Mandanten;
using Stammdaten;
using FiBuModul;
using PersonalModul;
using Microsoft.Win32;

namespace Fenvito {
    public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter {

        #region Konstruktor

        /// <summary>
        /// Returns false in two cases: the user chooses to quit over the missing report runtime, or
        /// no license could be opened. Otherwise it returns true. InitializeComponent has to run
        /// first, because every later step touches menu items or mdiClientController1. The caller
        /// must pass a logged-in user, since the steps after the version assignment read its
        /// members without checks.
        /// </summary>
        public bool MainWindow_Init(User user) 
        {
            InitializeComponent();
            
            KorrigiereDB();
            Customizing.MenuConfig.DynamicMenu.LoadMenu(mainMenu);
                      
            // Stores this form in the static FenvitoBaseForm.MainWindow before any child forms are
            // created further down.
            FenvitoBaseForm.MainWindow = this;
            
            this.user = user;

            if(user!=null)
            {
                user.ClientVersion = ClientVersion;
                user.ClientVersionString = ClientVersionString;
            }
// Window setzen
            bool maximized=false;
            bool focus=false;
            bool st=false;
            // Restores the saved window values for this form type. The three flags are passed by
            // reference but are not read again in this method.
            user.GetWindowValues(this.GetType(),this,ref maximized,ref focus,ref st);
            UpdateWindowTitle();

            // Wichtig! Im ersten Teil wird die  Crystal Runtime Library XI R2 geprüft
            bool crystal = false;
            // The runtime only counts as present if the key exists, has a CommonFiles value, and
            // crpe32.dll exists at that value with the file name appended directly, so the stored
            // path needs its own trailing separator. The crystal result also decides later whether
            // FormularVerwaltung is preloaded.
            try 
            {
                using (RegistryKey localMachine = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Business Objects\\Suite 11.5\\Crystal Reports"))
                {
                    if (localMachine != null && localMachine.GetValue("CommonFiles") != null)
                    {
                        crystal = System.IO.File.Exists(localMachine.GetValue("CommonFiles") 
                                                         + "crpe32.dll");
                    }
                }

                if (!crystal)
                {
                    // Terminal users get no prompt and continue without the report runtime.
                    if (user.Benutzertyp != Benutzerverwaltung.Benutzertyp.Terminal)
                    {
                        if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Die Komponente 'Crystal Reports XI R2 .NET Embedded Reporting' ist fehlerhaft\r" +
                            "oder nicht installiert. " +
                            "Somit steht die Druckfunktion nicht zur Verfügung und es\r" +
                            "kann zu unvorhersehbaren Fehlfunktionen und zum Programmabstutz kommen.\r\r" +
                            "Bitte installieren sie die fehlende Komponente nach bzw. wenden sie sich an\r" +
                            "ihren Administrator, Service oder Händler.\r\r\r" +
                            "Möchten sie das Programm beenden, um die fehlende Komponente zu installieren?\r\r"),
                            Fenvito.Globalization.Sprachtools.Translate("Fehlerhafte Installation"),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Error) == DialogResult.Yes)
                                    
                        {
                            // Ends the message loop of this thread. Returning false skips the
                            // whole rest of the initialization.
                            bExit = true;
                            Application.ExitThread();
                            return false;
                        }
                    }
                }
            }
            catch 
            {
                // Falls irgendwas daneben geht, einfach nichts tun und Programm ausführen. 
            }

            try
            {
                // CreateSubKey opens or creates the key. A missing Show Info value defaults to
                // "1", so the info dialog appears on each start until that value is set to
                // something else.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Valnefen\\FENVITO DEMO"))
                {    
                    if( key.GetValue("Show Info","1").ToString() == "1")
                    {
                        new DemoInfoForm().ShowDialog();
                    }
                }
            }
            catch 
            {
                /*mit nichts*/
            }

            // Restliche Einstellungen wieder aus der Registry laden ...
            sbyte dll_loader = 0;
            // CreateSubKey makes sure the per-user key exists. Every value read here defaults to
            // "0" when missing, which gives a normal window, a hidden form designer entry and a
            // DLL loader mode of 0.
            using(RegistryKey key = Registry.CurrentUser.CreateSubKey(zp_regkey))
            {                        
                        
                if( key.GetValue("Maximized","0").ToString() == "1" )
                {
                    this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                }

                this.miFormulartor.Visible = key.GetValue("Formulartor","0").ToString() == "1";
                // The mode is 1 for "1", -1 for "-1", and 0 for anything else, including a missing
                // value. Further down, non-terminal users are switched to 1 unless the mode is -1.
                string cval = key.GetValue("DLL-Loader","0").ToString().Trim();
                if( cval == "1" )
                    dll_loader = 1;

                else if( cval == "-1")
                    dll_loader = -1;
            
                else 
                    dll_loader = 0;

                if( key.GetValue("DisableBackground","0").ToString() == "1" )
                {
                    // When DisableBackground is "1", the MDI client controller is detached from
                    // this form.
                    mdiClientController1.ParentForm = null;
                }

                if (key.GetValue("PPS_Migration","0").ToString() == "1")
                {
                    miPPS_Migration.Visible = true;
                }
            }
        
            // GDIHandleCount und WindowHandleCount aus der Registry laden.
            // Die Werte ins WindowsControlLibrary.HC_Support setzen.
            // Falls Werte nicht in Registry vorhanden, neu erstellen mit StdValue.
            try
            {
                // Each of the two counts follows the same pattern. If the value is missing, the
                // HC_Support default is written back as a DWord and applied. If it is present, it
                // is parsed. If parsing fails, ok is false and HC_Support keeps its current value.
                // Example: a stored "abc" makes TryParse return false with 0, and that 0 is never
                // assigned.
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(zp_regkey + "\\GC")) 
                {
                    k.GetValueNames();
                    bool ok = true;
                    int StdGDIHandleCount = HC_Support.StdGDIHandleCount;
                    object val = k.GetValue("GDIHandleCount");
                    if (val == null)
                    {
                        k.SetValue("GDIHandleCount", StdGDIHandleCount, RegistryValueKind.DWord);
                    }
                    else
                    {
                        ok = Int32.TryParse(val.ToString(), out StdGDIHandleCount);
                    }
                    if (ok)
                        HC_Support.GDIHandleCount = StdGDIHandleCount;

                    ok = true;
                    int StdWindowHandleCount = HC_Support.StdWindowHandleCount;
                    val = k.GetValue("WindowHandleCount");
                    if (val == null)
                    {
                        k.SetValue("WindowHandleCount", StdWindowHandleCount, RegistryValueKind.DWord);
                    }
                    else
                    {
                        ok = Int32.TryParse(val.ToString(), out StdWindowHandleCount);
                    }
                    if (ok)
                        HC_Support.WindowHandleCount = StdWindowHandleCount;
                }
            }
            catch
            {
                // Falls etwas nicht geht, mit Default Werten loslegen.
            }

            // Items are only hidden if they are visible at this point. A missing Mandanten right
            // also hides menuItem38 and the license management entry.
            if( this.miBenutzerverwaltung.Visible==true && user.Rechte.Permission(CallaTia.Access.Benutzerverwaltung)==false)
            {
                this.miBenutzerverwaltung.Visible=false;            
            }

            if( this.miMandanten.Visible==true && user.Rechte.Permission(CallaTia.Access.Mandanten)==false)
            {
                this.menuItem38.Visible=false;
                this.miMandanten.Visible=false;
                this.miLizenzManagement.Visible=false;
            }

            // These two user names are the only ones that get the reset entries enabled here; for
            // everyone else they keep their designer state.
            if (user.Username == "boss" || user.Username == "admin")
            {
                miLagerReset.Enabled = true;
                miWaWiBelegeReset.Enabled = true;
            }

            // The transfer item and the credit-limit item both depend on the copy/setup permission
            // of role "40".
            this.miFakturaTransfer.Enabled = user.RolePermission("40", RoleAccess.Kopieren_Einrichten);
            this.miKreditlimit.Enabled = user.RolePermission("40", RoleAccess.Kopieren_Einrichten);
            miLicenseLock.Visible = true;
            miLizenzverwaltung.Visible = false;
            miDaueraufträge.Visible=false;
            miSeparatorPPS3.Visible=false;
            menuItem95.Visible=false;

            miDatei.Visible=true;
            miBeenden.Visible=true;
            miKalkulationsumstellung.Visible = false;
            miPPSKorrektur.Visible = false;
            miRegExport.Visible = false;
			// The wait window stays up during the license check and is closed on both the failure
			// path and the success path.
			Mandanten.warteWin wW = new warteWin("Die Lizenz wird geprüft ...");
			wW.progressBar1.Maximum = 50;
			wW.timer1.Start();
			wW.Show();
			wW.Refresh();
			    
            // Lizenzen.Init is given a User2 built from the current user's connection and session
            // fields.
            I_User f_user = new User2(user.Datenbankverbindung,user.Username,user.ID,user.VerbindungsID,user.LoginTime,user.Mandant);
            Lizenzen.Init(f_user);
            
            // The loop makes at most three attempts and sleeps 500 ms after each failure. It stops
            // early on success, or when the status is EndDateExceded or KeyNotFound. Example: with
            // no key found, the loop ends after the first attempt with main_liz null. Other
            // failures take three attempts and about 1.5 s in total.
            for(int i=0;i<3;i++)
            {                
                main_liz = Lizenzen.OpenLicense(LizenzTyp.Avenue);
                if(main_liz!=null)
                {                    
                    Lizenzen.Get_LizenzNr(main_liz);
                    break;                            
                }
                if( Lizenzen.HASP_LicenseStatus == LizenzStatus.EndDateExceded || 
                    Lizenzen.HASP_LicenseStatus == LizenzStatus.KeyNotFound)
                {
                    break;
                }
                
                System.Threading.Thread.Sleep(500);
            }            

            // DoEvents lets the closed wait window disappear before the message box appears. The
            // message text depends on Lizenzen.LastError. The method returns false without ending
            // the thread, so the caller decides what happens next.
            if(main_liz==null)
            {
				wW.timer1.Stop();
				wW.Hide();
				wW.Close();
				Application.DoEvents();
                string msg;
                LizenzStatus status = Lizenzen.LastError;
                if( status==LizenzStatus.EndDateExceded )
                {
                    msg = "Die Testzeit ist am " + Lizenzen.Get_EndDate().ToShortDateString() + " abgelaufen. \rBitte kontaktieren Sie ihren Händler.\r\rDas Programm wird nun beendet.";                    
                }
                else
                {
                    msg = "Kein Zugriff auf Lizenzverwaltung möglich !\r\r" +
                             "Bitte prüfen Sie, ob der lila Lizenzschutzschlüssel (Dongle)\r" +
                             "am USB-Anschluß steckt und ob der Schlüssel auch leuchtet. ";                    
                }
                MessageBox.Show(msg,
                                Fenvito.Globalization.Sprachtools.Translate(" Lizenzfehler"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);                            
                return false;
            }

            // The license is closed right after it was opened, but main_liz still holds the handle
            // that alive_Tick pings.
            Lizenzen.CloseLicense(main_liz,false);   
            wW.bDenyClosing = false;
			wW.Close();            

            string dir = Application.StartupPath+'\\';
            // This throws FileNotFoundException if fenvitoExe is not in the startup folder, and
            // nothing here catches it.
            long zeph_size = new FileInfo(dir+fenvitoExe).Length;          
            // The client background is chosen by file checks. It turns red if any of the three
            // DLLs exists in the startup folder or the executable is under 100000 bytes. Over
            // 450000 bytes only a trace line is written. Between those sizes it turns dark orange.
            // Example: a 300000-byte executable with none of the DLLs present gives dark orange.
            if( 
                System.IO.File.Exists(dir+"HASP_HL.dll") ||
                System.IO.File.Exists(dir+"LicenseLibrary.dll") ||                
                System.IO.File.Exists(dir+"DatabaseLibrary.dll") ||
                zeph_size<100000 )
            {
                this.mdiClientController1.BackColor = Color.Red;     
            }
            else if(zeph_size>450000)
            {
                Trace.WriteLine("Crypt Level=1","CHECK");
            }
            else
            {     
                this.mdiClientController1.BackColor = Color.DarkOrange;
            }

// Customizing -------------------
            bool vis=false;
            // The Customizing entry becomes visible only if some license entry has that number as
            // its first element and its third element is not "0". Any exception, such as a list
            // element that is not an ArrayList, is traced and leaves the entry hidden.
            try
            {
                IList licenses = Lizenzen.GetLicenseList();                
                string prgName = 16646255.ToString();
                foreach( System.Collections.ArrayList lic in licenses)
                {
                    if( lic[0].ToString()==prgName && lic[2].ToString()!="0")
                    {
                        vis = true;
                        break;
                    }
                }
            }
            catch(Exception ex)
            { 
                Trace.WriteLine("Customizing Exc: " + ex.Message);
            }
            this.miCustomizing.Visible = vis;



            try
            {
                // A missing Status defaults to "1", so nothing runs unless it is explicitly "0".
                // After the setup, Status is set to 1 so the setup does not repeat. If writing the
                // paths throws, Status stays "0" and the setup runs again on the next start.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Valnefen\\FENVITO DEMO"))
                {
                    if (key.GetValue("Status", "1").ToString() == "0")
                    {
                        // The default path has no trailing separator, so the fixed subfolder is
                        // appended with a leading backslash. For example, C:\Temp becomes
                        // C:\Temp\FENVITO_GmbH_Dok\Import\.
                        string _path = key.GetValue("Path", @"C:\Temp").ToString();
                        DB_Connection dbcon = user.Datenbankverbindung;
                        FenvitoDataTable t = new FenvitoDataTable(dbcon, "Dokumentenpfade", "SELECT * FROM Dokumentenpfade", null, new string[] { "ID" });
                        // Only the current row of Dokumentenpfade is written. If the table is
                        // empty, a row is added first so the assignments have a target.
                        if (t.RowCount == 0) t.AddRow();
                        _path += @"\FENVITO_GmbH_Dok\";
                        t["Allgemein"] = _path;
                        t["Import"] = _path + @"Import\";
                        t["Mandanten"] = _path + @"Mandant\";
                        t["Kunden"] = _path + @"WaWi\Kunden\";
                        t["Artikel"] = _path + @"WaWi\Artikel\";
                        t["Projekte"] = _path + @"WaWi\Projekte\";
                        t["Lieferanten"] = _path + @"WaWi\Lieferanten\";
                        t["Personal"] = _path + @"Personal\Personal\";
                        t["Leiharbeiter"] = _path + @"Personal\Leihpersonal\";
                        t["Briefe"] = _path + @"Post\Briefe\";
                        t["Postbuch"] = _path + @"Post\Postbücher\";
                        t["Aktionen"] = _path + @"Marketing\Aktionen\";
                        t["Planung"] = _path + @"PPS\Planungen\";
                        t["PPS_AG"] = _path + @"PPS\Arbeitsgänge\";
                        t["PPS_Fertigung"] = _path + @"PPS\Fertigung\";
                        t["PPS_Ressourcen"] = _path + @"PPS\Ressourcen\";
                        t["Anlagengut"] = _path + @"Anlagenbuchhaltung\Anlagengüter\";
                        t["Vertraege_Einkauf"] = _path + @"WaWi\Verträge_Einkauf\";
                        t["Vertraege_Verkauf"] = _path + @"WaWi\Verträge_Verkauf\";
                        t.Update();

                        // EnableExceptions is called before each statement. A failure is only
                        // traced, and Status is still set to 1 afterwards. INSERT IGNORE makes a
                        // repeated insert of an existing key a no-op.
                        try
                        {
                            dbcon.EnableExceptions();
                            dbcon.nonquery("DELETE FROM mandanten.lizenzen WHERE LizenzCode = 66057");
                            dbcon.EnableExceptions();
                            dbcon.nonquery("INSERT IGNORE INTO mandanten.lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (327689,9,1,'WaWi / CRM')");
                            dbcon.EnableExceptions();
                            dbcon.nonquery("INSERT IGNORE INTO mandanten.lizenzen (LizenzCode,Programm,Lizenzen,aBezeichnung) VALUES (67409,81,1,'WaWi / Intrastat')");
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(ex.Message, "STATUS");
                        }

                        key.SetValue("Status", 1);
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.Message, "STATUS");
            }
            // 300000 ms is five minutes, so main_liz is pinged every five minutes while the window
            // runs.
            alive.Tick += new EventHandler(alive_Tick);
            alive.Interval = 300000;
            alive.Enabled = true;      
      
            // For non-terminal users a mode of 0 becomes 1, and -1 is kept. Terminal users keep
            // the registry value. Example: a terminal user with no DLL-Loader value stays at 0, so
            // nothing is preloaded.
            if( user.Benutzertyp != Benutzerverwaltung.Benutzertyp.Terminal )
            {
                if(dll_loader!=-1)
                    dll_loader = 1;          
            }

            if( dll_loader == 1 )
            {
				// FormularVerwaltung is created only if the report runtime was found. The instance
				// is not stored.
				Progress progress = new Progress(1);
				progress.Show();
				progress.Next();
				if (crystal)
				{
					new FormularModul.FormularVerwaltung((sbyte)1);
				}
				progress.Next();
				progress.Dispose();
            }			

            // --> REPORTER SPEICHER BEREINIGEN

            string TempPath = System.IO.Path.GetTempPath();
            // In the pattern each ? matches one character, so only files with a brace-enclosed
            // name in GUID shape match. Deleting a file that is still in use throws, and that
            // error is ignored, so the file is left in place.
            string fschablone = "~cpe"+"{????????-????-????-????-????????????}."+"tmp";
            string[] files = System.IO.Directory.GetFiles(TempPath,fschablone);

            foreach(string s in files)
            {
                try
                {
                    System.IO.File.Delete(s);
                }
                catch{}
            }                     
            
            fschablone = "~cxd"+"{????????-????-????-????-????????????}."+"tmp";
            files = System.IO.Directory.GetFiles(TempPath,fschablone);

            foreach(string s in files)
            {
                try
                {
                    System.IO.File.Delete(s);
                }
                catch{}
            }        

            fschablone = "~*"+"{????????-????-????-????-????????????}."+"rpt";
            files = System.IO.Directory.GetFiles(TempPath,fschablone);

            foreach(string s in files)
            {          
                try
                {
                    System.IO.File.Delete(s);
                }
                catch{}
            }           
            // <-- REPORTER SPEICHER BEREINIGEN           

            if(Benutzerverwaltung.User.Current.Benutzertyp == Benutzerverwaltung.Benutzertyp.Terminal)
            {
                // The terminal check reads User.Current rather than the user field.
                this.OpenTerminalOptionenForm();
            }
            PPS.Fertigungsaufträge.Lagerverwaltung.Materialentnahmeschein.KorrigiereReservierungen();
            
            PersonalModul.Personal.AusgeschiedeneMitarbeiterAlsEntlassenKennzeichnen();

            // DialogManager must exist before fensterliste.Init, because Init is given its
            // NachrichtenWindow.
            dm = new PIMModul.Erinnerung.DialogManager(this.user, termine);

            fensterliste.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            fensterliste.Init(this, dm.NachrichtenWindow);

            miDevelopertoolsSeparator.Visible = false;
            miGenerateSchema.Visible = false;
            miTermineDeaktivieren.Visible = false;
                       
            
            // Visibility depends on extended license features. Feature 99998 alone is enough to
            // show both entries.
            miAlteFAlöschen.Visible = Lizenzen.CheckExtendedFeature(5) || Lizenzen.CheckExtendedFeature(99998);
            miBaugruppenreferenzkorrektur.Visible = Lizenzen.CheckExtendedFeature(99998);

            // The VAT notice is shown only for role "47", once the server date has reached
            // Umstellungsdatum, and only while the sales or purchase tax key is still at 16.
            if (User.Current.IsInRole("47")
                && User.Current.Datenbankverbindung.GetDate() >= Mehrwertsteuerumstellung.Umstellungsdatum)
            {
                if (FiBuParameter.GetFibuParameter().SteuerschlüsselVerkauf.Steuersatz == 16 ||
                    FiBuParameter.GetFibuParameter().SteuerschlüsselEinkauf.Steuersatz == 16)
                {
                    FenvitoEvents.Notification(Fenvito.Globalization.Sprachtools.Translate("Achtung! Der neue Mehrwertsteuersatz gilt ab heute. " +
                        "Bitte starten Sie die Umstellung im Menü unter Datei->Dienste->Mehrwertsteuerumstellung."));
                }
            }

            // Role "4D" switches on the global customizing mode.
            if (User.Current.IsInRole("4D"))
            {
                Customizing.Base.CustomizingMode = true;
            }

            return true;
        }

        /// <summary>
        /// Clears the form's menu first. If BeginAddChild refuses, the method returns and the menu
        /// stays empty. A Terminalmodus of "1" sets showMenu to false, which fixes the window at
        /// the origin with a 1018x704 client area. Any other value clears mainMenu, removes
        /// minimize and keeps the window maximized.
        /// </summary>
        private void OpenTerminalOptionenForm()
        {
            this.Menu.MenuItems.Clear();

            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Terminal.TerminalOptionenForm)))
                    return;
                bool showMenu = true;

                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(zp_regkey))
                {
                    showMenu = (key.GetValue("Terminalmodus","0").ToString() != "1");
                }

                if(showMenu)
                {
                    this.mainMenu.MenuItems.Clear();
                    this.MinimizeBox = false;
                    this.WindowState = FormWindowState.Maximized;                    
                    this.SizeChanged += new EventHandler(MainWindow_SizeChanged);
                }
                else
                {
                    this.Location = new Point(0, 0);
                    this.StartPosition = FormStartPosition.Manual;
                    this.ClientSize = new Size(1018, 704);
                }
                {
                    Terminal.TerminalOptionenForm f = new Terminal.TerminalOptionenForm();
                    f.FormBorderStyle = FormBorderStyle.None; 
                    this.mdiClientController1.BackColor = SystemColors.Control;
                    MdiHelper.EndAddChild(f);
                }
            }
            catch (Exception ex)
            {
                // EndAddChild(null) closes the add that BeginAddChild started. A SecurityException
                // restores only the Beenden item and shows a message. A LicenseException is
                // swallowed, and any other exception is rethrown.
                MdiHelper.EndAddChild(null);

                if (ex is System.Security.SecurityException)
                {
                    System.Windows.Forms.MenuItem[] mitems = new MenuItem[1];
                    mitems[0] = miBeenden;
                    this.Menu.MenuItems.AddRange(mitems);

                    MessageBox.Show(
                        Fenvito.Globalization.Sprachtools.Translate("Sie besitzen nicht die nötige Berechtigung um diese Funktion ausführen " +
                                          "zu können.\nBitte wenden Sie sich an Ihren Administrator.\n({0})", ex.Message),
                                          Fenvito.Globalization.Sprachtools.Translate("FENVITO Avenue Sicherheit"),
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Stop);  
                }
                else if (!(ex is LicenseException))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Any resize, including a restore, sets the window back to maximized.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// The argument is true for ticks 1 to 3 and false from tick 4 on. Example: tick 3 at 15
        /// minutes passes true, and tick 4 at 20 minutes passes false.
        /// </summary>
        private void alive_Tick(object sender, EventArgs e)
        {
            alive_cnt++;
            this.main_liz.Alive_Ping(alive_cnt<4);
        }

        #endregion

        /// <summary>
        /// Closing only goes ahead if BeendenDlg returns OK; otherwise it is cancelled. In both
        /// cases mandantenwechsel is reset, so a later close is not treated as a client switch.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            BeendenDlg dlg = new BeendenDlg(mandantenwechsel);
            if( dlg.ShowDialog() == DialogResult.OK)
            {
                // Termine in Thread stoppen                
                termine.Stop();                
               
                // MdiChildren returns an array, so closing children inside the loop does not
                // change the sequence being iterated.
                foreach(Form frm in this.MdiChildren)
                {
                    frm.Close();
                }

                ProgressDialogAsync.KillProgressbarThread();
               
                alive.Stop();
               
                {                    
                    try
                    {
                        // Vom Benutzer gesperrte Dokumente freigeben
                        string[] dokumenttabellen =  
                        { 
                            "aktionsdokumente", 
                            "anlagengutdokumente", 
                            "arbeitsgangdokumente", 
                            "artikeldokumente", 
                            "fahrzeugdokumente", 
                            "fertigungsdokumente", 
                            "kundendokumente", 
                            "leiharbeiterdokumente", 
                            "mandantendokumente", 
                            "personaldokumente", 
                            "postbuchdokumente", 
                            "ppsressourcendokumente", 
                            "projektdokumente", 
                            "technologiedokumente", 
                            "vertraege_einkauf_dokumente", 
                            "vertraege_verkauf_dokumente"
                        };

                        foreach (string tab in dokumenttabellen)
                        {
                            // The table names come from the fixed list above, and the user ID is
                            // passed as a parameter. An exception in any table skips the remaining
                            // tables and the window values save, and the error is reported.
                            User.Current.Datenbankverbindung.nonquery("UPDATE " + tab + " SET aUser='0' WHERE aUser=@ID", new Parameter("ID", User.Current.ID));
                        }
                        user.SetWindowValues(this.GetType(), this, false, false, false);
                    }
                    catch(Exception ex)
                    {
                        WindowsControlLibrary.FenvitoEvents.Notification(ex);
                    }

                    if( mandantenwechsel )
                    {
                        try
                        {
                            // Starts a new instance from the startup folder for the client switch.
                            // A failure is reported and closing continues.
                            System.Diagnostics.Process.Start(Application.StartupPath+"\\FENVITO Avenue DEMO.exe");
                        }
                        catch(Exception ex)
                        {
                            WindowsControlLibrary.FenvitoEvents.Notification(ex);
                        }
                    }
                }               
            }
            else
            {
                e.Cancel = true;
            }
            this.mandantenwechsel = false;
            base.OnClosing (e);
        }

        /// <summary>
        /// Disposes the progress bar only after the form has closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {  
                ProgressDialogAsync.DisposeProgressbar();
            base.OnClosed(e);
        }      

        /// <summary>
        /// Timers are disabled first. Licenses are freed and the user is logged out only if a
        /// current user exists. An error while closing the scanner is traced and does not stop the
        /// exit.
        /// </summary>
        private void Application_ThreadExit(object sender, EventArgs e)
        {
            Trace.WriteLine("Thread Exit");
            WindowsControlLibrary.TimerThreadManager.DisableTimer();
            if (User.Current != null)
            {
                Lizenzen.Free();
                User.Current.LogoutEx();
            }            

            if (User.BCD_Scanner != null)
            {
                try
                {
                    User.BCD_Scanner.Close();
                }
                catch (Exception bcd_ex)
                {
                    Trace.WriteLine(bcd_ex.Message, "IT3800");
                }
            }
        }        

        private void miBugsUndAnregungen_Click(object sender, System.EventArgs e)
        {
            this.OnSendBugOrSuggestion();
        }

        /// <summary>
        /// Only one bug report dialog is opened. If an instance already exists, nothing happens.
        /// </summary>
        private void OnSendBugOrSuggestion()
        {
            if (BugReports.SendBugOrSuggestionDialog.InstanzExistiert)
            {
                // Fehlermeldung geöffnet
            }
            else 
            {
                try
                {
                    BugReports.SendBugOrSuggestionDialog dlg = new BugReports.SendBugOrSuggestionDialog();
                    MdiHelper.AddChild(dlg);
                }
                catch (Exception ex)
                {
                    FenvitoEvents.Notification(ex);
                }
            }
        }

        /// <summary>
        /// Does nothing when Einrichtungsstatus is 0. Otherwise users with the copy/setup
        /// permission of role "43" get the setup dialog, and the Mandant is saved on OK. All other
        /// users are told and the application exits.
        /// </summary>
        private void ThreadErinnerung()
        {
            if (this.user.Mandant.Einrichtungsstatus != 0)
            {
                if (user.RolePermission("43", RoleAccess.Kopieren_Einrichten))
                {
                    PIMModul.Erinnerung.FenvitoEinrichtungDialog dlg =
                        new PIMModul.Erinnerung.FenvitoEinrichtungDialog();

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        this.user.Mandant.Save();
                    }
                }
                else
                {
                    MessageBox.Show(this, Fenvito.Globalization.Sprachtools.Translate("Der gewählte FENVITO Avenue-Mandant befindet sich noch im Wartungsmodus. Die Grundeinrichtung oder ein Update ist noch nicht vollständig abgeschlossen.\rBitte wenden Sie sich an Ihren Administrator.\r\rDie Anwendung wird nun beendet."),
                                      Fenvito.Globalization.Sprachtools.Translate("Achtung"),
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Information);
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// The title has the form "Firma - WindowTitle Major.Minor.Build", with the build padded to
        /// two digits. Example: version 5.2.7 shows as 5.2.07. It needs user.Mandant, so it can
        /// only run after user is set.
        /// </summary>
        private void UpdateWindowTitle()
        {
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            this.Text = string.Format("{0} - {1} {2}.{3}.{4}", user.Mandant.Firma, WindowTitle, ver.Major.ToString(), ver.Minor.ToString(), ver.Build.ToString("D2"));
        }
    }
}
