using System;
using System.Windows.Forms;
using GeschäftspartnerModul;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Picks a contact person of a business partner: a list of the partner's contact persons by
	/// name (the empty entry: none). The number field and search button of the picker base are not
	/// shown.
	/// </summary>
	public class AnsprechpartnerPicker : BasePicker
	{
		private readonly FenvitoComboBox cobAnsprechpartner = new FenvitoComboBox();
		private Ansprechpartner ansprechpartner;
		private Geschäftspartner firma;
		private bool füllen;

		public AnsprechpartnerPicker() : base(false)
		{
			tbNummer.Visible = false;
			buSuchen.Visible = false;
			cobAnsprechpartner.DropDownStyle = ComboBoxStyle.DropDownList;
			cobAnsprechpartner.Dock = DockStyle.Fill;
			cobAnsprechpartner.SelectedIndexChanged += new EventHandler(cobAnsprechpartner_SelectedIndexChanged);
			Controls.Add(cobAnsprechpartner);
			Height = cobAnsprechpartner.Height;
		}

		/// <summary>The picked contact person's key (0: none); setting it picks that contact person.</summary>
		public int AnspID
		{
			get { return ansprechpartner == null ? 0 : ansprechpartner.ID; }
			set { Ansprechpartner = DatensatzToolkit.IsValidID(value) ? new Ansprechpartner(User, value) : null; }
		}

		/// <summary>The picked contact person (null: none); setting it raises AuswahlGeändert.</summary>
		public Ansprechpartner Ansprechpartner
		{
			get { return ansprechpartner; }
			set
			{
				ansprechpartner = value;
				Anzeigen();
				OnAuswahlGeändert();
			}
		}

		public GeschäftspartnerModul.BelegArt BelegArt { get; set; }

		/// <summary>The button that opens the partner's window is offered.</summary>
		public bool GeschäftspartnerFormularButtonEnabled { get; set; }

		/// <summary>The partner whose contact persons are offered.</summary>
		public Geschäftspartner Firma
		{
			get { return firma; }
			set
			{
				firma = value;
				füllen = true;
				cobAnsprechpartner.Items.Clear();
				cobAnsprechpartner.Items.Add(new Eintrag(null));
				if (value != null)
					foreach (Ansprechpartner a in Ansprechpartner.Laden(value.ID))
						cobAnsprechpartner.Items.Add(new Eintrag(a));
				füllen = false;
				Anzeigen();
			}
		}

		public override bool Protected
		{
			get { return base.Protected; }
			set { base.Protected = value; cobAnsprechpartner.Protected = value; }
		}

		/// <summary>Shows the picked contact person in the list (none found: no entry).</summary>
		private void Anzeigen()
		{
			füllen = true;
			cobAnsprechpartner.SelectedIndex = -1;
			foreach (Eintrag eintrag in cobAnsprechpartner.Items)
				if ((eintrag.Ansprechpartner == null ? 0 : eintrag.Ansprechpartner.ID) == AnspID)
					cobAnsprechpartner.SelectedItem = eintrag;
			füllen = false;
		}

		private void cobAnsprechpartner_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (füllen)
				return;
			Eintrag eintrag = cobAnsprechpartner.SelectedItem as Eintrag;
			ansprechpartner = eintrag == null ? null : eintrag.Ansprechpartner;
			// no entry: the list emptied by the program (a window's empty mask), no pick of the user's
			if (eintrag != null)
				OnAuswahlGeändert();
		}

		private class Eintrag
		{
			public readonly Ansprechpartner Ansprechpartner;

			public Eintrag(Ansprechpartner ansprechpartner)
			{
				Ansprechpartner = ansprechpartner;
			}

			public override string ToString()
			{
				return Ansprechpartner == null ? "" : Ansprechpartner.VollName;
			}
		}
	}
}
