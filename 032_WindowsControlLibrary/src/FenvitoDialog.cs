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
		/// <summary>The tool tips of the dialog's controls.</summary>
		protected ToolTip toolTip = new ToolTip();
		private bool geschützt;

		public FenvitoDialog()
		{
			buOK = new Button();
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buAbbrechen = new Button();
			buAbbrechen.Text = Fenvito.Globalization.Sprachtools.Translate("Abbrechen");
			buAbbrechen.DialogResult = DialogResult.Cancel;
			foreach (Button b in new Button[] { buAbbrechen, buOK })
			{
				b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				b.Size = new System.Drawing.Size(84, 27);
				Controls.Add(b);
			}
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
			buAbbrechen.Location = new System.Drawing.Point(ClientSize.Width - 90, ClientSize.Height - 33);
			buOK.Location = new System.Drawing.Point(ClientSize.Width - 180, ClientSize.Height - 33);
			base.OnLayout(e);
		}

		/// <summary>Validates every control of the container; false when one refuses its input.</summary>
		protected bool ValidateAllControls(Control container)
		{
			return FenvitoDialogHelper.ValidateAllControls(container);
		}

		/// <summary>
		/// Set from a closing the modal dialog refused until the message that asked for it is handled.
		/// Mono closes a modal dialog at once where its result is set: the OK button's result, then its
		/// handler's DialogResult = OK and Close() (this with no result, which the dialogs' checks let
		/// pass); Windows closes it once, after the handler. So the closings that follow a refused one
		/// in the same click are dropped: the dialog stays open with no result and its note shown once.
		/// </summary>
		private bool schließenAbgelehnt;

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.Cancel && Modal && Visible && !schließenAbgelehnt)
			{
				schließenAbgelehnt = true;
				BeginInvoke((MethodInvoker)delegate { schließenAbgelehnt = false; });
			}
		}

		/// <summary>The dialog's result; one set in the click whose closing the dialog refused is dropped.</summary>
		public new DialogResult DialogResult
		{
			get { return base.DialogResult; }
			set
			{
				if (!schließenAbgelehnt)
					base.DialogResult = value;
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The close message (WM_CLOSE) of a Close() in the click whose closing the dialog refused.
			if (m.Msg != 0x0010 || !schließenAbgelehnt)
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
