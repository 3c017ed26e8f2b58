using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>A modal dialog with OK and Abbrechen at its bottom right (no licence of its own).</summary>
	public class FenvitoDialog : Form
	{
		/// <summary>The manual's chapter the dialog's help opens.</summary>
		public HandBuchTyp HandBuchTyp { get; set; }

		protected Button buOK;
		protected Button buAbbrechen;
		/// <summary>The bar of OK and Abbrechen at the dialog's bottom right.</summary>
		private Panel knopfLeiste = new Panel();
		/// <summary>The tool tips of the dialog's controls.</summary>
		protected ToolTip toolTip = new ToolTip();
		private bool geschützt;

		public FenvitoDialog()
		{
			buOK = new DialogButton();
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buAbbrechen = new DialogButton();
			buAbbrechen.Text = Fenvito.Globalization.Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			// OK and Abbrechen stand in a bar of their own, which OnLayout keeps at the bottom right: OK left of
			// Abbrechen, Abbrechen at (280, 8), and where the dialog's own code widens or moves them, in the bar.
			knopfLeiste.Size = new System.Drawing.Size(370, 40);
			buOK.Location = new System.Drawing.Point(190, 8);
			buAbbrechen.Location = new System.Drawing.Point(280, 8);
			foreach (Button b in new Button[] { buAbbrechen, buOK })
			{
				b.Size = new System.Drawing.Size(84, 27);
				// A tab index the dialog gives OK or Abbrechen places the bar in its tab order (NummernVergabeDlg: after its field).
				b.TabIndexChanged += delegate { knopfLeiste.TabIndex = System.Math.Min(buOK.TabIndex, buAbbrechen.TabIndex); };
				knopfLeiste.Controls.Add(b);
			}
			Controls.Add(knopfLeiste);
			// The buttons' bar at the bottom: docked controls fill the dialog above it.
			Padding = new Padding(0, 0, 0, 40);
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			knopfLeiste.Location = new System.Drawing.Point(ClientSize.Width - knopfLeiste.Width, ClientSize.Height - knopfLeiste.Height);
			base.OnLayout(e);
		}

		/// <summary>Validates every control of the container; false when one refuses its input.</summary>
		protected bool ValidateAllControls(Control container)
		{
			return FenvitoDialogHelper.ValidateAllControls(container);
		}

		/// <summary>
		/// Set from a closing the modal dialog refused until the message that asked for it is handled.
		/// Mono closes a modal dialog at once where its result is set: a key of the dialog that sets
		/// DialogResult = OK and calls Close() (Return in the number dialogs) had its check refuse OK,
		/// then pass the closing of Close() with no result; Windows closes it once. So the close message
		/// that follows a refused closing in the same message is dropped: the dialog stays open.
		/// </summary>
		private bool schließenAbgelehnt;

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// refused in a click of OK or Abbrechen (its handler's Close()): the click leaves no result
			if (e.Cancel && klickErgebnis.HasValue)
				klickErgebnis = DialogResult.None;
			if (e.Cancel && Modal && Visible && !schließenAbgelehnt)
			{
				schließenAbgelehnt = true;
				BeginInvoke((MethodInvoker)delegate { schließenAbgelehnt = false; });
			}
		}

		/// <summary>The dialog's result; while a click of OK or Abbrechen is handled, the one the click leaves so far.</summary>
		public new DialogResult DialogResult
		{
			get { return klickErgebnis ?? base.DialogResult; }
			set
			{
				if (klickErgebnis.HasValue)
					klickErgebnis = value;
				else
					base.DialogResult = value;
			}
		}

		/// <summary>The result of the click of OK or Abbrechen being handled; null outside one.</summary>
		private DialogResult? klickErgebnis;

		/// <summary>
		/// OK and Abbrechen: as on Windows, the button's result is the dialog's while its Click
		/// handlers run, and the dialog closes after them with the result they leave, so a handler
		/// that refuses the entry (Abort, or None after a question answered Nein) keeps it open.
		/// Mono's Button.OnClick sets the form's result before the handlers, which closes a modal
		/// dialog at once; this button keeps its result to itself, so Mono's sets none.
		/// </summary>
		private class DialogButton : Button
		{
			private DialogResult ergebnis;

			public override DialogResult DialogResult
			{
				get { return ergebnis; }
				set { ergebnis = value; }
			}

			protected override void OnClick(System.EventArgs e)
			{
				FenvitoDialog dialog = (FenvitoDialog)FindForm();
				dialog.klickErgebnis = ergebnis;
				try
				{
					base.OnClick(e);
				}
				finally
				{
					DialogResult r = dialog.DialogResult;
					dialog.klickErgebnis = null;
					try
					{
						((Form)dialog).DialogResult = r;
					}
					catch (System.Exception fehler)
					{
						// A closing check that throws refuses the closing, as Windows' modal loop does: no result,
						// the error to the program's handler. Mono's close (which the result raises here, Windows'
						// does not) keeps its mark that a close runs, which stops every later one; showing clears it.
						((Form)dialog).DialogResult = DialogResult.None;
						dialog.SetVisibleCore(true);
						Application.OnThreadException(fehler);
					}
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The close message (WM_CLOSE) of a Close() in the message whose closing the dialog refused.
			if (m.Msg == 0x0010 && schließenAbgelehnt)
				return;
			// A modal dialog closed with no result yet (its close box; not while a dialog it opened is shown
			// over it) closes with Cancel, as on Windows: Mono's keeps None, which the dialogs' checks take
			// for an OK still to be checked.
			if (m.Msg == 0x0010 && Modal && Enabled && DialogResult == DialogResult.None)
				base.DialogResult = DialogResult.Cancel;
			else
				base.WndProc(ref m);
		}

		/// <summary>A protected dialog only shows its data: OK is off.</summary>
		public virtual bool Geschützt
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				buOK.Enabled = !value;
			}
		}

		/// <summary>The dialog's OK button.</summary>
		protected Button OkButton
		{
			get { return buOK; }
		}

		/// <summary>The dialog's cancel button.</summary>
		protected Button AbbrechenButton
		{
			get { return buAbbrechen; }
		}
	}
}
