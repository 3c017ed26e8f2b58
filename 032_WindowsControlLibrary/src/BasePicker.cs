using System;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the program's pickers: a number box, a search button and (optionally) a box with
	/// the chosen record's name. Leaving the number box resolves the typed number
	/// (PickerValidating); the button opens the subclass's search (Suchen).
	/// </summary>
	public class BasePicker : FenvitoUserControl
	{
		protected FenvitoTextBox tbNummer;
		protected Button buSuchen;
		protected FenvitoTextBox tbBezeichnung;
		private User user;
		private bool isProtected;

		/// <summary>Raised whenever the chosen record is set, also to null.</summary>
		public event EventHandler AuswahlGeändert;

		public BasePicker() : this(true)
		{
		}

		/// <param name="mitBezeichnung">Whether the name box is shown beside the number.</param>
		public BasePicker(bool mitBezeichnung)
		{
			tbNummer = new FenvitoTextBox();
			buSuchen = new Button();
			tbBezeichnung = new FenvitoTextBox();
			SuspendLayout();
			tbNummer.Location = new System.Drawing.Point(0, 0);
			tbNummer.Width = 80;
			buSuchen.Location = new System.Drawing.Point(80, 0);
			buSuchen.Size = new System.Drawing.Size(22, 20);
			buSuchen.Text = "...";
			tbBezeichnung.Location = new System.Drawing.Point(104, 0);
			tbBezeichnung.ReadOnly = true;
			tbBezeichnung.TabStop = false;
			tbBezeichnung.Visible = mitBezeichnung;
			tbBezeichnung.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			Controls.Add(tbBezeichnung);
			Controls.Add(buSuchen);
			Controls.Add(tbNummer);
			Size = new System.Drawing.Size(280, 20);
			ResumeLayout(false);
			tbNummer.Validating += new CancelEventHandler(tbNummer_Validating);
			buSuchen.Click += new EventHandler(buSuchen_Click);
		}

		public virtual User User
		{
			get { return user; }
			set { user = value; }
		}

		/// <summary>The key of the chosen record (subclasses load and return it).</summary>
		public virtual int DatensatzID
		{
			get { return 0; }
			set { }
		}

		/// <summary>The name of the chosen record, as the name box shows it.</summary>
		public string Bezeichnung
		{
			get { return tbBezeichnung.Text; }
		}

		public virtual bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				tbNummer.ReadOnly = value;
				buSuchen.Enabled = !value;
			}
		}

		protected virtual void OnAuswahlGeändert()
		{
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
		}

		/// <summary>Resolves the typed number into a record.</summary>
		protected virtual void PickerValidating()
		{
		}

		/// <summary>Opens the search; true when a record was chosen.</summary>
		protected virtual bool Suchen()
		{
			return false;
		}

		private void tbNummer_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				PickerValidating();
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message);
				e.Cancel = true;
			}
		}

		private void buSuchen_Click(object sender, EventArgs e)
		{
			if (Suchen())
				tbNummer.Focus();
		}
	}
}
