/*
 * Dialog in which the user picks one resource to add to a pool. Init clears the controls, hooks
 * validation and sets the picker to wage groups for a wage pool and to machines otherwise.
 * GewählteRessource returns the pick. In worker-group mode it returns the resource accepted by the
 * picker's Validating handler, which asks before taking a worker that already has a team. The
 * inserting flag keeps that handler quiet while controls are being filled or cleared.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen.Pool
{
	public class PoolRessAddDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.FenvitoLabel label1;
        private RessourcenPicker ucRessource;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Selects the picker type in Init.
		/// </summary>
		private PoolTyp pt;
        /// <summary>
        /// Resource accepted in worker-group mode; the constructor that takes a resource presets
        /// it.
        /// </summary>
        private IRessourcenInterface ress;

		/// <summary>
		/// True while the dialog fills or clears controls, so Validating ignores those changes.
		/// </summary>
		private bool inserting;
        private bool arbeitskraftgruppe;
		
		/// <summary>
		/// Calls no Init, so the picker keeps its designer type Arbeitskraft and no Validating
		/// handler is attached.
		/// </summary>
		public PoolRessAddDlg()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		public PoolRessAddDlg(PoolTyp pt)
		{
			InitializeComponent();
			this.pt = pt;
			Init();
		}

		public PoolRessAddDlg(PoolTyp pt, bool istarbeitskraftgruppe)
		{
			InitializeComponent();
			this.pt = pt;
            this.arbeitskraftgruppe = istarbeitskraftgruppe; 
			Init();
		}

        public PoolRessAddDlg(IRessourcenInterface ress, PoolTyp pt)
        {
            InitializeComponent();
            this.pt = pt;
            Init();
            // Set after Init; GewählteRessource returns it only when arbeitskraftgruppe is true,
            // which this constructor leaves false.
            this.ress = ress;
        }

		private void Init()
		{
			inserting = true;

            this.ucRessource.User = Benutzerverwaltung.User.Current;
			
			DialogLeeren(groupBox1);
            this.ucRessource.Validating += new CancelEventHandler(ucRessource_Validating);

			if (pt==PoolTyp.LohnPool)
			{
				ucRessource.Typ = StrukturTyp.Lohngruppe;
			}
			else
			{
				ucRessource.Typ = StrukturTyp.Maschine;
			}
			inserting = false;
		}

		private void DialogLeeren(Control container)
		{
			// Clears only the direct children of container; drop-down lists also lose their
			// selection.
			foreach (Control ctrl in container.Controls)
			{
				inserting = true;
				if (ctrl is IEmptyableControl)
				{
					((IEmptyableControl)ctrl).Empty();
				}
				else if (ctrl is ComboBox || ctrl is TextBox || ctrl is RichTextBox)
				{
					ctrl.Text = Sprachtools.Translate("");

					if ((ctrl is ComboBox) && (((ComboBox)ctrl).DropDownStyle == ComboBoxStyle.DropDownList))
					{
						((ComboBox)ctrl).SelectedIndex = -1;
					}
				}
			}
			inserting = false;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
		}

        /// <summary>
        /// For worker groups returns the resource accepted in Validating, otherwise what the picker
        /// currently shows.
        /// </summary>
        public IRessourcenInterface GewählteRessource
		{
			get
			{
                return arbeitskraftgruppe ? this.ress : this.ucRessource.Ressource;
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();            
            this.ucRessource = new RessourcenPicker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ucRessource);            
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(490, 47);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "Ressource";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucRessource
            // 
            this.ucRessource.AllowEmpty = true;
            this.ucRessource.BezeichnungVisible = true;
            this.ucRessource.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucRessource.Location = new System.Drawing.Point(80, 16);
            this.ucRessource.Name = "ucRessource";
            this.ucRessource.Nummer = "";
            this.ucRessource.Protected = false;
            this.ucRessource.Ressource = null;
            this.ucRessource.RessourcenNummer = "";
            this.ucRessource.Size = new System.Drawing.Size(404, 24);
            this.ucRessource.TabIndex = 0;
            this.ucRessource.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Arbeitskraft;
            // 
            // PoolRessAddDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(490, 87);
            this.Controls.Add(this.groupBox1);
            this.Name = "PoolRessAddDlg";
            this.Text = "Ressource hinzufügen";
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        private void ucRessource_Validating(object sender, CancelEventArgs e)
        {
            if (inserting)
            {
                return;
            }
            // Only worker-group mode checks the pick, and the picked resource is cast to
            // Arbeitskraft.
            if (ucRessource.Ressource != null && arbeitskraftgruppe)
            {
                // A TeamID of 0 is accepted without asking; any other value asks whether to
                // replace the assignment, with No as the default.
                if (((Arbeitskraft)ucRessource.Ressource).TeamID == 0)
                {
                    ress = ucRessource.Ressource;
                    return;
                }
                // On No, ress keeps its previous value and the event is not cancelled, so focus
                // can still leave the picker.
                if (MessageBox.Show(Sprachtools.Translate("Die Arbeitskraft ist bereits einer Arbreitkraftgruppe zugewiesen!\nSoll die Zuordnung durch diese ersetzt werden?"),
                    Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    ress = ucRessource.Ressource;
                }
            }
        }
	}
}
