using System;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Bzip2;
using WindowsControlLibrary.Data;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;
using CRXI_PrintLib;
using System.Text;
using CrystalDecisions.Shared;

using Mail = Fenvito.Mailing;

namespace FormularModul
{
  /// <summary>
  /// Subclasses supply report loading, control-code search, printer mapping and output. All
  /// instances share the static logging flag, cache folder and fax license result, while
  /// error_code, wawi, lastTimestamp and nVersion carry state between calls on one instance.
  /// </summary>
  public abstract class KernelBase
  {
    #region Fields

    /// <summary>
    /// 72 / 12.7 is about 5.669, and f_i_mrgn holds its reciprocal, about 0.1764, so multiplying by
    /// one and then the other returns the starting value.
    /// </summary>
    protected static readonly double f_margin = 72.0 / 12.7;
    protected static readonly double f_i_mrgn = 1.0 / f_margin;
    /// <summary>
    /// Static, so the registry read in CheckLoggingMode by whichever kernel was constructed last
    /// switches trace output for every instance.
    /// </summary>
    protected static bool logKernelBase = false;

    /// <summary>
    /// Set only by the static constructor when the fax license could be opened; the FaxLizenz
    /// property exposes it.
    /// </summary>
    private static readonly bool faxLizenz = false;
    private DateTime startTick;
    private bool previewMode = false;
    protected string warnings = "";
    /// <summary>
    /// Wait window shared between StdPrint or QuickPrint and PrintIt. PrintIt closes it and sets it
    /// to null before a fax job, and the callers' finally blocks close it only if it is still set.
    /// </summary>
    protected Mandanten.warteWin wawi;
    private Benutzerverwaltung.User user;
    private string query;
    /// <summary>
    /// Result of SearchControlCodes for the report PrintIt is printing; a non-empty value selects
    /// the dot-matrix path.
    /// </summary>
    private string CC_String = "";
    protected char[] cc_skip = new char[] {'.', '?', '$'};
    protected WindowsControlLibrary.DB_Connection dbConn;
    
    protected bool loginTableOK;
    /// <summary>
    /// Set once in the static constructor to the Cache folder under the user's application data
    /// path, with a trailing backslash so file names can be appended directly.
    /// </summary>
    private static string cachePath;
    /// <summary>
    /// Timestamp and version from the last row read by LoadDataFromCacheEx(int); LoadFormular(int,
    /// out DateTime) hands lastTimestamp back to its caller.
    /// </summary>
    private DateTime lastTimestamp;
    private int nVersion;

    /// <summary>
    /// Column ordinals resolved in the constructors. They stay 0 when no user is given, and the
    /// subreport constructor sets the group, timestamp and version ordinals to 0 explicitly.
    /// </summary>
    private int iFormularID;
    private int iFormularGrpID;
    private int iName;
    private int iFilename;
    private int iMatchcode;
    private int iBlobDaten;
    private int iTimestamp;
    private int iVersion;
    
    /// <summary>
    /// Outcome of the last printer-parameter lookup: UNKNOWN_ERROR at the start, then OK,
    /// UNKNOWN_PRINTER or NO_DATA. QuickPrint reads it to choose its error message.
    /// </summary>
    protected EC error_code;

    private CRViewerType crViewerType;
    /// <summary>
    /// Optional mail header whose Fax number prefills the fax dialog in StdPrint and receives the
    /// number entered there.
    /// </summary>
    private Mail.MailMessage emailHeader = null;
    #endregion

    /// <summary>
    /// Runs once, before the first use of KernelBase. An exception thrown here reaches callers as
    /// TypeInitializationException and leaves the type unusable for the rest of the process.
    /// </summary>
    static KernelBase()
    {
      cachePath = Benutzerverwaltung.User.AppDataPath + @"\Cache\";
      new FileIOPermission(FileIOPermissionAccess.Read | FileIOPermissionAccess.Write, cachePath);
      // Creating the folder here lets SaveDataToCache and LoadDataFromCache assume it exists.
      if (!Directory.Exists(cachePath))
      {
        Directory.CreateDirectory(cachePath);
      }

      // Anti-Spy-Code

      bool okFlag = false;

      try
      {
        // Only the assembly whose name matches the executable file name, compared
        // case-insensitively, is checked. If no assembly matches, okFlag stays false.
        string myName = System.IO.Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        Assembly[] myAssemblies = AppDomain.CurrentDomain.GetAssemblies();

        foreach (Assembly assy in myAssemblies)
        {
          AssemblyName an = assy.GetName();

          if (String.Compare(an.Name, myName, true) == 0)
          {
            // The first 11 characters of the Base64 form of the public key token must equal the
            // fixed value. An unsigned assembly has an empty token, so Substring throws and the
            // catch sets okFlag to false.
            okFlag = (Convert.ToBase64String(an.GetPublicKeyToken()))
              .Substring(0, 11).CompareTo(@"xej3iH2Wpj0") == 0;
            break;
          }
        }
      }
      catch { okFlag = false; }

      // Any mismatch stops type initialization, so no kernel can be created.
      if (!okFlag) throw new BadImageFormatException();

      /* Ende Anti-Spy */

      // Faxmodul Lizenz holen

      {
        CallaTia.Lizenz l = null;
        try
        {
          // The license is only probed: it is opened, noted in faxLizenz and closed again at once.
          // A failure is traced and leaves faxLizenz false.
          l = CallaTia.Lizenzen.OpenLicense(CallaTia.LizenzTyp.Kernel2_Fax);
          if (l != null)
          {
            faxLizenz = true;
            CallaTia.Lizenzen.CloseLicense(l);
          }
        }
        catch (Exception ex) { Trace.WriteLine(ex.Message, "KernelBase::cctor"); }
      }
    }
    #region Ctors

    /// <summary>
    /// Kernel over the formulare table. LoadFormularFromDB appends an ID to the query prefix set
    /// here when it resyncs.
    /// </summary>
    internal KernelBase(Benutzerverwaltung.User user, CRViewerType ViewerType)
    {
      this.user = user;
      crViewerType = ViewerType;

      CheckLoggingMode();

      if (user != null)
      {
        dbConn = user.Datenbankverbindung;

        query = "SELECT * FROM formulare WHERE FormularID=";

        // WHERE FALSE returns no rows but still the column layout, so the ordinals are found
        // without loading any form data.
        FenvitoDataTable zdt = new FenvitoDataTable(dbConn, "SELECT * FROM formulare WHERE FALSE");
        iFormularID      = zdt.GetOrdinal("FormularID");
        iFormularGrpID   = zdt.GetOrdinal("FormularGrpID");
        iName            = zdt.GetOrdinal("aName");
        iFilename        = zdt.GetOrdinal("aFilename");
        iMatchcode       = zdt.GetOrdinal("aMatchcode");
        iBlobDaten       = zdt.GetOrdinal("blobDaten");
        iTimestamp       = zdt.GetOrdinal("Timestamp");
        iVersion         = zdt.GetOrdinal("Version");
      }
    }

    /// <summary>
    /// Kernel over the formulartor_subrpt table; bFormulartor only selects this overload and is not
    /// read. The ID ordinal points at SubRptID, and iMatchcode keeps its default of 0.
    /// </summary>
    internal KernelBase(Benutzerverwaltung.User user, CRViewerType ViewerType, bool bFormulartor)
    {
      this.user = user;
      crViewerType = ViewerType;

      CheckLoggingMode();

      if (user != null)
      {
        dbConn = user.Datenbankverbindung;

        query = "SELECT * FROM formulartor_subrpt WHERE SubRptID=";

        FenvitoDataTable zdt = new FenvitoDataTable(dbConn, "SELECT * FROM formulartor_subrpt WHERE FALSE");
        iFormularID = zdt.GetOrdinal("SubRptID");
        iFormularGrpID = 0;
        iName = zdt.GetOrdinal("aName");
        iFilename = zdt.GetOrdinal("aFilename");
        iBlobDaten = zdt.GetOrdinal("blobDaten");
        iTimestamp = 0;
        iVersion = 0;
      }
    }
    #endregion

    /// <summary>
    /// CreateSubKey opens the key, or creates it if missing. The value turns logging on for 1 or
    /// true in any casing, and any registry error turns it off.
    /// </summary>
    private void CheckLoggingMode()
    {
      // Fenvito-Modus
      try
      {
        using (RegistryKey regKeyZ = Registry.CurrentUser.CreateSubKey(@"Software\Valnefen\FENVITO"))
        {
          string debug = regKeyZ.GetValue("!FormKernel_Debug", "false").ToString().ToLower();
          logKernelBase = debug == "1" || debug == "true";
        }
      }
      catch
      {
        logKernelBase = false;
      }
    }

    /// <summary>
    /// Builds the kernel subclass that matches the registry viewer setting. GetViewerType throws
    /// for an unknown setting, so that error reaches the caller of this method.
    /// </summary>
    public static IKernel CreateKernel(Benutzerverwaltung.User User)
    {
      CRViewerType ViewerType = GetViewerType();
      switch (ViewerType)
      {
        case CRViewerType.ActiveX:
          return new KernelAx(User);
        case CRViewerType.dotNet:
          return new KernelNET(User);
        case CRViewerType.Obsolete_dotNet:
          return new Kernel(User);
        default:
          return null;
      }
    }

    /// <summary>
    /// Reads a one-letter setting, upper-cased, defaulting to N when absent. A requests ActiveX but
    /// falls back to N when the ActiveX Crystal check fails, $ selects the older .NET kernel, and
    /// any other value, such as X, throws.
    /// </summary>
    public static CRViewerType GetViewerType()
    {
      // Fenvito-Modus
      using (RegistryKey regKeyZ = Registry.CurrentUser.CreateSubKey(@"Software\Valnefen\FENVITO"))
      {
        string s = regKeyZ.GetValue("!CrystalViewer (A,N,S)", "N").ToString().ToUpper();

        if (s == "A" && !Mandanten.FenvitoEinrichtungFormular.CheckAxCrystal()) s = "N";

        switch (s)
        {
          case "A":
            return CRViewerType.ActiveX;
          case "N":
            return CRViewerType.dotNet;
          case "$":
            return CRViewerType.Obsolete_dotNet;
          default:
            throw new Exception("Falscher Reg.Eintrag: '" + s + "'");
        }
      }
    }

    #region static DatetimeFunctions

    /// <summary>
    /// A DateTime is returned unchanged. Anything else goes through Convert.ToDateTime, which gives
    /// DateTime.MinValue for null; values that cannot be converted, such as the string abc, are
    /// traced and also give DateTime.MinValue.
    /// </summary>
    public static DateTime GetDateTime_Object(object DT)
    {
      if (DT is DateTime) return (DateTime)DT;

      try { return Convert.ToDateTime(DT); }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.Message);
        return DateTime.MinValue;
      }
    }

    public static DateTime GetDatePart(object DT)
    {
      return GetDateTime_Object(DT).Date;
    }

    /// <summary>
    /// Keeps only the time of day, placed on the date of DateTime.MinValue; an input at 14:30
    /// yields the minimum date at 14:30.
    /// </summary>
    public static DateTime GetTimePart(object DT)
    {
      return new DateTime(GetDateTime_Object(DT).TimeOfDay.Ticks);
    }
    #endregion
    #region Events

    /// <summary>
    /// Accepts the full parameter set used by other print entry points but forwards only the
    /// holder, page counts and fax flag; all other arguments are ignored.
    /// </summary>
    public bool StdPrint(int FormID, string FormParam, ReportDocumentHolder RDH,
      int MaxPage, int CurrPage, System.Collections.ArrayList DocParams,
      bool DatenbankAnmeldung, bool KomplettesDataset, DataSet dataSet, SubreportDataSource[] subReportDataSources, bool Fax) // Fax: Ausgabe per Telefax
    {
      return this.StdPrint(RDH, MaxPage, CurrPage, Fax);
    }

    /// <summary>
    /// Shows the print or fax dialog, writes the chosen page range and copy count into the holder's
    /// printer parameters, then prints through PrintIt while a wait window is shown. Returns false
    /// without a dialog when RDH is null, no printer is installed or no parameters can be loaded.
    /// Any exception from printing is rethrown as an ApplicationException that carries only the
    /// message.
    /// </summary>
    public bool StdPrint(ReportDocumentHolder RDH, int MaxPage, int CurrPage, bool Fax)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::StdPrint", "|\\/|");

      if (RDH == null || PrinterSettings.InstalledPrinters.Count == 0) return false;
      PRINTER_PARAMS2 PP = RDH.PP;

      if (PP == null)
      {
        Trace.WriteLine("PRINTER_PARMS2 == null, lade Standarddrucker", "Kernel::StdPrint");
        // Falls back to the saved non-quick parameters; LoadPrinterParams returns null when none
        // match, which ends the call at the next check.
        PP = LoadPrinterParams(RDH, false);
        RDH.PP = PP;  // Die Standardeinstellungen (Querformat, Sortieren... werden hier vermutlich nicht stimmen)
      }
      if (PP == null) return false;

      FormularDruck f_druck = new FormularDruck(1, MaxPage, CurrPage, MaxPage, PP.Druckername, PP.Sortieren, PP.Kopien);
      if (Fax)
      { // Fax
        string s_strDruckFax = Fenvito.Globalization.Sprachtools.Translate("Faxen");
        f_druck.Text = s_strDruckFax;
        f_druck.btOK.Text = s_strDruckFax;

        f_druck.ShowFaxnummer();
        // A fax is sent as a single copy, so the copy count is capped at 1.
        f_druck.nudExemplare.Maximum = 1;
        if (this.emailHeader != null && this.emailHeader.Fax != null)
        {
          f_druck.Faxnummer = emailHeader.Fax;
        }
      }

      // Dialogboxanzeige
      if (f_druck.ShowDialog() != DialogResult.OK) return false;
      // Dialogbox OK
      if (Fax) // Fax
        if (this.emailHeader != null) 
          emailHeader.Fax = f_druck.Faxnummer;

      // All pages means 1 to MaxPage; otherwise the dialog's first and last selected pages are
      // used. PrintIt later clamps a negative start to 0 and raises an end below the start up to
      // the start.
      if (f_druck.allPages)
      {
        PP.SeiteAnfang = 1;
        PP.SeiteEnde = MaxPage;
      }
      else
      {
        PP.SeiteAnfang = f_druck.firstPageSel;
        PP.SeiteEnde = f_druck.lastPageSel;
      }
      
      PP.Kopien = f_druck.copies;

      // Jetzt Warteanzeige starten...
      wawi = null;
      try
      {
        if (Fax)
        {
          wawi = new Mandanten.warteWin("Der Faxvorgang läuft...");
        }
        else
        {
          wawi = new Mandanten.warteWin("Der Druckvorgang läuft...");
        }

        wawi.timer1.Start();
        // The wait window is shown only when no debugger is attached, and DoEvents lets it paint
        // before the blocking print call.
        if (!System.Diagnostics.Debugger.IsAttached) wawi.Show();
        Application.DoEvents();

        // Jetzt eigentliche Druckroutine starten...

        PRINTER_PARAMS2 oldPP = RDH.PP;
        RDH.PP = PP;  // Echten Druckparameter anstelle Standarddrucker benutzen
        bool ret = PrintIt(RDH, Fax);  // Eigentliche Druck-Routine
        RDH.PP = oldPP; // Standarddruckerparameter wieder herstellen..
        
        return ret;
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (wawi != null)
        {
          wawi.bDenyClosing = false;
          wawi.Close();
        }
      }
    }

    /// <summary>
    /// Prints without a dialog using the user's stored quick-print settings. The form actually
    /// printed is PP.FormID from those settings, while FormID only selects the settings. If
    /// ReportDocumentErzeugt is given, it sees the freshly loaded holder before PrepareReport and
    /// WinToCR run. Each failing step sets one message, which is shown once with a hint naming
    /// FormParam, and the call returns false.
    /// </summary>
    public bool QuickPrint(int FormID, string FormParam,
      System.Collections.ArrayList DocParams, bool DatenbankAnmeldung, bool KomplettesDataset, 
      ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources, string ReportName)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::QuickPrint", "|\\/|");

      if (PrinterSettings.InstalledPrinters.Count == 0) return false;

      wawi = null;
      try
      {
        string s_txtLoad = "Der Druckvorgang läuft...";
        wawi = new Mandanten.warteWin(s_txtLoad);
        wawi.timer1.Start();
        if (!System.Diagnostics.Debugger.IsAttached) wawi.Show();
        Application.DoEvents();

        string s_Message = "";
        ReportDocumentHolder QRDH = null, DocHolder;

        // A placeholder holder carries only FormID and FormParam into the settings lookup.
        DocHolder = new ReportDocumentHolder(crViewerType, null, "", FormParam, FormID);
        if (!LoadPrinterParamsQuick(DocHolder))
        {
          // NO_DATA means no matching quick-print row; any other failure, such as UNKNOWN_PRINTER,
          // is reported as a missing printer.
          if (error_code == EC.NO_DATA)
          {
            s_Message = "Für dieses Formular wurde noch kein Schnelldruck eingerichtet.";
          }
          else
          {
            s_Message = "Der angegebene Drucker konnte nicht gefunden werden.";
          }
        }
        else
        {
          // Uses the cache entry for the form's current timestamp and version, loading from the
          // database on a miss.
          byte[] buffer = LoadDataFromCacheEx(DocHolder.PP.FormID);

          if (buffer == null)
          {
            s_Message = "Das passende Formular konnte nicht gefunden werden.";
          }
          else
          {
            QRDH = LoadFormularFromArray(buffer, DocHolder.PP.FormID);
            if (QRDH == null)
            {
              s_Message = "Das passende Formular konnte nicht geladen werden.";
            }
            else
            {
              QRDH.PP = DocHolder.PP;

              QRDH.ParamName = DocHolder.ParamName;

              if (ReportDocumentErzeugt != null)
              {
                ReportDocumentErzeugtEventArgs eventArgs = new ReportDocumentErzeugtEventArgs();
                eventArgs.RDH = QRDH;
                ReportDocumentErzeugt(this, eventArgs);
              }

              PrepareReport(QRDH, DatenbankAnmeldung, KomplettesDataset, null, dataSet, subReportDataSources, DocParams, ReportName);

              if (!WinToCR(QRDH)) s_Message = "Die Druckparameter konnten nicht gesetzt werden.";
            }
          }
        }
        // The wait window is closed before the message box so it cannot cover it, and setting wawi
        // to null keeps the finally block from closing it a second time.
        if (s_Message != "")
        {
          if (wawi != null)
          {
            wawi.bDenyClosing = false;
            wawi.Close();
            wawi = null;
          }
          string s_CR_Message = s_Message + "\r\rBitte überprüfen sie ggf. die Einstellungen für den Schnelldruck";
          
          if (FormParam != null && FormParam != "")
            s_CR_Message = s_CR_Message + " für den Formulartyp '" + FormParam + "'.";
          else
            s_CR_Message += ".";

          s_CR_Message += "\rSie können diese unter 'Datei/Administration/Schnelldruck' ändern.";

          MessageBox.Show(s_CR_Message, Fenvito.Globalization.Sprachtools.Translate("Schnelldruck"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return false;
        }

        // The ActiveX path gets pages 1 to 9999 and the .NET path 0 to 0. PrintIt leaves both
        // ranges unchanged, since neither start is negative and neither end is below its start.
        if (crViewerType == CRViewerType.ActiveX)
        {
          QRDH.PP.SeiteAnfang = 1; QRDH.PP.SeiteEnde = 9999;
        }
        else
        {
          QRDH.PP.SeiteAnfang = 0; QRDH.PP.SeiteEnde = 0;
        }

        return  PrintIt(QRDH, false);
      }
      catch (Exception ex)
      {
        throw new ApplicationException(ex.Message);
      }
      finally
      {
        if (wawi != null)
        {
          wawi.bDenyClosing = false;
          wawi.Close();
        }
      }
    }

    #endregion
    #region NonStatic Methods

    /// <summary>
    /// Returns the control codes found in the report, or an empty string when there are none.
    /// PrintIt routes the job to the dot-matrix engine when the result is non-empty.
    /// </summary>
    protected abstract string SearchControlCodes(ReportDocumentHolder RDH);

    protected abstract void PrintToFile(ReportDocumentHolder RDH, string Filename);

    /// <summary>
    /// Sends the report to the printer named in RDH.PP; used on the path without control codes.
    /// </summary>
    protected abstract void PrintToPrinter(ReportDocumentHolder RDH);

    /// <summary>
    /// Prints one prepared holder. Reports with control codes go to ZFormatEngine on a dot-matrix
    /// printer that supports the engine's processor; others go to PrintToPrinter. Returns false
    /// only after showing an error on the control-code path, and true otherwise.
    /// </summary>
    private bool PrintIt(ReportDocumentHolder RDH, bool Fax) // Fax: Ausgabe per Telefax
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::PrintIt", "|\\/|");

      if (RDH == null) return false;
      PRINTER_PARAMS2 PP = RDH.PP;
      // Clamps the page range: start -1 with end -3 becomes 0 to 0, and start 5 with end 2 becomes
      // 5 to 5.
      if (PP.SeiteAnfang < 0) PP.SeiteAnfang = 0;
      if (PP.SeiteEnde < PP.SeiteAnfang) PP.SeiteEnde = PP.SeiteAnfang;

      CC_String = SearchControlCodes(RDH);

      if (CC_String != "")
      {
        string s_Msg = "";
        if (RDH.Typ == CRViewerType.ActiveX)
          s_Msg = "Das aktuell aktive ActiveX-Druckmodul unterstützt keinen Nadeldruck.\rBitte wählen sie unter 'Datei/Administration/FENVITO Einrichtung/Benutzeroberfläche'\rdas .NET-Druckmodul aus.";
        else if (RDH.Typ == CRViewerType.UnDef)
          s_Msg = "Unbekannter Dokumenttyp für Nadeldruck.";

        ReportDocument CR = RDH.ReportDoc as ReportDocument;
        if (CR != null)
        {
          ZFormatEngine ZF = new ZFormatEngine(CR);

          if (ZF == null || ZF.Processor == null)
          {
            s_Msg = "Es wurde kein passender Steuercode " + (ZF == null || ZF.EngineCode == null ? "" : "(" + ZF.EngineCode + ")") +
              " gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.";
          }
          else
          {
            ArrayList printerList;
            printerList = PrinterSupport.GetAvailablePrinters(ZF.Processor);
            if (printerList.Count > 0)
            {
              // PrinterName is switched to the first supporting printer only when the report's
              // current printer is not among those that can run these control codes.
              if (!printerList.Contains(CR.PrintOptions.PrinterName)) 
                CR.PrintOptions.PrinterName = (string)printerList[0];

              // For a fax, the wait window is closed before output and wawi is set to null so the
              // caller's finally block skips it. This path needs wawi to be set, as StdPrint
              // ensures.
              if (Fax)
              { // Fax-Funktion
                wawi.bDenyClosing = false;
                wawi.Close();
                wawi = null;
              }

              ZF.PrintToPrinter(PP.Kopien, PP.Sortieren, PP.SeiteAnfang, PP.SeiteEnde);
            }
            else
            {
              s_Msg = "Es wurde kein passender Nadeldrucker gefunden.\rBitte überprüfen sie die Einstellungen in der Nadeldruckerverwaltung.\r(Steuercode: " + ZF.Processor.Name + ")";
            }
          }
        }
        if (s_Msg != "")
        {
          MessageBox.Show(s_Msg, Fenvito.Globalization.Sprachtools.Translate(" Fehler beim Drucken"),
                          MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return false;
        }
      }
      else
      {
        // Closes the wait window for a fax in the same way as the dot-matrix path.
        if (Fax)
        { 
          // Fax-Funktion
          wawi.bDenyClosing = false;
          wawi.Close();
          wawi = null;
        }
        PrintToPrinter(RDH);
      }

      return true;
    }

    /// <summary>
    /// Returns the user's DSN if one is already set. Otherwise it creates a per-user ODBC DSN in
    /// HKCU and stores it on the user. On any error the name built so far, or "", is returned and
    /// nothing is cached, so the next call tries again.
    /// </summary>
    public string BuildDSN()
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::BuildDSN", "|\\/|");

      if (user.DSN != null && user.DSN != "")
        return user.DSN;

      string s_DSN = "";
      try
      {
        string s_IFace = dbConn.getIFace;
        // s_dsnRegPath ist ein Registry-Schlüssel, der unter der jeweilgen
        //              ODBC-Source abgelegt wird...Stammt übrigens aus dem dsnregf.der
        //              das vom CR Designer gebraucht wird...
        string s_dsnRegPath = @"Software\Valnefen\Fenvito Demo\" + s_IFace;

        string s_Prefix = "ZD ";
        // The dotted address from Resolver is preferred; when it returns null, the server name is
        // used as given.
        string s_DottedServer = new WindowsControlLibrary.Resolver(dbConn.Server).DottetAddress(0);

        if (s_DottedServer != null)
          s_DSN = s_Prefix + s_DottedServer + " " + s_IFace;
        else
          s_DSN = s_Prefix + dbConn.Server + " " + s_IFace;

        // Truncated to 32 characters, the ODBC limit for DSN names; a 40-character name keeps only
        // its first 32.
        if (s_DSN.Length > 32)
        {
          s_DSN = s_DSN.Remove(32, s_DSN.Length - 32);
        }

        // Read access to the application's key is asserted first, only to find the Crystal driver
        // name stored there under CR_Driver.
        RegistryPermission regPerm = new RegistryPermission(RegistryPermissionAccess.Read, @"HKEY_CURRENT_USER\" + s_dsnRegPath);
        regPerm.Assert();
        RegistryKey regkeyDSNx = Registry.CurrentUser.OpenSubKey(s_dsnRegPath);


        // s_RegKey = Schlüsselwert der Orginal-ODBC-Source für CrystalReports
        string s_RegKey = @"Software\ODBC\ODBCINST.INI\" + regkeyDSNx.GetValue("CR_Driver").ToString();
        regkeyDSNx.Close();

        // The permission is widened to read the driver entry under HKLM and to fully access the
        // new DSN key, then asserted again. An active assert must be reverted before a second
        // Assert in the same method.
        regPerm.AddPathList(RegistryPermissionAccess.Read, @"HKEY_LOCAL_MACHINE\" + s_RegKey);
        regPerm.AddPathList(RegistryPermissionAccess.AllAccess, @"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\" + s_DSN);
        CodeAccessPermission.RevertAssert();

        // DSN definieren
        regPerm.Assert();
        RegistryKey regkeyDSN = Registry.LocalMachine.OpenSubKey(s_RegKey);

        // The driver library path from ODBCINST.INI is copied into the DSN, together with the
        // server and port of the connection.
        string s_Driver = regkeyDSN.GetValue("Driver").ToString();
        regkeyDSN.Close();

        regkeyDSN = Registry.CurrentUser.CreateSubKey(@"Software\ODBC\ODBC.INI\" + s_DSN);
        regkeyDSN.SetValue("Server", dbConn.Server);
        regkeyDSN.SetValue("Port", dbConn.Port.ToString());
        regkeyDSN.SetValue("Driver", s_Driver);
        regkeyDSN.SetValue("Option", "34819"); // Cache verwenden, langer Tabellenname
        regkeyDSN.SetValue("Description", "DSN für Fenvito Avenue");
        regkeyDSN.Close();
        user.DSN = s_DSN;
        Trace.WriteLine("DSN = " + s_DSN, "Form");
      }
      catch (Exception ex)
      {
        string dummy = ex.Message;
      }

      return s_DSN;
    }

    /// <summary>
    /// Packs a timestamp into one number: bits 26 and up hold the year minus 2004, followed by 4
    /// bits of month, 5 of day, 5 of hour, 6 of minute and 6 of second. For example, year offset 1,
    /// month 3, day 15 at 10:30:45 gives 0x4000000 + 0xC00000 + 0x1E0000 + 0xA000 + 0x780 + 0x2D =
    /// 0x04DEA7AD.
    /// </summary>
    public static long DateTime2Int32(DateTime dt)
    {
      return (Int64)((dt.Year - 2004) << 26) |
              (Int64)(dt.Month << 22) |
              (Int64)(dt.Day << 17) |
              (Int64)(dt.Hour << 12) |
              (Int64)(dt.Minute << 6) |
              (Int64)(dt.Second);
    }

    /// <summary>
    /// Loads one specific form revision, from the cache file for FormID, TimeStamp and Version or
    /// from the database when that file is absent; returns null when neither yields data.
    /// </summary>
    public ReportDocumentHolder LoadFormular(int FormID, DateTime TimeStamp, int Version)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormular(2)", "|\\/|");

      byte[] buffer_out;

      buffer_out = LoadDataFromCacheEx(FormID, TimeStamp, Version);

      if (buffer_out != null && buffer_out.Length > 0)
      {
        return LoadFormularFromArray(buffer_out, FormID);
      }

      return null;
    }

    /// <summary>
    /// Loads the current revision and returns its database timestamp through TimeStamp. When the
    /// form is missing or empty, it returns null and sets TimeStamp to DateTime.MinValue.
    /// </summary>
    public ReportDocumentHolder LoadFormular(int FormID, out DateTime TimeStamp)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormular(1)", "|\\/|");

      byte[] buffer_out;

      buffer_out = LoadDataFromCacheEx(FormID);

      if (buffer_out != null && buffer_out.Length > 0)
      {
        // lastTimestamp was just set by LoadDataFromCacheEx(int). On a cache miss it still holds
        // the timestamp read there, not the one returned by the BLOB query.
        TimeStamp = this.lastTimestamp;
        return LoadFormularFromArray(buffer_out, FormID);
      }

      TimeStamp = DateTime.MinValue;
      return null;
    }

    /// <summary>
    /// Cache files are named from the hex ID, the packed timestamp and a three-digit version.
    /// FormID 42, the packed value 0x04DEA7AD and version 3 give 0000002A-04DEA7AD-003.czf.
    /// </summary>
    public byte[] LoadDataFromCacheEx(int FormID, DateTime TimeStamp, int Version)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCacheEx(2)", "|\\/|");

      string s_cf;
      byte[] buffer;

      s_cf = string.Format("{0:X8}-{1:X8}-{2:D3}.czf", FormID, DateTime2Int32(TimeStamp), Version);

      buffer = this.LoadDataFromCache(s_cf); // aus dem Cache holen...

      if (buffer == null) // Nicht vorhanden...
      {
        // On a miss, the BLOB is read from formulare and TimeStamp is replaced by the database
        // value. The file is therefore saved under the stored timestamp, while the version stays
        // as passed in.
        buffer = this.LoadFormularDataFromDB(FormID, ref TimeStamp); // aus der Datenbank holen...

        if (buffer != null)
        {
          s_cf = string.Format("{0:X8}-{1:X8}-{2:D3}.czf", FormID, DateTime2Int32(TimeStamp), Version);
          // Saving removes every other cached file for this form, so only one revision per form is
          // kept.
          this.SaveDataToCache(s_cf, buffer); // und im Cache speichern
        }
      }

      return buffer;
    }

    /// <summary>
    /// Looks up the form's current Timestamp and Version first, so the cache name always matches
    /// the stored revision and a changed row misses the cache and is reloaded. Returns null when no
    /// row has this ID.
    /// </summary>
    public byte[] LoadDataFromCacheEx(int FormID)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCacheEx(1)", "|\\/|");

      using (DataReaderEx r = dbConn.getResultReaderEx(@"SELECT Timestamp,Version FROM formulare WHERE FormularID=" + FormID.ToString()))
      {
        if (r.Read())
        {
          this.lastTimestamp = r.GetDateTime(0);
          this.nVersion = r.GetInt32(1);
        }
        else return null;
      }
      return LoadDataFromCacheEx(FormID, lastTimestamp, this.nVersion);
    }

    /// <summary>
    /// Returns the decompressed and checked report bytes, or null after a notification when
    /// decompression or CheckBuffer fails. Data that starts with the bzip2 header BZh is
    /// decompressed; anything else is used unchanged.
    /// </summary>
    public byte[] LoadFormularDataFromArray(byte[] buffer_in)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularDataFromArray", "|\\/|");

      byte[] buffer_out = null;
      int err;
      try
      {
        err = -1;

        // Datei dekomprimieren...
        if (buffer_in.Length > 3 && buffer_in[0] == 0x42 && buffer_in[1] == 0x5A && buffer_in[2] == 0x68)
        {
          buffer_out = BzipStream.Decompress(buffer_in);
          err = BzipStream.GetLastError();
        }
        else
        {
          buffer_out = buffer_in;
          err = 0;
        }

        // Prüfung...
        if (!CheckBuffer(ref buffer_out, err)) buffer_out = null;
      }
      catch (Exception ex) { buffer_out = null; FenvitoEvents.Notification(ex, Fenvito.Globalization.Sprachtools.Translate("Fehler beim Laden des Formulars")); }
      return buffer_out;
    }

    /// <summary>
    /// Never returns false, because every failed check throws an ApplicationException for the
    /// caller to catch. A valid report has no decompression error, is at least 4000 bytes long and
    /// starts with D0 CF 11 E0, the OLE compound file signature.
    /// </summary>
    private bool CheckBuffer(ref byte[] buffer_out, int err)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::CheckBuffer", "|\\/|");

      if (err != 0)
      {
        throw new ApplicationException(@"Bei der Dekomprimierung der Reportdatei ist ein Fehler aufgetreten (FehlerNr. " + err + @").");
      }
      else if (buffer_out == null)
      {
        throw new ApplicationException(@"Die Reportdatei ist leer.");
      }
      else if (buffer_out.Length < 4000)
      {
        throw new ApplicationException(@"Die Reportdatei ist zu klein (Länge=" + buffer_out.Length + @").");
      }
      else if (buffer_out[0] != 0xD0 || buffer_out[1] != 0xCF || buffer_out[2] != 0x11 || buffer_out[3] != 0xE0)
      {
        throw new ApplicationException(@"Die Reportdatei hat ein ungültiges Format.");
      }
      return true;
    }

    /// <summary>
    /// Loads the first row's BLOB from zdt into a holder, optionally refreshing zdt first with the
    /// constructor's query plus ID. Returns null when the table is empty.
    /// </summary>
    public ReportDocumentHolder LoadFormularFromDB(ref FenvitoDataTable zdt, Int32 ID, bool resync)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromDB", "|\\/|");

      if (resync) zdt.Resync(query + ID.ToString());

      if (zdt.RowCount == 0)
        return null;

      zdt.First();
      return LoadFormularFromArray(zdt.GetArray(iBlobDaten), ID);
    }

    /// <summary>
    /// Reads the BLOB and timestamp of one form; TimeStamp is changed only when the row exists.
    /// </summary>
    private byte[] LoadFormularDataFromDB(Int32 FormID, ref DateTime TimeStamp)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularDataFromDB", "|\\/|");

      using (DataReaderEx r = dbConn.getResultReaderEx(@"SELECT blobDaten,Timestamp FROM formulare WHERE FormularID=" + FormID.ToString()))
      {
        if (r.Read())
        {
          TimeStamp = r.GetDateTime(1);
          return r.GetArray(0);
        }
        else return null;
      }
    }

    /// <summary>
    /// Reads a whole cache file into memory, with the name appended directly to cachePath. Returns
    /// null for a null name, a missing file or a file that cannot be opened.
    /// </summary>
    public byte[] LoadDataFromCache(string filename)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadDataFromCache", "|\\/|");

      if (filename == null) return null;

      Stream f;
      byte[] buffer_in = null;
      try
      {
        string s_fullFilename = cachePath + filename;

        if (!File.Exists(s_fullFilename)) return null; // nicht vorhanden

        f = new FileStream(s_fullFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
        Trace.WriteLine(s_fullFilename, ">>>");
      }
      catch
      {
        return null;
      }

      buffer_in = new byte[(int)f.Length];
      f.Read(buffer_in, 0, (int)f.Length); // gesamten Stream einlesen

      f.Close();
      return buffer_in;
    }

    /// <summary>
    /// Replaces all cache files of a form with the given data. The first 9 characters of the name,
    /// such as 0000002A-, select the files to delete, so the name must be at least 9 characters
    /// long. Returns false if deleting or writing fails.
    /// </summary>
    public bool SaveDataToCache(string cache_file, byte[] buffer_in)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::SaveDataToCache", "|\\/|");

      if (cache_file == null) return false;

      string s_filePattern;
      string[] s_files;

      s_filePattern = cache_file.Remove(9) + "*.czf"; // Std. Länge (dec. Zeitstempel)
      s_files = Directory.GetFiles(cachePath, s_filePattern);

      try // die Dateien löschen
      {
        foreach (string g in s_files)
        {
          File.Delete(g);
        }

        // die neue Datei schreiben 
        FileStream fs_fileOut;
        fs_fileOut = File.Create(cachePath + cache_file);
        fs_fileOut.Write(buffer_in, 0, buffer_in.Length);
        fs_fileOut.Close();
        Trace.WriteLine(cachePath + cache_file, ">>>");
      }
      catch
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Decompresses and checks the BLOB, writes it to a temporary file and lets the subclass load
    /// that file. Errors are reported through FenvitoEvents and result in null.
    /// </summary>
    public ReportDocumentHolder LoadFormularFromArray(byte[] buffer_in, int FormID)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromArray", "|\\/|");

      ReportDocumentHolder RD = null;

      string mapName = null;
      try
      {
        byte[] buffer_out;
        int err = -1;

        // Datei dekomprimieren...
        if (buffer_in.Length > 3 && buffer_in[0] == 0x42 && buffer_in[1] == 0x5A && buffer_in[2] == 0x68)
        {
          buffer_out = BzipStream.Decompress(buffer_in);
          err = BzipStream.GetLastError();
        }
        else
        {
          buffer_out = buffer_in;
          err = 0;
        }

        // Prüfung... und Laden
        if (CheckBuffer(ref buffer_out, err))
        {
          // Einmalige temporäre Datei mit neuem Formular laden...
          mapName = Path.GetTempPath() + "~" + Guid.NewGuid().ToString().Replace("-", "") + ".tmp";

          FileStream fs_fileOut;
          fs_fileOut = File.Create(mapName);
          fs_fileOut.Write(buffer_out, 0, buffer_out.Length);
          fs_fileOut.Close();

          Trace.WriteLine("New Doc");
          Trace.WriteLine("Load Doc +");
          RD = LoadFormularFromFile(mapName, "", FormID);
          Trace.WriteLine("Load Doc -"); ;
        }
      }
      catch (Exception ex) { FenvitoEvents.Notification(ex, Fenvito.Globalization.Sprachtools.Translate("Fehler beim Laden des Formulars")); }
      finally
      {
        // The temporary file is deleted only when a holder was created.
        if (RD != null && mapName != null && (File.Exists(mapName)))
          File.Delete(mapName);
      }

      return RD;
    }

    /// <summary>
    /// Imports a report file: the subclass loads it into a holder, then the raw file is
    /// bzip2-compressed at level 9 and written into the current or a new row of zdt. For formulare,
    /// the file name without its path and the ScanReport keys joined with |, such as A|B, are
    /// stored as well. For formulartor_subrpt only a new row gets SubRptID 0, and any other table
    /// gets no data written. The returned holder is always typed Obsolete_dotNet.
    /// </summary>
    [SuppressMessage("Microsoft.Portability", "CA1904:DefaultExceptionTypesArentSufficient")]
    public ReportDocumentHolder LoadFormularFromFile(ref FenvitoDataTable zdt, bool bNew, string filename, int FormID)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile(2)", "|\\/|");

      if (filename == null) return null;

      Stream fsIn;
      byte[] buffer_in;
      byte[] buffer_out;
      ReportDocumentHolder RDH = null;

      try
      {
        RDH = LoadFormularFromFile(filename, "", FormID);
        // ReadWrite sharing lets the file be read even while another handle has it open for
        // writing.
        fsIn = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      }
      catch
      {
        MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."), Fenvito.Globalization.Sprachtools.Translate("Fehler beim Öffnen der Datei."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return null;
      }

      // Formularparameter auslesen

      SortedList cl_scanList = this.ScanReport(null); // äußeres Formular 
      string s_controlList = "";
      foreach (System.Collections.DictionaryEntry o in cl_scanList)
        s_controlList += o.Key.ToString() + '|';
      s_controlList = s_controlList.TrimEnd('|');

      // Jetzt Formular laden

      buffer_in = new byte[fsIn.Length];
      fsIn.Read(buffer_in, 0, (int)fsIn.Length); // gesamten Stream einlesen
      fsIn.Close();

      // Jetzt Formular komprimieren
      buffer_out = BzipStream.Compress(buffer_in, 9);

      // Compression errors come from BzipStream's last-error state, not from the returned array.
      if (BzipStream.GetLastError() != 0)
      {
        MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
                        Fenvito.Globalization.Sprachtools.Translate("Fehler bei der Kompression."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return null;
      }

      // In die Tabelle schreiben

      if (bNew) zdt.Clear();

      ReportDocumentHolder RDH2;
      RDH2 = new ReportDocumentHolder(CRViewerType.Obsolete_dotNet, RDH.ReportDoc, filename, "", FormID);

      switch (zdt.TableName.ToUpper())
      {
        case "FORMULARE":
          // A new row is added when bNew has just cleared the table or the table is empty;
          // otherwise the existing row is updated.
          if (bNew || zdt.RowCount == 0)
          {
            zdt.AddRow();
            zdt[iFormularID] = 0;
            zdt[iFormularGrpID] = 0;
            zdt[iName] = "";
            zdt[iMatchcode] = "";
          }

          zdt[iFilename] = System.IO.Path.GetFileName(filename);
          zdt["aFormcodes"] = s_controlList;
          break;
        case "FORMULARTOR_SUBRPT":
          if (bNew || zdt.RowCount == 0)
          {
            zdt.AddRow();
            zdt["SubRptID"] = 0;
          }
          break;
        default:
          return RDH2;
      }


      zdt[iBlobDaten] = buffer_out;
      return RDH2;
    }

    [SuppressMessage("Microsoft.Portability", "CA1904:DefaultExceptionTypesArentSufficient")]
    public ReportDocumentHolder LoadFormularFromFile(ref FenvitoDataTable zdt, bool bNew, string filename)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile(1)", "|\\/|");

      return null;
    }

    /// <summary>
    /// Performs the same import as LoadFormularFromFile with a table, but without loading the
    /// report through the subclass. Only the compressed bytes, file name and scanned codes go into
    /// zdt, and an unknown table returns null before anything is written.
    /// </summary>
    [SuppressMessage("Microsoft.Portability", "CA1904:DefaultExceptionTypesArentSufficient")]
    public ReportDocumentHolder LoadFormularFromFile2ZDT(ref FenvitoDataTable zdt, bool bNew, string filename)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadFormularFromFile2ZDT", "|\\/|");

      if (filename == null) return null;

      Stream fsIn;
      byte[] buffer_in;
      byte[] buffer_out;
      ReportDocumentHolder RDH = null;

      try
      {
        fsIn = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      }
      catch
      {
        MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Das Formular konnte nicht geöffnet werden."), Fenvito.Globalization.Sprachtools.Translate("Fehler beim Öffnen der Datei."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return null;
      }

      // Formularparameter auslesen

      SortedList cl_scanList = this.ScanReport(null); // äußeres Formular 
      string s_controlList = "";
      foreach (System.Collections.DictionaryEntry o in cl_scanList)
        s_controlList += o.Key.ToString() + '|';
      s_controlList = s_controlList.TrimEnd('|');

      // Jetzt Formular laden

      buffer_in = new byte[fsIn.Length];
      fsIn.Read(buffer_in, 0, (int)fsIn.Length); // gesamten Stream einlesen
      fsIn.Close();

      // Jetzt Formular komprimieren
      buffer_out = BzipStream.Compress(buffer_in, 9);

      if (BzipStream.GetLastError() != 0)
      {
        MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Das Formular konnte nicht komprimiert werden."),
                        Fenvito.Globalization.Sprachtools.Translate("Fehler bei der Kompression."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return null;
      }

      // In die Tabelle schreiben
      if (bNew) zdt.Clear();

      switch (zdt.TableName.ToUpper())
      {
        case "FORMULARE":
          if (bNew || zdt.RowCount == 0)
          {
            zdt.AddRow();
            zdt[iFormularID] = 0;
            zdt[iFormularGrpID] = 0;
            zdt[iName] = "";
            zdt[iMatchcode] = "";
          }
          zdt[iFilename] = System.IO.Path.GetFileName(filename);
          zdt["aFormcodes"] = s_controlList;
          break;
        case "FORMULARTOR_SUBRPT":
          if (bNew || zdt.RowCount == 0)
          {
            zdt.AddRow();
            zdt["SubRptID"] = 0;
          }
          break;
        default:
          return null;
      }

      zdt[iBlobDaten] = buffer_out;

      return RDH;
    }

    /// <summary>
    /// Wrapper around the out-parameter overload. The object created here is replaced by the out
    /// argument, so null comes back when nothing matched.
    /// </summary>
    public PRINTER_PARAMS2 LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(1)", "|\\/|");

      PRINTER_PARAMS2 PP = new PRINTER_PARAMS2();

      PP.Druckername = "";
      LoadPrinterParams(RDH, bQuick, out PP);

      return PP;
    }

    /// <summary>
    /// Doubles backslashes and single quotes for use inside a quoted SQL literal; for example, it's
    /// becomes it''s.
    /// </summary>
    private static string EscapeSqlString(string value)
    {
      return value.Replace("\\", "\\\\").Replace("'", "''");
    }

    /// <summary>
    /// Finds the quick-print row for RDH's form and parameter name, fills a new PRINTER_PARAMS2
    /// from it and stores it in RDH.PP. Returns true only when the stored printer is installed;
    /// otherwise error_code distinguishes NO_DATA from UNKNOWN_PRINTER and RDH.PP is left
    /// unchanged.
    /// </summary>
    public bool LoadPrinterParamsQuick(ReportDocumentHolder RDH)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(3)", "|\\/|");

      int iFormID = RDH.FormID;

      string s_quickParam = RDH.ParamName;

      PRINTER_PARAMS2 PP;
      StringBuilder SQL = new StringBuilder ("SELECT * FROM DruckerParam WHERE ", 1024);
      // The mask Int32.MaxValue-1023 clears the low 10 bits, so IDs in one block of 1024 share
      // settings; 5000 & mask = 4096, which matches every FormularID from 4096 to 5119. Rows for
      // this user and rows with no user both qualify, and ORDER BY UserID DESC with LIMIT 1 picks
      // one of them.
      SQL.Append("(FormularID & " + (Int32.MaxValue-1023) + ")=" + (iFormID & (Int32.MaxValue-1023)) +
                " AND bQuick=1 AND (UserID=" + user.UserID.ToString() + " OR UserID IS NULL) AND " +
                (string.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + EscapeSqlString(RDH.ParamName) + "'") +
                " ORDER BY UserID DESC");
      SQL.Append(" LIMIT 1");

      error_code = EC.UNKNOWN_ERROR;

      using (DataReaderEx DR = dbConn.getResultReaderEx(SQL.ToString(), null))
      {
        if (DR.Read())
        {
          PrinterSettings PrtSet = new PrinterSettings();
          PP = new PRINTER_PARAMS2(PrtSet);

          PrtSet.PrinterName = DR.GetString("aDruckerName");
          if (PrtSet.IsValid)
          {
            PP.Druckername = PrtSet.PrinterName;
            PP.Papiername = DR.GetString("aPapierName");
            PP.Papierquelle = DR.GetString("aPapierQuelle");

            PP.RandOben = DR.GetInt32("RandOben");
            PP.RandUnten = DR.GetInt32("RandUnten");
            PP.RandLinks = DR.GetInt32("RandLinks");
            PP.RandRechts = DR.GetInt32("RandRechts");

            int cDuplex = DR.GetInt32("eDuplex");
            // Values of 0 or below become 1, Duplex.Simplex, while 2 and 3 map to Vertical and
            // Horizontal.
            PP.Dplx = (System.Drawing.Printing.Duplex)(cDuplex > 0 ? cDuplex : 1);

            PP.Kopien = DR.GetInt16("Kopien");
            PP.Sortieren = DR.GetBoolean("bSortierung");
            PP.Querformat = DR.GetBoolean("bQuerformat");
            PP.Benutzerdef = DR.GetBoolean("bCustomFormat");

            PP.FormID = DR.GetInt32("FormularID");

            PP.Parameter = DR.GetString("aParamName");

            PP.Schnelldruck = DR.GetBoolean("bQuick");
            PP.Dateidruck = false;

            RDH.PP = PP;

            error_code = EC.OK;

            return true;
          }
          else
          {
            error_code = EC.UNKNOWN_PRINTER;
            // Der hinterlegte Drucker ist nicht installiert
          }
        }
        else // noch kein Drucker-Parameter für dieses Formular vorhanden
          error_code = EC.NO_DATA;
      }

      return false;
    }

    /// <summary>
    /// Fills pp from the matching DruckerParam row. Quick mode uses the masked ID and shared rows,
    /// as in LoadPrinterParamsQuick; otherwise FormularID must match exactly and the row must
    /// belong to the current user. A stored printer unknown to Printers2 is replaced by the
    /// standard printer, so UNKNOWN_PRINTER arises only when the returned settings are invalid.
    /// </summary>
    public bool LoadPrinterParams(ReportDocumentHolder RDH, bool bQuick, out PRINTER_PARAMS2 pp)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::LoadPrinterParams(2)", "|\\/|");

      int iFormID = RDH.FormID;
      string ParamName = RDH.ParamName;

      StringBuilder SQL = new StringBuilder("SELECT * FROM DruckerParam WHERE ", 1024);
      if (bQuick)
      {
        SQL.Append("(FormularID & " + (Int32.MaxValue-1023) + ")=" + (iFormID & (Int32.MaxValue-1023)) +
          " AND bQuick=1 AND (UserID=" + user.UserID.ToString() +
          " OR UserID IS NULL) AND " + (string.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + EscapeSqlString(RDH.ParamName) + "'") +
          " ORDER BY UserID DESC");
      }
      else
      {
        SQL.Append("FormularID=" + iFormID.ToString() + " AND bQuick=0 AND UserID=" + user.UserID.ToString() +
          " AND " + (string.IsNullOrEmpty(RDH.ParamName) ? "(aParamName IS NULL OR aParamName='')" : "aParamName='" + EscapeSqlString(RDH.ParamName) + "'"));
      }
      SQL.Append(" LIMIT 1");

      error_code = EC.UNKNOWN_ERROR;

      using (DataReaderEx DR = dbConn.getResultReaderEx(SQL.ToString(), null))
      {
        if (DR.Read())
        {
          string sPrtName;

          sPrtName = DR.GetString("aDruckerName");

          pp = Printers2.GetPrinterParams(sPrtName);

          if (pp == null) pp = Printers2.GetPrinterParams(Printers2.StandardPrinterName);

          // Returns false with pp null and error_code still UNKNOWN_ERROR.
          if (pp == null) return false; // Kein Standarddrucker?!?!?
          PrinterSettings PrtSet = pp.PrtSet;

          if (PrtSet.IsValid)
          {
            pp.Papiername = DR.GetString("aPapierName");
            pp.Papierquelle = DR.GetString("aPapierQuelle");

            pp.RandOben = DR.GetInt32("RandOben");
            pp.RandUnten = DR.GetInt32("RandUnten");
            pp.RandLinks = DR.GetInt32("RandLinks");
            pp.RandRechts = DR.GetInt32("RandRechts");

            int cDuplex = DR.GetInt32("eDuplex");
            pp.Dplx = (System.Drawing.Printing.Duplex)(cDuplex > 0 ? cDuplex : 1);

            pp.Kopien = DR.GetInt16("Kopien");
            pp.Sortieren = DR.GetBoolean("bSortierung");
            pp.Querformat = DR.GetBoolean("bQuerformat");
            pp.Benutzerdef = DR.GetBoolean("bCustomFormat");

            pp.FormID = DR.GetInt32("FormularID");

            pp.Parameter = DR.GetString("aParamName");

            pp.Schnelldruck = DR.GetBoolean("bQuick");
            pp.Dateidruck = false;

            error_code = EC.OK;

            return true;
          }
          else
          {
            error_code = EC.UNKNOWN_PRINTER;
            // Der hinterlegte Drucker ist nicht installiert
          }
        }
        else // noch kein Drucker-Parameter für dieses Formular vorhanden
          error_code = EC.NO_DATA;
      }

      pp = null;
      return false;
    }
    #endregion
    #region Properties

    public CRViewerType CRViewerType
    {
      get { return this.crViewerType; }
    }
    public DateTime StartTick
    {
      get { return startTick; }
      set { startTick = value; }
    }
    public bool PreviewMode
    {
      get { return previewMode; }
      set { previewMode = value; }
    }
    /// <summary>
    /// Static license result from type initialization, the same for every kernel.
    /// </summary>
    public bool FaxLizenz
    {
      get { return faxLizenz; }
    }
    /// <summary>
    /// Read-only for callers; only subclasses can fill it, through the protected warnings field.
    /// </summary>
    public string Warnings
    {
      get { return warnings; }
    }
    public Mail.MailMessage EmailHeader
    {
      set { this.emailHeader = value; }
      get { return this.emailHeader; }
    }
    #endregion
    #region Overridables

    /// <summary>
    /// Returns the report's control codes as sorted keys. This base version returns an empty list,
    /// so imports store an empty aFormcodes unless a subclass overrides it.
    /// </summary>
    internal virtual SortedList ScanReport(ReportDocumentHolder RDH)
    {
      Trace.WriteLineIf(logKernelBase, "KernelBase::ScanReport", "|\\/|");

      return new SortedList();
    }

    /// <summary>
    /// Loads a report file into a holder; LoadFormularFromArray and the table import call it with
    /// an empty parameter name.
    /// </summary>
    public abstract ReportDocumentHolder LoadFormularFromFile(string FileName, string ParamName, int ID);
    /// <summary>
    /// Applies the holder's printer parameters to the report; QuickPrint treats false as a failure
    /// to set them.
    /// </summary>
    public abstract bool WinToCR(ReportDocumentHolder ReportDoc);
    public abstract bool WinToCR(ReportDocumentHolder ReportDoc, PRINTER_PARAMS2 PP);
    /// <summary>
    /// Prepares the report's data and parameters; QuickPrint calls it after the creation event and
    /// before WinToCR, and ignores its result.
    /// </summary>
    public abstract bool PrepareReport(ReportDocumentHolder RDH,
      bool DatenbankAnmeldung, bool KomplettesDataset, ReportDocumentErzeugtHandler ReportDocumentErzeugt, DataSet dataSet, SubreportDataSource[] subReportDataSources,
      System.Collections.ArrayList DocParams, string ReportName);
    #endregion
  }
}
