using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the record pickers: a number field, an optional description beside it and a search
	/// button. Leaving the number field validates it (PickerValidating loads the record); the
	/// button opens the record's own search (Suchen).
	/// </summary>
	public class BasePicker : UserControl, IProtectableControl, IContentchangeableControl
	{
		protected FenvitoTextBox tbNummer = new FenvitoTextBox();
		protected FenvitoTextBox tbBezeichnung = new FenvitoTextBox();
		protected FenvitoButton buSuchen = new FenvitoButton();
		protected ErrorProvider error = new ErrorProvider();
		protected ToolTip toolTip = new ToolTip();
		private bool geschützt;

		public event EventHandler AuswahlGeändert;
		public event EventHandler ContentChanged;

		public BasePicker() : this(true)
		{
		}

		/// <param name="mitBezeichnung">The description is shown beside the number.</param>
		public BasePicker(bool mitBezeichnung)
		{
			buSuchen.Text = "...";
			buSuchen.Width = 24;
			buSuchen.Dock = DockStyle.Right;
			tbNummer.Width = 80;
			tbNummer.Dock = DockStyle.Left;
			tbBezeichnung.ReadOnly = true;
			tbBezeichnung.TabStop = false;
			tbBezeichnung.Dock = DockStyle.Fill;
			tbBezeichnung.Visible = mitBezeichnung;
			Controls.Add(tbBezeichnung);
			Controls.Add(tbNummer);
			Controls.Add(buSuchen);
			buSuchen.Click += delegate
			{
				if (Suchen())
					error.SetError(this, "");
			};
			tbNummer.TextChanged += delegate { OnContentChanged(); };
		}

		/// <summary>The user whose connection the picker reads the records with.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Benutzerverwaltung.User User { get; set; }

		/// <summary>No record may be picked (an empty number field is valid).</summary>
		public bool AllowEmpty { get; set; }

		/// <summary>The description is shown beside the number.</summary>
		public bool BezeichnungVisible
		{
			get { return tbBezeichnung.Visible; }
			set { tbBezeichnung.Visible = value; }
		}

		/// <summary>The number typed in the number field.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Nummer
		{
			get { return tbNummer.Text; }
			set { tbNummer.Text = value; }
		}

		/// <summary>The ID of the picked record (0 or less: none).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int DatensatzID { get; set; }

		public virtual bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				tbNummer.Protected = value;
				buSuchen.Enabled = !value;
			}
		}

		/// <summary>Loads the record the number field names.</summary>
		protected virtual void PickerValidating()
		{
		}

		/// <summary>Opens the search; true when a record was picked.</summary>
		protected virtual bool Suchen()
		{
			return false;
		}

		protected void OnAuswahlGeändert()
		{
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
			OnContentChanged();
		}

		protected void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}
	}
}
