/*
 * Shows the text of a log file in a multi-line box and lets the user print it. The constructor
 * loads the file at pfad, or a translated placeholder if no file exists. The print button hands
 * the box's current lines to Drucken, which lays them out page by page through the PrintDocument
 * events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerimport.Log;
using Fenvito.Globalization;
using System.Text;

namespace Benutzerimport.Dialoge
{
	public class Protokolldialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TextBox tbAnzeige;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buDrucken;
		private System.Windows.Forms.Button button1;
		private System.ComponentModel.Container components = null;

		public Protokolldialog(string name,string pfad)
		{
            // Wird für den Windows Form-Designer benötigt.
            InitializeComponent();
            
            new LogFile();
            // The whole file is read at once. A missing file yields null and selects the
            // placeholder branch.
            StringBuilder protokoll = System.IO.File.Exists(pfad) ? new StringBuilder(System.IO.File.ReadAllText(pfad)) : null;
			if (protokoll != null)
			{
				tbAnzeige.Text = protokoll.ToString();
				// Keeps the selection visible while the box does not have focus.
				tbAnzeige.HideSelection=false;
			}
			else
			{
				tbAnzeige.Text=Sprachtools.Translate("Kein Eintrag");
			}
			
			buOK.Focus();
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
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager(typeof(Protokolldialog));
            this.tbAnzeige = new System.Windows.Forms.TextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.buOK = new System.Windows.Forms.Button();
            this.buDrucken = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbAnzeige
            // 
            this.tbAnzeige.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbAnzeige.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbAnzeige.Location = new System.Drawing.Point(8, 8);
            this.tbAnzeige.Multiline = true;
            this.tbAnzeige.Name = "tbAnzeige";
            this.tbAnzeige.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbAnzeige.Size = new System.Drawing.Size(480, 472);
            this.tbAnzeige.TabIndex = 0;
            this.tbAnzeige.Text = "";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 485);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(496, 48);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // buOK
            // 
            this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buOK.Image = ((System.Drawing.Image)(resources.GetObject("buOK.Image")));
            this.buOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buOK.Location = new System.Drawing.Point(408, 496);
            this.buOK.Name = "buOK";
            this.buOK.TabIndex = 2;
            this.buOK.Text = "OK";
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buDrucken
            // 
            this.buDrucken.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buDrucken.Image = ((System.Drawing.Image)(resources.GetObject("buDrucken.Image")));
            this.buDrucken.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buDrucken.Location = new System.Drawing.Point(304, 496);
            this.buDrucken.Name = "buDrucken";
            this.buDrucken.Size = new System.Drawing.Size(96, 23);
            this.buDrucken.TabIndex = 3;
            this.buDrucken.Text = "Drucken";
            this.buDrucken.Click += new System.EventHandler(this.buDrucken_Click);
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button1.Location = new System.Drawing.Point(8, 496);
            this.button1.Name = "button1";
            this.button1.TabIndex = 4;
            this.button1.Text = "Hilfe";
            // 
            // Protokolldialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 533);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buDrucken);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tbAnzeige);
            this.Name = "Protokolldialog";
            this.Text = "Protokolldialog";
            this.ResumeLayout(false);

        }
		#endregion

		private void buDrucken_Click(object sender, System.EventArgs e)
		{
			try
			{
				Drucken printDoc = new Drucken(tbAnzeige.Lines);
				PrintDialog printDialog1 = new PrintDialog();
				printDialog1.Document = printDoc;
				// Printing starts only if the user confirms the dialog. Any error while setting up
				// or printing is shown as a message instead of propagating.
				DialogResult result = printDialog1.ShowDialog();

				if(result == System.Windows.Forms.DialogResult.OK )
				{
					printDoc.Print();
				}
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Beim Drucken der Datei ist ein Fehler aufgetreten - {0}",ex.Message));
			}
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
	}

	/// <summary>
	/// Zusammenfassung für Drucken.
	/// </summary>
	public class Drucken : System.Drawing.Printing.PrintDocument
	{
		private System.Drawing.Font printFont;
		private string [] lines;
		/// <summary>
		/// Index of the next line to print. It persists across OnPrintPage calls, so each page
		/// continues where the previous one stopped.
		/// </summary>
		private int i = 0;

		public Drucken(string[] l)
		{
			lines = l;
		}
		
		protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs ev)
		{
			base.OnBeginPrint (ev);
			// The font exists only between OnBeginPrint and OnEndPrint, which disposes it.
			printFont = new Font("Arial", 8);
		}

		protected override void OnEndPrint(System.Drawing.Printing.PrintEventArgs ev)
		{
			base.OnEndPrint (ev);
			if (printFont != null)
			{
				printFont.Dispose();
				printFont = null;
			}
		}
		
		protected override void OnPrintPage(System.Drawing.Printing.PrintPageEventArgs ev)
		{
			base.OnPrintPage (ev);

			float linesPerPage = 0;

			float yPos = 0;
			int count = 0;
			float leftMargin = ev.MarginBounds.Left;
			float topMargin = ev.MarginBounds.Top;

			//Berechne die MindestZeilen die pro Seite gedruckt werden können
			linesPerPage = ev.MarginBounds.Height/printFont.GetHeight(ev.Graphics);

			while(i < lines.Length && count < linesPerPage)
			{
				yPos = topMargin + (count * printFont.GetHeight(ev.Graphics));
				ev.Graphics.DrawString(lines[i], printFont, System.Drawing.Brushes.Black, leftMargin , yPos, new StringFormat());
				count++;
				i++;
			}

			// When the last line has been drawn, lines becomes null, which reports no further
			// pages and ends the job.
			if (i == lines.Length)
				lines = null;

			if ( lines != null )
				ev.HasMorePages = true;
			else
				ev.HasMorePages = false;
		}
	}
}
