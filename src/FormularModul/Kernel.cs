/*
 * Loads Crystal Reports form definitions from files, from the database and from a local file
 * cache, prepares them for output, and prints them either through a print dialog or through a
 * stored quick-print setup. Stored forms are bzip2-compressed report files. LoadDataFromCacheEx
 * names cache files after the form ID, a packed timestamp and a version, and LoadFormularFromArray
 * decompresses, validates and loads the bytes through a temporary file. Printer settings move as
 * PRINTER_PARAMS2 between the DruckerParam table, Windows printer settings and the report's
 * PrintOptions. PrepareReport binds data, applies logon info and then stores DocParams in a field
 * that the SetParameter overloads read, so it must run before printing. FullRefresh rescans stored
 * forms for codes, rewrites subreport layouts from the formulartor tables and saves the forms
 * back.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Reflection;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Text;

using Microsoft.Win32;

using CrystalDecisions;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

using Fenvito.Globalization;
using Fenvito.Mailing;
using Benutzerverwaltung;
using Mandanten;
using WindowsControlLibrary;
using WindowsControlLibrary.Data;
using Bzip2 = WindowsControlLibrary.Bzip2;

using PaperSize = System.Drawing.Printing.PaperSize;
using PaperSource = System.Drawing.Printing.PaperSource;
using ISCRBoxObject = CrystalDecisions.ReportAppServer.ReportDefModel.ISCRBoxObject;
using ISCRDrawingObject = CrystalDecisions.ReportAppServer.ReportDefModel.ISCRDrawingObject;

namespace FormularModul
{
  /// <summary>
  /// Schnittstelle zu Crystal Reports ab Version 11
  /// </summary>
  public class Kernel : IKernel
  {
    #region Enumerationen
    /// <summary>
    /// Outcome of the most recent LoadPrinterParams lookup, kept in error_code. QuickPrint reads it
    /// when no printer name came back, to tell NO_USER (no matching DruckerParam row) apart from
    /// the other failures.
    /// </summary>
    private enum EC : int { OK=0, NO_USER=1, UNKNOWN_PRINTER=2, UNKNOWN_ERROR=3 };
    #endregion

    #region public void Kernel.Parameter
    /// <summary>
    /// Gates the Trace entry lines written by the constructors, DisposeDocument, CreateViewer and
    /// GetKeywordsInReport; QuickPrint and LoadFormular trace regardless of it.
    /// </summary>
    protected bool logKernelBase = true;
    #endregion

    #region private Kernel.Variablen
    private Fenvito.Mailing.MailMessage emailHeader;
    /// <summary>
    /// Supplies the database connection, the cached DSN used by BuildDSN and the UserID used to
    /// filter the DruckerParam queries.
    /// </summary>
    private Benutzerverwaltung.User user;

    /// <summary>
    /// Shared by all instances and set once in the static constructor. It ends in a backslash, so
    /// cache file names are appended directly without a separator.
    /// </summary>
    private static string cachePath;
    private DB_Connection dbConn;
    /// <summary>
    /// SELECT prefix to which LoadFormularFromDB appends a numeric ID. Its table and ID column
    /// depend on which constructor ran.
    /// </summary>
    private string query;
    /// <summary>
    /// FormParam list stored by PrepareReport and read by both parameter-setting overloads. Before
    /// PrepareReport runs it is null, and every parameter then falls back to its report default or
    /// to a value chosen by type.
    /// </summary>
    private ArrayList docParams;
    /// <summary>
    /// Filled, together with nVersion, by LoadDataFromCacheEx(int) from the Timestamp and Version
    /// columns. LoadFormular returns lastTimestamp to its caller, and both values form part of the
    /// cache file name.
    /// </summary>
    private DateTime lastTimestamp;
    private int nVersion;

    private DateTime startTick;
    private bool previewMode;

    /// <summary>
    /// Column ordinals resolved once in the constructor, so rows are read and written by index
    /// afterwards. The subreport constructor sets iFormularGrpID and iTimestamp to 0 and never
    /// assigns iMatchcode, so those three are meaningful only for the formulare table.
    /// </summary>
    private int iFormularID;
    private int iFormularGrpID;
    private int iName;
    private int iFilename;
    private int iMatchcode;
    private int iBlobDaten;
    private int iTimestamp;

    private EC error_code;
    /// <summary>
    /// Characters that cause a subreport parameter whose name starts with "Pm-" to be skipped when
    /// parameter values are assigned.
    /// </summary>
    private char[] cc_skip = new char[] { '.', '?', '$' };
    /// <summary>
    /// Upper-cased text of the report's DRUCKERCODE text object. PrintIt resets it on every call,
    /// so a report without that object leaves it empty.
    /// </summary>
    private string CC_String = "";
    /// <summary>
    /// Caches formulartor_obj tables by subreport form code during FullRefresh, so each code is
    /// queried at most once per refresh. FullRefresh clears it before starting.
    /// </summary>
    private SortedList slZDT = new SortedList();
    #endregion

    #region private Kernel.statische Variablen
    private static Type _PaperSource;
    /// <summary>
    /// Handle to the non-public "kind" field of PaperSource, which holds the raw numeric source
    /// kind. CRToWin and WinToCR match printer sources against Crystal paper sources by this
    /// number.
    /// </summary>
    private static FieldInfo fiPSrcKind;
    private static Type _DrwObj;
    /// <summary>
    /// All non-public instance properties of DrawingObject. SetData searches them for the one typed
    /// ISCRDrawingObject to reach the line geometry.
    /// </summary>
    private static PropertyInfo[] piDrwObj;
    private static Type _BoxObj;
    /// <summary>
    /// Non-public BoxObject property of type ISCRBoxObject, found by the loop below. It stays null
    /// if no such property exists, and SetData reads box geometry through it.
    /// </summary>
    private static PropertyInfo piBoxObj;
    #endregion

    #region Konstruktoren
    /// <summary>
    /// statischer Konstruktor der Klasse Kernel
    /// </summary>
    static Kernel()
    {
      _PaperSource = typeof(PaperSource);
      fiPSrcKind = _PaperSource.GetField("kind",
                        BindingFlags.Instance | BindingFlags.NonPublic);
      _DrwObj = typeof(DrawingObject);
      piDrwObj = _DrwObj.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic);
      _BoxObj = typeof(BoxObject);
      piBoxObj = null;

      // The cache directory is created once per process; Directory.CreateDirectory also creates
      // any missing parent folders.
      cachePath = User.AppDataPath + "\\Cache\\";
      FileIOPermission fiop = new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, cachePath);
      if (!Directory.Exists(cachePath))
      {
        Directory.CreateDirectory(cachePath);
      }

      // Takes the first non-public BoxObject property of type ISCRBoxObject and stops searching.
      foreach (PropertyInfo pi in _BoxObj.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic))
      {
        if (pi.PropertyType.Equals(typeof(ISCRBoxObject)))
        {
          piBoxObj = pi;
          break;
        }
      }

      #region Kopierschutz
      {
        // Looks for the loaded assembly whose name matches the executable file name and compares a
        // prefix of its Base64 public key token with a fixed value. If no assembly matches, if the
        // token differs, or if anything throws (for example an unsigned assembly with no token),
        // type initialization fails with BadImageFormatException, so no Kernel can be used in this
        // process.
        bool bOK = false;
        try
        {
          string exe_name = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
          foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
          {
            AssemblyName an = ass.GetName();
            if (String.Compare(an.Name, exe_name, true) == 0)
            {
              bOK = Convert.ToBase64String(an.GetPublicKeyToken()).Substring(0, 11).CompareTo("xej3iH2Wpj0") == 0 ? true : false;
              break;
            }
          }
        }
        catch
        {
          bOK = false;
        }
        if (!bOK)
        {
          throw new BadImageFormatException();
        }
      }
      #endregion
    }

    /// <summary>
    /// Sets up the kernel for the formulare table. The "WHERE FALSE" query returns the columns
    /// without any rows, and is used here only to resolve column ordinals.
    /// </summary>
    internal Kernel(Benutzerverwaltung.User user)
    {
      Trace.WriteLineIf(logKernelBase, "Kernel::.ctor(1)", "|\\/|");
      this.user  = user;
      dbConn     = user.Datenbankverbindung;
      query      = "SELECT * FROM formulare WHERE FormularID=";
      FenvitoDataTable z = new FenvitoDataTable(dbConn, "SELECT * FROM formulare WHERE FALSE");
      iFormularID    = z.GetOrdinal("FormularID");
      iFormularGrpID = z.GetOrdinal("FormularGrpID");
      iName          = z.GetOrdinal("aName");
      iFilename      = z.GetOrdinal("aFilename");
      iMatchcode     = z.GetOrdinal("aMatchcode");
      iBlobDaten     = z.GetOrdinal("blobDaten");
      iTimestamp     = z.GetOrdinal("Timestamp");
    }

    /// <summary>
    /// Sets up the kernel for the formulartor_subrpt table, keyed by SubRptID.
    /// LoadFormularFromFile's subreport branch writes only SubRptID (by name) and the blob column,
    /// so the ordinals left at 0 here are never written for this table.
    /// </summary>
    public Kernel(User user, bool bFormulartor)
    {
      Trace.WriteLineIf(logKernelBase, "Kernel::.ctor(2)", "|\\/|");
      this.user = user;
      dbConn = user.Datenbankverbindung;
      query = "SELECT * FROM formulartor_subrpt WHERE SubRptID=";
      FenvitoDataTable z = new FenvitoDataTable(dbConn, "SELECT * FROM formulartor_subrpt WHERE FALSE");
      iFormularID = z.GetOrdinal("SubRptID");
      iFormularGrpID = 0;
      iName = z.GetOrdinal("aName");
      iFilename = z.GetOrdinal("aFilename");
      iBlobDaten = z.GetOrdinal("blobDaten");
      iTimestamp = 0;
    }
    #endregion

    #region public ArrayList Kernel.ExtractTables(object Report)
    public ArrayList ExtractTables(object Report) { return null; }
    #endregion
    #region public List<string> Kernel.ExtractTableFieldNames(object Table)
    public List<string> ExtractTableFieldNames(object Table) { return null; }
    #endregion
    #region public List<string> Kernel.ExtractGroupFieldNames(object Report)
    public List<string> ExtractGroupFieldNames(object Report) { return null; }
    #endregion
    #region public List<string> Kernel.ExtractParamFieldNames(object Report)
    public List<string> ExtractParamFieldNames(object Report) { return null; }
    #endregion

    #region public string Kernel.CachePath
    public string CachePath { get { return cachePath; } }
    #endregion

    #region public DateTime Kernel.LastTimestamp
    /// <summary>
    /// Timestamp of the form most recently looked up by LoadDataFromCacheEx(int); it is not reset
    /// when a lookup finds no row.
    /// </summary>
    public DateTime LastTimestamp { get { return lastTimestamp; } }
    #endregion

    #region public bool Kernel.PreviewMode

    /// <summary>
    /// FormularModul im PreviewMode
    /// </summary>
    public bool PreviewMode
    {
      get { return previewMode; }
      set { previewMode = value; }
    }
    #endregion

    #region public bool Kernel.FaxLizenz
    public bool FaxLizenz { get { return false; } }
    #endregion

    #region public string Kernel.Warnings
    public string Warnings { get { return ""; } }
    #endregion

    #region public Fenvito.Mailing.MailMessage EmailHeader
    public Fenvito.Mailing.MailMessage EmailHeader
    {
      get
      {
        return this.emailHeader;
      }
      set
      {
        this.emailHeader = value;
      }
    }
    #endregion

    #region Kernel.SetLogOnInfo(ref ReportDocumentHolder RDH, string user, string password)
    /// <summary>
    /// Writes user, password, DSN and database name into the logon info of every table in every
    /// subreport first, then into the main report's tables. Tables whose "Database DLL" attribute
    /// names the field-definition or ADO.NET driver are skipped, because they get data from
    /// SetDataSource in PrepareReport. Each table has its own try block, so a failure is traced and
    /// the remaining tables are still handled. The holder is taken by ref but never replaced.
    /// </summary>
    public void SetLogOnInfo(ref ReportDocumentHolder RDH, String user, String password)
    {
      ReportDocument reportdoc = RDH.ReportDoc as ReportDocument;
      ReportDocument.EnableEventLog(EventLogLevel.ErrorMessage);
      // After the first successful call, BuildDSN returns the DSN cached on the user without
      // touching the registry again.
      string dsn = this.BuildDSN();

      foreach (object reportObject in reportdoc.ReportDefinition.ReportObjects)
      {
        if (reportObject is SubreportObject)
        {
          SubreportObject so = reportObject as SubreportObject;
          ReportDocument rpDoc = so.OpenSubreport(so.SubreportName);
          foreach(CrystalDecisions.CrystalReports.Engine.Table tab in rpDoc.Database.Tables)
          {
            try
            {
              TableLogOnInfo oLogOnInfo = tab.LogOnInfo;
              CrystalDecisions.Shared.ConnectionInfo ci = oLogOnInfo.ConnectionInfo;
              try
              {
                // If the attribute collection is empty or the lookup throws, the table is treated
                // as a database table and receives the logon info.
                if (ci.Attributes.Collection.Count > 0)
                {
                  string dll = ci.Attributes.Collection.Lookup("Database DLL").ToString();
                  if (dll == "crdb_fielddef.dll" || dll== "crdb_adoplus.dll") continue;
                }
              }
              catch (Exception ex)
              {
                string mess = ex.Message;
                Trace.WriteLine(ex.Message, "FormView Lookup");
              }
              ci.UserID = user;
              ci.Password = password;
              ci.ServerName = dsn;
              ci.DatabaseName = this.dbConn.Database;              
              tab.ApplyLogOnInfo(oLogOnInfo);
            }
            catch(Exception ex)
            {
              string mess = ex.Message;
              Trace.WriteLine(ex.Message, "FormView Apply");
            }
          }
        }
      }

      // Tests connectivity on main-report tables with a known connection type, in order, until one
      // test succeeds. The test result does not affect the return, because the method returns
      // nothing.
      bool bFirst = false;
      foreach (CrystalDecisions.CrystalReports.Engine.Table  tab in reportdoc.Database.Tables)
      {
        try
        {
          TableLogOnInfo oLogOnInfo = tab.LogOnInfo;
          CrystalDecisions.Shared.ConnectionInfo ci = oLogOnInfo.ConnectionInfo;
          try
          {
            if (ci.Attributes.Collection.Count > 0)
            {
              string dll = ci.Attributes.Collection.Lookup("Database DLL").ToString();
              if (dll == "crdb_fielddef.dll" || dll == "crdb_adoplus.dll") continue;
            }
          }
          catch (Exception ex)
          {
            string mess = ex.Message;
            Trace.WriteLine(ex.Message, "FormView Lookup");
          }
          ci.UserID = user;
          ci.Password = password;
          ci.ServerName = dsn;
          ci.DatabaseName = this.dbConn.Database;          
          tab.ApplyLogOnInfo(oLogOnInfo);
        }
        catch(Exception ex)
        {
          string mess = ex.Message;
          Trace.WriteLine("Tabelle: " + tab.Name + " / Exception: " + ex.Message, "FormView");
        }
        if (tab.LogOnInfo.ConnectionInfo.Type != CrystalDecisions.Shared.ConnectionInfoType.Unknown)
        {
          if (!bFirst)
          {
            bFirst = tab.TestConnectivity();
          }
        }
      }
    }
    #endregion

    #region LoadFormularFromFile
    /// <summary>
    /// Loads a report file, collects its form codes, compresses the raw file bytes with bzip2 at
    /// level 9 and stores them in the current row of zdt. Returns null when the filename is null or
    /// the file cannot be loaded or compressed. For table names other than FORMULARE and
    /// FORMULARTOR_SUBRPT it returns the holder without touching zdt. With bNew the table is
    /// cleared and a fresh row is added.
    /// </summary>
    public ReportDocumentHolder LoadFormularFromFile(ref FenvitoDataTable zdt, bool bNew, String filename, int FormID)
    {
      if (filename==null) return null;
      Stream stream;
      byte[] buffer_in;
      byte[] buffer_out;
      ReportDocument rpd = null;

      try
      {
        rpd = new ReportDocument();
        rpd.Load(filename);
        // Opened a second time to read the raw bytes that get compressed. FileShare.ReadWrite
        // allows this open alongside other handles to the same file.
        stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      }
      catch
      {
        MessageBox.Show
        (
          Sprachtools.Translate("Das Formular konnte nicht ge\xF6ffnet werden."),
          Sprachtools.Translate("Fehler beim \xD6ffnen der Datei."),
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation
        );

        return null;
      }
      // Form codes are joined with '|' in the sorted list's key order; two keys k1 and k2 give
      // "k1|k2", and no codes give an empty string.
      SortedList slBookmarks = ScanReport(rpd);
      string formCodes = "";
      foreach (DictionaryEntry de in slBookmarks)
      {
        formCodes += de.Key.ToString() + '|';
      }
      formCodes = formCodes.TrimEnd('|');
      buffer_in = new byte[stream.Length];
      stream.Read(buffer_in, 0, (int)stream.Length);
      stream.Close();
      buffer_out = Bzip2.BzipStream.Compress(buffer_in, 9);
      // The compressor reports errors through GetLastError rather than by throwing, so the status
      // must be checked right after Compress.
      if (Bzip2.BzipStream.GetLastError() != 0)
      {
        MessageBox.Show
        (
          Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
          Sprachtools.Translate("Fehler bei der Kompression."),
          MessageBoxButtons.OK, MessageBoxIcon.Exclamation
        );
        return null;
      }

      if (bNew) zdt.Clear();
      ReportDocumentHolder RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, rpd, filename,"",FormID);

      switch (zdt.TableName.ToUpper())
      {
        case "FORMULARE":
          // A new row needs these defaults. Existing rows keep their ID, group, name and
          // matchcode, and only the file name, codes and blob change.
          if (bNew || zdt.RowCount == 0)
          {
            zdt.AddRow();
            zdt[iFormularID] = 0;
            zdt[iFormularGrpID] = 0;
            zdt[iName] = "";
            zdt[iMatchcode] = "";
          }
          // Stores only the file name. For example "C:\forms\invoice.rpt" becomes "invoice.rpt".
          zdt[iFilename] = Path.GetFileName(filename);
          zdt["aFormcodes"] = formCodes;
          break;
        case "FORMULARTOR_SUBRPT":
          if (bNew || zdt.RowCount == 0)
          {
            zdt.AddRow();
            zdt["SubRptID"] = 0;
          }
          break;
        default: return RDH;
      }

      // Reached only for the two known table names, so the compressed blob is written into the row
      // that was just filled.
      zdt[iBlobDaten] = buffer_out;
      return RDH;
    }
    #endregion

    #region LoadFormularFromArray(byte[] buffer_in, int FormID)
    /// <summary>
    /// Wraps the loaded document in a holder with no file name and no parameter name. The document
    /// is null if loading failed.
    /// </summary>
    public ReportDocumentHolder LoadFormularFromArray(byte[] buffer_in, int FormID)
    {
      return new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, LoadFormularFromArray(buffer_in), null, null, FormID);
    }
    #endregion

    #region LoadFormularFromArray(byte[] buffer_in)
    /// <summary>
    /// Bytes starting with "BZh" (the bzip2 stream header) are decompressed; any other bytes are
    /// taken as an uncompressed report. CheckBuffer throws on bad data. ReportDocument.Load needs a
    /// path, so the bytes go to a uniquely named temp file, which the finally block deletes on
    /// every path. Errors go to the notification helper and the method returns null.
    /// </summary>
    public ReportDocument LoadFormularFromArray(byte[] buffer_in)
    {
      ReportDocument rpd = null;
      string filename = null;
      
      try
      {
        int nerr=-1;
        byte[] buffer_out;

        // Requires more than three bytes, so a buffer that is only "BZh" is treated as raw data
        // and then fails the size check.
        if (buffer_in.Length > 3 && 
            buffer_in[0] == (byte)'B' && buffer_in[1] == (byte)'Z' && buffer_in[2]==(byte)'h')
        {
          buffer_out = Bzip2.BzipStream.Decompress(buffer_in);
          nerr = Bzip2.BzipStream.GetLastError();
        }
        else
        {
          buffer_out = buffer_in;
          nerr = 0;
        }

        if(CheckBuffer(ref buffer_out, nerr))
        {
          // The name is "~" plus a GUID's 32 hex digits plus ".tmp", so parallel loads never share
          // a file.
          filename = Path.GetTempPath() + "~" + System.Guid.NewGuid().ToString().Replace("-", "") + ".tmp";
          FileStream fs = File.Create(filename);
          fs.Write(buffer_out, 0, buffer_out.Length);
          fs.Close();
          Trace.WriteLine("New Doc");
          rpd = new ReportDocument();
          Trace.WriteLine("Load Doc +");
          rpd.Load(filename);
          Trace.WriteLine("Load Doc -");
        }
      }
      catch (Exception exc)
      {
        FenvitoEvents.Notification(exc, Sprachtools.Translate("Fehler beim Laden des Formulars"));
      }
      finally
      {
        if(filename != null && File.Exists(filename))
          File.Delete(filename);
      }
      return rpd;
    }
    #endregion

    #region LoadFormularDataFromArray(byte[] buffer_in)
    /// <summary>
    /// Decodes and validates the same way as LoadFormularFromArray but returns the raw report bytes
    /// instead of loading them. It returns null on any decompression or validation failure.
    /// </summary>
    public byte[] LoadFormularDataFromArray(byte[] buffer_in)
    {
      byte[] buffer_out=null;

      try
      {
        int nerr=-1;

        if (buffer_in.Length > 3 && 
            buffer_in[0] == (byte)'B' && buffer_in[1] == (byte)'Z' && buffer_in[2]==(byte)'h')
        {
          buffer_out = Bzip2.BzipStream.Decompress(buffer_in);
          nerr = Bzip2.BzipStream.GetLastError();
        }
        else
        {
          buffer_out = buffer_in;
          nerr = 0;
        }

        if (!CheckBuffer(ref buffer_out, nerr)) buffer_out = null;
      }
      catch (Exception exc)
      {
        buffer_out = null;
        FenvitoEvents.Notification(exc, Sprachtools.Translate("Fehler beim Laden des Formulars"));
      }

      return buffer_out;
    }
    #endregion

    #region CheckBuffer(ref byte[] buffer_out, int err)
    /// <summary>
    /// Never returns false: every failed check throws ApplicationException, and callers catch it.
    /// Order: decompression status, null buffer, a fixed four-byte header, then a minimum length of
    /// 4000 bytes. Buffers of four bytes or fewer skip the header test but then fail the size test.
    /// A 3999-byte buffer with a correct header is still rejected.
    /// </summary>
    private bool CheckBuffer(ref byte[] buffer_out, int err)
    {
      if(err != 0)
        throw new ApplicationException("Bei der Dekomprimierung der Reportdatei ist ein Fehler aufgetreten (FehlerNr. " + err + ").");
      if(buffer_out == null)
        throw new ApplicationException("Die Reportdatei ist leer.");
      if(buffer_out.Length > 3)
        if(buffer_out[0] != 0xd0
          || buffer_out[1] != 0xcf
          || buffer_out[2] != 0x11
          || buffer_out[3] != 0xe0)
          throw new ApplicationException("Die Reportdatei hat ein ung\xFCltiges Format.");
      if(buffer_out.Length < 4000)
        throw new ApplicationException("Die Reportdatei ist zu klein (Länge=" + buffer_out.Length + ").");
      return true;
    }
    #endregion

    #region LoadFormularFromDB
    /// <summary>
    /// With Resync the table is reloaded by the ID query; without it the table's current first row
    /// is used whatever its ID. Returns null only when no row exists. If the blob cannot be loaded,
    /// the holder still comes back, with a null ReportDoc.
    /// </summary>
    public ReportDocumentHolder LoadFormularFromDB(ref FenvitoDataTable Zdt, int ID, bool Resync)
    {
      if (Resync) Zdt.Resync(query + ID);
      if (Zdt.RowCount == 0) return null;
      Zdt.First();
      ReportDocument rpt = LoadFormularFromArray(Zdt.GetArray(iBlobDaten));
      return new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, rpt, "", "", ID);        
    }
    #endregion

    #region LoadDataFromCache
    /// <summary>
    /// Reads a whole cache file into memory. Returns null for a null name, a missing file or a
    /// failed open, so callers treat any failure as a cache miss.
    /// </summary>
    public byte[] LoadDataFromCache(string filename)
    {
      if (filename==null) return null;
      Stream stream;
      byte[] buffer = null;

      try
      {
        string pathname = cachePath + filename;
        if (!File.Exists(pathname)) return null;
        stream = new FileStream(pathname, FileMode.Open, FileAccess.Read, FileShare.Read);
      }
      catch
      {
        return null;
      }

      buffer = new byte[stream.Length];
      stream.Read(buffer, 0, (int)stream.Length);
      stream.Close();
      return buffer;
    }
    #endregion

    #region SaveDataToCache
    /// <summary>
    /// Deletes every cache file whose name shares the first nine characters (the eight hex digits
    /// of the ID plus '-') before writing, so at most one cache file per form remains. For example
    /// "0000002A-18DEC785-007.czf" clears "0000002A-*.czf". Returns false if deleting or writing
    /// fails.
    /// </summary>
    public bool SaveDataToCache(string cache_file, byte[] buffer_in)
    {
      if (cache_file==null) return false;
      string search = cache_file.Remove(9) + "*.czf";
      string[] files = Directory.GetFiles(cachePath, search);
      try
      {
        foreach (string file in files) File.Delete(file);
        FileStream fs = File.Create(cachePath + cache_file);
        fs.Write(buffer_in, 0, buffer_in.Length);
        fs.Close();
      }
      catch
      {
        return false;
      }
      return true;
    }
    #endregion

    #region LoadFormular
    /// <summary>
    /// Goes through the cache lookup by ID. When no row exists or the blob is empty, TimeStamp is
    /// DateTime.MinValue and null is returned; otherwise TimeStamp is the row's Timestamp column.
    /// </summary>
    public ReportDocumentHolder LoadFormular(int FormID, out DateTime TimeStamp)
    {
      Trace.WriteLineIf(true, "Kernel::LoadFormular(1)", "|\\/|");
      byte[] buffer_in = LoadDataFromCacheEx(FormID);
      if (buffer_in != null && buffer_in.Length > 0)
      {
        TimeStamp = lastTimestamp;
        return LoadFormularFromArray(buffer_in, FormID);
      }
      TimeStamp = DateTime.MinValue;
      return null;
    }
    #endregion

    #region LoadDataFromCacheEx
    /// <summary>
    /// Reads Timestamp and Version for the form and stores them in lastTimestamp and nVersion
    /// before building the cache key. Returns null when the form has no row.
    /// </summary>
    public byte[] LoadDataFromCacheEx(int id)
    {
      using (DataReaderEx drx = dbConn.getResultReaderEx("SELECT Timestamp,Version FROM formulare WHERE FormularID=" + id))
      {
        if (drx.Read())
        {
          lastTimestamp = drx.GetDateTime(0);
          nVersion = drx.GetInt32(1);
        }
        else return null;
      }
      return LoadDataFromCacheEx(id, lastTimestamp, nVersion);
    }
    #endregion

    #region LoadDataFromCacheEx
    /// <summary>
    /// Example: ID 42, Version 7, and a timestamp with Year-2004 = 6, month 3, day 15, 12:30:05
    /// pack to 0x18DEC785, giving "0000002A-18DEC785-007.czf". On a cache miss the blob is read
    /// from formulare and written to the cache; the save result is ignored. Returns null if the row
    /// is missing.
    /// </summary>
    public byte[] LoadDataFromCacheEx(int id, DateTime timestamp, int Version)
    {
      #region cache_file
      // 32 Bit FormularID
      // 32 Bit Timestamp
      string timesmall = DateTime2Int32(timestamp).ToString("X8");
      string cache_file = id.ToString("X8") + '-' +
                          timesmall + '-' +
                          Version.ToString("D3") + ".czf";
      #endregion

      // Daten im Cache suchen
      byte[] buffer_in = LoadDataFromCache(cache_file);
      // Daten nicht im Cache
      if (buffer_in==null) 
      {
        // Daten aus BLOB holen
        DataReaderEx drx = dbConn.getResultReaderEx(
          "SELECT blobDaten FROM formulare WHERE FormularID=" + id);
        // The reader is disposed even when Read finds no row.
        using (drx)
        {
          if (drx.Read())
          {
            buffer_in = drx.GetArray(0);
            // Daten in den Cache speichern
            SaveDataToCache(cache_file, buffer_in);
          }
        }
      }
      return buffer_in;
    }
    #endregion

    #region DateTime2Int32
    /// <summary>
    /// Packs the date fields into bit ranges that do not overlap: month 1-12 fits 4 bits, day and
    /// hour fit 5, minute and second fit 6. Milliseconds are dropped, so two timestamps within the
    /// same second give the same value and the same cache file name. Years before 2004 give
    /// negative results. Worked example: 6&lt;&lt;26 + 3&lt;&lt;22 + 15&lt;&lt;17 + 12&lt;&lt;12 +
    /// 30&lt;&lt;6 + 5 = 417253253.
    /// </summary>
    public static long DateTime2Int32(DateTime dt)
    {
      // Jahr-2004   << 26     6 Bit
      //            Monat << 22 4 Bit
      //            Tag   << 17 5 Bit
      //            Stunde<< 12 5 Bit
      //            Minute<<  6 6 Bit
      //            Sekunden=S  Sekunden 6 Bit
      return ((dt.Year-2004) << 26) + (dt.Month << 22) + (dt.Day << 17) + (dt.Hour << 12) + (dt.Minute << 6) + dt.Second;
    }
    #endregion

    #region BuildDSN
    /// <summary>
    /// Returns the DSN already stored on the user if there is one. Otherwise it builds "ZD " plus
    /// the server's first resolved address (or its name) plus the interface, cut to 32 characters.
    /// It then reads the driver key name from the user's registry, resolves the driver path under
    /// ODBCINST.INI and writes a user DSN under ODBC.INI. On any exception it returns the name
    /// built so far, possibly empty, without caching it, so the next call tries again.
    /// </summary>
    public string BuildDSN()
    {
      if (user.DSN != null && user.DSN != "") return user.DSN;
      string dsn = "";
      try
      {
        #region Daten zusammentragen und Key ermitteln
        string iface = dbConn.getIFace;
        string demo = "Software\\Valnefen\\Fenvito Demo\\" + iface;
        string ZD = "ZD ";
        string addr = (new Resolver(dbConn.Server)).DottetAddress(0);
        if (addr != null)
          dsn = ZD + addr + ' ' + iface;
        else
          dsn = ZD + dbConn.Server + ' ' + iface;
        // A 40-character name keeps its first 32 characters; shorter names stay as they are.
        if (dsn.Length > 32) dsn = dsn.Remove(32, dsn.Length - 32);
        #endregion
        #region Treiber ermitteln
        RegistryPermission rp = new RegistryPermission(RegistryPermissionAccess.Read,
                                          @"HKEY_CURRENT_USER\" + demo);
        // A second Assert in the same stack frame without RevertAssert throws a SecurityException,
        // so the permission is reverted, extended with the driver and DSN paths, and asserted
        // again.
        rp.Assert();
        RegistryKey regkey = Registry.CurrentUser.OpenSubKey(demo);
        string idriver = "Software\\ODBC\\ODBCINST.INI\\" + regkey.GetValue("CR_Driver").ToString();
        regkey.Close();

        rp.AddPathList(RegistryPermissionAccess.Read,
                                        @"HKEY_LOCAL_MACHINE\" + idriver);
        rp.AddPathList(RegistryPermissionAccess.AllAccess,
                                        @"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\" + dsn);
        CodeAccessPermission.RevertAssert();
        rp.Assert();
        regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(idriver);
        string driver = regkey.GetValue("Driver").ToString();
        regkey.Close();
        // CreateSubKey opens the DSN key if it exists, so repeated calls overwrite the same
        // values.
        regkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\ODBC\\ODBC.INI\\" + dsn);
        regkey.SetValue("Server", dbConn.Server);
        regkey.SetValue("Port", dbConn.Port.ToString());
        regkey.SetValue("Driver", driver);
        regkey.SetValue("Option", "34819");
        regkey.SetValue("Description", "DSN f\xFCr Fenvito Avenue");
        regkey.Close();
        #endregion
        // Cached only after every registry step succeeded.
        user.DSN = dsn;
        Trace.WriteLine("DSN = " + dsn, "Form");
      }
      catch(Exception ex)
      {
        string mess = ex.Message;
      }
      return dsn;
    }
    #endregion

    #region StdPrint
    /// <summary>
    /// Delegates to the four-argument overload with RDH, MaxPage, CurrPage and Fax; data binding
    /// and parameters must already be set on the document by PrepareReport.
    /// </summary>
    public bool StdPrint(
      int FormID, 
      string FormParam, 
      ReportDocumentHolder RDH, 
      int MaxPage,
      int CurrPage,
      ArrayList DocParams, 
      bool DatenbankAnmeldung,
      bool KomplettesDataset,
      DataSet dataSet,
      SubreportDataSource[] subReportDataSources,
      bool Fax)
    {
      return this.StdPrint(RDH, MaxPage, CurrPage, Fax);
    }
    #endregion

    #region StdPrint
    /// <summary>
    /// Returns false when no printer is installed, the holder or its document is null, no printer
    /// parameters can be loaded, or the dialog is cancelled. Parameters are loaded on first use and
    /// stored in RDH.PP, so later calls start from the previous page range and copy count.
    /// Exceptions come back as ApplicationException carrying only the message. The finally block
    /// closes the wait window unless PrintIt already closed it and set the reference to null.
    /// </summary>
    public bool StdPrint(ReportDocumentHolder RDH, int MaxPage, int CurrPage, bool Fax)
    {
      if (PrinterSettings.InstalledPrinters.Count == 0) return false;
      if (RDH == null) return false;
      ReportDocument reportdoc = RDH.ReportDoc as ReportDocument;
      if (reportdoc == null) return false;
      PRINTER_PARAMS2 pp = RDH.PP;
      if (pp == null)
      {
        // Without parameters on the holder, the non-quick DruckerParam row for this user and form
        // is used, or the standard printer's parameters when no such row exists.
        Trace.WriteLine("PRINTER_PARMS2 == null, lade Standardrucker", "Kernel::StdPrint");
        pp = LoadPrinterParams(RDH,false);
        RDH.PP = pp;
      }
      if (pp == null) return false;

      #region Drucken Dialog
      FormularDruck fd = new FormularDruck(1, MaxPage, CurrPage, MaxPage, pp.Druckername, pp.Sortieren, pp.Kopien);
      if(Fax)
      {
        fd.Text = Sprachtools.Translate("Faxen");
        fd.btOK.Text = Sprachtools.Translate("Faxen");
      }
      if (fd.ShowDialog() != DialogResult.OK) return false;
      // A start and end page of 0 is the pair this class uses for "all pages"; QuickPrint sets the
      // same pair.
      if (fd.allPages)
      {
        pp.SeiteAnfang = 0;
        pp.SeiteEnde = 0;
      }
      else
      {
        pp.SeiteAnfang = fd.firstPageSel;
        pp.SeiteEnde = fd.lastPageSel;
      }
      pp.Kopien = fd.copies;
      #endregion

      warteWin WaWin=null;
      try
      {
        if (Fax)
          WaWin = new warteWin("Das Faxen läuft ...");
        else
          WaWin = new warteWin("Der Druckvorgang läuft ...");
        WaWin.timer1.Start();
        // The wait window is not shown while a debugger is attached. DoEvents lets it paint before
        // the blocking print call.
        if (!Debugger.IsAttached) WaWin.Show();
        Application.DoEvents();

        return PrintIt(reportdoc, pp, Fax, ref WaWin);
      }
      catch (Exception exc)
      {
        throw (new ApplicationException(exc.Message));
      }
      finally
      {
        if (WaWin != null)
        {
          WaWin.bDenyClosing = false;
          WaWin.Close();
        }
      }
    }
    #endregion

    #region public bool Kernel.QuickPrint
    /// <summary>
    /// Prints without a dialog using the stored quick-print parameters. It looks up printer
    /// parameters, loads the form bytes from the cache or the database, raises the creation
    /// handler, prepares the report and applies the printer parameters. Any failure closes the
    /// document and the wait window, shows one message box naming the quick-print settings, and
    /// returns false.
    /// </summary>
    public bool QuickPrint(int id,
      String FormParam,
      ArrayList DocParams, 
      bool DatenbankAnmeldung,
      bool KomplettesDataset, 
      ReportDocumentErzeugtHandler ReportDocumentErzeugt, 
      DataSet dataSet, 
      SubreportDataSource[] subReportDataSources,
      string ReportName)
    {
      if (PrinterSettings.InstalledPrinters.Count==0) return false;
      warteWin WaWin = null;
      try
      {
        WaWin = new warteWin("Der Druckvorgang läuft ...");
        WaWin.timer1.Start();
        if (!Debugger.IsAttached) WaWin.Show();
        Application.DoEvents();
        string error = "";
        PRINTER_PARAMS2 pp;
        ReportDocument reportdoc = null;
        // ReportDocumentHolder für LoadPrinterParams, damit ReportName
        // beim Auslesen der Druckparameter mit ausgewertet wird.
        ReportDocumentHolder RDH = null;
        // A holder without a document, used only so LoadPrinterParams sees the ID and ReportName.
        RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet,null,null,ReportName,id);

        pp = LoadPrinterParams(RDH, true);

        // An empty printer name counts as failure. error_code from the lookup selects the message:
        // NO_USER means no quick-print row exists, and any other code is reported as a missing
        // printer.
        if (pp.Druckername == "")
        { // Kein sinnvolles Result vom Auslesen.
          if (error_code == EC.NO_USER)
            error = "Für dieses Formular wurde noch kein Schnelldruck eingerichtet.";
          else
            error = "Der angegebene Drucker konnte nicht gefunden werden.";
        }
        else
        {
          byte[] buffer_in = LoadDataFromCacheEx(id);
          if (buffer_in == null)
          {
            error = "Das passende Formular konnte nicht gefunden werden.";
          }
          else
          {
            reportdoc = LoadFormularFromArray(buffer_in);
            if (reportdoc == null)
            {
              error = "Das passende Formular konnte nicht geladen werden.";
            }
            else
            {
              // The holder now carries the loaded document. The handler runs before PrepareReport,
              // so changes it makes to the report are in place before data, logon and parameters
              // are applied.
              RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, reportdoc, null, ReportName, id);

              if (ReportDocumentErzeugt != null)
              {
                ReportDocumentErzeugtEventArgs e = new ReportDocumentErzeugtEventArgs();
                e.RDH = RDH ;
                ReportDocumentErzeugt(this, e);
              }

              // Passes no handler, because it has already run above. WinToCR returns false only
              // when the stored printer cannot be resolved.
              this.PrepareReport(RDH, DatenbankAnmeldung, KomplettesDataset, null, dataSet, subReportDataSources, DocParams, "");
              if (!WinToCR(reportdoc, pp))
              {
                error = "Die Druckparameter konnten nicht gesetzt werden.";
              }
            }
          }
        }
        if (error != "")
        { // Fehler
          // The wait window is closed and set to null here, so the finally block does not close it
          // a second time.
          if (reportdoc != null) reportdoc.Close();
          if (WaWin != null)
          {
            WaWin.bDenyClosing = false;
            WaWin.Close();
            WaWin = null;
          }
          string s = error + "\r\rBitte überprüfen sie ggf. die Einstellungen für den Schnelldruck";
          if (FormParam != null && FormParam != "")
            s += " für den Formulartyp '" + FormParam + "'.";
          else
            s += ".";
          s += "\rSie können diese unter 'Datei/Administration/Schnelldruck' ändern.";
          MessageBox.Show(s, Sprachtools.Translate("Schnelldruck"),
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
        // Quick print always prints all pages.
        pp.SeiteAnfang = 0;
        pp.SeiteEnde = 0;
        bool bRes = PrintIt(reportdoc, pp, false, ref WaWin);
        reportdoc.Close();
        return bRes;
      }
      catch (Exception exc)
      {
        throw (new ApplicationException(exc.Message));
      }
      finally
      {
        if (WaWin != null)
        {
          WaWin.bDenyClosing = false;
          WaWin.Close();
        }
      }
    }
    #endregion

    #region SetParameter(bool bPrinting, ReportDocument rpd)
    /// <summary>
    /// Sets the main report's parameters, then every subreport's. Subreport values are written
    /// through the main document using the subreport name. Returns at once for a null document.
    /// </summary>
    internal void SetParameter(bool bPrinting, ReportDocument rpd)
    {
      if (rpd == null) return;

      Trace.WriteLine("SP+ b,r");
      SetParameter(rpd, bPrinting);
      foreach(object o in rpd.ReportDefinition.ReportObjects)
      {
        if (o is SubreportObject)
        {
          SubreportObject sro = (SubreportObject)o;
          Trace.WriteLine(sro.SubreportName, "SubRpt");
          SetParameter(sro.OpenSubreport(sro.SubreportName), bPrinting, rpd, sro.SubreportName);
        }
      }
      Trace.WriteLine("SP- b,r");
    }
    #endregion

    #region SetParameter(ReportDocument rpd, bool bPrinting)
    /// <summary>
    /// For each parameter field, looks up a FormParam whose name equals the field name, preferring
    /// print_val when printing. Values are built by kind: a discrete list becomes discrete values,
    /// a range list needs inner two-element lists, and a mixed list accepts both. Without a value
    /// it uses the first report default, else false, 0.0, the current time or "" by type; other
    /// types are left unset. Each parameter has its own try block, so a failure shows a message
    /// with the 1-based index and the loop goes on.
    /// </summary>
    internal void SetParameter(ReportDocument rpd, bool bPrinting)
    {
      Trace.WriteLine("SP+ r,b");
      int maxparams = rpd.DataDefinition.ParameterFields.Count;
      for (int rp = 0; rp < maxparams; ++rp)
      {
        ParameterFieldDefinition pfd = rpd.DataDefinition.ParameterFields[rp];
        // Skips subreport parameters named like "Pm-Orders.ID", that is, starting with "Pm-" and
        // containing '.', '?' or '$'.
        if (pfd.ReportName != "" && pfd.Name.StartsWith("Pm-")
                                 && pfd.Name.IndexOfAny(this.cc_skip) != -1)
          continue;
        if (pfd.ReportName != "") Trace.WriteLine("Cont: " + pfd.Name, "FrmScan");

        try
        {
          object oValue = null;
          if (this.docParams != null && this.docParams.Count > 0) // Parameter zuweisen
          {
            bool bFound = false;
            string pfName = pfd.ParameterFieldName;
            foreach (FormParam fp in this.docParams)
            {
              if (fp.name == pfName)
              { 
                object val;
                // print_val replaces val only when printing and when it is set. Otherwise val is
                // used, including for preview.
                if (bPrinting && fp.print_val != null) 
                  val = fp.print_val;
                else        
                  val = fp.val;
  
                if (pfd.DiscreteOrRangeKind == DiscreteOrRangeKind.DiscreteValue)
                {
                  // A non-list value is passed to Crystal as is, for example one string or number.
                  if (val is ArrayList)
                  {
                    ParameterValues pvs = new ParameterValues();
                    foreach (object oval in (ArrayList)val)
                    {
                      ParameterDiscreteValue pdv = new ParameterDiscreteValue();
                      pdv.Value = oval;
                      pvs.Add(pdv);
                    }
                    oValue = pvs;
                  }
                  else oValue = val;
                }
                else if (pfd.DiscreteOrRangeKind == DiscreteOrRangeKind.RangeValue)
                {
                  // Each inner list supplies [0] as start and [1] as end; other elements are
                  // ignored. An inner list with fewer than two entries throws, and the catch below
                  // reports it. A value that is not a list leaves oValue null, so the default path
                  // below is taken.
                  if (val is ArrayList)
                  {
                    ParameterValues pvs = new ParameterValues();
                    foreach(object oval in (ArrayList)val)
                      if (oval is ArrayList)
                      {
                        ParameterRangeValue prv = new ParameterRangeValue();
                        prv.StartValue = ((ArrayList)oval)[0];
                        prv.EndValue   = ((ArrayList)oval)[1];
                        pvs.Add(prv);
                      }
                    oValue = pvs;
                  }
                  else Trace.WriteLine("Nix1", "FrmScan");
                }
                else
                {
                  // For fields that are neither discrete nor range, inner lists become ranges and
                  // any other element becomes a discrete value in the same collection.
                  if (val is ArrayList)
                  {
                    ParameterValues pvs = new ParameterValues();
                    foreach(object oval in (ArrayList)val)
                    {
                      if (oval is ArrayList)
                      {
                        ParameterRangeValue prv = new ParameterRangeValue();
                        prv.StartValue = ((ArrayList)oval)[0];
                        prv.EndValue = ((ArrayList)oval)[1];
                        pvs.Add(prv);
                      }
                      else
                      {
                        ParameterDiscreteValue pdv = new ParameterDiscreteValue();
                        pdv.Value = oval;
                        pvs.Add(pdv);
                      }
                    }
                    oValue = pvs;
                  }
                  else Trace.WriteLine("Nix2", "FrmScan");
                }
                bFound = true;
                break;
              }
            }
            // A parameter with no matching FormParam is only traced and then falls through to the
            // defaults below.
            if (!bFound)
            {
              Trace.WriteLine("Nix3: " + pfName, "FrmScan");
            }
          }

          // Precedence: supplied value, then the report's first default value, then a value chosen
          // by type.
          if (oValue != null)
            rpd.SetParameterValue(rp, oValue);
          else if (pfd.DefaultValues.Count > 0)
            rpd.SetParameterValue(rp, pfd.DefaultValues[0]);
          else
          {
            // Parameter types not listed leave oValue null, so no value is set for them.
            switch (pfd.ParameterValueKind)
            {
              case ParameterValueKind.BooleanParameter:
                oValue = false;
                break;
              case ParameterValueKind.CurrencyParameter:
              case ParameterValueKind.NumberParameter:
                oValue = (double)0;
                break;
              case ParameterValueKind.DateParameter:
              case ParameterValueKind.DateTimeParameter:
              case ParameterValueKind.TimeParameter:
                oValue = DateTime.Now;
                break;
              case ParameterValueKind.StringParameter:
                oValue = "";
                break;
            }
            if (oValue != null) rpd.SetParameterValue(rp, oValue);
          }

        }
        catch (Exception exc)
        {
          string msg = Sprachtools.Translate("Fehler beim Setzen des {0}. Parameters ({1}) aufgetreten.\r{2}",  
              rp+1,  pfd.Name,  exc.Message);
          MessageBox.Show(msg, Sprachtools.Translate(" FormularModul"));
        }
      }

      Trace.WriteLine("SP- r,b");
    }
    #endregion

    #region SetParameter(ReportDocument rpd, bool bPrinting, ReportDocument basedoc, string sr_name)
    /// <summary>
    /// Mirrors the two-argument overload for a subreport, with two differences. Values are set on
    /// the main document by parameter name and subreport name, which is how Crystal addresses
    /// subreport parameters. The value chosen by type is skipped when the field name contains '?'.
    /// </summary>
    private void SetParameter(ReportDocument rpd, bool bPrinting, ReportDocument basedoc, string sr_name)
    {
      Trace.WriteLine("SP+ r,b,r,s");
      int maxparams = rpd.DataDefinition.ParameterFields.Count;
      for (int rp = 0; rp < maxparams; ++rp)
      {
        ParameterFieldDefinition pfd = rpd.DataDefinition.ParameterFields[rp];
        if (pfd.ReportName != "" && pfd.Name.StartsWith("Pm-")
                                 && pfd.Name.IndexOfAny(this.cc_skip) != -1)
          continue;
        if (pfd.ReportName != "") Trace.WriteLine("Cont: " + pfd.Name, "FrmScan");

        try
        {
          object oValue = null;
          if (this.docParams != null && this.docParams.Count > 0) // Parameter zuweisen
          {
            bool bFound = false;
            string pfName = pfd.ParameterFieldName;
            foreach (FormParam fp in this.docParams)
            {
              if (fp.name == pfName)
              { // Parameter Zuweisen
                object val;
                if (bPrinting && fp.print_val != null) 
                  val = fp.print_val;
                else        
                  val = fp.val;
  
                if (pfd.DiscreteOrRangeKind == DiscreteOrRangeKind.DiscreteValue)
                {
                  if (val is ArrayList)
                  {
                    ParameterValues pvs = new ParameterValues();
                    foreach (object oval in (ArrayList)val)
                    {
                      ParameterDiscreteValue pdv = new ParameterDiscreteValue();
                      pdv.Value = oval;
                      pvs.Add(pdv);
                    }
                    oValue = pvs;
                  }
                  else oValue = val;
                }
                else if (pfd.DiscreteOrRangeKind == DiscreteOrRangeKind.RangeValue)
                {
                  if (val is ArrayList)
                  {
                    ParameterValues pvs = new ParameterValues();
                    foreach(object oval in (ArrayList)val)
                      if (oval is ArrayList)
                      {
                        ParameterRangeValue prv = new ParameterRangeValue();
                        prv.StartValue = ((ArrayList)oval)[0];
                        prv.EndValue   = ((ArrayList)oval)[1];
                        pvs.Add(prv);
                      }
                    oValue = pvs;
                  }
                  else Trace.WriteLine("Nix1", "FrmScan");
                }
                else
                {
                  if (val is ArrayList)
                  {
                    ParameterValues pvs = new ParameterValues();
                    foreach(object oval in (ArrayList)val)
                    {
                      if (oval is ArrayList)
                      {
                        ParameterRangeValue prv = new ParameterRangeValue();
                        prv.StartValue = ((ArrayList)oval)[0];
                        prv.EndValue = ((ArrayList)oval)[1];
                        pvs.Add(prv);
                      }
                      else
                      {
                        ParameterDiscreteValue pdv = new ParameterDiscreteValue();
                        pdv.Value = oval;
                        pvs.Add(pdv);
                      }
                    }
                    oValue = pvs;
                  }
                  else Trace.WriteLine("Nix2", "FrmScan");
                }
                bFound = true;
                break;
              }
            }
            if (!bFound)
            {
              Trace.WriteLine("Nix3: " + pfName, "FrmScan");
            }
          }

          if (oValue != null)
            basedoc.SetParameterValue(rpd.DataDefinition.ParameterFields[rp].Name, oValue, sr_name);
          else if (pfd.DefaultValues.Count > 0)
            basedoc.SetParameterValue(rpd.DataDefinition.ParameterFields[rp].Name, pfd.DefaultValues[0], sr_name);
          else
          {
            switch (pfd.ParameterValueKind)
            {
              case ParameterValueKind.BooleanParameter:
                oValue = false;
                break;
              case ParameterValueKind.CurrencyParameter:
              case ParameterValueKind.NumberParameter:
                oValue = (double)0;
                break;
              case ParameterValueKind.DateParameter:
              case ParameterValueKind.DateTimeParameter:
              case ParameterValueKind.TimeParameter:
                oValue = DateTime.Now;
                break;
              case ParameterValueKind.StringParameter:
                oValue = "";
                break;
            }
            // Report defaults are still applied to '?' fields above; only the value chosen by type
            // is withheld from them.
            if (oValue != null && pfd.ParameterFieldName.IndexOf('?') == -1) 
              basedoc.SetParameterValue(rpd.DataDefinition.ParameterFields[rp].Name, oValue, sr_name);
          }

        }
        catch (Exception exc)
        {
          string msg = Sprachtools.Translate("Fehler beim Setzen des {0}. Parameters ({1}) aufgetreten.\r{2}",  
              rp+1,  pfd.Name,  exc.Message);
          MessageBox.Show(msg, Sprachtools.Translate(" FormularModul"));
        }
      }

      Trace.WriteLine("SP- r,b,r,s");
    }
    #endregion

    #region public void Kernel.DisposeDocument(ref ReportDocumentHolder RDH)
    /// <summary>
    /// IncUseCount returns the new count, and DecUseCount is then called until it reaches 0. For
    /// example a count of 2 rises to 3 and falls through 2, 1 and 0, so all holds are released
    /// however many were taken. ClearDocument then empties the holder. Errors are swallowed.
    /// </summary>
    public void DisposeDocument(ref ReportDocumentHolder RDH)
    {
      Trace.WriteLineIf(this.logKernelBase, "Kernel::DisposeDocument", "|\\/|");
      if (RDH != null && RDH.ReportDoc != null)
      {
        try
        {
          ReportDocument RptDoc = RDH.ReportDoc as ReportDocument;
          int n = RptDoc.IncUseCount();
          while (n > 0)
            n = RptDoc.DecUseCount();
          RDH.ClearDocument();
        }
#pragma warning disable 0168
        catch { }
#pragma warning restore 0168
      }
    }
    #endregion

    #region PrintIt
    /// <summary>
    /// Adjusts the page range first: a negative start becomes 0, and an end before the start
    /// becomes the start, so start 3 with end 0 prints page 3 only. Reports with a DRUCKERCODE text
    /// object go through the format engine to a matching printer; all others use PrintToPrinter.
    /// Returns false only after showing an error for the engine path. For faxing, the wait window
    /// is closed and the caller's reference set to null before printing.
    /// </summary>
    private bool PrintIt(ReportDocument reportdoc, PRINTER_PARAMS2 pp, bool Fax, ref warteWin WaWin)
    {
      if (reportdoc==null) return false;
      if (pp.SeiteAnfang < 0) pp.SeiteAnfang = 0;
      if (pp.SeiteEnde < pp.SeiteAnfang) pp.SeiteEnde = pp.SeiteAnfang;

      // DruckerCode als BoolMarker.
      bool isCTextcode = false;
      // Reset on each call, so the value from a previous report cannot carry over.
      CC_String="";
      foreach (ReportObject ro in reportdoc.ReportDefinition.ReportObjects)
      {
        if (ro.Kind == ReportObjectKind.TextObject && ro.Name.ToUpper() == "DRUCKERCODE")
        {
          isCTextcode = true;
          CC_String = ((TextObject)ro).Text.ToUpper();
          break;
        }
      }

      #region CTEXT-Code ?
      // If the report's printer is not among the engine's available printers, the first available
      // one is used. No available printer or no processor is reported as an error.
      if(isCTextcode)
      {
        string err_mess = "";
        CRXI_PrintLib.ZFormatEngine zfe = new CRXI_PrintLib.ZFormatEngine(reportdoc as object);
        if( zfe == null || zfe.Processor == null )
        {
          err_mess = "Es wurde kein passender Steuercode " +
            ( zfe == null || zfe.EngineCode == null ? "" : "(" + zfe.EngineCode + ")" ) +
            " gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung."; 
        }
        else
        {
          ArrayList a_printers = CRXI_PrintLib.PrinterSupport.GetAvailablePrinters(zfe.Processor);

          if(a_printers.Count > 0)
          {
            if(!a_printers.Contains(reportdoc.PrintOptions.PrinterName))
            {
              reportdoc.PrintOptions.PrinterName = (String)a_printers[0];
            }
            if(Fax)
            {
              WaWin.bDenyClosing = false;
              WaWin.Close();
              WaWin = null;
            }
            zfe.PrintToPrinter(pp.Kopien, pp.Sortieren, pp.SeiteAnfang, pp.SeiteEnde);
          }
          else
          {
            err_mess = "Es wurde kein passender Nadeldrucker gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.\r(Steuercode: " + zfe.Processor.Name + ")";
          }
        }

        if(err_mess != "")
        {
          MessageBox.Show(err_mess, Sprachtools.Translate(" Fehler beim Drucken"),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
      }
      #endregion CTEXT-Code
      else
      {
        #region Nicht CTEXT - Drucken
        if(Fax)
        {
          WaWin.bDenyClosing = false;
          WaWin.Close();
          WaWin = null;
        }
        reportdoc.PrintToPrinter(pp.Kopien, pp.Sortieren, pp.SeiteAnfang, pp.SeiteEnde);
        #endregion Nicht CTEXT - Drucken
      }

      return true;
    }
    #endregion PrintIt

    #region CRToWin

    #region CRToWin(PRINTER_PARAMS2 pp, ReportDocument docu)
    /// <summary>
    /// Copies the report's print options into pp. The printer name is kept only if it is valid on
    /// this machine, otherwise the default printer's name stays. Duplex Default becomes Simplex,
    /// and other values are cast because the two enums share numbers. Margins are scaled by 0.175
    /// and applied only when all four are non-negative; 1440 becomes 252. Paper size and source
    /// fall back to the printer's defaults when no match is found.
    /// </summary>
    internal void CRToWin(PRINTER_PARAMS2 pp, ReportDocument docu)
    {
      PrinterSettings printerset = new PrinterSettings();
      PageSettings pageset = printerset.DefaultPageSettings;
      PrintOptions po = docu.PrintOptions;
      PageMargins pm = po.PageMargins;
      string nOldPrinter;

      if (po.PrinterName != "")
      {
        nOldPrinter = printerset.PrinterName;
        printerset.PrinterName = po.PrinterName;
        if (!printerset.IsValid) printerset.PrinterName = nOldPrinter;
        pp.Druckername = printerset.PrinterName;
      }
      // Depends on Crystal's PrinterDuplex and System.Drawing's Duplex using the same numbers for
      // the values other than Default.
      pp.Dplx = (po.PrinterDuplex == PrinterDuplex.Default)
                ? System.Drawing.Printing.Duplex.Simplex
                : (Duplex)po.PrinterDuplex;

      if (pm.topMargin >= 0 && pm.bottomMargin >= 0 &&
          pm.leftMargin >= 0 && pm.rightMargin >= 0)
      {
        pp.RandOben = Convert.ToInt32(pm.topMargin * 0.175);
        pp.RandLinks = Convert.ToInt32(pm.leftMargin * 0.175);
        pp.RandRechts = Convert.ToInt32(pm.rightMargin * 0.175);
        pp.RandUnten = Convert.ToInt32(pm.bottomMargin * 0.175);
      }

      pp.Querformat = po.PaperOrientation == PaperOrientation.Landscape;

      int nKind = (int)po.PaperSize;
      pp.Papiername = "";
      // A paper size of 0 or below skips the search and takes the printer's default paper name.
      // Setting nKind to -1 only marks that a match was found.
      if (nKind > 0)
      {
        foreach( PaperSize pz in printerset.PaperSizes)
        {
          if ((int)pz.Kind == nKind) 
          {
            nKind = -1;
            pp.Papiername = pz.PaperName;
            break;
          }
        }
      }
      if (pp.Papiername == "")
        pp.Papiername = printerset.DefaultPageSettings.PaperSize.PaperName;
      try
      {
        // Report paper sources share their numbers with the raw kind of the printer's sources.
        nKind = (int)po.PaperSource;
        pp.Papierquelle = "";
        foreach(PaperSource ps in printerset.PaperSources)
        {
          if (Convert.ToInt32( fiPSrcKind.GetValue(ps)) == nKind )
          {
            pp.Papierquelle = ps.SourceName;
            break;
          }
        }
        // If no printer source has the report's kind, the default page settings' source name is
        // used.
        if (pp.Papierquelle == "")
          pp.Papierquelle = printerset.DefaultPageSettings.PaperSource.SourceName;
      }
      catch
      {
        MessageBox.Show(Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"), 
          Sprachtools.Translate(" Achtung!"), 
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    #endregion

    #region CRToWin(PrinterSettings printerset, ReportDocument docu)
    /// <summary>
    /// Same conversion as the overload above, applied to the given PrinterSettings and to the
    /// PageSettings taken from its DefaultPageSettings. When no size or source matches, the
    /// existing page settings stay as they are, with no fallback.
    /// </summary>
    internal void CRToWin(PrinterSettings printerset, ReportDocument docu)
    {
      PageSettings pageset = printerset.DefaultPageSettings;
      PrintOptions po = docu.PrintOptions;
      PageMargins pm = po.PageMargins;
      string nOldPrinter;

      if (po.PrinterName != "")
      {
        nOldPrinter = printerset.PrinterName;
        printerset.PrinterName = po.PrinterName;
        if (!printerset.IsValid) printerset.PrinterName = nOldPrinter;
      }

      printerset.Duplex = (po.PrinterDuplex == PrinterDuplex.Default)
                          ? System.Drawing.Printing.Duplex.Simplex
                          : (Duplex)po.PrinterDuplex;

      if (pm.topMargin >= 0 && pm.bottomMargin >= 0 &&
          pm.leftMargin >= 0 && pm.rightMargin >= 0)
      {
        pageset.Margins.Top    = Convert.ToInt32(pm.topMargin * 0.175);
        pageset.Margins.Left   = Convert.ToInt32(pm.leftMargin * 0.175);
        pageset.Margins.Right  = Convert.ToInt32(pm.rightMargin * 0.175);
        pageset.Margins.Bottom = Convert.ToInt32(pm.bottomMargin * 0.175);
      }

      pageset.Landscape = po.PaperOrientation == PaperOrientation.Landscape;

      int nKind = (int)po.PaperSize;
      if (nKind > 0)
      {
        foreach( PaperSize pz in printerset.PaperSizes)
        {
          if ((int)pz.Kind == nKind) 
          {
            nKind = -1;
            pageset.PaperSize = pz;
            break;
          }
        }
      }
      try
      {
        nKind = (int)po.PaperSource;
        foreach(PaperSource ps in printerset.PaperSources)
        {
          if (Convert.ToInt32( fiPSrcKind.GetValue(ps)) == nKind )
          {
            pageset.PaperSource = ps;
            break;
          }
        }
      }
      catch
      {
        MessageBox.Show(Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"), 
          Sprachtools.Translate(" Achtung!"), 
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }
    #endregion
    #endregion

    #region WinToCR
    /// <summary>
    /// Applies pp to the report's print options: printer, duplex, orientation, paper size, paper
    /// source and, for custom formats, margins. Returns false only when the printer cannot be
    /// resolved or is invalid. Errors after that are shown through the notification helper, yet the
    /// method still returns true, leaving any options set before the error in place.
    /// </summary>
    internal bool WinToCR(ReportDocument reportdoc, PRINTER_PARAMS2 pp)
    {
      PrinterSettings printerset = Printers.GetPrinterSettings(pp.Druckername);

      if (printerset == null || !printerset.IsValid) return false;

      try
      {
        PrintOptions printopt = reportdoc.PrintOptions;

        // Drucker
        printopt.PrinterName = pp.Druckername;

        // Duplex
        try
        {
          // A duplex value Crystal rejects falls back to Default.
          printopt.PrinterDuplex = (PrinterDuplex)pp.Dplx;
        }
        catch
        {
          printopt.PrinterDuplex = PrinterDuplex.Default;
        }

        // Querformat?
        printopt.PaperOrientation = pp.Querformat 
                                ? PaperOrientation.Landscape 
                                : PaperOrientation.Portrait;

        // Papiername
        printopt.PaperSize = (CrystalDecisions.Shared.PaperSize)Printers.GetPaperSize(printerset, pp.Papiername).Kind;

        // Papierquelle
        int nKind;
        try
        {
          nKind = Convert.ToInt32(fiPSrcKind.GetValue(Printers.GetPaperSource(printerset, pp.Papierquelle)));
        }
        catch
        {
          MessageBox.Show(Sprachtools.Translate("Der gewünschte Papiereinzug konnte nicht ermittelt werden.\nEs wird der Standardeinzug verwendet. (#RFLPREM)"), 
            Sprachtools.Translate(" Achtung!"), 
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
          // When the source cannot be resolved, the fixed kind 15 is used.
          nKind = 15;
        }
        printopt.PaperSource   = (CrystalDecisions.Shared.PaperSource)nKind;

        // Benutzerdefiniertes Papier
        if (pp.Benutzerdef)
        {
          // Turns pp margins into report units. The page size in report units (margins plus
          // content) is divided by the paper size in hundredths of an inch times 2.54, which gives
          // a factor per axis. Width and height swap in landscape. Example, portrait: 12000 / (850
          // * 2.54) ≈ 5.558, so a left margin of 100 becomes 556.
          PageMargins pm = printopt.PageMargins;
          PageSettings ps = printerset.DefaultPageSettings;
          double horz = pm.leftMargin + pm.rightMargin + printopt.PageContentWidth;
          double vert = pm.topMargin  + pm.bottomMargin + printopt.PageContentHeight;
          if (printopt.PaperOrientation == PaperOrientation.Landscape)
          { // Querformat Rand vertauscht
            horz /= ps.PaperSize.Height * 2.54;
            vert /= ps.PaperSize.Width  * 2.54;
          }
          else
          { // Normalformat
            horz /= ps.PaperSize.Width  * 2.54;
            vert /= ps.PaperSize.Height * 2.54;
          }
          PageMargins newmargins = new PageMargins();
          newmargins.topMargin    = Convert.ToInt32(vert * pp.RandOben);
          newmargins.leftMargin   = Convert.ToInt32(horz * pp.RandLinks);
          newmargins.rightMargin  = Convert.ToInt32(horz * pp.RandRechts);
          newmargins.bottomMargin = Convert.ToInt32(vert * pp.RandUnten);
          printopt.ApplyPageMargins(newmargins);
        }
      }
      catch (Exception exc)
      {
        string typ;
        if(exc is System.Runtime.InteropServices.COMException)
          typ = "externer Fehler im Crystal Reports";
        else
          typ = "Fehler";
        FenvitoEvents.Notification("Es ist beim Setzen der Druckparameter ein " + typ + " aufgetreten:\r\r" +
          exc.Message + "\r\rDie geänderten Einstellungen wurden nicht übernommen.");
      }

      return true;
    }
    #endregion

    #region LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick)
    /// <summary>
    /// Falls back to the standard printer's parameters when the lookup fails. error_code still
    /// records why the lookup failed.
    /// </summary>
    public PRINTER_PARAMS2 LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick)
    {
      PRINTER_PARAMS2 PP;
      if (!this.LoadPrinterParams(RDH, bQuick, out PP))
        PP = Printers2.GetPrinterParams(Printers2.StandardPrinterName);

      return PP;
    }
    #endregion

    #region LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick,out PRINTER_PARAMS2 PP)
    /// <summary>
    /// Reads one DruckerParam row into PP. The quick-print query compares FormularID with its low
    /// 10 bits cleared (mask 2147482624, so 5000 matches 4096 to 5119). It accepts rows for this
    /// user or for no user, sorted by UserID descending. The normal query needs an exact ID, user
    /// and bQuick=0. Backslashes and quotes in ParamName are doubled, and an empty name matches
    /// NULL or ''. Returns true only when the stored printer is valid here.
    /// </summary>
    public bool LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick, out PRINTER_PARAMS2 PP)
    {
      PP = new PRINTER_PARAMS2();
      StringBuilder sb = new StringBuilder("SELECT * FROM DruckerParam WHERE ", 1024);
      string paramName = String.IsNullOrEmpty(RDH.ParamName) ? RDH.ParamName : RDH.ParamName.Replace("\\", "\\\\").Replace("'", "''");
      if (bQuick)
      { // Parameter für diesen Benutzer und Dokument aus DB lesen
        sb.Append("(FormularID & " + (Int32.MaxValue &~0x3ff) + ")=" + (RDH.FormID & (Int32.MaxValue &~0x3ff)) +
            " AND bQuick=1 AND (UserID=" + user.UserID + " OR UserID IS NULL) AND " + (
              String.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + paramName + "'")
            + " ORDER BY UserID DESC");
      }
      else
      { // Parameter für Dokument aus DB lesen
        sb.Append("FormularID=" + RDH.FormID +
            " AND bQuick=0 AND UserID=" + user.UserID + " AND " + (
              String.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + paramName + "'"));
      }
      sb.Append(" LIMIT 1");
      // Starts as UNKNOWN_ERROR, so a query that throws leaves that code. It ends as OK,
      // UNKNOWN_PRINTER (row found but printer not valid) or NO_USER (no row).
      error_code = EC.UNKNOWN_ERROR;
      using (DataReaderEx drx = dbConn.getResultReaderEx(sb.ToString(), null))
      {
        if (drx.Read())
        {
          PrinterSettings printerset = new PrinterSettings();
          printerset.PrinterName = drx.GetString("aDruckerName");
          if (printerset.IsValid)
          {
            PP.Druckername   = printerset.PrinterName;
            PP.Papiername    = drx.GetString("aPapierName");
            PP.Papierquelle  = drx.GetString("aPapierQuelle");
            PP.RandOben      = drx.GetInt32("RandOben");
            PP.RandUnten     = drx.GetInt32("RandUnten");
            PP.RandLinks     = drx.GetInt32("RandLinks");
            PP.RandRechts    = drx.GetInt32("RandRechts");
            int dx = drx.GetInt32("eDuplex");
            // A stored duplex of 0 or below becomes 1, which is Simplex in
            // System.Drawing.Printing.Duplex.
            PP.Dplx = (Duplex)(dx > 0 ? dx : 1);
            PP.Kopien        = drx.GetInt16("Kopien");
            PP.Sortieren     = drx.GetBoolean("bSortierung");
            PP.Querformat    = drx.GetBoolean("bQuerformat");
            PP.Benutzerdef   = drx.GetBoolean("bCustomFormat");
            PP.FormID        = drx.GetInt32("FormularID");
            PP.Parameter     = drx.GetString("aParamName");
            PP.Schnelldruck  = drx.GetBoolean("bQuick");
            PP.Dateidruck    = false;
            error_code = EC.OK;
            return true;
          }
          else error_code = EC.UNKNOWN_PRINTER;
        }
        else error_code=EC.NO_USER; // Kein DruckerParam in DB für diesen User
      }
      return false;
    }
    #endregion

    #region  GetParamsFromReport
    /// <summary>
    /// Unlike CRToWin, the paper name and source here are the Crystal enum names from ToString, not
    /// the printer's own names. The printer name is not checked against installed printers.
    /// </summary>
    public static PRINTER_PARAMS2 GetParamsFromReport(ReportDocument doc)
    {
      PRINTER_PARAMS2 pp = new PRINTER_PARAMS2();
      PrintOptions po = doc.PrintOptions;
      pp.Druckername = po.PrinterName;
      pp.Papiername = po.PaperSize.ToString();
      pp.Papierquelle = po.PaperSource.ToString();

      PageMargins pm = po.PageMargins;
      pp.Querformat  = po.PaperOrientation == PaperOrientation.Landscape;
      pp.RandOben    = Convert.ToInt32(pm.topMargin    * 0.175);
      pp.RandLinks   = Convert.ToInt32(pm.leftMargin   * 0.175);
      pp.RandRechts  = Convert.ToInt32(pm.rightMargin  * 0.175);
      pp.RandUnten   = Convert.ToInt32(pm.bottomMargin * 0.175);
      pp.Dplx        = (po.PrinterDuplex == PrinterDuplex.Default)
                              ? Duplex.Simplex
                              : (Duplex)po.PrinterDuplex;
      return pp;
    }
    #endregion

    #region public bool Kernel.PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources, ArrayList DocParams)
    /// <summary>
    /// Order: raise the creation handler, bind dataset tables, apply logon info, set subreport data
    /// sources, then store DocParams and set parameters. Returns false only for a missing holder or
    /// document. Parameters are set with bPrinting true, so print values win even for preview.
    /// </summary>
    public bool PrepareReport(ReportDocumentHolder RDH, bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources, ArrayList DocParams,String ReportName)
    {
      Trace.WriteLine("Prepare+");
      if (RDH == null || RDH.ReportDoc == null) return false;
      ReportDocument rpt = RDH.ReportDoc as ReportDocument;

      if (ReportDocumentErzeugt != null)
      {
        ReportDocumentErzeugtEventArgs e = new ReportDocumentErzeugtEventArgs();
        // The handler gets a new holder around the same document, with FormID 0 and no names.
        e.RDH = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, rpt, null, null, 0);
        ReportDocumentErzeugt(this, e);
      }

      int tcnt = 0;
      if (dataSet != null && dataSet.Tables != null && dataSet.Tables.Count > 0)
      {
        string orgname, tmpname;
          Database db = rpt.Database;
          // Each dataset table binds to the first report table that uses the field-definition or
          // ADO.NET driver (the opposite of SetLogOnInfo's filter). It must match the table name,
          // DataSetName with '-' replaced plus '_' plus the table name, or be the report's only
          // table. Example: DataSet "Rech-2", table "Pos" also matches "Rech_2_Pos". Tables whose
          // attributes cannot be read are skipped.
          for (int dt = 0; dt < dataSet.Tables.Count; ++dt)
          {
            orgname = dataSet.Tables[dt].TableName;
            tmpname = dataSet.DataSetName.Replace('-', '_') + '_' + dataSet.Tables[dt].TableName;
            for (int te = 0; te < db.Tables.Count; ++te)
            {
              try
              {
                ConnectionInfo ci = db.Tables[te].LogOnInfo.ConnectionInfo;
                if (ci.Attributes.Collection.Count > 0)
                {
                  string dll = ci.Attributes.Collection.Lookup("Database DLL").ToString();
                  if (dll != "crdb_fielddef.dll" && dll != "crdb_adoplus.dll") continue;
                }
              }
              catch { continue; }

              if (String.Compare(db.Tables[te].Name, orgname, true) == 0 ||
                  String.Compare(db.Tables[te].Name, tmpname, true) == 0 ||
                  db.Tables.Count == 1)
              {
                db.Tables[te].SetDataSource(dataSet.Tables[dt]);
                ++tcnt;
                break;
              }
            }
          }
      }

      //Datenbank-Zugriff anmelden
      if (DatenbankAnmeldung) SetLogOnInfo(ref RDH, dbConn.User, dbConn.Password);

      // SubreportDataSources setzen
      if (subReportDataSources != null)
      {
        foreach (SubreportDataSource srds in subReportDataSources)
        {
          if (srds.SubReport != null && srds.SubReport != "")
          {
            // A named subreport that opens gets its own source. If there is exactly one source and
            // its name is empty or does not open, that source goes to every subreport.
            ReportDocument rdoc = rpt.OpenSubreport(srds.SubReport);
            if (rdoc != null)
            {
              rdoc.SetDataSource(srds.DataSource);
              continue;
            }
          }
          if (subReportDataSources.Length == 1)
          {
            foreach (ReportDocument rdoc in rpt.Subreports)
            {
              rdoc.SetDataSource(srds.DataSource);
            }
            break;
          }
        }
      }

      // Report-Parameter setzen
      this.docParams = DocParams;
      this.SetParameter(true, rpt);
      Trace.WriteLine("Prepare-");
      return true;
    }
    #endregion

    #region ScanReport
    /// <summary>
    /// Collects form codes. Main-report text objects named DruckerCode give a key: the text with
    /// '|', '{' and '}' removed, trimmed, wrapped in braces, with a null value ("A1" gives "{A1}").
    /// A subreport's FormCode text object gives the first space-separated word without '|' ("K7
    /// Rechnung" gives "K7"), with the subreport as value. A duplicate key makes SortedList.Add
    /// throw, which ends the scan with the codes found so far.
    /// </summary>
    internal SortedList ScanReport(ReportDocument docu)
    {
      string ext;
      string formcodes = "";
      
      SortedList reports = new SortedList();

      try
      {
        foreach (ReportObject ro in docu.ReportDefinition.ReportObjects)
        {
          if (ro is TextObject && String.Compare(ro.Name, "DruckerCode", true) == 0)
          {
            ext = (ro as TextObject).Text.Replace("|", "").Replace("{", "").Replace("}", "");
            ext = '{' + ext.Trim() + '}';
            formcodes += ext.Trim() + '|';
            reports.Add(ext, null);
          }
          else if (ro is SubreportObject)
          {
            SubreportObject so = (SubreportObject)ro;
            ReportDocument sr = so.OpenSubreport(so.SubreportName);
            foreach (ReportObject ro1 in sr.ReportDefinition.ReportObjects)
            {
              if (ro1 is TextObject && String.Compare(ro1.Name, "FormCode", true) == 0)
              {
                ext = (ro1 as TextObject).Text.Split(' ')[0].Replace("|", "");
                formcodes += ext.Trim() + '|';
                reports.Add(ext, sr);
                break;
              }
            }
          }
        }
      }
      catch (Exception exc)
      {
        String s = exc.Message;
      }
      

      formcodes = formcodes.TrimEnd('|');
      Trace.WriteLine(formcodes, "ScanRpt");

      return reports;
    }
    #endregion

    #region SetData
    /// <summary>
    /// Finds a row per report object by its upper-cased name; objects without a row are suppressed.
    /// The blobFormat stream holds four Int32 geometry values, then a flag byte: alignment in bits
    /// 0-3, can grow 16, suppress 32, keep together 64, close at page break 128 (0x35 gives
    /// alignment 5, can grow, suppress). Then border colours, a shadow byte and four line-style
    /// bytes (bottom, right, left, top), then type-specific data.
    /// </summary>
    internal bool SetData(ref ReportDocument docu, FenvitoDataTable zdt)
    {
      foreach(ReportObject ro in docu.ReportDefinition.ReportObjects)
      {
        if (zdt.Locate("aName", ro.Name.ToUpper()))
        {
          MemoryStreamEx ms = new MemoryStreamEx(zdt.GetStream("blobFormat"));
          try
          {
            if(ro.Kind == ReportObjectKind.LineObject)
            {
              foreach(PropertyInfo pi in piDrwObj)
              {
                if (pi.PropertyType.Equals(typeof(ISCRDrawingObject)))
                {
                  DrawingObject dro = ro as DrawingObject;
                  ISCRDrawingObject scr_do = (ISCRDrawingObject)pi.GetValue(dro, null);
                  int top = ms.ReadInt32();
                  int left = ms.ReadInt32();
                  int width = ms.ReadInt32();
                  int height = ms.ReadInt32();
                  scr_do.Top    = top;
                  scr_do.Left   = left;
                  scr_do.Width  = width;
                  scr_do.Height = height;
                  // A non-zero width makes a horizontal line ending at left plus width; otherwise
                  // the line is vertical and ends at top plus height.
                  if(width != 0)
                  {
                    scr_do.Right   = left + width;
                    dro.Bottom = top;
                  }
                  else
                  {
                    scr_do.Bottom = top + height;
                    dro.Right  = left;
                  }
                  break;
                }
              }
            }
            else if(ro.Kind == ReportObjectKind.BoxObject)
            {
              ISCRBoxObject scr_bo = (ISCRBoxObject)piBoxObj.GetValue(ro, null);
              int top = ms.ReadInt32();
              int left = ms.ReadInt32();
              scr_bo.Top    = top;
              scr_bo.Left   = left;
              // Box right and bottom are the left and top plus the stored width and height.
              scr_bo.Right  = left + ms.ReadInt32();
              scr_bo.Bottom = top + ms.ReadInt32();
              ro.Left = left;
            }
            else
            {
              ro.Top    = ms.ReadInt32();
              ro.Left   = ms.ReadInt32();
              ro.Width  = ms.ReadInt32();
              ro.Height = ms.ReadInt32();
            }
          }
          catch(Exception ex)
          {
            string mess = ex.Message;
            // After a geometry error the stream is moved to offset 16, just past the four Int32
            // values, so the format data still reads from the right place.
            ms.Seek(16, SeekOrigin.Begin);
          }
          int of = ms.ReadByte();
          ObjectFormat oFrmt = ro.ObjectFormat;
          oFrmt.EnableCanGrow       = (of & 16) == 0 ? false : true;
          oFrmt.EnableSuppress      = (of & 32) == 0 ? false : true;
          oFrmt.EnableKeepTogether  = (of & 64) == 0 ? false : true;
          oFrmt.EnableCloseAtPageBreak = (of & 128) == 0 ? false : true;
          oFrmt.HorizontalAlignment = (Alignment)(of & 15);
          
          Border oBorder = ro.Border;
          oBorder.BackgroundColor   = Color.FromArgb(ms.ReadInt32());
          oBorder.BorderColor       = Color.FromArgb(ms.ReadInt32());
          oBorder.HasDropShadow     = ms.ReadByte()==1;
          oBorder.BottomLineStyle   = (LineStyle)ms.ReadByte();
          oBorder.RightLineStyle    = (LineStyle)ms.ReadByte();
          oBorder.LeftLineStyle     = (LineStyle)ms.ReadByte();
          oBorder.TopLineStyle      = (LineStyle)ms.ReadByte();

          switch (ro.Kind)
          {
            case ReportObjectKind.BoxObject:
              BoxObject bo = (BoxObject)ro;
              int cer = ms.ReadInt32();
              ISCRBoxObject scr_bo = (ISCRBoxObject)piBoxObj.GetValue(bo, null);
              scr_bo.CornerEllipseHeight = cer;
              scr_bo.CornerEllipseWidth  = cer;
              bo.FillColor = Color.FromArgb(ms.ReadInt32());
              bo.LineColor = Color.FromArgb(ms.ReadInt32());
              bo.LineThickness = ms.ReadInt32();
              bo.LineStyle = (LineStyle)ms.ReadByte();
              break;

            case ReportObjectKind.LineObject:
              LineObject lo = (LineObject)ro;
              lo.LineColor = Color.FromArgb(ms.ReadInt32());
              lo.LineThickness = ms.ReadInt32();
              lo.LineStyle = (LineStyle)ms.ReadByte();
              break;

            case ReportObjectKind.TextObject:
              TextObject to = (TextObject)ro;
              to.Color = Color.FromArgb(ms.ReadInt32());
              // The text comes from the row's blobDaten as UTF-8. The font data is a name-length
              // byte, the name in the system default encoding, the size times 1000 (10500 gives
              // 10.5 pt) and a style byte.
              to.Text = Encoding.UTF8.GetString(zdt.GetArray("blobDaten"));
              to.ApplyFont(new Font(Encoding.Default.GetString(ms.ReadBytes(ms.ReadByte())),
                (float)(ms.ReadInt32() / 1000f), (FontStyle)ms.ReadByte()));
              break;

            case ReportObjectKind.FieldObject:
              FieldObject fo = (FieldObject)ro;
              fo.Color = Color.FromArgb(ms.ReadInt32());
              FormulaFieldDefinition ffd = fo.DataSource as FormulaFieldDefinition;
              if (ffd != null) ffd.Text = Encoding.UTF8.GetString(zdt.GetArray("blobDaten"));
              fo.ApplyFont(new Font(Encoding.Default.GetString(ms.ReadBytes(ms.ReadByte())),
                (float)(ms.ReadInt32() / 1000f), (FontStyle)ms.ReadByte()));
              break;
          }
          ms.Close();
        }
        else ro.ObjectFormat.EnableSuppress = true;
      }

      return true;
    }
    #endregion

    #region FullRefresh
    /// <summary>
    /// Runs from the progress dialog's start event. The timer is disabled for the whole run and
    /// enabled again in finally. For each form ID it loads the form, applies formulartor layouts to
    /// its coded subreports and, when it has codes, updates aFormcodes, re-stores the report bytes,
    /// sets a new timestamp and writes the row back. Forms that fail to load are traced and
    /// skipped, and the loop ends early when the dialog is aborted.
    /// </summary>
    private void FullRefreshAusführen(IProgressDialog ipd)
    {
      try
      {
        TimerThreadManager.DisableTimer();
        if(this.drx == null)
        {
          if(ipd != null) ipd.CloseDialog(true);
          return;
        }

        if(ipd != null)
        {
          ipd.SetMaximum(drx.Rows);
          if(drx.Rows == 1)
            ipd.SetText(" Es wird 1 Formular aktualisiert ...");
          else
            ipd.SetText(" Es werden " + drx.Rows + " Formulare aktualisiert ...");
        }

        ReportDocument doc = null;
        FenvitoDataTable zdt;
        SortedList reports;
        EnvironmentPermission ep = new EnvironmentPermission
          (PermissionState.Unrestricted);
        string tmp = System.IO.Path.GetTempPath();
        FileIOPermission fiop = new FileIOPermission (FileIOPermissionAccess.AllAccess, tmp);
        
        string ext;
        string formcodes;
        string where;

        while (this.drx.Read())
        {
          try
          {
            // Resync leaves zdt_form on this form's row, and LoadFormularFromFile later updates
            // that same row because bNew is false.
            doc = this.LoadFormularFromDB(ref this.zdt_form, drx.GetInt32(0), true).ReportDoc as ReportDocument;
          }
          catch(Exception exc)
          {
            string ms = exc.Message;
            FenvitoEvents.Notification(exc, Sprachtools.Translate("Formulartor"));
            doc = null;
          }
          
          if (doc == null) 
          {
            Trace.WriteLine("Kaputt:" + drx.GetString(0), "Formulartor");
          }
          else
          {
            formcodes = "";
            reports = this.ScanReport(doc);
            foreach (DictionaryEntry de in reports)
            {
              // A null value marks a main-report code, which only adds to the code list.
              if (de.Value == null) // Hauptreport? (enthält FormularCode)
              {
                ext = de.Key.ToString();
                formcodes += ext + '|';
                continue;
              }

              ext = de.Key.ToString();
              formcodes += ext + '|';
              if(this.slZDT.IndexOfKey(ext) == -1)
              {
                zdt = new FenvitoDataTable(this.dbConn, "SELECT o.* FROM formulartor_obj o,formulartor_subrpt s WHERE s.aName='" + 
                           ext.Replace("\\", "\\\\").Replace("'", "''") + "' and s.SubRptID=o.SubRptID");
                // A code with no object rows is skipped and not cached, so it is queried again for
                // later forms.
                if (zdt.RowCount <= 0) continue;
                this.slZDT.Add(ext, zdt);
              }

              ReportDocument subDoc = de.Value as ReportDocument;
              SetData(ref subDoc, (FenvitoDataTable)this.slZDT[ext]);
              subDoc.Close();
            }
            formcodes = formcodes.TrimEnd('|');

            if(formcodes != "")
            {
              // Ermittelte CodeKeys mit vorhandenen in der DB vergleichen und ggf. updaten
              where = "FormularID=" + drx.GetString(0);
              // Compares the stored string exactly, so the same codes in a different order also
              // cause an update.
              if(this.dbConn.gettext("SELECT aFormcodes FROM Formulare WHERE " + where) != formcodes)
                this.dbConn.UpdateValues("Formulare", where, 
                  new Parameter("aFormcodes", formcodes));

              // ReportDocument in Datei schreiben und wieder laden (Fehler umgehen)
              string filename = tmp + '{' + Guid.NewGuid().ToString() + "}.rpt";
              // Saving and reloading through a temp file makes LoadFormularFromFile compress the
              // changed report and write the blob and codes into zdt_form.
              try
              {
                doc.SaveAs(filename);
                doc.Close();
                ReportDocumentHolder rdhNew = this.LoadFormularFromFile(ref this.zdt_form, false, 
                  filename, drx.GetInt32(0));
                if (rdhNew != null && rdhNew.ReportDoc != null)
                  (rdhNew.ReportDoc as ReportDocument).Close();
              }
              catch(Exception exc)
              {
                Trace.WriteLine(exc.Message, "Formulartor");
              }

              // Uses the database clock through tspan. The new timestamp changes the cache key, so
              // the next load misses the cache, refetches, and the save removes the older file for
              // that form.
              zdt_form["Timestamp"] = DateTime.Now.Add(this.tspan);
              try
              {
                File.Delete(filename);
              }
#pragma warning disable 0168
              catch { }
#pragma warning restore 0168
              zdt_form.Update();
            }
          }
          if(doc != null) doc.Close();
          ipd.Increment(1);
          if(ipd.Aborted) break;
        }
        if(ipd != null) ipd.CloseDialog(false);
      }
      finally
      {
        TimerThreadManager.EnableTimer();
      }
    }

    /// <summary>
    /// Offset of the database clock from the local clock, set by FullRefresh.
    /// </summary>
    private TimeSpan tspan;
    /// <summary>
    /// Reader of the form IDs to refresh. It lives in a field because the dialog's start event
    /// cannot receive it as a parameter.
    /// </summary>
    private DataReaderEx drx;
    /// <summary>
    /// Single-row form table opened by FullRefresh with FormularID as key column, so Update can
    /// write back the loaded row.
    /// </summary>
    private FenvitoDataTable zdt_form;

    private void pd_StartThread(object sender, ProgressDialogStartEvent pdse)
    {
      this.FullRefreshAusführen(pdse.IProgressDialog);
    }

    /// <summary>
    /// Refreshes all forms, or only those that already have form codes, inside a modal progress
    /// dialog. The reader is kept in a field because FullRefreshAusführen runs through the dialog's start event,
    /// and it is disposed when the dialog returns.
    /// </summary>
    internal void FullRefresh(bool bAllForms)
    {
      // Offset of the database clock from the local clock, added to the timestamps written in
      // FullRefreshAusführen.
      this.tspan = dbConn.GetDateTime() - DateTime.Now;
      this.zdt_form = new FenvitoDataTable(dbConn,    "Formulare", 
        "SELECT * FROM Formulare WHERE FALSE",
        null, false, new string[]{"FormularID"});
      // Clears codes cached by an earlier refresh, so each run reads the current formulartor_obj
      // rows.
      this.slZDT.Clear();

      string selcmd = "SELECT FormularID FROM Formulare";
      // Without bAllForms only forms that already carry form codes are refreshed.
      if(!bAllForms) selcmd += " WHERE (aFormcodes IS NOT NULL) AND (aFormcodes != '')";

      // The progress dialog is modal, so the reader stays open until the whole refresh has
      // finished.
      using(this.drx = this.dbConn.getResultReaderEx(selcmd))
      {
        if(this.drx.Rows > 0)
        {
          ProgressDialog pd = new ProgressDialog(" Die Formulare werden aktualisiert ...");
          pd.StartThread += new ProgressDialog.OnStartThread(pd_StartThread);
          pd.ShowDialog();
        }
      }
    }
    #endregion

    #region Porting aus 2.3.6
    
    #region CRViewerType
    public CRViewerType CRViewerType
    {
      get
      {
        return CRViewerType.Obsolete_dotNet;
      }
    }
    #endregion CRViewerType

    #region CreateViewer
    public Control CreateViewer() 
    {
      Trace.WriteLineIf(logKernelBase, "Kernel::CreateViewer", "|\\/|");
      return null;
    }
    #endregion CreateViewer

    #region GetKeywordsInReport
    /// <summary>
    /// Returns the report's keywords summary, or an empty string when there is no holder or
    /// document or no keywords are set.
    /// </summary>
    public string GetKeywordsInReport(ReportDocumentHolder RDH) 
    {
      Trace.WriteLineIf(logKernelBase, "Kernel::GetKeywordsInReport", "|\\/|");
      string s = null;
      if (RDH != null && RDH.ReportDoc != null)
      {
        ReportDocument rpd = RDH.ReportDoc as ReportDocument;
        if(rpd != null)
        {
          s = rpd.SummaryInfo.KeywordsInReport;
        }        
      }
      if(s != null) return s;
      return "";
    }
    #endregion GetKeywordsInReport

    #region StartTick
    public DateTime StartTick
    {
      get
      {
        return this.startTick;
      }
      set
      {
        this.startTick = value;
      }
    }
    #endregion public StartTick

    #region ExportToDisk
    /// <summary>
    /// Casts ExportFormatType2 to Crystal's ExportFormatType, so the two enums must share numbers.
    /// Returns false for a missing document, and also after an error, which goes to the
    /// notification helper.
    /// </summary>
    public bool ExportToDisk(ReportDocumentHolder RDH, ExportFormatType2 Format, String Filename) 
    {
      try
      {
        if (RDH != null && RDH.ReportDoc != null)
        {
          ReportDocument rpt = RDH.ReportDoc as ReportDocument;
          rpt.ExportToDisk((ExportFormatType)Format, Filename);
          return true;
        }
        else
          return false;
      }
      catch (Exception exc)
      {
        FenvitoEvents.Notification(exc);
        return false;
      }
    }
    #endregion ExportToDisk

    #region CRToWin
    public bool CRToWin(ReportDocumentHolder RDH, out PRINTER_PARAMS2 pp) 
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion CRToWin

    #region WinToCR
    public bool WinToCR(ReportDocumentHolder RDH) 
    {
      throw new Exception("The method or operation is not implemented.");
    }

    public bool WinToCR(ReportDocumentHolder RDH, PRINTER_PARAMS2 pp)
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion WinToCR

    #region LoadFormular
    public ReportDocumentHolder LoadFormular(int FormID, DateTime TimeStamp, int Version) 
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion LoadFormular

    #region LoadFormularFromFile
    public ReportDocumentHolder LoadFormularFromFile(String FileName, String ParamName, int FormID) 
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion LoadFormularFromFile

    #region InitPrinterSettings
    public bool InitPrinterSettings(ReportDocumentHolder RDH) 
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion InitPrinterSettings

    #region SetParameter
    public void SetParameter(bool bPrinting, ReportDocumentHolder RDH) 
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion SetParameter

    #endregion Porting

  }
}
