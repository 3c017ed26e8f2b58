using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;
using Fenvito;

namespace PPS.Fertigungsaufträge
{
  /// <summary>
  /// Ereignispuffer und -dialog für die Frontends mit Terminalzugriff.
  /// </summary>
  public sealed class FenvitoTerminalEvents 
  {
	/// <summary>
	/// Shared by the whole process. Null means nothing is being collected, so notifications are
	/// shown at once.
	/// </summary>
	private static IList buffer;

	private FenvitoTerminalEvents() {}

	/// <summary>
	/// Initialisiert und startet das Sammeln von Ereignissen, die dann bei
	/// EndCacheEvents() dem Benutzer angezeigt werden.
	/// </summary>
	public static void BeginCacheEvents()
	{
	  // Calling this again drops everything collected so far.
	  buffer = new ArrayList();
	}

	/// <summary>
	/// Gibt die bisher gesammelten Ereignisse als Mehrzeilentext zurück.
	/// Kann nicht benutzt werden, wenn noch nicht BeginCacheEvents() aufgerufen wurde.
	/// </summary>
	public static string Messages
	{
	  get
	  {
		// Null before BeginCacheEvents and after EndCacheEvents. Every message ends with a
		// newline, e.g. "a" and "b" give "a\r\nb\r\n".
		if (buffer == null)
		  return null;

		StringBuilder result = new StringBuilder();
		foreach (string message in buffer)
		{
		  result.Append(message);
		  result.Append(Environment.NewLine);
		}
		return result.ToString();
	  }
	}

	/// <summary>
	/// Beendet die Ereignissammlung und zeigt (falls show == true) die aufgetretenen Ereignisse
	/// dem Benutzer an. In Dialogen sollte parent immer das Ergebnis des Aufrufs von
	/// WindowsControlsLibrar.Master() benutzt werden.
	/// </summary>
	/// <param name="parent">Die Form, die als Elternform des Ereignisdialogs
	///        angezeigt wird. Ist diese Form null, wird der Dialog ohne Elternform angezeigt.</param>
	/// <param name="show">True, wenn das Ereignis auf dem Bildschirm angezeigt werden soll.</param>
	public static void EndCacheEvents(Form parent, bool show)
	{
	  if (buffer == null)
		throw new InvalidOperationException(Sprachtools.Translate("BeginCacheEvents muss vor dem aufruf von EndCacheEvents aufgerufen werden."));

	  // Nothing is shown when no message was collected.
	  if (show && buffer.Count > 0)
	  {
		using (TerminalEventLogWindow win = new TerminalEventLogWindow(Messages))
		  win.ShowDialog(parent);
	  }
	  // Reset even when show is false, so later notifications go straight to a message box.
	  buffer = null;
	}

	/// <summary>
	/// Beendet die Ereignissammlung und zeigt die aufgetretenen Ereignisse
	/// dem Benutzer an. In Dialogen sollte parent immer das Ergebnis des Aufrufs von
	/// WindowsControlsLibrar.Master() benutzt werden.
	/// </summary>
	/// <param name="parent">Die Form, die als Elternform des Ereignisdialogs
	///        angezeigt wird. Ist diese Form null, wird der Dialog ohne Elternform angezeigt.</param>
	public static void EndCacheEvents(Form parent)
	{
	  EndCacheEvents(parent, true);
	}

	/// <summary>
	/// Zeigt einfachen Hinweis an. Falls BeginCacheEvents vorher aufgerufen wurde, wird das Ereignis gepuffert und
	/// erst von euf Aufgerufenn EndCacheEvents angezeigt.
	/// </summary>
	/// <param name="message">Der Hinweistext</param>
	public static void Notification(string message)
	{
	  Notification(message, false);
	}


	/// <summary>
	/// Zeigt einfachen Hinweis an. Falls BeginCacheEvents vorher aufgerufen wurde, wird das Ereignis gepuffert und
	/// erst von euf Aufgerufenn EndCacheEvents angezeigt.
	/// </summary>
	/// <param name="message">Der Hinweistext</param>
	/// <param name="allowDoubles">Hinweis mehrfach in in die Eventbuffer ausgeben.</param>
	public static void Notification(string message, bool allowDoubles)
	{
	  // Always logged, whether the message is buffered or shown.
	  Logger.Log(message, false);
	  if (buffer != null)
	  {
		// Trimmed before the duplicate check, so " x" and "x" count as the same message. The
		// message box path shows the text untrimmed.
		message = message.Trim();//Tab drunter setzen machen andernorts probleme
		// IndexOf compares string values, so equal texts are kept once unless allowDoubles is
		// true.
		if (allowDoubles || buffer.IndexOf(message) == -1)
		  buffer.Add(message);
	  }
	  else
		MessageBox.Show(message, Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
	}
  }
}
