/*
 * Fills a read-only details list with the document assignments of a production order and, when
 * that order has a root order, adds one row per query result that pairs the order's quantities and
 * desired finish date with its root order's type and number. Callers either hand an order and its
 * assignment collection to Init or pass an ID, in which case a sub-order is replaced by its root
 * order. Rows get warning image 0 when a deadline is near and image 1 when it has passed, judged
 * against the database server's time and lead times from the PPS setup. Mouse movement maps the
 * cursor to a row to show the matching warning tooltip, and a double-click on an assignment row
 * opens its sales document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using PPS.Fertigungsaufträge.Enum;
using ArtikelModul;

using Fenvito.Globalization;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary;
using Benutzerverwaltung;

namespace PPS.Fertigungsaufträge 
{
	public class BelegZuordnungControl : System.Windows.Forms.UserControl, IBelegZuordnungControl
	{
		private System.Windows.Forms.ImageList ilAusruf;
		private WindowsControlLibrary.FenvitoListView lvKundenZuo;
		private System.Windows.Forms.ColumnHeader chKNummer;
		private System.Windows.Forms.ColumnHeader chKunde;
		private System.Windows.Forms.ColumnHeader chBelegNr;
		private System.Windows.Forms.ColumnHeader chMenge;
		private System.Windows.Forms.ColumnHeader chMengeZusatz;
		private System.Windows.Forms.ColumnHeader chFrist;
		private System.Windows.Forms.Panel panelListview;
		private System.ComponentModel.IContainer components;

		private Fertigungsauftrag auftrag;
		private BelegZuordnungCollection bzColl;
		private PPS.PPSEinrichtung ppsEinrichtung;

		public BelegZuordnungControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Image indices 0 and 1 are what MaskenLaden assigns and what the tooltip handler
			// translates into text.
			lvKundenZuo.SmallImageList = ilAusruf;
			this.lvKundenZuo.Protected = true;
			this.chMenge.TextAlign = HorizontalAlignment.Right;
			this.chMengeZusatz.TextAlign = HorizontalAlignment.Right;

			// Without a current user the setup stays null, and MaskenLaden then sets no warning
			// image on assignment rows.
			if (User.Current != null)
			{
				this.ppsEinrichtung = PPSEinrichtung.GetEinrichtung();
			}
			///für Tooltips////
			this.lvKundenZuo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvKundenZuo_MouseMove);
		}


		/// <summary>
		/// Text of the tooltip shown last; it is passed as Oldtext to the next request and reset to
		/// empty whenever no tip applies.
		/// </summary>
		private string strOldtext = "";
		private void lvKundenZuo_MouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(e);

			if (lvKundenZuo.Items.Count == 0) 
			{
				strOldtext = "";
				return;
			}
			// The row is derived from the vertical scroll position plus the offset below a
			// 20-pixel header divided by a 17-pixel row height, e.g. scroll 3 and Y 56 give 3 +
			// 36/17 = 5; integer division truncates toward zero, so Y 10 gives 3 + 0 = 3.
			int isc = Win32.GetScrollPos(lvKundenZuo.Handle, 1);
			int ii = isc + (e.Y - 20) / 17;
			if (ii < 0 || ii >= this.lvKundenZuo.Items.Count)
			{
				this.strOldtext = "";
				return;
			}

			ListViewItem item = this.lvKundenZuo.Items[ii];

			string tip = "";

			// Only the leftmost 34 pixels, where the warning image sits, produce a tip.
			if (item != null && e.X < 34)
			{
				RequestToolTipEventArgs ea = new RequestToolTipEventArgs(item);

				switch (item.ImageIndex)
				{
					case 0: tip = "Die Lieferfrist ist nahe!"; break;
					case 1:	tip = "Die Lieferfrist ist abgelaufen!";	break;
					default: tip = ""; break;
				}

				if(tip != null && tip != "")
				{  
					ea.Oldtext = strOldtext;
					ea.SetToolTip(tip);
					this.strOldtext = tip;
				}
				else
				{	
					ea.Oldtext = strOldtext;
					ea.SetToolTip(null);
					this.strOldtext = "";
				}
			}
			else
			{
				// Outside the image area any shown tooltip is cleared.
				RequestToolTipEventArgs ea = new RequestToolTipEventArgs(item);
				ea.Oldtext = strOldtext;
				ea.SetToolTip(null);
				this.strOldtext = "";
			}
		}
       
		/// <summary>
		/// A null collection clears the list and also skips the root-order query that MaskenLaden
		/// would run.
		/// </summary>
		public void Init(Fertigungsauftrag auftrag, BelegZuordnungCollection bzColl)
		{
			this.auftrag = auftrag;
			this.bzColl = bzColl;
			
			if (bzColl != null) 
			{
				MaskenLaden();
			} 
			else 
			{
				LeereMaskenLaden();
			}

			this.lvKundenZuo.Protected = true;
		}

		 
		/// <summary>
		/// For a sub-order the root order and the root's assignments are shown instead of its own;
		/// any exception is swallowed and leaves the list unchanged.
		/// </summary>
		public void Init (int AuftragID, int FertigungsID) 
		{
			try
			{
				Fertigungsauftrag fertigungsauftrag = new Fertigungsauftrag(AuftragID);

				BelegZuordnungCollection coll;

				if (fertigungsauftrag.Art == FertigungsauftragArt.Unterauftrag)
				{
					int rootID = fertigungsauftrag.rootID;

					Fertigungsauftrag rootauftrag = new Fertigungsauftrag(rootID);

					coll = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(rootID);

					Init(rootauftrag, coll);
				}
				else
				{
					coll = BelegZuordnungCollection.GetBelegzuordnungenByFeAUID(AuftragID);
					Init(fertigungsauftrag, coll);
				}
			}
			catch (Exception)
			{
			}
		}

		private void LeereMaskenLaden()
		{
			if(this.lvKundenZuo != null)
				this.lvKundenZuo.Items.Clear();
		}
		
		private void MaskenLaden() 
		{
			// Builds a numeric format from the configured decimal places, e.g. 2 gives "n2", which
			// shows 1234.5 as 1,234.50 in the current culture.
			string strFormat = "n"+ WindowsControlLibrary.FenvitoEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;
			
			this.lvKundenZuo.Items.Clear();

			///////////Belegzuordnungen(Angebote, Aufträge usw.)//////////////
			if (this.bzColl != null) 
			{
				foreach (BelegZuordnung bz in this.bzColl) 
				{
					// One empty subitem per column lets the code below write each cell by its
					// column's Index.
					ListViewItem li = new ListViewItem(new String[lvKundenZuo.Columns.Count]);

					li.SubItems[chBelegNr.Index].Text = Sprachtools.Translate("{0} {1}",bz.BelegTyp.ToString(), bz.BelegNummer);
					if (bz.Menge != null)
					{
						li.SubItems[chMenge.Index].Text = bz.Menge.ToString(strFormat);
					}
					if (bz.ZusatzMenge != null)
					{
						li.SubItems[chMengeZusatz.Index].Text = bz.ZusatzMenge.ToString(strFormat);
					}
					li.SubItems[chKunde.Index].Text = bz.KundenBez;
					li.SubItems[chKNummer.Index].Text = bz.KundenNummer.ToString();
					//-----------------------------------------------------------------
					bz.TrySet(auftrag);
					//-----------------------------------------------------------------
					if (bz.FertAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsangebot)
					{
						// The date column caption is rewritten for every row, so with mixed order
						// types the last row processed decides it.
						this.chFrist.Text = Sprachtools.Translate("Angebot gültig bis");
					}
					else
					{
						this.chFrist.Text = Sprachtools.Translate("Liefertermin");
					}
				
					if (bz.AngebotLieferFrist != null)
						li.SubItems[chFrist.Index].Text = bz.AngebotLieferFrist.Date.ToString("dd.MM.yy HH:mm");
				    
					if (bz.AngebotLieferFrist != null && this.ppsEinrichtung != null)
					{
					
						if (bz.FertAuftrag.Fertigungsauftragtyp == FertigungsauftragTyp.Fertigungsangebot)
						{   //warnung bei Angebot, wenn es abgelaufen ist
							// Time is taken from the database connection, so all clients judge
							// deadlines against the same clock.
							if (Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime() > bz.AngebotLieferFrist.Date) 
							{
								li.ImageIndex = 1;
							}
							else//warning bei Angebot, wenn Ablaufzeit nah ist
							{
								// The offer lead time is converted to unit 14 and its Wert added
								// as days; with Wert 3, today the 10th and a deadline on the 12th,
								// the 13th is later, so image 0 is set.
								WertEinheit we = this.ppsEinrichtung.AblaufAngebotWE.ConvertTo(Einheiten.GetEinheitByID(14), true);
								DateTime heute = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
								if (heute.AddDays((double)we.Wert) > bz.AngebotLieferFrist.Date) 
								{
									li.ImageIndex = 0;
								}
							}
						}
						else
						{
							// Completed orders get no warning at all, even when the date has
							// passed.
							if (bz.FertAuftrag.Status != FertigungsauftragStatus.Abgeschlossen) // nur wenn er noch nicht fertig ist
							{
								if (Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime() > bz.AngebotLieferFrist.Date) 
								{
									li.ImageIndex = 1;
								}
								else
								{
									WertEinheit we = this.ppsEinrichtung.AblaufWunschendeWE.ConvertTo(Einheiten.GetEinheitByID(14), true);
									//warning bei Fertigungsauftrag, wenn Ablaufzeit nah ist
									DateTime heute = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
									if (heute.AddDays((double)we.Wert) > bz.AngebotLieferFrist) 
									{
										li.ImageIndex = 0;
									}
								}
							}
						}
					}
					// The assignment in Tag is what the double-click handler opens; query rows
					// below get no Tag and are ignored there.
					li.Tag = bz;
					this.lvKundenZuo.Items.Add(li);
				}
			}

			
			//////////////////Fertigungsaufträge////////////////////////////
			/////////////////////////die dieses Unterauftrag/Restauftrag haben/////////////////

			if (auftrag != null)
			{
				// Returns a row only when the order has a root; fa1 supplies quantities and date
				// of this order, fa2 the root's type and number, and the integer ID is appended to
				// the statement.
				string sql = "SELECT fa1.fpSollmenge, fa1.fpSollmengeWE, fa1.fpZusatzmenge, fa1.fpZusatzmengeWE, fa1.dateWunschfertig, fa2.eArt, "+
					"fa2.aAuftragNummer FROM fertigungsauftrag fa1 INNER JOIN Fertigungsauftrag fa2 ON fa1.root = fa2.AuftragID "+
					"WHERE fa1.root is not null AND fa1.AuftragID=" + this.auftrag.ID;

				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
				{
					while (dr.Read()) 
					{
						ListViewItem li = new ListViewItem(new String[lvKundenZuo.Columns.Count]);

						string stro = "";
						if(!dr.IsDBNull("eArt"))
						{
							stro += FertigungsauftragArt.GetAuftragArtKürzel(dr.GetInt32("eArt"));
						}
						if(!dr.IsDBNull("aAuftragNummer"))
						{
							// Shown as "Auftrag" followed by the type abbreviation, when the type
							// is set, and the root order number.
							li.SubItems[chBelegNr.Index].Text = "Auftrag " + stro + dr.GetInt32("aAuftragNummer");
						}
						if (!dr.IsDBNull("fpSollmenge")) 
						{
							li.SubItems[chMenge.Index].Text = WE.GetWertEinheit(dr, "fpSollmenge").ToString(strFormat);
						}
						if (!dr.IsDBNull("fpZusatzmenge")) 
						{
							li.SubItems[chMengeZusatz.Index].Text = WE.GetWertEinheit(dr, "fpZusatzmenge").ToString(strFormat);
						}
						li.SubItems[chKunde.Index].Text = "-";
						li.SubItems[chKNummer.Index].Text = "-";
						this.chFrist.Text = Sprachtools.Translate("Liefertermin");
						
						if (!dr.IsDBNull("dateWunschfertig")) 
						{
							FenvitoDate datezd = dr.GetFenvitoDate("dateWunschfertig");
							li.SubItems[chFrist.Index].Text = datezd.Date.ToString("dd.MM.yy HH:mm");

							// These rows only get the overdue image; there is no near-deadline
							// check for them.
							if(Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime() > datezd.Date)//warning beim Überschreiten des Liefertermins
							{
								li.ImageIndex = 1;
							}

						}
						this.lvKundenZuo.Items.Add(li);
					}
				}
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal are the designer components released; base cleanup runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelegZuordnungControl));
			this.lvKundenZuo = new WindowsControlLibrary.FenvitoListView();
			this.chKNummer = new System.Windows.Forms.ColumnHeader();
			this.chKunde = new System.Windows.Forms.ColumnHeader();
			this.chBelegNr = new System.Windows.Forms.ColumnHeader();
			this.chFrist = new System.Windows.Forms.ColumnHeader();
			this.chMenge = new System.Windows.Forms.ColumnHeader();
			this.chMengeZusatz = new System.Windows.Forms.ColumnHeader();
			this.ilAusruf = new System.Windows.Forms.ImageList(components);
			this.panelListview = new System.Windows.Forms.Panel();
			this.panelListview.SuspendLayout();
			this.SuspendLayout();
			this.lvKundenZuo.AllowColumnReorder = true;
			this.lvKundenZuo.BackColor = System.Drawing.SystemColors.Window;
			this.lvKundenZuo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					this.chKNummer,
																					this.chKunde,
																					this.chBelegNr,
																					this.chFrist,
																					this.chMenge,
																					this.chMengeZusatz});
			this.lvKundenZuo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKundenZuo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKundenZuo.FullRowSelect = true;
			this.lvKundenZuo.GridLines = true;
			this.lvKundenZuo.HideSelection = false;
			this.lvKundenZuo.Location = new System.Drawing.Point(0, 0);
			this.lvKundenZuo.MultiSelect = true;
			this.lvKundenZuo.Name = "lvKundenZuo";
			this.lvKundenZuo.Protected = false;
			this.lvKundenZuo.Size = new System.Drawing.Size(576, 88);
			this.lvKundenZuo.TabIndex = 58;
			this.lvKundenZuo.UseCompatibleStateImageBehavior = false;
			this.lvKundenZuo.View = System.Windows.Forms.View.Details;
			this.lvKundenZuo.DoubleClick += new System.EventHandler(this.lvKundenZuo_DoubleClick);
			// 
			// chKNummer
			// 
			this.chKNummer.Text = "Kundennr.";
			this.chKNummer.Width = 70;
			// 
			// chKunde
			// 
			this.chKunde.Text = "Kundenbezeichnung";
			this.chKunde.Width = 115;
			// 
			// chBelegNr
			// 
			this.chBelegNr.Text = "Beleg";
			this.chBelegNr.Width = 64;
			// 
			// chFrist
			// 
			this.chFrist.Text = "Datum";
			this.chFrist.Width = 111;
			// 
			// chMenge
			// 
			this.chMenge.Text = "Menge";
			this.chMenge.Width = 93;
			// 
			// chMengeZusatz
			// 
			this.chMengeZusatz.Text = "Zusatzmenge";
			this.chMengeZusatz.Width = 91;
			// 
			// ilAusruf
			// 
			this.ilAusruf.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilAusruf.ImageStream")));
			this.ilAusruf.TransparentColor = System.Drawing.Color.Transparent;
			this.ilAusruf.Images.SetKeyName(0, "");
			this.ilAusruf.Images.SetKeyName(1, "");
			// 
			// panelListview
			// 
			this.panelListview.Controls.Add(this.lvKundenZuo);
			this.panelListview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelListview.Location = new System.Drawing.Point(0, 0);
			this.panelListview.Name = "panelListview";
			this.panelListview.Size = new System.Drawing.Size(576, 88);
			this.panelListview.TabIndex = 61;
			// 
			// BelegZuordnungControl
			// 
			this.Controls.Add(this.panelListview);
			this.Name = "BelegZuordnungControl";
			this.Size = new System.Drawing.Size(576, 88);
			this.panelListview.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Only the first selected item is opened, and the dialog is disposed once it closes.
		/// </summary>
		public void lvKundenZuo_DoubleClick(object sender, System.EventArgs e)
		{										
			if (this.lvKundenZuo.SelectedItems.Count > 0) 
			{
				BelegZuordnung bz = this.lvKundenZuo.SelectedItems[0].Tag as BelegZuordnung;
				if (bz != null) 
				{
					using (VerkaufsModul.VerkaufsBelegEditFormular f = new VerkaufsModul.VerkaufsBelegEditFormular(bz.Beleg))
					{
						f.ShowDialog();
					}
				}
			}
		}
	}
}
