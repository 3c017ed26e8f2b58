/*
 * Edits one surcharge rate (Zuschlagssatz) taken from a ListViewItem's Tag in a small dialog with
 * a single decimal box. The constructor reads the rate object from the Tag, builds the controls,
 * then shows its Satz in dtbMaterial. When the dialog closes with DialogResult.OK, the box value
 * is written back into that rate object. Any other result leaves Satz unchanged.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace PPS.Planung.Technologien.Kalkulation
{
	/// <summary>
	/// Zusammenfassende Beschreibung für Zuschlagssätze.
	/// </summary>
    public class ZuschlagssätzeEinfachForm : WindowsControlLibrary.FenvitoDialog
    {
        #region Windows-Steuerelement-Designer

        private WindowsControlLibrary.FenvitoLabel laMaterial;
        internal WindowsControlLibrary.DecimalTextBox dtbMaterial;
        private System.Windows.Forms.GroupBox gbZuschlagssätze;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion Windows-Steuerelement-Designer

        private Planung.Technologien.Kalkulation2.Zuschlagssatz zuschlagssatz;

        #region Konstruktor
        public ZuschlagssätzeEinfachForm (System.Windows.Forms.ListViewItem lvi)
        {
            // The Tag must hold a Kalkulation2.Zuschlagssatz, otherwise the cast throws
            // InvalidCastException; a null lvi throws NullReferenceException before any control
            // exists.
            zuschlagssatz = (Planung.Technologien.Kalkulation2.Zuschlagssatz)lvi.Tag;

            // Der Aufruf ist für den Windows-Formular-Designer erforderlich.
            InitializeComponent();

            // Must follow InitializeComponent, because dtbMaterial is created there and preset to
            // 0; running it earlier would hit a null field.
            dtbMaterial.Value = zuschlagssatz.Satz;
        }

        #endregion Konstruktor

        #region Private Methoden
        private void updateKalkSatz()
        {
            // Takes the box's current decimal value as entered, limited only by the box's own
            // MinValue and MaxValue.
            zuschlagssatz.Satz = dtbMaterial.Value;
        }
        #endregion Private Methoden

        #region Ereignisbehandlungs routinen
        protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
        {
            // Make sure the user clicked OK if they really want the
            // un-initialized values copied back to them.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // The update runs before base.OnClosing raises the Closing event, so Satz is
                // already changed even if a Closing handler later sets e.Cancel and keeps the
                // dialog open.
                updateKalkSatz();
            }

            base.OnClosing (e);
        }
        #endregion Ereignisbehandlungs routinen


        #region Dispose
        /// <summary>
        /// Bereinigen der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht verändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			this.laMaterial = new WindowsControlLibrary.FenvitoLabel();
			this.dtbMaterial = new WindowsControlLibrary.DecimalTextBox();
			this.gbZuschlagssätze = new System.Windows.Forms.GroupBox();
			this.gbZuschlagssätze.SuspendLayout();
			this.SuspendLayout();
			// 
			// laMaterial
			// 
			this.laMaterial.Location = new System.Drawing.Point(24, 32);
			this.laMaterial.Name = "laMaterial";
			this.laMaterial.Size = new System.Drawing.Size(189, 14);
			this.laMaterial.TabIndex = 0;
			this.laMaterial.Text = "Gemeinkostenzuschlagssatz (%)";
			// 
			// dtbMaterial
			// 
			this.dtbMaterial.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMaterial.Format = "n2";
			this.dtbMaterial.Location = new System.Drawing.Point(224, 32);
			this.dtbMaterial.MaxLength = 19;
			this.dtbMaterial.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.dtbMaterial.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.dtbMaterial.Name = "dtbMaterial";
			this.dtbMaterial.Size = new System.Drawing.Size(88, 21);
			this.dtbMaterial.TabIndex = 4;
			this.dtbMaterial.Text = "0,00";
			this.dtbMaterial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.dtbMaterial.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			// 
			// gbZuschlagssätze
			// 
			this.gbZuschlagssätze.Controls.Add(this.dtbMaterial);
			this.gbZuschlagssätze.Controls.Add(this.laMaterial);
			this.gbZuschlagssätze.Location = new System.Drawing.Point(8, 8);
			this.gbZuschlagssätze.Name = "gbZuschlagssätze";
			this.gbZuschlagssätze.Size = new System.Drawing.Size(336, 72);
			this.gbZuschlagssätze.TabIndex = 8;
			this.gbZuschlagssätze.TabStop = false;
			// 
			// ZuschlagssätzeEinfachForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(354, 127);
			this.Controls.Add(this.gbZuschlagssätze);
			this.Name = "ZuschlagssätzeEinfachForm";
			this.Text = "Zuschlagssätze  bei mehrstufiger Zuschlagskalkulation";
			this.Controls.SetChildIndex(this.gbZuschlagssätze, 0);
			this.gbZuschlagssätze.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion
        #endregion Dispose
    }
}
