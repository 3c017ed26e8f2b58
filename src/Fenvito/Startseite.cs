/*
 * Runs the login window. At construction it derives the client version and makes sure the
 * connection settings exist in the current user's registry, importing fenvito.reg if they do not.
 * It then fills the mandant list from a table and restores the last mandant and user names. If at
 * least one mandant exists, it checks whether the selected mandant asks for a newer version, which
 * may start the updater, and runs a pending batch file for this build. Choosing a mandant shows
 * its details and locks the inputs when it is blocked. OK or Enter builds a User in the static
 * field shared with TryLogin, retrying through a connection dialog on failure, then remembers the
 * mandant, recent users and password use; the nested RegUtils reads registry values and writes and
 * reads the .reg-style settings file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;

namespace Fenvito
{
	/// <summary>
	/// Zusammenfassung für Startseite.
	/// </summary>
	public class Startseite : Form
	{
        /// <summary>
        /// Database name used by auto-login to place the mandant table by its aDbName column when
        /// the remembered mandant name is not found; it is static, so it can be set without an
        /// instance.
        /// </summary>
        public static string PrefDatabase = "";
        /// <summary>
        /// Build-tagged suffix for the batch file name; for version 3.2.15 it is "3_02_15", so
        /// Batcher looks for Batch_3_02_15.zcd.
        /// </summary>
        private string batch_version = "";
        /// <summary>
        /// True shows the login form; false (auto-login) skips InitializeComponent, so no control
        /// exists and the constructor touches none of them.
        /// </summary>
        private bool bStdLogin = true;
	    private string version = "";
        /// <summary>
        /// Logged-in user, static so that TryLogin and buOK_Click share it; both loop only while it
        /// is null, so once it is set later calls reuse it without a new login.
        /// </summary>
        private static User user = null;

        /// <summary>
        /// Regular font for an open mandant; fntMand_Off strikes the name out when the selected
        /// mandant is blocked.
        /// </summary>
        private Font fntMand_On = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel );
        private Font fntMand_Off = new Font("Arial", 12F, FontStyle.Strikeout, GraphicsUnit.Pixel);
		/// <summary>
		/// Mandant table whose current row is what the combo box selection, UpdateCheck and
		/// buOK_Click read, so moving its cursor changes which mandant they use.
		/// </summary>
		private FenvitoDataTable zdtMandanten;
		/// <summary>
		/// Packed client version, Major*1000000 + Minor*10000 + Build*100 + Revision, compared with
		/// the packed mandant versions in UpdateCheck.
		/// </summary>
		private int iVersion;

        /// <summary>
        /// Base key under HKEY_CURRENT_USER; it ends in a backslash so subkey names such as
        /// "Mandant" or "Updater" are appended directly.
        /// </summary>
        static private string zp_keyname = @"Software\Valnefen\FENVITO DEMO\";


        private FenvitoLabel laDatum;
		private FenvitoLabel laBenutzer;
		private FenvitoLabel laPasswort;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private FenvitoTextBox tbUser;
		private System.Windows.Forms.TextBox tbPw;
		private System.Windows.Forms.TextBox tbAktuellesDatum;
		private System.Windows.Forms.ComboBox cobMandant;
		private System.Windows.Forms.PictureBox pictureBox1;
		private FenvitoLabel laMandant;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
        private FenvitoLabel fenvitoLabel1;
		private System.Windows.Forms.TextBox tbMandBeschr;
		private System.Windows.Forms.TextBox tbMandVers;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Runs once before the form is first used. A process waiting on the named event
        /// "FenvitoAvenue_Splash_&lt;pid&gt;" is released here, and Set needs Modify access. When no
        /// such event exists, OpenExisting throws and the exception is only traced, so a start with
        /// no waiting process goes on normally.
        /// </summary>
        static Startseite()
        {
            // Prelaunch durch Updater vom Splash-Screen lösen
            try
            {
                // Because the process id is part of the name, only an event created under this
                // exact process id is set.
                string waitEventName = "FenvitoAvenue_Splash_" + System.Diagnostics.Process.GetCurrentProcess().Id;
                System.Diagnostics.Trace.WriteLine(waitEventName, "ZpAv_Splash");
                System.Threading.EventWaitHandle wh = System.Threading.EventWaitHandle.OpenExisting(waitEventName, System.Security.AccessControl.EventWaitHandleRights.Modify);
                if (wh != null)
                {
                    wh.Set();
                    wh.Close();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message, "ZpAv_Splash");
            }
        }

        /// <summary>
        /// The five connection values are required. CreateSubKey creates a missing key, so a
        /// missing key reads as all empty. If any value is empty, fenvito.reg from the start folder
        /// is imported, and a missing file only produces a message.
        /// </summary>
        public void Regschlüssel()
        {
            bool KeyExists = false;
            using (Microsoft.Win32.RegistryKey WD_Key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(zp_keyname))
            {
                if (WD_Key != null)
                {
                    // All five values must be non-empty; a value stored as a number also passes,
                    // since ToString gives its digits.
                    KeyExists = WD_Key.GetValue("User", "").ToString() != "" &&
                        WD_Key.GetValue("Port", "").ToString() != "" &&
                        WD_Key.GetValue("Server", "").ToString() != "" &&
                        WD_Key.GetValue("Database", "").ToString() != "" &&
                        WD_Key.GetValue("Interface", "").ToString() != "";
                }
            }
            if (!KeyExists)
            {
                string dateipfad = System.IO.Path.Combine(Application.StartupPath, "fenvito.reg");
                // The import result is not checked here; ImportFile itself shows a message on a
                // missing file or a parse error.
                RegUtils.ImportFile(dateipfad);
            }
        }

        /// <summary>
        /// Only builds the controls; the version fields, the registry check and the mandant list
        /// are set up by the other constructor alone.
        /// </summary>
        public Startseite()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the section header line followed by the names, not the values, of the given
        /// entries that are non-empty under Software\Valnefen\Fenvito. A missing key yields the ""
        /// default and a missing value yields null, which Convert.ToString turns into "", so both
        /// are left out.
        /// </summary>
        private	ArrayList 	getRegistryeinträgeFenvito(ArrayList Schlüssel)
        {
            ArrayList result = new ArrayList();
            // The enum's ToString gives the name "HKEY_CURRENT_USER", so the first entry reads
            // like a .reg section header ending in \Fenvito].
            result.Add("[" + RegUtils.RegistryRootKeys.HKEY_CURRENT_USER.ToString() + @"\Software\Valnefen\Fenvito]");
            for (int i = 0; i < Schlüssel.Count; i++)
            {
                string val = Schlüssel[i].ToString();
                object defaultvalue = new object();
                defaultvalue = "";
                string value = Convert.ToString(RegUtils.ReadValue(RegUtils.RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Valnefen\Fenvito", val, defaultvalue));
                if (value != null && value != "")
                {
                    result.Add(val);
                }
            }
            return result;
        }

		/// <summary>
		/// Builds the form unless auto-login is requested, then sets the version fields, title and
		/// date text, and ensures the registry settings. It restores the remembered names and loads
		/// the mandants, and if any exist it runs UpdateCheck and Batcher. Both of those may end
		/// the process, so they run before the form is ever shown.
		/// </summary>
		public Startseite(bool bAutoLogin)
		{
            bStdLogin = !bAutoLogin;

            if (bStdLogin)
            {
                //
                // Windows Form-Designer erfordert diesen Aufruf.
                //
                InitializeComponent();
            }
			
            System.Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            this.version = string.Format("{0}.{1}",ver.Major, ver.Minor);
            this.batch_version = string.Format("{0}_{1:D2}_{2:D2}", ver.Major, ver.Minor, ver.Build);

			iVersion = ver.Major * 1000000 + ver.Minor * 10000 + ver.Build * 100 + ver.Revision;

			MainWindow.ClientVersion = iVersion;
            MainWindow.ClientVersionString = string.Format("{0}.{1}.{2:D2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision);

            if (bStdLogin)
            {
                this.Text = Globalization.Sprachtools.Translate("Login (Version " + version + ")");
                tbAktuellesDatum.Text = Globalization.Sprachtools.Translate("{0}, {1}", DateTime.Now.ToLongDateString(), DateTime.Now.ToShortTimeString());
            }
		
            // Registry-Dateneinträge prüfen/neu einlesen falls erforderlich
            Regschlüssel();

            // und steige in die Mandantenanmeldung ein

            Microsoft.Win32.RegistryKey RK_Mand = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(zp_keyname + "Mandant");

            if (bStdLogin)
            {
                // Last user name, or "user" when none is stored.
                tbUser.Text = RK_Mand.GetValue("User","user").ToString();
                // Up to three recent user names feed autocompletion, and empty slots are skipped;
                // if adding fails, autocompletion is switched off instead of failing the
                // constructor.
                try
                {
                    string UserName = RK_Mand.GetValue("User1", "").ToString();
                    if (UserName != "") tbUser.AutoCompleteCustomSource.Add(UserName);
                    UserName = RK_Mand.GetValue("User2", "").ToString();
                    if (UserName != "") tbUser.AutoCompleteCustomSource.Add(UserName);
                    UserName = RK_Mand.GetValue("User3", "").ToString();
                    if (UserName != "") tbUser.AutoCompleteCustomSource.Add(UserName);
                }
                catch
                {
                    tbUser.AutoCompleteMode = AutoCompleteMode.None;
                }
                tbPw.Text = "";
            }

            // A null or empty result leaves the combo box empty and disables OK, and UpdateCheck
            // and Batcher then do not run.
            zdtMandanten = Mandanten.MandantList.Generate(true, "");
            if (zdtMandanten != null && zdtMandanten.RowCount != 0)
            {
                if (bStdLogin)
                {
                    // Items are added in table order, so a combo index equals a table row index,
                    // which SelectedIndexChanged and the Cursor assignment below rely on.
                    zdtMandanten.First();
                    while (!zdtMandanten.EOF)
                    {
                        cobMandant.Items.Add(zdtMandanten.GetString("aName"));
                        zdtMandanten.Next();
                    }

                    // Locate moves the table cursor to the remembered mandant; setting
                    // SelectedIndex then raises SelectedIndexChanged, which moves to the same row
                    // and fills the details.
                    if (zdtMandanten.Locate("aName", RK_Mand.GetValue("Mandant", "").ToString()))
                    {
                        cobMandant.SelectedIndex = zdtMandanten.Cursor;
                    }
                    else
                    {
                        // The remembered name was not found or none is stored, so the first
                        // mandant is selected.
                        cobMandant.SelectedIndex = 0;
                    }
                }
                else
                {
                    // Auto-login has no combo box, so the cursor is placed by the remembered
                    // mandant name first and then by PrefDatabase as the database name.
                    if (!zdtMandanten.Locate("aName", RK_Mand.GetValue("Mandant", "").ToString()))
                    {
                        zdtMandanten.Locate("aDbName", PrefDatabase);
                    }
                }

				// Works on the row just selected. False means only a newer mandant version
				// triggers a prompt, and that prompt may end the process.
				UpdateCheck(false);
                // Runs the pending batch file for this build, if one is present.
                Batcher();
            }
            else
            {
                if (bStdLogin) buOK.Enabled = false;
            }

            if (bStdLogin)
            {
                // A stored Password flag other than 0, written by buOK_Click after a login that
                // used a password, puts the focus in the password box.
                if (RK_Mand.GetValue("Password", "0").ToString() != "0") tbPw.Select();
            }

            RK_Mand.Close();
        }


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Startseite));
			this.laDatum = new FenvitoLabel();
			this.laBenutzer = new FenvitoLabel();
			this.laPasswort = new FenvitoLabel();
			this.laMandant = new FenvitoLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.tbUser = new WindowsControlLibrary.FenvitoTextBox();
			this.tbPw = new System.Windows.Forms.TextBox();
			this.cobMandant = new System.Windows.Forms.ComboBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.tbAktuellesDatum = new System.Windows.Forms.TextBox();
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbMandBeschr = new System.Windows.Forms.TextBox();
			this.tbMandVers = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.SuspendLayout();
			// 
			// laDatum
			// 
			this.laDatum.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.laDatum.Location = new System.Drawing.Point(67, 192);
			this.laDatum.Name = "laDatum";
			this.laDatum.Size = new System.Drawing.Size(45, 21);
			this.laDatum.TabIndex = 0;
			this.laDatum.Text = "Datum";
			this.laDatum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laBenutzer
			// 
			this.laBenutzer.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.laBenutzer.Location = new System.Drawing.Point(54, 275);
			this.laBenutzer.Name = "laBenutzer";
			this.laBenutzer.Size = new System.Drawing.Size(58, 21);
			this.laBenutzer.TabIndex = 7;
			this.laBenutzer.Text = "Benutzer";
			this.laBenutzer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laPasswort
			// 
			this.laPasswort.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.laPasswort.Location = new System.Drawing.Point(45, 302);
			this.laPasswort.Name = "laPasswort";
			this.laPasswort.Size = new System.Drawing.Size(67, 21);
			this.laPasswort.TabIndex = 9;
			this.laPasswort.Text = "Kennwort";
			this.laPasswort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// laMandant
			// 
			this.laMandant.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.laMandant.Location = new System.Drawing.Point(54, 219);
			this.laMandant.Name = "laMandant";
			this.laMandant.Size = new System.Drawing.Size(58, 23);
			this.laMandant.TabIndex = 2;
			this.laMandant.Text = "Mandant";
			this.laMandant.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.buOK.Location = new System.Drawing.Point(118, 336);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 11;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(220, 336);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 12;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// tbUser
			// 
			this.tbUser.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.tbUser.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.tbUser.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
			this.tbUser.Location = new System.Drawing.Point(118, 275);
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size(266, 21);
			this.tbUser.TabIndex = 8;
			// 
			// tbPw
			// 
			this.tbPw.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.tbPw.Location = new System.Drawing.Point(118, 302);
			this.tbPw.Name = "tbPw";
			this.tbPw.PasswordChar = '*';
			this.tbPw.Size = new System.Drawing.Size(266, 21);
			this.tbPw.TabIndex = 10;
			this.tbPw.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPw_KeyDown);
			// 
			// cobMandant
			// 
			this.cobMandant.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.cobMandant.BackColor = System.Drawing.SystemColors.Window;
			this.cobMandant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobMandant.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobMandant.Location = new System.Drawing.Point(118, 219);
			this.cobMandant.Name = "cobMandant";
			this.cobMandant.Size = new System.Drawing.Size(192, 23);
			this.cobMandant.TabIndex = 3;
			this.cobMandant.SelectedIndexChanged += new System.EventHandler(this.cobMandant_SelectedIndexChanged);
			this.cobMandant.DropDown += new System.EventHandler(this.cobMandant_DropDown);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(2, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(432, 170);
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 374);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1,
																						  this.statusBarPanel2});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(436, 22);
			this.statusBar1.SizingGrip = false;
			this.statusBar1.TabIndex = 13;
			this.statusBar1.Text = "statusBar1";
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.statusBarPanel1.Name = "statusBarPanel1";
			this.statusBarPanel1.Width = 213;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.statusBarPanel2.Name = "statusBarPanel2";
			this.statusBarPanel2.Width = 223;
			// 
			// tbAktuellesDatum
			// 
			this.tbAktuellesDatum.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.tbAktuellesDatum.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(246)), ((System.Byte)(229)));
			this.tbAktuellesDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAktuellesDatum.Location = new System.Drawing.Point(118, 192);
			this.tbAktuellesDatum.Name = "tbAktuellesDatum";
			this.tbAktuellesDatum.ReadOnly = true;
			this.tbAktuellesDatum.Size = new System.Drawing.Size(266, 21);
			this.tbAktuellesDatum.TabIndex = 1;
			this.tbAktuellesDatum.TabStop = false;
			this.tbAktuellesDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.fenvitoLabel1.Location = new System.Drawing.Point(32, 248);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(80, 21);
			this.fenvitoLabel1.TabIndex = 5;
			this.fenvitoLabel1.Text = "Bezeichnung";
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbMandBeschr
			// 
			this.tbMandBeschr.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.tbMandBeschr.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(246)), ((System.Byte)(229)));
			this.tbMandBeschr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandBeschr.Location = new System.Drawing.Point(118, 248);
			this.tbMandBeschr.Name = "tbMandBeschr";
			this.tbMandBeschr.ReadOnly = true;
			this.tbMandBeschr.Size = new System.Drawing.Size(266, 21);
			this.tbMandBeschr.TabIndex = 6;
			this.tbMandBeschr.TabStop = false;
			// 
			// tbMandVers
			// 
			this.tbMandVers.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				);
			this.tbMandVers.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(246)), ((System.Byte)(229)));
			this.tbMandVers.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMandVers.Location = new System.Drawing.Point(316, 219);
			this.tbMandVers.Multiline = true;
			this.tbMandVers.Name = "tbMandVers";
			this.tbMandVers.ReadOnly = true;
			this.tbMandVers.Size = new System.Drawing.Size(68, 23);
			this.tbMandVers.TabIndex = 4;
			this.tbMandVers.TabStop = false;
			this.tbMandVers.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Startseite
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(436, 396);
			this.Controls.Add(this.tbMandVers);
			this.Controls.Add(this.tbMandBeschr);
			this.Controls.Add(this.fenvitoLabel1);
			this.Controls.Add(this.tbAktuellesDatum);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.tbUser);
			this.Controls.Add(this.tbPw);
			this.Controls.Add(this.cobMandant);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.laMandant);
			this.Controls.Add(this.laPasswort);
			this.Controls.Add(this.laBenutzer);
			this.Controls.Add(this.laDatum);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Startseite";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Anmeldung";
			this.Load += new System.EventHandler(this.Startseite_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Returns the static user shared by all instances and by TryLogin, so it is null until a
		/// login succeeds.
		/// </summary>
		public User User
		{
			get
			{
				return user;
			}
		}

        /// <summary>
        /// Logs in without the form by constructing a User until one succeeds. On each failure it
        /// shows ConnectionErrorDialog with the values tried, exits the process on Cancel, and
        /// retries with the values entered there. If user is already set, it returns that user at
        /// once without using the arguments.
        /// </summary>
        public static User TryLogin(string login, string password, string host, uint port, string iface, string mandant)
        {
            while (user == null)
            {
                try
                {
                    user = new User(mandant, host, port, iface, login, password);
                }
                catch (Exception ex)
                {
                    // Gibt es ein Benutzer-Objekt ohne gültige Datenbankverbindung?
                    try
                    {
                        // Closes any connection still held by User.Current before retrying; errors
                        // while closing are ignored.
                        if (User.Current != null && User.Current.Datenbankverbindung != null)
                        {
                            User.Current.Datenbankverbindung.Close();
                        }
                    }
                    catch { }

                    ConnectionErrorDialog cod = new ConnectionErrorDialog(ex, "zur Mandanten-Datenbank", host, port, login, password, mandant);
                    if (cod.ShowDialog() == DialogResult.Cancel)
                    {
                        Environment.Exit(0);
                    }

                    host = cod.Server;
                    try
                    {
                        // An unparsable port falls back to 8306, unlike buOK_Click, which keeps
                        // the previous port.
                        port = Convert.ToUInt32(cod.Port);
                    }
                    catch
                    {
                        port = 8306;
                    }
                    login = cod.Login;
                    password = cod.Password;
                    mandant = cod.Database;
                }
            }
            return user;
        }

        private static string MandVersValidate(string neueVers, out int iNeueVers)
		{
			string[] x = neueVers.Split('.');
			if (x.Length > 2)
			{
				try
				{
					int maj = Convert.ToInt32(x[0]);
					int min = Convert.ToInt32(x[1]);
					int bui = Convert.ToInt32(x[2]);
					
					iNeueVers = maj * 1000000 + min * 10000 + bui * 100;

					int rev;
					if (x.Length > 3)
					{
						rev = Convert.ToInt32(x[3]);
					}
					else
					{
						rev = 1;
					}
					iNeueVers = iNeueVers + rev;
					return string.Format("{0}.{1}.{2:D2}.{3}", maj, min, bui, rev);
				}
				catch 
				{
                }
			}
            // Reached on too few parts or after a parse failure; a partial value assigned before
            // the failure is overwritten with 0 here.
            iNeueVers = 0;
            return "";
		}

        /// <summary>
        /// Compares the current mandant row's versions with iVersion and offers to start the
        /// updater. Ignore forces the prompt whatever the versions are, as buOK_Click does after a
        /// wrong-version login. A newer client version gives a mandatory Yes/No dialog, where No
        /// returns to the login; otherwise a Yes/No/Cancel dialog appears, where Cancel exits. Yes
        /// starts FenvitoUpdate.exe and exits, and nothing happens at all when Updater\Aktiv is 0.
        /// </summary>
        private void UpdateCheck(bool Ignore)
        {
            string regUpdate = "1";
            using ( Microsoft.Win32.RegistryKey RK_Update = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(zp_keyname + "Updater"))
            {
                regUpdate = RK_Update.GetValue("Aktiv", "").ToString().Trim();
                // && binds before ||, so any value other than "0" or "1", including empty, is
                // reset to 1 and stored as a DWORD; checking stays on unless the value is exactly
                // 0.
                if (regUpdate == "" || regUpdate != "0" && regUpdate != "1")
                {
                    regUpdate = "1";
                    RK_Update.SetValue("Aktiv", 1);
                }
            }

            if (regUpdate != "1") return;
            // A missing or invalid version gives 0, which never exceeds iVersion, so there is no
            // prompt unless Ignore is set.
            string neueVers = zdtMandanten.GetString("aFenvitoVersion");
            int neueFenvitoVers;
            neueVers = MandVersValidate(neueVers, out neueFenvitoVers);
            
            string neueClVers = zdtMandanten.GetString("aClientVersion");
            int neueClientVers;
            neueClVers = MandVersValidate(neueClVers, out neueClientVers);
            System.Diagnostics.Trace.WriteLine("### " + neueFenvitoVers + " " + neueClientVers  + " " +  iVersion, "START");
            System.Diagnostics.Trace.WriteLine("### " + neueVers + " " + neueClVers + " " + MainWindow.ClientVersion, "START");
            // With iVersion 3021504, mandant version "3.2.16" gives 3021601 and counts as newer. A
            // client version of "3.2.10" (3021001, not newer) then leads to the optional dialog,
            // and "3.3.0" (3030001) to the mandatory one.
            if (neueFenvitoVers > iVersion || Ignore)
            {
                DialogResult result;
                // Evaluated as (neueClientVers != 0 && neueClientVers > iVersion) || Ignore.
                if (neueClientVers != 0 && neueClientVers > iVersion || Ignore)
                {
                    result = MessageBox.Show(Globalization.Sprachtools.Translate("Es ist eine neue FENVITO-Version ({0}) verfügbar.\rUm mit dem Mandant '{1}' weiter arbeiten zu können,\rmüssen Sie ihre Version aktualisieren.\r\rSoll die Anwendung automatisch aktualisiert werden?\r\r(Mit 'Nein' zum Anmeldefenster wechseln.)", neueVers, zdtMandanten.GetString("aName")),
                                             Globalization.Sprachtools.Translate("Neue Version verfügbar"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.No) return;
                }
                else
                {
                    result = MessageBox.Show(Globalization.Sprachtools.Translate("Es ist eine neue FENVITO-Version ({0}) verfügbar.\r\nUm Probleme zu vermeiden sollten Sie ihre Version aktualisieren.\r\n\r\nSoll die Anwendung automatisch aktualisiert werden ?\r\n( 'Abbrechen' beendet das Programm )", neueVers),
                                             Globalization.Sprachtools.Translate("Neue Version verfügbar"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation );
                    if (result == DialogResult.Cancel)
                    {
                        Environment.Exit(0);
                    }
                }

                // Reached only with Yes; No in the optional dialog falls through and returns to
                // the login.
                if (result == DialogResult.Yes)
                {
                    // die Updateapplikation wird gestartet
                    try
                    {
                        // The mandant's update path wins. An empty one falls back to Updater\Pfad
                        // in the registry, and an empty result adds no path argument.
                        string Path = zdtMandanten.GetString("aUpdatePfad").Trim();
                        if (Path == null || Path == "")
                        {
                            using (Microsoft.Win32.RegistryKey RK_Update = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(zp_keyname + "Updater" ))
                            Path = RK_Update.GetValue("Pfad","").ToString();
                        }
                        
                        // Builds the updater arguments in this order: the quoted "FENVITO-Avenue
                        // <version>", the quoted path if any, then all of this program's arguments
                        // starting with "-" joined into one quoted argument. For example, a start
                        // with "-x -y" ends the line with "-x -y". If there are arguments but none
                        // starts with "-", an empty quoted argument is passed.
                        string parms = "\"FENVITO-Avenue " + neueVers + "\"";
                        if (Path != null && Path != "")
                        {
                            parms = parms + " \"" + Path + "\"";
                        }

                        // Element 0 is the program path, so a length above 1 means at least one
                        // real argument.
                        string[] args = Environment.GetCommandLineArgs();

                        if (args.Length > 1)
                        {
                            parms += " \"";
                            foreach (string arg in args)
                            {
                                if (arg.StartsWith("-"))
                                {
                                    parms = parms + arg + " ";
                                }
                            }
                            parms = parms.TrimEnd();
                            parms += "\"";
                        }
                        // ExitThread ends this thread's message loop before the updater starts,
                        // and Environment.Exit below then ends the process.
                        Application.ExitThread();
                        System.Diagnostics.Trace.WriteLine(parms, ">>> Update");
                        // With shell execution, the ProcessStartInfo default here, the relative
                        // path ".\FenvitoUpdate.exe" is resolved against the working directory. The
                        // updater must therefore sit in the Updater folder under the start path.
                        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(@".\FenvitoUpdate.exe", parms);
                        psi.WorkingDirectory = System.Windows.Forms.Application.StartupPath + @"\Updater";
                        psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                        System.Diagnostics.Process.Start(psi);
                        Environment.Exit(0);
                    }
                    catch ( Exception ex)
                    {
                        // Any failure while building or starting the updater is reported, and the
                        // process still exits.
                        MessageBox.Show( Globalization.Sprachtools.Translate("Es ist ein Fehler während der Aktualisierung aufgetreten.\r\nBitte wenden Sie sich an ihren Systemadministrator.\r\n\r\n({0})", ex.Message), Globalization.Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }
                }
            }
        }

        /// <summary>
        /// Runs a one-off batch file for this build. Batch_&lt;batch_version&gt;.zcd in the start
        /// folder is renamed to .cmd, started there, waited on for up to 10 seconds and deleted, so
        /// it runs once. Stufe records the last step reached (1 found, 2 attributes cleared, 3
        /// renamed, 4 started, 5 waited) for the error message. Without the archive nothing
        /// happens.
        /// </summary>
        private void Batcher()
        {
            string batchArchive = Application.StartupPath + @"\Batch_" + batch_version;
            string batchFile = batchArchive;
            int Stufe = 0;
            try
            {
                batchArchive = batchArchive + ".zcd";
                batchFile = batchFile + ".cmd";
                System.Diagnostics.Trace.WriteLine(batchArchive);
                // A leftover .cmd is removed first because File.Move throws when the target
                // already exists; errors in this removal are ignored.
                if (System.IO.File.Exists(batchFile))
                {
                    try
                    {
                        System.IO.File.SetAttributes(batchFile, System.IO.FileAttributes.Normal);
                        System.IO.File.Delete(batchFile);
                    }
                    catch {}
                }

                if (System.IO.File.Exists(batchArchive))
                {
                    Stufe = 1;
                    // falls die Attribute auf r/o stehen
                    System.IO.File.SetAttributes(batchArchive, System.IO.FileAttributes.Normal);
                    Stufe = 2;
                    System.IO.File.Move(batchArchive, batchFile);
                    Stufe = 3;

                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo( batchFile, "");
                    psi.WorkingDirectory = Application.StartupPath;
                    psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                    System.Diagnostics.Process proz = System.Diagnostics.Process.Start(psi);
                    Stufe = 4;
                    // The wait ends after 10 seconds even if the batch is still running, and the
                    // delete follows anyway.
                    proz.WaitForExit(10000);
                    Stufe = 5;
                    System.IO.File.Delete(batchFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Globalization.Sprachtools.Translate("Es ist während der Aktualisierung ein Fehler (Stufe: {0}) aufgetreten.\r\nBitte wenden Sie sich ggf. an ihren Systemadministrator.\r\n\r\n({1})", Stufe, ex.Message), Globalization.Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
		
		/// <summary>
		/// Moves the table to the chosen row (combo index equals row index) and shows its version,
		/// description, database name and host. When MoveTo returns false, the fields are cleared
		/// instead.
		/// </summary>
		private void cobMandant_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (zdtMandanten.MoveTo(cobMandant.SelectedIndex))
			{
				tbMandVers.Text = zdtMandanten.GetString("aFenvitoVersion");
				tbMandBeschr.Text = zdtMandanten.GetString("aBeschreibung");
				statusBar1.Panels[0].Text = zdtMandanten.GetString("aDbName");
                string iface = zdtMandanten.GetString("eInterface").ToUpper();
                int port = zdtMandanten.GetInt32("Port");
                string hostport;
                // The port is omitted when it is 0, or when it is 3306 with an interface
                // containing MYSQL or 5432 with one containing POSTGRE. For example, host "db1"
                // with port 3307 shows " db1:3307".
                if ( port == 0 || (port == 3306 && iface.IndexOf("MYSQL") != -1) || (port == 5432 && iface.IndexOf("POSTGRE") != -1))
			    {
                    hostport = zdtMandanten.GetString("aHostname_IP");
                }
                else
                {
                    hostport = zdtMandanten.GetString("aHostname_IP") + ':' + port;
                }
                statusBar1.Panels[1].Text = ' ' + hostport;

                // A non-zero bSperre blocks the mandant, disabling the inputs and OK and striking
                // the name out. Zero re-enables them, since an earlier selection may have disabled
                // them.
                if (zdtMandanten.GetByte("bSperre") == 0)
				{
					tbUser.Enabled = true;
					tbPw.Enabled = true;
					buOK.Enabled = true;
					cobMandant.Font = fntMand_On;
				}
				else
				{
					tbUser.Enabled = false;
					tbPw.Enabled = false;
					buOK.Enabled = false;
					cobMandant.Font = fntMand_Off;
				}
			}
			else
			{
				tbMandVers.Text = "";
				tbMandBeschr.Text = "";
				statusBar1.Panels[0].Text = "";
				statusBar1.Panels[1].Text = "";
			}
		}

		/// <summary>
		/// The open list uses the regular font; the struck-out font returns only when a later
		/// selection change lands on a blocked mandant.
		/// </summary>
		private void cobMandant_DropDown(object sender, EventArgs e)
		{
			cobMandant.Font = fntMand_On;
		}

		/// <summary>
		/// Focus starts in the password field.
		/// </summary>
		private void Startseite_Load(object sender, EventArgs e)
		{
			this.ActiveControl = tbPw;
		}

		/// <summary>
		/// Logs in with the selected mandant's connection data and the typed user and password,
		/// then stores what to remember and closes with DialogResult OK. The Enabled check guards
		/// direct calls such as the one from tbPw_KeyDown. The loop ends only when user is set;
		/// every failure path returns, exits the process, or retries with values from
		/// ConnectionErrorDialog.
		/// </summary>
		private void buOK_Click(object sender, EventArgs e)
		{
			if (!buOK.Enabled) 	return;
            if (bStdLogin)
            {
                this.Cursor = Cursors.WaitCursor;

                
                string hostMandName = zdtMandanten.GetString("aName");
                string hostDatabase = zdtMandanten.GetString("aDbName");
                string hostServer = zdtMandanten.GetString("aHostname_IP");
                uint hostPort = (uint)zdtMandanten.GetInt32("Port");
                string iface = zdtMandanten.GetString("eInterface");
                string login = tbUser.Text;
                string password = tbPw.Text;

                // testDefault says whether the mandant and user are saved as defaults;
                // errorOccurred marks that the connection data came from ConnectionErrorDialog.
                bool testDefault = true;
                bool errorOccurred = false;

                Microsoft.Win32.RegistryKey RK_Mand = null;

                // Skipped entirely when user was already set by an earlier login or by TryLogin.
                while (user == null)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        user = new User(hostDatabase, hostServer, hostPort, iface, login, password);
                    }
                    catch (FenvitoWrongVersionException)
                    {
                        this.Cursor = Cursors.Default;
                        // On a wrong version, Cancel exits and Yes saves the mandant and user and
                        // then forces the update prompt. No returns to the form with user still
                        // null.
                        DialogResult result = MessageBox.Show(this, Globalization.Sprachtools.Translate("Möchten sie ihre FENVITO Avenue Version aktualisieren?"),
                            Globalization.Sprachtools.Translate(" Falsche FENVITO Avenue Version"), MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        switch (result)
                        {
                            case DialogResult.Cancel:
                                Environment.Exit(0);
                                return;
                            case DialogResult.Yes:
                                try
                                {
                                    RK_Mand = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(zp_keyname + "Mandant");
                                    StoreMandantName(hostMandName, tbUser.Text, RK_Mand);
                                    RK_Mand.Close();
                                }
                                catch
                                {
                                }
                                // Ignore=true shows the mandatory-update dialog; if No is chosen
                                // there, this method returns and the form stays open.
                                UpdateCheck(true);
                                return;
                            default:
                                return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Gibt es ein Benutzer-Objekt ohne gültige Datenbankverbindung?
                        try
                        {
                            if (User.Current != null && User.Current.Datenbankverbindung != null)
                            {
                                User.Current.Datenbankverbindung.Close();
                            }
                        }
                        catch
                        {
                        }

                        this.Cursor = Cursors.Default;

                        string ErrorText = null;
                        // Only exceptions whose HelpLink is "#1000" show their own message; all
                        // others get the generic wrong-name-or-password text.
                        if (ex.HelpLink != null && ex.HelpLink == "#1000")
                        {
                            ErrorText = ex.Message;
                        }
                        if (ErrorText == null)
                        {
                            ErrorText = Globalization.Sprachtools.Translate("Die Anmeldung ist fehlgeschlagen." + '\r' + "Bitte überprüfen sie ihren Benutzernamen und ihr Paßwort.");
                        }
                        ErrorText = ErrorText + "\r\r" + Globalization.Sprachtools.Translate("Abbrechen    = Programmende\r\nWiederholen = Zurück zum Startfenster\r\nIgnorieren    = Alternatives Loginfenster");
                        // Retry is the default button. Abort exits, Retry returns to the form with
                        // focus on the password, and Ignore hides the form and opens
                        // ConnectionErrorDialog.
                        DialogResult result = MessageBox.Show(this, ErrorText, Globalization.Sprachtools.Translate(" Fehler bei der Anmeldung"),
                            MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2);
                        switch (result)
                        {
                            case DialogResult.Abort:
                                Environment.Exit(0);
                                return;
                            case DialogResult.Retry:
                                this.Show();
                                tbPw.Select();
                                return;
                            default:
                                this.Hide();
                                ConnectionErrorDialog cod = new ConnectionErrorDialog(ex, "zur Mandanten-Datenbank", hostServer, hostPort, login, password, hostDatabase);
                                if (cod.ShowDialog() == DialogResult.Cancel)
                                {
                                    Environment.Exit(0);
                                }

                                hostServer = cod.Server;
                                uint parsedPort;
                                // An unparsable port keeps the previous value.
                                if (uint.TryParse(cod.Port, out parsedPort)) hostPort = parsedPort;
                                login = cod.Login;
                                password = cod.Password;
                                hostDatabase = cod.Database;

                                // Values entered by hand are saved as defaults only if they match
                                // a known mandant, which is checked after the loop.
                                testDefault = false;
                                errorOccurred = true;
                                break;
                        }
                    }
                }
                // Looks for a mandant row with the same database, host and port. If one is found,
                // its name is remembered; otherwise the stored mandant and user names stay
                // unchanged.
                if (errorOccurred)
                {
                    zdtMandanten.First();
                    while (!zdtMandanten.EOF)
                    {
                        if (zdtMandanten.GetString("aDbName") == hostDatabase && zdtMandanten.GetString("aHostname_IP") == hostServer && zdtMandanten.GetInt32("Port") == (int)hostPort)
                        {
                            hostMandName = zdtMandanten.GetString("aName");
                            testDefault = true;
                            break;
                        }
                        zdtMandanten.Next();
                    }
                }

                RK_Mand = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(zp_keyname + "Mandant");

                if (testDefault)
                {
                    StoreMandantName(hostMandName, login, RK_Mand);
                }
                try
                {
                    // letzten Login-Benutzernamen merken
                    AutoCompleteStringCollection dicUsers = tbUser.AutoCompleteCustomSource;
                    ArrayList arrList = new ArrayList();
                    // Keeps up to three names, newest first. With [b, a, c] and login a the result
                    // is a, b, c; with login d it is d, b, a, and c drops out. Registry write
                    // failures are ignored.
                    if (dicUsers.Count > 0) arrList.Add(dicUsers[0]);
                    if (dicUsers.Count > 1) arrList.Add(dicUsers[1]);
                    if (dicUsers.Count > 2) arrList.Add(dicUsers[2]);
                    if (arrList.Contains(login)) arrList.Remove(login);
                    arrList.Insert(0, login);
                    RK_Mand.SetValue("User1", arrList.Count > 0 ? arrList[0] : "");
                    RK_Mand.SetValue("User2", arrList.Count > 1 ? arrList[1] : "");
                    RK_Mand.SetValue("User3", arrList.Count > 2 ? arrList[2] : "");
                }
                catch { }
                
                // ob ein Passwort benutzt wird
                try
                {
                    // Stored as a DWORD of 1 or 0, which the constructor reads to decide whether
                    // to focus the password field.
                    RK_Mand.SetValue("Password", password != "" ? 1 : 0);
                }
                catch
                { }
        
                RK_Mand.Close();
        
                // falls admin-Anmeldung
                if ((login == "boss" || login == "admin"))
                {
                    // Logins named "boss" or "admin" write the current connection settings to
                    // fenvito.reg. Regschlüssel imports that file on a machine whose settings are
                    // incomplete.
                    string dateipfad = System.IO.Path.Combine(Application.StartupPath, "fenvito.reg");
                    RegUtils.ExportFenvitoFile(dateipfad);
                }
        
                this.Cursor = Cursors.Default;
            }
			// DialogResult OK tells a ShowDialog caller that the login finished; buAbbrechen
			// closes with Cancel instead.
			DialogResult = DialogResult.OK;
			Close();
		}

        /// <summary>
        /// Writes the mandant name and the user name only when they differ from what is stored.
        /// Write failures are ignored, so remembering defaults never stops a login.
        /// </summary>
        private void StoreMandantName(string MandName, string UserName, Microsoft.Win32.RegistryKey RK_Mand)
        {
            if (MandName != RK_Mand.GetValue("Mandant", "").ToString())
            {
                try
                {
                    RK_Mand.SetValue("Mandant", MandName);
                }
                catch
                {
                }
            }
            if (UserName != RK_Mand.GetValue("User", "").ToString())
            {
                try
                {
                    RK_Mand.SetValue("User", UserName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Enter in the password field acts like OK, but only while OK is enabled, so a blocked
        /// mandant cannot be logged into from the keyboard.
        /// </summary>
        private void tbPw_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && buOK.Enabled )
            {
                buOK_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Zusammenfassende Beschreibung für RegUtils.
        /// </summary>
        public class RegUtils
        {
            /// <summary>
            /// Names the registry roots; the names match .reg section prefixes, so ToString can
            /// build header lines.
            /// </summary>
            public enum RegistryRootKeys
            {
                /// <summary>
                /// RegistryKey HKEY_CLASSES_ROOT
                /// </summary>
                HKEY_CLASSES_ROOT,
                /// <summary>
                /// RegistryKey HKEY_CURRENT_CONFIG
                /// </summary>
                HKEY_CURRENT_CONFIG,
                /// <summary>
                /// RegistryKey HKEY_CURRENT_USER
                /// </summary>
                HKEY_CURRENT_USER,
                /// <summary>
                /// RegistryKey HKEY_DYN_DATA
                /// </summary>
                HKEY_DYN_DATA,
                /// <summary>
                /// RegistryKey HKEY_LOCAL_MACHINE
                /// </summary>
                HKEY_LOCAL_MACHINE,
                /// <summary>
                /// RegistryKey HKEY_PERFORMANCE_DATA
                /// </summary>
                HKEY_PERFORMANCE_DATA,
                /// <summary>
                /// RegistryKey HKEY_USERS
                /// </summary>
                HKEY_USERS
            }

            /// <summary>
            /// Maps the enum value to the matching Registry root; a value outside the enum gives
            /// null.
            /// </summary>
            private static RegistryKey GetRegistryRootKey(RegistryRootKeys rootKey)
            {
                RegistryKey result = null;
                switch (rootKey)
                {
                    case RegistryRootKeys.HKEY_CLASSES_ROOT:
                        result = Microsoft.Win32.Registry.ClassesRoot;
                        break;
                    case RegistryRootKeys.HKEY_CURRENT_CONFIG:
                        result = Microsoft.Win32.Registry.CurrentConfig;
                        break;
                    case RegistryRootKeys.HKEY_CURRENT_USER:
                        result = Microsoft.Win32.Registry.CurrentUser;
                        break;
                    case RegistryRootKeys.HKEY_DYN_DATA:
                        result = Microsoft.Win32.Registry.DynData;
                        break;
                    case RegistryRootKeys.HKEY_LOCAL_MACHINE:
                        result = Microsoft.Win32.Registry.LocalMachine;
                        break;
                    case RegistryRootKeys.HKEY_PERFORMANCE_DATA:
                        result = Microsoft.Win32.Registry.PerformanceData;
                        break;
                    case RegistryRootKeys.HKEY_USERS:
                        result = Microsoft.Win32.Registry.Users;
                        break;
                }
                return result;
            }

            /// <summary>
            /// Opens keyPath read-only and closes it after reading. defaultValue is returned only
            /// when the key is missing; an existing key without the value yields null from
            /// GetValue.
            /// </summary>
            public static object ReadValue(RegistryRootKeys rootKey, string keyPath, string valueName, object defaultValue)
            {
                RegistryKey defaultRegistryRootKey = GetRegistryRootKey(rootKey);
                RegistryKey subKey = defaultRegistryRootKey.OpenSubKey(keyPath);
                object result = defaultValue;
                if (subKey != null)
                {
                    result = subKey.GetValue(valueName);
                    subKey.Close();
                }
                return result;
            }

            /// <summary>
            /// Writes the main connection settings plus fixed entries as a .reg file, which
            /// Regschlüssel later imports through ImportFile. Password, StationKey and the Mandant
            /// name are always written empty, and the updater is written as active. If anything
            /// fails, it shows a message and returns false; for example, a missing User, Port,
            /// Database, Interface or Server value makes ToString throw on the null.
            /// </summary>
            public static bool ExportFenvitoFile(string Filename)
            {
                try
                {
                    // falls die Datei noch schreibgeschützt ist
                    if (File.Exists(Filename))
                    {
                        // Clears a read-only attribute, which would otherwise make the
                        // StreamWriter fail; errors here are ignored.
                        File.SetAttributes(Filename, FileAttributes.Normal);
                    }
                }
                catch
                {}

                RegistryKey RootKey = null;
                StreamWriter SW = null;

                try
                {
                    // false overwrites any existing file rather than appending.
                    SW = new StreamWriter(Filename, false, Encoding.Default );

                    SW.WriteLine("Windows Registry Editor Version 5.00");
                    SW.WriteLine();

                    RootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Startseite.zp_keyname);
                    // TrimEnd drops the key's trailing backslash so the header ends with the key
                    // name; the subkey headers below keep the backslash and append their own name.
                    SW.WriteLine(@"[HKEY_CURRENT_USER\" + Startseite.zp_keyname.TrimEnd('\\') + "]");

                    SW.Write("\"User\"=");
                    SW.WriteLine("\"" + RootKey.GetValue("User").ToString() + "\"");

                    SW.WriteLine("\"Password\"=\"\"");

                    SW.Write("\"Port\"=");
                    SW.WriteLine("\"" + RootKey.GetValue("Port").ToString() + "\"");

                    SW.Write("\"Database\"=");
                    SW.WriteLine("\"" + RootKey.GetValue("Database").ToString() + "\"");

                    SW.Write("\"Interface\"=");
                    SW.WriteLine("\"" + RootKey.GetValue("Interface").ToString() + "\"");

                    SW.Write("\"Server\"=");
                    SW.WriteLine("\"" + RootKey.GetValue("Server").ToString() + "\"");

                    SW.WriteLine("\"StationKey\"=\"\"");

                    SW.WriteLine();
                    RootKey.Close();

                    SW.WriteLine(@"[HKEY_CURRENT_USER\" + Startseite.zp_keyname + "Mandant]");
                    SW.WriteLine("\"Mandant\"=\"\"");
                    SW.WriteLine();

                    RootKey =
                        Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Startseite.zp_keyname + "MySQL_Direct");

                    SW.WriteLine(@"[HKEY_CURRENT_USER\" + Startseite.zp_keyname + "MySQL_Direct]");
                    SW.Write("\"Option\"=dword:");
                    // Current Option value as eight hex digits, for example 3 becomes
                    // dword:00000003; a missing value gives 0.
                    SW.WriteLine(Convert.ToUInt32(RootKey.GetValue("Option", 0)).ToString("X8"));
                    SW.WriteLine("\"Compress\"=\"\"");
                    SW.WriteLine("\"Connection Timeout\"=dword:0000003c");
                    SW.WriteLine("\"CR_Driver\"=\"MySQL ODBC 3.51 Driver\"");

                    SW.WriteLine();
                    SW.WriteLine(@"[HKEY_CURRENT_USER\" + Startseite.zp_keyname + "Updater]");
                    // Importing this file therefore switches update checking on for that user.
                    SW.WriteLine("\"Aktiv\"=dword:00000001");

                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Fehler beim Schreiben der Datei 'fenvito.reg'\r\n" + ex.Message);
                    return false;
                }
                finally
                {
                    // Closes the last key opened; closing one already closed at a section change
                    // does no harm.
                    if (RootKey != null) RootKey.Close();
                    if (SW != null) SW.Close();
                }
            }

            /// <summary>
            /// Import a Reg file into RegistryKey object
            /// </summary>
            /// <param name="Filename">File to import</param>
            /// <returns>true for successful, false for otherwise</returns>
            /// 
            public static bool ImportFile( string Filename )
            {
                RegistryKey RootKey = null; 
                StreamReader SR = null;
                //Make sure the file exist before import
                if (File.Exists(Filename) == false)
                {
                    MessageBox.Show("Die Datei '" + Filename + "' wurde nicht gefunden!");
                    return false;
                }

                try
                {

                    SR = new StreamReader( Filename, Encoding.Default );
                    string line;
                    while (! SR.EndOfStream )
                    {
                        // Lines are trimmed; blank lines, comments and the editor header line
                        // match no branch and are skipped.
                        line = SR.ReadLine().Trim();
                        if (line.StartsWith(@"[HKEY_CURRENT_USER"))
                        {
                            // Drops "[HKEY_CURRENT_USER\" (19 characters) and the closing bracket,
                            // so "[HKEY_CURRENT_USER\Software\X\Mandant]" becomes
                            // "Software\X\Mandant". The key is created if missing and receives the
                            // values that follow.
                            line = line.Substring(19).Replace("]","");
                            if (RootKey != null) RootKey.Close();
                            RootKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(line);
                        }
                        else if (line.StartsWith(@"[HKEY_"))
                        {
                            // Sections under any other root close the current key, so their values
                            // are skipped.
                            if (RootKey != null)
                            {
                                RootKey.Close();
                                RootKey = null;
                            }
                        }
                        else if (RootKey != null && line.StartsWith("\""))
                        {
                            // Only lines with exactly one '=' are imported; a name or value that
                            // contains '=' is skipped.
                            string[] sArray = line.Split('=');
                            if (sArray.Length == 2)
                            {
                                sArray[0] = sArray[0].Replace("\"","");
                                // StationKey, matched case-insensitively, is always stored as an
                                // empty string whatever the file holds.
                                if (String.Compare(sArray[0], "StationKey", true) == 0)
                                {
                                    sArray[1] = "\"\"";
                                }
                                if (sArray[1].StartsWith("dword:", StringComparison.OrdinalIgnoreCase))
                                {
                                    // The hex after "dword:" is parsed as an unsigned number; for
                                    // example, dword:00000010 gives 16.
                                    RootKey.SetValue(sArray[0], System.Convert.ToUInt32(sArray[1].Substring(6), 16));
                                }
                                else
                                if (sArray[1].StartsWith("\""))
                                {
                                    // Every quote is removed, so "abc" stores abc and "" stores an
                                    // empty string; other value forms such as hex: are ignored.
                                    RootKey.SetValue(sArray[0], sArray[1].Replace("\"", ""));
                                }
                            }
                        }
                    }
                    // Values set before a failure stay written; any exception leads to the error
                    // message and false instead.
                    return true;
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Fehler in der Datei 'fenvito.reg'.\r\r" + ex.Message);
                    return false;
                }
                finally
                {
                    if (RootKey != null) RootKey.Close();
                    if (SR != null) SR.Close();
                }
            }
        }
	}
}
