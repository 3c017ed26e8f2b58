/*
 * Dialog for choosing one resource (worker, machine or tool) for an operation, either adding a new
 * one or replacing a given one. The type combo box holds three entries in a fixed order, and its
 * index is mapped to a StrukturTyp that the picker control then uses. Each picker selection is
 * checked against the header IDs already on the operation; a duplicate is undone by putting back
 * the previous accepted choice. The Ressource property returns that last accepted choice, which is
 * null after a type change.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Benutzerverwaltung;
using PPS.Ressourcen;
using PPS.Planung.Arbeitsgänge;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;
using Fenvito.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Summary description for RessourcenAddDlg.
	/// </summary>
	public class RessourcenAddDlg : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.Label lbTyp;
		private System.Windows.Forms.GroupBox gb;
		private System.Windows.Forms.Label lbRes;
		private PPS.RessourcenPicker ucRessource;
		private WindowsControlLibrary.FenvitoComboBox cobTyp;
		/// <summary>
		/// Resource being edited; choosing it again is exempt from the duplicate check.
		/// </summary>
		private IRessourcenInterface initRes = null;
		/// <summary>
		/// Last accepted choice; it is used to undo a rejected selection and is returned by
		/// Ressource.
		/// </summary>
		private IRessourcenInterface lastRes = null;
		private Arbeitsgang arbeitsgang;
		/// <summary>
		/// Header IDs already assigned to the operation; the foreach in ucRessource_AuswahlGeändert
		/// casts each element to int.
		/// </summary>
		private ArrayList headerIDs;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// True while the constructor sets the combo box, so cobTyp_SelectedIndexChanged does
		/// nothing then.
		/// </summary>
		private bool init = true;
	
		public RessourcenAddDlg(IRessourcenInterface res, Arbeitsgang arbeitsgang, ArrayList headerIDs, bool bearbeiten)
		{
			InitializeComponent();

			// Without a current user the combo box stays empty and init stays true, so the type
			// handler never runs.
			if (User.Current == null)
				return;

			cobTyp.Items.Add(Strukturen.GetStrukturTypBezeichnung(StrukturTyp.Arbeitskraft));
			cobTyp.Items.Add(Strukturen.GetStrukturTypBezeichnung(StrukturTyp.Maschine));
			cobTyp.Items.Add(Strukturen.GetStrukturTypBezeichnung(StrukturTyp.Werkzeug));

			string s = (bearbeiten) ? Sprachtools.Translate("(Bearbeiten)") : Sprachtools.Translate("(Rüsten)");

			this.initRes = res;
			this.lastRes = res;
			this.arbeitsgang = arbeitsgang;
			this.headerIDs = headerIDs;

			// The picker defaults to Arbeitskraft and is switched only for machines and tools; the
			// handler is muted here, so picker type and combo index are set together by hand.
			this.ucRessource.Typ = StrukturTyp.Arbeitskraft;
			if (res == null)
			{
				this.Text = arbeitsgang.Bezeichnung + " " + s + " - " + Sprachtools.Translate("Ressource hinzufügen");
				cobTyp.SelectedIndex = 0;
			}
			else
			{
				this.Text = arbeitsgang.Bezeichnung + " " + s + " - " + Sprachtools.Translate("Ressource ändern");
				if (res is Arbeitskraft)
				{
					cobTyp.SelectedIndex = 0;
				}
				else if (res is Maschine)
				{
					this.ucRessource.Typ = StrukturTyp.Maschine;
					cobTyp.SelectedIndex = 1;
				}
				else if (res is Werkzeug)
				{
					this.ucRessource.Typ = StrukturTyp.Werkzeug;
					cobTyp.SelectedIndex = 2;
				}
				else
				{
					throw new ApplicationException(Sprachtools.Translate("Es dürfen nur Ressourcen vom Typ Arbeitskraft, Maschine oder Werkzeug zugeordnet werden."));
				}

			}

			init = false;
		}

		private void cobTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.init)
				return;

			// An empty selection falls back to the first entry; the assignment raises this handler
			// again with index 0.
			if (cobTyp.SelectedIndex == -1)
				cobTyp.SelectedIndex = 0;

			StrukturTyp typ;
			// Index 0 maps to Arbeitskraft and 1 to Maschine; any other index is treated as
			// Werkzeug.
			if (cobTyp.SelectedIndex == 0)
			{
				typ = StrukturTyp.Arbeitskraft;
			}
			else if (cobTyp.SelectedIndex == 1)
			{
				typ = StrukturTyp.Maschine;
			}
			else
			{
				typ = StrukturTyp.Werkzeug;
			}

			// only for changes
			if (typ != this.ucRessource.Typ)
			{
				// achtung!!!! Wichtig, sonst kommt Fehler bei Aenderung!!!!!!!!
				this.ucRessource.Ressource = null;
				this.ucRessource.Typ = typ;

				// bisherige Auswahl löschen, da Typ geändert wurde
				this.lastRes = null;
			}
		}

		private void ucRessource_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (this.ucRessource.Ressource != null)
			{
				// Example: editing header 7 with headerIDs {7, 9}: choosing 7 again is accepted,
				// choosing 9 restores the previous choice.
				if (this.initRes == null || this.ucRessource.Ressource.RessourcenHeaderID != this.initRes.RessourcenHeaderID)
				{
					foreach (int y in this.headerIDs)
					{
						if (y == this.ucRessource.Ressource.RessourcenHeaderID)
						{
							this.ucRessource.Ressource = this.lastRes;

							MessageBox.Show(Sprachtools.Translate("Diese Ressource kann dem Arbeitsgang nicht ein zweites Mal zugeordnet werden."), 
								Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

							break;
						}
					}
				}
			}
			
			// After an undo this stores the restored value, so lastRes keeps its previous value.
			this.lastRes = this.ucRessource.Ressource;
		}

		public IRessourcenInterface Ressource
		{
			get
			{
				return this.lastRes;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RessourcenAddDlg));
			this.lbTyp = new System.Windows.Forms.Label();
			this.gb = new System.Windows.Forms.GroupBox();
			this.cobTyp = new WindowsControlLibrary.FenvitoComboBox();
			this.ucRessource = new PPS.RessourcenPicker();
			this.lbRes = new System.Windows.Forms.Label();
			this.gb.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbTyp
			// 
			this.lbTyp.AutoSize = true;
			this.lbTyp.Location = new System.Drawing.Point(8, 20);
			this.lbTyp.Name = "lbTyp";
			this.lbTyp.Size = new System.Drawing.Size(26, 15);
			this.lbTyp.TabIndex = 1001;
			this.lbTyp.Text = "Typ";
			// 
			// gb
			// 
			this.gb.Controls.Add(this.cobTyp);
			this.gb.Controls.Add(this.ucRessource);
			this.gb.Controls.Add(this.lbRes);
			this.gb.Controls.Add(this.lbTyp);
			this.gb.Location = new System.Drawing.Point(0, 0);
			this.gb.Name = "gb";
			this.gb.Size = new System.Drawing.Size(400, 80);
			this.gb.TabIndex = 1002;
			this.gb.TabStop = false;
			// 
			// cobTyp
			// 
			this.cobTyp.FormattingEnabled = true;
			this.cobTyp.Location = new System.Drawing.Point(80, 16);
			this.cobTyp.Name = "cobTyp";
			this.cobTyp.Size = new System.Drawing.Size(313, 23);
			this.cobTyp.TabIndex = 1004;
			this.cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
			// 
			// ucRessource
			// 
			this.ucRessource.Location = new System.Drawing.Point(80, 48);
			this.ucRessource.Name = "ucRessource";
			this.ucRessource.Ressource = null;
			this.ucRessource.RessourcenNummer = "";
			this.ucRessource.Size = new System.Drawing.Size(313, 22);
			this.ucRessource.TabIndex = 1003;
			this.ucRessource.AuswahlGeändert += new System.EventHandler(this.ucRessource_AuswahlGeändert);
			// 
			// lbRes
			// 
			this.lbRes.AutoSize = true;
			this.lbRes.Location = new System.Drawing.Point(8, 52);
			this.lbRes.Name = "lbRes";
			this.lbRes.Size = new System.Drawing.Size(68, 15);
			this.lbRes.TabIndex = 1002;
			this.lbRes.Text = "Ressource";
			// 
			// RessourcenAddDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(401, 126);
			this.Controls.Add(this.gb);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RessourcenAddDlg";
			this.Text = "Ressource bearbeiten";
			this.Controls.SetChildIndex(this.gb, 0);
			this.gb.ResumeLayout(false);
			this.gb.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
