/*
 * A picker control for choosing a material by its number, with a description box beside it. Init
 * fills it from a material position or a self-produced material. PickerValidating resolves the
 * typed number into the current material and falls back to article 1 when the box is empty, holds
 * "*" or the lookup fails. Suchen opens a search dialog, then sets Klick so that validation runs
 * again. The Leave handlers and the error provider keep the user from leaving either box empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Benutzerverwaltung;
using Fenvito.Globalization;

namespace PPS
{
	#region MaterialPicker
	/// <summary>
	/// Auswahlfeld für ein Material.
	/// </summary>
	public class MaterialPicker : WindowsControlLibrary.BasePicker
	{
		protected System.Windows.Forms.ErrorProvider errorProvider;

		#region private Felder

		private string bezeichnung = "";
		/// <summary>
		/// Holds the last accepted number; PickerValidating compares it case-insensitively with the
		/// box text to detect a change.
		/// </summary>
		private string nummer = "";
		/// <summary>
		/// Set by Suchen so that the next PickerValidating reloads the material even if the number
		/// is unchanged; that run resets it first.
		/// </summary>
		private bool Klick;
		private PPS.Stammdaten.Material aktMaterial;
		private System.Windows.Forms.Label lBezeichnung;
		private System.ComponentModel.Container components = null;

		#endregion

		public MaterialPicker() : base(true)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Created after InitializeComponent; OnBezeichnungChanged reports a missing
			// description through it.
			this.errorProvider = new System.Windows.Forms.ErrorProvider();
		}

		public void Init(PPS.Planung.Arbeitsgänge.EigenleistungMaterial eigenMaterial)
		{
			if (eigenMaterial == null)
				throw new ArgumentNullException();

			if (eigenMaterial.Artikel == null)
				throw new ArgumentNullException();

			aktMaterial = new PPS.Stammdaten.Material(eigenMaterial.Artikel);

			// Direct articles show "*", the same marker PickerValidating maps to article 1.
			if (eigenMaterial.IsDirektArtikel == true)
				nummer = "*";
			else
				nummer = eigenMaterial.PrintNummer;

			SetNummerAndBezeichnung(nummer, eigenMaterial.PrintBezeichnung);
		}

		public void Init(PPS.Planung.Technologien.MaterialPosition matPos)
		{
			if (matPos == null)
				throw new ArgumentNullException();

			if (matPos.Artikel == null)
				throw new ArgumentNullException();

			aktMaterial = new PPS.Stammdaten.Material(matPos.Artikel);

			if (matPos.IsDirektArtikel == true)
				nummer = "*";
			else
				nummer = matPos.PrintNummer;                      

			SetNummerAndBezeichnung(nummer, matPos.PrintBezeichnung);
		}

		public void PickerLeeren()
		{
			this.SetNummerAndBezeichnung("", "");
		}

		public bool getFocus
		{
			get{return tbNummer.Focused;}
		}

		public void setFocus()
		{
			tbNummer.Focus();
		}

		public bool DirektArtikel
		{
			get
			{
				// True only for ID 1, the article that PickerValidating loads for empty or "*"
				// input and on lookup failure.
				if (aktMaterial != null)
					if (aktMaterial.ID == 1)
						return true;

				return false;
			}
		}

		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string MaterialNummer
		{
			get{return tbNummer.Text;}
		}

		public PPS.Stammdaten.Material Material
		{
			get{return this.aktMaterial;}
		}

		private void SetNummerAndBezeichnung(string Nummer, string Bezeichnung)
		{
			tbNummer.Text = Nummer;
			tbBezeichnung.Text = Bezeichnung;

			return;
		}

		protected override void PickerValidating()
		{
			string nummer = tbNummer.Text.Trim();
			string bezeichnung = tbBezeichnung.Text.Trim();

			//case 0: Textbox ist leer
					
			if (nummer.Length==0 || string.Compare(this.nummer, nummer, true) != 0 || Klick == true)
			{
				Klick = false;
				try
				{
					// Preset so that a failed lookup leaves "*" in the number box.
					this.nummer = "*";
					if(nummer.Length == 0 || nummer == "*")
					{
						aktMaterial = new PPS.Stammdaten.Material(ArtikelModul.Artikel.Load(1));
						// For a direct article, the user's own description text is kept.
						this.bezeichnung=bezeichnung;
						SetNummerAndBezeichnung(this.nummer, tbBezeichnung.Text);
						OnAuswahlGeändert();
					}
					else if(nummer.Length>0)
					{
						aktMaterial = new PPS.Stammdaten.Material(nummer);
						this.nummer = aktMaterial.Nummer;
						this.bezeichnung = aktMaterial.Bezeichnung;
						SetNummerAndBezeichnung(aktMaterial.Nummer, aktMaterial.Bezeichnung);
						OnAuswahlGeändert();
					}
				}
				catch
				{
					// On failure, the control falls back to article 1, shows "*" as the number and
					// moves the typed text into the description box.
					aktMaterial = new PPS.Stammdaten.Material(ArtikelModul.Artikel.Load(1));
					SetNummerAndBezeichnung(this.nummer, nummer);
					OnAuswahlGeändert();
				}
			}
		}

		/// <summary>
		/// Sucht eine Artikel und meldet das Ergebnis.
		/// </summary>
		protected override bool Suchen()
		{
			//PPSinWaWi
			PPS.Stammdaten.MaterialFormular mFormular = new PPS.Stammdaten.MaterialFormular(ArtikelModul.Suche.SuchePPSinWaWi.EKArtikel, this.tbNummer.Text);
			if(mFormular.ShowDialog() == DialogResult.OK)
			{
				aktMaterial = mFormular.GewähltesMaterial;
				
				if(aktMaterial != null)
				{
					try
					{
						// Article 1 cannot be chosen in the search. The catch below clears the
						// picker, shows the message and puts focus back in the number box.
						if (aktMaterial.ID == 1)
							throw new Exception(Sprachtools.Translate("Der Voreinstellungsartikel darf nicht ausgewählt werden."));
						else
						{
							ArtikelModul.Artikel art = ArtikelModul.Artikel.Load(aktMaterial.ID);							
							tbNummer.Text = art.Artikelnummer;
						}
						
						// Forces PickerValidating to load the material for the number just
						// written, even if it equals the previous one.
						this.Klick=true;
						this.PickerValidating();
					}
					catch (Exception ex)
					{
						aktMaterial = null;
						SetNummerAndBezeichnung("", "");												
						MessageBox.Show(this, ex.Message);
						this.setFocus();
					}
				}
				else
				{
					this.Klick=true;
					this.PickerValidating();
				}
			}
			else
			{
				// A cancelled dialog still validates whatever text the box holds.
				this.Klick=true;
				this.PickerValidating();
			}
			// Returns true on every path.
			return true;
		}

		public override string Text
		{
			get { return this.tbNummer.Text; }
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lBezeichnung = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// tbNummer
			// 
			this.tbNummer.Size = new System.Drawing.Size(96, 21);
			this.tbNummer.Leave += new System.EventHandler(this.OnLeaveNummer);
			// 
			// buSuchen
			// 
			this.buSuchen.Location = new System.Drawing.Point(96, 0);
			this.buSuchen.Size = new System.Drawing.Size(17, 22);		
			this.toolTip.SetToolTip(this.buSuchen, "Suchen - F3");
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.Dock = System.Windows.Forms.DockStyle.None;
			this.tbBezeichnung.Location = new System.Drawing.Point(208, 0);
			this.tbBezeichnung.Protected = false;
			this.tbBezeichnung.ReadOnly = false;
			this.tbBezeichnung.Size = new System.Drawing.Size(168, 21);
			this.tbBezeichnung.TabStop = true;
			this.tbBezeichnung.ContentChanged += new System.EventHandler(this.OnBezeichnungChanged);
			this.tbBezeichnung.Validating += new System.ComponentModel.CancelEventHandler(this.OnBezeichnungValidating);
			// 
			// lBezeichnung
			// 
			this.lBezeichnung.Location = new System.Drawing.Point(119, 0);
			this.lBezeichnung.Name = "lBezeichnung";
			this.lBezeichnung.Size = new System.Drawing.Size(80, 21);
			this.lBezeichnung.TabIndex = 3;
			this.lBezeichnung.Text = "Bezeichnung";
			this.lBezeichnung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// MaterialPicker
			// 
			this.Controls.Add(this.lBezeichnung);
			this.Name = "MaterialPicker";
			this.Size = new System.Drawing.Size(376, 22);
			this.Leave += new System.EventHandler(this.OnLeave);
			this.Controls.SetChildIndex(this.lBezeichnung, 0);
			this.Controls.SetChildIndex(this.tbNummer, 0);
			this.Controls.SetChildIndex(this.buSuchen, 0);
			this.Controls.SetChildIndex(this.tbBezeichnung, 0);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void OnBezeichnungValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Validation is cancelled while the description is empty, so focus stays in that box.
			e.Cancel = tbBezeichnung.Text.Length == 0;
		}

		private void OnLeaveNummer(object sender, System.EventArgs e)
		{
			PickerValidating();
		}

		private void OnLeave(object sender, EventArgs e)
		{
			// Focus goes back to the number box if it is empty, and otherwise to the description
			// box if that one is empty.
			if (this.tbNummer.Text.Length==0)
			{
				this.tbNummer.Select();
				this.tbNummer.Focus();
			}
			else if(this.tbBezeichnung.Text.Length==0)
			{
				this.tbBezeichnung.Select();
				this.tbBezeichnung.Focus();
			}

		}

		private void OnBezeichnungChanged(object sender, System.EventArgs e)
		{
			// The error is shown only when a number is present and the description is empty. In
			// all other cases the message is replaced with the translation of an empty string.
			if(!tbBezeichnung.Protected)
			{
				if(this.tbNummer.Text.Length>0 && this.tbBezeichnung.Text.Length==0)
					this.errorProvider.SetError(this, Sprachtools.Translate("Das Bezeichnungfeld darf nicht leer sein!"));
				else
					this.errorProvider.SetError(this, Sprachtools.Translate(""));
			}
		}
	}
	#endregion							   
}
