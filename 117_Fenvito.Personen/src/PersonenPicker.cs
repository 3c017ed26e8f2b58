using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Fenvito.Personen
{
	/// <summary>
	/// Chooses the participant of an appointment: its kind, its key and, for a business partner,
	/// the contact person.
	/// </summary>
	public class PersonenPicker : UserControl
	{
		private TeilnehmerTyp teilnehmerTyp = TeilnehmerTyp.Kein;
		private int datensatzID;
		private int ansprechpartnerID;
		private Person ansprechpartner;

		public event EventHandler AuswahlGeändert;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TeilnehmerTyp TeilnehmerTyp
		{
			get { return teilnehmerTyp; }
			set { teilnehmerTyp = value ?? TeilnehmerTyp.Kein; OnAuswahlGeändert(); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DatensatzID
		{
			get { return datensatzID; }
			set { datensatzID = value; OnAuswahlGeändert(); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AnsprechpartnerID
		{
			get { return ansprechpartnerID; }
			set
			{
				ansprechpartnerID = value;
				ansprechpartner = DatensatzToolkit.IsValidID(value) ? Fenvito.Personen.Person.GetAnsprechpartner(teilnehmerTyp, datensatzID, value) : null;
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

		private void OnAuswahlGeändert()
		{
			if (AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
		}
	}
}
