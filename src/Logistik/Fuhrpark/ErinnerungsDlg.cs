/*
 * A dialog that creates or edits an Erinnerung object in place. The constructor fills the type
 * combo box and, when editing, copies the object's values into the controls. Every change of the
 * combo index runs cobErinnerungsArt_SelectedIndexChanged, which shows only the fields that type
 * needs. On closing with OK, OnClosing checks the fields required by the selected type and writes
 * the values back into the same object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Globalization;
using WindowsControlLibrary;
using Stammdaten;

namespace Logistik.Fuhrpark
{
	/// <summary>
	/// Summary description for ErinnerungsDlg.
	/// </summary>
	public class ErinnerungsDlg : FenvitoDialog
	{
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.FenvitoDatePicker pickDatum;
		private WindowsControlLibrary.FenvitoComboBox cobErinnerungsArt;
		private WindowsControlLibrary.FenvitoTextBox tbErinnerung;
		private WindowsControlLibrary.DecimalTextBox tbKmStand;
		private System.Windows.Forms.CheckBox checkAnzeigen;
		private WindowsControlLibrary.FenvitoLabel laDatum;
		private WindowsControlLibrary.FenvitoLabel laKmStand;
		private WindowsControlLibrary.FenvitoLabel laArt;
		private WindowsControlLibrary.FenvitoLabel laErinnerung;

		/// <summary>
		/// The object being edited. OnClosing writes into this instance, so the caller reads the
		/// result from the object it passed in.
		/// </summary>
		private Erinnerung er;

		public ErinnerungsDlg(Erinnerung er, bool isnew)
		{
			InitializeComponent();

			this.er = er;

			// DropDown Listbox füllen
			this.cobErinnerungsArt.Items.AddRange(Logistik.Tools.ErinnerungsArt.GetValues());
			// The handler is wired in InitializeComponent, so this assignment already runs it and
			// applies the layout for the default type. The index is taken to equal the ID, so
			// GetValues must return the entries in ID order.
			this.cobErinnerungsArt.SelectedIndex = Logistik.Tools.ErinnerungsArt.KmStand.ID;

			if(isnew == false)
			{
				// This runs after the combo box is filled, because it sets SelectedIndex from
				// er.art.
				this.felderFüllen();
				this.Text =	Sprachtools.Translate("Erinnerung Bearbeiten"); 
			}
			else
			this.Text = Sprachtools.Translate("Erinnerung Hinzufügen");
		}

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

		#region Vom Designer
		private void InitializeComponent()
		{
			this.pickDatum = new WindowsControlLibrary.FenvitoDatePicker();
			this.cobErinnerungsArt = new WindowsControlLibrary.FenvitoComboBox();
			this.tbErinnerung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbKmStand = new WindowsControlLibrary.DecimalTextBox();
			this.checkAnzeigen = new System.Windows.Forms.CheckBox();
			this.laDatum = new WindowsControlLibrary.FenvitoLabel();
			this.laKmStand = new WindowsControlLibrary.FenvitoLabel();
			this.laArt = new WindowsControlLibrary.FenvitoLabel();
			this.laErinnerung = new WindowsControlLibrary.FenvitoLabel();
			this.SuspendLayout();
			// 
			// pickDatum
			// 
			this.pickDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.pickDatum.LeftAllign = false;
			this.pickDatum.Location = new System.Drawing.Point(88, 8);
			this.pickDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickDatum.Name = "pickDatum";
			this.pickDatum.Protected = false;
			this.pickDatum.Size = new System.Drawing.Size(128, 22);
			this.pickDatum.TabIndex = 200;
			this.pickDatum.TopAllign = false;
			// 
			// cobErinnerungsArt
			// 
			this.cobErinnerungsArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobErinnerungsArt.Location = new System.Drawing.Point(88, 72);
			this.cobErinnerungsArt.Name = "cobErinnerungsArt";
			this.cobErinnerungsArt.Size = new System.Drawing.Size(152, 23);
			this.cobErinnerungsArt.TabIndex = 202;
			this.cobErinnerungsArt.SelectedIndexChanged += new System.EventHandler(this.cobErinnerungsArt_SelectedIndexChanged);
			// 
			// tbErinnerung
			// 
			this.tbErinnerung.Location = new System.Drawing.Point(8, 128);
			this.tbErinnerung.MaxLength = 100;
			this.tbErinnerung.Multiline = true;
			this.tbErinnerung.Name = "tbErinnerung";
			this.tbErinnerung.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbErinnerung.Size = new System.Drawing.Size(232, 96);
			this.tbErinnerung.TabIndex = 203;
			this.tbErinnerung.Text = "";
			// 
			// tbKmStand
			// 
			this.tbKmStand.Format = "n2";
			this.tbKmStand.Location = new System.Drawing.Point(88, 40);
			this.tbKmStand.MaxLength = 18;
			this.tbKmStand.MaxValue = new decimal(new int[] {
																1316134902,
																2328,
																0,
																65536});
			this.tbKmStand.MinValue = new decimal(new int[] {
																0,
																0,
																0,
																0});
			this.tbKmStand.Name = "tbKmStand";
			this.tbKmStand.Size = new System.Drawing.Size(104, 21);
			this.tbKmStand.TabIndex = 201;
			this.tbKmStand.Text = "0,00";
			this.tbKmStand.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.tbKmStand.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			// 
			// checkAnzeigen
			// 
			this.checkAnzeigen.Checked = true;
			this.checkAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkAnzeigen.Location = new System.Drawing.Point(8, 232);
			this.checkAnzeigen.Name = "checkAnzeigen";
			this.checkAnzeigen.Size = new System.Drawing.Size(160, 24);
			this.checkAnzeigen.TabIndex = 204;
			this.checkAnzeigen.Text = "Erinnerung anzeigen";
			// 
			// laDatum
			// 
			this.laDatum.Location = new System.Drawing.Point(8, 8);
			this.laDatum.Name = "laDatum";
			this.laDatum.Size = new System.Drawing.Size(48, 23);
			this.laDatum.TabIndex = 1003;
			this.laDatum.Text = "Datum";
			// 
			// laKmStand
			// 
			this.laKmStand.Location = new System.Drawing.Point(8, 40);
			this.laKmStand.Name = "laKmStand";
			this.laKmStand.Size = new System.Drawing.Size(64, 23);
			this.laKmStand.TabIndex = 1004;
			this.laKmStand.Text = "Km Stand";
			// 
			// laArt
			// 
			this.laArt.Location = new System.Drawing.Point(8, 72);
			this.laArt.Name = "laArt";
			this.laArt.Size = new System.Drawing.Size(72, 23);
			this.laArt.TabIndex = 1005;
			this.laArt.Text = "Erinnern bei";
			// 
			// laErinnerung
			// 
			this.laErinnerung.Location = new System.Drawing.Point(8, 104);
			this.laErinnerung.Name = "laErinnerung";
			this.laErinnerung.Size = new System.Drawing.Size(96, 23);
			this.laErinnerung.TabIndex = 1006;
			this.laErinnerung.Text = "Erinnerungstext";
			// 
			// ErinnerungsDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(250, 303);
			this.Controls.Add(this.laErinnerung);
			this.Controls.Add(this.laArt);
			this.Controls.Add(this.laKmStand);
			this.Controls.Add(this.laDatum);
			this.Controls.Add(this.checkAnzeigen);
			this.Controls.Add(this.tbKmStand);
			this.Controls.Add(this.tbErinnerung);
			this.Controls.Add(this.cobErinnerungsArt);
			this.Controls.Add(this.pickDatum);
			this.Name = "ErinnerungsDlg";
			this.Text = "ErinnerungsDlg";
			this.Controls.SetChildIndex(this.pickDatum, 0);
			this.Controls.SetChildIndex(this.cobErinnerungsArt, 0);
			this.Controls.SetChildIndex(this.tbErinnerung, 0);
			this.Controls.SetChildIndex(this.tbKmStand, 0);
			this.Controls.SetChildIndex(this.checkAnzeigen, 0);
			this.Controls.SetChildIndex(this.laDatum, 0);
			this.Controls.SetChildIndex(this.laKmStand, 0);
			this.Controls.SetChildIndex(this.laArt, 0);
			this.Controls.SetChildIndex(this.laErinnerung, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Funktionen und Routinen
		/// <summary>
		/// Mit den Daten des übergebenen Erinnerungsobjektes werden die Felder im Dialog
		/// gefüllt.
		/// </summary>
		private void felderFüllen ()
		{
			this.pickDatum.FenvitoValue = this.er.datum;
			this.tbKmStand.Value = this.er.kmStand;
			// This also fires the visibility handler. An art outside 0–3 ends in an exception.
			this.cobErinnerungsArt.SelectedIndex = this.er.art;
			this.tbErinnerung.Text = this.er.erinnerung;
			// Any nonzero value counts as shown.
			if (this.er.anzeigen == 0)
			{
				this.checkAnzeigen.Checked = false;
			}else
			{
				this.checkAnzeigen.Checked = true;
			}
			
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);
			
			// Only OK commits. Any other close leaves er unchanged.
			if(this.DialogResult == DialogResult.OK)
			{
				switch (this.cobErinnerungsArt.SelectedIndex)
				{
					case 0:	//Datum
						if(this.pickDatum.FenvitoValue != null)
						{
							er.datum = (FenvitoDate)pickDatum.Value;
							// A date-only reminder resets the km value to 0, so no old value stays
							// stored.
							er.kmStand = 0;
						}
						else
						{
							throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen ein Datum eingeben."));
						}
						break;

					case 1: //Km Stand
						// "0,00" is how the n2-formatted box shows zero (see its initial Text), so
						// a km value of 0 counts as not entered.
						if(this.tbKmStand.Text != "" && this.tbKmStand.Text != "0,00")
						{
							er.kmStand = tbKmStand.Value;
							// A km-only reminder clears the date to null.
							er.datum = null;
						}
						else
						{
							throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen einen Km Stand eingeben."));
							} 
						break;

					case 2: //beides
						if(this.pickDatum.FenvitoValue != null && this.tbKmStand.Text != "" && this.tbKmStand.Text != "0,00")
						{
							er.datum = (FenvitoDate)pickDatum.Value;
							er.kmStand = tbKmStand.Value;
						}
						else
						{
							throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen Datum und Km Stand angeben."));
						}
						break;

					case 3:	//oder
						// This requires the same input as case 2, and both values are stored.
						if(this.pickDatum.FenvitoValue != null && this.tbKmStand.Text != "" && this.tbKmStand.Text != "0,00")
						{
							er.datum = (FenvitoDate)pickDatum.Value;
							er.kmStand = tbKmStand.Value;
						}
						else
						{
							throw new FenvitoIllegalOperationException(Sprachtools.Translate("Sie müssen Datum und Km Stand angeben."));
						}
						break;

					default:
						throw new FenvitoIllegalOperationException(Sprachtools.Translate("Combobox hat ungültigen Index"));
				}
				// Each case throws before it writes anything, so failed validation leaves every
				// field of er unchanged.
				er.erinnerung=tbErinnerung.Text;
				if (checkAnzeigen.Checked == true)
				{
					er.anzeigen = 1;
				}else
				{
					er.anzeigen = 0;
				}
				// The raw combo index is stored, which is the same index felderFüllen restores.
				er.art = cobErinnerungsArt.SelectedIndex;
			}


		}
		#endregion

		#region Events
		private void cobErinnerungsArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int pos = cobErinnerungsArt.SelectedIndex;

			switch (pos)
			{
				case 0:	//Datum
					this.laKmStand.Visible = false;
					this.tbKmStand.Visible = false;
					this.laDatum.Visible = true;
					this.pickDatum.Visible = true;
					break;
					
				case 1:	//Km Stand
					this.laDatum.Visible = false;
					this.pickDatum.Visible = false;
					this.laKmStand.Visible = true;
					this.tbKmStand.Visible = true;
					break;

				case 2:	//beides
					// Every control in Controls becomes visible, including labels and the
					// checkbox. This undoes the hiding done by cases 0 and 1.
					foreach(Control c in this.Controls)
					{
						c.Visible = true;
					}
					break;

				case 3:	//oder
					foreach(Control c in this.Controls)
					{
						c.Visible = true;
					}
					break;

				default:
					throw new FenvitoIllegalOperationException(Sprachtools.Translate("Combobox hat ungültigen Index"));
			
					
			}
		}
		#endregion
	}
}
