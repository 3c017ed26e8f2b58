/*
 * Lets the user pick a BWA position through a search dialog and shows its full name in the number
 * box. The selection is kept in one field. It is set through BWAPosition directly, from an ID via
 * PositionID, or from the dialog in Suchen, and every path raises the change event. Typed text is
 * never looked up, because PickerValidating does nothing.
 */
namespace FiBuModul
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Benutzerverwaltung;
	using WindowsControlLibrary;
	using Fenvito.Globalization;

	public class BWAPicker : BasePicker
	{
		private BWAposition bwaPosition;

		private bool isProtected = false;

		#region Konstruktor 
		
		public BWAPicker() : base(true)
		{
			this.InitializeComponent();

			// Infotext und Textbx-Text unsichtbar setzen
			this.BezeichnungVisible = false;
			// The description box is hidden, so the number box is widened to hold the full name
			// that the BWAPosition setter writes into it.
			this.tbNummer.Size = new System.Drawing.Size(250, 21);
		}

		#endregion

		#region Vom Komponenten-Designer generierter Code
		private void InitializeComponent()
		{
			// 
			// tbNummer
			// 
			this.tbNummer.Name = "tbNummer";

			// 
			// buSuchen
			// 
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.TabStop = true;

			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Name = "tbBezeichnung";
			// 
			// BWAPicker
			// 
			this.Name = "BWAPicker";

		}
		#endregion

		#region Eigenschaften
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BWAposition BWAPosition
		{
			get { return this.bwaPosition; }
			set 
			{ 
				this.bwaPosition = value;
				// The field is already set when the change is announced, but tbNummer still shows
				// the previous text at that moment.
				this.OnAuswahlGeändert(); 

				if (value != null)
				{
					this.tbNummer.Text = value.VollBezeichnung;
				}
				else
				{
					this.tbNummer.Text = Sprachtools.Translate("");
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PositionID
		{
			// Gives -1 when no position is selected.
			get
			{
				if (this.bwaPosition != null)
					return this.bwaPosition.ID;
				else
					return -1;
			}
			set
			{
				try
				{
					if (DatensatzToolkit.IsValidID(value))
						this.BWAPosition = new BWAposition(this.User, value);
					else
						this.BWAPosition = null;
				}
				catch (Exception)
				{
					// Any failure while loading or assigning leaves the picker empty and still
					// raises the change event; the exception is not passed on.
					this.bwaPosition = null;
					this.tbNummer.Text = Sprachtools.Translate("");

					this.OnAuswahlGeändert();
				}
			}
		}

		/// <summary>
		/// Spezifiziert, ob der Picker geschützt sein soll
		/// </summary>
		public override bool Protected
		{
			get{return this.isProtected;}
			set
			{
				this.isProtected = value;
				this.TabStop = ! this.isProtected;
				this.buSuchen.Enabled = ! this.isProtected;
				// tbNummer is set protected whatever the flag is; only TabStop and the search
				// button follow it.
				this.tbNummer.Protected = true;
			}
		}

		#endregion

		#region Überschriebene Methoden

		protected override void PickerValidating()
		{

		}

		protected override bool Suchen()
		{
			using (BWAaufbauFormular suchform = new BWAaufbauFormular(this.User, true))
			{

			if (suchform.ShowDialog() == DialogResult.OK)
			{
				try
				{
					this.BWAPosition = suchform.AusgewähltePosition;
				}
				catch (InvalidOperationException ioex)
				{
					// A failed assignment is reported here, yet Suchen still returns true because
					// the dialog was confirmed.
					FenvitoEvents.Notification(ioex);
				}

				return true;
			}

			return false;
			}
		}
		#endregion
	}
}
