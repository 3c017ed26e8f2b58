/*
 * Lets the user pick a folder of EDIFACT directories, lists its version subfolders for selection,
 * and on OK imports their message, segment and qualifier files into three database tables. The
 * folder path is set either by the second constructor or by the folder button, and each time it is
 * set InitVerzeichnis rebuilds the version list and the list of supported message types.
 * MessageInsert then walks the same folder again and uses the list's current selection to decide
 * which version folders to import. The list therefore has to be filled from the current path
 * before OK is pressed, because the import finds each folder's list item by its four-character
 * tag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using Benutzerverwaltung;
using CallaTia;
using static EDIFACT.EdifactEnums;
using Fenvito.Globalization;

namespace EDIFACT.Tools
{
	/// <summary>
	/// Summary description for VerzeichnisseEintragenDialog.
	/// </summary>
	public class VerzeichnisseEintragenDialog : WindowsControlLibrary.FenvitoBaseForm
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoLabel label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.FenvitoListView lvNachrichtenVersionen;
		private System.Windows.Forms.ColumnHeader colVersion;
		private WindowsControlLibrary.FenvitoTextBox tbVerzeichnis;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Button buVerzeichnisWählen;
		private WindowsControlLibrary.FenvitoRichTextBox tbNachrichtentypen;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// gibt den Pfad für die Verzeichnisse an, die eingetragen werden sollen.
		/// </summary>
		private string pathVerzeichnisse="";

		#region Konstruktoren
		/// <summary>
		/// Without a path the version list stays empty until a folder is chosen.
		/// </summary>
		public VerzeichnisseEintragenDialog(User user):base(user,LizenzTyp.WaWi_EDIFACT,"43")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      HandBuchTyp = WindowsControlLibrary.HandBuchTyp.EDIFACTWerkzeugkasten;
		}

		/// <summary>
		/// Fills the version list right away from the given path, so that path must name an
		/// existing folder.
		/// </summary>
		public VerzeichnisseEintragenDialog(User user,string pathVerzeichnisse):base(user,LizenzTyp.WaWi_EDIFACT,"43")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			HandBuchTyp = WindowsControlLibrary.HandBuchTyp.EDIFACTWerkzeugkasten;

			this.pathVerzeichnisse=pathVerzeichnisse;
			// Runs after InitializeComponent because it writes to controls that only exist once
			// that has run.
			this.InitVerzeichnis();

		}
		#endregion

		#region Abstrakte Mehoden von FenvitoForm
		/// <summary>
		/// Das vom Formular angezeigte DatenModelObjekt
		/// </summary>
    override protected WindowsControlLibrary.IDatensatz Datensatz
		{
			get
			{
				// This dialog shows no data record of its own, so no record object is returned.
				return null;
			}
		}
		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here, and only on an explicit dispose; the
			// base class is disposed in either case.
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
      this.tbVerzeichnis = new WindowsControlLibrary.FenvitoTextBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvNachrichtenVersionen = new WindowsControlLibrary.FenvitoListView();
			this.colVersion = new System.Windows.Forms.ColumnHeader();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.buVerzeichnisWählen = new System.Windows.Forms.Button();
			this.tbNachrichtentypen = new WindowsControlLibrary.FenvitoRichTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(336, 44);
			this.toolBar.Visible = false;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(256, 352);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(176, 352);
			this.buOK.Name = "buOK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(272, 344);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Visible = false;
			// 
			// tbVerzeichnis
			// 
			this.tbVerzeichnis.Location = new System.Drawing.Point(8, 32);
			this.tbVerzeichnis.Name = "tbVerzeichnis";
			this.tbVerzeichnis.Size = new System.Drawing.Size(280, 21);
			this.tbVerzeichnis.TabIndex = 46;
			this.tbVerzeichnis.Text = "Kein Verzeichnis gewählt";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(168, 24);
      this.label1.TabIndex = 47;
			this.label1.Text = "EDIFACT Verzeichnisordner";
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.lvNachrichtenVersionen);
			this.groupBox2.Location = new System.Drawing.Point(8, 64);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(104, 312);
			this.groupBox2.TabIndex = 49;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Verzeichnisse";
			// 
			// lvNachrichtenVersionen
			// 
			this.lvNachrichtenVersionen.AllowColumnReorder = true;
			this.lvNachrichtenVersionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lvNachrichtenVersionen.BackColor = System.Drawing.SystemColors.Window;
			this.lvNachrichtenVersionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.colVersion});
			this.lvNachrichtenVersionen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvNachrichtenVersionen.FullRowSelect = true;
			this.lvNachrichtenVersionen.GridLines = true;
			this.lvNachrichtenVersionen.HideSelection = false;
			this.lvNachrichtenVersionen.Location = new System.Drawing.Point(8, 16);
			this.lvNachrichtenVersionen.MultiSelect = true;
			this.lvNachrichtenVersionen.Name = "lvNachrichtenVersionen";
			this.lvNachrichtenVersionen.Protected = false;
			this.lvNachrichtenVersionen.Size = new System.Drawing.Size(88, 288);
			this.lvNachrichtenVersionen.TabIndex = 0;
			this.lvNachrichtenVersionen.View = System.Windows.Forms.View.Details;
			// 
			// colVersion
			// 
			this.colVersion.Text = "Version";
			this.colVersion.Width = 84;
			// 
			// buVerzeichnisWählen
			// 
			this.buVerzeichnisWählen.Location = new System.Drawing.Point(296, 32);
			this.buVerzeichnisWählen.Name = "buVerzeichnisWählen";
			this.buVerzeichnisWählen.Size = new System.Drawing.Size(32, 23);
			this.buVerzeichnisWählen.TabIndex = 50;
			this.buVerzeichnisWählen.Text = "...";
			this.buVerzeichnisWählen.Click += new System.EventHandler(this.buVerzeichnisWählen_Click);
			// 
			// tbNachrichtentypen
			// 
			this.tbNachrichtentypen.AcceptsTab = true;
			this.tbNachrichtentypen.BackColor = System.Drawing.Color.Beige;
			this.tbNachrichtentypen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbNachrichtentypen.HideSelection = false;
			this.tbNachrichtentypen.Location = new System.Drawing.Point(3, 17);
			this.tbNachrichtentypen.Name = "tbNachrichtentypen";
			this.tbNachrichtentypen.Protected = true;
			this.tbNachrichtentypen.ReadOnly = true;
			this.tbNachrichtentypen.Size = new System.Drawing.Size(202, 260);
			this.tbNachrichtentypen.TabIndex = 51;
			this.tbNachrichtentypen.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbNachrichtentypen);
			this.groupBox1.Location = new System.Drawing.Point(120, 64);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(208, 280);
			this.groupBox1.TabIndex = 52;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Unterstützte Nachrichtentypen";
			// 
			// VerzeichnisseEintragenDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(336, 381);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buVerzeichnisWählen);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbVerzeichnis);
			this.MaximizeBox = false;
			this.Name = "VerzeichnisseEintragenDialog";
			this.Text = "EDIFACT-Verzeichnisse Eintragen";
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.tbVerzeichnis, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.buVerzeichnisWählen, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Methoden

		private void InitVerzeichnis()
		{
			this.tbVerzeichnis.Text = this.pathVerzeichnisse;
			// Clearing first stops items from a previously chosen folder from staying in the list
			// when another folder is picked.
			lvNachrichtenVersionen.Items.Clear();

			// pathVerzeichnisse must name an existing folder, or GetDirectories throws.
			DirectoryInfo di = new  DirectoryInfo(pathVerzeichnisse);

			DirectoryInfo[] dix = di.GetDirectories();
			foreach(DirectoryInfo d in dix)
				if(!d.Name.StartsWith("ISO"))
				{
					// Every subfolder not starting with "ISO" needs at least four characters in
					// its name, or Substring throws.
					System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(d.Name.Substring(0,4));
					lvi.Tag = d.Name.Substring(0,4);
					// Each kept subfolder yields exactly one item, whose text and tag are the same
					// four characters, e.g. a folder named D96A gives the item "D96A".
					lvNachrichtenVersionen.Items.Add(lvi);
				}
			// Starts the list fresh; each NachrichtenTypen name is then appended followed by a
			// comma.
			this.tbNachrichtentypen.Text = Fenvito.Globalization.Sprachtools.Translate("");
			foreach(string strName in Enum.GetNames(typeof(NachrichtenTypen)))
				tbNachrichtentypen.Text = Sprachtools.Translate("{0}{1},", tbNachrichtentypen.Text,strName );
		}

		/// <summary>
		/// Imports each folder's messages, segments and qualifier files as one row per file, keyed
		/// by type or tag or code and version.
		/// </summary>
		private void MessageInsert()
		{
			// An empty path means no folder was chosen, so OK then imports nothing.
			if (pathVerzeichnisse.Length == 0)
				return;
			DirectoryInfo di = new  DirectoryInfo(pathVerzeichnisse);

			DirectoryInfo[] dix = di.GetDirectories();
			// Subfolders other than ISO9735 whose names start with "ISO" are skipped here,
			// matching their absence from the list.
			foreach(DirectoryInfo d in dix)
			{
				// The ISO9735 folder is always imported, whatever is selected; other folders only
				// when their list item is selected. Item tags hold only the first four characters
				// of a folder name, so this lookup uses those first four characters.
				if (d.Name.Equals("ISO9735") || (!d.Name.StartsWith("ISO") && this.lvNachrichtenVersionen.FindByTag(d.Name.Substring(0,4)).Selected))
				{
					string version = "";
					// ISO9735 is stored under version "RAHM" and has no messages step, only
					// segments and qualifiers.
					if (d.Name.Equals("ISO9735"))
						version = "RAHM";
					else
					{
						// The stored version is the full folder name, while the list tag holds
						// only its first four characters; for a folder D96A both are "D96A".
						version = d.Name;
						DirectoryInfo diMessages = new DirectoryInfo(d.FullName+"\\messages");
						FileInfo[] fides = diMessages.GetFiles();

						// A file counts as a message only if its first six characters form a
						// NachrichtenTypen name, so every file in the messages folder needs a name
						// of at least six characters.
						foreach(FileInfo fid in fides)
							if (Enum.IsDefined(typeof(NachrichtenTypen), fid.Name.Substring(0,6)))
							{
								string tag = fid.Name.Substring(0, fid.Name.IndexOf("."));
								FileStream bout = new FileStream(fid.FullName, FileMode.Open, FileAccess.Read, FileShare.Read, 100000);
								StreamReader dr = File.OpenText(fid.FullName);
								string inhalt = dr.ReadToEnd();
								dr.Close();
								bout.Close();
								// Rewrites the declared encoding name in the text; the bytes are
								// then taken with the system default code page.
								inhalt = inhalt.Replace("ISO-8859-15", "UTF-8");
								// The rewritten text is turned back into bytes with the system
								// default encoding, and those bytes go into the blob column.
								byte[] buffer = System.Text.Encoding.Default.GetBytes(inhalt);
								WindowsControlLibrary.Parameter[] sqlParam = { new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactmessage.aTyp.ColumnName, fid.Name.Substring(0, 6)),
																		   new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactmessage.aVersion.ColumnName, version),
																		   new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactmessage.bLobmessage.ColumnName, buffer) };
								// One row is written per accepted message file, with the
								// six-character type and the folder version as its key columns.
								this.dbConn.InsertValues(Fenvito.Dal.Schema.Tables.Edifactmessage.TableName, sqlParam);
							}
					}
					DirectoryInfo diSegments = new DirectoryInfo(d.FullName+"\\segments");
					FileInfo[] fides2 = diSegments.GetFiles();

					// A segment file is imported only if its first three characters form a
					// SegmentTypen name, e.g. a file named BGM.txt would be stored under tag "BGM"
					// if BGM is defined there.
					foreach(FileInfo fid in fides2)
						if (Enum.IsDefined(typeof(SegmentTypen), fid.Name.Substring(0,3)))
						{
							string tag = fid.Name.Substring(0, fid.Name.IndexOf("."));
							StreamReader rein = new StreamReader(fid.FullName);
							// Segment and qualifier files are stored as the raw bytes on disk,
							// without the text rewrite used for messages.
							byte[] datei = new byte[rein.BaseStream.Length];
							// The buffer is sized to the whole stream length, and the length is
							// converted to int for the read count.
							rein.BaseStream.Read(datei, 0, Convert.ToInt32(rein.BaseStream.Length));
							rein.Close();
							WindowsControlLibrary.Parameter[]  sqlParam = { new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactsegment.aTag.ColumnName, fid.Name.Substring(0, 3)),
																		new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactsegment.aVersion.ColumnName, version),
																		new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactsegment.bLobsegment.ColumnName, datei) };
							this.dbConn.InsertValues(Fenvito.Dal.Schema.Tables.Edifactsegment.TableName, sqlParam);
						}
					DirectoryInfo diQualifier = new DirectoryInfo(d.FullName+"\\qualifier");
					FileInfo[] fides3 = diQualifier.GetFiles();

					// Unlike messages and segments, qualifier files pass through no enum filter,
					// so every file in the qualifier folder is imported.
					foreach(FileInfo fid in fides3)
					{
						string tag = fid.Name.Substring(0, fid.Name.IndexOf("."));
						StreamReader rein = new StreamReader(fid.FullName);
						byte[] datei = new byte[rein.BaseStream.Length];
						rein.BaseStream.Read(datei, 0, Convert.ToInt32(rein.BaseStream.Length));
						rein.Close();
						// The qualifier code is the first four characters of the file name.
						WindowsControlLibrary.Parameter[] sqlParam = { new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactqualifier.aCode.ColumnName, fid.Name.Substring(0, 4)),
																	 new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactqualifier.aVersion.ColumnName, version),
																	 new WindowsControlLibrary.Parameter(Fenvito.Dal.Schema.Tables.Edifactqualifier.bLobqualifier.ColumnName, datei) };
						// The ISO9735 folder reaches this step too, so its segments and qualifiers
						// are stored under version "RAHM".
						this.dbConn.InsertValues(Fenvito.Dal.Schema.Tables.Edifactqualifier.TableName, sqlParam);
					}

				}
			}
		}
		#endregion



		#region EventHandler
		private void buVerzeichnisWählen_Click(object sender, System.EventArgs e)
		{
			// On cancel the path, the text box and the version list all stay as they were.
			if(this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.tbVerzeichnis.Text = this.folderBrowserDialog.SelectedPath;
				// The path field is taken from the text box just set, so both hold the chosen
				// folder.
				this.pathVerzeichnisse = this.tbVerzeichnis.Text;
				// Rebuilding the list drops any earlier selection, so versions must be selected
				// again after a new folder is chosen.
				this.InitVerzeichnis();
			}
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			// The import runs only from OK, using the folder and selection shown at that moment.
			this.MessageInsert();
		}
		#endregion
	}
}
