using System;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the pickers: a number field, a search button (F3) and a description field. The
	/// subclass loads its record from the number (PickerValidating) or lets the user search
	/// (Suchen), and reports a new choice through AuswahlGeändert.
	/// </summary>
	public class BasePicker : UserControl, IProtectableControl
	{
		protected IntegerTextBox tbNummer = new IntegerTextBox();
		protected FenvitoTextBox tbBezeichnung = new FenvitoTextBox();
		protected FenvitoButton buSuchen = new FenvitoButton();
		protected ErrorProvider error = new ErrorProvider();
		protected ToolTip toolTip = new ToolTip();
		private User user;
		private bool isProtected;

		public event EventHandler AuswahlGeändert;

		/// <param name="bezeichnungVisible">The description field is shown.</param>
		public BasePicker(bool bezeichnungVisible)
		{
			tbNummer.Location = new System.Drawing.Point(0, 0);
			tbNummer.Size = new System.Drawing.Size(80, 21);
			buSuchen.Location = new System.Drawing.Point(80, 0);
			buSuchen.Size = new System.Drawing.Size(17, 20);
			buSuchen.Text = "…";
			tbBezeichnung.Location = new System.Drawing.Point(97, 0);
			tbBezeichnung.Size = new System.Drawing.Size(180, 21);
			tbBezeichnung.Protected = true;
			tbBezeichnung.ReadOnly = true;
			tbBezeichnung.Visible = bezeichnungVisible;
			Controls.Add(tbNummer);
			Controls.Add(buSuchen);
			Controls.Add(tbBezeichnung);
			buSuchen.Click += new EventHandler(buSuchen_Click);
			tbNummer.Validating += new CancelEventHandler(tbNummer_Validating);
			tbNummer.KeyDown += new KeyEventHandler(tbNummer_KeyDown);
		}

		/// <summary>The number field under its other name.</summary>
		protected IntegerTextBox tbCode { get { return tbNummer; } }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get { return user ?? User.Current; }
			set { user = value; }
		}

		public bool BezeichnungVisible
		{
			get { return tbBezeichnung.Visible; }
			set { tbBezeichnung.Visible = value; }
		}

		/// <summary>The chosen record's ID.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int DatensatzID { get; set; }

		public virtual bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				tbNummer.Protected = value;
				tbNummer.ReadOnly = value;
				buSuchen.Enabled = !value;
			}
		}

		protected void OnAuswahlGeändert()
		{
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
		}

		/// <summary>Loads the record of the typed number.</summary>
		protected virtual void PickerValidating()
		{
		}

		/// <summary>Lets the user search a record; true if one was taken over.</summary>
		protected virtual bool Suchen()
		{
			return false;
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			if (Suchen())
				tbNummer.Focus();
		}

		private void tbNummer_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F3 && !isProtected)
				buSuchen_Click(sender, e);
		}

		private void tbNummer_Validating(object sender, CancelEventArgs e)
		{
			if (isProtected)
				return;
			try
			{
				PickerValidating();
				error.SetError(tbNummer, "");
			}
			catch (Exception ex)
			{
				error.SetError(tbNummer, ex.Message);
				e.Cancel = true;
			}
		}
	}
}
