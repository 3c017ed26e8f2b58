/*
 * A WinForms panel edits which parts of a technology (routing) are copied into its base article's
 * long description, and can run that copy. The options are stored as bit flags: some on the
 * technology and some on each position. The host sets AktTechnologie and AktTechPos, and each
 * setter calls CheckBoxenLaden to mirror the flags into the checkboxes. Each checkbox handler then
 * sets or clears one bit and saves it at once. The button builds RTF from the saved flags and
 * writes it into the article. KalkPrintCheckBoxes wraps a KalkPrintParameterControl and passes its
 * Flags and Protected values through to it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito.Data;

namespace PPS.Planung.Technologien.Druckoptionen
{
	/// <summary>
	/// Edits the transfer flags of one technology (upper group) and of one selected position (lower
	/// group), and saves every toggle straight away.
	/// </summary>
	public class TechnologieÜberführungsControl : System.Windows.Forms.UserControl
	{
		private WindowsControlLibrary.FenvitoCheckBox cbTechKurzText;
		/// <summary>
		/// Checked means the generated text is appended to the article's long description;
		/// unchecked means it replaces that text.
		/// </summary>
		private WindowsControlLibrary.FenvitoCheckBox cbAppendOrOverride;
		private WindowsControlLibrary.FenvitoCheckBox cbTechLangText;
		private WindowsControlLibrary.FenvitoCheckBox cbTechPosZeigen;
		private WindowsControlLibrary.FenvitoCheckBox cbMatPos;
		private WindowsControlLibrary.FenvitoCheckBox cbMatPosKurzText;
        private System.Windows.Forms.GroupBox gbTech;
        /// <summary>
        /// Enabled only while the selected position has an Arbeitsgang, so the position handlers
        /// never run without a position.
        /// </summary>
        private System.Windows.Forms.GroupBox gbAG;
		private WindowsControlLibrary.FenvitoCheckBox cbAGLangText;
        private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.FenvitoCheckBox cbAGBezeichnung;
		private WindowsControlLibrary.FenvitoButton buÜberführen;
		private WindowsControlLibrary.FenvitoCheckBox cbAGKurzText;
		/// <summary>
		/// Position whose Überführungsflag the lower checkboxes read and write; it must belong to
		/// aktTechnologie's Positioncollection, because savepos saves it through that collection.
		/// </summary>
		private TechnologiePosition aktPosition;
		private Technologie aktTechnologie;
		/// <summary>
		/// True while CheckBoxenLaden sets Checked, so the CheckedChanged handlers it triggers do
		/// not write flags back or save.
		/// </summary>
		private bool isLoading;
        /// <summary>
        /// Optional host editor; when set, it is saved before a transfer so that the text is built
        /// from stored data.
        /// </summary>
        public TechnologieEditForm TechnologieEditForm;

		/// <summary>
		/// Lays out the two group boxes and attaches a CheckedChanged handler to each checkbox. The
		/// Überführen button sits in the technology group and is wired to fenvitoButton1_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbTech = new System.Windows.Forms.GroupBox();
			this.cbTechPosZeigen = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbTechLangText = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbAppendOrOverride = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbTechKurzText = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbMatPosKurzText = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbMatPos = new WindowsControlLibrary.FenvitoCheckBox();
			this.gbAG = new System.Windows.Forms.GroupBox();
			this.cbAGBezeichnung = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbAGLangText = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbAGKurzText = new WindowsControlLibrary.FenvitoCheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.buÜberführen = new WindowsControlLibrary.FenvitoButton();
			this.gbTech.SuspendLayout();
			this.gbAG.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbTech
			// 
			this.gbTech.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbTech.Controls.Add(this.buÜberführen);
			this.gbTech.Controls.Add(this.cbTechPosZeigen);
			this.gbTech.Controls.Add(this.cbTechLangText);
			this.gbTech.Controls.Add(this.cbAppendOrOverride);
			this.gbTech.Controls.Add(this.cbTechKurzText);
			this.gbTech.Location = new System.Drawing.Point(0, 0);
			this.gbTech.Name = "gbTech";
			this.gbTech.Size = new System.Drawing.Size(504, 72);
			this.gbTech.TabIndex = 0;
			this.gbTech.TabStop = false;
			this.gbTech.Text = "Technologie";
			// 
			// cbTechPosZeigen
			// 
			this.cbTechPosZeigen.Location = new System.Drawing.Point(216, 16);
			this.cbTechPosZeigen.Name = "cbTechPosZeigen";
			this.cbTechPosZeigen.Size = new System.Drawing.Size(264, 24);
			this.cbTechPosZeigen.TabIndex = 4;
			this.cbTechPosZeigen.Text = "Arbeitsgangbezeichnungen überführen";
			this.toolTip1.SetToolTip(this.cbTechPosZeigen, "Diese Einstellung wirkt sich auf alle Arbeitsgänge aus");
			this.cbTechPosZeigen.CheckedChanged += new System.EventHandler(this.cbTechPosZeigen_CheckedChanged);
			// 
			// cbTechLangText
			// 
			this.cbTechLangText.Location = new System.Drawing.Point(216, 40);
			this.cbTechLangText.Name = "cbTechLangText";
			this.cbTechLangText.Size = new System.Drawing.Size(264, 24);
			this.cbTechLangText.TabIndex = 3;
			this.cbTechLangText.Text = "Technologie Langtext überführen";
			this.toolTip1.SetToolTip(this.cbTechLangText, "Übernimmt den Langtext der Technologie");
			this.cbTechLangText.CheckedChanged += new System.EventHandler(this.cbTechLangText_CheckedChanged);
			// 
			// cbAppendOrOverride
			// 
			this.cbAppendOrOverride.Location = new System.Drawing.Point(8, 16);
			this.cbAppendOrOverride.Name = "cbAppendOrOverride";
			this.cbAppendOrOverride.Size = new System.Drawing.Size(184, 24);
			this.cbAppendOrOverride.TabIndex = 2;
			this.cbAppendOrOverride.Text = "an Artikellangtext anhängen";
			this.toolTip1.SetToolTip(this.cbAppendOrOverride, "Die Technologiedaten nur anhängen, andernfalls wird der Artikellangtext überschi" +
				"eben");
			this.cbAppendOrOverride.CheckedChanged += new System.EventHandler(this.cbAppendOrOverride_CheckedChanged);
			// 
			// cbTechKurzText
			// 
			this.cbTechKurzText.Location = new System.Drawing.Point(8, 40);
			this.cbTechKurzText.Name = "cbTechKurzText";
			this.cbTechKurzText.Size = new System.Drawing.Size(208, 24);
			this.cbTechKurzText.TabIndex = 1;
			this.cbTechKurzText.Text = "Technologie Kurztext überführen";
			this.toolTip1.SetToolTip(this.cbTechKurzText, "Übernimmt den Kurztext der Technologie");
			this.cbTechKurzText.CheckedChanged += new System.EventHandler(this.cbTechKurzText_CheckedChanged);
			// 
			// cbMatPosKurzText
			// 
			this.cbMatPosKurzText.Location = new System.Drawing.Point(216, 64);
			this.cbMatPosKurzText.Name = "cbMatPosKurzText";
			this.cbMatPosKurzText.Size = new System.Drawing.Size(248, 24);
			this.cbMatPosKurzText.TabIndex = 3;
			this.cbMatPosKurzText.Text = "Material Kurztext überführen";
			this.toolTip1.SetToolTip(this.cbMatPosKurzText, "Übernimmt den Kurztext der Materialposition");
			this.cbMatPosKurzText.CheckedChanged += new System.EventHandler(this.cbMatPosKurzText_CheckedChanged);
			// 
			// cbMatPos
			// 
			this.cbMatPos.Location = new System.Drawing.Point(216, 40);
			this.cbMatPos.Name = "cbMatPos";
			this.cbMatPos.Size = new System.Drawing.Size(248, 24);
			this.cbMatPos.TabIndex = 2;
			this.cbMatPos.Text = "Materialpositionen überführen";
			this.toolTip1.SetToolTip(this.cbMatPos, "Übernimmt die Materialpositionen des gewählten Arbeitsgangs");
			this.cbMatPos.CheckedChanged += new System.EventHandler(this.cbMatPos_CheckedChanged);
			// 
			// gbAG
			// 
			this.gbAG.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbAG.Controls.Add(this.cbAGBezeichnung);
			this.gbAG.Controls.Add(this.cbAGLangText);
			this.gbAG.Controls.Add(this.cbAGKurzText);
			this.gbAG.Controls.Add(this.cbMatPosKurzText);
			this.gbAG.Controls.Add(this.cbMatPos);
			this.gbAG.Location = new System.Drawing.Point(0, 72);
			this.gbAG.Name = "gbAG";
			this.gbAG.Size = new System.Drawing.Size(504, 96);
			this.gbAG.TabIndex = 8;
			this.gbAG.TabStop = false;
			this.gbAG.Text = "Arbeitsgang";
			// 
			// cbAGBezeichnung
			// 
			this.cbAGBezeichnung.Location = new System.Drawing.Point(8, 16);
			this.cbAGBezeichnung.Name = "cbAGBezeichnung";
			this.cbAGBezeichnung.Size = new System.Drawing.Size(232, 24);
			this.cbAGBezeichnung.TabIndex = 11;
			this.cbAGBezeichnung.Text = "Arbeitsgangbezeichnung überführen";
			this.toolTip1.SetToolTip(this.cbAGBezeichnung, "Übernimmt die Bezeichnung des Arbeitsgangs");
			this.cbAGBezeichnung.CheckedChanged += new System.EventHandler(this.cbAGBezeichnung_CheckedChanged);
			// 
			// cbAGLangText
			// 
			this.cbAGLangText.Location = new System.Drawing.Point(8, 64);
			this.cbAGLangText.Name = "cbAGLangText";
			this.cbAGLangText.Size = new System.Drawing.Size(192, 24);
			this.cbAGLangText.TabIndex = 10;
			this.cbAGLangText.Text = "Langtext überführen";
			this.toolTip1.SetToolTip(this.cbAGLangText, "Übernimmt den Langtext des Arbeitsgangs");
			this.cbAGLangText.CheckedChanged += new System.EventHandler(this.cbAGLangText_CheckedChanged);
			// 
			// cbAGKurzText
			// 
			this.cbAGKurzText.Location = new System.Drawing.Point(8, 40);
			this.cbAGKurzText.Name = "cbAGKurzText";
			this.cbAGKurzText.Size = new System.Drawing.Size(192, 24);
			this.cbAGKurzText.TabIndex = 9;
			this.cbAGKurzText.Text = "Kurztext überführen";
			this.toolTip1.SetToolTip(this.cbAGKurzText, "Übernimmt den Kurztext des Arbeitsgangs");
			this.cbAGKurzText.CheckedChanged += new System.EventHandler(this.cbAGKurzText_CheckedChanged);
			// 
			// buÜberführen
			// 
			this.buÜberführen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buÜberführen.Location = new System.Drawing.Point(424, 40);
			this.buÜberführen.Name = "buÜberführen";
			this.buÜberführen.TabIndex = 12;
			this.buÜberführen.Text = "Überführen";
			this.toolTip1.SetToolTip(this.buÜberführen, "Technologiedaten jetzt in Artikellangtext übernehmen");
			this.buÜberführen.Click += new System.EventHandler(this.fenvitoButton1_Click);
			// 
			// TechnologieÜberführungsControl
			// 
			this.Controls.Add(this.gbAG);
			this.Controls.Add(this.gbTech);
			this.Name = "TechnologieÜberführungsControl";
			this.Size = new System.Drawing.Size(504, 176);
			this.gbTech.ResumeLayout(false);
			this.gbAG.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region Constructor
		public TechnologieÜberführungsControl()
		{
			InitializeComponent();
		}
		#endregion
		#region Properties
		/// <summary>
		/// Setting a position updates the lower group's caption and enabled state, then reloads the
		/// checkboxes from the new position's flags.
		/// </summary>
		public TechnologiePosition AktTechPos
		{
			get
			{return aktPosition;}
			set
			{
				// A position without an Arbeitsgang is treated like no position: the group is
				// disabled and shows the placeholder caption.
				if(value !=null && value.Arbeitsgang != null)
				{
					gbAG.Text =Fenvito.Globalization.Sprachtools.Translate("Arbeitsgang: {0}", value.Arbeitsgang.Bezeichnung);
					gbAG.Enabled = true;
				}
				else
				{
					gbAG.Text =Fenvito.Globalization.Sprachtools.Translate("Kein Arbeitsgang ausgewählt");
					gbAG.Enabled = false;
				}
				// Assigned before CheckBoxenLaden, because that method reads the field rather than
				// the incoming value.
				aktPosition = value;
				CheckBoxenLaden();
			}
		}
		public Technologie AktTechnologie
		{
			get{return aktTechnologie;}
			// Reloads only the checkbox states; the lower group's caption and enabled state are
			// left as the last AktTechPos set them.
			set
			{
				aktTechnologie = value;
				CheckBoxenLaden();
			}
		}
		#endregion

		#region Functions
		/// <summary>
		/// Sets each checkbox to whether its bit is set in the flag value. For example, a
		/// technology flag with only the TechKurzText bit leaves cbTechKurzText checked and the
		/// other three technology boxes unchecked. If either object is null, its group's checkboxes
		/// keep their previous state.
		/// </summary>
		private void CheckBoxenLaden()
		{
			// Setting Checked raises CheckedChanged; without this guard every load would rewrite
			// and save both flag values.
			isLoading = true;
			if(aktTechnologie !=null)
			{
				if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.Append) != 0)
				{
					cbAppendOrOverride.Checked = true;
				}
				else
				{
					cbAppendOrOverride.Checked = false;
				}
				if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechKurzText) != 0)
				{
					cbTechKurzText.Checked = true;
				}
				else
				{
					cbTechKurzText.Checked = false;
				}
				if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechLangText) != 0)
				{
					cbTechLangText.Checked = true;
				}
				else
				{
					cbTechLangText.Checked = false;
				}
				if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechPosition) != 0)
				{
					cbTechPosZeigen.Checked = true;
				}
				else
				{
					cbTechPosZeigen.Checked = false;
				}
			}
			if(aktPosition != null)
			{
				if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0)
				{
					cbAGBezeichnung.Checked = true;
				}
				else
				{
					cbAGBezeichnung.Checked = false;
				}
				if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosKurzText) != 0)
				{
					cbAGKurzText.Checked = true;
				}
				else
				{
					cbAGKurzText.Checked = false;
				}
				if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosLangText) != 0)
				{
					cbAGLangText.Checked = true;
				}
				else
				{
					cbAGLangText.Checked = false;
				}
				if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPosition) != 0)
				{
					cbMatPos.Checked = true;
				}
				else
				{
					cbMatPos.Checked = false;
				}
				if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
				{
					cbMatPosKurzText.Checked = true;
				}
				else
				{
					cbMatPosKurzText.Checked = false;
				}
			}
			isLoading = false;
		}
		/// <summary>
		/// Saves the current position through the technology's position collection. It does nothing
		/// when there is no position or while loading, and it expects aktTechnologie to be set.
		/// </summary>
		private void savepos()
		{
			if(aktPosition != null  && !isLoading)
            {
				aktTechnologie.Positioncollection.UpdateSinglePosition(aktPosition, false);
            }
		}
		#endregion
		#region Events

		/// <summary>
		/// Sets the bit with OR. It clears the bit by subtraction only after checking that the bit
		/// is set, because subtracting a bit that is absent would borrow from the higher bits and
		/// corrupt other options. The technology flag is then saved.
		/// </summary>
		private void cbTechKurzText_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbTechKurzText.Checked)
				{
					aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.TechKurzText;
				}
				else
				{
					if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechKurzText) != 0)
						aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.TechKurzText;
				}
				aktTechnologie.SaveÜberführungsFlag();
			}
		}

		/// <summary>
		/// Same set/clear/save pattern for the append bit, which decides whether the transfer
		/// appends to or overwrites the article text.
		/// </summary>
		private void cbAppendOrOverride_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbAppendOrOverride.Checked)
				{
					aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.Append;
				}
				else
				{
					if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.Append) != 0)
						aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.Append;
				}
				aktTechnologie.SaveÜberführungsFlag();
			}		
		}

		/// <summary>
		/// Same set/clear/save pattern for the technology long-text bit.
		/// </summary>
		private void cbTechLangText_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbTechLangText.Checked)
				{
					aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.TechLangText;
				}
				else
				{
					if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechLangText) != 0)
						aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.TechLangText;
				}
				aktTechnologie.SaveÜberführungsFlag();
			}
		}

		/// <summary>
		/// Besides toggling the technology bit, copies the same TechPosBez state to every position
		/// and saves each one. This overrides any per-position setting made with cbAGBezeichnung.
		/// </summary>
		private void cbTechPosZeigen_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbTechPosZeigen.Checked)
				{
					aktTechnologie.ÜberführungsFlag |= (int)TechÜberführungsOptionen.TechPosition;
				}
				else
				{
					if((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechPosition) != 0)
						aktTechnologie.ÜberführungsFlag -= (int)TechÜberführungsOptionen.TechPosition;
				}
				// The lower group is disabled whether the box was checked or unchecked; only the
				// next AktTechPos assignment enables it again.
				gbAG.Enabled = false;
                foreach (TechnologiePosition pos in aktTechnologie.Positioncollection)
				{
					if(cbTechPosZeigen.Checked)
					{
						pos.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosBez;
					}
					else
					{
						if((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0)
							pos.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosBez;
					}
					// Each position is saved on its own here, because savepos covers only
					// aktPosition.
					aktTechnologie.Positioncollection.UpdateSinglePosition(pos, false);
				}
				aktTechnologie.SaveÜberführungsFlag();
			}
		}

		/// <summary>
		/// Position handlers change aktPosition directly and then call savepos. They rely on gbAG
		/// being disabled whenever no position is set.
		/// </summary>
		private void cbAGKurzText_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbAGKurzText.Checked)
				{
					aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosKurzText;
				}
				else
				{
					if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosKurzText) != 0)
						aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosKurzText;
				}
				savepos();
			}
		}

		/// <summary>
		/// Same set/clear/save pattern for the position long-text bit.
		/// </summary>
		private void cbAGLangText_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbAGLangText.Checked)
				{
					aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosLangText;
				}
				else
				{
					if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosLangText) != 0)
						aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosLangText;
				}
				savepos();
			}
		}

		/// <summary>
		/// Material positions are listed during the transfer only when this bit is set; the
		/// material short text also depends on it.
		/// </summary>
		private void cbMatPos_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbMatPos.Checked)
				{
					aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.MatPosition;
				}
				else
				{
					if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPosition) != 0)
						aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.MatPosition;
				}
				savepos();
			}
		}

		/// <summary>
		/// This bit has an effect only together with MatPosition, because the transfer checks it
		/// inside the material loop.
		/// </summary>
		private void cbMatPosKurzText_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbMatPosKurzText.Checked)
				{
					aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.MatPositionKurzText;
				}
				else
				{
					if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
						aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.MatPositionKurzText;
				}
				savepos();
			}
		}

		/// <summary>
		/// Per-position counterpart of the bit that cbTechPosZeigen sets on all positions at once.
		/// </summary>
		private void cbAGBezeichnung_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!isLoading)
			{
				if(cbAGBezeichnung.Checked)
				{
					aktPosition.Überführungsflag |= (int)TechPosÜberführungsOptionen.TechPosBez;
				}
				else
				{
					if((aktPosition.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0)
						aktPosition.Überführungsflag -= (int)TechPosÜberführungsOptionen.TechPosBez;
				}
				savepos();
			}
		}


        /// <summary>
        /// Writes the selected routing data into the base article's long description for the
        /// current client's language. The text is rebuilt from scratch and replaces the stored
        /// text, or is appended to it when the append option is set. Runs only after the user answers Yes to
        /// the warning.
        /// </summary>
        private void fenvitoButton1_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(Fenvito.Globalization.Sprachtools.Translate("Wollen sie wirklich die Technologiedaten in den Artikellangtext übernehmen?"), Fenvito.Globalization.Sprachtools.Translate("Achtung!"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // zuerst muss der Technologieeditor gespeichert werden, falls änderungen an diesem stattfanden
                if (TechnologieEditForm != null)
                    TechnologieEditForm.TechnologieSpeichern();
                // Used only as an RTF accumulator: each ConcatRtf result is assigned back to
                // rtf.Rtf, so the text grows step by step.
                RichTextBox rtf = new RichTextBox();
                // With the licensed feature, the output is built in sections under headings that
                // follow the flags. Without it, only the operation names are joined, with no line
                // breaks between them.
                if (CallaTia.Lizenzen.CheckExtendedFeature(CallaTia.Lizenzen.Features.ZusätzlicheTechnologieAusgabeoptionen))
                {
                    if ((this.AktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechKurzText) != 0)
                    {
                        rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("Kurztext:\n"));
                        // Texts are indexed by the language ID of the current user's client; the
                        // article description below uses the same index.
                        rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, this.AktTechnologie.KurzBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID]);
                        rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));
                    }
                    if ((this.AktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.TechLangText) != 0)
                    {
                        rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("Langtext:\n"));
                        rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, this.AktTechnologie.LangBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID]);
                        rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));
                    }
                    // The positions heading is written even when no position has any bit set.
                    rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("Positionen:\n"));
                    foreach (TechnologiePosition pos in this.AktTechnologie.Positioncollection)
                    {
                        // The operation name needs both the bit and an Arbeitsgang, since the name
                        // is read from the Arbeitsgang.
                        if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosBez) != 0 && pos.Arbeitsgang != null)
                        {
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf(pos.Arbeitsgang.Bezeichnung));
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));

                        }
                        if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosKurzText) != 0)
                        {
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("Kurztext:\n"));
                            // The position's Bemerkung goes through ConvertToRtfIfNot, while its
                            // Langtext below is passed to ConcatRtf as it is.
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertToRtfIfNot(pos.Bemerkung));
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));

                        }
                        if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.TechPosLangText) != 0)
                        {
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("Langtext:\n"));
                            // wenn die Langbeschreibung leer ist, dann zeigt Forms als text manchmal ein leeres Zeichen an statt den text richtig auswerten, daher text löschen
                            if (pos.Langtext == " " || pos.Langtext == "")
                                pos.Langtext = null;
                            // Assigning null above changes the position object itself, not just
                            // the value used for this concatenation.
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, pos.Langtext);
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));
                        }
                        if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPosition) != 0)
                        {
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("Materialien:\n"));
                            
                            // Each material's name is written on its own line, followed by its
                            // short text when MatPositionKurzText is also set.
                            foreach (MaterialPosition materialPos in pos.MaterialCollection)
                            {
                                rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf(materialPos.Bezeichnung));
                                rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));
                                if ((pos.Überführungsflag & (int)TechPosÜberführungsOptionen.MatPositionKurzText) != 0)
                                { 
                                    rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf(" Kurztext:\n"));
                                    rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, materialPos.Bemerkung);
                                    rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));
                                }
                            }


                        }
                    }
                }
                else
                {
                    foreach (TechnologiePosition pos in AktTechnologie.Positioncollection)
                    {
                        if (pos.Arbeitsgang != null)
                            rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf(pos.Arbeitsgang.Bezeichnung));

                    }
                }
                // A final line break separates the generated block from anything that follows.
                rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(rtf.Rtf, WindowsControlLibrary.Converter.ConvertTextToRtf("\n"));
                // When appending, the existing article text comes first and the new block after
                // it; otherwise the new block replaces the stored text.
                if ((aktTechnologie.ÜberführungsFlag & (int)TechÜberführungsOptionen.Append) != 0)
                    rtf.Rtf = WindowsControlLibrary.Converter.ConcatRtf(aktTechnologie.BasisArtikel.LangBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID], rtf.Rtf);
                aktTechnologie.BasisArtikel.LangBeschreibung[Benutzerverwaltung.User.Current.Mandant.SprachID] = rtf.Rtf;
                // Saves the long-description collection after the entry for the current language
                // has been replaced.
                aktTechnologie.BasisArtikel.LangBeschreibung.Save();
                rtf.Dispose();
            }
        }

		#endregion
	}

    /// <summary>
    /// Summary for KalkPrintCheckBoxes.
    /// </summary>
    public class KalkPrintCheckBoxes : System.Windows.Forms.UserControl, WindowsControlLibrary.IProtectableControl, WindowsControlLibrary.IEmptyableControl
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Inner control that holds the actual print options; both public properties pass through
        /// to it.
        /// </summary>
        private KalkPrintParameterControl ucKalkPrintParameterControl;
        public KalkPrintCheckBoxes()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent, because the inner control exists only once that call
            // has created it.
            ucKalkPrintParameterControl.FillKalkPrintView();
        }

        #region Properties
        /// <summary>
        /// Converts between the KalkPrintOptions enum and the inner control's int Flag, so the two
        /// must use the same bit values.
        /// </summary>
        public KalkPrintOptions Flags
        {
            get
            {
                return (KalkPrintOptions)ucKalkPrintParameterControl.Flag;
            }
            set
            {
                ucKalkPrintParameterControl.Flag = (int)value;
            }
        }
        /// <summary>
        /// Passes the protected state straight to the inner control, which is how
        /// IProtectableControl is met.
        /// </summary>
        public bool Protected
        {
            get
            {
                return ucKalkPrintParameterControl.Protected;
            }
            set
            {
                ucKalkPrintParameterControl.Protected = value;
            }
        }
		#endregion

		#region Disposing
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container only when called from Dispose() and not from a
			// finalizer, then lets the base class release the child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucKalkPrintParameterControl = new KalkPrintParameterControl();
            this.SuspendLayout();
            // 
            // ucKalkPrintParameterControl
            // 
            this.ucKalkPrintParameterControl.BackColor = System.Drawing.SystemColors.Control;
            this.ucKalkPrintParameterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKalkPrintParameterControl.Location = new System.Drawing.Point(0, 0);
            this.ucKalkPrintParameterControl.Name = "ucKalkPrintParameterControl";
            this.ucKalkPrintParameterControl.Protected = false;
            this.ucKalkPrintParameterControl.Size = new System.Drawing.Size(464, 259);
            this.ucKalkPrintParameterControl.TabIndex = 0;
            // 
            // KalkPrintCheckBoxes
            // 
            this.Controls.Add(this.ucKalkPrintParameterControl);
            this.Name = "KalkPrintCheckBoxes";
            this.Size = new System.Drawing.Size(464, 272);
            this.ResumeLayout(false);

        }

        #endregion

        public void Empty()
        {
           
        }
    }
}
