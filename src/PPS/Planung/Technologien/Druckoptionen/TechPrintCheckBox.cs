/*
 * A WinForms user control whose check boxes choose which technology and calculation parts are
 * printed, and which stores those choices as two integer bit masks. The CheckedChanged handlers
 * keep related boxes consistent: a detail box ticks its parent, and unchecking a parent clears its
 * details. The Get methods copy box states into the BitVector32 fields and return the packed
 * value. The Set methods unpack an int with BitArray and assign each box, and each assignment runs
 * the same handlers, so a stored value can come back changed.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Planung.Technologien.Druckoptionen
{
	/// <summary>
	/// Through IProtectableControl one Protected value is applied to every box, and through
	/// IEmptyableControl the control can be asked to empty.
	/// </summary>
	public class TechPrintCheckBox : System.Windows.Forms.UserControl, IProtectableControl, IEmptyableControl
	{
		/// <summary>
		/// Master box of the positions group: a ticked detail ticks it, and unchecking it clears
		/// the five position and text boxes under it.
		/// </summary>
		private FenvitoCheckBox cbTechnologiepositionen;
		/// <summary>
		/// Needs cbTechPos: ticking this box ticks cbTechPos, and unchecking cbTechPos clears this
		/// box.
		/// </summary>
		private FenvitoCheckBox cbUnterpositionen;
		private FenvitoCheckBox cbTechKurztext;
		private FenvitoCheckBox cbTechLangtext;
		private FenvitoCheckBox cbTechPos;
		private FenvitoCheckBox cbTechPosKurztext;
		private FenvitoCheckBox cbTechPosLangtext;
		private FenvitoCheckBox cbMaterialPos;
		private FenvitoCheckBox cbMaterialPosKurztext;
		private FenvitoCheckBox cbRessourcenPos;
		private FenvitoCheckBox cbRessourcenPosKurztext;
		private FenvitoCheckBox cbBaugruppenPos;
		private FenvitoCheckBox cbBaugruppenPosKurztext;
		/// <summary>
		/// Outer "Technologie" group; it contains the technology text boxes and the nested
		/// positions group focusableGroupBox3.
		/// </summary>
		private GroupBox focusableGroupBox2;
		private GroupBox focusableGroupBox3;
		private FenvitoCheckBox cbTechnologieKurztext;
		/// <summary>
		/// "Kalkulation" group holding cbTechPos, cbUnterpositionen and cbTechnologieKurztext,
		/// whose states form the mask from GetFlagTechnologieUnterPos.
		/// </summary>
		private GroupBox groupBox1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Disposes the designer container only when called with disposing true, then lets the base
		/// class release the control.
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

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbTechnologiepositionen = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbUnterpositionen = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbTechKurztext = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbTechLangtext = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbTechPos = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbTechPosKurztext = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbTechPosLangtext = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbMaterialPos = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbMaterialPosKurztext = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbRessourcenPos = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbRessourcenPosKurztext = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbBaugruppenPos = new WindowsControlLibrary.FenvitoCheckBox();
			this.cbBaugruppenPosKurztext = new WindowsControlLibrary.FenvitoCheckBox();
			this.focusableGroupBox2 = new System.Windows.Forms.GroupBox();
			this.focusableGroupBox3 = new System.Windows.Forms.GroupBox();
			this.cbTechnologieKurztext = new WindowsControlLibrary.FenvitoCheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.focusableGroupBox2.SuspendLayout();
			this.focusableGroupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbTechnologiepositionen
			// 
			this.cbTechnologiepositionen.AutoSize = true;
			this.cbTechnologiepositionen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTechnologiepositionen.Location = new System.Drawing.Point(8, 16);
			this.cbTechnologiepositionen.Name = "cbTechnologiepositionen";
			this.cbTechnologiepositionen.Protected = true;
			this.cbTechnologiepositionen.Size = new System.Drawing.Size(162, 19);
			this.cbTechnologiepositionen.TabIndex = 0;
			this.cbTechnologiepositionen.TabStop = false;
			this.cbTechnologiepositionen.Text = "Techpos (alle abwählen)";
			this.cbTechnologiepositionen.UseVisualStyleBackColor = true;
			this.cbTechnologiepositionen.CheckedChanged += new System.EventHandler(this.cbTechnologiepositionen_CheckedChanged);
			// 
			// cbUnterpositionen
			// 
			this.cbUnterpositionen.AutoSize = true;
			this.cbUnterpositionen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbUnterpositionen.Location = new System.Drawing.Point(28, 36);
			this.cbUnterpositionen.Name = "cbUnterpositionen";
			this.cbUnterpositionen.Protected = true;
			this.cbUnterpositionen.Size = new System.Drawing.Size(114, 19);
			this.cbUnterpositionen.TabIndex = 1;
			this.cbUnterpositionen.TabStop = false;
			this.cbUnterpositionen.Text = "Unterpositionen";
			this.cbUnterpositionen.UseVisualStyleBackColor = true;
			this.cbUnterpositionen.CheckedChanged += new System.EventHandler(this.cbUnterpositionen_CheckedChanged);
			// 
			// cbTechKurztext
			// 
			this.cbTechKurztext.AutoSize = true;
			this.cbTechKurztext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTechKurztext.Location = new System.Drawing.Point(152, 16);
			this.cbTechKurztext.Name = "cbTechKurztext";
			this.cbTechKurztext.Protected = true;
			this.cbTechKurztext.Size = new System.Drawing.Size(142, 19);
			this.cbTechKurztext.TabIndex = 2;
			this.cbTechKurztext.TabStop = false;
			this.cbTechKurztext.Text = "Technologie: Kurztext";
			this.cbTechKurztext.UseVisualStyleBackColor = true;
			// 
			// cbTechLangtext
			// 
			this.cbTechLangtext.AutoSize = true;
			this.cbTechLangtext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTechLangtext.Location = new System.Drawing.Point(8, 16);
			this.cbTechLangtext.Name = "cbTechLangtext";
			this.cbTechLangtext.Protected = true;
			this.cbTechLangtext.Size = new System.Drawing.Size(146, 19);
			this.cbTechLangtext.TabIndex = 3;
			this.cbTechLangtext.TabStop = false;
			this.cbTechLangtext.Text = "Technologie: Langtext";
			this.cbTechLangtext.UseVisualStyleBackColor = true;
			// 
			// cbTechPos
			// 
			this.cbTechPos.AutoSize = true;
			this.cbTechPos.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTechPos.Location = new System.Drawing.Point(12, 16);
			this.cbTechPos.Name = "cbTechPos";
			this.cbTechPos.Protected = true;
			this.cbTechPos.Size = new System.Drawing.Size(152, 19);
			this.cbTechPos.TabIndex = 4;
			this.cbTechPos.TabStop = false;
			this.cbTechPos.Text = "Technologiepositionen";
			this.cbTechPos.UseVisualStyleBackColor = true;
			this.cbTechPos.CheckedChanged += new System.EventHandler(this.cbTechPos_CheckedChanged);
			// 
			// cbTechPosKurztext
			// 
			this.cbTechPosKurztext.AutoSize = true;
			this.cbTechPosKurztext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTechPosKurztext.Location = new System.Drawing.Point(144, 40);
			this.cbTechPosKurztext.Name = "cbTechPosKurztext";
			this.cbTechPosKurztext.Protected = true;
			this.cbTechPosKurztext.Size = new System.Drawing.Size(125, 19);
			this.cbTechPosKurztext.TabIndex = 5;
			this.cbTechPosKurztext.TabStop = false;
			this.cbTechPosKurztext.Text = "Techpos.: Kurztext";
			this.cbTechPosKurztext.UseVisualStyleBackColor = true;
			this.cbTechPosKurztext.CheckedChanged += new System.EventHandler(this.cbTechPosKurztext_CheckedChanged);
			// 
			// cbTechPosLangtext
			// 
			this.cbTechPosLangtext.AutoSize = true;
			this.cbTechPosLangtext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTechPosLangtext.Location = new System.Drawing.Point(8, 40);
			this.cbTechPosLangtext.Name = "cbTechPosLangtext";
			this.cbTechPosLangtext.Protected = true;
			this.cbTechPosLangtext.Size = new System.Drawing.Size(129, 19);
			this.cbTechPosLangtext.TabIndex = 6;
			this.cbTechPosLangtext.TabStop = false;
			this.cbTechPosLangtext.Text = "Techpos.: Langtext";
			this.cbTechPosLangtext.UseVisualStyleBackColor = true;
			this.cbTechPosLangtext.CheckedChanged += new System.EventHandler(this.cbTechPosLangtext_CheckedChanged);
			// 
			// cbMaterialPos
			// 
			this.cbMaterialPos.AutoSize = true;
			this.cbMaterialPos.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbMaterialPos.Location = new System.Drawing.Point(8, 72);
			this.cbMaterialPos.Name = "cbMaterialPos";
			this.cbMaterialPos.Protected = true;
			this.cbMaterialPos.Size = new System.Drawing.Size(93, 19);
			this.cbMaterialPos.TabIndex = 7;
			this.cbMaterialPos.TabStop = false;
			this.cbMaterialPos.Text = "Materialpos.";
			this.cbMaterialPos.UseVisualStyleBackColor = true;
			this.cbMaterialPos.CheckedChanged += new System.EventHandler(this.cbMaterialPos_CheckedChanged);
			// 
			// cbMaterialPosKurztext
			// 
			this.cbMaterialPosKurztext.AutoSize = true;
			this.cbMaterialPosKurztext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbMaterialPosKurztext.Location = new System.Drawing.Point(144, 72);
			this.cbMaterialPosKurztext.Name = "cbMaterialPosKurztext";
			this.cbMaterialPosKurztext.Protected = true;
			this.cbMaterialPosKurztext.Size = new System.Drawing.Size(141, 19);
			this.cbMaterialPosKurztext.TabIndex = 8;
			this.cbMaterialPosKurztext.TabStop = false;
			this.cbMaterialPosKurztext.Text = "Materialpos.: Kurztext";
			this.cbMaterialPosKurztext.UseVisualStyleBackColor = true;
			this.cbMaterialPosKurztext.CheckedChanged += new System.EventHandler(this.cbMaterialPosKurztext_CheckedChanged);
			// 
			// cbRessourcenPos
			// 
			this.cbRessourcenPos.AutoSize = true;
			this.cbRessourcenPos.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbRessourcenPos.Location = new System.Drawing.Point(8, 56);
			this.cbRessourcenPos.Name = "cbRessourcenPos";
			this.cbRessourcenPos.Protected = true;
			this.cbRessourcenPos.Size = new System.Drawing.Size(118, 19);
			this.cbRessourcenPos.TabIndex = 9;
			this.cbRessourcenPos.TabStop = false;
			this.cbRessourcenPos.Text = "Ressourcenpos.";
			this.cbRessourcenPos.UseVisualStyleBackColor = true;
			this.cbRessourcenPos.CheckedChanged += new System.EventHandler(this.cbRessourcenPos_CheckedChanged);
			// 
			// cbRessourcenPosKurztext
			// 
			this.cbRessourcenPosKurztext.AutoSize = true;
			this.cbRessourcenPosKurztext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbRessourcenPosKurztext.Location = new System.Drawing.Point(144, 56);
			this.cbRessourcenPosKurztext.Name = "cbRessourcenPosKurztext";
			this.cbRessourcenPosKurztext.Protected = true;
			this.cbRessourcenPosKurztext.Size = new System.Drawing.Size(166, 19);
			this.cbRessourcenPosKurztext.TabIndex = 10;
			this.cbRessourcenPosKurztext.TabStop = false;
			this.cbRessourcenPosKurztext.Text = "Ressourcenpos.: Kurztext";
			this.cbRessourcenPosKurztext.UseVisualStyleBackColor = true;
			this.cbRessourcenPosKurztext.CheckedChanged += new System.EventHandler(this.cbRessourcenPosKurztext_CheckedChanged);
			// 
			// cbBaugruppenPos
			// 
			this.cbBaugruppenPos.AutoSize = true;
			this.cbBaugruppenPos.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbBaugruppenPos.Location = new System.Drawing.Point(8, 88);
			this.cbBaugruppenPos.Name = "cbBaugruppenPos";
			this.cbBaugruppenPos.Protected = true;
			this.cbBaugruppenPos.Size = new System.Drawing.Size(118, 19);
			this.cbBaugruppenPos.TabIndex = 11;
			this.cbBaugruppenPos.TabStop = false;
			this.cbBaugruppenPos.Text = "Baugruppenpos.";
			this.cbBaugruppenPos.UseVisualStyleBackColor = true;
			this.cbBaugruppenPos.CheckedChanged += new System.EventHandler(this.cbBaugruppenPos_CheckedChanged);
			// 
			// cbBaugruppenPosKurztext
			// 
			this.cbBaugruppenPosKurztext.AutoSize = true;
			this.cbBaugruppenPosKurztext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbBaugruppenPosKurztext.Location = new System.Drawing.Point(144, 88);
			this.cbBaugruppenPosKurztext.Name = "cbBaugruppenPosKurztext";
			this.cbBaugruppenPosKurztext.Protected = true;
			this.cbBaugruppenPosKurztext.Size = new System.Drawing.Size(166, 19);
			this.cbBaugruppenPosKurztext.TabIndex = 12;
			this.cbBaugruppenPosKurztext.TabStop = false;
			this.cbBaugruppenPosKurztext.Text = "Baugruppenpos.: Kurztext";
			this.cbBaugruppenPosKurztext.UseVisualStyleBackColor = true;
			this.cbBaugruppenPosKurztext.CheckedChanged += new System.EventHandler(this.cbBaugruppenPosKurztext_CheckedChanged);
			// 
			// focusableGroupBox2
			// 
			this.focusableGroupBox2.Controls.Add(this.focusableGroupBox3);
			this.focusableGroupBox2.Controls.Add(this.cbTechKurztext);
			this.focusableGroupBox2.Controls.Add(this.cbTechLangtext);
			this.focusableGroupBox2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.focusableGroupBox2.Location = new System.Drawing.Point(0, 0);
			this.focusableGroupBox2.Name = "focusableGroupBox2";
			this.focusableGroupBox2.Size = new System.Drawing.Size(328, 164);
			this.focusableGroupBox2.TabIndex = 14;
			this.focusableGroupBox2.TabStop = false;
			this.focusableGroupBox2.Text = "Technologie";
			// 
			// focusableGroupBox3
			// 
			this.focusableGroupBox3.Controls.Add(this.cbTechPosKurztext);
			this.focusableGroupBox3.Controls.Add(this.cbTechnologiepositionen);
			this.focusableGroupBox3.Controls.Add(this.cbTechPosLangtext);
			this.focusableGroupBox3.Controls.Add(this.cbRessourcenPos);
			this.focusableGroupBox3.Controls.Add(this.cbBaugruppenPosKurztext);
			this.focusableGroupBox3.Controls.Add(this.cbBaugruppenPos);
			this.focusableGroupBox3.Controls.Add(this.cbRessourcenPosKurztext);
			this.focusableGroupBox3.Controls.Add(this.cbMaterialPosKurztext);
			this.focusableGroupBox3.Controls.Add(this.cbMaterialPos);
			this.focusableGroupBox3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.focusableGroupBox3.Location = new System.Drawing.Point(6, 44);
			this.focusableGroupBox3.Name = "focusableGroupBox3";
			this.focusableGroupBox3.Size = new System.Drawing.Size(316, 112);
			this.focusableGroupBox3.TabIndex = 15;
			this.focusableGroupBox3.TabStop = false;
			this.focusableGroupBox3.Text = "Technologiepositionen";
			// 
			// cbTechnologieKurztext
			// 
			this.cbTechnologieKurztext.AutoSize = true;
			this.cbTechnologieKurztext.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.cbTechnologieKurztext.Location = new System.Drawing.Point(12, 56);
			this.cbTechnologieKurztext.Name = "cbTechnologieKurztext";
			this.cbTechnologieKurztext.Protected = true;
			this.cbTechnologieKurztext.Size = new System.Drawing.Size(134, 19);
			this.cbTechnologieKurztext.TabIndex = 5;
			this.cbTechnologieKurztext.TabStop = false;
			this.cbTechnologieKurztext.Text = "Technologiekurztext";
			this.cbTechnologieKurztext.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cbTechnologieKurztext);
			this.groupBox1.Controls.Add(this.cbTechPos);
			this.groupBox1.Controls.Add(this.cbUnterpositionen);
			this.groupBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(332, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(172, 164);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Kalkulation";
			// 
			// TechPrintCheckBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.focusableGroupBox2);
			this.Name = "TechPrintCheckBox";
			this.Size = new System.Drawing.Size(505, 166);
			this.focusableGroupBox2.ResumeLayout(false);
			this.focusableGroupBox2.PerformLayout();
			this.focusableGroupBox3.ResumeLayout(false);
			this.focusableGroupBox3.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		public TechPrintCheckBox()
		{
			// No Checked value is assigned during setup, so no handler runs here; every box starts
			// unchecked with Protected set to true.
			InitializeComponent();
		}

		#region IEmptyableControl Member

		/// <summary>
		/// The body is empty, so calling Empty leaves every check state as it is.
		/// </summary>
		void IEmptyableControl.Empty()
		{
		}

		#endregion

		#region IProtectableControl Member

		/// <summary>
		/// The getter reads only cbTechnologiepositionen. That stays accurate because the setter
		/// always writes the same value to every box.
		/// </summary>
		bool IProtectableControl.Protected
		{
			get
			{
				return this.cbTechnologiepositionen.Protected;
			}
			set
			{
				this.cbBaugruppenPosKurztext.Protected=value;
				this.cbBaugruppenPos.Protected=value;
				this.cbMaterialPosKurztext.Protected=value;
				this.cbMaterialPos.Protected=value;
				this.cbRessourcenPosKurztext.Protected=value;
				this.cbRessourcenPos.Protected=value;
				this.cbTechPosLangtext.Protected=value;
				this.cbTechPosKurztext.Protected=value;
				this.cbTechnologiepositionen.Protected=value;
				this.cbTechLangtext.Protected=value;
				this.cbTechKurztext.Protected=value;
				this.cbUnterpositionen.Protected=value;
				this.cbTechnologieKurztext.Protected=value;
				this.cbTechPos.Protected=value;
			}
		}

		#endregion

		/// <summary>
		/// Scratch masks reused on every Get call: Flag2 holds the technology bits and Flag1 the
		/// Kalkulation bits, and the int indexer sets or clears exactly the bits of the given mask.
		/// </summary>
		private BitVector32 Flag2 = new BitVector32(0);
		private BitVector32 Flag1 = new BitVector32(0);		

		#region Private Methods
		/// <summary>
		/// These handlers keep the dependency rule: ticking a detail ticks its position box and
		/// Technologiepositionen, and unchecking a parent clears its details. CheckedChanged fires
		/// only on a real change, so the handlers calling each other stop once the states agree.
		/// </summary>
		private void cbRessourcenPosKurztext_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticking cbRessourcenPos runs its handler, which already ticks
			// cbTechnologiepositionen, so the next line changes nothing and raises no further
			// event.
			if(cbRessourcenPosKurztext.Checked == true)
			{
				cbRessourcenPos.Checked = true;
				cbTechnologiepositionen.Checked = true;
			}
		}

		private void cbRessourcenPos_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbRessourcenPos.Checked == false)
			{
				cbRessourcenPosKurztext.Checked = false;
			}
			else
			{
				cbTechnologiepositionen.Checked = true;
			}
		}

		/// <summary>
		/// Only the downward rule is kept here: ticking cbTechPos ticks nothing else.
		/// </summary>
		private void cbTechPos_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbTechPos.Checked == false)
			{
				this.cbUnterpositionen.Checked = false;
			}
		}

		/// <summary>
		/// This text box has no position box of its own, so only the master box is ticked, and
		/// unchecking it clears nothing.
		/// </summary>
		private void cbTechPosKurztext_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbTechPosKurztext.Checked == true)
			{
				cbTechnologiepositionen.Checked = true;
			}
		}

		private void cbTechPosLangtext_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbTechPosLangtext.Checked == true)
			{
				cbTechnologiepositionen.Checked = true;
			}
		}

		private void cbMaterialPos_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbMaterialPos.Checked == false)
			{
				cbMaterialPosKurztext.Checked = false;
			}
			else
			{
				cbTechnologiepositionen.Checked = true;
			}
		}

		private void cbMaterialPosKurztext_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbMaterialPosKurztext.Checked == true)
			{
				cbMaterialPos.Checked = true;
				cbTechnologiepositionen.Checked = true;
			}
		}

		private void cbBaugruppenPos_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbBaugruppenPos.Checked == false)
			{
				cbBaugruppenPosKurztext.Checked = false;				
			}
			else
			{
				cbTechnologiepositionen.Checked = true;
			}
		}

		private void cbBaugruppenPosKurztext_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbBaugruppenPosKurztext.Checked == true)
			{
				cbBaugruppenPos.Checked = true;
				cbTechnologiepositionen.Checked = true;
			}
		}

		/// <summary>
		/// Unchecking the three position boxes here also clears their Kurztext boxes through their
		/// own handlers, so one click clears the whole group.
		/// </summary>
		private void cbTechnologiepositionen_CheckedChanged(object sender, System.EventArgs e)
		{
			// Example: unchecking this box while cbMaterialPos and its Kurztext are ticked clears
			// cbMaterialPos, whose handler then clears cbMaterialPosKurztext.
			if(cbTechnologiepositionen.Checked == false)
			{
				cbTechPosKurztext.Checked = false;
				cbTechPosLangtext.Checked = false;				
				cbRessourcenPos.Checked = false;
				cbMaterialPos.Checked = false;
				cbBaugruppenPos.Checked = false;
			}
			
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// This replaces the "Technologie" caption of the outer group only. The inner
		/// Technologiepositionen group keeps its text.
		/// </summary>
		public void SetCaption(string tech)
		{
			this.focusableGroupBox2.Text = tech;
		}
		#endregion

		#region public Properties
		/// <summary>
		/// Hiding the Kalkulation group does not change its boxes, so GetFlagTechnologieUnterPos
		/// still reports their state.
		/// </summary>
		public bool KalkOptionen
		{
			set
			{
				this.groupBox1.Visible = value;
			}
		}
		#endregion

		#region Random
		private void cbUnterpositionen_CheckedChanged(object sender, System.EventArgs e)
		{
			if(cbUnterpositionen.Checked == true)
			{
				 // Together with cbTechPos_CheckedChanged this keeps the rule that Unterpositionen
				 // is never ticked without TechPos once events have settled.
				 cbTechPos.Checked = true;
			}
		}
		#endregion

		#region Allgemeine Funktionen

		#region public Functions
		/// <summary>
		/// The value uses bits 0 to 10, so it lies between 0 and 2047.
		/// </summary>
		public int GetFlagTechnologie()
		{
			return GetBytesTechnologie();
		}

		/// <summary>
		/// The value uses bits 0 to 2, so it lies between 0 and 7.
		/// </summary>
		public int GetFlagTechnologieUnterPos()
		{
			return GetBytesTechnologieUnterpositionen();
		}

		/// <summary>
		/// Example: 64 (only MaterialPosKurztext) first ticks that box, cbMaterialPos and the
		/// master box. Bit 5 then unchecks cbMaterialPos and clears the Kurztext again, and bit 2
		/// unchecks the master, so GetFlagTechnologie afterwards returns 0.
		/// </summary>
		public void SetFlagTechnologie(int Flag)
		{
			SetBytesTechnologie(Flag);
		}

		/// <summary>
		/// Example: 2 is restored as TechPos and Unterpositionen both ticked, so reading it back
		/// gives 3.
		/// </summary>
		public void SetFlagTechnologieUnterPos(int Flag)
		{
			SetBytesTechnologieUnterPos(Flag);
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Each mask is one bit, matching the bit index read back in SetBytesTechnologie (mask 32
		/// is bit 5). Example: TechKurztext, Technologiepositionen and MaterialPos ticked give 1 +
		/// 4 + 32 = 37. Every bit is written on each call, so reusing the Flag2 field leaves
		/// nothing stale.
		/// </summary>
		private int GetBytesTechnologie()
		{
			string strOut;						

			if(this.cbTechKurztext.Checked == true)
				Flag2[1] = true;
			else
				Flag2[1] = false;

			if(this.cbTechLangtext.Checked == true)
				Flag2[2] = true;
			else
				Flag2[2] = false;			

			if (cbTechnologiepositionen.Checked == true)
				Flag2[4] = true;
			else
				Flag2[4] = false;

			if (cbTechPosKurztext.Checked == true)
				Flag2[8] = true;
			else
				Flag2[8] = false;

			if (cbTechPosLangtext.Checked == true)
				Flag2[16] = true;
			else
				Flag2[16] = false;

			if (cbMaterialPos.Checked == true)
				Flag2[32] = true;
			else
				Flag2[32] = false;

			if (cbMaterialPosKurztext.Checked == true)
				Flag2[64] = true;
			else
				Flag2[64] = false;

			if (cbRessourcenPos.Checked == true)
				Flag2[128] = true;
			else
				Flag2[128] = false;

			if (cbRessourcenPosKurztext.Checked == true)
				Flag2[256] = true;
			else
				Flag2[256] = false;

			if (cbBaugruppenPos.Checked == true)
				Flag2[512] = true;
			else
				Flag2[512] = false;

			if (cbBaugruppenPosKurztext.Checked == true)
				Flag2[1024] = true;
			else
				Flag2[1024] = false;

			// Data is already the packed int; turning it into its decimal string and parsing that
			// string gives the same number, for example 37 to "37" to 37.
			strOut = Flag2.Data.ToString();
			return Convert.ToInt32(strOut);
		}

		/// <summary>
		/// Bit 0 is TechPos, bit 1 Unterpositionen, bit 2 Technologiekurztext. Example: TechPos
		/// with Unterpositionen gives 3.
		/// </summary>
		private int GetBytesTechnologieUnterpositionen()
		{
			string strOut;
			
			Flag1[1] = cbTechPos.Checked;
			Flag1[2] = cbUnterpositionen.Checked;			
			Flag1[4] = cbTechnologieKurztext.Checked;

			strOut = Flag1.Data.ToString();
			return Convert.ToInt32(strOut);
		}

		private void SetBytesTechnologie(int n)
		{			
			
			// GetBytes returns the four bytes of n in machine order, and BitArray numbers bits
			// from the lowest bit of the first byte, so on little-endian machines bit k here is
			// bit k of n. Bits above 10 are ignored.
			byte[] bytes = BitConverter.GetBytes(n);			
			BitArray bits = new BitArray(bytes);		

			// Children are restored before their parents, so a stored parent bit always wins. If a
			// Kurztext bit is set without its position bit, the Kurztext box is first ticked
			// (which also ticks its parent), then the parent is unchecked here and its handler
			// clears the Kurztext again. Reordering these lines would change how inconsistent
			// stored values come back.
			cbBaugruppenPosKurztext.Checked = bits.Get(10);
			cbBaugruppenPos.Checked = bits.Get(9);
			cbRessourcenPosKurztext.Checked = bits.Get(8);
			cbRessourcenPos.Checked = bits.Get(7);
			cbMaterialPosKurztext.Checked = bits.Get(6);
			cbMaterialPos.Checked = bits.Get(5);
			cbTechPosLangtext.Checked = bits.Get(4);
			cbTechPosKurztext.Checked = bits.Get(3);
			cbTechnologiepositionen.Checked = bits.Get(2);
			cbTechLangtext.Checked = bits.Get(1);
			cbTechKurztext.Checked = bits.Get(0);			
		}

		private void SetBytesTechnologieUnterPos(int n)
		{			
			// The same unpacking as in SetBytesTechnologie; only bits 0 to 2 are read.
			byte[] bytes = BitConverter.GetBytes(n);			
			BitArray bits = new BitArray(bytes);		
		
			if(bits.Count >= 3)
			{
				// Here the order works the other way: Unterpositionen is set after TechPos, so a
				// stored value with bit 1 set and bit 0 clear ends with both ticked, because the
				// Unterpositionen handler ticks TechPos.
				cbTechnologieKurztext.Checked = bits.Get(2);
				cbTechPos.Checked = bits.Get(0);
				cbUnterpositionen.Checked = bits.Get(1);
			}
			else
			{
				cbTechnologieKurztext.Checked = false;
				cbUnterpositionen.Checked = false;
				cbTechPos.Checked = false;
			}
		}
		#endregion

		#endregion
	}
}
