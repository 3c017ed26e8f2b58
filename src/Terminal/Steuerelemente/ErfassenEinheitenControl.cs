/*
 * Input field for a value with a unit, whose instances register in a static list shared by all of
 * them. Entering one field finds the previously active one, writes its value back, marks it as
 * left and moves the yellow highlight to the new field. Changing the unit converts the optional
 * minimum and maximum limits into that unit, clamps the value and updates the allowed range. The
 * validation routine requires a unit for any nonzero value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using PPS.Data;

using FenvitoEnums = PPS.Data.Enums;
using Fenvito.Globalization;

namespace Terminal.Steuerelemente
{
    /// <summary>
    /// Eigenes Kombinationssteuerelement, bestehend aus einer
    /// Textbox zur Wertangabe und einer Combobox zur Einheitenauswahl.
    /// </summary>
    public class ErfassenEinheitenControl : EinheitenControl
	{
		/// <summary>
		/// Static list shared by every instance, used to find the currently active field. Instances
		/// are added on construction and removed when disposed.
		/// </summary>
		public static ArrayList TextBoxElemente;

		private bool isAktiv = false;

		public ErfassenEinheitenControl aktErfassenEinheitenControl = null;
		/// <summary>
		/// Set to true by OnEnter of another instance when that one takes over; this class never
		/// sets it back to false.
		/// </summary>
		public bool WurdeVerlassen = false;

		/// <summary>
        /// Konstruktor
        /// </summary>
        public ErfassenEinheitenControl()
		{
			// Every new control registers itself, so each one stays reachable through this list until disposed.
			if (TextBoxElemente == null)
				TextBoxElemente = new ArrayList();
			TextBoxElemente.Add(this);

			tbWert.SelectContentOnClick = true;
			tbWert.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			cobEinheit.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			tbWert.Height = 32;
			tbWert.Font = new Font("Arial", 16);
			// Places the unit combo one pixel to the right of the value box.
			cobEinheit.Location = new Point(tbWert.Width + 1, cobEinheit.Location.Y);
			cobEinheit.Font = new Font("Arial", 16);
			cobEinheit.SelectedIndexChanged += cobEinheit_SelectedIndexChanged;

            ShowBerechnenButton = false;
		}

		private void ErfassenEinheitenControl_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// A unit is required only for a nonzero value; an empty or zero entry clears the
				// error. A unit without a category throws, so the catch block reports it with the
				// message asking for a different unit, and any other exception here reaches the
				// same message.
				if (tbWert.Text != "" && tbWert.Value != 0)
				{
					if (Einheit == null)
					{
						errorProvider.SetError(this, Sprachtools.Translate("Bitte wählen Sie eine Einheit aus der Liste aus!"));
						e.Cancel = true;
					}
					else
					{
						if (Einheit.Kategorie == null)
						{
							throw new ApplicationException();
						}
						errorProvider.SetError(this, Sprachtools.Translate(""));
					}
				}
				else
				{
					if (Einheit != null)
					{
						if (Einheit.Kategorie == null)
						{
							throw new ApplicationException();
						}
					}
					errorProvider.SetError(this, Sprachtools.Translate(""));
				}
			}
			catch (Exception)
			{
				errorProvider.SetError(this, Sprachtools.Translate("Bitte wählen Sie eine andere Einheit aus der Liste aus!"));
				e.Cancel = true;
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			// The loop stops at the first other active instance and takes over its active state.
			// The list holds this instance from construction until disposal, so either way this
			// control ends active with aktWertEinheit taken from its own value.
			foreach (ErfassenEinheitenControl AnzeigenElement in TextBoxElemente)
			{
				if (AnzeigenElement.IsAktiv && AnzeigenElement != this)
				{
					AnzeigenElement.WertEinheit = AnzeigenElement.WertEinheit;
					AnzeigenElement.IsAktiv = false;
					AnzeigenElement.WurdeVerlassen = true;
					IsAktiv = true;
					aktWertEinheit = WertEinheit;
					break;
				}
				IsAktiv = true;
				aktWertEinheit = WertEinheit;
			}

			if (!tbWert.Protected && tbWert.Text != null)
				tbWert.SelectAll();

			base.OnEnter(e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			tbWert.SelectAll();
		}

		private void cobEinheit_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Einheit == null)
				return;
			decimal grenzwert;
			// The maximum is applied before the minimum, so if the converted minimum exceeds the
			// maximum the value ends at the minimum. Example: a maximum converting to 2.3456 with
			// MaxNachkommaStellen 2 clamps Wert 3 to 2.3456 but sets MaxValue to 2.35.
			if (MaxWertEinheit != null)
			{
				grenzwert = MaxWertEinheit.GetConverted(Einheit).Wert;
				Wert = Math.Min(Wert, grenzwert);
				MaxValue = decimal.Round(grenzwert, MaxNachkommaStellen);
			}
			if (MinWertEinheit != null)
			{
				grenzwert = MinWertEinheit.GetConverted(Einheit).Wert;
				Wert = Math.Max(Wert, grenzwert);
				MinValue = decimal.Round(grenzwert, MaxNachkommaStellen);
			}
		}

        public void TextSetzen(string text)
        {
            tbWert.Text = text;
        }

		public bool IsAktiv
		{
			get
			{
				return isAktiv;
			}
			set
			{
				isAktiv = value;
				if (value == true)
				{
					BackColor = Color.LightYellow;
				}
				else
				{
					BackColor = Color.White;
				}
			}
		}

		public string getText
		{
			get { return tbWert.Text; }
		}

		/// <summary>
        /// Benutze vorhandene Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only disposal with disposing set to true removes the instance from the shared list.
			if (disposing && TextBoxElemente != null)
				TextBoxElemente.Remove(this);
			base.Dispose(disposing);
		}

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// tbWert
			// 
			this.tbWert.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbWert.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbWert.Location = new System.Drawing.Point(2, 2);
			this.tbWert.Size = new System.Drawing.Size(297, 26);
			// 
			// cobEinheit
			// 
			this.cobEinheit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cobEinheit.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.cobEinheit.Location = new System.Drawing.Point(300, 2);
			this.cobEinheit.Size = new System.Drawing.Size(60, 26);
			// 
			// ErfassenEinheitenControl
			// 
			this.Name = "ErfassenEinheitenControl";
			this.Size = new System.Drawing.Size(360, 33);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
