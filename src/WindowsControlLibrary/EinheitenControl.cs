using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Input of a value with its unit: a number field and a list of units beside it. Limits
	/// (MinValue/MaxValue) apply to the value in the chosen unit.
	/// </summary>
	public class EinheitenControl : FenvitoUserControl
	{
		protected DecimalTextBox tbWert;
		protected FenvitoComboBox cobEinheit;
		protected ErrorProvider errorProvider;
		/// <summary>The value with its unit when the control was entered.</summary>
		protected WertEinheit aktWertEinheit;

		public EinheitenControl()
		{
			tbWert = new DecimalTextBox();
			cobEinheit = new FenvitoComboBox();
			errorProvider = new ErrorProvider();
			tbWert.Location = new Point(0, 0);
			tbWert.Size = new Size(100, 20);
			cobEinheit.DropDownStyle = ComboBoxStyle.DropDownList;
			cobEinheit.Location = new Point(101, 0);
			cobEinheit.Size = new Size(60, 20);
			Controls.Add(tbWert);
			Controls.Add(cobEinheit);
			Size = new Size(161, 21);
			tbWert.TextChanged += delegate { OnContentChanged(); };
			cobEinheit.SelectedIndexChanged += delegate { OnContentChanged(); };
		}

		/// <summary>The value or the unit was changed.</summary>
		public event System.EventHandler ContentChanged;

		private void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, System.EventArgs.Empty);
		}

		/// <summary>The user whose tenant's units the control offers (the logged-in user if none is set).</summary>
		public Benutzerverwaltung.User User { get; set; }

		private EinheitKategorie einheitKategorie;

		/// <summary>The kind of units offered; setting it offers the tenant's units of that kind (table einheit).</summary>
		public EinheitKategorie EinheitKategorie
		{
			get { return einheitKategorie; }
			set
			{
				einheitKategorie = value;
				if (value == null)
					return;
				Einheit gewählt = Einheit;
				cobEinheit.Items.Clear();
				Benutzerverwaltung.User u = User ?? Benutzerverwaltung.User.Current;
				System.Collections.ArrayList ids = new System.Collections.ArrayList();
				using (DataReaderEx rd = u.Datenbankverbindung.getResultReaderEx("SELECT EinheitID FROM einheit WHERE eKategorie=@k ORDER BY EinheitID",
					new Parameter("k", value.ID)))
					while (rd.Read())
						ids.Add(rd.GetInt32("EinheitID"));
				foreach (int id in ids)
					cobEinheit.Items.Add(Einheiten.GetEinheitByID(id));
				if (gewählt != null)
					foreach (Einheit e in cobEinheit.Items)
						if (e.ID == gewählt.ID)
							cobEinheit.SelectedItem = e;
			}
		}

		/// <summary>Shows the message beside the control (null or "" clears it).</summary>
		public void SetErrorprovider(string text)
		{
			errorProvider.SetError(this, text ?? "");
		}

		/// <summary>The longest value text that can be typed.</summary>
		public int MaxLength
		{
			get { return tbWert.MaxLength; }
			set { tbWert.MaxLength = value; }
		}

		/// <summary>The value as typed, without validating the field.</summary>
		public decimal ValueWithoutValidating
		{
			get { return tbWert.Value; }
		}

		/// <summary>The chosen unit, without validating the field.</summary>
		public Einheit EinheitWithoutValidating
		{
			get { return Einheit; }
		}

		/// <summary>Shows the button that opens the calculator beside the field.</summary>
		public bool ShowBerechnenButton { get; set; }
		/// <summary>The unit choice is shown beside the value.</summary>
		public bool ShowCombobox { get; set; }

		public int MaxNachkommaStellen { get; set; }

		public decimal MinValue { get; set; }

		public decimal MaxValue { get; set; }

		public WertEinheit MinWertEinheit { get; set; }

		public WertEinheit MaxWertEinheit { get; set; }

		/// <summary>The chosen unit, or null; setting it chooses the unit (added to the list if missing).</summary>
		public Einheit Einheit
		{
			get { return cobEinheit.SelectedItem as Einheit; }
			set
			{
				if (value == null)
				{
					cobEinheit.SelectedItem = null;
					return;
				}
				foreach (Einheit e in cobEinheit.Items)
					if (e.ID == value.ID)
					{
						cobEinheit.SelectedItem = e;
						return;
					}
				cobEinheit.Items.Add(value);
				cobEinheit.SelectedItem = value;
			}
		}

		/// <summary>Value and unit can't be changed.</summary>
		public bool Protected
		{
			get { return TextboxProtected && ComboboxProtected; }
			set { TextboxProtected = value; ComboboxProtected = value; }
		}

		/// <summary>The unit can't be changed.</summary>
		public bool ComboboxProtected
		{
			get { return cobEinheit.Protected; }
			set { cobEinheit.Protected = value; }
		}

		/// <summary>The value can't be changed.</summary>
		public bool TextboxProtected
		{
			get { return tbWert.Protected; }
			set { tbWert.Protected = value; }
		}

		/// <summary>The value field stays locked even when the mask is edited.</summary>
		public bool TextboxProtectedSperre
		{
			get { return tbWert.ProtectedSperre; }
			set { tbWert.ProtectedSperre = value; }
		}

		public System.Drawing.Color TbWertForeColor
		{
			get { return tbWert.ForeColor; }
			set { tbWert.ForeColor = value; }
		}

		/// <summary>The units offered (null: the list as filled).</summary>
		public Einheiten EinheitenListe
		{
			get { return einheitenListe; }
			set
			{
				einheitenListe = value;
				if (value == null)
					return;
				cobEinheit.Items.Clear();
				foreach (Einheit e in value)
					cobEinheit.Items.Add(e);
			}
		}

		private Einheiten einheitenListe;

		public decimal Wert
		{
			get { return tbWert.Value; }
			set { tbWert.Value = value; }
		}

		/// <summary>The value with its unit; setting it adds the unit to the list when missing.</summary>
		public WertEinheit WertEinheit
		{
			get { return new WertEinheit(Wert, Einheit); }
			set
			{
				if (value == null)
				{
					cobEinheit.SelectedItem = null;
					Wert = 0;
					return;
				}
				if (value.AktEinheit != null && !cobEinheit.Items.Contains(value.AktEinheit))
					cobEinheit.Items.Add(value.AktEinheit);
				cobEinheit.SelectedItem = value.AktEinheit;
				Wert = value.Wert;
			}
		}
	}
}
