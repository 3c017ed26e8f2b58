/*
 * Manages program licenses as shared static state. The static constructor reads database settings
 * from the current user's registry, derives a per-station key, loads the license table and starts
 * a background thread. Init must then succeed before most other members do real work. OpenLicense
 * and CloseLicense keep a locked list of open licenses with reference counts; an add-on module's
 * main package is opened first and linked to the add-on, so closing the add-on also closes its
 * main license. The worker thread periodically pings the open license pinged longest ago, and Free
 * stops that thread and force-closes what remains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using WindowsControlLibrary;
using Benutzerverwaltung;
using WindowsControlLibrary.Data;

namespace CallaTia
{
	/// <summary>
	/// The license class
	/// </summary>
	public sealed class Lizenzen
	{
		/// <summary>The extended features CheckExtendedFeature asks for, by name.</summary>
		public static class Features
		{
			/// <summary>The technology transfer text with its options (texts, separators).</summary>
			public const int ZusätzlicheTechnologieAusgabeoptionen = 2;
		}

      /// <summary>
      /// Native call used by CreateStationKey to read the system volume's serial number.
      /// </summary>
      [DllImport("kernel32.dll",EntryPoint="GetVolumeInformation",SetLastError=true)]
      private static extern int GetVolumeInformation(string PathName,StringBuilder VolumeNameBuffer,uint VolumeNameSize,ref uint VolumeSerialNumber,ref uint MaximumComponentLength,ref uint FileSystemFlags,StringBuilder FileSystemNameBuffer,uint FileSystemNameSize);

		/// <summary>
		/// Fallback station key used when CreateStationKey throws; a key equal to it is never
		/// written to the registry.
		/// </summary>
		private const string dummyKey = "****************";
        /// <summary>
        /// Public key that callers of OpenLicense and _OpenLicense must be strong-name signed with,
        /// enforced through their LinkDemand attributes.
        /// </summary>
        private const string pubKey = "002400000480000094000000060200000024000052534131000400000100010039f085d4def2cc0a1de0f49313d382ab942556f20737943624891965eeaafc4093b27e3ebbf8bc1c68d00531b1335ee7b7428b4c06879a6e78f7ed1876f3af931582eaffcd25832bbf1d54b7077d8acb214e2ffafe88091438e90750c8a9ae8c23adbbbb76c7c7fe70efc1a56c05b0d8119b34de7969bc370f4db5a0b0a137b4";
		/// <summary>
		/// Set only by Init; while false, most public methods return an empty, null, zero or
		/// failure result.
		/// </summary>
		static bool bInit = false;
		static I_User user = null;
		/// <summary>
		/// Lookup table indexed by a license type's low byte: column 0 holds the type and column 1
		/// its main package. The static constructor fills up to four consecutive rows per type, and
		/// OpenLicense scans the table to find an add-on's main package.
		/// </summary>
		internal static object[,] lo = new object[113,2];

		/// <summary>
		/// List of active licenses.
		/// </summary>
		/// 
		static List<Lizenz> liz;

		/// <summary>
		/// Indicates whether a connection to a HASP device has been successfully established.<para/>
		/// 
		/// -1: Unsuccessfull<para/>
		///  0: Neither success- nor unsuccessfull<para/>
		///  1: Successfull<para/>
		/// </summary>
		static int nHASP_Checked = 0;
		/// <summary>
		/// Result of the last license operation, read through both HASP_LicenseStatus and
		/// LastError; it also receives the hardware check result.
		/// </summary>
		static LizenzStatus lic_status = LizenzStatus.InitError;
		/// <summary>
		/// End date captured at the hardware check in _OpenLicense and read through Get_EndDate.
		/// </summary>
		static DateTime dEndDate = DateTime.MinValue;
		/// <summary>
		/// Time of the last failed open for each license type; _OpenLicense refuses another attempt
		/// for that type within five seconds.
		/// </summary>
		static SortedList<LizenzTyp,DateTime> slLizReqTimer = new SortedList<LizenzTyp,DateTime>();
		static Thread thread = null;

		/// <summary>
		/// Connection built in the static constructor from registry settings; Init only succeeds
		/// while it is open.
		/// </summary>
		static private DB_Connection dbc = null;
	    /// <summary>
	    /// Cached license table ordered by LizenzCode, used by GetLicenseCount and the lock
	    /// methods; it is created only when dbc exists.
	    /// </summary>
	    static FenvitoDataTable zdt = null;

	    private static readonly DateTime XX = new DateTime(2010,04,18,0,0,0);

		/// <summary>
		/// Computed once in the static constructor; GetUserList compares it with the UID column to
		/// flag this station's rows.
		/// </summary>
		internal static string stationKey = null;
		/// <summary>
		/// Filled by the first successful Get_LizenzNr call and empty until then.
		/// </summary>
		internal static string lizenzNr = "";
    /// <summary>
    /// Codes whose low seven bits reach this value are group codes: GetLicenseCount reads their
    /// single located row instead of summing rows.
    /// </summary>
    public static readonly int MinGroupLicNr = 101;

	 /// <summary>
	 /// Set by OpenLicense from the first main license it opens; an empty string means it has not
	 /// been computed yet.
	 /// </summary>
	 internal static string FeatureReqCode = "";

	 /// <summary>
	 /// Registry key under the current user that holds the database settings and the saved station
	 /// key.
	 /// </summary>
	 private static string zp_keyname = @"Software\Valnefen\FENVITO DEMO";

		/// <summary>
		/// Runs once before any member is used, so Init always comes after it. The order of steps
		/// matters: zdt needs dbc, and liz must exist before the worker thread reads it.
		/// </summary>
		static Lizenzen()
		{
      // Generate license-object-array
      foreach(string lztp in Enum.GetNames(typeof(LizenzTyp)))
      {
        // A type with bits in 0xFF00 is an add-on, and its main package is found by name; for
        // example, a name like WaWi_Marketing maps to WaWi.
        LizenzTyp ltyp = (LizenzTyp)Enum.Parse(typeof(LizenzTyp),lztp);
        LizenzTyp ltyp_hb;
        if( ((int)ltyp & 0xFF00) == 0)
          ltyp_hb = ltyp;
        else
          ltyp_hb = (LizenzTyp)Enum.Parse(typeof(LizenzTyp),lztp.Split(new char[]{'_'})[0]);
    
        // The low byte is the starting row, and up to four rows from there receive the same pair;
        // a type starting at row 5 also fills rows 6 to 8 unless a stop condition below ends it
        // after one row.
        int i = ((int)ltyp & 0xFF);
        for(int j=0;j<4;j++)
        {
          // Rows past the 113-row array throw here; the exception is only traced and the loop
          // moves on.
          try
          {
            lo[i + j,0] = ltyp;
            lo[i + j,1] = ltyp_hb;
          }
          catch(Exception ex)
          {
            Trace.WriteLine(ex.Message, "Lizenz/"+lztp);
          }

          // Null and Sprachen, and types with all of 0xF00000 set, take only their first row.
          if (ltyp == LizenzTyp.Null || ltyp == LizenzTyp.Sprachen)
            break;
          if (((int)ltyp & 0xF00000) == 0xF00000)
            break;
        }
      }
	    // CreateSubKey opens the key, or creates it when it is missing.
	    RegistryKey rk = Registry.CurrentUser.CreateSubKey(zp_keyname);
	    try
	    {
	      if (rk != null)
	      {
          string db_type;
          string db_name;
          string db_server;
          uint db_port;
          if(user != null)
          {
	          WindowsControlLibrary.DB_Connection dbconn = user.Datenbankverbindung;
            db_type = dbconn.getIFace;
            try
            {
              db_name = rk.GetValue("Database",@"mandanten").ToString();
            }
            catch 
            {
              db_name = @"mandanten";
            }
            if(dbconn.getDB_Type == DB_TYPE.MYSQL_DIRECT && !db_name.StartsWith("postgres/"))
              db_name = "postgres/" + db_name;
            db_server = dbconn.Server;
            db_port = dbconn.Port;
          }
          else
          {
            // Missing values fall back to the literal defaults given here.
            db_name = rk.GetValue("Database",@"mandanten").ToString();
            db_server = rk.GetValue("Server",@"127.0.0.1").ToString();
            db_type = rk.GetValue("Interface",@"MySQL_Direct").ToString();
            db_port = Convert.ToUInt32(rk.GetValue("Port",@"8306").ToString());
          }
            // Any earlier connection is closed before it is replaced.
            if (dbc != null)
	          {
	            dbc.Close();
	          }
	          dbc = new DB_Connection(db_type, db_name, db_server, db_port, @"client", @"YOUR_DB_PASSWORD");
	        }
	    }
	    finally
	    {
	      // The key is disposed even when reading a value throws.
	      if (rk != null)
	        rk.Dispose();
	    }

			try
			{
				// On any exception the dummy key is used instead, so stationKey is never null
				// after this step.
				stationKey = CreateStationKey();
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
				stationKey = dummyKey;
			}
			try
			{
			  using (RegistryKey cfgkey = Registry.CurrentUser.CreateSubKey(zp_keyname))
			  {
          // Only a real key is saved; registry failures here are ignored.
          if (stationKey != dummyKey) 
            cfgkey.SetValue(@"StationKey", stationKey);
			  }
		  }
		  catch
		  {
		  }
		  if (dbc != null)
		  {
		    // Rows come sorted by LizenzCode, which GetLicenseCount relies on when it sums
		    // consecutive rows of one code.
		    zdt = new FenvitoDataTable(dbc, "Lizenzen", @"SELECT * FROM Lizenzen ORDER BY LizenzCode"
		      , new ColumnDescriptor[] { new ColumnDescriptor("Gesperrt") }, new string[] { "LizenzCode", "Programm" });
		  }

			// initialise license array and create worker thread
			liz = new List<Lizenz>();
			// A background thread does not keep the process alive; Free stops it explicitly.
			thread = new Thread(new ThreadStart(Worker));
			thread.IsBackground = true;
			thread.Name = "Lizenzen";
			thread.Start();
		}

    #region Init/Free
    public static bool Init(I_User u2)
    {
      user = u2;
      // The class is marked usable only when a user is given and the static constructor's
      // connection is open; calling Init again with null turns most methods back into no-ops.
      bInit = u2 != null && dbc != null && dbc.State == System.Data.ConnectionState.Open;
      return bInit;
    }
    /// <summary>
    /// Background thread that periodically pings the license pinged longest ago
    /// </summary>
    static void Worker()
    {
      Random myrand = new Random();
      bool ping_ok = true;
      int nErrors = 0;//consecutive
      int msec;
      int i_error = 0; // total
      int i_sleep;

      try
      {
        Trace.WriteLine(">>> Worker STARTED");

        // Loops until an abort is requested; Free's Abort normally ends the loop through the
        // ThreadAbortException handler below.
        while (thread.ThreadState != System.Threading.ThreadState.AbortRequested)
        {
          // Worker methods
          try
          {
            // Pauses 120 to 300 seconds after a good ping and 10 to 30 seconds after a failed one,
            // so a failure is retried sooner.
            if (ping_ok)
              msec = myrand.Next(120000, 300000);
            else
              msec = myrand.Next(10000, 30000);

            Trace.WriteLine(">>> Worker ( "+liz.Count+" Lizenzen )");

            // let licenses "sleep" before pinging, to save ressources
            lock (typeof(Lizenzen))
              i_sleep = liz.Count - 1;
            // More open licenses shorten the pause: four or more divide it by three, and exactly
            // three divide it by two. For example, 180000 ms with five licenses becomes 60000 ms.
            if (i_sleep >= 3)
              msec /= 3;
            else
              if (i_sleep == 2)
                msec /= 2;
            // Sleeps outside the lock so that OpenLicense and CloseLicense are not blocked in the
            // meantime.
            Thread.Sleep(msec);


            lock (typeof(Lizenzen))
            {
              #region Find oldest license in list
              Lizenz lic_chk = null;
              foreach (Lizenz li in liz)
              {
                // Entries with Programm 0 are never pinged; among the rest, the one with the
                // smallest LastPing is chosen.
                if (li.Programm != 0)
                {
                  if (lic_chk == null || li.LastPing < lic_chk.LastPing)
                    lic_chk = li;
                }
              }
              #endregion

              #region Ping oldest license
              if (lic_chk != null)
              {
                ping_ok = lic_chk.Ping();
                Trace.WriteLine(">>> Worker " + lic_chk.Programm + " / " + ping_ok);
                if (ping_ok)
                {
                  nErrors = 0;
                }
                else
                {
                  nErrors++;
                  Trace.WriteLine(">>> Worker ERROR " + lic_chk.Programm);

                  // Five consecutive failures show the error box once and restart the count; any
                  // success resets the count to zero.
                  if (nErrors >= 5)
                  {
                    Dongle.ErrorBox();
                    nErrors = 0;
                  }
                }
              }
              #endregion
            }
          }
          catch (Exception ex)
          {
            // An abort passes through to the outer handler. Other errors are traced and counted
            // over the thread's whole life, and the sixth one ends the loop by rethrowing.
            if (ex is System.Threading.ThreadAbortException)
              throw ex;
            Trace.WriteLine(">>> Worker Exc: "+ex.Message);
            i_error++;
            if (i_error > 5) throw ex;
          }
        }
      }
      catch(System.Threading.ThreadAbortException)
      {
        Trace.WriteLine(">>> Worker ABORTING");
        // Cancels the abort so the thread ends normally after the exit trace.
        Thread.ResetAbort();
      }
      catch(Exception ex)
      {
        Trace.WriteLine(">>> Worker Exc: "+ex.Message + " [EXIT]");
        throw ex;
      }
      Trace.WriteLine(">>> Worker EXIT !!!");
    }
    
    /// <summary>
    /// Stops the worker thread and releases all open licenses.
    /// </summary>
    public static void Free()
    {
      if(thread == null)return;

      if (thread.ThreadState != System.Threading.ThreadState.Stopped)
      {
        Trace.WriteLine(">>> Worker ABORT REQUEST");
        int x = 0;
        // Waits at most 50 × 100 ms, about five seconds, for the worker to stop, then continues
        // either way.
        thread.Abort();
        while (thread.ThreadState != System.Threading.ThreadState.Stopped && x < 50)
        {
          Thread.Sleep(100);
          x++;
        }
        if (thread.ThreadState == System.Threading.ThreadState.Stopped)
          Trace.WriteLine(">>> Worker ABORT DONE");
        else
          Trace.WriteLine(">>> Worker ABORT NOT DONE");

        //Release middleware session
        lock (typeof(Lizenzen))
        {
          x = 0;
          // Closes licenses forcibly from the end of the list. A close that leaves its entry in
          // the list would repeat on the same entry, so the counter caps the loop at about a
          // thousand passes.
          while (liz.Count > 0)
          {
            Trace.WriteLine(">>> Liz:" + liz.Count);
            Lizenz li = liz[liz.Count - 1];
            CloseLicense(li, true);
            
            if (x > 1000)
              break;
            x++;
          }
        }

        Trace.WriteLine(">>> Worker End");
      }
    }
    /// <summary>
    /// Force-closes open licenses from the end of the list like Free, but leaves the worker
    /// running. It stops at the first entry of type 0, keeping that entry and every entry before
    /// it.
    /// </summary>
    public static void FreeEx()
    {
      lock(typeof(Lizenzen))
      {
        int i = 0;
        while(liz.Count > 0)
        {
          Trace.WriteLine(">>> Liz:" + liz.Count);
          Lizenz l = liz[liz.Count-1];
          if(l.Typ==0)
            break;
          CloseLicense(l, true);
          if (i > 1000)
            break;
          i++;
        }
      }
    }
    #endregion

    #region LizenzTyp Name mapping
    /// <summary>
    /// open MessageBox if no license is available
    /// </summary>
    /// <param name="lztp"></param>
    public static void KeineLizenz_MsgBox(LizenzTyp lztp)
    {
      string modname = "";
      string msg;
      // Maps each type to its German display name; unmapped types fail a Trace.Assert and fall
      // back to the enum name and numeric value.
      switch (lztp)
      {
        case LizenzTyp.WaWi:
          modname = "Hauptpaket Warenwirtschaft";
          break;
        case LizenzTyp.WaWi_Marketing:
          modname = "Hauptpaket Marketing";
          break;
        case LizenzTyp.WaWi_Personal:
          modname = "Zusatzmodul Personalwesen";
          break;
        case LizenzTyp.WaWi_EDIFACT:
          modname = "Zusatzmodul EDIFACT";
          break;
        case LizenzTyp.WaWi_Management:
          modname = "Zusatzmodul Management";
          break;
        case LizenzTyp.WaWi_Logistik:
          modname = "Zusatzmodul Logistik";
          break;
        case LizenzTyp.WaWi_Intrastat:
          modname = "Zusatzmodul Intrastat";
          break;
        case LizenzTyp.RW:
          modname = "Hauptpaket Rechnungswesen";
          break;
        case LizenzTyp.RW_AlgBh:
          modname = "Zusatzmodul Anlagenbuchhaltung";
          break;
        case LizenzTyp.PPS:
          modname = "Hauptpaket Produktion";
          break;
        case LizenzTyp.PPS_KpzPlanung:
          modname = "Zusatzmodul Kapazitätsplanung";
          break;
        case LizenzTyp.Terminal:
          modname = "Hauptpaket Terminal";
          break;
        case LizenzTyp.WaWi_QMS:
          modname = "Zusatzmodul QMS";
          break;
        case LizenzTyp.WaWi_VDA:
          modname = "Zusatzmodul VDA-Schnittstelle";
          break;
        case LizenzTyp.GAEB_Belegmanagement:
          modname = "Zusatzmodul GAEB Belegmanagement";
          break;
        case LizenzTyp.Reststückverwaltung:
          modname = "Zusatzmodul Reststückverwaltung";
          break;
        case LizenzTyp.Beistellungen:
          modname = "Zusatzmodul Beistellungen";
          break;
        case LizenzTyp.Customizing:
          modname = "Zusatzmodul Customizing";
          break;
        case LizenzTyp.Sprachen:
          modname = "Zusatzmodul Sprachen";
          break;
        case LizenzTyp.CAD_CAM:
          modname = "Zusatzpaket CAD / CAM";
          break;
        case LizenzTyp.Tobit:
          modname = "Zusatzmodul Tobitschnittstelle";
          break;
        case LizenzTyp.Lizenzverwaltung:
          modname = "Zusatzmodul Lizenzverwaltung";
          break;
        default:
          Trace.Assert(false, "Bitte in 'Lizenzen.cs' diesen noch fehlenden Lizenztyp eintragen.");
          modname = "Modul " + Enum.GetName(typeof(LizenzTyp), lztp) + " (" + lztp + ")";
          break;
      }
      // A count of 0 (none bought, locked, or Init not done) gives the "not purchased" text;
      // otherwise all licenses are assumed to be in use.
      if (Lizenzen.GetLicenseCount(lztp) == 0)
        msg = "Sie haben keine Lizenz für das " + modname + " erworben.\r\n\r\nBitte wenden sie sich an ihren Fachhändler.";
      else
        msg = "Es konnte keine freie Lizenz für das " + modname + " gefunden werden.\r\n\r\nBitte prüfen sie, ob sie eventuell zusätzliche Lizenzen benötigen.";
      
      MessageBox.Show(msg, " Lizenzfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
		#endregion

		#region Properties
    /// <summary>
    /// Indicates whether a connection to a HASP device has been successfully established.<para/>
    /// 
    /// -1: Unsuccessfull<para/>
    ///  0: Neither success- nor unsuccessfull<para/>
    ///  1: Successfull<para/>
    /// </summary>
    public static int HASP_CheckStatus
    {
      get { return nHASP_Checked; }
      // Only -1 is accepted, so outside code can force the hardware check to run again on the next
      // open but cannot mark it as passed.
      set { if (value == -1)nHASP_Checked = value; }
    }
    public static LizenzStatus HASP_LicenseStatus
    {
	get { return lic_status; }
	internal set{ lic_status = value; }
    }
    /// <summary>
    /// Returns the same value as HASP_LicenseStatus: the status left by the last open attempt.
    /// </summary>
    public static LizenzStatus LastError
    {
      get { return lic_status; }
    }
		public static string StationKey
		{
			get { return stationKey; }
		}
      #endregion

		#region Access to licenses/programs
    /// <summary>
    /// Open a license for the defined program/programming package.
    /// </summary>
    /// <param name="lzt">license/programme index</param>
    /// <returns>valid license</returns>
    [System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.LinkDemand, PublicKey = pubKey)]
    public static Lizenz OpenLicense(LizenzTyp lzt)
    {
      // Before a successful Init the caller gets null, and LastError reads InitError.
      if (!bInit)
      {
        lic_status = LizenzStatus.InitError;
        return null;
      }

      //Open license and add to license list
      lock (typeof(Lizenzen))
      {
        int i = (int)lzt;
        Lizenz li = null;
        lic_status = LizenzStatus.OK;
        // Add-on types carry bits in 0xFF00, and their main package must be opened first.
        if ((i & 0x00FF00) != 0)
        {
          // Only rows 1, 5, 9 … 109 are checked, so an add-on is found only when its low byte is
          // one of these starting rows.
          for (int j = 1; j <= 112; j += 4)
          {
            if (lo[j, 0] != null && ((LizenzTyp)lo[j, 0]) == lzt)
            {
              li = _OpenLicense((LizenzTyp)lo[j, 1]);
              break;
            }
          }
          if (li == null)
          {
            // Keeps the more specific throttle, demo-end and offline statuses; any other failure
            // of the main package becomes HP_Error.
            if (lic_status != LizenzStatus.TimespanError && lic_status != LizenzStatus.DemoEndError && lic_status != LizenzStatus.MandantOffline)
              lic_status = LizenzStatus.HP_Error;
            return null;
          }
          Lizenz li2 = _OpenLicense(lzt);
          if (li2 == null)
          {
            // Drops the reference just taken on the main package, so a failed add-on leaves no
            // count behind.
            CloseLicense(li);
            if (lic_status != LizenzStatus.TimespanError && lic_status != LizenzStatus.DemoEndError)
              lic_status = LizenzStatus.ZM_Error;
            return null;
          }
          // This link lets CloseLicense on the add-on close the main package too.
          li2.HauptLizenz = li;
          return li2;
        }
        li = _OpenLicense(lzt);
        if (li == null)
        {
          if (lic_status != LizenzStatus.TimespanError && lic_status != LizenzStatus.DemoEndError && lic_status != LizenzStatus.MandantOffline)
            lic_status = LizenzStatus.HP_Error;
        }
        // Computed only on the main-package path. The value lic = ID × 1000 + NetType is hashed
        // with HMAC-SHA1, keyed by bytes derived from lic. The 20-byte hash gives 28 Base64
        // characters, 27 after the trailing '=' is trimmed, and '/' is replaced by '-'.
        if (FeatureReqCode == "" && li != null)
        {
          try
          {
            long lic = Convert.ToInt64(li.ID) * 1000 + li.NetType;
            HMACSHA1 hmacsha1 = new HMACSHA1(BitConverter.GetBytes(lic*1398269));
            byte[] hash = hmacsha1.ComputeHash(BitConverter.GetBytes(lic));
            FeatureReqCode = Convert.ToBase64String(hash).TrimEnd(new char[] { '=' }).Replace('/', '-');
          }
          catch (Exception ex)
          {
            Trace.WriteLine(ex.Message, "Lizenzen::FeatureReqCode");
            FeatureReqCode = "";
          }
        }
        return li;
      }

    }

    [System.Security.Permissions.StrongNameIdentityPermission(System.Security.Permissions.SecurityAction.LinkDemand, PublicKey = pubKey)]
    private static Lizenz _OpenLicense(LizenzTyp lzt)
    {
      // Before Init, or when the type's count is 0, nothing is opened.
      if (!bInit || GetLicenseCount(lzt) == 0)
        return null;

      // An already open license of this type is shared: its reference count goes up and the same
      // object is returned.
      foreach (Lizenz li1 in liz)
      {
        if (li1.Typ == lzt)
        {
          li1.Inc_RefCount();
          return li1;
        }
      }
      // A failed attempt for this type less than five seconds ago is refused with TimespanError
      // instead of being tried again.
      if (slLizReqTimer.ContainsKey(lzt))
      {
        TimeSpan ds = DateTime.Now.Subtract(slLizReqTimer[lzt]);
        if (ds.TotalSeconds < 5)
        {
          Trace.WriteLine(">>>> TIMESPAN!");
          lic_status = LizenzStatus.TimespanError;
          return null;
        }
      }

      Lizenz li = new Lizenz(user, dbc, lzt, stationKey);
      if (li != null && li.bValid == true)
      {
        // The hardware check runs on each new license until it passes once; 0 means not yet
        // checked and -1 means an earlier check failed.
        if (nHASP_Checked <= 0)
        {
          //check HASP-HL license(s) once and remember the result
          lic_status = li.CheckHASP();
          dEndDate = li.GetEndDate();
          // For Lizenzverwaltung, an UnknownError result is neither fatal nor recorded, so the
          // check repeats on the next open. Any status other than the enum's zero value releases
          // the new license and fails the open.
          if (lic_status != LizenzStatus.UnknownError || lzt != LizenzTyp.Lizenzverwaltung)
          {
            if (lic_status != 0)
            {
              li.Release();
              nHASP_Checked = -1;
              return null;
            }
            nHASP_Checked = 1;
          }
        }
        Trace.WriteLine("Request " + li.Programm, "HASP HL");
        liz.Add(li);
        return li;
      }
      else
      {
        // Only an invalid new license starts the five-second throttle; a failed hardware check
        // does not.
        if (slLizReqTimer.ContainsKey(lzt))
          slLizReqTimer[lzt] = DateTime.Now;
        else
          slLizReqTimer.Add(lzt, DateTime.Now);
      }
      return null;
    }

    /// <summary>
    /// Release the license by using reference counting. A valid license will be released automatically.
    /// </summary>
    /// <param name="l">Reference to valid license.</param>
    /// <returns></returns>
    public static bool CloseLicense(Lizenz l)
    {
      return CloseLicense(l, false);
    }

    public static bool CloseLicense(Lizenz l, bool bForce)
    {
      // An unforced close of a Programm 0 license drops a reference and calls Release(true)
      // without checking Init or the list.
      if (l.Programm == 0 && (!bForce))
      {
        l.Dec_RefCount();
        l.Release(true);
        return true;
      }

      if (!bInit || !l.bValid)
        return false;

      // The main package is closed first; if that fails, the add-on stays open and linked, and
      // false is returned.
      if (l.HauptLizenz != null)
      {
        if (CloseLicense(l.HauptLizenz, bForce))
        {
          l.HauptLizenz = null;
        }
        else
        {
          return false;
        }
      }

      lock (typeof(Lizenzen))
      {
        if (liz.Contains(l))
        {
          // The reference count drops even when the close is forced. The license leaves the list
          // and is released when the count reaches zero or when forced, and its open throttle is
          // cleared.
          if (l.Dec_RefCount() == 0 || bForce)
          {
            Trace.WriteLine("Release " + l.Programm, "HASP HL");
            liz.Remove(l);
            RemoveTimeLock(l.Typ);
            return l.Release();
          }
          return true;
        }
        else
        {
          // A forced close of a license that is not in the list still releases it.
          if (bForce)
          {
            Trace.WriteLine("Release " + l.Programm, "HASP HL");
            RemoveTimeLock(l.Typ);
            return l.Release();
          }
        }
        return false;
      }
    }

    /// <summary>
    /// Clears the five-second open throttle for one type.
    /// </summary>
    public static void RemoveTimeLock(LizenzTyp lztp)
    {
      if (slLizReqTimer.ContainsKey(lztp))
        slLizReqTimer.Remove(lztp);
    }
    #endregion

    #region General Information about licenses

    public static int GetLicenseCount(LizenzTyp lzt)
    {
      // Returns 0 before Init, for codes missing from the table and for locked codes.
      if (!bInit)
        return 0;
      if (zdt.Locate("LizenzCode", ((int)lzt).ToString()))
      {
        if (zdt.GetInt32("Gesperrt") == 1)
          return 0;
        // For non-zero codes below the group range, all consecutive rows with this code are
        // summed, relying on the LizenzCode order; for example, two rows with 3 and 2 give 5. Code
        // 0 and group codes return the count of the located row.
        if ((int)lzt != 0 && ((int)lzt & 0x7F) < MinGroupLicNr)
        {
          int iSum = 0, iCount = 0;
          while (zdt.GetInt32("LizenzCode") == (int)lzt && !zdt.EOF)
          {
            iSum += zdt.GetInt32("Lizenzen");
            iCount++;
            Trace.WriteLine(zdt.GetString("LizenzCode") + " > " + iSum + " > " + iCount);
            zdt.Next();
          }
          return iSum;
        }
        return zdt.GetInt32("Lizenzen");
      }
      return 0;
    }

    /// <summary>
    /// Resolves the database server name through DNS; any failure, including a missing connection,
    /// gives an empty array.
    /// </summary>
    public static System.Net.IPAddress[] DbServer_IPs
    {
      get
      {
        try
        {
          return System.Net.Dns.GetHostAddresses(dbc.Server);
        }
        catch
        {
          return new System.Net.IPAddress[0];
        }
      }
    }

    /// <summary>
    /// Asks only the first open license; with none open, every feature reads as absent.
    /// </summary>
    public static bool CheckExtendedFeature(int FeatureID)
    {
      return liz.Count > 0 && liz[0].CheckExtendedFeature(FeatureID);
    }

    /// <summary>
    /// Two types get fixed abbreviations, GAEB_Belegmanagement has its underscore turned into a
    /// space, and all others show '_' as ' / '; for example, a name RW_X becomes "RW / X".
    /// </summary>
    public static string GetFriendlyName(int nLizenzTyp)
    {
      LizenzTyp lt = (LizenzTyp)Enum.ToObject(typeof(LizenzTyp), nLizenzTyp);
      string ltbz = Enum.GetName(typeof(LizenzTyp), nLizenzTyp);
      if (lt.Equals(LizenzTyp.PPS_KpzPlanung))
        return "PPS / Kapaz.planung";
      if (lt.Equals(LizenzTyp.RW_AlgBh))
        return "RW / Anlagenbuchh.";
      if (lt.Equals(LizenzTyp.GAEB_Belegmanagement))
        return ltbz.Replace("_", " ");
      return ltbz.Replace("_", " / ");
    }

    /// <summary>
    /// Rewrites the client table from a list that maps license code to count. All rows are first
    /// marked inactive, and a template is built from the list. Matching rows are then updated or
    /// added and reactivated, the remaining inactive rows are deleted, and the cached table is
    /// resynced.
    /// </summary>
    public static bool UpdateLicenseDB(SortedList slLizenzen)
    {
      if (!bInit)
        return false;

      Trace.WriteLine(slLizenzen.Count, "STAT_LIZ");

      SortedList tslLizenzen = (SortedList)slLizenzen.Clone();

      FenvitoDataTable zdt_liz = null;
      DB_Connection dbc_user = user.Datenbankverbindung;
      string[] sn;
      try
      {
        zdt_liz = new FenvitoDataTable(dbc_user, "Mandanten.Lizenzen", @"SELECT * FROM Mandanten.Lizenzen ORDER BY LizenzCode,Programm", new ColumnDescriptor[] { new ColumnDescriptor("Aktiv") }, new string[] { "LizenzCode", "Programm" });
        zdt_liz.First();
        while (!zdt_liz.EOF)
        {
          // Every existing row starts out inactive; only rows matched or added below are
          // reactivated.
          zdt_liz["Aktiv"] = false;
          zdt_liz.Next();
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("FAULT: " + ex.Message, "STAT_LIZ");
        return false;
      }

      // Caps the count written for each row.
      int defaultnr = 1;

      FenvitoDataTable zdt_tpl = zdt_liz.CreateTemplate(dbc_user);
      foreach (int key in tslLizenzen.Keys)
      {
        int i = (key & 0x7F);
        int j = (int)tslLizenzen[key];

        // The inner loop runs once, so each key with a positive count yields one row with Programm
        // = key & 0x7F and Lizenzen = min(count, defaultnr); for example, a count of 3 writes 1.
        if (j > 0)
          for (int k = 0; k < 1; k++)
          {
            zdt_tpl.AddRow();

            if (j > defaultnr) // default license-count
            {
              zdt_tpl["Lizenzen"] = defaultnr;
              Trace.WriteLine(i + k + " " + defaultnr + " (+)");
            }
            else
            {
              zdt_tpl["Lizenzen"] = j;
              Trace.WriteLine(i + k + " " + j + " (*)");
            }
            zdt_tpl["LizenzCode"] = key;
            zdt_tpl["Programm"] = i + k;
            zdt_tpl["aBezeichnung"] = GetFriendlyName(key);

            j -= defaultnr;
            if (i >= MinGroupLicNr || j <= 0)
              break;
          }
        Trace.WriteLine(i + " " + tslLizenzen[key] + " (=)");
      }

      zdt_tpl.Last();

      // Walks the template from its end; each pass deletes the current template row, and the loop
      // ends when the cursor reports BOF.
      while (!zdt_tpl.BOF)
      {
        sn = new string[] { zdt_tpl.GetString("LizenzCode"), zdt_tpl.GetString("Programm") };
        // Rows are matched on LizenzCode and Programm: a differing count is overwritten, and a
        // missing row is added.
        if (zdt_liz.LocateEx(new string[]{"LizenzCode","Programm"}, sn))
        {
          if (zdt_liz.GetInt32("Lizenzen") != zdt_tpl.GetInt32("Lizenzen"))
          {
            zdt_liz["Lizenzen"] = zdt_tpl.GetInt32("Lizenzen");
            Trace.WriteLine(zdt_liz.GetString("LizenzCode") + "-" + zdt_liz.GetString("Programm") +
              " >> " + zdt_liz.GetString("Lizenzen"), "MOD_LIZ");
          }
        }
        else
        {
          zdt_liz.AddRow();
          zdt_liz["Lizenzen"] = zdt_tpl.GetInt32("Lizenzen");
          zdt_liz["Programm"] = zdt_tpl.GetInt32("Programm");
          zdt_liz["LizenzCode"] = zdt_tpl.GetInt32("LizenzCode");
          zdt_liz["aBezeichnung"] = zdt_tpl.GetString("aBezeichnung");
          Trace.WriteLine(zdt_liz.GetString("LizenzCode") + "-" + zdt_liz.GetString("Programm") +
            " >> " + zdt_liz.GetString("Lizenzen"), "ADD_LIZ");
        }
        zdt_liz["Aktiv"] = true;
        zdt_tpl.DeleteRow();
      }

      // The first row with code 0 is kept even though the list does not name it.
      if (zdt_liz.Locate("LizenzCode", "0"))
        zdt_liz["Aktiv"] = true;

      zdt_liz.Last();
      // Backward pass: active rows are stepped over with Prior, and inactive ones are deleted.
      while (!zdt_liz.BOF)
      {
        if (zdt_liz.GetBoolean("Aktiv"))
        {
          zdt_liz.Prior();
          continue;
        }
        else
        {
          Trace.WriteLine(zdt_liz.GetString("LizenzCode") + "-" + zdt_liz.GetString("Programm") +
            " >> " + zdt_liz.GetString("Lizenzen"), "DEL_LIZ");
          zdt_liz.DeleteRow();
        }
      }
      // The cached table zdt is resynced only after a successful save.
      if (zdt_liz.Update())
        zdt.Resync();
      return true;
    }

    /// <summary>
    /// Sets Gesperrt on the first cached row with this code; unknown codes, and calls before Init,
    /// change nothing.
    /// </summary>
    public static void SetLicenseLock(int lzt, bool Looked)
    {
      if (!bInit)
        return;
      if (zdt.Locate("LizenzCode", lzt.ToString()))
      {
        zdt["Gesperrt"] = Looked ? 1 : 0;
      }
    }

    /// <summary>
    /// Reads as locked before Init and for codes missing from the table.
    /// </summary>
    public static bool GetLicenseLock(int lzt)
    {
      if (!bInit)
        return true;
      return !zdt.Locate("LizenzCode", lzt.ToString()) || zdt.GetInt32("Gesperrt") == 1;
    }

    #endregion

    #region License usage information

    public static IList GetLicenseList()
    {
      // For each code with a positive count (code 0 excluded), returns the code, name, total count
      // and number of distinct station UIDs seen alive within the last 600 seconds. Returns null
      // before Init or when the query fails.
      if (!bInit)
        return null;
      IList ilRes = null;
      try
      {
        ilRes = dbc.getmore(@"SELECT x.LizenzCode,x.aBezeichnung,x.Lizenzen,SUM(x.Akt_Liz) FROM ("+
            @"SELECT l.LizenzCode,l.aBezeichnung,SUM(l.Lizenzen) AS Lizenzen,IFNULL(t.Akt_Liz,0) AS Akt_Liz" +
            @" FROM Lizenzen l LEFT JOIN ("+
            @"SELECT s.LizenzCode,COUNT(s.Lizenzcode) AS Akt_Liz FROM ("+ 
            @"SELECT Lizenzcode,UID FROM Aktive_Lizenzen WHERE (UNIX_TIMESTAMP(NOW()) - UNIX_TIMESTAMP(dateAlive))<" + 600 + " AND Lizenzcode<>0 GROUP BY Lizenzcode,UID) s GROUP BY s.Lizenzcode) t ON l.Lizenzcode=t.Lizenzcode WHERE l.Lizenzen > 0 AND l.Lizenzcode <> 0 GROUP BY l.Lizenzcode) x GROUP BY x.Lizenzcode ORDER BY x.Lizenzcode");
      }
      catch (Exception ex)
      {
        string msg = ex.Message;
        Trace.WriteLine(ex, "SQL");
      }
      return ilRes;
    }

    public static IList GetUserList(LizenzTyp lztp)
    {
      if (!bInit)
        return null;

      // Lists the users of one type that were alive within the last 600 seconds; the last column
      // is true for rows carrying this station's key.
      return dbc.getmore("SELECT aUser,aMandant,dateAktiviert,(UID = '" + SqlText(stationKey) + "') FROM Aktive_Lizenzen WHERE LizenzCode=" + (int)lztp + " AND (UNIX_TIMESTAMP(NOW()) - UNIX_TIMESTAMP(dateAlive)) < " + 600 + " ORDER BY aUser,aMandant");
    }

    public static IList GetUserList(string Mandant)
    {
      if (!bInit)
        return null;

      // Lists the sessions of one client, stored as LizenzCode 0 rows, that were alive within the
      // last 600 seconds.
      return dbc.getmore("SELECT aUser,dateAktiviert,MandConnID FROM Aktive_Lizenzen WHERE aMandant='" + SqlText(Mandant) + "' AND LizenzCode=0 AND (UNIX_TIMESTAMP(NOW()) - UNIX_TIMESTAMP(dateAlive)) < " + 600 + " ORDER BY aUser,dateAktiviert");
    }

    /// <summary>
    /// Escapes backslashes and doubles quotes for a quoted SQL literal; for example, a'b becomes
    /// a''b, and null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
      if (value == null)
        return "";
      return value.Replace("\\", "\\\\").Replace("'", "''");
    }
    #endregion




		/// <summary>
		/// Return license certificate
		/// </summary>
		/// <param name="l">valid license</param>
		/// <returns>license certificate as PlainText</returns>
		public static string Get_C2V(Lizenz l)
		{
			// Returns an empty string before Init and for a null or invalid license.
			if (!bInit)
				return "";
			if (l == null)
				return "";
			if (!l.bValid)
				return "";
			return l.Get_C2V();
		}

		/// <summary>
		/// Return the license number
		/// </summary>
		/// <param name="l">valid license</param>
		/// <returns>use license number</returns>
    public static string Get_LizenzNr(Lizenz l)
    {
      if (!bInit)
        return "";
      if (l == null)
        return "";
      if (!l.bValid)
        return "";
      // Built once from the first license passed, then reused for every later license: the fixed
      // prefix, the ID padded to 10 digits, and NetType padded to 3. For example, ID 42 and
      // NetType 7 give "-0000000042-007" after the prefix.
      if (lizenzNr == "")
        lizenzNr = String.Concat("ZPAV-", l.ID.ToString("D10"), '-', l.NetType.ToString("D3"));
      return lizenzNr;
    }
    /// <summary>
    /// Empty until Get_LizenzNr has run.
    /// </summary>
    public static string LizenzNr
    {
      get { return lizenzNr; }
    }

	public static int Get_LicCount(Lizenz l,int Liz_Num)
	{
	  // Returns -1 before Init; otherwise the count comes from the license for Liz_Num.
	  if (!bInit)
		return -1;
	  return l.LicCount(Liz_Num);
	}

	public static DateTime Get_EndDate()
	{
	  // Returns DateTime.MinValue before Init, or before a hardware check has run in _OpenLicense.
	  if (!bInit)
		return DateTime.MinValue;
	  return dEndDate;
	}

    private static string CreateStationKey()
    {
      // Builds a 16-character key by MD5-hashing the system volume serial, the Windows product ID
      // digits, the user name and the machine name. Each input has its own fallback, and any other
      // failure yields a random key starting with '*'.
      uint uVol = 1244630096;

      try
      {
        uint uVolSerial = 0;
        uint uVolMaxLen = 0;
        uint uVolFlags = 0;
        StringBuilder sb1 = new StringBuilder(256);
        StringBuilder q1 = new StringBuilder(256);
        try
        {
          // The serial is used only when the call returns 1; otherwise the preset value stays.
          int i = GetVolumeInformation(Path.GetPathRoot(Environment.SystemDirectory), sb1, 256, ref uVolSerial, ref uVolMaxLen, ref uVolFlags, q1, 256);
          if (i == 1)
            uVol = uVolSerial;
        }
        catch
        {
          uVol = 1244630096;
        }

        string pid = "";
        RegistryKey rk = null;
        try
        {
          // A missing key or ProductId value leaves pid empty: a null value throws inside
          // ToString, and the exception is swallowed. The second key and then a fixed value are
          // tried next.
          rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
          if (rk != null)
            pid = rk.GetValue("ProductId").ToString();
          if (pid == "")
          {
            rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion");
            if (rk != null)
              pid = rk.GetValue("ProductId").ToString();
          }
        }
        catch { }
        if (string.IsNullOrEmpty(pid))
          pid = @"52200-ABC-1234567-89012";

        if (rk != null)
          rk.Close();

        // Only digits are kept; too many digits, or none at all, make Convert throw, and the fixed
        // fallback is used.
        StringBuilder isb = new StringBuilder(17);
        foreach (char c in pid)
        {
          if (c >= '0' && c <= '9')
            isb.Append(c);
        }
        long uPid;
        try
        {
          uPid = Convert.ToInt64(isb.ToString());
        }
        catch
        {
          uPid = 7599365324487658536;
        }

        // The hash input is 4 bytes of serial, 8 bytes of product number, then user name + '*' and
        // machine name + '#' in the default ANSI code page.
        MemoryStream ms = new MemoryStream();
        byte[] tb;
        tb = BitConverter.GetBytes(uVol);
        ms.Write(tb, 0, tb.Length);
        tb = BitConverter.GetBytes(uPid);
        ms.Write(tb, 0, tb.Length);

        // gather user/station information
        try
        {
          tb = ASCIIEncoding.Default.GetBytes(Environment.UserName + '*');
          ms.Write(tb, 0, tb.Length);
        }
        catch { }
        try
        {
          tb = ASCIIEncoding.Default.GetBytes(Environment.MachineName + '#');
          ms.Write(tb, 0, tb.Length);
        }
        catch { }

        // Rewinds the stream so MD5 reads it from the start.
        ms.Seek(0, System.IO.SeekOrigin.Begin);
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] hb = md5.ComputeHash(ms);
        int num = 0;
        isb = new StringBuilder(24);
        byte ib;
        // Each of the 16 hash bytes is reduced mod 35: 0–25 become 'A'–'Z' (65 + ib) and 26–34
        // become '1'–'9' (23 + ib). For example, 200 → 25 → 'Z' and 100 → 30 → '5'.
        for (int i = 0; i < 16; i++)
        {
          ib = (byte)(hb[i] % 35);
          num += ib * (i + 1) * 321;
          isb.Append((char)((ib < 26 ? 65 : 23) + ib));// A-Z,1-9
        }
        ms.Close();
        return isb.ToString();
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message, "HASPer");
        // The GUID text from index 20 is "xxxx-xxxxxxxxxxxx"; removing the dash leaves 16 hex
        // digits, so this key has 17 characters and starts with '*'.
        return "*" + Guid.NewGuid().ToString().Substring(20).Replace("-", "").ToUpper();
      }
    }

    public static DateTime GetConnAliveTS(int ConnID, int UserID)
    {
      // Returns the dateAlive of the first session row (Programm 0) for this connection and user.
      // Returns MinValue when no such row exists or the connection is not open.
      if (dbc.State != System.Data.ConnectionState.Open)
        return DateTime.MinValue;
      using (DataReaderEx dre = dbc.getResultReaderEx("SELECT dateAlive FROM Aktive_Lizenzen WHERE Programm=0 AND MandConnID="+ConnID+" AND UserID="+UserID))
      {
        while (dre.Read())
        {
          Trace.WriteLine(dre.GetDateTime(0).ToString(), "IsAlive");
          return dre.GetDateTime(0);
        }
      }
      return DateTime.MinValue;
    }

    #region Temporarily suspend license utilisation
    /// <summary>
    /// Suspend and Resume act through the first open license's SuspendAll and ResumeAll, and do
    /// nothing when no license is open.
    /// </summary>
    public static void Suspend()
    {
      if (liz.Count > 0)
        liz[0].SuspendAll();
    }

    public static void Resume()
    {
      if (liz.Count > 0)
        liz[0].ResumeAll();
    }
    #endregion
	}
}
