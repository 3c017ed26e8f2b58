using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>The program's key bindings: which key triggers which action.</summary>
	public class FenvitoTastenBelegung
	{
		/// <summary>
		/// The key bound to an action: F4 opens the picker beside a field, F3 a search, F9 applies a dialog's data,
		/// F12 (Ctrl+F12) follows a link (mail link); Enter/Down and Shift+Enter/Up move between fields. The
		/// windows' own actions have the keys their menu items and tool tips name (F7 new, F12 refresh; the
		/// technology's F10, F12 and Ctrl(+Shift/Alt)+S, the calculation's F6, F11 and F12, the order list's F12,
		/// the trip list's Ctrl+Plus and Ctrl+Minus).
		/// </summary>
		public static Keys GetKey(FenvitoKeyActions action)
		{
			switch (action)
			{
				case FenvitoKeyActions.IMAGE_RIGHT:
				case FenvitoKeyActions.ExpandLookup:
					return Keys.F4;
				case FenvitoKeyActions.Suchen:
					return Keys.F3;
				case FenvitoKeyActions.ApplyData:
					return Keys.F9;
				case FenvitoKeyActions.ExecuteLink:
					return Keys.F12;
				case FenvitoKeyActions.ExecuteEMail:
					return Keys.Control | Keys.F12;
				case FenvitoKeyActions.NextField:
					return Keys.Enter;
				case FenvitoKeyActions.NextFieldAlt1:
					return Keys.Down;
				case FenvitoKeyActions.PrevField:
					return Keys.Shift | Keys.Enter;
				case FenvitoKeyActions.PrevFieldAlt1:
					return Keys.Up;
				case FenvitoKeyActions.Löschen:
					return Keys.Delete;
				case FenvitoKeyActions.Synchronisieren:
					return Keys.Control | Keys.S;
				case FenvitoKeyActions.F5:
					return Keys.F5;
				case FenvitoKeyActions.Escape:
					return Keys.Escape;
				case FenvitoKeyActions.Insert:
					return Keys.Insert;
				case FenvitoKeyActions.PageUp:
					return Keys.PageUp;
				case FenvitoKeyActions.PageDown:
					return Keys.Next;
				case FenvitoKeyActions.F6:
					return Keys.F6;
				case FenvitoKeyActions.F8:
					return Keys.F8;
				case FenvitoKeyActions.F12:
					return Keys.F12;
				case FenvitoKeyActions.AppNew:
					return Keys.F7;
				case FenvitoKeyActions.AppRefresh:
					return Keys.F12;
				case FenvitoKeyActions.Kalkulieren:
					return Keys.F10;
				case FenvitoKeyActions.Transferieren:
					return Keys.F12;
				case FenvitoKeyActions.KomplettSynchronisation:
					return Keys.Control | Keys.S;
				case FenvitoKeyActions.KostenSynchronisation:
					return Keys.Control | Keys.Shift | Keys.S;
				case FenvitoKeyActions.BaugruppenSynchronisation:
					return Keys.Control | Keys.Alt | Keys.S;
				case FenvitoKeyActions.ÜbertragWaWi:
					return Keys.F12;
				case FenvitoKeyActions.Grafik:
					return Keys.F6;
				case FenvitoKeyActions.Archivieren:
					return Keys.F11;
				case FenvitoKeyActions.AufträgeArchivieren:
					return Keys.F12;
				// The trip list's "Hoch" (Ctrl+Plus) runs on its RunterSetzen key, "Runter" (Ctrl+Minus) on its Hochsetzen key.
				case FenvitoKeyActions.SequenceListBoxRunterSetzen2:
					return Keys.Control | Keys.Oemplus;
				case FenvitoKeyActions.SequenceListBoxHochsetzen2:
					return Keys.Control | Keys.OemMinus;
			}
			return Keys.None;
		}

		/// <summary>The tab page a key selects: Ctrl+1 … Ctrl+9 the first to ninth page; -1 for any other key.</summary>
		public static int GetTabPageSelection(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) == Keys.Control)
			{
				Keys k = keyData & Keys.KeyCode;
				if (k >= Keys.D1 && k <= Keys.D9)
					return k - Keys.D1;
			}
			return -1;
		}
	}
}
