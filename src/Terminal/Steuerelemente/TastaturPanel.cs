/*
 * An on-screen keyboard control that types into a TextBox handed to it through the TextBox
 * property. After designer setup, the constructor gives each of the 46 WertButton keys its
 * character and routes every key's Click to one handler, bu_Click. That handler takes the first
 * character of the pressed key's Wert and either inserts it at the caret or, for character 8,
 * deletes the character before it. Four FenvitoButton cursor keys (Pos1, Ende, Links, Rechts) move
 * the caret without changing the text. All handlers share the flag ersterZugriffAufTB: while it is
 * set, a character or arrow key first runs the Ende handler, so editing starts at the end of the
 * handed-over text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;


namespace Terminal.Steuerelemente
{
    /// <summary>
    /// Steuerelemente für bildschirmtastatur mit wertbuttons (Eingabe in Text-Control, das übergeben werden kann)
    /// </summary>
    public class TastaturPanel : WindowsControlLibrary.FenvitoUserControl
    {
        /// <summary>
        /// The 46 character keys lie in four rows, numbered left to right: 1 to 13 in the top row,
        /// 14 to 26 in the second, 27 to 38 in the third and 39 to 46 in the bottom row.
        /// </summary>
        private WertButton wertButton1;
        private WertButton wertButton2;
        private WertButton wertButton3;
        private WertButton wertButton4;
        private WertButton wertButton5;
        private WertButton wertButton6;
        private WertButton wertButton7;
        private WertButton wertButton8;
        private WertButton wertButton9;
        private WertButton wertButton10;
        private WertButton wertButton11;
        private WertButton wertButton12;
        private WertButton wertButton13;
        private WertButton wertButton14;
        private WertButton wertButton15;
        private WertButton wertButton16;
        private WertButton wertButton17;
        private WertButton wertButton18;
        private WertButton wertButton19;
        private WertButton wertButton20;
        private WertButton wertButton21;
        private WertButton wertButton22;
        private WertButton wertButton23;
        private WertButton wertButton24;
        private WertButton wertButton25;
        private WertButton wertButton26;
        private WertButton wertButton27;
        private WertButton wertButton28;
        private WertButton wertButton29;
        private WertButton wertButton30;
        private WertButton wertButton31;
        private WertButton wertButton32;
        private WertButton wertButton33;
        private WertButton wertButton34;
        private WertButton wertButton35;
        private WertButton wertButton36;
        private WertButton wertButton37;
        private WertButton wertButton38;
        private WertButton wertButton39;
        private WertButton wertButton40;
        private WertButton wertButton41;
        private WertButton wertButton42;
        private WertButton wertButton43;
        private WertButton wertButton44;
        private WertButton wertButton45;
        private WertButton wertButton46;
        /// <summary>
        /// The four cursor keys get their Click handlers in InitializeComponent, unlike the
        /// character keys, which are wired in the constructor.
        /// </summary>
        private FenvitoButton buPos1;
        private FenvitoButton buEnde;
        private FenvitoButton buLinks;
        private FenvitoButton buRechts;
        /// <summary>
        /// Only a reference is held. The panel does not add this TextBox to its own Controls, so
        /// its placement on screen is left to the caller.
        /// </summary>
        private System.Windows.Forms.TextBox textBox;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Textbox, die vom Touchpanel die Eingaben bekommt
        /// </summary>
        public System.Windows.Forms.TextBox TextBox
        {
            get { return textBox; }
            set
            {
                textBox = value;
                // Resetting the flag makes the first key after a handover jump to the end again,
                // even if Pos1 had been used on the previous TextBox.
                ersterZugriffAufTB = true;
                if (textBox != null)
                {
                    // The whole text is selected on handover, but the first key press goes through
                    // buEnde_Click, which clears this selection. Input therefore starts at the end
                    // of the text, not by replacing it.
                    textBox.SelectAll();
                }
            }

        }

        /// <summary>
        /// Starts true and is cleared by Pos1 or Ende. While it is true, the first letter, Links or
        /// Rechts key first jumps to the end of the text. Assigning a new TextBox sets it back to
        /// true.
        /// </summary>
        private bool ersterZugriffAufTB = true;


        /// <summary>
        /// Konstruktor
        /// </summary>
        public TastaturPanel()
        {            
            // Must run first, because it creates the buttons and sets every Wert to null. The
            // assignments below overwrite those nulls.
            InitializeComponent();
            
            // bu_Click only ever reads the first character of Wert, so each key is given exactly
            // one character.
            wertButton1.Wert = "1";
            wertButton2.Wert = "2";
            wertButton3.Wert = "3";
            wertButton4.Wert = "4";
            wertButton5.Wert = "5";
            wertButton6.Wert = "6";
            wertButton7.Wert = "7";
            wertButton8.Wert = "8";
            wertButton9.Wert = "9";
            wertButton10.Wert = "0";
            wertButton11.Wert = "ß";
            wertButton12.Wert = "-";
            // This text is only the initial value for the backspace key and is replaced by the
            // control character below.
            wertButton13.Wert = "Zeichen löschen";
            // The letters follow the German QWERTZ order, so Z is wertButton19 and Y is
            // wertButton39. Only capital letters are assigned, and no key changes case.
            wertButton14.Wert = "Q";
            wertButton15.Wert = "W";
            wertButton16.Wert = "E";
            wertButton17.Wert = "R";
            wertButton18.Wert = "T";
            wertButton19.Wert = "Z";
            wertButton20.Wert = "U";
            wertButton21.Wert = "I";
            wertButton22.Wert = "O";
            wertButton23.Wert = "P";
            wertButton24.Wert = "Ü";
            wertButton25.Wert = "+";
            wertButton26.Wert = ",";
            wertButton27.Wert = "A";
            wertButton28.Wert = "S";
            wertButton29.Wert = "D";
            wertButton30.Wert = "F";
            wertButton31.Wert = "G";
            wertButton32.Wert = "H";
            wertButton33.Wert = "J";
            wertButton34.Wert = "K";
            wertButton35.Wert = "L";
            wertButton36.Wert = "Ö";
            wertButton37.Wert = "Ä";
            wertButton38.Wert = ".";
            wertButton39.Wert = "Y";
            wertButton40.Wert = "X";
            wertButton41.Wert = "C";
            wertButton42.Wert = "V";
            wertButton43.Wert = "B";
            wertButton44.Wert = "N";
            wertButton45.Wert = "M";
            // The space bar is wertButton46, the 252 pixel wide key in the bottom row.
            wertButton46.Wert = " ";

            // bu_Click recognises backspace only by the first character of Wert being character 8.
            // This line must therefore come after the Wert assignment for wertButton13 above, or
            // that key would type a 'Z'.
            wertButton13.NurWertSetzen("" + Convert.ToChar(8)); // Backspace (BS, ^h)

            // EventHandler für die Schlüssel
            wertButton1.Click += new EventHandler(bu_Click);
            wertButton2.Click += new EventHandler(bu_Click);
            wertButton3.Click += new EventHandler(bu_Click);
            wertButton4.Click += new EventHandler(bu_Click);
            wertButton5.Click += new EventHandler(bu_Click);
            wertButton6.Click += new EventHandler(bu_Click);
            wertButton7.Click += new EventHandler(bu_Click);
            wertButton8.Click += new EventHandler(bu_Click);
            wertButton9.Click += new EventHandler(bu_Click);
            wertButton10.Click += new EventHandler(bu_Click);
            wertButton11.Click += new EventHandler(bu_Click);
            wertButton12.Click += new EventHandler(bu_Click);
            wertButton13.Click += new EventHandler(bu_Click);
            wertButton14.Click += new EventHandler(bu_Click);
            wertButton15.Click += new EventHandler(bu_Click);
            wertButton16.Click += new EventHandler(bu_Click);
            wertButton17.Click += new EventHandler(bu_Click);
            wertButton18.Click += new EventHandler(bu_Click);
            wertButton19.Click += new EventHandler(bu_Click);
            wertButton20.Click += new EventHandler(bu_Click);
            wertButton21.Click += new EventHandler(bu_Click);
            wertButton22.Click += new EventHandler(bu_Click);
            wertButton23.Click += new EventHandler(bu_Click);
            wertButton24.Click += new EventHandler(bu_Click);
            wertButton25.Click += new EventHandler(bu_Click);
            wertButton26.Click += new EventHandler(bu_Click);
            wertButton27.Click += new EventHandler(bu_Click);
            wertButton28.Click += new EventHandler(bu_Click);
            wertButton29.Click += new EventHandler(bu_Click);
            wertButton30.Click += new EventHandler(bu_Click);
            wertButton31.Click += new EventHandler(bu_Click);
            wertButton32.Click += new EventHandler(bu_Click);
            wertButton33.Click += new EventHandler(bu_Click);
            wertButton34.Click += new EventHandler(bu_Click);
            wertButton35.Click += new EventHandler(bu_Click);
            wertButton36.Click += new EventHandler(bu_Click);
            wertButton37.Click += new EventHandler(bu_Click);
            wertButton38.Click += new EventHandler(bu_Click);
            wertButton39.Click += new EventHandler(bu_Click);
            wertButton40.Click += new EventHandler(bu_Click);
            wertButton41.Click += new EventHandler(bu_Click);
            wertButton42.Click += new EventHandler(bu_Click);
            wertButton43.Click += new EventHandler(bu_Click);
            wertButton44.Click += new EventHandler(bu_Click);
            wertButton45.Click += new EventHandler(bu_Click);
            wertButton46.Click += new EventHandler(bu_Click);

        }

        /// <summary>
        ///  Cursor-taste "pos1" gedrückt
        /// </summary>
        private void buPos1_Click(object sender, EventArgs e)
        {
            int CursorPos = textBox.SelectionStart;
            // Focus goes back to the TextBox before the caret is set, so the new position shows
            // there after the panel key was tapped.
            textBox.Focus();
            textBox.SelectionLength = 0;
            // Pos1 also counts as first access, so later keys insert at the caret instead of
            // jumping to the end.
            textBox.SelectionStart = 0;

            // Once cleared, the flag stays false until a new TextBox is assigned through the
            // property.
            ersterZugriffAufTB = false;

        }

        /// <summary>
        ///  Cursor-taste "ende" gedrückt
        /// </summary>
        private void buEnde_Click(object sender, EventArgs e)
        {
            int CursorPos = textBox.SelectionStart;
            textBox.Focus();
            textBox.SelectionLength = 0;
            // The caret goes after the last character. SelectionLength is set to 0 first so that
            // no selection remains.
            textBox.SelectionStart = textBox.Text.Length;

            // Clearing the flag here also ends first-access mode for the letter and arrow
            // handlers, because each of them calls this method while the flag is set.
            ersterZugriffAufTB = false;

        }

        /// <summary>
        /// Cursor-taste "links" gedrückt
        /// </summary>
        private void buLinks_Click(object sender, EventArgs e)
        {

            // Every handler here uses textBox without a null check, so a TextBox must have been
            // assigned before any key is pressed.
            if (ersterZugriffAufTB == true)
            {
                // buEnde_Click ignores sender and e, so passing the Links button through does no
                // harm. Example: after "ABC" is handed over, Links first moves the caret to 3,
                // then to 2.
                buEnde_Click(sender, e);
            }

            // Read after the possible jump to the end, so on first access this is the text length.
            int CursorPos = textBox.SelectionStart;
            textBox.Focus();
            textBox.SelectionLength = 0;
            // Math.Max clamps at 0, so Links at the start leaves the caret where it is.
            textBox.SelectionStart = System.Math.Max(CursorPos - 1, 0);

        }

        /// <summary>
        /// Cursor-taste "rechts" gedrückt
        /// </summary>
        private void buRechts_Click(object sender, EventArgs e)
        {

             if (ersterZugriffAufTB == true)
            {
                // Right after a handover the jump already puts the caret at the end, so this first
                // Rechts leaves it there. Example: "ABC" gives caret 3, and Min(4, 3) keeps it at
                // 3.
                buEnde_Click(sender, e);
            }

            int CursorPos = textBox.SelectionStart;
            textBox.Focus();
            textBox.SelectionLength = 0;
            // Math.Min clamps to the text length, so Rechts at the end leaves the caret where it
            // is.
            textBox.SelectionStart = System.Math.Min(CursorPos + 1, textBox.Text.Length);

        }

        /// <summary>
        /// einen Bildschirmbuttons zur Texteingabe gedrückt
        /// </summary>
        private void bu_Click(object sender, EventArgs e)
        {
            char WertEingabe = ' ';
            try
            {
                // The designer sets every Wert to null. A key still left with null or empty Wert,
                // or a sender that is not a WertButton, ends up in the catch and inserts nothing.
                WertEingabe = ((WertButton)sender).Wert[0];
            }
            catch
            {
                // keine Eingabe, wir kehren zurück
                return;
            }

            // Only the first key after creation or handover does this. It moves the caret to the
            // end and clears the flag.
            if (ersterZugriffAufTB == true)
            {
                // This runs before SelectionStart and SelectionLength are read below, so on first
                // access they are the text length and 0, and the character is appended.
                buEnde_Click(sender, e);
            }


            // Text is rebuilt from the part before the caret and the part after the selection. Any
            // selected text is therefore dropped by every key.
            int Selektionslaenge = textBox.SelectionLength;
            // SelectionStart never exceeds Text.Length, so the Substring for Anfang stays in
            // range. At caret 0 it gives an empty Anfang.
            int CursorPos = textBox.SelectionStart;
            string Anfang = (textBox.Text).Substring(0, CursorPos);
            // Ende stays empty when the selection reaches the end of the text or the caret is
            // already there.
            string Ende = "";
            // Example: Text "ABCDE", caret 1, selection 2 gives Anfang "A" and Ende "DE". Typing X
            // gives "AXDE" with the caret at 2.
            if (Selektionslaenge + CursorPos < textBox.Text.Length)
            {
                // The length argument is the rest of the text after the selection. For "ABCDE"
                // with caret 1 and selection 2, the start is 3 and the length is 2.
                Ende = (textBox.Text).Substring(Selektionslaenge + CursorPos, textBox.Text.Length - (Selektionslaenge + CursorPos));
            }

            // prüfen, ob Backspace
            if (WertEingabe == Convert.ToChar(8))
            {
                // Example: Anfang "AB" becomes "A" + Ende. An Anfang of one or no character leaves
                // just Ende, so backspace at position 0 removes nothing before the caret.
                if (Anfang.Length < 2)
                    textBox.Text = Ende;
                else
                    textBox.Text = Anfang.Substring(0, Anfang.Length - 1) + Ende;
                // Cursor soll vor das soeben gelöschte Zeichen zurückspringen.
                textBox.Focus();
                // Math.Max keeps the caret at 0 when backspace is pressed at the very start.
                textBox.SelectionStart = System.Math.Max(CursorPos - 1, 0);
                // With a selection, backspace drops both the selected text and the character
                // before it. Example: "ABCDE" with caret 1 and selection 2 becomes "DE" with the
                // caret at 0.
                textBox.SelectionLength = 0;
            }
            else
            {
                // kein Backspace
                textBox.Text = Anfang + WertEingabe + Ende;
                // The caret is set only after Text is assigned, because assigning Text moves it.
                // It lands right after the inserted character.
                textBox.Focus();
                // On first access CursorPos is the old length. Example: "AB" handed over, then C
                // typed: the caret jumps to 2, Text becomes "ABC" and the caret goes to 3.
                textBox.SelectionStart = CursorPos + 1;
                // Set after SelectionStart so that no selection is left when the next key arrives,
                // since bu_Click would otherwise drop selected text.
                textBox.SelectionLength = 0;
            }


        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true, as in the standard Dispose
            // pattern. The handed-over TextBox is not disposed by this method.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs in both cases, so the base control and its child buttons are released after
            // components.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buPos1 = new FenvitoButton();
            this.buEnde = new FenvitoButton();
            this.buLinks = new FenvitoButton();
            this.buRechts = new FenvitoButton();
            this.wertButton46 = new Terminal.Steuerelemente.WertButton();
            this.wertButton45 = new Terminal.Steuerelemente.WertButton();
            this.wertButton44 = new Terminal.Steuerelemente.WertButton();
            this.wertButton43 = new Terminal.Steuerelemente.WertButton();
            this.wertButton42 = new Terminal.Steuerelemente.WertButton();
            this.wertButton41 = new Terminal.Steuerelemente.WertButton();
            this.wertButton40 = new Terminal.Steuerelemente.WertButton();
            this.wertButton39 = new Terminal.Steuerelemente.WertButton();
            this.wertButton38 = new Terminal.Steuerelemente.WertButton();
            this.wertButton37 = new Terminal.Steuerelemente.WertButton();
            this.wertButton36 = new Terminal.Steuerelemente.WertButton();
            this.wertButton35 = new Terminal.Steuerelemente.WertButton();
            this.wertButton34 = new Terminal.Steuerelemente.WertButton();
            this.wertButton33 = new Terminal.Steuerelemente.WertButton();
            this.wertButton32 = new Terminal.Steuerelemente.WertButton();
            this.wertButton31 = new Terminal.Steuerelemente.WertButton();
            this.wertButton30 = new Terminal.Steuerelemente.WertButton();
            this.wertButton29 = new Terminal.Steuerelemente.WertButton();
            this.wertButton28 = new Terminal.Steuerelemente.WertButton();
            this.wertButton27 = new Terminal.Steuerelemente.WertButton();
            this.wertButton26 = new Terminal.Steuerelemente.WertButton();
            this.wertButton25 = new Terminal.Steuerelemente.WertButton();
            this.wertButton24 = new Terminal.Steuerelemente.WertButton();
            this.wertButton23 = new Terminal.Steuerelemente.WertButton();
            this.wertButton22 = new Terminal.Steuerelemente.WertButton();
            this.wertButton21 = new Terminal.Steuerelemente.WertButton();
            this.wertButton20 = new Terminal.Steuerelemente.WertButton();
            this.wertButton19 = new Terminal.Steuerelemente.WertButton();
            this.wertButton18 = new Terminal.Steuerelemente.WertButton();
            this.wertButton17 = new Terminal.Steuerelemente.WertButton();
            this.wertButton16 = new Terminal.Steuerelemente.WertButton();
            this.wertButton15 = new Terminal.Steuerelemente.WertButton();
            this.wertButton14 = new Terminal.Steuerelemente.WertButton();
            this.wertButton13 = new Terminal.Steuerelemente.WertButton();
            this.wertButton12 = new Terminal.Steuerelemente.WertButton();
            this.wertButton11 = new Terminal.Steuerelemente.WertButton();
            this.wertButton6 = new Terminal.Steuerelemente.WertButton();
            this.wertButton7 = new Terminal.Steuerelemente.WertButton();
            this.wertButton8 = new Terminal.Steuerelemente.WertButton();
            this.wertButton9 = new Terminal.Steuerelemente.WertButton();
            this.wertButton10 = new Terminal.Steuerelemente.WertButton();
            this.wertButton4 = new Terminal.Steuerelemente.WertButton();
            this.wertButton5 = new Terminal.Steuerelemente.WertButton();
            this.wertButton3 = new Terminal.Steuerelemente.WertButton();
            this.wertButton2 = new Terminal.Steuerelemente.WertButton();
            this.wertButton1 = new Terminal.Steuerelemente.WertButton();
            this.SuspendLayout();
            // 
            // buPos1
            // 
            this.buPos1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buPos1.Location = new System.Drawing.Point(872, 64);
            this.buPos1.Name = "buPos1";
            this.buPos1.Size = new System.Drawing.Size(60, 60);
            this.buPos1.TabIndex = 47;
            this.buPos1.Text = "Pos1";
            this.buPos1.UseVisualStyleBackColor = true;
            this.buPos1.Click += new System.EventHandler(this.buPos1_Click);
            // 
            // buEnde
            // 
            this.buEnde.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buEnde.Location = new System.Drawing.Point(872, 128);
            this.buEnde.Name = "buEnde";
            this.buEnde.Size = new System.Drawing.Size(60, 60);
            this.buEnde.TabIndex = 48;
            this.buEnde.Text = "Ende";
            this.buEnde.UseVisualStyleBackColor = true;
            this.buEnde.Click += new System.EventHandler(this.buEnde_Click);
            // 
            // buLinks
            // 
            this.buLinks.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buLinks.Location = new System.Drawing.Point(808, 192);
            this.buLinks.Name = "buLinks";
            this.buLinks.Size = new System.Drawing.Size(60, 60);
            this.buLinks.TabIndex = 49;
            this.buLinks.Text = "<<";
            this.buLinks.UseVisualStyleBackColor = true;
            this.buLinks.Click += new System.EventHandler(this.buLinks_Click);
            // 
            // buRechts
            // 
            this.buRechts.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buRechts.Location = new System.Drawing.Point(872, 192);
            this.buRechts.Name = "buRechts";
            this.buRechts.Size = new System.Drawing.Size(60, 60);
            this.buRechts.TabIndex = 50;
            this.buRechts.Text = ">>";
            this.buRechts.UseVisualStyleBackColor = true;
            this.buRechts.Click += new System.EventHandler(this.buRechts_Click);
            // 
            // wertButton46
            // 
            this.wertButton46.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton46.Location = new System.Drawing.Point(552, 192);
            this.wertButton46.Name = "wertButton46";
            this.wertButton46.Size = new System.Drawing.Size(252, 60);
            this.wertButton46.TabIndex = 46;
            this.wertButton46.UseVisualStyleBackColor = true;
            this.wertButton46.Wert = null;
            // 
            // wertButton45
            // 
            this.wertButton45.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton45.Location = new System.Drawing.Point(488, 192);
            this.wertButton45.Name = "wertButton45";
            this.wertButton45.Size = new System.Drawing.Size(60, 60);
            this.wertButton45.TabIndex = 45;
            this.wertButton45.UseVisualStyleBackColor = true;
            this.wertButton45.Wert = null;
            // 
            // wertButton44
            // 
            this.wertButton44.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton44.Location = new System.Drawing.Point(424, 192);
            this.wertButton44.Name = "wertButton44";
            this.wertButton44.Size = new System.Drawing.Size(60, 60);
            this.wertButton44.TabIndex = 44;
            this.wertButton44.UseVisualStyleBackColor = true;
            this.wertButton44.Wert = null;
            // 
            // wertButton43
            // 
            this.wertButton43.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton43.Location = new System.Drawing.Point(360, 192);
            this.wertButton43.Name = "wertButton43";
            this.wertButton43.Size = new System.Drawing.Size(60, 60);
            this.wertButton43.TabIndex = 43;
            this.wertButton43.UseVisualStyleBackColor = true;
            this.wertButton43.Wert = null;
            // 
            // wertButton42
            // 
            this.wertButton42.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton42.Location = new System.Drawing.Point(296, 192);
            this.wertButton42.Name = "wertButton42";
            this.wertButton42.Size = new System.Drawing.Size(60, 60);
            this.wertButton42.TabIndex = 42;
            this.wertButton42.UseVisualStyleBackColor = true;
            this.wertButton42.Wert = null;
            // 
            // wertButton41
            // 
            this.wertButton41.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton41.Location = new System.Drawing.Point(232, 192);
            this.wertButton41.Name = "wertButton41";
            this.wertButton41.Size = new System.Drawing.Size(60, 60);
            this.wertButton41.TabIndex = 41;
            this.wertButton41.UseVisualStyleBackColor = true;
            this.wertButton41.Wert = null;
            // 
            // wertButton40
            // 
            this.wertButton40.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton40.Location = new System.Drawing.Point(168, 192);
            this.wertButton40.Name = "wertButton40";
            this.wertButton40.Size = new System.Drawing.Size(60, 60);
            this.wertButton40.TabIndex = 40;
            this.wertButton40.UseVisualStyleBackColor = true;
            this.wertButton40.Wert = null;
            // 
            // wertButton39
            // 
            this.wertButton39.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton39.Location = new System.Drawing.Point(104, 192);
            this.wertButton39.Name = "wertButton39";
            this.wertButton39.Size = new System.Drawing.Size(60, 60);
            this.wertButton39.TabIndex = 39;
            this.wertButton39.UseVisualStyleBackColor = true;
            this.wertButton39.Wert = null;
            // 
            // wertButton38
            // 
            this.wertButton38.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton38.Location = new System.Drawing.Point(776, 128);
            this.wertButton38.Name = "wertButton38";
            this.wertButton38.Size = new System.Drawing.Size(60, 60);
            this.wertButton38.TabIndex = 38;
            this.wertButton38.UseVisualStyleBackColor = true;
            this.wertButton38.Wert = null;
            // 
            // wertButton37
            // 
            this.wertButton37.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton37.Location = new System.Drawing.Point(712, 128);
            this.wertButton37.Name = "wertButton37";
            this.wertButton37.Size = new System.Drawing.Size(60, 60);
            this.wertButton37.TabIndex = 37;
            this.wertButton37.UseVisualStyleBackColor = true;
            this.wertButton37.Wert = null;
            // 
            // wertButton36
            // 
            this.wertButton36.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton36.Location = new System.Drawing.Point(648, 128);
            this.wertButton36.Name = "wertButton36";
            this.wertButton36.Size = new System.Drawing.Size(60, 60);
            this.wertButton36.TabIndex = 36;
            this.wertButton36.UseVisualStyleBackColor = true;
            this.wertButton36.Wert = null;
            // 
            // wertButton35
            // 
            this.wertButton35.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton35.Location = new System.Drawing.Point(584, 128);
            this.wertButton35.Name = "wertButton35";
            this.wertButton35.Size = new System.Drawing.Size(60, 60);
            this.wertButton35.TabIndex = 35;
            this.wertButton35.UseVisualStyleBackColor = true;
            this.wertButton35.Wert = null;
            // 
            // wertButton34
            // 
            this.wertButton34.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton34.Location = new System.Drawing.Point(520, 128);
            this.wertButton34.Name = "wertButton34";
            this.wertButton34.Size = new System.Drawing.Size(60, 60);
            this.wertButton34.TabIndex = 34;
            this.wertButton34.UseVisualStyleBackColor = true;
            this.wertButton34.Wert = null;
            // 
            // wertButton33
            // 
            this.wertButton33.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton33.Location = new System.Drawing.Point(456, 128);
            this.wertButton33.Name = "wertButton33";
            this.wertButton33.Size = new System.Drawing.Size(60, 60);
            this.wertButton33.TabIndex = 33;
            this.wertButton33.UseVisualStyleBackColor = true;
            this.wertButton33.Wert = null;
            // 
            // wertButton32
            // 
            this.wertButton32.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton32.Location = new System.Drawing.Point(392, 128);
            this.wertButton32.Name = "wertButton32";
            this.wertButton32.Size = new System.Drawing.Size(60, 60);
            this.wertButton32.TabIndex = 32;
            this.wertButton32.UseVisualStyleBackColor = true;
            this.wertButton32.Wert = null;
            // 
            // wertButton31
            // 
            this.wertButton31.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton31.Location = new System.Drawing.Point(328, 128);
            this.wertButton31.Name = "wertButton31";
            this.wertButton31.Size = new System.Drawing.Size(60, 60);
            this.wertButton31.TabIndex = 31;
            this.wertButton31.UseVisualStyleBackColor = true;
            this.wertButton31.Wert = null;
            // 
            // wertButton30
            // 
            this.wertButton30.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton30.Location = new System.Drawing.Point(264, 128);
            this.wertButton30.Name = "wertButton30";
            this.wertButton30.Size = new System.Drawing.Size(60, 60);
            this.wertButton30.TabIndex = 30;
            this.wertButton30.UseVisualStyleBackColor = true;
            this.wertButton30.Wert = null;
            // 
            // wertButton29
            // 
            this.wertButton29.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton29.Location = new System.Drawing.Point(200, 128);
            this.wertButton29.Name = "wertButton29";
            this.wertButton29.Size = new System.Drawing.Size(60, 60);
            this.wertButton29.TabIndex = 29;
            this.wertButton29.UseVisualStyleBackColor = true;
            this.wertButton29.Wert = null;
            // 
            // wertButton28
            // 
            this.wertButton28.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton28.Location = new System.Drawing.Point(136, 128);
            this.wertButton28.Name = "wertButton28";
            this.wertButton28.Size = new System.Drawing.Size(60, 60);
            this.wertButton28.TabIndex = 28;
            this.wertButton28.UseVisualStyleBackColor = true;
            this.wertButton28.Wert = null;
            // 
            // wertButton27
            // 
            this.wertButton27.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton27.Location = new System.Drawing.Point(72, 128);
            this.wertButton27.Name = "wertButton27";
            this.wertButton27.Size = new System.Drawing.Size(60, 60);
            this.wertButton27.TabIndex = 27;
            this.wertButton27.UseVisualStyleBackColor = true;
            this.wertButton27.Wert = null;
            // 
            // wertButton26
            // 
            this.wertButton26.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton26.Location = new System.Drawing.Point(808, 64);
            this.wertButton26.Name = "wertButton26";
            this.wertButton26.Size = new System.Drawing.Size(60, 60);
            this.wertButton26.TabIndex = 26;
            this.wertButton26.UseVisualStyleBackColor = true;
            this.wertButton26.Wert = null;
            // 
            // wertButton25
            // 
            this.wertButton25.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton25.Location = new System.Drawing.Point(744, 64);
            this.wertButton25.Name = "wertButton25";
            this.wertButton25.Size = new System.Drawing.Size(60, 60);
            this.wertButton25.TabIndex = 25;
            this.wertButton25.UseVisualStyleBackColor = true;
            this.wertButton25.Wert = null;
            // 
            // wertButton24
            // 
            this.wertButton24.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton24.Location = new System.Drawing.Point(680, 64);
            this.wertButton24.Name = "wertButton24";
            this.wertButton24.Size = new System.Drawing.Size(60, 60);
            this.wertButton24.TabIndex = 24;
            this.wertButton24.UseVisualStyleBackColor = true;
            this.wertButton24.Wert = null;
            // 
            // wertButton23
            // 
            this.wertButton23.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton23.Location = new System.Drawing.Point(616, 64);
            this.wertButton23.Name = "wertButton23";
            this.wertButton23.Size = new System.Drawing.Size(60, 60);
            this.wertButton23.TabIndex = 23;
            this.wertButton23.UseVisualStyleBackColor = true;
            this.wertButton23.Wert = null;
            // 
            // wertButton22
            // 
            this.wertButton22.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton22.Location = new System.Drawing.Point(552, 64);
            this.wertButton22.Name = "wertButton22";
            this.wertButton22.Size = new System.Drawing.Size(60, 60);
            this.wertButton22.TabIndex = 22;
            this.wertButton22.UseVisualStyleBackColor = true;
            this.wertButton22.Wert = null;
            // 
            // wertButton21
            // 
            this.wertButton21.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton21.Location = new System.Drawing.Point(488, 64);
            this.wertButton21.Name = "wertButton21";
            this.wertButton21.Size = new System.Drawing.Size(60, 60);
            this.wertButton21.TabIndex = 21;
            this.wertButton21.UseVisualStyleBackColor = true;
            this.wertButton21.Wert = null;
            // 
            // wertButton20
            // 
            this.wertButton20.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton20.Location = new System.Drawing.Point(424, 64);
            this.wertButton20.Name = "wertButton20";
            this.wertButton20.Size = new System.Drawing.Size(60, 60);
            this.wertButton20.TabIndex = 20;
            this.wertButton20.UseVisualStyleBackColor = true;
            this.wertButton20.Wert = null;
            // 
            // wertButton19
            // 
            this.wertButton19.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton19.Location = new System.Drawing.Point(360, 64);
            this.wertButton19.Name = "wertButton19";
            this.wertButton19.Size = new System.Drawing.Size(60, 60);
            this.wertButton19.TabIndex = 19;
            this.wertButton19.UseVisualStyleBackColor = true;
            this.wertButton19.Wert = null;
            // 
            // wertButton18
            // 
            this.wertButton18.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton18.Location = new System.Drawing.Point(296, 64);
            this.wertButton18.Name = "wertButton18";
            this.wertButton18.Size = new System.Drawing.Size(60, 60);
            this.wertButton18.TabIndex = 18;
            this.wertButton18.UseVisualStyleBackColor = true;
            this.wertButton18.Wert = null;
            // 
            // wertButton17
            // 
            this.wertButton17.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton17.Location = new System.Drawing.Point(232, 64);
            this.wertButton17.Name = "wertButton17";
            this.wertButton17.Size = new System.Drawing.Size(60, 60);
            this.wertButton17.TabIndex = 17;
            this.wertButton17.UseVisualStyleBackColor = true;
            this.wertButton17.Wert = null;
            // 
            // wertButton16
            // 
            this.wertButton16.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton16.Location = new System.Drawing.Point(168, 64);
            this.wertButton16.Name = "wertButton16";
            this.wertButton16.Size = new System.Drawing.Size(60, 60);
            this.wertButton16.TabIndex = 16;
            this.wertButton16.UseVisualStyleBackColor = true;
            this.wertButton16.Wert = null;
            // 
            // wertButton15
            // 
            this.wertButton15.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton15.Location = new System.Drawing.Point(104, 64);
            this.wertButton15.Name = "wertButton15";
            this.wertButton15.Size = new System.Drawing.Size(60, 60);
            this.wertButton15.TabIndex = 15;
            this.wertButton15.UseVisualStyleBackColor = true;
            this.wertButton15.Wert = null;
            // 
            // wertButton14
            // 
            this.wertButton14.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton14.Location = new System.Drawing.Point(40, 64);
            this.wertButton14.Name = "wertButton14";
            this.wertButton14.Size = new System.Drawing.Size(60, 60);
            this.wertButton14.TabIndex = 14;
            this.wertButton14.UseVisualStyleBackColor = true;
            this.wertButton14.Wert = null;
            // 
            // wertButton13
            // 
            this.wertButton13.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton13.Location = new System.Drawing.Point(776, 0);
            this.wertButton13.Name = "wertButton13";
            this.wertButton13.Size = new System.Drawing.Size(156, 60);
            this.wertButton13.TabIndex = 13;
            this.wertButton13.UseVisualStyleBackColor = true;
            this.wertButton13.Wert = null;
            // 
            // wertButton12
            // 
            this.wertButton12.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton12.Location = new System.Drawing.Point(712, 0);
            this.wertButton12.Name = "wertButton12";
            this.wertButton12.Size = new System.Drawing.Size(60, 60);
            this.wertButton12.TabIndex = 12;
            this.wertButton12.UseVisualStyleBackColor = true;
            this.wertButton12.Wert = null;
            // 
            // wertButton11
            // 
            this.wertButton11.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton11.Location = new System.Drawing.Point(648, 0);
            this.wertButton11.Name = "wertButton11";
            this.wertButton11.Size = new System.Drawing.Size(60, 60);
            this.wertButton11.TabIndex = 11;
            this.wertButton11.UseVisualStyleBackColor = true;
            this.wertButton11.Wert = null;
            // 
            // wertButton6
            // 
            this.wertButton6.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton6.Location = new System.Drawing.Point(328, 0);
            this.wertButton6.Name = "wertButton6";
            this.wertButton6.Size = new System.Drawing.Size(60, 60);
            this.wertButton6.TabIndex = 10;
            this.wertButton6.UseVisualStyleBackColor = true;
            this.wertButton6.Wert = null;
            // 
            // wertButton7
            // 
            this.wertButton7.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton7.Location = new System.Drawing.Point(392, 0);
            this.wertButton7.Name = "wertButton7";
            this.wertButton7.Size = new System.Drawing.Size(60, 60);
            this.wertButton7.TabIndex = 9;
            this.wertButton7.UseVisualStyleBackColor = true;
            this.wertButton7.Wert = null;
            // 
            // wertButton8
            // 
            this.wertButton8.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton8.Location = new System.Drawing.Point(456, 0);
            this.wertButton8.Name = "wertButton8";
            this.wertButton8.Size = new System.Drawing.Size(60, 60);
            this.wertButton8.TabIndex = 8;
            this.wertButton8.UseVisualStyleBackColor = true;
            this.wertButton8.Wert = null;
            // 
            // wertButton9
            // 
            this.wertButton9.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton9.Location = new System.Drawing.Point(520, 0);
            this.wertButton9.Name = "wertButton9";
            this.wertButton9.Size = new System.Drawing.Size(60, 60);
            this.wertButton9.TabIndex = 7;
            this.wertButton9.UseVisualStyleBackColor = true;
            this.wertButton9.Wert = null;
            // 
            // wertButton10
            // 
            this.wertButton10.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton10.Location = new System.Drawing.Point(584, 0);
            this.wertButton10.Name = "wertButton10";
            this.wertButton10.Size = new System.Drawing.Size(60, 60);
            this.wertButton10.TabIndex = 6;
            this.wertButton10.UseVisualStyleBackColor = true;
            this.wertButton10.Wert = null;
            // 
            // wertButton4
            // 
            this.wertButton4.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton4.Location = new System.Drawing.Point(200, 0);
            this.wertButton4.Name = "wertButton4";
            this.wertButton4.Size = new System.Drawing.Size(60, 60);
            this.wertButton4.TabIndex = 5;
            this.wertButton4.UseVisualStyleBackColor = true;
            this.wertButton4.Wert = null;
            // 
            // wertButton5
            // 
            this.wertButton5.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton5.Location = new System.Drawing.Point(264, 0);
            this.wertButton5.Name = "wertButton5";
            this.wertButton5.Size = new System.Drawing.Size(60, 60);
            this.wertButton5.TabIndex = 4;
            this.wertButton5.UseVisualStyleBackColor = true;
            this.wertButton5.Wert = null;
            // 
            // wertButton3
            // 
            this.wertButton3.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton3.Location = new System.Drawing.Point(136, 0);
            this.wertButton3.Name = "wertButton3";
            this.wertButton3.Size = new System.Drawing.Size(60, 60);
            this.wertButton3.TabIndex = 3;
            this.wertButton3.UseVisualStyleBackColor = true;
            this.wertButton3.Wert = null;
            // 
            // wertButton2
            // 
            this.wertButton2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton2.Location = new System.Drawing.Point(72, 0);
            this.wertButton2.Name = "wertButton2";
            this.wertButton2.Size = new System.Drawing.Size(60, 60);
            this.wertButton2.TabIndex = 2;
            this.wertButton2.UseVisualStyleBackColor = true;
            this.wertButton2.Wert = null;
            // 
            // wertButton1
            // 
            this.wertButton1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.wertButton1.Location = new System.Drawing.Point(8, 0);
            this.wertButton1.Name = "wertButton1";
            this.wertButton1.Size = new System.Drawing.Size(60, 60);
            this.wertButton1.TabIndex = 1;
            this.wertButton1.UseVisualStyleBackColor = true;
            this.wertButton1.Wert = null;
            // 
            // TastaturPanel
            // 
            this.Controls.Add(this.buRechts);
            this.Controls.Add(this.buLinks);
            this.Controls.Add(this.buEnde);
            this.Controls.Add(this.buPos1);
            this.Controls.Add(this.wertButton46);
            this.Controls.Add(this.wertButton45);
            this.Controls.Add(this.wertButton44);
            this.Controls.Add(this.wertButton43);
            this.Controls.Add(this.wertButton42);
            this.Controls.Add(this.wertButton41);
            this.Controls.Add(this.wertButton40);
            this.Controls.Add(this.wertButton39);
            this.Controls.Add(this.wertButton38);
            this.Controls.Add(this.wertButton37);
            this.Controls.Add(this.wertButton36);
            this.Controls.Add(this.wertButton35);
            this.Controls.Add(this.wertButton34);
            this.Controls.Add(this.wertButton33);
            this.Controls.Add(this.wertButton32);
            this.Controls.Add(this.wertButton31);
            this.Controls.Add(this.wertButton30);
            this.Controls.Add(this.wertButton29);
            this.Controls.Add(this.wertButton28);
            this.Controls.Add(this.wertButton27);
            this.Controls.Add(this.wertButton26);
            this.Controls.Add(this.wertButton25);
            this.Controls.Add(this.wertButton24);
            this.Controls.Add(this.wertButton23);
            this.Controls.Add(this.wertButton22);
            this.Controls.Add(this.wertButton21);
            this.Controls.Add(this.wertButton20);
            this.Controls.Add(this.wertButton19);
            this.Controls.Add(this.wertButton18);
            this.Controls.Add(this.wertButton17);
            this.Controls.Add(this.wertButton16);
            this.Controls.Add(this.wertButton15);
            this.Controls.Add(this.wertButton14);
            this.Controls.Add(this.wertButton13);
            this.Controls.Add(this.wertButton12);
            this.Controls.Add(this.wertButton11);
            this.Controls.Add(this.wertButton6);
            this.Controls.Add(this.wertButton7);
            this.Controls.Add(this.wertButton8);
            this.Controls.Add(this.wertButton9);
            this.Controls.Add(this.wertButton10);
            this.Controls.Add(this.wertButton4);
            this.Controls.Add(this.wertButton5);
            this.Controls.Add(this.wertButton3);
            this.Controls.Add(this.wertButton2);
            this.Controls.Add(this.wertButton1);
            this.Name = "TastaturPanel";
            this.Size = new System.Drawing.Size(936, 254);
            this.ResumeLayout(false);

        }
		#endregion


    }
}
