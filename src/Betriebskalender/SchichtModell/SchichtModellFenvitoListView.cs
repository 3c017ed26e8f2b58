/*
 * List view for shift models that, on every mouse press, writes the cursor position in client
 * coordinates to the debug output before the normal list view handling runs.
 */
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using Fenvito.Globalization;

namespace Betriebskalender.SchichtModell
{
	public class SchichtModellFenvitoListView : WindowsControlLibrary.FenvitoListView
	{
		public SchichtModellFenvitoListView()
		{
		}


        protected override void OnMouseDown(MouseEventArgs e)
        {
            int x, y;
            Point pt = this.PointToClient(Cursor.Position);
            x = pt.X;
            pt = this.PointToClient(Cursor.Position);
            y = pt.Y;
            // The result is discarded; only the coordinate debug output follows.
            this.GetItemAt(6, y);

            System.Diagnostics.Debug.WriteLine(Sprachtools.Translate("{0} {1}", x.ToString(), y.ToString()));


            // Calling the base keeps the MouseDown event raised for subscribers.
            base.OnMouseDown(e);
        }

	}
}
