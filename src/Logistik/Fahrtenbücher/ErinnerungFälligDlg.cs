/*
 * Lists the due vehicle reminders whose IDs the caller passes in, and lets the user mark them as
 * done or hidden. The constructor reads all of those reminders in one query. It adds one list row
 * per reminder with its text, its kind and how far it is overdue, and tags the row with the
 * reminder ID. The three buttons only add IDs to the Erledigt or DontShow lists and change the
 * row's status text; this class writes nothing to the database. The caller reads both lists after
 * the dialog closes.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Fenvito.Globalization;

namespace Logistik.Fahrtenbücher
{
	/// <summary>
	/// Zeigt die fälligen Erinnerungen in einem ListView an.
	/// </summary>
	public class ErinnerungFälligDlg : WindowsControlLibrary.FenvitoDialog
	{
		// Zugriff auf die Erinnerungs-Tabelle
		Fenvito.Dal.Schema.FahrzeugerinnerungTable eritab = Fenvito.Dal.Schema.Tables.Fahrzeugerinnerung;
		Fenvito.Dal.Schema.FahrzeugTable fztab = Fenvito.Dal.Schema.Tables.Fahrzeug;
		private WindowsControlLibrary.FenvitoListView lveri;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ColumnHeader chDate;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chErledigt;
		private WindowsControlLibrary.FenvitoButton btnErledigt;
		// FahrzeugID für die Klasse
		private int FahrzeugID;
		// enthält die IDs in dieser Dialog anzuzeigenden Erinnerungen
		private ArrayList erinnerungen;
		// enthält alle erledigten Einträge
		private ArrayList erledigte;
		// enthält jene Erinnerungen die nicht mehr angezeigt werden sollen
		private ArrayList dontshow;
		// Datenbankverbindung
		private WindowsControlLibrary.DB_Connection dbConn;
		private WindowsControlLibrary.FenvitoButton btnalle;
		private WindowsControlLibrary.FenvitoButton btndontshow;

		/// <summary>
		/// Initialisiert den Dialog.
		/// </summary>
		/// <param name="FahrzeugID">Fahrzeug welches bearbeitet werden soll</param>
		/// <param name="erinnerungen">in diesem Dialog anzuzeigende Erinnerungen</param>
		public ErinnerungFälligDlg(int FahrzeugID,ArrayList erinnerungen)
		{
			InitializeComponent();
			// Datenbankverbindung von Benutzer holen
			dbConn=Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.erinnerungen=erinnerungen;
			this.FahrzeugID=FahrzeugID;
			// The loop builds "ID = a or ID = b or ..." and leaves a trailing " or ", whose four
			// characters are removed afterwards. The list must therefore hold at least one ID, or
			// the removal would cut into " where " itself.
			string where=" where ";
			foreach(int ID in erinnerungen)
			{
				where+=eritab.FahrzeugErinnerungID.ColumnName+" = "+ID.ToString()+" or ";
			}
			where=where.Remove(where.Length-4,4);
			// alle Erinnerungen einlesen
			using(IDataReaderEx reader=dbConn.getResultReaderEx("select * from "+eritab.TableName+where))
			{
				// No ORDER BY is used, so rows need not appear in the order of the passed IDs.
				while(reader.Read())
				{
					// One empty string per column creates every sub-item up front, so each can be
					// addressed by its column's Index.
					ListViewItem item=new ListViewItem(new string[lveri.Columns.Count]);
					item.SubItems[chBez.Index].Text = reader.GetString(eritab.aErinnerung.ColumnName);
					item.SubItems[chTyp.Index].Text = Logistik.Tools.ErinnerungsArt.GetByID(reader.GetInt16(eritab.eArt.ColumnName)).Bezeichnung;
					// Every row starts as not done; the buttons overwrite this column later.
					item.SubItems[chErledigt.Index].Text = Sprachtools.Translate("nein");
					// eArt selects how the overdue amount is shown: 0 by days, 1 by kilometres, 2
					// by both, 3 by whichever is exceeded. Any other value leaves the column
					// empty.
					decimal KmStd = 0;
					// Erinnerung zeitlich
					if (reader.GetInt16(eritab.eArt.ColumnName) == 0)
					{
						// Days since the reminder date, measured against dbConn.GetDateTime(). A
						// reminder date ten days back gives "10 Tagen", and a future date gives a
						// negative count.
						TimeSpan spanne = dbConn.GetDateTime()-reader.GetDateTime(eritab.dateErinnerungsdatum.ColumnName);
						item.SubItems[chDate.Index].Text = Sprachtools.Translate("{0} Tagen", spanne.Days);
					}
					// Erinnerung Km
					else if (reader.GetInt16(eritab.eArt.ColumnName) == 1)
					{
						KmStd = Logistik.Tools.FBToolkit.GetAktuellenKmStand(FahrzeugID);
						// Kilometres driven past the stored reading: a current reading of 15200
						// against a stored 15000 gives "200 Km".
						decimal Kmdiff = KmStd - reader.GetDecimal(eritab.fpKmStand.ColumnName);
						item.SubItems[chDate.Index].Text = Sprachtools.Translate("{0} Km", Kmdiff.ToString());
					}
					// Erinnerung km und zeitlich
					else if (reader.GetInt16(eritab.eArt.ColumnName) == 2)
					{
						TimeSpan spanne = dbConn.GetDateTime()-reader.GetDateTime(eritab.dateErinnerungsdatum.ColumnName);
						KmStd = Logistik.Tools.FBToolkit.GetAktuellenKmStand(FahrzeugID);
						decimal Kmdiff = KmStd - reader.GetDecimal(eritab.fpKmStand.ColumnName);
						item.SubItems[chDate.Index].Text = Sprachtools.Translate("{0} Km und {1} Tagen", Kmdiff.ToString(), spanne.Days);
					}
					// Erinnerung km oder zeitlich
					else if (reader.GetInt16(eritab.eArt.ColumnName) == 3)
					{
						TimeSpan spanne = dbConn.GetDateTime()-reader.GetDateTime(eritab.dateErinnerungsdatum.ColumnName);
						KmStd = Logistik.Tools.FBToolkit.GetAktuellenKmStand(FahrzeugID);
						decimal Kmdiff = KmStd - reader.GetDecimal(eritab.fpKmStand.ColumnName);
						// Only the parts that are already exceeded are shown. If neither is
						// positive the cell stays empty, and if both are, the km text is appended
						// to the days text.
						if (spanne.Days > 0)
						{
							item.SubItems[chDate.Index].Text = Sprachtools.Translate("{0} Tagen", spanne.Days);
						}
						if (Kmdiff > 0)
						{
							item.SubItems[chDate.Index].Text += Sprachtools.Translate("{0} Km",Kmdiff.ToString());
						}
					}
					// The reminder ID that the buttons copy into the result lists.
					item.Tag = reader.GetInt32(eritab.FahrzeugErinnerungID.ColumnName);
					lveri.Items.Add(item);
				}
			}
			// Both result lists start empty for each dialog instance.
			erledigte = new ArrayList();
			dontshow = new ArrayList();
		}
		/// <summary>
		/// Enthält die vom Benutzer als erledigt gesetzten Erinnerungen.
		/// Sie müssen mit der ID in der Tabelle Fahrzeugerinnerung korrespondieren.
		/// </summary>
		public ArrayList Erledigt
		{
			// Returns the live list, so it holds every click made while the dialog was open.
			get{return erledigte;}
		}
		/// <summary>
		/// Liste der IDs die nicht mehr Angezeigt werden sollen.
		/// </summary>
		public ArrayList DontShow
		{
			get{return dontshow;}
		}
		#region WindowsFormDesigner
		void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ErinnerungFälligDlg));
			this.lveri = new WindowsControlLibrary.FenvitoListView();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chDate = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chErledigt = new System.Windows.Forms.ColumnHeader();
			this.btnErledigt = new WindowsControlLibrary.FenvitoButton();
			this.btnalle = new WindowsControlLibrary.FenvitoButton();
			this.btndontshow = new WindowsControlLibrary.FenvitoButton();
			this.SuspendLayout();
			// 
			// lveri
			// 
			this.lveri.AllowColumnReorder = true;
			this.lveri.BackColor = System.Drawing.SystemColors.Window;
			this.lveri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this.chBez,
																					this.chDate,
																					this.chTyp,
																					this.chErledigt});
			this.lveri.Dock = System.Windows.Forms.DockStyle.Top;
			this.lveri.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lveri.FullRowSelect = true;
			this.lveri.GridLines = true;
			this.lveri.HideSelection = false;
			this.lveri.Location = new System.Drawing.Point(0, 0);
			this.lveri.Name = "lveri";
			this.lveri.Protected = false;
			this.lveri.Size = new System.Drawing.Size(506, 272);
			this.lveri.TabIndex = 1001;
			this.lveri.View = System.Windows.Forms.View.Details;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 214;
			// 
			// chDate
			// 
			this.chDate.Text = "Fällig seit";
			this.chDate.Width = 134;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 100;
			// 
			// chErledigt
			// 
			this.chErledigt.Text = "Erledigt";
			this.chErledigt.Width = 54;
			// 
			// btnErledigt
			// 
			this.btnErledigt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnErledigt.Location = new System.Drawing.Point(152, 280);
			this.btnErledigt.Name = "btnErledigt";
			this.btnErledigt.Size = new System.Drawing.Size(96, 23);
			this.btnErledigt.TabIndex = 1002;
			this.btnErledigt.Text = "Erledigt";
			this.btnErledigt.Click += new System.EventHandler(this.btnErledigt_Click);
			// 
			// btnalle
			// 
			this.btnalle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnalle.Location = new System.Drawing.Point(256, 280);
			this.btnalle.Name = "btnalle";
			this.btnalle.Size = new System.Drawing.Size(104, 23);
			this.btnalle.TabIndex = 1003;
			this.btnalle.Text = "Alle Erledigt";
			this.btnalle.Click += new System.EventHandler(this.btnalle_Click);
			// 
			// btndontshow
			// 
			this.btndontshow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btndontshow.Location = new System.Drawing.Point(8, 280);
			this.btndontshow.Name = "btndontshow";
			this.btndontshow.Size = new System.Drawing.Size(136, 23);
			this.btndontshow.TabIndex = 1004;
			this.btndontshow.Text = "Nicht mehr anzeigen";
			this.btndontshow.Click += new System.EventHandler(this.btndontshow_Click);
			// 
			// ErinnerungFälligDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(506, 351);
			this.Controls.Add(this.btndontshow);
			this.Controls.Add(this.btnalle);
			this.Controls.Add(this.btnErledigt);
			this.Controls.Add(this.lveri);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ErinnerungFälligDlg";
			this.Text = "Fällige Erinnerungen";
			this.Controls.SetChildIndex(this.lveri, 0);
			this.Controls.SetChildIndex(this.btnErledigt, 0);
			this.Controls.SetChildIndex(this.btnalle, 0);
			this.Controls.SetChildIndex(this.btndontshow, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnErledigt_Click(object sender, System.EventArgs e)
		{
			if (lveri.SelectedItems.Count==0)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte einen Eintrag selektieren."));
			}	
			else
			{
				// Only the first selected row is recorded. Clicking again adds the same ID again,
				// so the list can contain duplicates.
				erledigte.Add((int)lveri.SelectedItems[0].Tag);
				lveri.SelectedItems[0].SubItems[chErledigt.Index].Text = Sprachtools.Translate("ja");
			}
		}

		private void btnalle_Click(object sender, System.EventArgs e)
		{

			// Only Yes marks the rows; No and Cancel change nothing. IDs that were already marked
			// are added once more.
			if (MessageBox.Show(Sprachtools.Translate("Alle Erinnerungen auf erledigt setzten?"),Sprachtools.Translate("Frage"),MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question) == DialogResult.Yes)
			{
				for (int i=0;i<lveri.Items.Count;i++)
				{
					erledigte.Add((int)lveri.Items[i].Tag);
					lveri.Items[i].SubItems[chErledigt.Index].Text = Sprachtools.Translate("ja");
				}
			}
		}

		private void btndontshow_Click(object sender, System.EventArgs e)
		{
			if (lveri.SelectedItems.Count==0)
			{
				FenvitoEvents.Notification(Sprachtools.Translate("Bitte einen Eintrag selektieren."));
			}	
			else
			{
				// Hiding is recorded apart from done, so one ID can end up in both lists. The
				// status column shows whichever button was pressed last.
				dontshow.Add((int)lveri.SelectedItems[0].Tag);
				lveri.SelectedItems[0].SubItems[chErledigt.Index].Text = Sprachtools.Translate("unsichtbar");
			}
		}
	}
}
