/*
 * Lets the user pick a session by typing a code, by opening a search dialog with the search button
 * or F3, or by setting an ID in code. It then shows the session's name and current period in
 * read-only fields. Every path ends in the Sitzung setter, which fills the fields and raises the
 * base selection-changed notification. Loading by ID, code or dialog passes the user stored
 * through User.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;

namespace BuchungModul
{
	public class SitzungPicker : BasePicker
	{
		private WindowsControlLibrary.FenvitoLabel    label1;
		private FiBuModul.BuchPeriodePicker ucBuchPeriode; 
		private System.ComponentModel.Container components;	

		private Sitzung sitzung;
		private User user;
		private bool isProtected;
		
		public Sitzung Sitzung
		{
			get
			{
				return sitzung;
			}
			set
			{
				sitzung = value;
				if (value != null)
				{
					tbCode.Text = value.Nummer.Nummer;
					tbBezeichnung.Text = value.Bezeichnung;
					ucBuchPeriode.BuchPeriode = value.AktPeriode;

				}
				else
				{
					tbCode.Text = "";
					tbBezeichnung.Text = "";
					ucBuchPeriode.PeriodeID = -1;

				}
				// Raised on every assignment, including a clear to null.
				base.OnAuswahlGeändert();
			}
		}
		
		public override bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				isProtected = value;
				tbCode.Protected = isProtected;
				buSuchen.Enabled = !isProtected;
				// Only the code box and search button follow isProtected; name and period are
				// always read-only.
				tbBezeichnung.Protected = true;
				ucBuchPeriode.Protected = true;
			}
		}
		
		public int SitzungID
		{
			get
			{
				if (sitzung != null)
					return sitzung.SitzungID;
				else
					return -1;
			}
			set
			{
				// Both -1 and 0 mean no selection, so SitzungID = 0 clears the fields, while 7
				// builds a Sitzung for ID 7.
				this.Sitzung = (value==-1 || value == 0) ? null : new Sitzung(user, value);
			}
		}

		public override User User
		{
			set
			{
				user =  value;
				ucBuchPeriode.User = value;
			}
		}
		public SitzungPicker():base(false)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Installation Method

		private void InitializeComponent()
		{
			 
			label1 =  new FenvitoLabel();
			 
			ucBuchPeriode = new FiBuModul.BuchPeriodePicker();

			this.SuspendLayout();

			label1.Font = new Font("Arial",12F,FontStyle.Regular, GraphicsUnit.Pixel);
			label1.Location = new System.Drawing.Point(168, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(56, 21);
			label1.TabIndex = 5;
			label1.Text = "Periode";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


			ucBuchPeriode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			ucBuchPeriode.BuchPeriode = null;
			ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			ucBuchPeriode.Location = new System.Drawing.Point(230, 0);
			ucBuchPeriode.Name = "ucBuchPeriode";
			ucBuchPeriode.PeriodeID = -1;
			ucBuchPeriode.Protected = false;
			ucBuchPeriode.Size = new System.Drawing.Size(592, 24);
			ucBuchPeriode.TabIndex = 3;
			ucBuchPeriode.TabStop = false;

			// 
			// SitzungPicker
			// 
			this.Controls.Add(this.ucBuchPeriode);
			this.Controls.Add(this.label1);
			 
			this.Name = "SitzungPicker";
			this.ResumeLayout(false);

		}
		#endregion
		public void setFocus()
		{
			tbCode.Focus();
		}
		
		protected override bool Suchen()
		{
			// A protected picker opens no dialog and reports no selection.
			if (Protected)
				return false;
			using (SitzungDialog dlg = new SitzungDialog(user, true))
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					Sitzung = dlg.GewählteSitzung;
					return true;
				}
			}
			return false;
		}
		
		public bool SitzungSuchen()
		{
			return Suchen();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.F3:
					// F3 counts as handled even if the search is cancelled or blocked; other keys
					// go to the base.
					Suchen();
					break;
				default: 
					return base.ProcessCmdKey(ref msg, keyData);
			}
			return true;
		}

		protected override void PickerValidating()
		{
			// An empty code clears the selection instead of looking one up.
			if (tbCode.Text != "")
				this.Sitzung = Sitzung.SitzungLaden(user, tbCode.Value);
			else
				this.Sitzung = null;

			base.OnAuswahlGeändert();
		}		
	}
}
