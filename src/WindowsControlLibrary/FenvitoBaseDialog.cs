using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>Base of the program's modal dialogs (no licence of its own).</summary>
	public class FenvitoBaseDialog : Form
	{
		/// <summary>The dialog's tool tips.</summary>
		protected ToolTip toolTip = new ToolTip();

		/// <summary>Locks or unlocks the input fields of the control and all its children.</summary>
		protected void SetEditable(Control control, bool editable)
		{
			if (control is IProtectableControl)
				((IProtectableControl)control).Protected = !editable;
			foreach (Control c in control.Controls)
				SetEditable(c, editable);
		}

		public FenvitoBaseDialog()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>The record the dialog edits as a whole (null if none).</summary>
		protected virtual IDatensatz Datensatz
		{
			get { return null; }
		}

		/// <summary>The row the dialog edits (null if none).</summary>
		public virtual IDatabaseRow Record
		{
			get { return null; }
		}

		private Fenvito.Customizing.Record customizing;

		/// <summary>The tenant's own fields of the record the dialog edits (after InitializeCustomizing).</summary>
		public Fenvito.Customizing.Record Customizing
		{
			get { return customizing; }
		}

		/// <summary>Joins the dialog to the tenant's own fields of the table it edits.</summary>
		protected void InitializeCustomizing(Fenvito.Dal.Schema.Table tabelle)
		{
			customizing = new Fenvito.Customizing.Record(this, tabelle);
		}

		/// <summary>Runs the tenant's own steps for the action (e.g. "Speichern") before the dialog does it; false stops the action. None are set up, so true.</summary>
		protected bool InitializeSynapse(string aktion)
		{
			return true;
		}

		/// <summary>The chapter of the manual the dialog's help opens.</summary>
		public HandBuchTyp HandBuchTyp { get; set; }

		/// <summary>The program's main window.</summary>
		protected static Form MainWindow
		{
			get { return FenvitoBaseForm.MainWindow; }
		}

		/// <summary>Keeps the window's place and size for the user.</summary>
		protected void SaveWindowValues()
		{
			Benutzerverwaltung.User u = Benutzerverwaltung.User.Current;
			if (u == null || WindowState != FormWindowState.Normal)
				return;
			u.SetIntValue(GetType(), "Left", Left);
			u.SetIntValue(GetType(), "Top", Top);
			u.SetIntValue(GetType(), "Width", Width);
			u.SetIntValue(GetType(), "Height", Height);
		}

		/// <summary>
		/// Switches the dialog's fields between editable and read-only; a field whose protection is
		/// fixed (ProtectedSperre, e.g. an amount only shown) stays as it is.
		/// </summary>
		public void Editiermodus(bool ein)
		{
			foreach (Control c in Controls)
				SetEditierbar(c, ein);
		}

		/// <summary>Validates the input fields inside the control; false if one refuses its input.</summary>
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

		private static void SetEditierbar(Control c, bool ein)
		{
			if (c is TextBoxBase && !(c is FenvitoTextBox { ProtectedSperre: true } || c is FenvitoRichTextBox { ProtectedSperre: true }))
				((TextBoxBase)c).ReadOnly = !ein;
			foreach (Control kind in c.Controls)
				SetEditierbar(kind, ein);
		}
	}
}
