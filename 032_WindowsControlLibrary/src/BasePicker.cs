using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// A record picker: a number field, a description field and a search button (F3). Leaving the
	/// number field looks the number up (PickerValidating); the button opens the search
	/// (Suchen). Subclasses fill both.
	/// </summary>
	public class BasePicker : UserControl, IProtectableControl, IContentchangeableControl
	{
		protected TextBox tbNummer;
		protected TextBox tbBezeichnung;
		protected Button buSuchen;
		protected ToolTip toolTip;
		protected ErrorProvider error;
		private bool geschützt;

		public event EventHandler ContentChanged;

		public BasePicker() : this(true)
		{
		}

		/// <param name="bezeichnungSichtbar">Whether the description field is shown.</param>
		public BasePicker(bool bezeichnungSichtbar)
		{
			tbNummer = new TextBox();
			tbBezeichnung = new TextBox();
			buSuchen = new Button();
			toolTip = new ToolTip();
			error = new ErrorProvider();
			tbNummer.Width = 80;
			tbBezeichnung.ReadOnly = true;
			tbBezeichnung.Left = 82;
			tbBezeichnung.Visible = bezeichnungSichtbar;
			buSuchen.Text = "...";
			buSuchen.Width = 24;
			buSuchen.Dock = DockStyle.Right;
			Controls.Add(tbNummer);
			Controls.Add(tbBezeichnung);
			Controls.Add(buSuchen);
			tbNummer.TextChanged += delegate { OnContentChanged(this, EventArgs.Empty); };
			tbNummer.Validating += delegate { if (tbNummer.Modified) { PickerValidating(); tbNummer.Modified = false; } };
			buSuchen.Click += delegate { if (Suchen()) OnContentChanged(this, EventArgs.Empty); };
		}

		/// <summary>Opens the search; true when a record was picked.</summary>
		protected virtual bool Suchen()
		{
			return false;
		}

		/// <summary>Looks up the number typed in.</summary>
		protected virtual void PickerValidating()
		{
		}

		protected virtual void OnContentChanged(object sender, EventArgs e)
		{
			if (ContentChanged != null)
				ContentChanged(sender, e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F3 && !geschützt)
			{
				if (Suchen())
					OnContentChanged(this, EventArgs.Empty);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>A protected picker can't be changed.</summary>
		[DefaultValue(false)]
		public bool Protected
		{
			get { return geschützt; }
			set
			{
				geschützt = value;
				tbNummer.ReadOnly = value;
				buSuchen.Enabled = !value;
			}
		}
	}
}
