/*
 * A list view that shows supplied articles (BeistellartikelObjekt), with one row per object and
 * columns for type, article number, description, quantity, outgoing storage area, valuation basis
 * and surcharge. Laden keeps the caller's ArrayList as the backing list and adds a row for each
 * entry. InitializeComponent wires the base view's add, edit and delete events to handlers that
 * open BelegeModul.BeistellDialog or ask for confirmation, and these handlers keep the rows and
 * the backing list in step. Deleted objects are collected in zuLöschendeLBS for the caller to
 * process. Each row's Tag holds its object, and UpdateBeistellArtikelItem rebuilds every cell text
 * from it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using Fenvito.Data;
using WindowsControlLibrary;
using Fenvito.Globalization;

using Benutzerverwaltung;
using ArtikelModul;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Summary description for BeistellListView.
    /// </summary>
    public class BeistellListView : WindowsControlLibrary.EditableListView
    {
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chArtikelnummer;
        private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chLagerplatz;
        /// <summary>
        /// Backing list, held by reference rather than copied, so the caller sees the objects the
        /// handlers add or remove.
        /// </summary>
        private ArrayList Beistellartikel;
        /// <summary>
        /// Stays null until the first delete creates it, and Laden clears it when it exists.
        /// </summary>
        private ArrayList zulöschendeLBS;
		private System.Windows.Forms.ColumnHeader chWert;
		/// <summary>
		/// Currency code appended to the value and surcharge cells; in design mode it stays null.
		/// </summary>
		private string wkz;
        private System.Windows.Forms.ColumnHeader chZuschlag;

        /// <summary>
        /// Beistellungsobjekte für die zugeordneten BF
        /// </summary>
        /// <remarks>Muss die Arraylist-Property vor den evtl. Löschungen mit zuLöschendeLBs holen, denn da das Löschfenster noch aktiv ist,
        /// wird ein neues ladBelege.Belegpositionen-array erstellt.
        /// </remarks>
        public ArrayList Beistellungen
        {
            get { return Beistellartikel; }
            set { Beistellartikel = value; }
        }

        /// <summary>
        /// Im Multi-Arbeitsgang-Modus sind i.d.R. die Daten der Arbeitsgänge bereits getrennt geladen worden.
        /// Die zu löschenden Beistellartikel können also aus deem ConTable-Puffer entnommen werden.
        /// Der Arrraylist wird nicht eigens geleert, da wenn der Konstruktor der ArbeitsgangBF (=ausrufendes Obj.)
        /// erneut angesprochen wird, ein neuen Array erstellt wird.
        /// </summary>
        public ArrayList zuLöschendeLBS
        {
            // Returns null if nothing has been deleted since this control was created.
            get { return zulöschendeLBS; }
        }

        public BeistellListView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The designer skips the user lookup, so the control can be shown there without
            // User.Current.
            if (!this.DesignMode)
            {
                this.wkz = User.Current.Mandant.Währung.WKZ;
            }
        }

        public void Laden(ArrayList liste)
        {
          this.Beistellartikel = liste;
				
          this.Empty ();

           // The list is cleared rather than replaced, and the null check covers a view where
           // nothing was deleted yet.
           if (zulöschendeLBS != null) {
                zulöschendeLBS.Clear ();
            }
            // SPEICHERN/ANZEIGEN
            foreach (BeistellartikelObjekt bs in liste)
            {
                this.BeistellListView_ItemEinfügen(bs);
            }
        }



		#region Designer-generierter Code

		/// <summary>
		/// Benötigte Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
			base.Dispose(disposing);
		}

        /// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chArtikelnummer = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chLagerplatz = new System.Windows.Forms.ColumnHeader();
			this.chWert = new System.Windows.Forms.ColumnHeader();
			this.chZuschlag = new System.Windows.Forms.ColumnHeader();

			this.chTyp.Text = "Typ";
			this.chTyp.Width = 100;
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width=200;
			this.chArtikelnummer.Text = "Artikelnummer";
			this.chArtikelnummer.Width=75;
			this.chMenge.Text = "Menge";
			this.chMenge.Width=75;
			this.chLagerplatz.Text = "Ausgangslager";
			this.chLagerplatz.Width = 200;
			this.chWert.Text = "Bewertungsgrundlage";
			this.chWert.Width = 160;
			this.chZuschlag.Text="Zuschlag";
			this.chZuschlag.Width = 75;
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.chTyp, this.chArtikelnummer, this.chBezeichnung, this.chMenge, this.chLagerplatz, this.chWert, this.chZuschlag});

            this.ItemLöschen += new WindowsControlLibrary.ListViewEditEventHandler(this.BeistellListView_ItemLöschen);
            this.ItemBearbeiten += new WindowsControlLibrary.ListViewEditEventHandler(this.BeistellListView_ItemBearbeiten);
            this.ItemHinzufügen += new WindowsControlLibrary.ListViewEditEventHandler(this.BeistellListView_ItemHinzufügen);
			}

		#endregion

		#region Subroutinen (Private)
        /// <summary>
        /// No list change is needed here because the object is already in the backing list; on OK
        /// only the row's cells are rebuilt from its Tag.
        /// </summary>
        private void BeistellListView_ItemBearbeiten(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
        {
            BeistellartikelObjekt bs = (BeistellartikelObjekt)e.Item.Tag;

            using (BelegeModul.BeistellDialog dialog = new BelegeModul.BeistellDialog(bs, false))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    UpdateBeistellArtikelItem(e.Item);
                }
            }


        }

        private void BeistellListView_ItemHinzufügen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
        {
            try {
                // The new object is marked IsNew and the dialog is opened with true, whereas
                // editing passes false.
                BeistellartikelObjekt bs = new BeistellartikelObjekt();
                bs.IsNew = true;

                using (BelegeModul.BeistellDialog dialog = new BelegeModul.BeistellDialog(bs, true))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // Laden may never have been called, so the backing list is created on the
                        // first add.
                        if (Beistellartikel == null)
                        {
                            Beistellartikel = new ArrayList();
                        }
                        // Hinweismeldung
                        foreach (BeistellartikelObjekt itemBS in Beistellartikel)
                        {
                            // Duplicates are matched by article ID. For example, with article 42
                            // already listed, a second 42 shows the message and adds nothing. Two
                            // unsaved articles with ID 0 also count as duplicates.
                            if (itemBS.Artikel.ID == bs.Artikel.ID)
                            {
                                MessageBox.Show(Sprachtools.Translate("Dieser Artikel exisitert bereits in der Liste."), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // schon in der Liste! keine Einfügung.
                                return;
                            }
                        }
                        // The row is added first and the object is then appended to the backing
                        // list, so both hold the same object.
                        this.BeistellListView_ItemEinfügen(bs);
                        Beistellartikel.Add(bs);

                    }
                }
            }
            catch (FenvitoIllegalOperationException ex) {
                // Only FenvitoIllegalOperationException is reported through
                // FenvitoEvents.Notification; other exceptions propagate to the caller.
                FenvitoEvents.Notification(ex);
            }
        }

        private void BeistellListView_ItemLöschen(object sender, WindowsControlLibrary.ListViewEditEventArgs e)
        {
            BeistellartikelObjekt bs = (BeistellartikelObjekt)e.Item.Tag;

            if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den Artikel {0} wirklich löschen?", bs.Artikel.Bezeichnung), Sprachtools.Translate("Achtung"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                try {
                    // aus ListView entfernen
                    this.DeleteItem(e.Item);
                    // nur aus Beistellungsarray des ausrufenden Objekts entfernen.
                    Beistellartikel.Remove(bs);
                    if (zulöschendeLBS == null)
                    {
                        zulöschendeLBS = new ArrayList();
                    }
                    // The object is removed from both the view and the backing list, and recorded
                    // here so the caller can delete it later.
                    zulöschendeLBS.Add(bs);
                    //Artikel der interne Artikelobjektpuffer wird nicht geleert, da davor 
                    //kein neue Belegposition erstellt (konvertiert) wurde.
                }
                catch (FenvitoIllegalOperationException ex)
                {
                    FenvitoEvents.Notification(ex);
                }
            }

        }

        private void BeistellListView_ItemEinfügen(BeistellartikelObjekt obj)
        {
            // Creating the item with one empty string per column makes every SubItems index exist
            // before UpdateBeistellArtikelItem writes into it by index.
            ListViewItem item = new ListViewItem(new string[this.Columns.Count]);
            item.Tag = obj;
            this.UpdateBeistellArtikelItem(item);
            this.Items.Add(item);
        }

        private void UpdateBeistellArtikelItem(ListViewItem lvi)
        {
            BeistellartikelObjekt bs = (BeistellartikelObjekt)lvi.Tag;

            // Cells are addressed by each header's Index, not by field order. AddRange puts
            // Artikelnummer at 1 and Bezeichnung at 2.
            lvi.SubItems[this.chTyp.Index].Text = bs.Artikel.BasisArtikel.ArtikelTyp.ToString();
            lvi.SubItems[this.chBezeichnung.Index].Text = bs.Bezeichnung;
            // An article with ID 0 shows "*" in place of an article number.
            lvi.SubItems[this.chArtikelnummer.Index].Text = bs.Artikel.ID == 0 ? "*" : bs.Artikel.Artikelnummer;
            lvi.SubItems[this.chLagerplatz.Index].Text = bs.Ausgangslagerplatz.LagerBereich.ToString();
            lvi.SubItems[this.chMenge.Index].Text = bs.Menge.ToString();
			// "n2" gives two decimals with group separators in the current culture; for example,
			// 1234.5 becomes "1,234.50" under en-US.
			lvi.SubItems[this.chWert.Index].Text= Sprachtools.Translate("Selbstkostenpreis")+ ": "+bs.Artikel.EP.ToString("n2") + " " + this.wkz;
            // ZuschlagEinheit 0 marks an amount in the currency, and any other value marks a
            // percentage. For example, Zuschlag 5 with unit 0 shows "5" followed by the currency
            // code, and with unit 1 it shows "5 %".
            lvi.SubItems[this.chZuschlag.Index].Text = bs.Zuschlag.ToString() + (bs.ZuschlagEinheit == 0 ? " " + this.wkz : " %");

		}

		#endregion 
	}
}
