/*
 * A Yes/No confirmation form: the warning label fills the window above two bottom-docked buttons,
 * whose DialogResult ends a ShowDialog call.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;

namespace Fenvito
{
	/// <summary>Asks whether a destructive service may run; Yes confirms.</summary>
	public class LagerResetDialog : Form
	{
		/// <summary>The warning text.</summary>
		public Label label2 = new Label();

		public LagerResetDialog()
		{
			Text = "Achtung";
			label2.Text = "Dieser Dienst setzt alle Lagerbestände zurück.";
			label2.Dock = DockStyle.Fill;
			Button ja = new Button();
			ja.Text = "Ja";
			ja.DialogResult = DialogResult.Yes;
			ja.Dock = DockStyle.Bottom;
			Button nein = new Button();
			nein.Text = "Nein";
			nein.DialogResult = DialogResult.No;
			nein.Dock = DockStyle.Bottom;
			// The label is added first so that it fills the space the buttons leave; Nein, added
			// last, docks lowest.
			Controls.Add(label2);
			Controls.Add(ja);
			Controls.Add(nein);
			// Esc answers No, the safe choice.
			CancelButton = nein;
		}
	}
}
