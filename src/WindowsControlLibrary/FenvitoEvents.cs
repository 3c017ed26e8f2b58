using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Reports events of the program to the user.
	/// </summary>
	public static class FenvitoEvents
	{

		/// <summary>Shows an error that was caught instead of thrown.</summary>
		public static void Notification(Exception ex)
		{
			Zeigen(ex.Message, Application.ProductName, MessageBoxIcon.Error);
		}

		/// <summary>Shows an error that was caught instead of thrown, under a title.</summary>
		public static void Notification(Exception ex, string titel)
		{
			Zeigen(ex.Message, titel, MessageBoxIcon.Error);
		}

		/// <summary>Shows a short note for the user (held back while events are cached).</summary>
		public static void Notification(string text)
		{
			Notification(text, false);
		}

		/// <summary>
		/// Shows a short note for the user; while events are cached it is held back until the outermost
		/// EndCacheEvents, once unless allowDoubles (the same note may be given more than once).
		/// </summary>
		public static void Notification(string text, bool allowDoubles)
		{
			Trace.WriteLine(text, "Notification");
			if (!EventsCached)
				Zeigen(text, Application.ProductName, MessageBoxIcon.Information);
			else if (allowDoubles || !gesammelt.Contains(text))
				gesammelt.Add(text);
		}

		/// <summary>Shows a note for the user under the title.</summary>
		public static void Notification(string text, string titel)
		{
			Zeigen(text, titel, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Shows the box and, once the step that gave it is done, lets go of the mouse a control of an open window
		/// holds. A field's check that gives a note as a click moves the focus opens the box in the middle of that
		/// click: Windows' box ends the click, but Mono's control clicked takes the mouse after the check, its button
		/// already up, and would get the next click wherever it is made. With other buttons (an editable combo
		/// box's question as it is left) the answer is returned.
		/// </summary>
		internal static DialogResult Zeigen(string text, string titel, MessageBoxIcon symbol, MessageBoxButtons knöpfe = MessageBoxButtons.OK)
		{
			DialogResult antwort = MessageBox.Show(text, titel, knöpfe, symbol);
			foreach (Form fenster in Application.OpenForms)
				if (fenster.IsHandleCreated)
					fenster.BeginInvoke(new MethodInvoker(delegate { Loslassen(fenster); }));
			return antwort;
		}

		/// <summary>Lets go of the mouse the control or one of its children holds.</summary>
		private static void Loslassen(Control c)
		{
			c.Capture = false;
			foreach (Control kind in c.Controls)
				Loslassen(kind);
		}
	
		private static int cacheTiefe;

		/// <summary>The notes held back while events are cached.</summary>
		private static readonly List<string> gesammelt = new List<string>();

		/// <summary>Events raised from now on are held back until EndCacheEvents (calls nest).</summary>
		public static void BeginCacheEvents()
		{
			cacheTiefe++;
		}

		/// <summary>Ends holding back events (showMessages and titel name the window the held messages go to).</summary>
		public static void EndCacheEvents(object sender, bool showMessages, string titel)
		{
			if (cacheTiefe == 0 || --cacheTiefe > 0 || gesammelt.Count == 0)
				return;
			string text = string.Join(Environment.NewLine, gesammelt);
			gesammelt.Clear();
			if (showMessages)
				Zeigen(text, titel ?? Application.ProductName, MessageBoxIcon.Information);
		}

		/// <summary>Ends a BeginCacheEvents; the outermost end shows the held-back notes in one box.</summary>
		public static void EndCacheEvents(object sender)
		{
			EndCacheEvents(sender, true, null);
		}

		public static void EndCacheEvents()
		{
			EndCacheEvents(null);
		}

		/// <summary>Drops the held-back events and ends every BeginCacheEvents (after an aborted run).</summary>
		public static void ClearCache()
		{
			cacheTiefe = 0;
			gesammelt.Clear();
		}

		/// <summary>Events are being held back (between BeginCacheEvents and EndCacheEvents).</summary>
		public static bool EventsCached { get { return cacheTiefe > 0; } }

		/// <summary>The same as EventsCached (the name the main window's crash handler uses).</summary>
		public static bool IsCacheEventsActive { get { return EventsCached; } }
	}
}
