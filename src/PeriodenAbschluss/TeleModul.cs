/*
 * Declares P/Invoke entry points into tm98.dll, plus four data file names as static strings. Every
 * import uses ANSI marshalling, exact entry-point names and SetLastError, so
 * Marshal.GetLastWin32Error can be read after a call. Every string parameter is passed as
 * VBByRefStr, letting the native side write back into the caller's string. ElsterResetDB is the
 * only managed method; it returns 0 without calling into the library.
 */
using System;
using WindowsControlLibrary;

namespace PeriodenAbschluss
{
    /// <summary>
    /// Holds only static members and is abstract, so it cannot be instantiated itself. Calls take
    /// the form TeleModul.ElsterInit(...).
    /// </summary>
    public abstract class TeleModul
    {
        /// <summary>
        /// Public, static and not readonly, so any code can reassign these names at runtime. They
        /// hold bare file names with no directory part.
        /// </summary>
        public static string Key_FILE_NAME = "Key.dat";
        public static string UST_FILE_NAME = "Stduev_UVV.dat";
        public static string USTE_FILE_NAME = "Stduev_UVE.dat";
        public static string USTE_ERR_FILE_NAME = "Stduev_UVE_Error.dat";

        /// <summary>
        /// With VBByRefStr the native side receives an ANSI copy of the string's current contents,
        /// and what it writes comes back into the managed string after the call. Callers expecting
        /// text back therefore pass a string pre-filled to the needed length, e.g. new string(' ',
        /// 256). ArtDerDatenuebergabe is a plain 32-bit int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterFinanzamtNo")]
        public extern static int ElsterFinanzamtNo(int ArtDerDatenuebergabe, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string LaenderOderOrte, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ElsterReturncode);

        /// <summary>
        /// Five strings passed by position only. The native side sees their order, not the C#
        /// parameter names, so reordering here changes which value lands where.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterMakeElsterStnr")]
        public extern static int ElsterMakeElsterStnr([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string SteuernBescheid,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Landesnr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Bundesfinanzamtsnt,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ElsterSteuernr,[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer);

        /// <summary>
        /// Takes no arguments and returns a 16-bit result, unlike most imports here, which return
        /// int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSetInitDefaults")]
        public extern static System.Int16 ElsterSetInitDefaults();

        /// <summary>
        /// BufferSize is passed separately from ReturnBuffer, and nothing here ties them together.
        /// A caller passing a 260-character string passes 260 so both describe the same buffer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterGetPropertyDataHome")]
        public extern static int ElsterGetPropertyDataHome([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer, int BufferSize);

        /// <summary>
        /// The bool return is marshalled from a 4-byte Win32 BOOL, so any nonzero native result
        /// becomes true. Name is passed by reference as well, so the native side may rewrite it
        /// along with Value.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSetProperty")]
        public extern static bool ElsterSetProperty([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Name,
         [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Value);
        
        /// <summary>
        /// This and the next three path setters share one shape: a single by-reference string and a
        /// bool result. They differ only in entry point.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSetPropertyDataHome")]
        public extern static bool ElsterSetPropertyDataHome([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Value);

        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSetPropertyEricHome")]
        public extern static bool ElsterSetPropertyEricHome([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Value);

        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSetPropertyIniHome")]
        public extern static bool ElsterSetPropertyIniHome([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Value);
        
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSetPropertyLogHome")]
        public extern static bool ElsterSetPropertyLogHome([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Value);
        
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSetPropertyTempHome")]
        public extern static bool ElsterSetPropertyTempHome([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Value);

        /// <summary>
        /// Key is 16-bit, so an int needs an explicit cast. A cast such as (Int16)40000 wraps to
        /// -25536 instead of failing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterInit")]
        public extern static int ElsterInit(Int16 Key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string Value);

        /// <summary>
        /// Both arguments are by-reference strings, so each needs a pre-sized string if the native
        /// side is to return version text through it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterGetHighestVersions")]
        public extern static int ElsterGetHighestVersions([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string Produktversion,
          [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string Fileversion);

        /// <summary>
        /// Three strings in fixed order: edsV, Path, then ReturnValue.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterCheckA")]
        public extern static int ElsterCheckA([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string edsV, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Path,
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnValue);

        /// <summary>
        /// The 16-bit DataAccess comes first, followed by edsV, edsD and ReturnValue, all by
        /// reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterCheck99")]
        public extern static int ElsterCheck99(System.Int16 DataAccess, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string edsV, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string edsD, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnValue);

        /// <summary>
        /// Both SendAndPrintOrPreview and Way are 16-bit here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterComA99")]
        public extern static int ElsterComA99(Int16 SendAndPrintOrPreview, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer, Int16 Way);

        /// <summary>
        /// Way is an Int32 in this declaration while SendAndPrintOrPreview stays 16-bit. Each
        /// import's widths are what the marshaller passes, whatever the neighbouring declarations
        /// use.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterSend99")]
        public extern static int ElsterSend99(Int16 SendAndPrintOrPreview, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer, Int32 Way);

        /// <summary>
        /// Same leading arguments as ElsterSend99 but with no Way parameter.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterPrint99")]
        public extern static int ElsterPrint99(Int16 SendAndPrintOrPreview, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer);

        /// <summary>
        /// Six strings, with ReturnBuffer last. Pin, Path, Name, PlzOrt and Adresse also travel by
        /// reference, so the native side may alter them.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterCreateKey")]
        public extern static int ElsterCreateKey([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Pin, 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Path, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Name,
         [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string PlzOrt, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Adresse,
          [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer);

        /// <summary>
        /// Four by-reference strings: Path, PublicPath, PublicKey and ReturnBuffer. PublicKey is
        /// also by reference, so it can carry text back as well.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterGetPublicKey")]
        public extern static int ElsterGetPublicKey([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Path,
         [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string PublicPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)] ref string PublicKey,
         [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer);

        /// <summary>
        /// Fifteen positional parameters: six strings, then the 16-bit Way and the 32-bit State and
        /// Transmission, then six more strings ending in ReturnBuffer. Getting a width or position
        /// wrong misaligns every argument after it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterGetBescheid")]
        public extern static int ElsterGetBescheid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Pin,
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string FaNr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string PathKeyPrivate,
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string PathBescheidDirectory, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string PeriodOfAssessment,
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string KindOfTax, Int16 Way, int State, int Transmission,
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Date1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Date2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string Id,
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProducerPassword, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string VersionExtern,
      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ReturnBuffer);

        /// <summary>
        /// ErrorCode is 16-bit while most imports return int, so a result code needs an explicit
        /// cast such as (Int16)rc before it is passed here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterErrorMessage")]
        public extern static int ElsterErrorMessage(Int16 ErrorCode, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ErrorMessage);

        /// <summary>
        /// The IP and all six ports are strings, so an integer port such as 8080 is passed as
        /// "8080".
        /// </summary>
        [System.Runtime.InteropServices.DllImport("tm98.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true, ExactSpelling = true, EntryPoint = "ElsterInitProxy")]
        public extern static int ElsterInitProxy([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProxyIP, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProxyPort1,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProxyPort2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProxyPort3,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProxyPort4, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProxyPort5,
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]ref string ProxyPort6);

        /// <summary>
        /// A plain managed method, not an import. It returns 0 without any call into tm98.dll.
        /// </summary>
        public static Int16 ElsterResetDB()
        {
            return 0;
        }
         
    }
}
