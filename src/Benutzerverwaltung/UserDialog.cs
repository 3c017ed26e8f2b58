/*
 * Windows Forms dialog that lists the users connected to the current tenant's database and shows
 * license usage per license type across all tenants. The constructor that takes a user stores that
 * user and its database connection. Aktualisieren releases unused licenses, fills listView1 with
 * the connected users, and fills lvLizenz with license counts. Selecting a license type fills
 * lvLizenzDetail with its users. With full access, Ctrl plus activating another user's row ends
 * that user's database connection after a confirmation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Data;
using CallaTia;

using Fenvito.Globalization;

namespace Benutzerverwaltung
{
	public class UserDialog : System.Windows.Forms.Form
	{
		// Referenzen
		private User user;

		/// <summary>
		/// Taken from the user in the second constructor; with the parameterless constructor it
		/// stays null, so Aktualisieren stops right after releasing licenses.
		/// </summary>
		private DB_Connection dbConn;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btRefresh;

		public ListView listView1;
		private ColumnHeader chUser;
		private ColumnHeader chID;
		private ColumnHeader chDateTime;
		private ColumnHeader chMaxLizenzen;
		private ColumnHeader chAktLizenzen;
		private ColumnHeader chUser2;
		private ListView lvLizenz;
		private ListView lvLizenzDetail;
		private ColumnHeader chLizenzTyp;
		private ColumnHeader chMandant;
		private ColumnHeader chTimestamp;
		private Button btRechte;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private ColumnHeader chStation;
		private ColumnHeader chName;

		/// <summary>
		/// Standardkonstruktor, der nur dazu genutzt werden kann, um einen Screenshot für die Onlinehilfe o.ä. zu erstellen.
		/// </summary>
		public UserDialog()
		{
			InitializeComponent();
			this.chUser.Text = "▲ " + this.chUser.Text;
			this.chUser2.Text = "▲ " + this.chUser2.Text;
		}

		/// <summary>
		/// Konstruktor mit dem angemeldeten Benutzer; bei Vollzugriff können fremde Verbindungen beendet werden.
		/// </summary>
		public UserDialog(User user)
		{
			InitializeComponent();
			this.chUser.Text = "▲ " + this.chUser.Text;
			this.chUser2.Text = "▲ " + this.chUser2.Text;

			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			// Both the role permission "41" with Exec and the UserProcessAdmin right are required;
			// without them the ItemActivate handler is never attached, so activating a row does
			// nothing.
			if(user.RolePermission("41", RoleAccess.Exec)
				&& user.Rechte.Permission(Access.UserProcessAdmin))
			{
				this.Text += Sprachtools.Translate(" (Vollzugriff)");
				this.listView1.ItemActivate += new EventHandler(listView1_ItemActivate);
			}
		}

		#region Vom Designer erzeugter Code

		/// <summary>
		/// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDialog));
			this.listView1 = new System.Windows.Forms.ListView();
			this.chUser = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chID = new System.Windows.Forms.ColumnHeader();
			this.chDateTime = new System.Windows.Forms.ColumnHeader();
			this.chStation = new System.Windows.Forms.ColumnHeader();
			this.btOK = new Button();
			this.btRefresh = new Button();
			this.lvLizenz = new ListView();
			this.chLizenzTyp = new ColumnHeader();
			this.chMaxLizenzen = new ColumnHeader();
			this.chAktLizenzen = new ColumnHeader();
			this.lvLizenzDetail = new ListView();
			this.chUser2 = new ColumnHeader();
			this.chMandant = new ColumnHeader();
			this.chTimestamp = new ColumnHeader();
			this.btRechte = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUser,
            this.chName,
            this.chID,
            this.chDateTime,
            this.chStation});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(6, 18);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(749, 195);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// chUser
			// 
			this.chUser.Text = "Benutzer";
			this.chUser.Width = 135;
			// 
			// chName
			// 
			this.chName.Text = "Name";
			this.chName.Width = 200;
			// 
			// chID
			// 
			this.chID.Text = "Nr.";
			this.chID.Width = 40;
			// 
			// chDateTime
			// 
			this.chDateTime.Text = "Eingeloggt seit";
			this.chDateTime.Width = 125;
			// 
			// chStation
			// 
			this.chStation.Text = "Station";
			this.chStation.Width = 228;
			// 
			// btOK
			// 
			this.btOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btOK.Location = new System.Drawing.Point(336, 424);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(74, 23);
			this.btOK.TabIndex = 2;
			this.btOK.Text = "OK";
			this.btOK.Click += new System.EventHandler(this.btOK_Click);
			// 
			// btRefresh
			// 
			this.btRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btRefresh.Location = new System.Drawing.Point(240, 424);
			this.btRefresh.Name = "btRefresh";
			this.btRefresh.Size = new System.Drawing.Size(89, 23);
			this.btRefresh.TabIndex = 1;
			this.btRefresh.Text = "Aktualisieren";
			this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
			// 
			// lvLizenz
			// 
			this.lvLizenz.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLizenzTyp,
            this.chMaxLizenzen,
            this.chAktLizenzen});
			this.lvLizenz.Dock = System.Windows.Forms.DockStyle.Left;
			this.lvLizenz.FullRowSelect = true;
			this.lvLizenz.GridLines = true;
			this.lvLizenz.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvLizenz.Location = new System.Drawing.Point(6, 18);
			this.lvLizenz.Name = "lvLizenz";
			this.lvLizenz.Size = new System.Drawing.Size(320, 168);
			this.lvLizenz.TabIndex = 3;
			this.lvLizenz.UseCompatibleStateImageBehavior = false;
			this.lvLizenz.View = System.Windows.Forms.View.Details;
			this.lvLizenz.SelectedIndexChanged += new System.EventHandler(this.lvLizenz_SelectedIndexChanged);
			// 
			// chLizenzTyp
			// 
			this.chLizenzTyp.Text = "Lizenzart";
			this.chLizenzTyp.Width = 129;
			// 
			// chMaxLizenzen
			// 
			this.chMaxLizenzen.Text = "Max. Lizenzen";
			this.chMaxLizenzen.Width = 88;
			// 
			// chAktLizenzen
			// 
			this.chAktLizenzen.Text = "Akt. Lizenzen";
			this.chAktLizenzen.Width = 82;
			// 
			// lvLizenzDetail
			// 
			this.lvLizenzDetail.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUser2,
            this.chMandant,
            this.chTimestamp});
			this.lvLizenzDetail.Dock = System.Windows.Forms.DockStyle.Right;
			this.lvLizenzDetail.FullRowSelect = true;
			this.lvLizenzDetail.GridLines = true;
			this.lvLizenzDetail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvLizenzDetail.Location = new System.Drawing.Point(331, 18);
			this.lvLizenzDetail.Name = "lvLizenzDetail";
			this.lvLizenzDetail.Size = new System.Drawing.Size(424, 168);
			this.lvLizenzDetail.TabIndex = 4;
			this.lvLizenzDetail.UseCompatibleStateImageBehavior = false;
			this.lvLizenzDetail.View = System.Windows.Forms.View.Details;
			// 
			// chUser2
			// 
			this.chUser2.Text = "Benutzer";
			this.chUser2.Width = 140;
			// 
			// chMandant
			// 
			this.chMandant.Text = "Mandant";
			this.chMandant.Width = 138;
			// 
			// chTimestamp
			// 
			this.chTimestamp.Text = "Eingeloggt seit";
			this.chTimestamp.Width = 125;
			// 
			// btRechte
			// 
			this.btRechte.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btRechte.Location = new System.Drawing.Point(440, 424);
			this.btRechte.Name = "btRechte";
			this.btRechte.Size = new System.Drawing.Size(180, 23);
			this.btRechte.TabIndex = 6;
			this.btRechte.Text = "Benutzerrechte aktualisieren";
			this.btRechte.Click += new System.EventHandler(this.btRechte_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listView1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(6, 4, 6, 6);
			this.groupBox1.Size = new System.Drawing.Size(761, 219);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = " Aktueller Mandant";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvLizenz);
			this.groupBox2.Controls.Add(this.lvLizenzDetail);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(4, 223);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(6, 4, 6, 6);
			this.groupBox2.Size = new System.Drawing.Size(761, 192);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = " Alle Mandanten";
			// 
			// UserDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(769, 453);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btRefresh);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btRechte);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserDialog";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Info über Benutzer und Lizenzen";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserDialog_KeyDown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Evtl. ungenutzte Lizenzen freigeben (sicherstellen, dass nur letzter User sich konnektiert ;-)
		/// </summary>
		private void FreeUnusedLicenses()
		{
			// A null array and an empty array both count as no open MDI children; only then are
			// licenses released.
			if(FenvitoBaseForm.MainWindow.MdiChildren == null || FenvitoBaseForm.MainWindow.MdiChildren.Length == 0)
			{
				Lizenzen.FreeEx(); //Freigeben recht - Tabellenabhängig
			}
		}

		/// <summary>
		/// Aktualisiert die aktiven Verbindungen (liest die Datenbankverbindungen erneut ein und ermittelt
		/// die mit den Verbindungen assoziierten Benutzerinformationen).
		/// </summary>
		public void Aktualisieren()
		{
			FreeUnusedLicenses();

			if(this.dbConn == null)
				return;

			IList userUserIdAndConID;

			string connIDList;

			// Each entry is an ArrayList whose index 2 holds a connection ID; the IDs are joined
			// with commas, e.g. 12 and 15 give "12,15," and the trailing comma is cut later.
			userUserIdAndConID = Lizenzen.GetUserList(user.Mandant.Datenbank);

			connIDList = "";
			foreach(ArrayList al in userUserIdAndConID)
			{
				connIDList += al[2].ToString() + ",";
			}

			this.listView1.Items.Clear();
			ListViewItem lvi;
			// With no connections the query is skipped and listView1 stays empty, because it would
			// otherwise contain an empty IN () list.
			if(connIDList.Length > 0)
			{
				connIDList = connIDList.Substring(0, connIDList.Length - 1);

				// The readers below depend on this column order: 0 user name, 1 first name, 2 last
				// name, 3 login time, 4 UserID, 5 CurrentPort, 6 host, 7 IP.
				FenvitoDataTable dataTable = new FenvitoDataTable(this.dbConn,
						"SELECT u.aUsername,u.aVName,u.aName,u.dateEingeloggt,u.UserID,u.CurrentPort,v.aHost,v.aIP FROM " + user.table + 
						" u,DbVerbindungen v WHERE v.ConnID IN (" + connIDList + ") AND u.UserID=v.UserID ORDER BY aUsername");

				dataTable.First();
				while(!dataTable.EOF)
				{
					lvi = new ListViewItem(dataTable.GetString(0));			// Anmeldename
					// Trim drops the joining space when the first or last name is empty.
					lvi.SubItems.Add((dataTable.GetString(1) + " " + dataTable.GetString(2)).Trim());		// Vor- & Nachname
					lvi.SubItems.Add(dataTable.GetString(4));				// UserID
					lvi.SubItems.Add(dataTable.GetDateTime(3).ToString());	// Startzeit

					// A host stored as "name:port" is reduced to "name"; the IP is appended in
					// parentheses only when it is non-empty and differs from the host.
					string host = dataTable.GetNullsafeString(6);
					if(host.Contains(":"))
					{
						host = host.Split(':')[0];		// Choose host-name
					}
					string ip = dataTable.GetNullsafeString(7);

					if(host != ip && ip != "")
					{
						host += " (" + ip + ')';		// Format "host-name" or "host-name (ip-adress)"
					}
					lvi.SubItems.Add(host);

					int foreignUserID = dataTable.GetInt32(4);
					// The port stored in Tag is later compared with the process list and passed to
					// KillConnection; 0 means there is nothing to end.
					lvi.Tag = dataTable.GetInt32(5);		// CurrentPort

					// Highlights the row of the user currently logged in to this application.
					if(foreignUserID == User.Current.ID)
						lvi.BackColor = FenvitoColors.SelectionColor_A;

					this.listView1.Items.Add(lvi);
					dataTable.Next();
				}
			}

			lvLizenz.Items.Clear();
			// Entries here hold the license type at index 0 (kept in Tag and cast to LizenzTyp on
			// selection), then name, maximum and current count; rows with a count above 0 are
			// highlighted.
			userUserIdAndConID = Lizenzen.GetLicenseList();
			if(userUserIdAndConID != null)
			{
				foreach(ArrayList al in userUserIdAndConID)
				{
					lvi = new ListViewItem(al[1].ToString());
					lvi.SubItems.Add(al[2].ToString());
					lvi.SubItems.Add(al[3].ToString());
					lvi.Tag = al[0];
					if(Convert.ToInt32(al[3]) > 0)
						lvi.BackColor = FenvitoColors.SelectionColor_A;
					lvLizenz.Items.Add(lvi);
				}
			}
			// The detail list is cleared because the license rows have just been rebuilt and
			// nothing is selected.
			lvLizenzDetail.Items.Clear();
		}

		/// <summary>
		/// Handler für den Klick auf den OK-Button. Schließt den Dialog.
		/// </summary>
		private void btOK_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Handler für den Klick auf den Aktualisieren-Button. Ruft die Funktion Aktualisieren() auf.
		/// </summary>
		private void btRefresh_Click(object sender, EventArgs e)
		{
			FreeUnusedLicenses();
			this.Aktualisieren();
		}

		/// <summary>
		/// Handler für das Betätigen von Tasten. Schließt den Dialog, falls Escape gedrückt wurde.
		/// </summary>
		private void UserDialog_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Escape)
				this.Close();
		}

		/// <summary>
		/// Emergency disconnect: it acts only when exactly Ctrl is held, a row is selected, its
		/// port is nonzero, and the row's user ID text differs from the dialog user's ID.
		/// </summary>
		private void listView1_ItemActivate(object sender, EventArgs e)
		{
			// only use that in case of emergency
			if(ModifierKeys != (Keys.Control))
				return;
			if(this.listView1.SelectedItems.Count == 0)
				return;
			ListViewItem lvi = this.listView1.SelectedItems[0];
			if(lvi.Tag == null || Convert.ToInt32(lvi.Tag) == 0)
				return;
			if(lvi.SubItems[2].Text == this.user.ID.ToString())
			{
				MessageBox.Show(Sprachtools.Translate("Man sägt nicht an dem Ast, auf dem man sitzt!"), Sprachtools.Translate(" Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			MessageBoxIcon icon;
			string msg;
			string foreignPid;
			if(MessageBox.Show(
				Sprachtools.Translate("Möchten sie diese Datenbankverbindung wirklich beenden ?\r\n\r\nSie sollten das wirklich nur im NOTFALL tun!"), 
				Sprachtools.Translate(" A C H T U N G"),
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// The pessimistic message remains unless the row's port matches column 1 of an
				// entry in the user's process list. The first match ends the loop, either with
				// success or with the exception message.
				icon = MessageBoxIcon.Exclamation;
				msg = "Sie besitzen vermutlich nicht alle dafür benötigten Rechte.";
				foreignPid = lvi.Tag.ToString();
				foreach(string[] proc in this.user.GetProcessList())
				{
					if(proc[1] == foreignPid)
					{
						try
						{
							this.dbConn.KillConnection((int)lvi.Tag);
							// Exceptions are enabled before the update and delete, so failures
							// there reach the catch block. Both steps reset the user's login flag
							// and port and remove the connection record.
							this.dbConn.EnableExceptions();
							this.dbConn.nonquery("UPDATE User SET bEingeloggt=0,CurrentPort=0 WHERE UserID=" + Convert.ToInt32(lvi.SubItems[2].Text));
							this.dbConn.DeleteRow("DbVerbindungen","ConnID=" + lvi.Tag.ToString());
							icon = MessageBoxIcon.Asterisk;
							msg = "Die Verbindung wurde erfolgreich getrennt.";
							break;
						}
						catch(Exception x)
						{
							icon = MessageBoxIcon.Hand;
							msg = "Fehler: " + x.Message;
							break;
						}
					}
				}
				MessageBox.Show(msg,Sprachtools.Translate(" Status"),MessageBoxButtons.OK,icon);
				// The list is refreshed whether the disconnect succeeded or not.
				this.Aktualisieren();
			}
		}

		/// <summary>
		/// Zeigt die Benutzer der ausgewählten Lizenzart an.
		/// </summary>
		private void lvLizenz_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lvLizenzDetail.Items.Clear();
			if(this.lvLizenz.SelectedIndices.Count > 0)
			{
				// Detail entries hold user, tenant and timestamp; a value above 0 at index 3
				// highlights the row.
				IList ul = Lizenzen.GetUserList((LizenzTyp) this.lvLizenz.SelectedItems[0].Tag);

				ListViewItem lvi;
				foreach(ArrayList al in ul)
				{
					lvi = new ListViewItem(al[0].ToString());
					lvi.SubItems.Add(al[1].ToString());
					lvi.SubItems.Add(al[2].ToString());
					if(Convert.ToInt32(al[3]) > 0)
						lvi.BackColor = FenvitoColors.SelectionColor_A;
					this.lvLizenzDetail.Items.Add(lvi);
				}
			}
		}

		private void btRechte_Click(object sender, EventArgs e)
		{
			// Refreshes the rights of the logged-in user, not of the selected row. The button is
			// only enabled while a row in listView1 is selected.
			User.Current.Refresh();
			MessageBox.Show(this, "Die Benutzerrechte wurden erfolgreich aktualisiert.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			btOK.Focus();
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			btRechte.Enabled = (listView1.SelectedItems.Count > 0);
		}

		/// <summary>
		/// Initialization for onlinehelp
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl+Q opens the help jump test for the "benutzerinfo" anchor; returning true keeps
			// the key from further processing.
			if(keyData == (Keys.Q | Keys.Control))
			{
				HilfeToolkit.SprungMarkenTest(HandBuchTyp.Fenvito, this.Name, "benutzerinfo");

				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			base.OnHelpRequested(hevent);
			// F1 help opens the help form at the same "benutzerinfo" anchor after the base
			// handling.
			WindowsControlLibrary.Base.HilfeToolkit.HilfeForm(this, HandBuchTyp.Fenvito, "benutzerinfo");
		}
	}
}
