/*
 * Modal dialog for searching and picking an account from general-ledger accounts, person accounts
 * and open items, all shown by an embedded KontoSuchPanel. Selecting a row in any of the three
 * lists records its Tag as the account number and sets the account kind that list stands for.
 * Activating a row does the same and closes the dialog with OK. The caller reads Konto afterwards,
 * which loads the account object from kontoNr and kontoArt. The OK button stays disabled until a
 * row is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace FiBuModul {
	/// <summary>
	/// Zusammenfassung für Kontoauswahldialog.
	/// </summary>
	public class KontoSuchDialog : FenvitoBaseDialog {
		private WindowsControlLibrary.DB_Connection dbConn;
		private User user;
		private string Suchtext;
		private Button buOK;
		private Button buAbbrechen;
		private IKontoInterface konto;
		/// <summary>
		/// The value -1 means no account is selected; the OK button and Konto both rely on it.
		/// </summary>
		private int kontoNr = -1;
		private bool nurPersonKonto;
		private bool nurSachKonto;
		/// <summary>
		/// Starts as the kind passed in and is overwritten by whichever list a row was last picked
		/// from.
		/// </summary>
		private KontoArt kontoArt;
		private KontoSuchPanel ucSuchPanel;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Entwurf. Wird nur für den Designer-Dialog benötigt.
		/// </summary>
		public KontoSuchDialog() {
			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="user">Der Benutzer.</param>
		/// <param name="KontoArt">Gibt die Kontoart an. Kein/Debitor/Kreditor/..</param>
		/// <param name="Suchtext">Vorbelegter Suchtext.</param>
		/// <param name="nurPersonKonto">Gibt an, ob nur Personenkonten angezeigt werden sollen.</param>
		/// <param name="nurSachKonto">Gibt an, ob nur Sachkonten angezeigt werden sollen.</param>
		public KontoSuchDialog(User user, KontoArt KontoArt, string Suchtext, bool nurPersonKonto, bool nurSachKonto) {
			// The fields must be set before InitializeComponent, which builds the search panel
			// from kontoArt, Suchtext, nurPersonKonto and nurSachKonto; set later, the panel would
			// get their defaults.
			this.user = user;
			this.Suchtext = Suchtext;
			this.NurPersonKonto = nurPersonKonto;
			this.NurSachKonto = nurSachKonto;
			this.dbConn = user.Datenbankverbindung;
			this.kontoArt = KontoArt;

			// Erforderlich für die Windows Form-Designerunterstützung
			InitializeComponent();
			this.HandBuchTyp = HandBuchTyp.FiBu_Standard;

			// The handlers are attached here rather than in InitializeComponent, so the
			// parameterless designer constructor leaves the lists unwired.
			this.ucSuchPanel.DataBase = this.dbConn;
			this.ucSuchPanel.SachKontoListView.SelectedIndexChanged += new EventHandler(this.SachKontoListView_SelectedIndexChanged);
			this.ucSuchPanel.OPListView.SelectedIndexChanged += new EventHandler(this.OPListView_SelectedIndexChanged);
			this.ucSuchPanel.KundenKontoListView.SelectedIndexChanged += new EventHandler(this.KundenkontoListView_SelectedIndexChanged);
			this.ucSuchPanel.SachKontoListView.ItemActivate += new EventHandler(this.SachKontoListView_ItemActivate);
			this.ucSuchPanel.OPListView.ItemActivate += new EventHandler(this.OPListView_ItemActivate);
			this.ucSuchPanel.KundenKontoListView.ItemActivate += new EventHandler(this.KundenkontoListView_ItemActivate);

			this.ucSuchPanel.VorauswahlSetzen(Suchtext);
			// Only one of the two account lists is made visible, chosen by the requested kind; the
			// open-item list is left as the panel sets it.
			this.ListviewAuswählen(KontoArt);
			this.buOK.Enabled = false;
			this.ucSuchPanel.SuchfeldFokussieren();
		}

		private void ListviewAuswählen(KontoArt KontoArt) {
			// Every kind other than Sachkonto, including Kein, shows the person-account list.
			if (KontoArt == KontoArt.Sachkonto) {
				this.ucSuchPanel.SachKontoListView.Visible = true;
				this.ucSuchPanel.KundenKontoListView.Visible = false;
			}
			else {
				this.ucSuchPanel.KundenKontoListView.Visible = true;
				this.ucSuchPanel.SachKontoListView.Visible = false;
			}
		}

		/// <summary>
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void UpdateButtons() {
			// A number of 0 or below disables OK, for example the -1 written when a selection is
			// cleared.
			this.buOK.Enabled = this.kontoNr > 0;
		}

		private void SachKontoListView_SelectedIndexChanged(object sender, EventArgs e) {
			if (this.ucSuchPanel.SachKontoListView.SelectedItems.Count > 0) {
				// The list item's Tag must hold the account number as a boxed int; any other value
				// makes this cast throw.
				this.kontoNr = (int)this.ucSuchPanel.SachKontoListView.SelectedItems[0].Tag;
				this.kontoArt = KontoArt.Sachkonto;
			}
			else {
				this.kontoNr = -1;
			}
			this.UpdateButtons();
		}
		private void OPListView_SelectedIndexChanged(object sender, EventArgs e) {
			if (this.ucSuchPanel.OPListView.SelectedItems.Count > 0) {
				this.kontoNr = (int)this.ucSuchPanel.OPListView.SelectedItems[0].Tag;
				// Rows from the open-item list carry the kind Kein, so Konto loads them through
				// PersonKontoLaden.
				this.kontoArt = KontoArt.Kein;
			}
			else {
				this.kontoNr = -1;
			}
			this.UpdateButtons();
		}
		private void KundenkontoListView_SelectedIndexChanged(object sender, EventArgs e) {
			if (this.ucSuchPanel.KundenKontoListView.SelectedItems.Count > 0) {
				this.kontoNr = (int)this.ucSuchPanel.KundenKontoListView.SelectedItems[0].Tag;
				// The kind is taken from the panel's current KontoArt rather than fixed.
				this.kontoArt = this.ucSuchPanel.KontoArt;
			}
			else {
				this.kontoNr = -1;
			}
			this.UpdateButtons();
		}

		private void SachKontoListView_ItemActivate(object sender, EventArgs e) {
			if (this.ucSuchPanel.SachKontoListView.SelectedItems.Count > 0) {
				this.kontoNr = (int)this.ucSuchPanel.SachKontoListView.SelectedItems[0].Tag;
				this.kontoArt = KontoArt.Sachkonto;
				// Setting DialogResult before Close lets ShowDialog return OK, just as the OK
				// button would.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void OPListView_ItemActivate(object sender, EventArgs e) {
			if (this.ucSuchPanel.OPListView.SelectedItems.Count > 0) {
				this.kontoNr = (int)this.ucSuchPanel.OPListView.SelectedItems[0].Tag;
				this.kontoArt = KontoArt.Kein;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void KundenkontoListView_ItemActivate(object sender, EventArgs e) {
			if (this.ucSuchPanel.KundenKontoListView.SelectedItems.Count > 0) {
				this.kontoNr = (int)this.ucSuchPanel.KundenKontoListView.SelectedItems[0].Tag;
				this.kontoArt = this.ucSuchPanel.KontoArt;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// The button's DialogResult is already Cancel, so the dialog returns Cancel.
		/// </summary>
		private void buAbbrechen_Click(object sender, EventArgs e) {
			this.Close();
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.ucSuchPanel = new KontoSuchPanel(this.kontoArt, this.Suchtext, this.nurPersonKonto, this.nurSachKonto);
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(509, 465);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(105, 26);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(634, 465);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(105, 26);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.Location = new System.Drawing.Point(8, 8);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Size = new System.Drawing.Size(816, 448);
			this.ucSuchPanel.TabIndex = 3;
			this.ucSuchPanel.User = null;
			// 
			// KontoSuchDialog
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(835, 505);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "KontoSuchDialog";
			this.Text = "Kontenübersicht";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gibt an, ob bei der Kontoauswahl nur Personenkonten angezeigt werden sollen.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool NurPersonKonto {
			get {
				return this.nurPersonKonto;
			}
			set {
				this.nurPersonKonto = value;
			}
		}

		/// <summary>
		/// Gibt an, ob bei der Kontoauswahl nur Sachkonten angezeigt werden sollen.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool NurSachKonto {
			get {
				return this.nurSachKonto;
			}
			set {
				this.nurSachKonto = value;
			}
		}

		/// <summary>
		/// Setz die richtige <see cref="KontoFunktion"/> um das 
		/// Buchungskonto richtig auszuwählen.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KontoFunktion Funktion {
			// This property is write-only and is passed straight through to the search panel.
			set {
				this.ucSuchPanel.Funktion = value;
			}
		}

		/// <summary>
		/// Das ausgewählte Konto.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKontoInterface Konto {
			get {
				// The account is reloaded on every read from the stored number and kind.
				if (this.kontoNr == -1) {
					this.konto = null;
				}
				else if (this.kontoArt == KontoArt.Sachkonto) {
					this.konto = SachKonto.SachKontoLaden(this.user, this.kontoNr);
				}
				else {
					this.konto = PersonKonto.PersonKontoLaden(this.user, this.kontoNr, this.kontoArt);
				}

				return this.konto;
			}
		}
	}
}
