namespace Fenvito
{
    partial class LizenzForm
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label lbHinweis;
        private System.Windows.Forms.Button btOK;
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.lbHinweis = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(168, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Lizenzdatei speichern";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "c2v";
            this.saveFileDialog1.Filter = "C2V-Dateien (*.c2v)|*.c2v";
            this.saveFileDialog1.Title = " Lizenzanforderung speichern";
            // 
            // lbHinweis
            // 
            this.lbHinweis.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbHinweis.Location = new System.Drawing.Point(24, 40);
            this.lbHinweis.Name = "lbHinweis";
            this.lbHinweis.Size = new System.Drawing.Size(168, 45);
            this.lbHinweis.TabIndex = 1;
            this.lbHinweis.Text = "Bitte 10 Sekunden warten, die Daten werden geladen.";
            this.lbHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbHinweis.Visible = false;
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(67, 56);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(84, 23);
            this.btOK.TabIndex = 2;
            this.btOK.Text = "Schließen";
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // LizenzForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(218, 95);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lbHinweis);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LizenzForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lizenzen";
            this.ResumeLayout(false);
        }
    }
}
