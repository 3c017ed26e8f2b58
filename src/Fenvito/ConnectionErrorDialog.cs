/*
 * A label at the top shows the message of the exception that failed, and five labelled text boxes
 * are laid out below it from a table of caption, box and starting value. The getters return
 * whatever text the user left in the boxes. OK and Abbrechen close the dialog through their
 * DialogResult values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvito
{
	/// <summary>
	/// Shows why a connection failed and lets the user enter server, port, login, password and
	/// database by hand. OK tries again with them, Abbrechen gives up.
	/// </summary>
	public class ConnectionErrorDialog : Form
	{
		private readonly TextBox tbServer = new TextBox();
		private readonly TextBox tbPort = new TextBox();
		private readonly TextBox tbLogin = new TextBox();
		private readonly TextBox tbPassword = new TextBox();
		private readonly TextBox tbDatabase = new TextBox();

		public ConnectionErrorDialog(Exception ex, string text, string server, uint port, string login, string password, string database)
		{
			Text = "Keine Verbindung " + text;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 250);
			Label fehler = new Label();
			// A null exception leaves the label empty.
			fehler.Text = ex == null ? "" : ex.Message;
			fehler.SetBounds(10, 10, 340, 45);
			Controls.Add(fehler);
			int y = 60;
			// Each row holds a caption, the field's text box and its starting value; the port is
			// turned into text here so that every third entry casts to string.
			foreach (object[] f in new object[][] {
				new object[] { "Server", tbServer, server }, new object[] { "Port", tbPort, port.ToString() },
				new object[] { "Benutzer", tbLogin, login }, new object[] { "Passwort", tbPassword, password },
				new object[] { "Datenbank", tbDatabase, database } })
			{
				Label l = new Label();
				l.Text = (string)f[0];
				l.SetBounds(10, y + 3, 90, 20);
				TextBox tb = (TextBox)f[1];
				tb.Text = (string)f[2];
				tb.SetBounds(100, y, 250, 20);
				Controls.Add(l);
				Controls.Add(tb);
				// The rows are 26 pixels apart, so five rows starting at y 60 end at 190, which
				// puts the buttons at 198, inside the 250-pixel client area.
				y += 26;
			}
			tbPassword.UseSystemPasswordChar = true;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(190, y + 8, 75, 25);
			Button abbrechen = new Button();
			abbrechen.Text = "Abbrechen";
			abbrechen.DialogResult = DialogResult.Cancel;
			abbrechen.SetBounds(275, y + 8, 75, 25);
			Controls.Add(ok);
			Controls.Add(abbrechen);
			AcceptButton = ok;
			// Escape closes the dialog with Cancel, and Enter closes it with OK.
			CancelButton = abbrechen;
		}

		public string Server { get { return tbServer.Text; } }

		/// <summary>
		/// The port comes back as raw text, so the caller has to parse it.
		/// </summary>
		public string Port { get { return tbPort.Text; } }

		public string Login { get { return tbLogin.Text; } }

		public string Password { get { return tbPassword.Text; } }

		public string Database { get { return tbDatabase.Text; } }
	}
}
