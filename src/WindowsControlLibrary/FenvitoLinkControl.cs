/*
 * User control that pairs a link label with an external FenvitoTextBox assigned through TextBox;
 * Text and Protected delegate to that box and read as empty or unprotected while none is set. A
 * click on the label or the configured execute key reads the box: text with '@' opens an e-mail
 * child window prefilled from values set beforehand through the write-only properties, other
 * non-empty text goes to Toolkit.ExecuteLink. The configured next and previous keys move between
 * fields via Toolkit.
 */
using System;
using System.Windows.Forms;

using System.Drawing;


using Benutzerverwaltung;

using Fenvito.Mailing;

namespace WindowsControlLibrary
{
    /// <summary>
    /// Link-Beschriftung zu einer FenvitoTextBox (E-Mail oder Link).
    /// </summary>
    public class FenvitoLinkControl : System.Windows.Forms.UserControl, IProtectableControl, Interface.IFenvitoLinkControl
    {
        private FenvitoLinkLabel linkLabel;
        private FenvitoTextBox textBox2;
        IDatensatz datensatz;
        TeilnehmerTyp teilnehmerTyp;
        private int anspID;
        private string vollname;

        public FenvitoLinkControl() 
        {
            InitializeComponent();
            vollname = "";
            // InitializeComponent sets TabStop to true; turning it off keeps tabbing from stopping
            // on the label.
            this.linkLabel.TabStop = false;
        }

        public bool Protected
        {
            get { return textBox2 != null && textBox2.Protected; }
            // A box with ProtectedSperre set keeps its protection state, and the setter then does
            // nothing.
            set { if (textBox2 != null && !textBox2.ProtectedSperre) textBox2.Protected = value; }
        }
        public IDatensatz Datensatz
        {
            set { datensatz = value; }
        }
        public TeilnehmerTyp TeilnehmerTyp
        {
            set
            {
                teilnehmerTyp = value;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string Vollname
        {
            get { return vollname; }
            set { vollname = value; }
        }
        public int AnspID
        {
            set { this.anspID = value; }
        }

        private void InitializeComponent()
        {
            this.linkLabel = new FenvitoLinkLabel();
            this.SuspendLayout();
            // 
            // linkLabel1
            // 
            this.linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left)));
            this.linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel.Location = new System.Drawing.Point(0, 0);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(48, 20);
            this.linkLabel.TabIndex = 0;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "E-Mail";
            this.linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // FenvitoLinkControl
            // 
            this.Controls.Add(this.linkLabel);
            this.Name = "FenvitoLinkControl";
            this.Size = new System.Drawing.Size(48, 20);
            this.ResumeLayout(false);

        }
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get { return textBox2 != null ? textBox2.Text : ""; }
            set { if (textBox2 != null) textBox2.Text = value; }
        }
        public string LabelText
        {
            get { return linkLabel.Text; }
            set { linkLabel.Text = value; }
        }
        public FenvitoTextBox TextBox
        {
            get { return textBox2; }
            set
            {
                // The box is taken only while User.Current is not null; otherwise the assignment
                // is ignored and Text stays empty.
                if (User.Current != null)
                    this.textBox2 = value;
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter (e);
            if (textBox2 != null) textBox2.Focus();
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ExecuteLink)
                || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.ExecuteEMail))
            {
                // Null event args are fine here because the handler never reads them.
                linkLabel_LinkClicked(this, null);
                return true;
            }
            if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NextField)
                || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.NextFieldAlt1))
            {
                Toolkit.Next(this);
                return true;
            }
            else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PrevField)
                || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.PrevFieldAlt1))
            {
                Toolkit.Prev(this);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        public void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (textBox2 != null)
            {
                if (textBox2.Text.Length == 0)
                    return;
                // Any '@' makes the text count as an address, e.g. 'info@host' opens the mail
                // form, while 'host/page' goes to Toolkit.ExecuteLink.
                if (textBox2.Text.IndexOf("@") != -1)
                {
                    FormularModul.EMail e2 = new FormularModul.EMail();
                    MailMessage msg = new MailMessage();
                    if (this.Vollname != null)
                        msg.EmpfängerName = Vollname;
                    msg.EmpfängerMail = textBox2.Text;
                    // Datensatz must be set before an e-mail click, since its ID fills both
                    // recipient id and participant index.
                    msg.EmpfID = datensatz.ID;
                    msg.TeilnehmerIndex = datensatz.ID;
                    e2.SetEMailHeader(msg);
                    e2.Datensatz = this.datensatz;
                    e2.TeilnehmerTyp = this.teilnehmerTyp;
                    e2.AnspID = this.anspID;

                    if (this.ParentForm as FenvitoBaseForm != null && (this.ParentForm as FenvitoBaseForm).HandBuchTyp == HandBuchTyp.LeistungsBeschreibung)
                    {   // bei Leistungsbeschreibung die Default-Value vön wAWieInrichtung.BelegeInKontakteArchivieren austauschen.
                        // Only on forms of manual type LeistungsBeschreibung: '0' maps to option 2
                        // and '2' to option 1, and null or any other value leaves the static
                        // option unchanged, which also carries over to later EMail dialogs.
                        string defaultVal = User.Current.Datenbankverbindung.gettext("SELECT BelegeInKontakteArchivieren FROM wawieinrichtung");
                        if (defaultVal != null)
                        {
                            if (defaultVal == "0")
                                FormularModul.EMail.EmailDialogKontaktOption = 2;
                            else if (defaultVal == "2")
                                FormularModul.EMail.EmailDialogKontaktOption = 1;
                        }
                    }

                    // The return keeps the address from also being passed to ExecuteLink.
                    MdiHelper.AddChild(e2);
                    return;
                }
                Toolkit.ExecuteLink(textBox2.Text);
            }
        }
    }

internal class FenvitoLinkLabel : LinkLabel
{
    public FenvitoLinkLabel()
    {
        // Not selectable, so the label cannot take keyboard focus itself.
        this.SetStyle(ControlStyles.Selectable, false);
    }
}
}
