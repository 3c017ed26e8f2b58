/*
 * A dialog for picking one position of a purchase order (Bestellung) and handing it back as
 * AusgewähltePosition. The user chooses the order in belegPicker1, and its positions appear in
 * lvPositionen. Each article position then gets a FremdleistungFlag: one point when its article
 * matches the planned article, two more when a fremdleistung row already points at it. Closing
 * with OK runs a fixed chain of checks, and any failed check cancels the close.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel ;
using System.Drawing;

using Fenvito.Globalization;
using WindowsControlLibrary;
using Benutzerverwaltung;
using BelegeModul;
using ArtikelModul;

namespace PPS.Fertigungsaufträge.Fremdleistung
{
	public class ZuordnenDialog : FenvitoDialog
	{
		/// <summary>
		/// Set only in OnClosing when the dialog closes with OK and exactly one row is selected. It
		/// keeps that value even when a later check cancels the close.
		/// </summary>
		private IPosition pos;
		#region Properties

		public IPosition AusgewähltePosition
		{	
			get { return pos; }
		}
		#endregion

		#region Privates

		private DB_Connection dbConn = User.Current.Datenbankverbindung;		// Datenbankzugriffsbehelf
		
		#endregion

		/// <summary>
		/// Re-entrancy guard for belegPicker1_AuswahlGeändert. A call that arrives while the
		/// handler is still updating the list returns at once.
		/// </summary>
		private bool belegPicker1_AuswahlGeändert_Aktiv = true;

		private System.ComponentModel.IContainer components = null;

		private BelegeModul.BelegPicker belegPicker1;
		private BelegeModul.ÜberführungsListView lvPositionen;
		private WindowsControlLibrary.FenvitoLabel laWareneingang;
		private System.Windows.Forms.GroupBox groupBox1;
		#region Private Member

		private decimal menge;
		private ArtikelModul.Artikel artikel;
		private string artikelBezeichnung;
		#endregion
		/// <summary>
		/// maxMenge becomes the target quantity that OnClosing compares against. The
		/// PassendeArtikelMarkieren call here finds CurrentBeleg still null after
		/// InitializeComponent, so it marks nothing.
		/// </summary>
		public ZuordnenDialog(decimal maxMenge, Artikel artikel, string artikelBezeichnung)
		{

			InitializeComponent();

			this.OkButton.Text = "Zuordnen";

			this.belegPicker1.BelegTyp		= BelegeModul.BelegTyp.Bestellung;

			this.menge = maxMenge;
			this.artikel = artikel;
			this.artikelBezeichnung = artikelBezeichnung;

			PassendeArtikelMarkieren();
		}
		#region Hilfsroutinen
		/// <summary>
		/// Counts fremdleistung rows whose BAPID equals the position ID. A count of 0 returns true;
		/// a count of 1 or more returns false.
		/// </summary>
		private static bool IstNochKeineFremdleistung(int id)
		{
			if(System.Convert.ToInt32(User.Current.Datenbankverbindung.gettext(
				"SELECT COUNT(*) FROM bestellungartikelpositionen bap JOIN fremdleistung f ON  f.BAPID=bap.bestellungartikelpositionenID WHERE bap.bestellungartikelpositionenID=" + id.ToString()
				)) == 0)
			{
				return true;
			} 
			else 
			{
				return false;
			}
		}
		#endregion

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.belegPicker1 = new BelegeModul.BelegPicker();
			this.lvPositionen = new BelegeModul.ÜberführungsListView();
			this.laWareneingang = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// belegPicker1
			// 
			this.belegPicker1.Beleg = null;
			this.belegPicker1.BelegTyp = default(BelegeModul.BelegTyp);
			this.belegPicker1.BezeichnungVisible = false;
			this.belegPicker1.Location = new System.Drawing.Point(89, 28);
			this.belegPicker1.Name = "belegPicker1";
			this.belegPicker1.Size = new System.Drawing.Size(117, 21);
			this.belegPicker1.TabIndex = 1002;
			this.belegPicker1.AuswahlGeändert += new System.EventHandler(this.belegPicker1_AuswahlGeändert);
			// 
			// lvPositionen
			// 
			this.lvPositionen.AllowColumnReorder = true;
			this.lvPositionen.BackColor = System.Drawing.Color.Beige;
			this.lvPositionen.CurrentBeleg = null;
			this.lvPositionen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPositionen.DruckenErmöglichen = false;
			this.lvPositionen.EnablePositionsTextBoxen = true;
			this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPositionen.FullRowSelect = true;
			this.lvPositionen.GridLines = true;
			this.lvPositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvPositionen.HideSelection = false;
			this.lvPositionen.Location = new System.Drawing.Point(0, 68);
			this.lvPositionen.Name = "lvPositionen";
			this.lvPositionen.Protected = true;
			this.lvPositionen.Size = new System.Drawing.Size(814, 460);
			this.lvPositionen.SucheErmöglichen = false;
			this.lvPositionen.TabIndex = 1003;
			this.lvPositionen.UseCompatibleStateImageBehavior = false;
			this.lvPositionen.View = System.Windows.Forms.View.Details;
			this.lvPositionen.Zielbeleg = null;
			// 
			// laWareneingang
			// 
			this.laWareneingang.AutoSize = true;
			this.laWareneingang.Location = new System.Drawing.Point(17, 30);
			this.laWareneingang.Name = "laWareneingang";
			this.laWareneingang.Size = new System.Drawing.Size(66, 15);
			this.laWareneingang.TabIndex = 1004;
			this.laWareneingang.Text = "Bestellung";
			this.laWareneingang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laWareneingang);
			this.groupBox1.Controls.Add(this.belegPicker1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(814, 68);
			this.groupBox1.TabIndex = 1006;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Belegposition dieser Fremdleistung zuordnen";
			// 
			// ZuordnenDialog
			// 
			this.ClientSize = new System.Drawing.Size(814, 568);
			this.Controls.Add(this.lvPositionen);
			this.Controls.Add(this.groupBox1);
			this.Name = "ZuordnenDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fremdleisterauswahl & Bestellung";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.lvPositionen, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Formularereignisbehandlungsroutinen
		private void belegPicker1_AuswahlGeändert(object sender, EventArgs e)
		{
			if(!this.belegPicker1_AuswahlGeändert_Aktiv) return;
			this.belegPicker1_AuswahlGeändert_Aktiv = false;
			
			// For any other Beleg type, the list keeps its old content and only a message is
			// shown.
			if(belegPicker1.BelegTyp == BelegTyp.Bestellung)
			{
				this.lvPositionen.SetAktuellerBeleg(belegPicker1.Beleg);
				// die Bestellung als Liste anzeigen
				this.lvPositionen.CurrentBeleg = belegPicker1.Beleg;
				// Marking runs between the two SetAktuellerBeleg calls, so the second call sees
				// positions that already carry their flags.
				PassendeArtikelMarkieren();
				this.lvPositionen.SetAktuellerBeleg(belegPicker1.Beleg);
			}
			else
				MessageBox.Show("Bitte eine Bestellung auswählen");	
			
			this.belegPicker1_AuswahlGeändert_Aktiv = true;
		}
		#endregion

		#region Eintragung der zugewiesenen Artikel
		/// <summary>
		/// Resulting flag values: 0 means no match, 1 means the article matches, 2 means already
		/// assigned, and 3 means both. Only article positions are touched.
		/// </summary>
		private void PassendeArtikelMarkieren()
		{
			// hier die Artikel markieren, die genau so aussehen wie der im geplanten Arbeitsgang
			// und ggf auch eine Menge grün wie in der Wareneingangauswahl taugen
			if(this.lvPositionen.CurrentBeleg != null)
			{
				for(int i = 0; i < this.lvPositionen.CurrentBeleg.Positionen.Count; i++)
				{
					IPosition p = this.lvPositionen.CurrentBeleg.Positionen[i];
					if(p is IArtikelPosition)
					{
						IArtikelPosition ap = (p as IArtikelPosition);
						// Reset first, so repeated runs, such as the one in OnClosing, recompute
						// the flag instead of adding to it.
						ap.FremdleistungFlag = 0;

						if(ZuordnenBestätigen(this.artikel, this.artikelBezeichnung, ap,false))
						{
							ap.FremdleistungFlag ++;
						}
						if(!IstNochKeineFremdleistung(ap.ID))
						{
							ap.FremdleistungFlag = ap.FremdleistungFlag + 2;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a text for the planned article and a text for the position's article, then
		/// compares the texts. With verbose false it only reports whether they match. With verbose
		/// true a mismatch asks the user, and the answer Yes counts as success.
		/// </summary>
		private bool ZuordnenBestätigen(Artikel artikelGeplant, string artikelGeplantBezeichnung, IArtikelPosition apos, bool verbose)
		{
			string wirklichkeit = "";
			string trotzdem = "";
			string artikelGeplantText = "";
			string artikelIstText = "";
			bool werteAreUngleich = false;

			if(artikelGeplant != null && artikelGeplant.BasisArtikel != null)
			{
				artikelGeplantText = " Artikel '" + artikelGeplant.Artikelnummer + " - " + artikelGeplant.Bezeichnung + "'";
			}
			else
			{
				artikelGeplantText = " Direktartikel '" + artikelGeplantBezeichnung + "'";
			}

			if(apos.Artikel != null && apos.Artikel.BasisArtikel != null)
			{
				artikelIstText = " Artikel '" + apos.Artikel.Artikelnummer + " - " + apos.Artikel.Bezeichnung + "'";
			}
			else if(apos.Lieferantenartikel == null)
			{
				artikelIstText = " Direktartikel '" + apos.Bezeichnung1 + "'";
			}
			else
			{
				artikelIstText = " Katalogartikel '" + apos.Lieferantenartikel.Bestellnummer + " - " + apos.Lieferantenartikel.Bezeichnung1 + "'";
			}

			werteAreUngleich = !artikelGeplantText.Equals(artikelIstText);

			// When both sides have a BasisArtikel, the IDs decide instead of the texts. Two texts
			// that differ only in Bezeichnung still match if the BasisArtikel IDs are equal.
			if(artikelGeplant != null && artikelGeplant.BasisArtikel != null && apos.Artikel != null && apos.Artikel.BasisArtikel != null)
			{
				wirklichkeit = " jedoch";
				trotzdem = " trotzdem";

				werteAreUngleich = !(artikelGeplant.BasisArtikel.ID == apos.Artikel.BasisArtikel.ID);
			}

			if(!verbose)
			{
				return !werteAreUngleich;
			}

			if(werteAreUngleich)
			{
				return MessageBox.Show(Sprachtools.Translate("Die Fremdleistung benötigt den" + artikelGeplantText + ".\r\nZugewiesen haben Sie" + wirklichkeit + " den" + artikelIstText + ".\r\n\r\nMöchten Sie diese Position" + trotzdem + " zuordnen?"),Sprachtools.Translate("Artikel zuordnen"),MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			}
			return true;
		}
		#endregion

		protected override void OnClosing(CancelEventArgs e)
		{
			// Flags are refreshed before validation, even when the dialog is cancelled.
			PassendeArtikelMarkieren();
            if(DialogResult==DialogResult.OK)
			{
				if(lvPositionen.SelectedIndices.Count != 1)
				{
					MessageBox.Show(Sprachtools.Translate("Bitte wählen sie eine Position aus!"),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Information);
					e.Cancel = true;
				}
				else
				{
					// The selected row index is used directly as an index into
					// CurrentBeleg.Positionen.
					pos = lvPositionen.CurrentBeleg.Positionen[this.lvPositionen.SelectedIndices[0]];
					IArtikelPosition apos = pos as IArtikelPosition;

					if(apos == null)
					{
						MessageBox.Show(Sprachtools.Translate("Bitte wählen sie eine Artikelposition aus!"),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Information);
						e.Cancel = true;
					}
					else if(!IstNochKeineFremdleistung(pos.ID))
					{
						MessageBox.Show(Sprachtools.Translate("Position wurde schon überführt bzw. einer Fremdleistung zugeordnet!"),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK,MessageBoxIcon.Information);
						e.Cancel = true;
					}
                    else if(!ZuordnenBestätigen(artikel, artikelBezeichnung, apos,true))
					{
						e.Cancel = true;
					}
					else if(apos.Menge > menge)
					{
						if(MessageBox.Show(Sprachtools.Translate("Die ausgewählte Menge ist größer als die Sollmenge der Fremdleistung!\r\nMöchten Sie diese Position trotzdem zuordnen?"), Sprachtools.Translate("Artikel zuordnen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							e.Cancel = true;
						}
					}
				}
			}
			// Called in every case, so the base class sees the e.Cancel value set above.
			base.OnClosing(e);
		}
	}
}
