/*
 * Lets the user pick an in-house operation position of a production order from two drop-down
 * lists, one showing position numbers and one showing descriptions, which are kept on the same
 * index. Assigning FertAuftr unlocks the lists and reloads them when the order is new or its ID
 * differs from the last one. The reload fills both lists and an ArrayList of position objects in
 * cobNummer.Tag at matching indexes, sorted by leading number. Validating resolves the chosen
 * number into FertAuftrPos. Selection changes raise AuswahlGeändert, and lookup errors are passed
 * as text to AGFehler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;

namespace Terminal.Steuerelemente
	{
	public class TerminalArbeitsgangPicker: FenvitoUserControl, IProtectableControl
		{
		private FenvitoComboBox cobNummer;
		private FenvitoComboBox cobBezeichnung;
		private Fertigungsauftrag fa;
		/// <summary>
		/// Order used for the last reload. Its ID is compared so that reassigning the same order
		/// keeps the lists. Clearing it forces the next assignment to reload.
		/// </summary>
		private Fertigungsauftrag faOld;
		private FertigungsauftragPosition fap;
		private void InitializeComponent()
			{
			this.cobNummer = new FenvitoComboBox();
			this.cobBezeichnung = new FenvitoComboBox();
			this.SuspendLayout();
			// 
			// cobNummer
			// 
			this.cobNummer.BackColor = System.Drawing.Color.Beige;
			this.cobNummer.Dock = System.Windows.Forms.DockStyle.Top;
			this.cobNummer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobNummer.Location = new System.Drawing.Point(0, 0);
			this.cobNummer.Name = "cobNummer";
			this.cobNummer.Protected = true;
			this.cobNummer.Size = new System.Drawing.Size(296, 30);
			this.cobNummer.TabIndex = 2;
			this.cobNummer.TabStop = false;
			this.cobNummer.SelectedIndexChanged += new System.EventHandler(this.cobNummer_SelectedIndexChanged);
			// 
			// cobBezeichnung
			// 
			this.cobBezeichnung.BackColor = System.Drawing.Color.Beige;
			this.cobBezeichnung.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.cobBezeichnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBezeichnung.Location = new System.Drawing.Point(0, 50);
			this.cobBezeichnung.Name = "cobBezeichnung";
			this.cobBezeichnung.Protected = true;
			this.cobBezeichnung.Size = new System.Drawing.Size(296, 30);
			this.cobBezeichnung.TabIndex = 3;
			this.cobBezeichnung.TabStop = false;
			this.cobBezeichnung.SelectedIndexChanged += new System.EventHandler(this.cobBezeichnung_SelectedIndexChanged);
			// 
			// TerminalArbeitsgangPicker
			// 
			this.Controls.Add(this.cobBezeichnung);
			this.Controls.Add(this.cobNummer);
			this.Font = new System.Drawing.Font("Arial", 14.25F);
			this.Name = "TerminalArbeitsgangPicker";
			this.Size = new System.Drawing.Size(296, 80);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.TerminalArbeitsgangPicker_Validating);
			this.ResumeLayout(false);
			}

		public event EventHandler AuswahlGeändert;
		public event AGFehlerEH AGFehler;
		public delegate void AGFehlerEH(string text);

		public TerminalArbeitsgangPicker()
			{
			InitializeComponent();
			}

		public Fertigungsauftrag FertAuftr
			{
			set
				{
				fa = value;
				Protected = false;
				UpdatePositionen();
				}
			get
				{
				return fa;
				}
			}

		public FertigungsauftragPosition FertAuftrPos
			{
			get
				{
				return fap;
				}
			set
				{
				// A null position empties both lists and resets faOld, so reassigning even the
				// same order rebuilds the entries.
				if (value != null)
					{
					cobNummer.Text = value.PositionsNummer;
					cobBezeichnung.Text = value.Bezeichnung;
					}
				else
					{
					cobNummer.Text = Sprachtools.Translate("");
					cobBezeichnung.Text = Sprachtools.Translate("");
					cobNummer.Items.Clear();
					cobBezeichnung.Items.Clear();
					faOld = null;
					}
				fap = value;
				}
			}

		public bool getFocus
			{
			get
				{
				return cobNummer.Focused || cobBezeichnung.Focused;
				}
			}

		public string Bezeichnung
			{
			get
				{
				return cobBezeichnung.Text;
				}
			}

		public string Nummer
			{
			get
				{
				return cobNummer.Text;
				}
			set
				{
				cobNummer.Text = value;
				}
			}

		/// <summary>
		/// The getter reads only cobNummer, which relies on the setter keeping both lists in step.
		/// </summary>
		public bool Protected
			{
			set
				{
				cobNummer.Protected = value;
				cobBezeichnung.Protected = value;
				}
			get
				{
				return cobNummer.Protected;
				}
			}

		/// <summary>
		/// Compares only the leading run of digits of each string, prefixed with "0" so a string
		/// with no leading digit counts as 0. For example, "10a" against "9" gives 10 &lt; 9, which
		/// is false. A prefix too long for int makes the parse throw, and the result is false.
		/// </summary>
		private bool istKleinerAls(string a, string b)
			{
			string An = "0";
			string Bn = "0";
			for(int i = 0; i < a.Length; i++)
				{
				if(a[i] != '0' && a[i] != '1' && a[i] != '2' && a[i] != '3' && a[i] != '4' && a[i] != '5' && a[i] != '6' && a[i] != '7' && a[i] != '8' && a[i] != '9')
					break;
				An += a[i];
				}
			for(int i = 0; i < b.Length; i++)
				{
				if(b[i] != '0' && b[i] != '1' && b[i] != '2' && b[i] != '3' && b[i] != '4' && b[i] != '5' && b[i] != '6' && b[i] != '7' && b[i] != '8' && b[i] != '9')
					break;
				Bn += b[i];
				}
			try
				{
				if(int.Parse(An) < int.Parse(Bn))
					return true;
				}
			catch
				{
				}
			return false;
			}

		private void UpdatePositionen()
			{
			if (fa != null)
				{
				// Rebuilds only when there was no earlier order or the order ID changed.
				if ((faOld != null && fa.ID != faOld.ID) || faOld == null)
					{
					ArrayList positions;
					ArrayList typen = new ArrayList();

					typen.Add(PositionsTyp.Arbeitsgang);
					positions = fa.GetAllePositionen(typen);

					cobNummer.Tag = new ArrayList();
					cobNummer.Items.Clear();
					cobBezeichnung.Items.Clear();
					string neuerString;

					foreach(FertigungsauftragPosition f in positions)
						{
						if (f.IstEigenfertigung)
							{
							neuerString = f.PositionsNummer;

							// Insertion sort: the new entry goes before the first entry it is
							// numerically smaller than, so ties keep input order. For example,
							// with "10" and "30" listed, "20" lands at index 1.
							int i = 0;
							for(i = 0; i < cobNummer.Items.Count; i++)
								{
								if (istKleinerAls(neuerString.Trim(), ((string)(cobNummer.Items[i])).Trim()))
									{
									break;
									}
								}
								// The same index is used in all three lists. Selection syncing and
								// the Validating lookup depend on this alignment.
								cobNummer.Items.Insert(i, f.PositionsNummer);
								cobBezeichnung.Items.Insert(i, f.Bezeichnung);
							((ArrayList)(cobNummer.Tag)).Insert(i, f);
							}
						}
					// A single candidate is selected automatically.
					if (cobNummer.Items.Count == 1)
						{
						cobNummer.SelectedIndex = 0;
						cobBezeichnung.SelectedIndex = 0;
						if (AuswahlGeändert != null && faOld != fa)
							AuswahlGeändert(this, null);
						}
					}
				}
			else
				{
				// Without an order, the lists and the Tag list are emptied.
				cobNummer.Tag = null;
				cobNummer.Items.Clear();
				cobBezeichnung.Items.Clear();
				if (AuswahlGeändert != null && faOld != fa)
					AuswahlGeändert(this, null);
				}
			faOld = fa;
			}

		public void SelectPosition(string position)
			{
			// Does nothing when there is at most one entry or no entry equals the given number.
			if (cobNummer.Items.Count > 1)
				{
				for(int i = 0; i < cobNummer.Items.Count; i++)
					{
					if (((string)(cobNummer.Items[i])).Equals(position))
						{
						cobNummer.SelectedIndex = i;
						cobBezeichnung.SelectedIndex = i;
						if (AuswahlGeändert != null)
							AuswahlGeändert(this, null);
						break;
						}
					}
				}
			}

		private void TerminalArbeitsgangPicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
			{
			// With no selection the position becomes null and no event is raised.
			if (cobNummer.Text == "" || cobNummer.SelectedIndex == -1)
				{
				fap = null;
				return;
				}
			try 
				{
				if(cobNummer.SelectedIndex != -1 && cobNummer.Text != "")
					{
					// Linear search by number. If numbers are duplicated, the last match wins.
					for(int i = 0; i < ((ArrayList)(cobNummer.Tag)).Count; i++)
						{
						if(cobNummer.Text == ((FertigungsauftragPosition)(((ArrayList)(cobNummer.Tag))[i])).PositionsNummer)
							{
							fap = (FertigungsauftragPosition)(((ArrayList)(cobNummer.Tag))[i]);
							}
						}
						
					if (AuswahlGeändert != null)
						AuswahlGeändert(this,null);
					}
				}
			catch (Exception ex)
				{
				// Any failure while resolving leaves no position and reports the exception
				// message.
				fap = null;
				if (AGFehler != null)
					AGFehler(ex.Message);
				}
			}

		private void Suchen()
			{
			FenvitoEvents.Notification(Sprachtools.Translate("ToDo"));
			}

		private void cobNummer_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			// Only the number list raises AuswahlGeändert. Setting the description list to the
			// same index echoes back without a change, so the two handlers do not loop.
			cobBezeichnung.SelectedIndex = cobNummer.SelectedIndex;
			if (AuswahlGeändert != null)
				AuswahlGeändert(sender, e);
			}

		private void cobBezeichnung_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			cobNummer.SelectedIndex = cobBezeichnung.SelectedIndex;
			}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
			// Returning false lets the key continue normal processing after Suchen shows its
			// notification.
			if (Protected == false && keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.IMAGE_RIGHT))
				{
				Suchen();
				return false;
				}
			return base.ProcessCmdKey(ref msg, keyData);
			}
		}
	}
