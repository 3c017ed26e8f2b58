using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Fenvito.Globalization;

namespace PPS.Ressourcen.WZ
{
    /// <summary>
    /// Sammlung miteinander kommunizierender Controls für die Auswahl eines Werkzeuges.
    /// </summary>
    public class WerkzeugPicker : WindowsControlLibrary.BasePicker
    {
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Initialisiert ein neues WerkzeugPicker-Control.
        /// </summary>
        public WerkzeugPicker()
            : base(true)
        {
            werkzeug = null;
            User = Benutzerverwaltung.User.Current;
            InitializeComponent();
        }

        private Werkzeug werkzeug;

        /// <summary>
        /// Gibt das Werkzeug oder null, falls kein Werkzeug ausgewählt ist, zurück.
        /// </summary>
        public Werkzeug Werkzeug
        {
            get { return werkzeug; }
            set
            {
                werkzeug = value;
                Changed();
            }
        }

        /// <summary>
        /// Gibt die Nummer des Werkzeuges zurück.
        /// </summary>
        public string WerkzeugNummer
        {
            get { return (werkzeug != null) ? werkzeug.Nummer : ""; }
            set
            {
                // Null or empty input is ignored, so the selection cannot be cleared this way;
                // assign Werkzeug = null instead.
                if (value == null || value.Equals("")) return;

                // Only builds a new Werkzeug when the number differs, so re-entering the current
                // number neither reloads it nor fires Changed.
                if (werkzeug == null || !value.Equals(werkzeug.Nummer))
                {
                    Werkzeug alt = werkzeug;

                    try
                    {
                        werkzeug = new Werkzeug(value);
                        Changed();
                    }
                    catch (Exception ex)
                    {
                        // Restores the previous selection so a failed lookup leaves the control
                        // unchanged before the exception reaches the caller.
                        werkzeug = alt;
                        throw new FenvitoConstraintException(Sprachtools.Translate("Die übergebene Werkzeugnummer ist ungültig."), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Entfernt alle verwendeten ressourcen
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Vom Windows Form-Designer generierter Code


        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override bool Suchen()
        {
            using (WerkzeugeFormular wz = new WerkzeugeFormular(true, tbNummer.Text))
            {
                if (wz.ShowDialog() == DialogResult.OK)
                {
                    // Goes through the property so the text boxes update and the change event fires.
                    Werkzeug = wz.GewaehltesWerkzeug;

                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Repräsentiert die Nummer des ausgewählten Werkzeuges.
        /// </summary>
        public override string Text
        {
            // Text reads and writes the tool number, so setting it can throw
            // FenvitoConstraintException.
            get { return WerkzeugNummer; }
            set { WerkzeugNummer = value; }
        }

        protected override void PickerValidating()
        {
            Werkzeug alt = werkzeug;

            // An emptied text box is refilled with the current number, so clearing the field keeps
            // the existing selection.
            if (tbNummer.Text.Equals(""))
                tbNummer.Text = WerkzeugNummer;

            try
            {
                WerkzeugNummer = tbNummer.Text;
            }
            catch (Exception)
            {
                // Invalid input is swallowed here: the old selection stays and the typed text
                // remains in the box.
                werkzeug = alt;
            }
        }


        private void Changed()
        {
            if (werkzeug == null)
            {
                tbNummer.Text = Sprachtools.Translate("");
                tbBezeichnung.Text = Sprachtools.Translate("");
            }
            else
            {
                tbNummer.Text = WerkzeugNummer;
                tbBezeichnung.Text = werkzeug.Bezeichnung;
            }

            // Selection-changed is raised both when a Werkzeug is set and when it becomes null.
            base.OnAuswahlGeändert();
        }

        public bool getFocus
        {
            get
            {
                return tbNummer.Focused;
            }
        }

        public void setFocus()
        {
            tbNummer.Focus();
        }


    }
}
