using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GeschäftspartnerModul;
using WindowsControlLibrary;

namespace Fenvito.Personen
{
	/// <summary>
	/// Chooses the participant of an appointment: its kind (the box on the left), its record by
	/// number (the description shows its name) and, for a business partner, the contact person
	/// (the box on the right).
	/// </summary>
	public class PersonenPicker : BasePicker
	{
		private FenvitoComboBox cobTyp = new FenvitoComboBox();
		private FenvitoComboBox cobAnsprechpartner = new FenvitoComboBox();
		private TeilnehmerTyp teilnehmerTyp = TeilnehmerTyp.Kein;
		private int datensatzID;
		private int ansprechpartnerID;
		private Person ansprechpartner;

		public PersonenPicker() : base(true)
		{
			cobTyp.DropDownStyle = cobAnsprechpartner.DropDownStyle = ComboBoxStyle.DropDownList;
			cobTyp.Width = 130;
			cobTyp.Dock = DockStyle.Left;
			cobTyp.Items.AddRange(new object[] { TeilnehmerTyp.Kein, TeilnehmerTyp.KundeInteressent, TeilnehmerTyp.LieferantHersteller, TeilnehmerTyp.PersonalBewerber, TeilnehmerTyp.Leiharbeiter });
			cobTyp.SelectedItem = teilnehmerTyp;
			cobTyp.SelectedIndexChanged += delegate { if ((TeilnehmerTyp)cobTyp.SelectedItem != teilnehmerTyp) TeilnehmerTyp = (TeilnehmerTyp)cobTyp.SelectedItem; };
			cobAnsprechpartner.Width = 180;
			cobAnsprechpartner.Dock = DockStyle.Right;
			cobAnsprechpartner.DisplayMember = "VollName";
			cobAnsprechpartner.SelectedIndexChanged += delegate
			{
				Ansprechpartner a = cobAnsprechpartner.SelectedItem as Ansprechpartner;
				if ((a == null ? 0 : a.ID) != ansprechpartnerID)
					AnsprechpartnerID = a == null ? 0 : a.ID;
			};
			// Docked in reverse z-order: the kind left of the number, the contact person at the right.
			Controls.Add(cobAnsprechpartner);
			Controls.Add(cobTyp);
			cobTyp.TabIndex = 0;
			tbNummer.TabIndex = 1;
			cobAnsprechpartner.TabIndex = 2;
			tbNummer.Enabled = false;
			buSuchen.Visible = false;
		}

		/// <summary>The kind of participant; setting it clears the record.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TeilnehmerTyp TeilnehmerTyp
		{
			get { return teilnehmerTyp; }
			set
			{
				teilnehmerTyp = value ?? TeilnehmerTyp.Kein;
				cobTyp.SelectedItem = teilnehmerTyp;
				tbNummer.Enabled = teilnehmerTyp != TeilnehmerTyp.Kein;
				DatensatzID = 0;
			}
		}

		/// <summary>The participant's key (0: none); its number and name are shown, a business partner's contact persons offered.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return datensatzID; }
			set
			{
				datensatzID = value;
				IPerson p = Person;
				tbNummer.Text = p == null ? "" : p.Kontaktdaten.Nummer;
				tbBezeichnung.Text = p == null ? "" : p.Kontaktdaten.VollName;
				cobAnsprechpartner.Items.Clear();
				if (p != null && (teilnehmerTyp == TeilnehmerTyp.KundeInteressent || teilnehmerTyp == TeilnehmerTyp.LieferantHersteller))
				{
					cobAnsprechpartner.Items.Add("");
					foreach (Ansprechpartner a in GeschäftspartnerModul.Ansprechpartner.Laden(value))
						cobAnsprechpartner.Items.Add(a);
				}
				AnsprechpartnerID = 0;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AnsprechpartnerID
		{
			get { return ansprechpartnerID; }
			set
			{
				ansprechpartnerID = value;
				ansprechpartner = DatensatzToolkit.IsValidID(value) ? Fenvito.Personen.Person.GetAnsprechpartner(teilnehmerTyp, datensatzID, value) : null;
				cobAnsprechpartner.SelectedItem = (object)cobAnsprechpartner.Items.OfType<Ansprechpartner>().FirstOrDefault(a => a.ID == value) ?? "";
				OnAuswahlGeändert();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Person Ansprechpartner
		{
			get { return ansprechpartner; }
			set { ansprechpartner = value; OnAuswahlGeändert(); }
		}

		/// <summary>The chosen participant itself, or null.</summary>
		public IPerson Person
		{
			get { return Fenvito.Personen.Person.GetPerson(teilnehmerTyp, datensatzID); }
		}

		/// <summary>The record of the chosen kind with the number typed; a number with none behind it is refused.</summary>
		protected override void PickerValidating()
		{
			string nummer = tbNummer.Text.Trim();
			IPerson p = Person;
			if (p != null && p.Kontaktdaten.Nummer == nummer)
				return;
			string sql = teilnehmerTyp == TeilnehmerTyp.PersonalBewerber ? "SELECT PersID FROM personal WHERE Nummer=@nr"
				: teilnehmerTyp == TeilnehmerTyp.Leiharbeiter ? "SELECT LeihArbID FROM leiharbeiter WHERE Nummer=@nr"
				: "SELECT KundenID FROM kunden WHERE Nummer=@nr AND eTyp=@typ";
			string id = nummer == "" ? null : User.Datenbankverbindung.gettext(sql, new Parameter("nr", nummer),
				new Parameter("typ", teilnehmerTyp == TeilnehmerTyp.LieferantHersteller ? GeschäftspartnerTyp.Lieferant.ID : GeschäftspartnerTyp.Kunde.ID));
			if (nummer != "" && id == null)
				throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("{0} {1} nicht gefunden", teilnehmerTyp.Bezeichnung_Translate, nummer));
			DatensatzID = id == null ? 0 : int.Parse(id);
		}
	}
}
