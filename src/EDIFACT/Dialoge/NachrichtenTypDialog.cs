/*
 * Lets the user pick an EDIFACT message type and then a version for that type. The type list comes
 * from the names of an enum, and the version list is read from the database. Choosing a type
 * stores it, reloads the versions, enables the version box and clears any earlier version.
 * Choosing a version stores it. When the dialog closes without Cancel, an empty type or version
 * triggers a notification and sets DialogResult to None.
 */
namespace EDIFACT.Dialoge
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using Fenvito.Dal;
	using WindowsControlLibrary;
	using Fenvito.Dal.Schema;
	using Fenvito.Globalization;
	using Benutzerverwaltung;
	/// <summary>
	/// Auswahldialog über den gewünschten Nachrichtentyp/die gewünschte -version
	/// </summary>
	public class NachrichtenTypDialog : WindowsControlLibrary.FenvitoDialog
	{
		private WindowsControlLibrary.FenvitoComboBox cbNachrichtenTyp;
		private System.ComponentModel.IContainer components = null;
		private Benutzerverwaltung.User user;
		private WindowsControlLibrary.FenvitoComboBox cbNachrichtenVersion;
		/// <summary>
		/// An empty string means nothing has been chosen yet, and the Closed handler checks for
		/// exactly that.
		/// </summary>
		private string msgTyp = "";
		private string msgVersion = "";

		public string NachrichtenTyp
		{
			get{return msgTyp;}
		}

		public string NachrichtenVersion
		{
			get{return msgVersion;}
		}

		public NachrichtenTypDialog(Benutzerverwaltung.User user)
		{
			InitializeComponent();

			this.user = user;

			// The stored type is one of these enum member names, because msgTyp is taken from the
			// combo text.
			string[] sItems = Enum.GetNames(typeof(EdifactEnums.NachrichtenTypen));
			foreach(string s in sItems)
			{
				cbNachrichtenTyp.Items.Add(s);
			}
		}

		/// <summary>
		/// Called only from the type handler, so SelectedItem is set here. Single quotes are
		/// doubled to keep the type inside the SQL literal, so O'X becomes O''X.
		/// </summary>
		private void InitVersionen()
		{
			//Versionen des vorher gewählten Typs entfernen
			cbNachrichtenVersion.Items.Clear();

			//Defautl Wert setzen
			cbNachrichtenVersion.Text = Sprachtools.Translate("Version");
			
			//Lese die möglichen Versionen der Datenbank ein
			string sqlStr = "SELECT DISTINCT " + Tables.Edifactmessage.aVersion.ColumnName
							+ " FROM " + Tables.Edifactmessage.TableName
							+ " WHERE " + Tables.Edifactmessage.aTyp + " = '" + cbNachrichtenTyp.SelectedItem.ToString().Replace("'", "''") + "'";
            
			// The finally block closes the reader even if reading throws. The first column of each
			// row is added as a version string.
			DataReaderEx drVersionen = this.user.Datenbankverbindung.getResultReaderEx(sqlStr, null);
			try
			{
				while(drVersionen.Read())
				{
					cbNachrichtenVersion.Items.Add(drVersionen.GetString(0));	
				}
			}
			finally
			{
				drVersionen.Close();
			}
		}

		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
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
			this.cbNachrichtenTyp = new WindowsControlLibrary.FenvitoComboBox();
			this.cbNachrichtenVersion = new WindowsControlLibrary.FenvitoComboBox();
			this.SuspendLayout();
			// 
			// cbNachrichtenTyp
			// 
			this.cbNachrichtenTyp.Location = new System.Drawing.Point(32, 24);
			this.cbNachrichtenTyp.Name = "cbNachrichtenTyp";
			this.cbNachrichtenTyp.Size = new System.Drawing.Size(80, 23);
			this.cbNachrichtenTyp.TabIndex = 1001;
			this.cbNachrichtenTyp.Text = "Typ";
			this.cbNachrichtenTyp.SelectedIndexChanged += new System.EventHandler(this.cbNachrichtenTyp_SelectedIndexChanged);
			// 
			// cbNachrichtenVersion
			// 
			this.cbNachrichtenVersion.Enabled = false;
			this.cbNachrichtenVersion.Location = new System.Drawing.Point(144, 24);
			this.cbNachrichtenVersion.Name = "cbNachrichtenVersion";
			this.cbNachrichtenVersion.Size = new System.Drawing.Size(80, 23);
			this.cbNachrichtenVersion.TabIndex = 1002;
			this.cbNachrichtenVersion.Text = "Version";
			this.cbNachrichtenVersion.SelectedIndexChanged += new System.EventHandler(this.cbNachrichtenVersion_SelectedIndexChanged);
			// 
			// NachrichtenTypDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(250, 111);
			this.Controls.Add(this.cbNachrichtenVersion);
			this.Controls.Add(this.cbNachrichtenTyp);
			this.Name = "NachrichtenTypDialog";
			this.Text = "Nachrichteninformationen";
			this.Closed += new System.EventHandler(this.NachrichtenTypDialog_Closed);
			this.Controls.SetChildIndex(this.cbNachrichtenTyp, 0);
			this.Controls.SetChildIndex(this.cbNachrichtenVersion, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void NachrichtenTypDialog_Closed(object sender, EventArgs e)
		{
			// The checks run for every result except Cancel.
			if(this.DialogResult != DialogResult.Cancel)
			{
				//Beim Beenden auf jeden Fall einen Nachrichtentyp übergeben!
				if(NachrichtenTyp.Equals(""))
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte einen Typ wählen!"));
					cbNachrichtenTyp.Focus();
					// A caller reading the result after ShowDialog then gets None instead of a
					// confirmed choice with missing values.
					this.DialogResult = DialogResult.None;
					return;
				}

				//Beim Beenden auf jeden Fall eine Nachrichtenversion übergeben!
				if(NachrichtenVersion.Equals(""))
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Bitte eine Version wählen!"));
					cbNachrichtenVersion.Focus();
					this.DialogResult = DialogResult.None;
					return;
				}
			}
		}

		private void cbNachrichtenTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The version is cleared after reloading, because a version chosen earlier may not
			// exist for the new type.
			msgTyp = cbNachrichtenTyp.Text;

			//Versionen laden für den ausgewählten Typ
			InitVersionen();
			//Auswahl von Versionen aktiveren
			cbNachrichtenVersion.Enabled = true;
			//MsgVersion zurücksetzen
			msgVersion = "";
		}

		private void cbNachrichtenVersion_SelectedIndexChanged(object sender, EventArgs e)
		{
			msgVersion = cbNachrichtenVersion.Text;
		}
	}
}
