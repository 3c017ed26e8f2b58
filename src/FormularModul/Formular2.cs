/*
 * Tools reads per-user registry switches once, in its static constructor. It also packs module,
 * mask, submask and variant numbers into one positive int with bit masks and derives ID ranges
 * from such an ID for database queries. FormParam holds a name, a value and an optional print
 * value. PreviewForm reads a registry value at construction to choose one of two preview
 * implementations. It then forwards its methods and properties to that instance through
 * IPreviewForm and re-raises the instance's ReportDocumentErzeugt and FormClosed events as its
 * own.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

using Fenvito.Globalization;
using Fenvito.Mailing;

namespace FormularModul
{
	#region Tools Klasse
	/// <summary>
	/// Verwaltung der Registryeinstellungen von Fenvito
	/// 
	/// Keys:
	///     VendorForms (0,1|OvErRiDe) gibt an, ob der Vendoransichtsmodus eingeschaltet ist, und ob 
	///			                      alle Formulare zum Ersetzen gesperrt sind
	///     ExportDataSets (0,1) gibt an, ob bei jedem Aufruf einer Druckvorschau dasselbe Dataset als XML-
	///							 Datei exportiert wird
	///     DSExportpath gibt den Ort für den Datensatz-Export der Formulare an
	/// </summary>
	public class Tools {
		public Tools() { }
	
		/// <summary>
		/// Layout of a form ID: bits 24–30 hold the module (0–127), bits 16–23 the mask (0–255),
		/// bits 10–15 the submask (0–63) and bits 0–9 the variant (0–1023). Bit 31 stays clear, so
		/// encoded IDs are never negative. FormularBits is the union of the module, mask and
		/// submask bits.
		/// </summary>
		public const int ModulBits = 0x7F000000;
        public const int MaskeBits = 0x00FF0000;
        public const int SubMaskeBits = 0x0000FC00;
        public const int FormularBits = 0x7FFFFC00;
        public const int VarianteBits = 0x000003FF;

        /// <summary>
        /// These split the variant field at bit 9. Vendor variants use 1–511 and the rest use
        /// 512–1023 (see the ref overload of GetMinMaxVariante).
        /// </summary>
        public const int VendorVarBits = 0x000001FF;     // 511
        public const int VendorMask = 0x200;             // 512

        /// <summary>
        /// These fields keep their initial false/"" values unless the static constructor assigns
        /// them. An exception part way through leaves whatever had been set by then.
        /// </summary>
        public static readonly bool bVendorForms = false;
        public static readonly bool bOverrideForms = false;
        public static readonly bool bExportDataSets = false;
		public static readonly string DSExportPath = "";


		static Tools() {
			try {
				string SubKey = "Software\\Valnefen\\Fenvito Demo";
				// CreateSubKey opens the key, or creates it if it is missing. GetValue then
				// returns the given defaults for absent values, so an empty key leaves every
				// switch off.
				using(Microsoft.Win32.RegistryKey HKEYSUB = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SubKey)) {
					string sval = HKEYSUB.GetValue("VendorForms", "0").ToString();
					// One value gives three outcomes. "1" enables vendor mode, the exact
					// case-sensitive "OvErRiDe" enables override, and anything else leaves both
					// false, so both are never true together. Unlike ExportDataSets, this value is
					// not trimmed before the comparison.
					bVendorForms = (sval == "1");
					bOverrideForms = (sval == "OvErRiDe");
					sval = HKEYSUB.GetValue("ExportDataSets", "0").ToString().Trim();
					bExportDataSets = (sval == "1");
					if(bExportDataSets) {				// Pfadnamen nur in diesem Modus holen
						sval = HKEYSUB.GetValue("DSExportPath", "").ToString().Trim();
						// Export stays on only if the path is non-empty and names a directory that
						// exists at startup. Otherwise the switch is cleared and DSExportPath
						// remains "".
						if(sval == "" || !System.IO.Directory.Exists(sval)) {
							bExportDataSets = false;		// Schalter doch abschalten!
						} else 
							DSExportPath = sval;
					}
				}
			} catch { }
		}

        /// <summary>
        /// Kodiert Modul-/Formular-Nummer, Maske und Submaske in eine Ganzzahl mit Vorzeichen
        /// </summary>
        /// <param name="ModulID"></param>
        /// <param name="Maske"></param>
        /// <param name="SubMaske"></param>
        /// <returns></returns>
        public static int EncodeID(int ModulID, int Maske, int SubMaske)
        {
            // Each part is shifted, then masked, so oversized input loses its high bits. Example:
            // EncodeID(3, 5, 2) = 0x03000000 + 0x00050000 + 0x00000800 = 0x03050800. A ModulID of
            // 128 shifts into bit 31, which ModulBits removes, leaving module 0. The variant bits
            // are zero.
            return ((ModulID << 24) & ModulBits) + ((Maske << 16) & MaskeBits) + ((SubMaske << 10) & SubMaskeBits);
        }

        /// <summary>
        /// Kodiert Modul-/Formular-Nummer, Maske und Submaske in eine Ganzzahl mit Vorzeichen
        /// </summary>
        /// <param name="ModulID"></param>
        /// <param name="Maske"></param>
        /// <param name="SubMaske"></param>
        /// <param name="Variante"></param>
        /// <returns></returns>
        public static int EncodeID(int ModulID, int Maske, int SubMaske, int Variante)
        {
            // Same as the three-part overload, plus the low 10 bits of Variante. A Variante of
            // 1024 becomes 0, and EncodeID(3, 5, 2, 1) gives 0x03050801.
            return ((ModulID << 24) & ModulBits) + ((Maske << 16) & MaskeBits) + ((SubMaske << 10) & SubMaskeBits) + (Variante & VarianteBits);
        }

        /// <summary>
        /// dekodiert eine codierte Form-ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ModulID"></param>
        /// <param name="Maske"></param>
        /// <param name="SubMaske"></param>
        /// <param name="Variante"></param>
        public static void DecodeID(int id, out int ModulID, out int Maske, out int SubMaske, out int Variante)
        {
            // Inverse of EncodeID. Masking before the shift means each result is non-negative and
            // within its field, e.g. 0x03050801 gives 3, 5, 2, 1.
            ModulID     = ((id & ModulBits) >> 24);
            Maske       = ((id & MaskeBits) >> 16);
            SubMaske    = ((id & SubMaskeBits) >> 10);
            Variante    = (id & VarianteBits);
        }

        /// <summary>
        /// ermittelt anhand der Form-ID die untere und obere Grenze für SubMasken
        /// </summary>
        /// <param name="id">codierte ID</param>
        /// <param name="MinSubmaske">Minimum an Subnmaske</param>
        /// <param name="MaxSubmaske">Maximum an Subnmaske</param>
        public static void GetMinMaxSubmaske(int id, out int MinSubmaske, out int MaxSubmaske)
        {
            // Keeps only module and mask, so the range covers every submask/variant combination of
            // that mask. Example: 0x03050801 gives 0x03050001 to 0x0305FFFF. The +1 excludes the
            // ID whose submask and variant are both zero.
            int _id = (id & 0x7FFF0000);
            MinSubmaske = _id + (+1);
            MaxSubmaske = _id + 65535;
        }

        /// <summary>
        /// ermittelt für das SubMasken-Paket - wie es vom Aufrufer evtl. übergeben wurde - die untere und obere Grenze für Varianten
        /// </summary>
        /// <param name="id">codierte, eventuell vom Aufrufer per FormName spezifizierte Form-ID</param>
        /// <param name="MinVariante">Minimum an Variante</param>
        /// <param name="MaxVariante">Maximum an Variante</param>
        public static void GetMinMaxVariante(int id, out int MinVariante, out int MaxVariante)
        {
            // Keeps module, mask and submask and spans all variants except 0. Example: 0x03050800
            // gives 0x03050801 to 0x03050BFF.
            int _id = (id & FormularBits);
            MinVariante = _id + (+1);
            MaxVariante = _id + VarianteBits;
        }

        /// <summary>
        /// ermittelt für das SubMasken-Paket - wie es auf der DB liegt - die untere und obere Grenze für Varianten
        /// </summary>
        /// <param name="id">codierte, eventuell vom Aufrufer per FormName spezifizierte Form-ID</param>
        /// <param name="MinVariante">Minimum an Variante</param>
        /// <param name="MaxVariante">Maximum an Variante</param>
        public static void GetMinMaxVariante(ref int id, bool bVendor, out int MinVariante, out int MaxVariante)
        {
            int _id = (id & FormularBits);
            // FormularBits already excludes bit 9, so clearing VendorMask on _id changes nothing.
            // Only the caller's ref id actually loses bit 9. Example for 0x03050800: vendor gives
            // 0x03050801–0x030509FF, non-vendor gives 0x03050A00–0x03050BFF.
            if (bVendor)
            {
                _id &= ~VendorMask;
                id &= ~VendorMask;
                MinVariante = _id + (+1);
                MaxVariante = _id + VendorVarBits;
            }
            else
            {
                MinVariante = _id + VendorVarBits + 1;
                MaxVariante = _id + VarianteBits;
            }
        }

        /// <summary>
        /// holt das vom aktuellen User bevorzugte Formular, sonst das erste nicht gesperrte Formular nach Namen
        /// </summary>
        /// <param name="ID">codierte, eventuell vom Aufrufer per FormName spezifizierte Form-ID</param>
        /// <returns>ID des gefundenen Formulars, sonst 0</returns>
        public static int GetPrefForm(DB_Connection dbConn, int ID, string Parameter)
        {
            int min, max;
            // Uses the overload without the vendor flag, so the search covers variants 1–1023 of
            // the given form.
            GetMinMaxVariante(ID, out min, out max);
            IList il;
            try
            {
                // First query: the current user's preferred form for this parameter. A null or
                // empty Parameter matches rows whose aParamName IS NULL. Otherwise backslashes and
                // single quotes are doubled before the value is placed in a quoted SQL literal.
                // Only forms in the variant range whose bGesperrt is not 1 qualify, and LIMIT 1
                // takes a single row.
                dbConn.EnableExceptions();
                il = dbConn.getSingleColumn_Raw("SELECT p.FormularID FROM formular_pref p JOIN formulare f ON p.FormularID=f.FormularID " +
                                                "WHERE p.UserID=" + Benutzerverwaltung.User.Current.ID + " AND p.aParamName" + ((Parameter == null || Parameter == "") ? " IS NULL" : "='" + Parameter.Replace("\\", "\\\\").Replace("'", "''") + "'") +
                                                " AND f.FormularID BETWEEN " + min + " AND " + max + " AND f.bGesperrt != 1 LIMIT 1");
                if (il != null && il.Count > 0)
                {
                    int retid = Convert.ToInt32(il[0]);
                    System.Diagnostics.Trace.WriteLine(retid, "Pref. Form=");
                    return retid;
                }
                dbConn.EnableExceptions();
                // Fallback when there is no preference: the first qualifying form in the range,
                // sorted by aName.
                il = dbConn.getSingleColumn_Raw("SELECT FormularID FROM formulare WHERE FormularID BETWEEN " +
                                                min + " AND " + max + " AND bGesperrt != 1 ORDER BY aName LIMIT 1");
                if (il != null && il.Count > 0)
                {
                    int ret2id = Convert.ToInt32(il[0]);
                    System.Diagnostics.Trace.WriteLine(ret2id, "Altn. Form=");
                    return ret2id;
                }
            } catch { }
            // Reached when neither query returns a row, or when any exception from a query or the
            // conversion is swallowed. The range minimum is at least 1, so 0 cannot be a found
            // form ID.
            return 0;
        }
	}
	#endregion

	#region FormParam Klasse
	/// <summary>
	/// Klasse zum Halten leichter Übergabe-Parameter, wie von Crystal verlangt.
	/// </summary>
	public class FormParam
	{
		/// <summary>
		/// The two-argument constructor leaves print_val null. The three-argument one sets it as
		/// well.
		/// </summary>
		public FormParam(string Name, object Val)	{
			name = Name;
			val =  Val;
			print_val = null;
		}
		public FormParam(string Name, object Val, object Print_Val)	{
			name = Name;
			val =  Val;
			print_val = Print_Val;
		}
		public string name;
		public object val;
        public object print_val;
    }
	#endregion

	/// <summary>
	/// Druckvorschau, die je nach Registry-Einstellung an PreviewForm1 oder PreviewForm2 weiterreicht
	/// </summary>
    public class PreviewForm : IPreviewForm, INativeForm, IDisposable
    {
        /// <summary>
        /// A constructor sets exactly one of pvf1/pvf2. ipvf refers to the same object and is what
        /// every wrapper member calls, so it must be set before any of them runs.
        /// </summary>
        private PreviewForm1 pvf1;
        private PreviewForm2 pvf2;
        private IPreviewForm ipvf;

        #region Ereignisse nach Außen
        public event ReportDocumentErzeugtHandler ReportDocumentErzeugt;
        public event FormClosedEventHandler FormClosed;
        #endregion

        /// <summary>
        /// Creates the inner preview without report data, to be filled later through Laden.
        /// </summary>
        public PreviewForm()
        {
            using (Microsoft.Win32.RegistryKey HKEYSUB = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Valnefen\\FENVITO"))
            {
                // The value is upper-cased. Only "$" selects PreviewForm1; the default "N" and any
                // other value select PreviewForm2.
                string sViewer = HKEYSUB.GetValue("!CrystalViewer (A,N,S)", "N").ToString().ToUpper();
                if (sViewer == "$")
                {
                    pvf1 = new FormularModul.PreviewForm1();
                    ipvf = pvf1;
                }
                else 
                {
                    pvf2 = new FormularModul.PreviewForm2();
                    ipvf = pvf2;
                }
                // Relays the inner form's events through this wrapper. The handlers pass the inner
                // sender through unchanged, so subscribers see the inner form as sender, not this
                // wrapper.
                ipvf.ReportDocumentErzeugt += new ReportDocumentErzeugtHandler(ipvf_ReportDocumentErzeugt);
                ipvf.FormClosed += new FormClosedEventHandler(ipvf_FormClosed);
            }
        }

        /// <summary>
        /// The chained constructor runs first. The body then sets KomplettesDataSet again and turns
        /// database logon on only when no complete DataSet is supplied, overriding what the inner
        /// form set.
        /// </summary>
        public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, bool komplettesDataset, DataSet ds) : this(user, ModulID, MaskeID, SubMaskeID, Variante, null, null, ds, null, komplettesDataset, false, null, null)
        {
            KomplettesDataSet = komplettesDataset;
            DatenbankAnmeldung = !komplettesDataset;
        }

        public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams) : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, null, null, false, false, null, null)
        {
        }

        public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds) : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, null, false, false, null, null)
        {
        }

        /// <summary>
        /// The reportDocumentErzeugt handler goes straight to the inner form's constructor,
        /// separate from this wrapper's own ReportDocumentErzeugt event.
        /// </summary>
        public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms) : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, false, false, reportDocumentErzeugt, parms)
        {
        }

        public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, params SubreportDataSource[] parms) : this(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, null, ds, EMHeader, komplettesDataset, false, null, parms)
        {
            // As in the DataSet-only overload, database logon is the inverse of komplettesDataset
            // and is set after the inner form has been built.
            DatenbankAnmeldung = !komplettesDataset;
        }

        /// <summary>
        /// Main constructor. Every other parameterized overload chains here, filling the parameters
        /// it lacks with null or false. It uses the same registry selection as the parameterless
        /// one.
        /// </summary>
        public PreviewForm(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, string Parameter, DataSet ds, MailMessage EMHeader, bool komplettesDataset, bool bDirect, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
        {
            using (Microsoft.Win32.RegistryKey HKEYSUB = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Valnefen\\FENVITO"))
            {
                string sViewer = HKEYSUB.GetValue("!CrystalViewer (A,N,S)", "N").ToString().ToUpper();
                if (sViewer == "$")
                {
                    pvf1 = new FormularModul.PreviewForm1(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms);
                    ipvf = pvf1;
                }
                else
                {
                    pvf2 = new FormularModul.PreviewForm2(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, Parameter, ds, EMHeader, komplettesDataset, bDirect, reportDocumentErzeugt, parms);
                    ipvf = pvf2;
                }
                ipvf.ReportDocumentErzeugt += new ReportDocumentErzeugtHandler(ipvf_ReportDocumentErzeugt);
                ipvf.FormClosed += new FormClosedEventHandler(ipvf_FormClosed);
            }
        }

        public void Laden(ModulNummer modulnummer, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams)
        {
            ipvf.Laden(modulnummer, MaskeID, SubMaskeID, Variante, DocParams);
        }

        public void Laden(Benutzerverwaltung.User user, int ModulID, int MaskeID, int SubMaskeID, int Variante, ArrayList DocParams, DataSet ds, MailMessage EMHeader, bool komplettesDataset, ReportDocumentErzeugtHandler reportDocumentErzeugt, params SubreportDataSource[] parms)
        {
            ipvf.Laden(user, ModulID, MaskeID, SubMaskeID, Variante, DocParams, ds, EMHeader, komplettesDataset, reportDocumentErzeugt, parms);
        }

        private void ipvf_ReportDocumentErzeugt(object sender, ReportDocumentErzeugtEventArgs args)
        {
            // Raised only when someone has subscribed, so an inner event with no outer listener is
            // dropped.
            if (ReportDocumentErzeugt != null)
                ReportDocumentErzeugt(sender, args);
        }

        private void ipvf_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (FormClosed != null)
                FormClosed(sender, e);
        }

        /// <summary>
        /// erstellt einen validen Zielpfad und Dateinamen im Exportverzeichnis
        /// verwendet dazu den Formularnamen, String mit der numerischen Formidentifikation und der Fenvito-Versionsnummer
        /// </summary>
        /// <param name="f">Formular</param>
        /// <returns></returns>
        public static string GetValidFilename(FormZ2 f)
        {
            // A null or empty form name yields "" instead of a path.
            if (String.IsNullOrEmpty(f.Name))
                return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(WindowsControlLibrary.FileSupport.GetValidFilename(f.Name, '_'));
            int modulnr, maske, submaske, variante;
            FormularModul.Tools.DecodeID(f.id, out modulnr, out maske, out submaske, out variante);
            // Example: name "Rechnung" with id 0x03050801 gives "Rechnung 3-5-2-1 " followed by
            // the version, with no file extension.
            sb.AppendFormat(" {0}-{1}-{2}-{3} {4}", modulnr, maske, submaske, variante, Benutzerverwaltung.User.Current.Mandant.FenvitoVersion);
            // When export is off, DSExportPath is "" and Path.Combine returns just the file name.
            string sRet = System.IO.Path.Combine(Tools.DSExportPath, sb.ToString());
            System.Diagnostics.Trace.WriteLine(sRet, "Forms");
            return sRet;
        }
        #region Wrapper
        public void Show()
        {
            ipvf.Show();
        }
        /// <summary>
        /// Without an owner, null is passed to the inner ShowDialog.
        /// </summary>
        public DialogResult ShowDialog() { return ipvf.ShowDialog(null); }

        public DialogResult ShowDialog(IWin32Window owner) { return ipvf.ShowDialog(owner); }

        public void Dispose()
        {
            // Disposes only the inner form. The event handlers attached in the constructor are not
            // removed.
            ipvf.Dispose();
        }

        public bool ExportToDisk(ExportFormatType FormatType, string FileName)
		{
            return ipvf.ExportToDisk(FormatType, FileName);
		}

        public Form NativeForm
        {
            get { return ipvf.NativeForm; }
        }

        public bool Schnelldruck
		{
            get { return ipvf.Schnelldruck; }
		}

        public bool Ausgedruckt
        {
            get
            {
                return ipvf.Ausgedruckt;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// None of these properties stores anything in the wrapper. Each get and set reads or
        /// writes the inner form directly.
        /// </summary>
        public string Caption
        {
            get { return ipvf.Caption; }
            set { ipvf.Caption = value; }
        }

        public MailMessage MailMessage
        {
            get { return ipvf.MailMessage; }
            set { ipvf.MailMessage = value; }
        }

        public EMailAdresse EMailAbsender
        {
            get { return ipvf.EMailAbsender; }
            set { ipvf.EMailAbsender = value; }
        }

        public EMailAdresse EMailEmpfänger
        {
            get { return ipvf.EMailEmpfänger; }
            set { ipvf.EMailEmpfänger = value; }
        }

        public bool IsEmail
        {
            get { return ipvf.IsEmail; }
            set { ipvf.IsEmail = value; }
        }

        public DataSet DataSet
        {
            get { return ipvf.DataSet; }
            set { ipvf.DataSet = value; }
        }

        /// <summary>
        /// This setter is also called by the DataSet-only constructor after the inner form is
        /// built.
        /// </summary>
        public bool KomplettesDataSet
        {
            get { return ipvf.KomplettesDataSet; }
            set { ipvf.KomplettesDataSet = value; }
        }

        /// <summary>
        /// Written by two constructors as the inverse of komplettesDataset. Callers can still
        /// change it before showing the preview.
        /// </summary>
        public bool DatenbankAnmeldung
        {
            get { return ipvf.DatenbankAnmeldung; }
            set { ipvf.DatenbankAnmeldung = value; }
        }

        public string Parameter
        {
            get { return ipvf.Parameter; }
            set { ipvf.Parameter = value; }
        }
        #endregion
    }
}
