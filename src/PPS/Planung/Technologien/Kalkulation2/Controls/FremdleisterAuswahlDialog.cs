/*
 * Lets the user choose a supplier for an outsourced operation from a list of discount entries, in
 * one of two views. The supplier view shows one row per supplier; the tier view shows, per
 * supplier, one "automatisch" row plus one row per discount tier. The constructor must run
 * InitializeComponent first, then set column types, restore both checkbox states from per-user
 * settings, attach their handlers and fill both lists. After the dialog closes, the caller reads
 * LieferantenZuordnung, FixerLieferant and PreiseEinzeln; the PreiseEinzeln checkbox switches
 * views and stores the choice per user.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using ArtikelModul.Rabatte;

namespace PPS.Planung.Technologien.Kalkulation2.Controls
{
	public class FremdleisterAuswahlDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoLabel fenvitoLabel1;
		private WindowsControlLibrary.BaseControls.FenvitoRadioListView rlvLieferanten;
		private System.Windows.Forms.ColumnHeader chLieferant;
        private WindowsControlLibrary.FenvitoLabel lFremdleistung;
        private WindowsControlLibrary.FenvitoLabel fenvitoLabel2;
		/// <summary>
		/// Supplier ID whose rows start marked; only its first match in the discount list is used.
		/// </summary>
		private int defaultLieferant;
        private WindowsControlLibrary.FenvitoCheckBox cbPreiseEinzeln;
        private WindowsControlLibrary.FenvitoCheckBox cbFesterLieferant;
		private WindowsControlLibrary.BaseControls.FenvitoRadioListView rlvRabatte;
		private System.Windows.Forms.ColumnHeader chrLieferant;
		private System.Windows.Forms.ColumnHeader chrMenge;
		private System.Windows.Forms.ColumnHeader chrLieferzeit;
		private System.Windows.Forms.ColumnHeader chrBemerkung;
		private System.Windows.Forms.ColumnHeader chrVon;
		private System.Windows.Forms.ColumnHeader chrBis;
		private System.Windows.Forms.ColumnHeader chrPreisPro;
		private System.Windows.Forms.ColumnHeader chrPreis;
		private System.Windows.Forms.ColumnHeader chrPreisVKE;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Numeric format strings built as "n" plus a digit count from settings, for prices
		/// (curnks) and for quantities and delivery times (nks).
		/// </summary>
		private string curnks;
		private string nks;
		/// <summary>
		/// Requested quantity, compared against each tier in InitLieferantenListBox to highlight
		/// tiers that do not apply.
		/// </summary>
		private decimal menge;

        public FremdleisterAuswahlDialog(ArrayList rabatte, string caption, string text, int defaultLieferantID, decimal menge)
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// Without a current user the dialog stays at its designer state: untyped columns,
			// empty lists, default caption.
			if(User.Current == null) 
				return;

			curnks ="n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS;
			nks ="n"+WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			this.menge = menge;

			//Spaltentypen definieren...
            WindowsControlLibrary.FenvitoColumnTypes[] zct = new WindowsControlLibrary.FenvitoColumnTypes[rlvRabatte.Columns.Count];
            // Column types are stored by each header's Index, so all nine rlvRabatte columns get a
            // type however the designer orders them.
            zct[this.chrLieferant.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
			zct[this.chrMenge.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimal;
			zct[this.chrPreisPro.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimal;
			zct[this.chrPreis.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimal;
			zct[this.chrPreisVKE.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimal;
            zct[this.chrLieferzeit.Index] = WindowsControlLibrary.FenvitoColumnTypes.Integer;
            zct[this.chrBis.Index] = WindowsControlLibrary.FenvitoColumnTypes.Date;
            zct[this.chrVon.Index] = WindowsControlLibrary.FenvitoColumnTypes.Date;
            zct[this.chrBemerkung.Index] = WindowsControlLibrary.FenvitoColumnTypes.Text;
			this.rlvRabatte.SetColumnTypes(zct);
			//--- Ende Spaltentyp

			this.cbPreiseEinzeln.Checked=PreiseEinzelnChecked;
			// Both checkboxes get their stored values before their CheckedChanged handlers are
			// attached, so restoring does not write the setting back.
			if(this.cbPreiseEinzeln.Checked)
			{
				this.rlvLieferanten.Visible=false;
				this.cbFesterLieferant.Text = Fenvito.Globalization.Sprachtools.Translate("Diesen Preis für den selben FL-Artikel in allen Staffeln verwenden");
			}
			else
				this.rlvRabatte.Visible=false;

            this.cbFesterLieferant.Checked = User.Current.GetBoolValue(this.GetType(), "FesterLieferant", true);
            this.cbPreiseEinzeln.CheckedChanged += new EventHandler(cbPreiseEinzeln_CheckedChanged);
            this.cbFesterLieferant.CheckedChanged += new EventHandler(cbFesterLieferant_CheckedChanged);

			this.defaultLieferant = defaultLieferantID;

			this.InitLieferantenListBox(rabatte);
			
			this.Text=caption;
			// The quantity uses "n0", so it is rounded to a whole number with group separators of
			// the current culture; the Fremdleistung getter returns this full text.
			this.Fremdleistung = text + "  Menge: " + menge.ToString("n0") + " Stück";
		}

		/// <summary>
		/// Legt fest, ob immer dieser Lieferant verwendet werden soll.
		/// </summary>
		public bool FixerLieferant
		{
			get
			{
				return this.cbFesterLieferant.Checked;
			}
		}

		/// <summary>
		/// Gibt an, ob die einzelnen Rabatt-Preise/Staffeln angezeigt werden sollen.
		/// </summary>
		public bool PreiseEinzeln
		{
			get
			{
				return this.cbPreiseEinzeln.Checked;
			}
		}

		/// <summary>
		/// In tier view returns the marked row's Tag, which is a full assignment with tier data, or
		/// an empty assignment if the Tag is null; in supplier view returns a new assignment
		/// holding only the supplier ID.
		/// </summary>
		public LieferantenZuordnung LieferantenZuordnung
		{
			get
			{
				LieferantenZuordnung lz = new LieferantenZuordnung();

				// Wenn die Rabattlisten-Ansicht an ist, so wird der zugeordnete FL aus dieser geholt.
				if(this.cbPreiseEinzeln.Checked)
				{
					if(this.rlvRabatte.GetMarkedItem().Tag == null)
						return lz;

					return (LieferantenZuordnung)this.rlvRabatte.GetMarkedItem().Tag;
				}

				// ansonsten aus der Lieferantenliste
				lz.LieferantID = ((LieferantenModul.Lieferant)this.rlvLieferanten.GetMarkedItem().Tag).ID;

				return lz;
			}
		}

		/// <summary>
		/// Gibt an, ob die Liste mit den einzelnen Staffeln angezeigt, oder nur die Lieferanten aufgelistet werden.
		/// </summary>
		public static bool PreiseEinzelnChecked
		{
			// Static so callers can read the view choice without a dialog; it uses the same user
			// setting, default false, that cbPreiseEinzeln_CheckedChanged writes.
			get { return User.Current.GetBoolValue(typeof(PPS.Planung.Technologien.Kalkulation2.Controls.FremdleisterAuswahlDialog), "PreiseEinzeln", false); }
			set { User.Current.SetBoolValue(typeof(PPS.Planung.Technologien.Kalkulation2.Controls.FremdleisterAuswahlDialog), "PreiseEinzeln", value); }
		}

		/// <summary>
		/// Inhalte der Listen für Lieferanten und Staffelpreise befüllen
		/// </summary>
		private void InitLieferantenListBox(ArrayList rabatte)
		{
			// Walks the discounts once and fills both lists in step: entries without a supplier or
			// with Auftragssperre set are skipped; a supplier's first entry also adds its
			// automatic tier row and its supplier row.
			bool exist = false;
			bool firstset = false;
			ListViewItem lviLieferant = null;

			foreach(ArtikelModul.Rabatte.Rabatt rabatt in rabatte)
			{
				exist = false;
				if(rabatt.Lieferant != null && ((GeschäftspartnerModul.Geschäftspartner) rabatt.Lieferant).Auftragssperre == false)
				{
                    foreach (ListViewItem lvi in this.rlvLieferanten.Items)
					{
						// Duplicates are found by ID in rlvLieferanten, whose row for the current
						// entry is only added at the end of the iteration, so this checks
						// suppliers from earlier entries only.
						if(((LieferantenModul.Lieferant)lvi.Tag).ID == ((GeschäftspartnerModul.Geschäftspartner)rabatt.Lieferant).ID)
						{
							exist = true;
							break;
						}
					}

					if(!exist)
					{
						lviLieferant = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
                        lviLieferant.SubItems[this.chrLieferant.Index].Text = ((GeschäftspartnerModul.Geschäftspartner)rabatt.Lieferant).FirmBez1;
						lviLieferant.SubItems[this.chrBemerkung.Index].Text = Fenvito.Globalization.Sprachtools.Translate("Staffel automatisch wählen");

						lviLieferant.SubItems[this.chrMenge.Index].Text = Fenvito.Globalization.Sprachtools.Translate("automatisch");

						// Passes 0 where tier rows pass rabatt.ID; the row gets the protected back
						// color to set it apart from real tiers.
						lviLieferant.Tag = new LieferantenZuordnung(((GeschäftspartnerModul.Geschäftspartner)rabatt.Lieferant).ID, 0, 0);

						lviLieferant.ImageIndex=0;
                        lviLieferant.BackColor = WindowsControlLibrary.FenvitoColors.ProtectedBackColor;
                        this.rlvRabatte.Items.Add(lviLieferant);
					}

					#region Preisliste
					// vkfaktor scales the tier quantity in the applicability check and the
					// PreisPro divisor for the VKE price.
					decimal vkfaktor = rabatt.KatalogartikelFaktorEkZuVK;
					ListViewItem lviRabatt = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
                    lviRabatt.SubItems[this.chrLieferant.Index].Text = ((GeschäftspartnerModul.Geschäftspartner)rabatt.Lieferant).FirmBez1;
					lviRabatt.SubItems[this.chrPreis.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0} €", rabatt.Preisliste[0].ToString(curnks));
					lviRabatt.SubItems[this.chrPreisVKE.Index].Text = Fenvito.Globalization.Sprachtools.Translate("{0} €", 
						(rabatt.Preisliste[0]/(((rabatt.PreisPro*vkfaktor>0)?rabatt.PreisPro*vkfaktor:1))).ToString(curnks));
					lviRabatt.SubItems[this.chrPreisPro.Index].Text = rabatt.PreisPro.ToString(nks);
					lviRabatt.SubItems[this.chrMenge.Index].Text = ArtikelModul.Rabatte.Rabatt.MengeFormat(rabatt.Menge, rabatt.RabattTyp) + " " + rabatt.Einheit;
					lviRabatt.SubItems[this.chrBemerkung.Index].Text = rabatt.Bemerkung;
					lviRabatt.SubItems[this.chrLieferzeit.Index].Text = rabatt.Lieferzeit.ToString(nks);
					lviRabatt.ImageIndex=0;
					// Yellow marks a tier the requested quantity does not reach or exceeds.
					// Example: a "Menge ab" tier of 500 with vkfaktor 1 and menge 300 gives 300 <
					// 500, so yellow. Such rows get the shorter assignment without tier type and
					// quantity.
					if((rabatt.RabattTypMengeAb && menge < rabatt.Menge * vkfaktor) || (!rabatt.RabattTypMengeAb && menge > rabatt.Menge * vkfaktor))
					{
						lviRabatt.BackColor=Color.Yellow;
						lviRabatt.Tag = new LieferantenZuordnung((rabatt.Lieferant as GeschäftspartnerModul.Geschäftspartner).ID, 0, rabatt.ID);
                    }
                    else
                    {
						lviRabatt.Tag = new LieferantenZuordnung((rabatt.Lieferant as GeschäftspartnerModul.Geschäftspartner).ID, 0, rabatt.ID, rabatt.RabattTypMengeAb, rabatt.Menge);
                    }

					if(rabatt.DateVon != null)
					{
						// Year 1 is the default DateTime, so an unset date leaves the cell empty;
						// a start date in the future turns the row red, overriding yellow.
						if(rabatt.DateVon.Date.Year > 1)
						{
							lviRabatt.SubItems[this.chrVon.Index].Text = rabatt.DateVon.Date.ToShortDateString();
							if(rabatt.DateVon.Date > DateTime.Now.Date)
							{
								lviRabatt.BackColor = Color.Red;
							}
						}
					}

					if(rabatt.DateBis != null)
					{
						if(rabatt.DateBis.Date.Year > 1)
						{
							// An end date before today also turns the row red.
							lviRabatt.SubItems[this.chrBis.Index].Text = rabatt.DateBis.Date.ToShortDateString();
							if(rabatt.DateBis.Date < DateTime.Now.Date)
							{
								lviRabatt.BackColor = Color.Red;
							}
						}
					}

					this.rlvRabatte.Items.Add(lviRabatt);
					#endregion

					// lviLieferant here is the automatic row created in this same iteration, since
					// both blocks run only when exist is false.
					if(!exist)
					{
						ListViewItem lvi = new ListViewItem(new string[this.rlvLieferanten.Columns.Count]);
						lvi.SubItems[this.chLieferant.Index].Text = rabatt.Lieferantenbezeichnung;
						lvi.Tag = rabatt.Lieferant;

						// The default supplier's supplier row and automatic row get ImageIndex 1
						// together; firstset keeps the mark on the first match only.
						if((rabatt.Lieferant as GeschäftspartnerModul.Geschäftspartner).ID == this.defaultLieferant && !firstset)
						{
							lvi.ImageIndex=1;
							lviLieferant.ImageIndex=1;
							firstset = true;
						}
						else
						{
							lvi.ImageIndex=0;
							lviLieferant.ImageIndex=0;					
						}

						this.rlvLieferanten.Items.Add(lvi);
					}
				}
			}
			
			// If the default supplier was not found, the first row of each list is marked; in
			// rlvRabatte that is an automatic row, since the first kept entry always adds one
			// first.
			if(this.rlvLieferanten.Items.Count >0)
				if(!firstset)
					this.rlvLieferanten.Items[0].ImageIndex=1;

			if(this.rlvRabatte.Items.Count >0)
				if(!firstset)
					this.rlvRabatte.Items[0].ImageIndex=1;

			#region Markierung setzen
			// Erstmal die Listview in die richtige Reihenfolge bringen
			rlvLieferanten.SelectNextItem(); // Jetzt steht das 1. Item selektiert

            // Jetzt geht's so lang weiter, bis der Defaultlieferant (evtl. der letzte genutzte) gefunden wurde, dann steht er an erster Stelle
            foreach (ListViewItem lvi in rlvLieferanten.Items)
			{
				// Stops at the first marked row, so after the first call the loop makes as many
				// further SelectNextItem calls as that row's index, e.g. two for a mark at index
				// 2.
				if (lvi.ImageIndex != 0)
					break;

				rlvLieferanten.SelectNextItem();
			}

			// Jetzt noch die Rabattlistenansicht sortieren
			rlvRabatte.SelectNextItem();
            // Tier rows all have ImageIndex 0, so this stops at the marked automatic row.
            foreach (ListViewItem lvi in rlvRabatte.Items)
			{
				if (lvi.ImageIndex != 0)
					break;

				rlvRabatte.SelectNextItem();
			}
			#endregion
		}

		/// <summary>
		/// Key handling: the configured OK key focuses and clicks OK; in a focused supplier list,
		/// Space and Down step forward and Up steps back, moving the mark with the selection.
		/// Returning true keeps the base class from handling these keys; all other keys and focus
		/// cases fall through.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if(keyData==WindowsControlLibrary.FenvitoTastenBelegung.GetKey(WindowsControlLibrary.FenvitoKeyActions.OK))
			{
				this.OkButton.Focus();
				this.OkButton.PerformClick();
				return true;
			}
			if(keyData==Keys.Space || keyData==Keys.Down)
			{
				if(this.rlvLieferanten.Focused)
				{
					// At the last row SelectNextItem returns false, and one SelectPrevItem call
					// per row wraps back toward the top, e.g. four calls for four rows.
					if(this.rlvLieferanten.SelectNextItem()==false)
						for(int i=0;i <= this.rlvLieferanten.Items.Count-1;i++)
							this.rlvLieferanten.SelectPrevItem();

					// All marks are cleared first so exactly one row, the selected one, carries
					// ImageIndex 1.
					foreach(ListViewItem lvi in this.rlvLieferanten.Items)
						lvi.ImageIndex=0;

					// The selected row, if any, is marked after the move.
					if(this.rlvLieferanten.SelectedItems.Count > 0)
						this.rlvLieferanten.SelectedItems[0].ImageIndex=1;               
					return true;
				}
			}

			if(keyData==Keys.Up && this.rlvLieferanten.Focused)
			{
				// Up has no wrap-around; at the top it only re-marks the current selection.
				this.rlvLieferanten.SelectPrevItem();

				foreach(ListViewItem lvi in this.rlvLieferanten.Items)
					lvi.ImageIndex=0;

				if(this.rlvLieferanten.SelectedItems.Count > 0)
					this.rlvLieferanten.SelectedItems[0].ImageIndex=1;
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// Switching views only swaps visibility and the checkbox text; both lists keep their rows
		/// and marks, and the choice is stored per user.
		/// </summary>
		private void cbPreiseEinzeln_CheckedChanged(object sender, System.EventArgs e)
		{
            this.cbFesterLieferant.Text = this.cbPreiseEinzeln.Checked ? Fenvito.Globalization.Sprachtools.Translate("Diesen Preis für den selben FL-Artikel in allen Staffeln verwenden") : Fenvito.Globalization.Sprachtools.Translate("Diesen Lieferanten für den selben FL-Artikel in allen Staffeln verwenden");
            User.Current.SetBoolValue(this.GetType(), "PreiseEinzeln", this.cbPreiseEinzeln.Checked);

			this.rlvLieferanten.Visible = !this.cbPreiseEinzeln.Checked;
			this.rlvRabatte.Visible = this.cbPreiseEinzeln.Checked;
		}

        private void cbFesterLieferant_CheckedChanged(object sender, System.EventArgs e)
        {
            // Stored per user; the constructor restores it with default true.
            User.Current.SetBoolValue(this.GetType(), "FesterLieferant", this.cbFesterLieferant.Checked);
        }

        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.fenvitoLabel1 = new WindowsControlLibrary.FenvitoLabel();
			this.rlvLieferanten = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.lFremdleistung = new WindowsControlLibrary.FenvitoLabel();
            this.fenvitoLabel2 = new WindowsControlLibrary.FenvitoLabel();
            this.cbPreiseEinzeln = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbFesterLieferant = new WindowsControlLibrary.FenvitoCheckBox();
			this.rlvRabatte = new WindowsControlLibrary.BaseControls.FenvitoRadioListView();
			this.chrLieferant = new System.Windows.Forms.ColumnHeader();
			this.chrMenge = new System.Windows.Forms.ColumnHeader();
			this.chrPreis = new System.Windows.Forms.ColumnHeader();
			this.chrPreisVKE = new System.Windows.Forms.ColumnHeader();
			this.chrPreisPro = new System.Windows.Forms.ColumnHeader();
			this.chrLieferzeit = new System.Windows.Forms.ColumnHeader();
			this.chrBemerkung = new System.Windows.Forms.ColumnHeader();
			this.chrVon = new System.Windows.Forms.ColumnHeader();
			this.chrBis = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// fenvitoLabel1
			// 
			this.fenvitoLabel1.BackColor = System.Drawing.Color.White;
			this.fenvitoLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.fenvitoLabel1.Location = new System.Drawing.Point(0, 0);
			this.fenvitoLabel1.Name = "fenvitoLabel1";
			this.fenvitoLabel1.Size = new System.Drawing.Size(418, 58);
			this.fenvitoLabel1.TabIndex = 1007;
			this.fenvitoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rlvLieferanten
			// 
			this.rlvLieferanten.AllowColumnReorder = true;
			this.rlvLieferanten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rlvLieferanten.BackColor = System.Drawing.SystemColors.Window;
			this.rlvLieferanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chLieferant});
			this.rlvLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rlvLieferanten.FullRowSelect = true;
			this.rlvLieferanten.GridLines = true;
			this.rlvLieferanten.HideSelection = false;
			this.rlvLieferanten.Location = new System.Drawing.Point(0, 58);
			this.rlvLieferanten.Name = "rlvLieferanten";
			this.rlvLieferanten.Protected = false;
			this.rlvLieferanten.Size = new System.Drawing.Size(418, 134);
			this.rlvLieferanten.TabIndex = 5;
			this.rlvLieferanten.UseCompatibleStateImageBehavior = false;
			this.rlvLieferanten.View = System.Windows.Forms.View.Details;
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			this.chLieferant.Width = 406;
			// 
			// lFremdleistung
			// 
            this.lFremdleistung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.lFremdleistung.BackColor = System.Drawing.Color.White;
            this.lFremdleistung.Location = new System.Drawing.Point(12, 33);
            this.lFremdleistung.Name = "lFremdleistung";
            this.lFremdleistung.Size = new System.Drawing.Size(491, 13);
            this.lFremdleistung.TabIndex = 1013;
            this.lFremdleistung.Text = "fenvitoLabel3";
            this.lFremdleistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fenvitoLabel2
			// 
            this.fenvitoLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.fenvitoLabel2.AutoSize = true;
            this.fenvitoLabel2.BackColor = System.Drawing.Color.White;
			this.fenvitoLabel2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.fenvitoLabel2.Location = new System.Drawing.Point(12, 9);
            this.fenvitoLabel2.Name = "fenvitoLabel2";
            this.fenvitoLabel2.Size = new System.Drawing.Size(243, 15);
            this.fenvitoLabel2.TabIndex = 1012;
            this.fenvitoLabel2.Text = "Lieferantenauswahl für die Fremdleistung";
            this.fenvitoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPreiseEinzeln
            // 
            this.cbPreiseEinzeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbPreiseEinzeln.Location = new System.Drawing.Point(4, 196);
            this.cbPreiseEinzeln.Name = "cbPreiseEinzeln";
            this.cbPreiseEinzeln.Size = new System.Drawing.Size(145, 19);
            this.cbPreiseEinzeln.TabIndex = 1017;
            this.cbPreiseEinzeln.Text = "Staffelpreise auflisten";
            this.cbPreiseEinzeln.UseVisualStyleBackColor = true;
            // 
            // cbFesterLieferant
            // 
            this.cbFesterLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbFesterLieferant.Checked = true;
            this.cbFesterLieferant.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFesterLieferant.Location = new System.Drawing.Point(4, 216);
            this.cbFesterLieferant.Name = "cbFesterLieferant";
            this.cbFesterLieferant.Size = new System.Drawing.Size(412, 19);
            this.cbFesterLieferant.TabIndex = 1018;
            this.cbFesterLieferant.Text = "Diesen Lieferanten für den selben FL-Artikel in allen Staffeln verwenden";
            this.cbFesterLieferant.UseVisualStyleBackColor = true;
			// 
			// rlvRabatte
			// 
			this.rlvRabatte.AllowColumnReorder = true;
			this.rlvRabatte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rlvRabatte.BackColor = System.Drawing.SystemColors.Window;
			this.rlvRabatte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.chrLieferant,
																						 this.chrMenge,
																						 this.chrPreis,
																						 this.chrPreisPro,
																						 this.chrPreisVKE,
																						 this.chrLieferzeit,
																						 this.chrBemerkung,
																						 this.chrVon,
																						 this.chrBis});
			this.rlvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rlvRabatte.FullRowSelect = true;
			this.rlvRabatte.GridLines = true;
			this.rlvRabatte.HideSelection = false;
			this.rlvRabatte.Location = new System.Drawing.Point(0, 58);
			this.rlvRabatte.Name = "rlvRabatte";
			this.rlvRabatte.Protected = false;
			this.rlvRabatte.Size = new System.Drawing.Size(418, 134);
			this.rlvRabatte.TabIndex = 1016;
			this.rlvRabatte.UseCompatibleStateImageBehavior = false;
			this.rlvRabatte.View = System.Windows.Forms.View.Details;
			// 
			// chrLieferant
			// 
			this.chrLieferant.Text = "Lieferant";
			this.chrLieferant.Width = 120;
			// 
			// chrMenge
			// 
			this.chrMenge.Text = "Menge";
			this.chrMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrMenge.Width = 80;
			// 
			// chrPreis
			// 
			this.chrPreis.Text = "Preis";
			this.chrPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chrPreisVKE
			// 
			this.chrPreisVKE.Text = "Preis VKE";
			this.chrPreisVKE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chrPreisPro
			// 
			this.chrPreisPro.Text = "Preis pro";
			this.chrPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrPreisPro.Width = 90;
			// 
			// chrLieferzeit
			// 
			this.chrLieferzeit.Text = "Lieferzeit";
			this.chrLieferzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrLieferzeit.Width = 80;
			// 
			// chrBemerkung
			// 
			this.chrBemerkung.Text = "Bemerkungen";
			this.chrBemerkung.Width = 150;
			// 
			// chrVon
			// 
			this.chrVon.Text = "gilt ab";
			this.chrVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrVon.Width = 90;
			// 
			// chrBis
			// 
			this.chrBis.Text = "gilt bis";
			this.chrBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chrBis.Width = 90;
			// 
			// FremdleisterAuswahlDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(418, 277);
			this.Controls.Add(this.rlvRabatte);
			this.Controls.Add(this.cbFesterLieferant);
			this.Controls.Add(this.cbPreiseEinzeln);
            this.Controls.Add(this.lFremdleistung);
            this.Controls.Add(this.fenvitoLabel2);
			this.Controls.Add(this.rlvLieferanten);
			this.Controls.Add(this.fenvitoLabel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "FremdleisterAuswahlDialog";
			this.Text = "FL - Anbieter für Kalkulation wählen...";
			this.Controls.SetChildIndex(this.fenvitoLabel1, 0);
			this.Controls.SetChildIndex(this.rlvLieferanten, 0);
			this.Controls.SetChildIndex(this.fenvitoLabel2, 0);
            this.Controls.SetChildIndex(this.lFremdleistung, 0);
			this.Controls.SetChildIndex(this.cbPreiseEinzeln, 0);
			this.Controls.SetChildIndex(this.cbFesterLieferant, 0);
			this.Controls.SetChildIndex(this.rlvRabatte, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Liefert/Speichert die Fremdleistung
        /// </summary>
        public string Fremdleistung
        {
            // Reads and writes the header label directly, so the value includes any suffix the
            // constructor appended.
            get { return lFremdleistung.Text; }
            set 
            {
                this.lFremdleistung.Text = value;
            }
        }
    }


}
