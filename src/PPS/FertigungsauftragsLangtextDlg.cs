/*
 * Shows a production order's multilingual long text in a language-tab control and saves it when OK
 * is clicked. The constructor builds the controls, gives the tab the current user, then passes in
 * the order's text and attaches the save handler. The edited text is written back only through the
 * OK button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using WindowsControlLibrary;
using System.Data.SqlClient;
using Fenvito.Globalization;

namespace PPS
{
	public class FertigungsauftragsLangtextDlg : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.MehrsprachenTextTab tabSprachenlangtext;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FertigungsauftragsLangtextDlg(PPS.Fertigungsaufträge.Fertigungsauftrag fap)
		{
			InitializeComponent();
			this.tabSprachenlangtext.User=Benutzerverwaltung.User.Current;
			InitBase(fap);
			
		}
		private void InitBase(PPS.Fertigungsaufträge.Fertigungsauftrag aktfertigungsauftrag)
		{
			// Both branches assign the order's LangText, so a null text reaches the tab unchanged.
			if( aktfertigungsauftrag.LangText==null)
			{
				tabSprachenlangtext.MehrsprachenText = aktfertigungsauftrag.LangText;
			}
			else
			{
				tabSprachenlangtext.MehrsprachenText = aktfertigungsauftrag.LangText;
			}
				// Attached with +=, so Speichern runs on each OK click in addition to any handlers
				// OkButton already has.
				this.OkButton.Click += new EventHandler(tmpok_Click);


		}

		private void tmpok_Click(object sender, System.EventArgs e)
		{
			tabSprachenlangtext.Speichern();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FertigungsauftragsLangtextDlg));
			this.tabSprachenlangtext = new WindowsControlLibrary.MehrsprachenTextTab();
			this.SuspendLayout();
			// 
			// tabSprachenlangtext
			// 
			this.tabSprachenlangtext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabSprachenlangtext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabSprachenlangtext.ItemSize = new System.Drawing.Size(52, 18);
			this.tabSprachenlangtext.Location = new System.Drawing.Point(0, 0);
			this.tabSprachenlangtext.MehrsprachenText = null;
			this.tabSprachenlangtext.Name = "tabSprachenlangtext";
			this.tabSprachenlangtext.Protected = false;
			this.tabSprachenlangtext.SelectedIndex = 0;
			this.tabSprachenlangtext.Size = new System.Drawing.Size(739, 289);
			this.tabSprachenlangtext.TabIndex = 0;
			this.tabSprachenlangtext.Text = "MehrsprachenTextTab";
			this.tabSprachenlangtext.User = null;
			// 
			// FertigungsauftragsLangtextDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(739, 289);
			this.Controls.Add(this.tabSprachenlangtext);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FertigungsauftragsLangtextDlg";
			this.Text = "Bemerkungen";
			this.Controls.SetChildIndex(this.tabSprachenlangtext, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
