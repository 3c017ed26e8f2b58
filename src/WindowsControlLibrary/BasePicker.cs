using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Base of the record pickers: a number field, an optional description beside it and a search
	/// button (F3). Leaving the number field validates it (PickerValidating loads the record); the
	/// button opens the record's own search (Suchen).
	/// </summary>
	public class BasePicker : UserControl, IProtectableControl, IContentchangeableControl
	{
		protected IntegerTextBox tbNummer = new IntegerTextBox();
		protected FenvitoTextBox tbBezeichnung = new FenvitoTextBox();
		protected FenvitoButton buSuchen = new FenvitoButton();
		protected ErrorProvider error = new ErrorProvider();
		protected ToolTip toolTip = new ToolTip();
		private bool geschützt;
		private User user;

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
			// Mono draws no text in a button under 22 pixels, as the designers make pickers (20, 21): the text gets the border's room.
			buSuchen.Padding = new Padding(0, -2, 0, -2);
			tbNummer.Width = 80;
			tbNummer.Dock = DockStyle.Left;
			tbBezeichnung.ReadOnly = true;
			tbBezeichnung.TabStop = false;
			tbBezeichnung.Dock = DockStyle.Fill;
			tbBezeichnung.Visible = mitBezeichnung;
			Controls.Add(tbBezeichnung);
			Controls.Add(tbNummer);
			Controls.Add(buSuchen);
			// The button in front of the number, which can be wider than the room beside it, as the
			// designers of KontoPicker, MaterialPicker and KassenbuchPicker order them; docked in reverse
			// z-order, the number still takes the left, the button the right, the description the rest.
			buSuchen.BringToFront();
			tbBezeichnung.BringToFront();
			buSuchen.Click += delegate
			{
				if (Suchen())
					error.SetError(this, "");
			};
			tbNummer.TextChanged += delegate { OnContentChanged(); };
			tbNummer.Validating += new CancelEventHandler(tbNummer_Validating);
			tbNummer.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.F3 && !Protected && Suchen())
					error.SetError(this, "");
			};
		}

		/// <summary>The number field under its other name.</summary>
		protected IntegerTextBox tbCode { get { return tbNummer; } }

		/// <summary>The user whose connection the picker loads with (the logged-in user if none is set).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual User User
		{
			get { return user ?? User.Current; }
			set { user = value; }
		}

		/// <summary>An empty number field is accepted (no record picked).</summary>
		public bool AllowEmpty { get; set; }

		/// <summary>The width of the number field.</summary>
		public int TextBoxWidth
		{
			get { return tbNummer.Width; }
			set { tbNummer.Width = value; }
		}

		/// <summary>Sets the width of the number field.</summary>
		protected void SetTextboxNummerSize(int breite)
		{
			tbNummer.Width = breite;
		}

		public bool BezeichnungVisible
		{
			get { return tbBezeichnung.Visible; }
			set
			{
				tbBezeichnung.Visible = value;
				// Docked to fill, it lies beneath the fields a subclass places itself (not docked:
				// KontoPicker's kind and number, SitzungPicker's label and period), the button above them.
				foreach (Control c in Controls.Cast<Control>().Where(c => c.Dock == DockStyle.None).Reverse().ToArray())
				{
					c.BringToFront();
					buSuchen.BringToFront();
				}
			}
		}

		/// <summary>The picked record's description, as the field beside the number shows it.</summary>
		public string Bezeichnung
		{
			get { return tbBezeichnung.Text; }
		}

		/// <summary>The ID of the picked record (0 or less: none).</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int DatensatzID { get; set; }

		/// <summary>The number shown in the number field.</summary>
		public virtual string Nummer
		{
			get { return tbNummer.Text; }
			set { tbNummer.Text = value; }
		}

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

		/// <summary>Raises ContentChanged (as an event handler of the picker's fields).</summary>
		protected void OnContentChanged(object sender, EventArgs e)
		{
			OnContentChanged();
		}

		/// <summary>A number the picker can't load is refused, with its message beside the field.</summary>
		private void tbNummer_Validating(object sender, CancelEventArgs e)
		{
			if (Protected || (AllowEmpty && tbNummer.Text.Trim() == ""))
				return;
			try
			{
				PickerValidating();
				error.SetError(this, "");
			}
			catch (Exception ex)
			{
				error.SetError(this, ex.Message);
				e.Cancel = true;
			}
		}
	}
}
