/*
 * Provides a search panel that lists Anrede records whose fields start with the typed search
 * terms. Typing in tbSuchText starts a half-second timer, and its tick runs SucheBeginnen with the
 * current text. That method escapes the text, builds one shared WHERE clause, counts the matches
 * for the status label, and then loads at most DisplayMax rows into AnredeListView. dbConn must be
 * set through DataBase before any search can run.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using Fenvito.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace AnredeModul
{
	/// <summary>
	/// Summary description for AnredeSuchPanel.
	/// </summary>
	public class AnredeSuchPanel : SuchPanel
	{
		#region Fields
		private const String AlleFelder = "Alle Felder";
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		public FocusableGroupBox ZahlungsbedingungGroupBox;
		private System.Windows.Forms.ColumnHeader chAnrede;
		private System.Windows.Forms.ColumnHeader chGeschlecht;
		private System.Windows.Forms.ColumnHeader chBriefAnrede;
		private System.Windows.Forms.ColumnHeader chTextAnrede;
		private System.Windows.Forms.GroupBox AnredeGroupBox;
		public WindowsControlLibrary.FenvitoListView AnredeListView;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Caps how many rows a search loads into the list. It is also the threshold at which
		/// DisplayResultStatus reports that results were cut off.
		/// </summary>
		private int displayMax = 5000;
		SuchergebnisLabel tbSearchResult;
		#endregion

		#region Constructor, Destructor

		public AnredeSuchPanel()
		{
			InitializeComponent();
			// Without a current user the constructor returns here, so the custom columns are not
			// added to the list.
			if(User.Current == null) return;
			InitializeCustomColumns(AnredeListView);
		}

		#endregion

		#region Properties
		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}

		public DB_Connection DataBase
		{
			set
			{
				this.dbConn = value;
			}
		}
		#endregion

		#region Methods

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Vom WindowsDesigner generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(components);
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSearchResult = new SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.AnredeGroupBox = new System.Windows.Forms.GroupBox();
			this.AnredeListView = new WindowsControlLibrary.FenvitoListView();
			this.chAnrede = new System.Windows.Forms.ColumnHeader();
			this.chGeschlecht = new System.Windows.Forms.ColumnHeader();
			this.chBriefAnrede = new System.Windows.Forms.ColumnHeader();
			this.chTextAnrede = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.AnredeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0))); this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(320, 22);
			this.tbSearchResult.TabIndex = 18;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(192, 21);
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.Text = "";
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			// 
			// AnredeGroupBox
			// 
			this.AnredeGroupBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.AnredeGroupBox.Controls.Add(this.AnredeListView);
			this.AnredeGroupBox.Location = new System.Drawing.Point(0, 80);
			this.AnredeGroupBox.Name = "AnredeGroupBox";
			this.AnredeGroupBox.Size = new System.Drawing.Size(336, 320);
			this.AnredeGroupBox.TabIndex = 2;
			this.AnredeGroupBox.TabStop = false;
			this.AnredeGroupBox.Text = "Anrede";
			// 
			// AnredeListView
			// 
			this.AnredeListView.AllowColumnReorder = true;
			this.AnredeListView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.AnredeListView.BackColor = System.Drawing.SystemColors.Window;
			this.AnredeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chAnrede,
																							  this.chGeschlecht,
																							  this.chBriefAnrede,
																							  this.chTextAnrede});
			this.AnredeListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.AnredeListView.FullRowSelect = true;
			this.AnredeListView.GridLines = true;
			this.AnredeListView.HideSelection = false;
			this.AnredeListView.Location = new System.Drawing.Point(3, 18);
			this.AnredeListView.Name = "AnredeListView";
			this.AnredeListView.Protected = false;
			this.AnredeListView.Size = new System.Drawing.Size(330, 299);
			this.AnredeListView.TabIndex = 1;
			this.AnredeListView.View = System.Windows.Forms.View.Details;
			// 
			// chAnrede
			// 
			this.chAnrede.Text = "Anrede";
			this.chAnrede.Width = 80;
			// 
			// chGeschlecht
			// 
			this.chGeschlecht.Text = "Geschlecht";
			this.chGeschlecht.Width = 100;
			// 
			// chBriefAnrede
			// 
			this.chBriefAnrede.Text = "Briefanrede";
			this.chBriefAnrede.Width = 100;
			// 
			// chTextAnrede
			// 
			this.chTextAnrede.Text = "Textanrede";
			this.chTextAnrede.Width = 100;
			// 
			// AnredeSuchPanel
			// 
			this.Controls.Add(this.AnredeGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Extended = true;
			this.Name = "AnredeSuchPanel";
			this.Size = new System.Drawing.Size(336, 400);
			this.groupBox1.ResumeLayout(false);
			this.AnredeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion	

		public override void SuchfeldFokussieren()
		{
			this.tbSuchText.Focus();
		}

		/// <summary>
		/// Starting a search with the current search text.
		/// </summary>
		public override void SucheBeginnen()
		{
			SucheBeginnen( tbSuchText.Text, AlleFelder);
		}

		/// <summary>
		/// For example, with DisplayMax 5000 a count of 6000 shows the "only the first 5000"
		/// message, 0 shows "none found", and 42 shows "Datensätze: 42".
		/// </summary>
		private void DisplayResultStatus(int count)
		{
			if(count>DisplayMax)
			{
				this.tbSearchResult.Text = Sprachtools.Translate("Zu viele Datensätze gefunden ({0}). Es werden nur die ersten {1} angezeigt.", count, DisplayMax);
			}
			else
			{
				if (count == 0) 
					this.tbSearchResult.Text = Sprachtools.Translate("Keine Datensätze gefunden.");
				else
					this.tbSearchResult.Text = Sprachtools.Translate("Datensätze: {0}",count);
			}
		}

		/// <summary>
		/// Searching for Anrede, according to the search text
		/// </summary>
		private void SucheBeginnen(string search, string searchLocation)
		{
			// Without a connection the search does nothing, and the list keeps its previous items.
			if(dbConn == null)
				return;

			// Backslashes are doubled first so that the escape backslashes added by the following
			// replacements are not doubled again.
			search = search.Replace("\\", "\\\\");
			search = search.Replace("_", "\\_");
			search = search.Replace(' ', ' ');
			search = search.Replace("%", "\\%");
			search = search.Replace("'", "''");
			search = search.Replace("\"", "\\\"");
			// The user's * and ? become SQL wildcards only after literal % and _ were escaped. For
			// example, "Fr*_" becomes "Fr*\_" and then "Fr%\_".
			search = search.Replace('*', '%');
			search = search.Replace('?', '_');
			AnredeListView.Items.Clear();
			IList zeilen = null;
			string query= " from Anrede a where 0=0 ";

			// Each '/'-separated term adds its own AND group, so every term must match. For
			// example, "He/m" needs one field starting with "He" and one starting with "m".
			string[] parts = search.Split('/');
			foreach(string s in parts)
			{
				query += "and(";
				// Switch Abfrage mit SucheIn Combobox
				switch (searchLocation)
				{
					case AlleFelder:
						// The term is matched as a prefix against any of the four columns.
						query += "a.aAnrede like '"+s+"%' or a.eGeschlecht like '"+s+"%' or a.aBriefAnrede like '"+s+"%' or a.aTextAnrede like '"+s+"%'";
						break;
					}
				query += ")";
			}

			// The count runs on the full filter without a limit, so the status can report more
			// records than the list shows.
			int anzahlDatens = int.Parse(dbConn.gettext(" select count(distinct a.AnredeID) "+query));

			DisplayResultStatus(anzahlDatens);

			// CustomColumns sits between the five fixed columns and FROM, which is why
			// FillCustomColumns below starts reading at index 5.
			zeilen = dbConn.getmore(" select AnredeID, aAnrede, eGeschlecht, aBriefAnrede, aTextAnrede " + 
										CustomColumns + 
							query+" group by AnredeID limit " + DisplayMax);
			foreach(IList item in zeilen)
			{
				ListViewItem ch = new ListViewItem();
				ch.Tag = int.Parse(item[0].ToString());
				ch.Text = item[1].ToString();
				// The stored gender number is cast to Anrede.Geschlechter, and the enum name is
				// shown.
				ch.SubItems.Add( ((Anrede.Geschlechter)int.Parse(item[2].ToString()) ).ToString());
				ch.SubItems.Add( item[3].ToString());
				ch.SubItems.Add( item[4].ToString() );
          		FillCustomColumns(ch, item, 5);
				AnredeListView.Items.Add(ch);
			}
		
		}

		/// <summary>
		/// Combobox not in use right now. If it would be in use some day, it should change the 
		/// "Anzeige-Felder" in the listbox component. 
		/// </summary>
		private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			SucheBeginnen( tbSuchText.Text , AlleFelder);			
		}
		
		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			tbSearchResult.Text = Sprachtools.Translate("");
			// The timer is started only if it is not already running, so the search fires 500 ms
			// after the first keystroke of a burst, not the last. It then uses whatever text is
			// present at that moment.
			if(!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;// 0.5s
				suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped before searching so that the next text change can start a new
			// delay.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}
		#endregion


		#region Properties impl
		public override FenvitoListView ActiveListView
		{
			get{ return AnredeListView; }
		}
		#endregion
	}
}
