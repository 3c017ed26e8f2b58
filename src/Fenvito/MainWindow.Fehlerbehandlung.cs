/*
 * Handles exceptions that reach the Windows Forms message loop through a static handler with the
 * ThreadExceptionEventArgs signature. Each exception is logged first, and resource-related
 * failures also record a user handle count and force a garbage collection. The exception type then
 * picks the reaction: a permission message, an image-format message, silence, a plain
 * notification, or a full error dialog. A helper suppresses null-reference exceptions thrown
 * inside System.Windows.Forms so they produce no dialog. If handling itself throws, a log file is
 * written to the desktop and the process exits.
 */
using System;
using System.ComponentModel;
using System.Deployment.Application;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Fenvito.BugReports;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Interface;
using CallaTia;
using LicenseException = CallaTia.LicenseException;

namespace Fenvito
{
    public partial class MainWindow : Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter
    {
        static void Application_ThreadException(object sender,
                    ThreadExceptionEventArgs e)
        {
            // Declared outside the try so the catch block can still add it to the desktop log; it
            // stays null unless a resource-related exception was seen, and is then written as an
            // empty string.
            string handleInfo = null;
            try
            {
                Logger.Log("ThreadException: " + e.Exception, true);

                // A specific Win32 code pair, or any OutOfMemoryException or ExternalException,
                // counts as resource exhaustion. The handle count is read before ForceGC so it
                // reflects the state at the time of the failure.
                if (e.Exception is Win32Exception && ((Win32Exception)e.Exception).NativeErrorCode == 14 && ((Win32Exception)e.Exception).ErrorCode == -2147467259 || (e.Exception is OutOfMemoryException || e.Exception is ExternalException))
                {
                    handleInfo = HC_Support.GetUserHandleCounter();
                    GC_Support.ForceGC();
                }

                // The exception message is inserted at the {0} placeholder of the translated
                // permission text.
                if (e.Exception is SecurityException)
                    System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Sie besitzen nicht die nötige Berechtigung um diese Funktion ausführen zu können.\nBitte wenden Sie sich an Ihren Administrator.\n({0})", e.Exception.Message), Sprachtools.Translate("FENVITO Avenue Sicherheit"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (e.Exception is BadImageFormatException || e.Exception.InnerException != null && e.Exception.InnerException is BadImageFormatException)
                {
                    // This branch also matches a BadImageFormatException wrapped one level deep as
                    // InnerException. The message box shows the text of a newly created instance,
                    // not the caught exception.
                    var resignExeException = new BadImageFormatException();
                    System.Windows.Forms.MessageBox.Show(resignExeException.ToString(), Sprachtools.Translate("FENVITO-Avenue.exe"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (e.Exception is LicenseException)
                {/* In diesem Fall ist bereits eine lizenzrelevante Meldung angezeigt worden, daher kein zweites Fenster anzeigen */}
                else if (e.Exception is ApplicationException || e.Exception is InvalidOperationException)
                {
                    // These types are shown as a simple notification of their message. Any active
                    // event caching is ended so it does not stay open after the failed operation.
                    FenvitoEvents.Notification(e.Exception.Message);
                    if (FenvitoEvents.IsCacheEventsActive)
                        FenvitoEvents.EndCacheEvents(null);
                }
                else if (!IsVerwerflicheDotNetNullreferenceException(e.Exception))
                {
                    // Everything not handled above and not suppressed by
                    // IsVerwerflicheDotNetNullreferenceException opens the internal error dialog
                    // with the exception and any handle info. The using block disposes the dialog
                    // once it closes.
                    using (var dlg = new InternalErrorDialog(e.Exception, handleInfo))
                        dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            { //Der Versuch die alte Ausnahme anzuzeigen hat nicht funktioniert!
                // The inner try swallows its own failures so that Environment.Exit below is
                // reached in every case.
                try
                {
                    // Characters not allowed in file names are stripped or replaced, so a time
                    // part such as 14:30:05 becomes 143005.
                    string filename = "Fenvito Error " + DateTime.Now.ToString().Replace(":", "").Replace("/", "-").Replace("\\", "-") + ".log";
                    using (var file = File.CreateText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), filename)))
                        file.WriteLine("Es wurde folgende Ausnahme ausgelöst:\r\n\r\n" + BugReporter.GetExceptionInfo(ex) + "\r\n\r\nBeim Verarbeiten folgender Ausnahme:\r\n\r\n" + BugReporter.GetExceptionInfo(e.Exception) + "\r\n\r\n" + (handleInfo ?? ""));
                    FenvitoEvents.Notification(Sprachtools.Translate("Beim Behandeln einer Ausnahme ist eine weitere Ausnahme aufgetreten.\r\n\r\nAuf Ihrem Desktop wurde eine Fehlerdatei mit dem Namen '{0}' angelegt, bitte senden Sie diese an Ihren FENVITO Avenue Händler.", filename));
                }
                catch (Exception) { }
                // Runs whether or not the log file could be written, so a second failure always
                // ends the process with exit code 1.
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Returns true only for a NullReferenceException whose throwing method is declared in a
        /// type from an assembly whose full name contains "System.Windows.Forms". A null TargetSite
        /// or DeclaringType counts as no match, so that exception still reaches the error dialog.
        /// </summary>
        private static bool IsVerwerflicheDotNetNullreferenceException(Exception e)
        {
            // System.NullReferenceException: Verweisinstanz wurde nicht auf ein Objekt festgelegt.
            //    bei System.Drawing.Internal.GPImageAttributes.SetRemapTable(ColorMapFlag flags, Color[] maps)
            //    bei System.Drawing.Internal.GPImageAttributes.SetRemapTable(Color[] map)
            //    bei System.Drawing.ImageAttributes.InitializeFromDisposableContext()
            //    bei System.Drawing.ImageAttributes.Clone()
            //    bei System.Drawing.Bitmap.SetColorKey(Color colorLow, Color colorHigh, ColorAdjustType type)
            //    bei System.Windows.Forms.PictureBox.CreateGdiPlusMaskImage(Image image, Size& maskDelta, Point& maskOffset)
            //    bei System.Windows.Forms.PictureBox.PaintImage(Graphics graphics, Image image, Rectangle destRect, Rectangle rectSource)
            //    bei System.Windows.Forms.PictureBox.OnPaint(PaintEventArgs pe)
            //    bei System.Windows.Forms.Control.PaintWithErrorHandling(PaintEventArgs e, Int16 layer, Boolean disposeEventArgs)
            //    bei System.Windows.Forms.Control.WmPaint(Message& m)
            //    bei System.Windows.Forms.Control.WndProc(Message& m)
            //    bei System.Windows.Forms.Control.ControlNativeWindow.WndProc(Message& m)
            //    bei System.Windows.Forms.NativeWindow.Callback(IntPtr hWnd, Int32 msg, IntPtr wparam, IntPtr lparam)

            if (e.TargetSite == null || e.TargetSite.DeclaringType == null || e.TargetSite.DeclaringType.Assembly.FullName.IndexOf("System.Windows.Forms") == -1)
                return false;
            if (!(e is NullReferenceException))
                return false;
            return true;
        }

    }
}
