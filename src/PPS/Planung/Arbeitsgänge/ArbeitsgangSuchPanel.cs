/*
 * Lists work operations (Arbeitsgänge) matching the search text and filters as rows of a list
 * view. Text, search mode, status radio buttons and resource picker all route changes through
 * SucheBeginnenBeiAutoSuche. SucheBeginnen builds one SQL statement from these inputs, reads it
 * into the list and stores each operation's ID in the row's Tag. The selection properties rebuild
 * Arbeitsgang objects from those Tag IDs. The isLoading flag keeps searches from running until the
 * constructor has filled the combo boxes and set the column types.
 */
namespace PPS.Planung.Arbeitsgänge
{
	#region using

	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;

	using WCL = WindowsControlLibrary;
	using Fenvito.Base;
	using WindowsControlLibrary;
	using Benutzerverwaltung;
	using WindowsControlLibrary.SpecialControls;
	using Fenvito.Globalization;
	#endregion

	/// <summary>
	/// Zusammenfassung für ArbeitsgangSuchPanel.
	/// </summary>
	public class ArbeitsgangSuchPanel : SuchPanel
	{
		#region Konstanten

		/// <summary>
		/// These texts are both the items of cobSuchArt and the case labels in SucheBeginnen, so a
		/// changed text changes which branch a selection reaches.
		/// </summary>
		public const string METHOD_ALL = "Alle Felder";
		public const string METHOD_NUMBER = "Nummer";
		public const string METHOD_BEZEICHNUNG = "Bezeichnung";
		public const string METHOD_BESCHREIBUNG = "Beschreibung";

		#endregion

		#region Steuerelemente

		private System.Windows.Forms.GroupBox ergebnisBox;
		private System.Windows.Forms.Button buErweitern;
		private WindowsControlLibrary.FenvitoListView lvArbeitsgänge;
		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chEigen;
		private System.Windows.Forms.ColumnHeader chFremd;
		private System.Windows.Forms.ColumnHeader chGleichzeitig;
		private System.Windows.Forms.ColumnHeader chRüstzeit;
		private System.Windows.Forms.ColumnHeader chDurchlaufzeit;
		private System.Windows.Forms.ColumnHeader chTSMasch;
		private System.Windows.Forms.ColumnHeader chWartezeit;
		private System.Windows.Forms.ColumnHeader chTransportzeit;
		private WindowsControlLibrary.FenvitoComboBox cobSuchArt;
		private WindowsControlLibrary.FenvitoTextBox tbSuche;
		private WindowsControlLibrary.FenvitoLabel laSuche;
		private WindowsControlLibrary.FenvitoLabel resultLabel;
		private System.Windows.Forms.GroupBox gbResFilter;
		private WindowsControlLibrary.FenvitoComboBox cobResTyp;
		private RessourcenPicker ucResPick;
		private System.Windows.Forms.Panel panel1;
		private WindowsControlLibrary.FenvitoRadioButton rbGesperrt;
		private WindowsControlLibrary.FenvitoRadioButton rbFreigeschaltet;
		private WindowsControlLibrary.FenvitoRadioButton rbAlle;
		private System.Windows.Forms.Button buErwSuchEinst;
		private System.Windows.Forms.GroupBox suchBox;

		#endregion

		#region von der Basisklasse

		/// <summary>
		/// The getter re-reads User.Current and its connection into user and dbConn on every
		/// access; the setter ignores the assigned value and stores User.Current instead.
		/// </summary>
		public override User User
		{
			get
			{
                user = User.Current;
                dbConn = User.Current.Datenbankverbindung;
                return User.Current;
			}

			set
			{
				base.User = User.Current;
				if (User.Current != null)
				{
					dbConn = User.Current.Datenbankverbindung;
				}
			}
		}

		public override FenvitoListView ActiveListView
		{
			get
			{
				return this.lvArbeitsgänge;
			}
		}
		#endregion

		#region Eigenschaften

		/// <summary>
		/// Only setting true writes the blue hint; setting false leaves the label text as it was.
		/// </summary>
		public bool MultiSelect { get { return lvArbeitsgänge.MultiSelect; } set { lvArbeitsgänge.MultiSelect = value; if (value) { resultLabel.ForeColor = Color.Blue; resultLabel.Text = "Halten Sie die Strg-Taste gedrückt, um mehrere Arbeitsgänge auszuwählen."; } } }

		#endregion

		#region Konstruktor/Loader

		public ArbeitsgangSuchPanel()
		{
			// Set before InitializeComponent because setting cobSuchArt.Text below fires
			// SelectedIndexChanged, and SucheBeginnen must return early until the column types are
			// in place.
			isLoading = true;
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// Spaltenbreiten laden / setzen.
			if (User.Current != null)
			{
				// Suchart-Items hinzufügen
				cobSuchArt.Items.AddRange(new string[] { METHOD_ALL, METHOD_NUMBER, METHOD_BEZEICHNUNG, METHOD_BESCHREIBUNG });
				cobResTyp.Items.AddRange(new object[] {StrukturTyp.Maschine,
														StrukturTyp.Betriebsmittel,
														StrukturTyp.Arbeitsplatz,
														StrukturTyp.Arbeitskraft,
														StrukturTyp.Profil,
														StrukturTyp.Standort});
				Strukturen.TypNamenAnzeigen(cobResTyp);
				cobSuchArt.Text = METHOD_ALL;

				FenvitoColumnTypes numbertype;
				// The number column is typed Integer only when bAlpha for 'arbeitsgang' reads
				// exactly "0"; any other result, including no row, gives String.
				if (User.Current.Datenbankverbindung.gettext("SELECT bAlpha FROM laufendenummern WHERE aBez='arbeitsgang'") == "0")
					numbertype = FenvitoColumnTypes.Integer;
				else
					numbertype = FenvitoColumnTypes.String;

				// One type per designer column, in order: number, five text columns (name, status,
				// own, external, simultaneous), then the five time columns; the array length must
				// match the eleven headers.
				this.lvArbeitsgänge.SetColumnTypes(new[] { numbertype, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.String, FenvitoColumnTypes.Time, FenvitoColumnTypes.Time, FenvitoColumnTypes.Time, FenvitoColumnTypes.Time, FenvitoColumnTypes.Time });

				// Cleared only inside this branch, so without a current user isLoading stays true
				// and SucheBeginnen never queries.
				isLoading = false;
			}
		}
		#endregion

		/// <summary>
		/// Passing true checks "nur freigeschaltete" and protects all three status radio buttons;
		/// passing false releases them.
		/// </summary>
		public void ShowOnlyActivated(bool yes)
		{
			// Passing false does not change which button is checked; it only releases the
			// protection.
			if (yes)
				rbFreigeschaltet.Checked = true;
			rbAlle.Protected = yes;
			rbFreigeschaltet.Protected = yes;
			rbGesperrt.Protected = yes;
		}

		#region Letzte Suchauswahl

		/// <summary>
		/// Returns every row of the last result, selected or not, each as a new Arbeitsgang built
		/// from the int ID in its Tag.
		/// </summary>
		public ArrayList LetzteSuchauswahl
		{
			get
			{
				ArrayList res = new ArrayList();
				foreach (ListViewItem lvi in this.lvArbeitsgänge.Items)
				{
					res.Add(new Planung.Arbeitsgänge.Arbeitsgang((int)(lvi.Tag)));
				}
				return res;
			}
		}

		#endregion

		#region Ausgewählte

		/// <summary>
		/// The getter keeps only selected rows. The setter marks the first row whose Tag equals
		/// each operation's ID, ignores IDs not in the list and does not clear existing selections;
		/// an exception ends the loop silently, keeping selections made so far.
		/// </summary>
		public ArrayList GewaehlteArbeitsgänge
		{
			get
			{
				ArrayList res = new ArrayList();

				foreach (ListViewItem lvi in this.lvArbeitsgänge.Items)
				{
					if (lvi.Selected) res.Add(new Planung.Arbeitsgänge.Arbeitsgang((int)(lvi.Tag)));
				}
				return res;
			}
			set
			{
				try
				{
					foreach (Arbeitsgang a in value)
					{
						foreach (ListViewItem lvi in lvArbeitsgänge.Items)
						{
							if ((int)(lvi.Tag) == a.ID)
							{
								lvi.Selected = true;
								break;
							}
						}
					}
				}
				catch
				{
					// Nix am Hut
				}
			}
		}
		#endregion

		#region Vorauswahl setzen.

		public void VorauswahlSetzen(string nummer)
		{
			if (nummer != null)
			{
				// Changing the text raises TextChanged, which goes to SucheBeginnenBeiAutoSuche.
				this.tbSuche.Text = nummer;
			}
			else
			{
				this.tbSuche.Text = "".Translate();
			}
		}
		#endregion

		public override void SuchfeldFokussieren()
		{
			this.tbSuche.Focus();
			this.tbSuche.Select();
		}

		/// <summary>
		/// Zurücksetzt und erzeugt frisches Erweiterungszeugs, wenn man auf Erweitern drückt
		/// </summary>
		public override void Erweitern()
		{
			// Passes the button to the base class's OnErweitern.
			OnErweitern(this.buErweitern);
		}

		/// <summary>
		/// Sucht in der Datenbank nach den Arbeitsgängen und fügt sie ein.
		/// </summary>
		public override void SucheBeginnen()
		{
			// Falls noch geladen wird brechen wir ab
			if(isLoading)
				return;
			string s = this.tbSuche.Text;

			string statement = "";
			// DISTINCT collapses rows repeated by the resource joins. The LEFT JOIN keeps
			// operations without an Eigenleistung row; their el columns are null.
			statement += "SELECT Distinct ag.ARBEITSGANGID as AGID ";
			statement += ", ag.AARBEITSGANGNUMMER";
			statement += ", ag.ABEZEICHNUNG";
			statement += ", ag.BSTATUS";
			statement += ", ag.BEIGENLEISTBAR";
			statement += ", ag.BFREMD";
			statement += ", ag.ABESCHREIBUNG";
			statement += ", ag.bteilbar";
			statement += ", el.* ";

			statement += "FROM arbeitsgang ag ";
			statement += "LEFT JOIN Eigenleistung el ON ag.ArbeitsgangID = el.ArbeitsgangID ";

			// The resource joins are added only when a resource is picked; they are inner joins, so
			// only the operations that use it are listed.
			if (ucResPick.Ressource != null)
			{
				statement += "join eigenleistungResszuo elrzuo on elrzuo.eigenleistungID = el.eigenleistungID ";
				// Both IDs are built into the SQL text; the type is sent as the enum's integer
				// value.
				statement += "join ressourcenheader rh on rh.ressourcenheaderID = elrzuo.ressourcenheaderID AND rh.ressourcenID = " + ucResPick.Ressource.ID.ToString() + " and rh.typID = " + ((int)ucResPick.Typ).ToString();
			}

			// The opening parenthesis groups the OR conditions from GetSuchString so the later AND
			// conditions apply to all of them.
			statement += " WHERE (";

			// Empty search text is passed on as "*".
			if (s == "")
			{
				s = "*";
			}

			switch ((string)cobSuchArt.SelectedItem)
			{
				case METHOD_ALL:
					statement += WCL.SucheToolkit.GetSuchString(new string[] { "ag.AARBEITSGANGNUMMER", "ag.ABEZEICHNUNG", "ag.ABESCHREIBUNG" }, s);
					break;

				case METHOD_NUMBER:
					statement += WCL.SucheToolkit.GetSuchString(new string[] { "ag.AARBEITSGANGNUMMER" }, s);
					break;

				case METHOD_BEZEICHNUNG:
					statement += WCL.SucheToolkit.GetSuchString(new string[] { "ag.ABEZEICHNUNG" }, s);
					break;

				case METHOD_BESCHREIBUNG:
					statement += WCL.SucheToolkit.GetSuchString(new string[] { "ag.ABESCHREIBUNG" }, s);
					break;
			}

			
			// Only rows with KopieNummer 0 are listed.
			statement += ") AND ag.KopieNummer=0 ";

			// "nur gesperrte" adds BSTATUS=0, "nur freigeschaltete" adds BSTATUS=1, "alle" adds
			// nothing.
			if(rbGesperrt.Checked || rbFreigeschaltet.Checked)
				statement += "AND ag.BSTATUS="+(rbGesperrt.Checked ? "0" : "1");

			// Ergebnisse zählen
			int cnt = 0;


			// Cleared before the query runs, so a failing query leaves the list empty.
			this.lvArbeitsgänge.Items.Clear();

			using (IDataReaderEx ergebnis = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(statement))
			{
				#region Ausgabe in ListView
				// Ausgabe in ListView
				string ja = "ja".Translate();
				string nein = "nein".Translate();

				while (ergebnis.Read())
				{

					cnt++;
					// Pre-creating one subitem per column lets the code below write by header
					// Index; Index stays fixed when the user reorders columns.
					ListViewItem lvi = new ListViewItem(new string[this.lvArbeitsgänge.Columns.Count]);
					lvi.SubItems[chNr.Index].Text = ergebnis.GetString("AARBEITSGANGNUMMER");
					lvi.SubItems[chBezeichnung.Index].Text = ergebnis.GetString("ABEZEICHNUNG");
					// BSTATUS true shows "ja" in the Freig. column, matching the =1 filter above.
					lvi.SubItems[chStatus.Index].Text = ergebnis.GetBoolean("BSTATUS") ? ja : nein;
					lvi.SubItems[chEigen.Index].Text = ergebnis.GetBoolean("BEIGENLEISTBAR") ? ja : nein;
					lvi.SubItems[chFremd.Index].Text = ergebnis.GetBoolean("BFREMD") ? ja : nein;
					lvi.SubItems[chGleichzeitig.Index].Text = ergebnis.GetBoolean("bTeilbar") ? ja : nein;

					// A zero EigenleistungID marks a row from the LEFT JOIN without a match; all
					// five time columns then stay empty. Each time column is also filled only when
					// its own value is not null.
					if(ergebnis.GetNullsafeInt("EigenleistungID")!=0)
					{
						if(ergebnis.GetWertEinheit("fpRuestzeit")!=null)
							lvi.SubItems[chRüstzeit.Index].Text = Fenvito.Format.NKSMinAnzeige(ergebnis.GetWertEinheit("fpRuestzeit"));
						if(ergebnis.GetWertEinheit("fpDurchlaufzeit")!=null)
							lvi.SubItems[chDurchlaufzeit.Index].Text = Fenvito.Format.NKSMinAnzeige(ergebnis.GetWertEinheit("fpDurchlaufzeit"));
						if(ergebnis.GetWertEinheit("fpDurchlaufzeitMasch")!=null)
							lvi.SubItems[chTSMasch.Index].Text = Fenvito.Format.NKSMinAnzeige(ergebnis.GetWertEinheit("fpDurchlaufzeitMasch"));
						if(ergebnis.GetWertEinheit("fpLiegezeit")!=null)
							lvi.SubItems[chWartezeit.Index].Text = Fenvito.Format.NKSMinAnzeige(ergebnis.GetWertEinheit("fpLiegezeit"));
						if(ergebnis.GetWertEinheit("fpTransportzeit")!=null)
							lvi.SubItems[chTransportzeit.Index].Text = Fenvito.Format.NKSMinAnzeige(ergebnis.GetWertEinheit("fpTransportzeit"));
					}
					
					// The int ID here is what LetzteSuchauswahl and GewaehlteArbeitsgänge cast
					// back from Tag.
					lvi.Tag = ergebnis.GetInt32("AGID");

					// Rows are added with AddOptimiert inside the loop and ShowAddedListViewItems
					// is called once after it.
					this.lvArbeitsgänge.Items.AddOptimiert(lvi);
				}
				#endregion

				lvArbeitsgänge.Items.ShowAddedListViewItems();

				// Suchfeld umfärben
				resultLabel.ForeColor = Color.Black;
				// Haben wir Treffer?
				if (cnt == 0)
				{
					resultLabel.Text = "Es wurden keine Datensätze gefunden.".Translate();
				}
				else
				{
					// Sorting runs only when there are hits; cnt counts the rows read, e.g. 3 rows
					// give "Es wurden 3 Datensätze gefunden.".
					lvArbeitsgänge.SortBy();
					resultLabel.Text = "Es wurden {0} Datensätze gefunden.".Translate(cnt);
				}
			}
		}

		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			SucheBeginnenBeiAutoSuche();
		}																									   

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnenBeiAutoSuche();	
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Changing the type clears the picked resource, so a resource of the old type is never
		/// joined with the new type's ID.
		/// </summary>
		private void cobResTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ucResPick.Typ = (StrukturTyp)cobResTyp.SelectedItem;
			ucResPick.Ressource = null;
		}

		private void ucResPick_AuswahlGeändert(object sender, System.EventArgs e)
		{
			SucheBeginnenBeiAutoSuche();
		}

		private void rbAlle_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires both on the button losing and the one gaining the check;
			// reacting only when checked gives one search per switch.
			if(rbAlle.Checked)
				SucheBeginnenBeiAutoSuche();
		}

		private void rbFreigeschaltet_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbFreigeschaltet.Checked)
				SucheBeginnenBeiAutoSuche();
		}

		private void rbGesperrt_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbGesperrt.Checked)
				SucheBeginnenBeiAutoSuche();
		}

		private void buErwSuchEinst_Click(object sender, System.EventArgs e) 
		{
			// Current settings are copied into the dialog and read back after it closes, whatever
			// button closed it.
			using (FormErweiterteEinstellungenDialog erweiterteEinstellungenDialog = new FormErweiterteEinstellungenDialog())
			{
				erweiterteEinstellungenDialog.SucheBeimStart = sucheBeimStart;
				erweiterteEinstellungenDialog.AutomatischeSuche = automatischeSuche;
				erweiterteEinstellungenDialog.ShowDialog(this.Parent != null ? this.Parent : null);
				sucheBeimStart = erweiterteEinstellungenDialog.SucheBeimStart;
				automatischeSuche = erweiterteEinstellungenDialog.AutomatischeSuche;
			}
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPS.Planung.Arbeitsgänge.ArbeitsgangSuchPanel));
			this.suchBox = new System.Windows.Forms.GroupBox();
			this.gbResFilter = new System.Windows.Forms.GroupBox();
			this.cobResTyp = new WindowsControlLibrary.FenvitoComboBox();
			this.ucResPick = new PPS.RessourcenPicker();
			this.resultLabel = new WindowsControlLibrary.FenvitoLabel();
			this.laSuche = new WindowsControlLibrary.FenvitoLabel();
			this.cobSuchArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbSuche = new WindowsControlLibrary.FenvitoTextBox();
			this.buErweitern = new System.Windows.Forms.Button();
			this.ergebnisBox = new System.Windows.Forms.GroupBox();
			this.lvArbeitsgänge = new WindowsControlLibrary.FenvitoListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chEigen = new System.Windows.Forms.ColumnHeader();
			this.chFremd = new System.Windows.Forms.ColumnHeader();
			this.chGleichzeitig = new System.Windows.Forms.ColumnHeader();
			this.chRüstzeit = new System.Windows.Forms.ColumnHeader();
			this.chDurchlaufzeit = new System.Windows.Forms.ColumnHeader();
			this.chTSMasch = new System.Windows.Forms.ColumnHeader();
			this.chWartezeit = new System.Windows.Forms.ColumnHeader();
			this.chTransportzeit = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbAlle = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbFreigeschaltet = new WindowsControlLibrary.FenvitoRadioButton();
			this.rbGesperrt = new WindowsControlLibrary.FenvitoRadioButton();
			this.buErwSuchEinst = new System.Windows.Forms.Button();
			this.suchBox.SuspendLayout();
			this.gbResFilter.SuspendLayout();
			this.ergebnisBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// suchBox
			// 
			this.suchBox.Controls.Add(this.buErwSuchEinst);
			this.suchBox.Controls.Add(this.panel1);
			this.suchBox.Controls.Add(this.gbResFilter);
			this.suchBox.Controls.Add(this.resultLabel);
			this.suchBox.Controls.Add(this.laSuche);
			this.suchBox.Controls.Add(this.cobSuchArt);
			this.suchBox.Controls.Add(this.tbSuche);
			this.suchBox.Controls.Add(this.buErweitern);
			this.suchBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.suchBox.Location = new System.Drawing.Point(0, 0);
			this.suchBox.Name = "suchBox";
			this.suchBox.Size = new System.Drawing.Size(872, 88);
			this.suchBox.TabIndex = 0;
			this.suchBox.TabStop = false;
			this.suchBox.Text = "Suche";
			// 
			// gbResFilter
			// 
			this.gbResFilter.Controls.Add(this.cobResTyp);
			this.gbResFilter.Controls.Add(this.ucResPick);
			this.gbResFilter.Location = new System.Drawing.Point(540, 8);
			this.gbResFilter.Name = "gbResFilter";
			this.gbResFilter.Size = new System.Drawing.Size(288, 75);
			this.gbResFilter.TabIndex = 12;
			this.gbResFilter.TabStop = false;
			this.gbResFilter.Text = "Ressourcenfilter";
			// 
			// cobResTyp
			// 
			this.cobResTyp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cobResTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobResTyp.Location = new System.Drawing.Point(8, 22);
			this.cobResTyp.Name = "cobResTyp";
			this.cobResTyp.Size = new System.Drawing.Size(272, 23);
			this.cobResTyp.TabIndex = 12;
			this.cobResTyp.SelectedIndexChanged += new System.EventHandler(this.cobResTyp_SelectedIndexChanged);
			// 
			// ucResPick
			// 
			this.ucResPick.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ucResPick.Location = new System.Drawing.Point(8, 48);
			this.ucResPick.Name = "ucResPick";
			this.ucResPick.Ressource = null;
			this.ucResPick.RessourcenNummer = "";
			this.ucResPick.Size = new System.Drawing.Size(272, 20);
			this.ucResPick.TabIndex = 13;
			this.ucResPick.Typ = WindowsControlLibrary.SpecialControls.StrukturTyp.Maschine;
			this.ucResPick.AuswahlGeändert += new System.EventHandler(this.ucResPick_AuswahlGeändert);
			// 
			// resultLabel
			// 
			this.resultLabel.Location = new System.Drawing.Point(8, 54);
			this.resultLabel.Name = "resultLabel";
			this.resultLabel.Size = new System.Drawing.Size(264, 28);
			this.resultLabel.TabIndex = 10;
			this.resultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 24);
			this.laSuche.TabIndex = 9;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.cobSuchArt.ItemHeight = 15;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 4;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 3;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 5;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// ergebnisBox
			// 
			this.ergebnisBox.Controls.Add(this.lvArbeitsgänge);
			this.ergebnisBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ergebnisBox.Location = new System.Drawing.Point(0, 88);
			this.ergebnisBox.Name = "ergebnisBox";
			this.ergebnisBox.Size = new System.Drawing.Size(872, 472);
			this.ergebnisBox.TabIndex = 1;
			this.ergebnisBox.TabStop = false;
			this.ergebnisBox.Text = "Ergebnisse";
			// 
			// lvArbeitsgänge
			// 
			this.lvArbeitsgänge.AllowColumnReorder = true;
			this.lvArbeitsgänge.BackColor = System.Drawing.SystemColors.Window;
			this.lvArbeitsgänge.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chNr,
																							 this.chBezeichnung,
																							 this.chStatus,
																							 this.chEigen,
																							 this.chFremd,
																							 this.chGleichzeitig,
																							 this.chRüstzeit,
																							 this.chDurchlaufzeit,
																							 this.chTSMasch,
																							 this.chWartezeit,
																							 this.chTransportzeit});
			this.lvArbeitsgänge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvArbeitsgänge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArbeitsgänge.FullRowSelect = true;
			this.lvArbeitsgänge.GridLines = true;
			this.lvArbeitsgänge.HideSelection = false;
			this.lvArbeitsgänge.Location = new System.Drawing.Point(3, 17);
			this.lvArbeitsgänge.Name = "lvArbeitsgänge";
			this.lvArbeitsgänge.Protected = false;
			this.lvArbeitsgänge.Size = new System.Drawing.Size(866, 452);
			this.lvArbeitsgänge.TabIndex = 1;
			this.lvArbeitsgänge.UseCompatibleStateImageBehavior = false;
			this.lvArbeitsgänge.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr";
			this.chNr.Width = 50;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 145;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Freig.";
			this.chStatus.Width = 50;
			// 
			// chEigen
			// 
			this.chEigen.Text = "Eigenl.";
			this.chEigen.Width = 55;
			// 
			// chFremd
			// 
			this.chFremd.Text = "Fremdl.";
			this.chFremd.Width = 55;
			// 
			// chGleichzeitig
			// 
			this.chGleichzeitig.Text = "gleichzeitig belasten";
			this.chGleichzeitig.Width = 80;
			// 
			// chRüstzeit
			// 
			this.chRüstzeit.Text = "TA";
			this.chRüstzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chRüstzeit.Width = 80;
			// 
			// chDurchlaufzeit
			// 
			this.chDurchlaufzeit.Text = "TS Lohn";
			this.chDurchlaufzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chDurchlaufzeit.Width = 80;
			// 
			// chTSMasch
			// 
			this.chTSMasch.Text = "TS Maschinen";
			this.chTSMasch.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chTSMasch.Width = 80;
			// 
			// chWartezeit
			// 
			this.chWartezeit.Text = "Wartezeit";
			this.chWartezeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chWartezeit.Width = 80;
			// 
			// chTransportzeit
			// 
			this.chTransportzeit.Text = "Transportzeit";
			this.chTransportzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chTransportzeit.Width = 71;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rbGesperrt);
			this.panel1.Controls.Add(this.rbFreigeschaltet);
			this.panel1.Controls.Add(this.rbAlle);
			this.panel1.Location = new System.Drawing.Point(396, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(140, 68);
			this.panel1.TabIndex = 13;
			// 
			// rbAlle
			// 
			this.rbAlle.AutoSize = true;
			this.rbAlle.Checked = true;
			this.rbAlle.Location = new System.Drawing.Point(8, 4);
			this.rbAlle.Name = "rbAlle";
			this.rbAlle.Size = new System.Drawing.Size(45, 19);
			this.rbAlle.TabIndex = 0;
			this.rbAlle.TabStop = true;
			this.rbAlle.Text = "alle";
			this.rbAlle.UseVisualStyleBackColor = true;
			this.rbAlle.CheckedChanged += new System.EventHandler(this.rbAlle_CheckedChanged);
			// 
			// rbFreigeschaltet
			// 
			this.rbFreigeschaltet.AutoSize = true;
			this.rbFreigeschaltet.Location = new System.Drawing.Point(8, 24);
			this.rbFreigeschaltet.Name = "rbFreigeschaltet";
			this.rbFreigeschaltet.Size = new System.Drawing.Size(127, 19);
			this.rbFreigeschaltet.TabIndex = 1;
			this.rbFreigeschaltet.Text = "nur freigeschaltete";
			this.rbFreigeschaltet.UseVisualStyleBackColor = true;
			this.rbFreigeschaltet.CheckedChanged += new System.EventHandler(this.rbFreigeschaltet_CheckedChanged);
			// 
			// rbGesperrt
			// 
			this.rbGesperrt.AutoSize = true;
			this.rbGesperrt.Location = new System.Drawing.Point(8, 44);
			this.rbGesperrt.Name = "rbGesperrt";
			this.rbGesperrt.Size = new System.Drawing.Size(99, 19);
			this.rbGesperrt.TabIndex = 2;
			this.rbGesperrt.Text = "nur gesperrte";
			this.rbGesperrt.UseVisualStyleBackColor = true;
			this.rbGesperrt.CheckedChanged += new System.EventHandler(this.rbGesperrt_CheckedChanged);
			// 
			// buErwSuchEinst
			// 
			this.buErwSuchEinst.Image = ((System.Drawing.Image)(resources.GetObject("buErwSuchEinst.Image")));
			this.buErwSuchEinst.Location = new System.Drawing.Point(836, 14);
			this.buErwSuchEinst.Name = "buErwSuchEinst";
			this.buErwSuchEinst.Size = new System.Drawing.Size(28, 28);
			this.buErwSuchEinst.TabIndex = 35;
			this.toolTip.SetToolTip(this.buErwSuchEinst, "erweiterte Sucheinstellungen");
			this.buErwSuchEinst.Click += new System.EventHandler(this.buErwSuchEinst_Click);
			// 
			// ArbeitsgangSuchPanel
			// 
			this.Controls.Add(this.ergebnisBox);
			this.Controls.Add(this.suchBox);
			this.Name = "ArbeitsgangSuchPanel";
			this.Size = new System.Drawing.Size(872, 560);
			this.suchBox.ResumeLayout(false);
			this.suchBox.PerformLayout();
			this.gbResFilter.ResumeLayout(false);
			this.ergebnisBox.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
