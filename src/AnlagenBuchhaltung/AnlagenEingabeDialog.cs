using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;

namespace AnlagenBuchhaltung
{
	/// <summary>
	/// Base of the asset window's input dialogs: one labelled field a row, OK takes the entries
	/// over (Übernehmen), an input error is shown and keeps the dialog open.
	/// </summary>
	public abstract class AnlagenEingabeDialog : FenvitoBaseDialog
	{
		protected Button buOK;
		protected Button buAbbrechen;

		/// <summary>Takes the entries over into the record and stores it.</summary>
		public abstract void Übernehmen();

		private void buOK_Click(object sender, EventArgs e)
		{
			if (!ValidateAllControls(this))
				return;
			try
			{
				Übernehmen();
				DialogResult = DialogResult.OK;
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
			}
		}

		protected Label Beschriftung(string text, int zeile)
		{
			Label l = new Label();
			l.Text = Sprachtools.Translate(text);
			l.Location = new Point(8, 12 + zeile * 28);
			l.Size = new Size(130, 20);
			Controls.Add(l);
			return l;
		}

		protected T Feld<T>(T c, int zeile) where T : Control
		{
			c.Location = new Point(144, 10 + zeile * 28);
			c.Size = new Size(260, 20);
			Controls.Add(c);
			return c;
		}

		/// <summary>OK and Cancel below the given number of rows; the dialog's size, name and title.</summary>
		protected void Abschluss(int zeilen, string name, string titel)
		{
			int y = 18 + zeilen * 28;
			buOK = new Button();
			buOK.Text = Sprachtools.Translate("OK");
			buOK.Location = new Point(248, y);
			buOK.Click += new EventHandler(buOK_Click);
			buAbbrechen = new Button();
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.Location = new Point(328, y);
			buAbbrechen.DialogResult = DialogResult.Cancel;
			Controls.Add(buOK);
			Controls.Add(buAbbrechen);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			ClientSize = new Size(416, y + 34);
			Name = name;
			Text = Sprachtools.Translate(titel);
		}
	}
}
