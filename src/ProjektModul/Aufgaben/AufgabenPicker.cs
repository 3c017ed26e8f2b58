/*
 * A picker control that holds one selected task and shows its number and name in the picker's two
 * text boxes. Setting Aufgabe, AufgabenID or DatensatzID all goes through the Aufgabe setter,
 * which fills the boxes and raises the selection-changed notification. Validation turns a typed
 * number back into a loaded task.
 */
using System;
using System.ComponentModel;
using WindowsControlLibrary;

namespace ProjektModul.Aufgaben
{
	/// <summary>Chooses a task by its number.</summary>
	public class AufgabenPicker : WindowsControlLibrary.BasePicker
	{
		private Aufgabe aufgabe;

		public AufgabenPicker() : base(true)
		{
			this.Name = "AufgabenPicker";
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Aufgabe Aufgabe
		{
			get { return aufgabe; }
			set
			{
				aufgabe = value;
				tbNummer.Text = value == null ? "" : value.Nummer.ToString();
				tbBezeichnung.Text = value == null ? "" : value.Bezeichnung;
				OnAuswahlGeändert();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AufgabenID
		{
			get { return DatensatzToolkit.GetNullSafeID(aufgabe); }
			// An invalid ID clears the selection instead of loading a task.
			set { Aufgabe = DatensatzToolkit.IsValidID(value) ? new Aufgabe(value) : null; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int DatensatzID
		{
			get { return AufgabenID; }
			set { AufgabenID = value; }
		}

		/// <summary>A typed number loads its task; an empty box clears the choice.</summary>
		protected override void PickerValidating()
		{
			int nummer;
			// An emptied box clears the task only if one is set, so no needless change
			// notification fires.
			if (tbNummer.Text == "")
			{
				if (aufgabe != null)
					Aufgabe = null;
			}
			else if (aufgabe == null || aufgabe.Nummer.ToString() != tbNummer.Text)
			{
				// A non-numeric entry raises an error rather than clearing the choice; this branch
				// runs only when the text differs from the loaded task's number, so an unchanged
				// box triggers no reload.
				if (!int.TryParse(tbNummer.Text, out nummer))
					throw new ApplicationException(Fenvito.Globalization.Sprachtools.Translate("Die Aufgabe konnte nicht gefunden werden."));
				Aufgabe = Aufgabe.AufgabeLaden(nummer);
			}
		}
	}
}
