/*
 * Edits and stores raw-material prices. RohstoffpreiseEingabeDlg copies a Rohstoffpreis into its
 * controls. When closed with OK, it validates the price and writes the values back, stamped with
 * the time from the database connection; the dialog itself does not save. Rohstoffpreis reads one
 * row of the Rohstoffpreise table by ID and inserts or updates it in Save depending on IsNew. Its
 * Delete turns a duplicate-entry error into a message that the material is in use. GetAll and
 * GetByID first query all IDs and then run one query per ID.
 */
namespace Stammdaten.Rohstoffpreise
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using Fenvito.Globalization;
	using WindowsControlLibrary.Data;

	public class RohstoffpreiseEingabeDlg : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoLabel label1;
		private WindowsControlLibrary.FenvitoLabel laÄnderungsdatum;
		private WindowsControlLibrary.FenvitoLabel label3;
		private WindowsControlLibrary.FenvitoLabel label2;
		private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
		private WindowsControlLibrary.DecimalTextBox tbWert;
		private WindowsControlLibrary.DecimalTextBox tbProKilogramm;
		private WindowsControlLibrary.FenvitoLabel label4;
		private WindowsControlLibrary.FenvitoLabel label5;
		private System.Windows.Forms.GroupBox groupBox1;

		private Rohstoffpreis rohstoffpreis;

		public RohstoffpreiseEingabeDlg(Rohstoffpreis rohstoffpreis)
		{
			this.rohstoffpreis=rohstoffpreis;
			InitializeComponent();

			this.tbBezeichnung.Text=rohstoffpreis.Bezeichnung;
			this.tbWert.Value=rohstoffpreis.Wert;
			this.tbProKilogramm.Value=rohstoffpreis.ProKilogramm;
			// The date label is filled only when a last-change date exists.
			if(rohstoffpreis.LetzteÄnderung!=null)
				this.laÄnderungsdatum.Text="Preis vom: "+(rohstoffpreis.LetzteÄnderung==null?"<Kein Datum>":rohstoffpreis.LetzteÄnderung.Date.ToShortDateString());
			else
				this.laÄnderungsdatum.Text=Sprachtools.Translate("");

			// The per-kilogram quantity stays editable only while the record has not yet been
			// stored.
			if(!rohstoffpreis.IsNew)
				this.tbProKilogramm.Protected=true;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if(this.DialogResult==DialogResult.OK)
			{
				// Setting Cancel keeps the dialog open so the price can be corrected; nothing is
				// copied back to the record in that case.
				if(!this.tbWert.ValidateAndAcceptChanges())
				{
					e.Cancel=true;
				}
				else
				{
					base.OnClosing(e);
					rohstoffpreis.Bezeichnung=this.tbBezeichnung.Text;
					rohstoffpreis.Wert=this.tbWert.Value;
					rohstoffpreis.ProKilogramm=this.tbProKilogramm.Value;
					// The change date comes from the database connection rather than the local
					// clock.
					rohstoffpreis.LetzteÄnderung=(new FenvitoDate(User.Current.Datenbankverbindung.GetDateTime()));
				}
			}
			else
				base.OnClosing(e);
		}

		#region Vom Windows Form Designer generierter Code

		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.laÄnderungsdatum = new WindowsControlLibrary.FenvitoLabel();
			this.tbWert = new WindowsControlLibrary.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tbProKilogramm = new WindowsControlLibrary.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Bezeichnung";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(120, 56);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(224, 21);
			this.tbBezeichnung.TabIndex = 2;
			this.tbBezeichnung.Text = "";
			// 
			// laÄnderungsdatum
			// 
			this.laÄnderungsdatum.Location = new System.Drawing.Point(8, 24);
			this.laÄnderungsdatum.Name = "laÄnderungsdatum";
			this.laÄnderungsdatum.Size = new System.Drawing.Size(344, 23);
			this.laÄnderungsdatum.TabIndex = 3;
			this.laÄnderungsdatum.Text = "<Änderungsdatum>";
			// 
			// tbWert
			// 
			this.tbWert.AllowEmpty = false;
			this.tbWert.AllowZero = false;
			this.tbWert.BackColor = System.Drawing.SystemColors.Window;
			this.tbWert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWert.Format = "n2";
			this.tbWert.Location = new System.Drawing.Point(120, 88);
			this.tbWert.MaxLength = 19;
			this.tbWert.MaxValue = new System.Decimal(new int[] {
																										1316134902,
																										2328,
																										0,
																										65536});
			this.tbWert.MinValue = new System.Decimal(new int[] {
																										1316134902,
																										2328,
																										0,
																										-2147418112});
			this.tbWert.Name = "tbWert";
			this.tbWert.Size = new System.Drawing.Size(72, 21);
			this.tbWert.TabIndex = 4;
			this.tbWert.Text = "0,00";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.TabIndex = 3;
			this.label3.Text = "Preis";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "€";
			// 
			// tbProKilogramm
			// 
			this.tbProKilogramm.AllowEmpty = false;
			this.tbProKilogramm.AllowZero = false;
			this.tbProKilogramm.BackColor = System.Drawing.SystemColors.Window;
			this.tbProKilogramm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProKilogramm.Format = "n2";
			this.tbProKilogramm.Location = new System.Drawing.Point(256, 88);
			this.tbProKilogramm.MaxLength = 19;
			this.tbProKilogramm.MaxValue = new System.Decimal(new int[] {
																												 1316134902,
																												 2328,
																												 0,
																												 65536});
			this.tbProKilogramm.MinValue = new System.Decimal(new int[] {
																												 1316134902,
																												 2328,
																												 0,
																												 -2147418112});
			this.tbProKilogramm.Name = "tbProKilogramm";
			this.tbProKilogramm.Size = new System.Drawing.Size(56, 21);
			this.tbProKilogramm.TabIndex = 1001;
			this.tbProKilogramm.Text = "0,00";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(320, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "kg";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(224, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 23);
			this.label5.TabIndex = 1002;
			this.label5.Text = "/";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.laÄnderungsdatum);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.tbProKilogramm);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbWert);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(378, 127);
			this.groupBox1.TabIndex = 1003;
			this.groupBox1.TabStop = false;
			// 
			// RohstoffpreiseEingabeDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(378, 167);
			this.Controls.Add(this.groupBox1);
			this.Name = "RohstoffpreiseEingabeDlg";
			this.Text = "Rohstoffpreis";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}


	public class Rohstoffpreis : IDatensatz, WindowsControlLibrary.IDatabaseRow
	{
		private int id;

		private string bezeichnung;
		private decimal wert;
		/// <summary>
		/// A new record starts with a quantity of 1, which the dialog shows and lets the user
		/// change before the first save.
		/// </summary>
		private decimal proKilogramm = 1m;
		private FenvitoDate letzteÄnderung;

		private bool modified = false;

		public int ID
		{
			get
			{
				return this.id;
			}
		}

		public string Bezeichnung
		{
			get
			{
				return this.bezeichnung;
			}
			set
			{
				bezeichnung = value;
			}
		}

		public decimal Wert
		{
			get
			{
				return this.wert;
			}
			set
			{
				wert = value;
			}
		}

		public decimal ProKilogramm
		{
			get
			{
				return this.proKilogramm;
			}
			set
			{
				proKilogramm = value;
			}
		}

		public FenvitoDate LetzteÄnderung
		{
			get
			{
				return this.letzteÄnderung;
			}
			set
			{
				letzteÄnderung = value;
			}
		}

		public Rohstoffpreis()
		{
		}
		public Rohstoffpreis(int id)
		{
			this.id=id;
			// If no row matches, the properties keep their defaults: null designation, price 0 and
			// quantity 1.
			using(IDataReaderEx rd=User.Current.Datenbankverbindung.getResultReaderEx("select * from Rohstoffpreise where RohstoffpreisID="+ID))
			{
				if(rd.Read())
				{
					Bezeichnung=rd.GetString("aBezeichnung");
					Wert=rd.GetDecimal("fpWert");
					ProKilogramm=rd.GetDecimal("fpProKilogramm");
					LetzteÄnderung=rd.GetFenvitoDate("dateLetzteAenderung");
				}
			}
		}

		public void Save()
		{
			Parameter[] parms=new Parameter[]
				{
					new Parameter("aBezeichnung",Bezeichnung),
					new Parameter("fpWert",Wert),
					new Parameter("fpProKilogramm",ProKilogramm),
					new Parameter("dateLetzteAenderung",LetzteÄnderung)
				};
			// Insert stores the returned ID, so IsNew becomes false and a second Save on the same
			// object updates instead.
			if(this.IsNew)
				this.id=User.Current.Datenbankverbindung.InsertValues_ID("Rohstoffpreise",parms);
			else
				User.Current.Datenbankverbindung.UpdateValues("Rohstoffpreise","RohstoffpreisID="+ID,parms);
		}

		public bool IsNew
		{
			get
			{
				return !DatensatzToolkit.IsValidID(this.id);
			}
		}

		public bool Modified
		{
			get
			{
				// Only SetModified and Reject change this flag; Save and the constructors leave it
				// as it is.
				return modified;
			}
		}

		public void SetModified()
		{
			this.modified=true;
		}

		public void Reject()
		{
			this.modified=false;
		}

		public void Delete()
		{
			try
			{
				// A duplicate-entry error from the delete is rethrown as an ApplicationException
				// saying the material is already in use, with the original error kept as inner
				// exception.
				User.Current.Datenbankverbindung.DeleteRow("Rohstoffpreise","RohstoffpreisID="+ID);
			}
			catch(FenvitoDuplicateEntryException ex)
			{
				throw new System.ApplicationException(Sprachtools.Translate("Dieser Rohstoff kann nicht gelöscht werden da er bereits verwendet wird"),ex);
			}
		}

		/// <summary>
		/// Replaced by a new array on each GetAll call, so an array returned earlier is not
		/// refreshed.
		/// </summary>
		static Rohstoffpreis[] liste;
		public static Rohstoffpreis GetByID(int id)
		{
			// Reloads every row on each call and scans linearly; returns null when no ID matches.
			foreach(Rohstoffpreis RP in GetAll())
			{
				if(RP.ID==id)
					return RP;
			}
			return null;
		}
		public static Rohstoffpreis[] GetAll()
		{
			using(IDataReaderEx rd=User.Current.Datenbankverbindung.getResultReaderEx("select RohstoffpreisID from Rohstoffpreise"))
			{
				// The array is sized from the reader's row count before reading, and count fills
				// it in row order.
				liste=new Rohstoffpreis[rd.Rows];
				int count=0;
				while(rd.Read())
				{
					Rohstoffpreis RP=new Rohstoffpreis(rd.GetInt32("RohstoffpreisID"));
					liste[count++]=RP;
				}
			}
			return liste;
		}

		public override string ToString()
		{
			// List controls that display items through ToString show the designation.
			return this.Bezeichnung;
		}
	}
}
