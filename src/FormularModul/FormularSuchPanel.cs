/*
 * A WinForms search panel that looks up forms in the Formulare table and lists their name, decoded
 * ID parts, date and version. Typing restarts a 750 ms delay timer, while Return, a new search
 * field or a new group choice search at once; every route ends in SucheBeginnen, which does
 * nothing until Init has supplied the user and database connection. The search text is split into
 * terms, turned into a LIKE query, optionally limited to a category subtree and an ID range, and
 * run with a row limit of DisplayMax. List selection and activation are passed on as the panel's
 * own events, with a short timer delaying the "nothing selected" case.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace FormularModul
{
	/// <summary>
	/// Zusammenfassung für FormularSuchPanel.
	/// </summary>
	///
	public class FormularSuchPanel: SuchPanel
	{
		#region Private Konstanten
		private const string csAlleFelder = "Alle Felder";
		private const string csName = "Name";
		private const string csModul = "Modul" ;
		#endregion

		/// <summary>
		/// Raised once per executed search and shown next to the SQL in tbQuery, so repeated
		/// queries can be told apart.
		/// </summary>
		private int counter = 0;
		/// <summary>
		/// Set by Init; SucheBeginnen() ignores every trigger until then, including the events
		/// fired while the designer code fills the controls.
		/// </summary>
		private bool bInitDone = false;
		
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private WindowsControlLibrary.FenvitoLabel label16;
		protected internal WindowsControlLibrary.FenvitoTextBox tbSuchText;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private WindowsControlLibrary.FenvitoComboBox cbSuchFelder;
		private System.Windows.Forms.GroupBox GroupBox;
		private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.ColumnHeader chVariante;
		private System.Windows.Forms.ColumnHeader chModul;
		private System.Windows.Forms.ColumnHeader chMaske;
		private System.Windows.Forms.ColumnHeader chSubmaske;
		private System.Windows.Forms.ColumnHeader chDatum;
		private System.Windows.Forms.ColumnHeader chVersion;
		protected internal WindowsControlLibrary.FenvitoListView lvPrimary;
		private System.Windows.Forms.TextBox tbQuery;
        private KategorienPicker ucFormulargruppe;
		
		private System.Windows.Forms.Timer SelectionTimer;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Verwendung einschränken
		/// <summary>
		/// Inclusive FormularID bounds filled by Tools.GetMinMaxSubmaske; used only while
		/// formularFilter is non-zero.
		/// </summary>
		private int minID = 0;
		private int maxID = 0;

		private int formularFilter = 0;
		/// <summary>
		/// Schränkt die Auswahl der Formulare auf zulässige Formulare ein.
		/// </summary>
		/// <param name="formularFilter">
		/// 0	Anzeige aller Formulare, sonst Einschränkung auf den zugehörigen ID-Bereich
		/// </param>
		public void SetFormularFilter(int formularFilter)
		{
			// Only stores the range; the list keeps its old rows until the next search runs.
			this.formularFilter = formularFilter;
			Tools.GetMinMaxSubmaske(formularFilter, out minID, out maxID);
		}
		#endregion

		private int displayMax = 200;

		public FormularSuchPanel()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// Suchfelder einfügen
			cbSuchFelder.Items.Add(csAlleFelder);
			cbSuchFelder.Items.Add(csName);
			cbSuchFelder.SelectedIndex = 0;

			ucFormulargruppe.KategorienTyp = KategorienTyp.FormularKategorien;

			// Types are in column order: Name, Var, Modul, Maske, SubM, Datum, Version; they drive
			// how lvPrimary sorts each column.
			lvPrimary.SetColumnTypes(
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Integer,
				FenvitoColumnTypes.String,
				FenvitoColumnTypes.Integer,
				FenvitoColumnTypes.Integer,
				FenvitoColumnTypes.Date,
				FenvitoColumnTypes.Integer				
				);

			lvPrimary.SortBy(0, true);
			ucFormulargruppe.KategorienTyp = KategorienTyp.WarenKategorien;
		}

		/// <summary>
		/// Must be called before any search can run.
		/// </summary>
		public void Init(Benutzerverwaltung.User user)
		{
			dbConn = user.Datenbankverbindung;
			ucFormulargruppe.User = user;
			ucFormulargruppe.KategorienTyp = KategorienTyp.FormularKategorien;
			bInitDone = true;
			// The designer presets tbSuchText to "*", so this first search lists all forms:
			// Splitter turns "*" into "%", the trailing % is removed, and the condition becomes
			// f.aName LIKE '%'.
			SucheBeginnen();
		}

		#region Component Designer generierter Code 

		/// <summary>
		/// Bereinigung der verwendeten Ressourcen.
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.ucFormulargruppe = new WindowsControlLibrary.KategorienPicker();
			this.label16 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cbSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
			this.GroupBox = new System.Windows.Forms.GroupBox();
			this.tbQuery = new System.Windows.Forms.TextBox();
			this.lvPrimary = new WindowsControlLibrary.FenvitoListView();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chVariante = new System.Windows.Forms.ColumnHeader();
			this.chModul = new System.Windows.Forms.ColumnHeader();
			this.chMaske = new System.Windows.Forms.ColumnHeader();
			this.chSubmaske = new System.Windows.Forms.ColumnHeader();
			this.chDatum = new System.Windows.Forms.ColumnHeader();
			this.chVersion = new System.Windows.Forms.ColumnHeader();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.SelectionTimer = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.GroupBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 416);
			this.panel1.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Controls.Add(this.ucFormulargruppe);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cbSuchFelder);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(394, 96);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Suche";
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(84, 44);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(180, 21);
			this.tbSuchText.TabForwardHandling = false;
			this.tbSuchText.TabIndex = 0;
			this.tbSuchText.Text = "*";
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			this.tbSuchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSuchText_KeyDown);
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 72);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(256, 17);
			this.tbSearchResult.TabIndex = 8;

			// 
			// ucFormulargruppe
			// 
			this.ucFormulargruppe.Location = new System.Drawing.Point(84, 20);
			this.ucFormulargruppe.Name = "ucFormulargruppe";
			this.ucFormulargruppe.Size = new System.Drawing.Size(300, 21);
			this.ucFormulargruppe.TabIndex = 2;
			this.ucFormulargruppe.AuswahlGeändert += new System.EventHandler(this.ucFormulargruppe_AuswahlGeändert);

			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 20);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(56, 20);
			this.label16.TabIndex = 0;
			this.label16.Text = "Gruppe";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.TabIndex = 3;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbSuchFelder
			// 
			this.cbSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSuchFelder.Location = new System.Drawing.Point(272, 44);
			this.cbSuchFelder.Name = "cbSuchFelder";
			this.cbSuchFelder.Size = new System.Drawing.Size(112, 23);
			this.cbSuchFelder.TabIndex = 1;
			this.cbSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cbSuchFelder_SelectedIndexChanged);
			// 
			// GroupBox
			// 
			this.GroupBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.GroupBox.Controls.Add(this.tbQuery);
			this.GroupBox.Controls.Add(this.lvPrimary);
			this.GroupBox.ForeColor = System.Drawing.Color.Black;
			this.GroupBox.Location = new System.Drawing.Point(0, 96);
			this.GroupBox.Name = "GroupBox";
			this.GroupBox.Size = new System.Drawing.Size(394, 320);
			this.GroupBox.TabIndex = 2;
			this.GroupBox.TabStop = false;
			this.GroupBox.Text = " Formulare";
			// 
			// tbQuery
			// 
			this.tbQuery.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.tbQuery.BackColor = System.Drawing.Color.Aqua;
			this.tbQuery.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbQuery.Location = new System.Drawing.Point(8, 192);
			this.tbQuery.Multiline = true;
			this.tbQuery.Name = "tbQuery";
			this.tbQuery.ReadOnly = true;
			this.tbQuery.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbQuery.Size = new System.Drawing.Size(378, 96);
			this.tbQuery.TabIndex = 1;
			this.tbQuery.Text = "Query";
			this.tbQuery.Visible = false;
			// 
			// lvPrimary
			// 
			this.lvPrimary.AllowColumnReorder = true;
			this.lvPrimary.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.lvPrimary.BackColor = System.Drawing.SystemColors.Window;
			this.lvPrimary.Columns.AddRange(new ColumnHeader[] {
            this.chName,
            this.chVariante,
            this.chModul,
            this.chMaske,
            this.chSubmaske,
            this.chDatum,
            this.chVersion});
			this.lvPrimary.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPrimary.FullRowSelect = true;
			this.lvPrimary.GridLines = true;
			this.lvPrimary.HideSelection = false;
			this.lvPrimary.Location = new System.Drawing.Point(3, 24);
			this.lvPrimary.Name = "lvPrimary";
			this.lvPrimary.Protected = false;
			this.lvPrimary.Size = new System.Drawing.Size(388, 292);
			this.lvPrimary.TabIndex = 0;
			this.lvPrimary.UseCompatibleStateImageBehavior = false;
			this.lvPrimary.View = System.Windows.Forms.View.Details;
			this.lvPrimary.SelectedIndexChanged += new System.EventHandler(this.lvPrimary_SelectedIndexChanged);
			this.lvPrimary.ItemActivate += new System.EventHandler(this.lvPrimary_ItemActivate);
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 100;
			// 
			// chVariante
			// 
			this.chVariante.Text = "Var";
			this.chVariante.Width = 45;
			// 
			// chModul
			// 
			this.chModul.Text = "Modul";
			this.chModul.Width = 100;
			// 
			// chMaske
			// 
			this.chMaske.Text = "Maske";
			this.chMaske.Width = 50;
			// 
			// chSubmaske
			// 
			this.chSubmaske.Text = "SubM";
			this.chSubmaske.Width = 45;
			// 
			// chDatum
			// 
			this.chDatum.Text = "Datum";
			this.chDatum.Width = 125;
			// 
			// chVersion
			// 
			this.chVersion.Text = "Version";
			this.chVersion.Width = 54;
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Interval = 750;
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// SelectionTimer
			// 
			this.SelectionTimer.Tick += new System.EventHandler(this.SelectionTimer_Tick);
			// 
			// FormularSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "FormularSuchPanel";
			this.Size = new System.Drawing.Size(394, 416);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.GroupBox.ResumeLayout(false);
			this.GroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Eigenschaften
		/// <summary>
		/// The base SuchPanel works with this list through the property.
		/// </summary>
		public override WindowsControlLibrary.FenvitoListView ActiveListView
		{
			get { return lvPrimary; }
		}

		/// <summary>
		/// Also the LIMIT of the query; when that many rows come back, a separate COUNT query
		/// supplies the total for the status text.
		/// </summary>
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}
		#endregion

        /// <summary>
        /// Restarting rather than merely starting the timer means the search runs 750 ms after the
        /// last keystroke.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			if (suchVerzögerungsTimer.Enabled)
				suchVerzögerungsTimer.Stop();
			suchVerzögerungsTimer.Start();
		}
		
		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void cbSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

        public override void SucheBeginnen()
        {
            // Stops a pending delayed search so a direct trigger does not run the same query
            // twice.
            if (suchVerzögerungsTimer.Enabled)
                suchVerzögerungsTimer.Stop();
            if (bInitDone)
                SucheBeginnen(tbSuchText.Text, cbSuchFelder.Text);
        }

        private void tbSuchText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == System.Windows.Forms.Keys.Return)
				SucheBeginnen();
		}

		public override void SuchfeldFokussieren()
		{
			tbSuchText.Focus();
		}

		private void ucFormulargruppe_AuswahlGeändert(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		/// <summary>
		/// WinForms reports a move from one item to another as a deselect followed by a select. The
		/// empty case only starts SelectionTimer, and every call first stops it, so the listener
		/// sees just the new selection unless the list really stays empty.
		/// </summary>
		private void lvPrimary_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectionTimer.Stop();
			switch(lvPrimary.SelectedItems.Count) 
			{
				case 0:
					SelectionTimer.Start();
					break;
				case 1:
					// Rows tagged "0" are selected without raising LVSelectedIndexChanged.
					string tag = lvPrimary.SelectedItems[0].Tag.ToString();
					if (tag == "0")
						return;
					OnLVSelectedIndexChanged(e);
					break;
				default:
					OnLVSelectedIndexChanged(e);
					break;
			}
		}

		/// <summary>
		/// Runs only when the list stayed empty for one timer interval; null is passed as the event
		/// arguments.
		/// </summary>
		private void SelectionTimer_Tick(object sender, System.EventArgs e)
		{
			SelectionTimer.Stop();
			OnLVSelectedIndexChanged(null);
		}

		public event EventHandler LVSelectedIndexChanged;
		protected virtual void OnLVSelectedIndexChanged(EventArgs e) 
		{ 
			if (LVSelectedIndexChanged != null) 
			{ 
				LVSelectedIndexChanged(this, e);
			} 
		}

		private void lvPrimary_ItemActivate(object sender, System.EventArgs e)
		{
			OnLVItemActivate(e);
		}

		public event EventHandler LVItemActivate;
		protected virtual void OnLVItemActivate(EventArgs e) 
		{ 
			if (LVItemActivate != null) 
			{ 
				LVItemActivate(this, e);
			} 
		}

        /// <summary>
        /// Picks one of three texts: a count above DisplayMax reports both numbers, zero a "none
        /// found" text, anything else the plain count.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
                this.tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate("Es wurden {0} Formulare gefunden, die ersten {1} werden angezeigt.", count, DisplayMax);
            else if (count == 0)
                this.tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate("Es wurden keine Formulare gefunden.");
            else
                this.tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate("Es wurden {0} Formulare gefunden.", count);
        }

        private string EscapeSearchString(string Search, bool Textbox)
		{
			string res = Search;
			StringBuilder escapedStr = new StringBuilder(Search.Length * 2);

			foreach (char chr in Search)
			{
				switch (chr)
				{
					case '\'':
						if (!Textbox)
							escapedStr.Append('\'');
						break;
					case '"':
						if (!Textbox)
							escapedStr.Append('\\');
						break;
					case '\\':
						if (!Textbox)
							escapedStr.Append('\\');
						break;
					case '%':
						escapedStr.Append('\\');
						break;
					case '_':
						escapedStr.Append('\\');
						break;
				}
				escapedStr.Append(chr);
			}
			res = escapedStr.ToString();
			res = res.Replace('*', '%');
			res = res.Replace('?', '_');
			return res;
		}

		/// <summary>
		/// Splits at spaces outside double quotes and prepares each term for a quoted SQL LIKE
		/// pattern. Example: foo "bar baz" q* gives foo, bar baz and q%. Outer spaces and quotes
		/// are trimmed. Then backslashes are doubled first, so those added for quotes are not
		/// doubled again. Single quotes are doubled, inner double quotes get a backslash, and the
		/// wildcards * and ? become % and _. Empty pieces are dropped.
		/// </summary>
		private string[] Splitter(string s)
		{
			int i = 0;
			int ix = 0;
			int lx = 0;

			char[] trimmer = {' ', '"'};
			bool inQuote = false; // Gibt an, ob wir uns gerade innerhalb von Anführungszeichen befinden.
			ArrayList arrl = new ArrayList();
			string t;

			foreach (char c in s)
			{
				if (c == '"')
				{
					// Sobald wir ein " finden, schalten wir die Variable inQuote um
					inQuote = !inQuote;
					// Quote characters are counted in ix too, so ix stays the index into s used by
					// Substring.
					ix ++;
				}
				else
				{
					if (c == ' ' & !inQuote)
					{
						// Unquotiertes Leerzeichen gefunden: das bisherige Wort wird getrimmt, maskiert und in die Liste übernommen
						t = s.Substring(lx, ix - lx).Trim(trimmer);
						t = t.Replace(@"\", @"\\");
						t = t.Replace(@"'", @"''");
						t = t.Replace("\"", "\\\"");
						t = t.Replace('*', '%');
						t = t.Replace('?', '_');
						if (t.Length > 0) arrl.Add(t);
						lx = ix + 1; // ... und der Beginn des nächsten Wortes wird gesetzt
					}
					ix += 1;
				}
			}

			// Adds the text after the last unquoted space, which no space closes.
			if (lx != ix)
			{
				// den verbliebenen letzten Substring noch hinzufügen
				t = s.Substring(lx, ix - lx).Trim(trimmer);
				t = t.Replace(@"\", @"\\");
				t = t.Replace(@"'", @"''");
				t = t.Replace("\"", "\\\"");
				t = t.Replace('*', '%');
				t = t.Replace('?', '_');
				if (t.Length > 0) arrl.Add(t);
			}

			i = 0;
			Array a = new string[arrl.Count];
			foreach (string varString in arrl)
			{
				a.SetValue(varString, i);
				i ++;
			}
			return (string[]) a;
		}

		private void SucheBeginnen(string search, string searchLocation)
		{
			char[] wchar = {'ä', 'ö', 'ü', 'ß'};
			string sWhere;
			string sFrom;

			// Returns without touching the list when no connection has been set.
			if (dbConn == null)
				return;

			search = search.Trim();
			if (search == "")
			{
				lvPrimary.Items.Clear();
				tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate("");
				return;
			}
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			string s1 = "";
			int selectId = 0;
			// Keeps the selected form's ID so the same row can be selected again if it is still in
			// the new result. The manual handler call sees an empty selection and starts
			// SelectionTimer.
			if (lvPrimary.SelectedItems.Count > 0)
			{
				selectId = (int)lvPrimary.SelectedItems[0].Tag;
				lvPrimary.SelectedItems[0].Selected = false;
				lvPrimary_SelectedIndexChanged(null, null);
			}
			lvPrimary.Items.Clear();
			counter++;
			tbSearchResult.Text = Fenvito.Globalization.Sprachtools.Translate("");
			string[] s = Splitter(search);
			
			// Input of only spaces or quotes gives no terms; the panel reports zero hits and
			// signals an empty selection.
			if (s.Length == 0)
			{
				DisplayResultStatus(0);
				OnLVSelectedIndexChanged(null);
				this.Cursor = System.Windows.Forms.Cursors.Default;
				return;
			}

			
			sFrom = " FROM Formulare f";
			sWhere = " WHERE (";

			
			// Each term gets its own parentheses and the terms are joined with AND. The first term
			// must match the start of the name, and later terms may match anywhere.
			for (int i = 0; i < s.Length; i++)
			{
				string t = s[i];
				
				if (i > 0)
				{
					sWhere += ")AND(";
				}
				// Collapses runs of % and drops a trailing % because "%" is appended below anyway;
				// "ab**" becomes ab%.
				while (t.IndexOf( "%%" ) > -1)
				{
					t = t.Replace("%%", "%");
				}

				if (t.EndsWith("%"))
					t = t.Remove(t.Length - 1, 1);

				switch (searchLocation)
				{
					case csAlleFelder:
							// The lower-cased term is also tried with ä, ö, ü and ß spelled as ae,
							// oe, ue and ss, ORed inside the same parentheses. Example: Müller
							// gives f.aName LIKE 'Müller%' OR f.aName LIKE 'mueller%'.
							sWhere += "f.aName LIKE '" + (i == 0 ? "" : "%") + t + "%'";

						s1 = t.ToLower();
						if (s1.IndexOfAny(wchar) > -1)
						{
							s1 = s1.Replace("ä", "ae");
							s1 = s1.Replace("ö", "oe");
							s1 = s1.Replace("ü", "ue");
							s1 = s1.Replace("ß", "ss");
							sWhere += " OR f.aName LIKE '" + (i == 0 ? "" : "%") + s1 + "%'";
						}
						break;
					case csName:
						if (i == 0)
						{
							sWhere += "f.aName LIKE '" + t + "%'";
						}
						else
							sWhere += "f.aName LIKE '%" + t + "%'";
						break;
					case csModul:
						try
						{
							t = t.Replace("%", "");
							t = t.Replace("_", "");
							int lid = int.Parse( t );
							sWhere += "f.FormularID >= " + lid;
						}
						catch
						{
							DisplayResultStatus(0);
							OnLVSelectedIndexChanged(null);
							this.Cursor = System.Windows.Forms.Cursors.Default;
							return;
						}

						break;
				}
			}

			sWhere += ")";

			Kategorie kat;
			// Only when the picker's KategorienID exceeds the numeric value of
			// KategorienTyp.FormularKategorien. The lft/rgt bounds under the same root take the
			// chosen category and every category nested within it, joined to the form through
			// FormularGrpID.
			if (ucFormulargruppe.KategorienID > (int)KategorienTyp.FormularKategorien)
			{
				sFrom += ",Kategorien k";
				kat = ucFormulargruppe.Kategorie;
				sWhere = sWhere +
					" AND k.root=" + kat.Root +
					" AND k.lft>=" + kat.Left +
					" AND k.rgt<=" + kat.Right +
					" AND k.KategorienID=f.FormularGrpID";
			}

			if (formularFilter != 0)
			{
				sWhere += " AND f.FormularID>=" + minID + " AND f.FormularID<=" + maxID;
			}

			string sql = "SELECT f.FormularID,f.aName,f.Timestamp,f.Version" +sFrom + sWhere + " ORDER BY aName,FormularID LIMIT " + DisplayMax;
			
			// tbQuery is hidden by default but shows the final SQL and the search counter.
			tbQuery.Text = Fenvito.Globalization.Sprachtools.Translate("{0} {1}", sql, counter);

			DataReaderEx r = dbConn.getResultReaderEx(sql);
			int nCount = 0;
			try
			{
			while (r.Read())
			{
				int id = r.GetInt32(0);
				// Tag holds the FormularID as an int; the cast in the selection restore above
				// relies on this.
				ListViewItem lvItem = new ListViewItem(r.GetString(1));

				lvItem.Tag = id;
				int iModul, iMaske, iSubmaske, iVariante;
				// Splits the ID into module, mask, submask and variant for the columns; the module
				// is shown by its ModulNummer name.
				Tools.DecodeID(id, out iModul, out iMaske, out iSubmaske, out iVariante);

				lvItem.SubItems.Add(iVariante.ToString());
				lvItem.SubItems.Add(Enum.GetName(typeof(ModulNummer), iModul));
				lvItem.SubItems.Add(iMaske.ToString());
				lvItem.SubItems.Add(iSubmaske.ToString());
				lvItem.SubItems.Add(r.GetDateTime(2).ToString());
				lvItem.SubItems.Add(r.GetString(3));

				lvPrimary.Items.Add(lvItem);
				if (id == selectId)
				{
					lvItem.Selected = true;
				}
				nCount++;
			}
			}
			finally
			{
				// The reader is closed even if filling a row throws.
				r.Close();
			}
			if (nCount >= displayMax)
			{
				// Reuses the same FROM and WHERE without ORDER BY or LIMIT, so the status can
				// report the full number of matches.
				string countSql = "SELECT COUNT(FormularID)" + sFrom + sWhere;
				DisplayResultStatus(int.Parse(dbConn.gettext(countSql)));
			}
			else
				DisplayResultStatus(nCount);

			this.Cursor = Cursors.Default;

		}



	}
}
