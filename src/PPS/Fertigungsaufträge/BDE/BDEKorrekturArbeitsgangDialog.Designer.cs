using System;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace PPS.Fertigungsaufträge.BDE
{
	public class BDEKorrekturArbeitsgangDialog : WindowsControlLibrary.FenvitoDialog
	{
		private System.Windows.Forms.GroupBox gbPanel;

		private WindowsControlLibrary.EinheitenControl ucNachNach;
		private WindowsControlLibrary.EinheitenControl ucMehrNach;
		private WindowsControlLibrary.EinheitenControl ucIstNach;
		private WindowsControlLibrary.EinheitenControl ucGutNach;
		private WindowsControlLibrary.EinheitenControl ucNachVor;
		private WindowsControlLibrary.EinheitenControl ucMehrVor;
		private WindowsControlLibrary.EinheitenControl ucIstVor;
		private WindowsControlLibrary.EinheitenControl ucGutVor;
		private WindowsControlLibrary.FenvitoLabel laDifferenz;
		private WindowsControlLibrary.FenvitoLabel laNach;
		private WindowsControlLibrary.FenvitoLabel laVor;
		private WindowsControlLibrary.FenvitoLabel laNacharbeit;
		private WindowsControlLibrary.FenvitoLabel laMehrmenge;
		private WindowsControlLibrary.FenvitoLabel laIstmenge;
		private WindowsControlLibrary.FenvitoLabel laGutmenge;
		private WindowsControlLibrary.EinheitenControl ucNachDiff;
		private WindowsControlLibrary.EinheitenControl ucMehrDiff;
		private WindowsControlLibrary.EinheitenControl ucIstDiff;
		private WindowsControlLibrary.FenvitoLabel laLohnzeitArbeiter;
		private WindowsControlLibrary.EinheitenControl ucMaschineDiff;
		private WindowsControlLibrary.EinheitenControl ucMaschineNach;
		private WindowsControlLibrary.EinheitenControl ucMaschineVor;
		private WindowsControlLibrary.FenvitoLabel laRüstzeit;
		private WindowsControlLibrary.EinheitenControl ucRüstDiff;
		private WindowsControlLibrary.EinheitenControl ucRüstNach;
		private WindowsControlLibrary.EinheitenControl ucRüstVor;
		private WindowsControlLibrary.FenvitoLabel laAusschuss;
		private WindowsControlLibrary.EinheitenControl ucAusschussDiff;
		private WindowsControlLibrary.EinheitenControl ucAusschussNach;
		private WindowsControlLibrary.EinheitenControl ucAusschussVor;
		private WindowsControlLibrary.FenvitoLabel laLohnzeitMaschine;
		private WindowsControlLibrary.EinheitenControl ucArbeiterDiff;
		private WindowsControlLibrary.EinheitenControl ucArbeiterNach;
		private WindowsControlLibrary.EinheitenControl ucArbeiterVor;
		private WindowsControlLibrary.EinheitenControl ucGutDiff;

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BDEKorrekturArbeitsgangDialog()
		{
			//
			// Erforderlich f³r die Windows Form-Designerunterst³tzung
			//
			InitializeComponent();
		}

		internal BDEKorrekturArbeitsgangDialog(CachedFAP arbeitsgang, int nks)
		{
			//
			// Erforderlich f³r die Windows Form-Designerunterst³tzung
			//
			InitializeComponent();

			this.OkButton.Visible = false;
			this.AbbrechenButton.Text = "OK";

			if (arbeitsgang != null)
			{
				ucAusschussVor.MaxNachkommaStellen = nks;
				ucAusschussNach.MaxNachkommaStellen = nks;

				ucNachVor.MaxNachkommaStellen = nks;
				ucNachNach.MaxNachkommaStellen = nks;

				ucRüstVor.MaxNachkommaStellen = nks;
				ucRüstNach.MaxNachkommaStellen = nks;

				ucArbeiterVor.MaxNachkommaStellen = nks;
				ucArbeiterNach.MaxNachkommaStellen = nks;

				ucMaschineVor.MaxNachkommaStellen = nks;
				ucMaschineNach.MaxNachkommaStellen = nks;

				ucGutDiff.MaxNachkommaStellen = nks;
				ucIstDiff.MaxNachkommaStellen = nks;
				ucMehrDiff.MaxNachkommaStellen = nks;
				ucAusschussDiff.MaxNachkommaStellen = nks;
				ucNachDiff.MaxNachkommaStellen = nks;
				ucRüstDiff.MaxNachkommaStellen = nks;
				ucArbeiterDiff.MaxNachkommaStellen = nks;
				ucMaschineDiff.MaxNachkommaStellen = nks;
				ucGutVor.MaxNachkommaStellen = nks;
				ucGutNach.MaxNachkommaStellen = nks;
				ucIstVor.MaxNachkommaStellen = nks;
				ucIstNach.MaxNachkommaStellen = nks;
				ucMehrVor.MaxNachkommaStellen = nks;
				ucMehrNach.MaxNachkommaStellen = nks;

				ucGutVor.WertEinheit = arbeitsgang.IstUndMehrMengeAlt;
				ucGutNach.WertEinheit = arbeitsgang.IstMenge + arbeitsgang.Mehrarbeit;

				if (arbeitsgang.IstFremdfertigung)
				{
					ucIstVor.WertEinheit = arbeitsgang.ReineIstmengeAlt;
					ucIstNach.WertEinheit = arbeitsgang.IstMenge;
					ucMehrVor.WertEinheit = arbeitsgang.ReineMehrmengeAlt;
					ucMehrNach.WertEinheit = arbeitsgang.Mehrarbeit;
				}
				else
				{
					ucIstVor.WertEinheit = arbeitsgang.IstUndMehrMengeAlt < arbeitsgang.SollMenge ? arbeitsgang.IstUndMehrMengeAlt : arbeitsgang.SollMenge;
					ucIstNach.WertEinheit = arbeitsgang.IstUndMehrMenge < arbeitsgang.SollMenge ? arbeitsgang.IstUndMehrMenge : arbeitsgang.SollMenge;
					ucMehrVor.WertEinheit = arbeitsgang.IstUndMehrMengeAlt < arbeitsgang.SollMenge ? new WindowsControlLibrary.WertEinheit(0, arbeitsgang.SollMenge.AktEinheit) : arbeitsgang.IstUndMehrMengeAlt - arbeitsgang.SollMenge;
					ucMehrNach.WertEinheit = arbeitsgang.IstUndMehrMenge < arbeitsgang.SollMenge ? new WindowsControlLibrary.WertEinheit(0, arbeitsgang.SollMenge.AktEinheit) : arbeitsgang.IstUndMehrMenge - arbeitsgang.SollMenge; ;
				}
				
				ucAusschussVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.Ausschuss;
				ucAusschussNach.WertEinheit = arbeitsgang.Ausschuss;

				ucNachVor.WertEinheit = arbeitsgang.NacharbeitAlt;
				ucNachNach.WertEinheit = arbeitsgang.Nacharbeit;

				ucRüstVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.RüstzeitIst;
				ucRüstNach.WertEinheit = arbeitsgang.RüstzeitIst;

				ucArbeiterVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.IstZeit;
				ucArbeiterNach.WertEinheit = arbeitsgang.IstZeit;

				ucMaschineVor.WertEinheit = arbeitsgang.FertigungsauftragPosition.IstZeitMaschine;
				ucMaschineNach.WertEinheit = arbeitsgang.IstZeitMaschine;

				ucGutDiff.WertEinheit = ucGutNach.WertEinheit - ucGutVor.WertEinheit;
				ucIstDiff.WertEinheit = ucIstNach.WertEinheit - ucIstVor.WertEinheit;
				ucMehrDiff.WertEinheit = ucMehrNach.WertEinheit - ucMehrVor.WertEinheit;
				ucAusschussDiff.WertEinheit = ucAusschussNach.WertEinheit - ucAusschussVor.WertEinheit;
				ucNachDiff.WertEinheit = ucNachNach.WertEinheit - ucNachVor.WertEinheit;
				ucRüstDiff.WertEinheit = ucRüstNach.WertEinheit - ucRüstVor.WertEinheit;
				ucArbeiterDiff.WertEinheit = ucArbeiterNach.WertEinheit - ucArbeiterVor.WertEinheit;
				ucMaschineDiff.WertEinheit = ucMaschineNach.WertEinheit - ucMaschineVor.WertEinheit;
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		///// <summary>
		///// Handle Key Action.
		///// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Esc) || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Enter) || keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.EnterNextControl))
			{				
				this.Close();
				return true;
			}
			else
			{ 
				return false;
			}   
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der
		/// Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BDEKorrekturArbeitsgangDialog));
			this.gbPanel = new System.Windows.Forms.GroupBox();
			this.laAusschuss = new WindowsControlLibrary.FenvitoLabel();
			this.ucAusschussDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucAusschussNach = new WindowsControlLibrary.EinheitenControl();
			this.ucAusschussVor = new WindowsControlLibrary.EinheitenControl();
			this.laLohnzeitMaschine = new WindowsControlLibrary.FenvitoLabel();
			this.ucArbeiterDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucArbeiterNach = new WindowsControlLibrary.EinheitenControl();
			this.ucArbeiterVor = new WindowsControlLibrary.EinheitenControl();
			this.laLohnzeitArbeiter = new WindowsControlLibrary.FenvitoLabel();
			this.ucMaschineDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucMaschineNach = new WindowsControlLibrary.EinheitenControl();
			this.ucMaschineVor = new WindowsControlLibrary.EinheitenControl();
			this.laRüstzeit = new WindowsControlLibrary.FenvitoLabel();
			this.ucRüstDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucRüstNach = new WindowsControlLibrary.EinheitenControl();
			this.ucRüstVor = new WindowsControlLibrary.EinheitenControl();
			this.laDifferenz = new WindowsControlLibrary.FenvitoLabel();
			this.laNach = new WindowsControlLibrary.FenvitoLabel();
			this.laVor = new WindowsControlLibrary.FenvitoLabel();
			this.laNacharbeit = new WindowsControlLibrary.FenvitoLabel();
			this.laMehrmenge = new WindowsControlLibrary.FenvitoLabel();
			this.laIstmenge = new WindowsControlLibrary.FenvitoLabel();
			this.laGutmenge = new WindowsControlLibrary.FenvitoLabel();
			this.ucNachDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucMehrDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucIstDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucGutDiff = new WindowsControlLibrary.EinheitenControl();
			this.ucNachNach = new WindowsControlLibrary.EinheitenControl();
			this.ucMehrNach = new WindowsControlLibrary.EinheitenControl();
			this.ucIstNach = new WindowsControlLibrary.EinheitenControl();
			this.ucGutNach = new WindowsControlLibrary.EinheitenControl();
			this.ucNachVor = new WindowsControlLibrary.EinheitenControl();
			this.ucMehrVor = new WindowsControlLibrary.EinheitenControl();
			this.ucIstVor = new WindowsControlLibrary.EinheitenControl();
			this.ucGutVor = new WindowsControlLibrary.EinheitenControl();
			this.gbPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbPanel
			// 
			this.gbPanel.Controls.Add(this.laAusschuss);
			this.gbPanel.Controls.Add(this.ucAusschussDiff);
			this.gbPanel.Controls.Add(this.ucAusschussNach);
			this.gbPanel.Controls.Add(this.ucAusschussVor);
			this.gbPanel.Controls.Add(this.laLohnzeitMaschine);
			this.gbPanel.Controls.Add(this.ucArbeiterDiff);
			this.gbPanel.Controls.Add(this.ucArbeiterNach);
			this.gbPanel.Controls.Add(this.ucArbeiterVor);
			this.gbPanel.Controls.Add(this.laLohnzeitArbeiter);
			this.gbPanel.Controls.Add(this.ucMaschineDiff);
			this.gbPanel.Controls.Add(this.ucMaschineNach);
			this.gbPanel.Controls.Add(this.ucMaschineVor);
			this.gbPanel.Controls.Add(this.laRüstzeit);
			this.gbPanel.Controls.Add(this.ucRüstDiff);
			this.gbPanel.Controls.Add(this.ucRüstNach);
			this.gbPanel.Controls.Add(this.ucRüstVor);
			this.gbPanel.Controls.Add(this.laDifferenz);
			this.gbPanel.Controls.Add(this.laNach);
			this.gbPanel.Controls.Add(this.laVor);
			this.gbPanel.Controls.Add(this.laNacharbeit);
			this.gbPanel.Controls.Add(this.laMehrmenge);
			this.gbPanel.Controls.Add(this.laIstmenge);
			this.gbPanel.Controls.Add(this.laGutmenge);
			this.gbPanel.Controls.Add(this.ucNachDiff);
			this.gbPanel.Controls.Add(this.ucMehrDiff);
			this.gbPanel.Controls.Add(this.ucIstDiff);
			this.gbPanel.Controls.Add(this.ucGutDiff);
			this.gbPanel.Controls.Add(this.ucNachNach);
			this.gbPanel.Controls.Add(this.ucMehrNach);
			this.gbPanel.Controls.Add(this.ucIstNach);
			this.gbPanel.Controls.Add(this.ucGutNach);
			this.gbPanel.Controls.Add(this.ucNachVor);
			this.gbPanel.Controls.Add(this.ucMehrVor);
			this.gbPanel.Controls.Add(this.ucIstVor);
			this.gbPanel.Controls.Add(this.ucGutVor);
			this.gbPanel.Location = new System.Drawing.Point(0, 0);
			this.gbPanel.Name = "gbPanel";
			this.gbPanel.Size = new System.Drawing.Size(648, 248);
			this.gbPanel.TabIndex = 1001;
			this.gbPanel.TabStop = false;
			// 
			// laAusschuss
			// 
			this.laAusschuss.AutoSize = true;
			this.laAusschuss.Location = new System.Drawing.Point(8, 116);
			this.laAusschuss.Name = "laAusschuss";
			this.laAusschuss.Size = new System.Drawing.Size(69, 15);
			this.laAusschuss.TabIndex = 40;
			this.laAusschuss.Text = "Ausschuss";
			this.laAusschuss.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAusschussDiff
			// 
			this.ucAusschussDiff.ComboboxProtected = true;
			this.ucAusschussDiff.EinheitenListe = null;
			this.ucAusschussDiff.Location = new System.Drawing.Point(472, 112);
			this.ucAusschussDiff.Name = "ucAusschussDiff";
			this.ucAusschussDiff.Protected = true;
			this.ucAusschussDiff.Size = new System.Drawing.Size(168, 23);
			this.ucAusschussDiff.TabIndex = 39;
			this.ucAusschussDiff.TabStop = false;
			this.ucAusschussDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschussDiff.TextboxProtected = true;
			// 
			// ucAusschussNach
			// 
			this.ucAusschussNach.ComboboxProtected = true;
			this.ucAusschussNach.EinheitenListe = null;
			this.ucAusschussNach.Location = new System.Drawing.Point(288, 112);
			this.ucAusschussNach.Name = "ucAusschussNach";
			this.ucAusschussNach.Protected = true;
			this.ucAusschussNach.Size = new System.Drawing.Size(168, 23);
			this.ucAusschussNach.TabIndex = 38;
			this.ucAusschussNach.TabStop = false;
			this.ucAusschussNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschussNach.TextboxProtected = true;
			// 
			// ucAusschussVor
			// 
			this.ucAusschussVor.ComboboxProtected = true;
			this.ucAusschussVor.EinheitenListe = null;
			this.ucAusschussVor.Location = new System.Drawing.Point(104, 112);
			this.ucAusschussVor.Name = "ucAusschussVor";
			this.ucAusschussVor.Protected = true;
			this.ucAusschussVor.Size = new System.Drawing.Size(168, 23);
			this.ucAusschussVor.TabIndex = 37;
			this.ucAusschussVor.TabStop = false;
			this.ucAusschussVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucAusschussVor.TextboxProtected = true;
			// 
			// laLohnzeitMaschine
			// 
			this.laLohnzeitMaschine.AutoSize = true;
			this.laLohnzeitMaschine.Location = new System.Drawing.Point(8, 220);
			this.laLohnzeitMaschine.Name = "laLohnzeitMaschine";
			this.laLohnzeitMaschine.Size = new System.Drawing.Size(91, 15);
			this.laLohnzeitMaschine.TabIndex = 36;
			this.laLohnzeitMaschine.Text = "Zeit (Maschine)";
			this.laLohnzeitMaschine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucArbeiterDiff
			// 
			this.ucArbeiterDiff.ComboboxProtected = true;
			this.ucArbeiterDiff.EinheitenListe = null;
			this.ucArbeiterDiff.Location = new System.Drawing.Point(472, 192);
			this.ucArbeiterDiff.Name = "ucArbeiterDiff";
			this.ucArbeiterDiff.Protected = true;
			this.ucArbeiterDiff.Size = new System.Drawing.Size(168, 23);
			this.ucArbeiterDiff.TabIndex = 35;
			this.ucArbeiterDiff.TabStop = false;
			this.ucArbeiterDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucArbeiterDiff.TextboxProtected = true;
			// 
			// ucArbeiterNach
			// 
			this.ucArbeiterNach.ComboboxProtected = true;
			this.ucArbeiterNach.EinheitenListe = null;
			this.ucArbeiterNach.Location = new System.Drawing.Point(288, 192);
			this.ucArbeiterNach.Name = "ucArbeiterNach";
			this.ucArbeiterNach.Protected = true;
			this.ucArbeiterNach.Size = new System.Drawing.Size(168, 23);
			this.ucArbeiterNach.TabIndex = 34;
			this.ucArbeiterNach.TabStop = false;
			this.ucArbeiterNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucArbeiterNach.TextboxProtected = true;
			// 
			// ucArbeiterVor
			// 
			this.ucArbeiterVor.ComboboxProtected = true;
			this.ucArbeiterVor.EinheitenListe = null;
			this.ucArbeiterVor.Location = new System.Drawing.Point(104, 192);
			this.ucArbeiterVor.Name = "ucArbeiterVor";
			this.ucArbeiterVor.Protected = true;
			this.ucArbeiterVor.Size = new System.Drawing.Size(168, 23);
			this.ucArbeiterVor.TabIndex = 33;
			this.ucArbeiterVor.TabStop = false;
			this.ucArbeiterVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucArbeiterVor.TextboxProtected = true;
			// 
			// laLohnzeitArbeiter
			// 
			this.laLohnzeitArbeiter.AutoSize = true;
			this.laLohnzeitArbeiter.Location = new System.Drawing.Point(8, 196);
			this.laLohnzeitArbeiter.Name = "laLohnzeitArbeiter";
			this.laLohnzeitArbeiter.Size = new System.Drawing.Size(80, 15);
			this.laLohnzeitArbeiter.TabIndex = 32;
			this.laLohnzeitArbeiter.Text = "Zeit (Arbeiter)";
			this.laLohnzeitArbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucMaschineDiff
			// 
			this.ucMaschineDiff.ComboboxProtected = true;
			this.ucMaschineDiff.EinheitenListe = null;
			this.ucMaschineDiff.Location = new System.Drawing.Point(472, 216);
			this.ucMaschineDiff.Name = "ucMaschineDiff";
			this.ucMaschineDiff.Protected = true;
			this.ucMaschineDiff.Size = new System.Drawing.Size(168, 23);
			this.ucMaschineDiff.TabIndex = 31;
			this.ucMaschineDiff.TabStop = false;
			this.ucMaschineDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMaschineDiff.TextboxProtected = true;
			// 
			// ucMaschineNach
			// 
			this.ucMaschineNach.ComboboxProtected = true;
			this.ucMaschineNach.EinheitenListe = null;
			this.ucMaschineNach.Location = new System.Drawing.Point(288, 216);
			this.ucMaschineNach.Name = "ucMaschineNach";
			this.ucMaschineNach.Protected = true;
			this.ucMaschineNach.Size = new System.Drawing.Size(168, 23);
			this.ucMaschineNach.TabIndex = 30;
			this.ucMaschineNach.TabStop = false;
			this.ucMaschineNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMaschineNach.TextboxProtected = true;
			// 
			// ucMaschineVor
			// 
			this.ucMaschineVor.ComboboxProtected = true;
			this.ucMaschineVor.EinheitenListe = null;
			this.ucMaschineVor.Location = new System.Drawing.Point(104, 216);
			this.ucMaschineVor.Name = "ucMaschineVor";
			this.ucMaschineVor.Protected = true;
			this.ucMaschineVor.Size = new System.Drawing.Size(168, 23);
			this.ucMaschineVor.TabIndex = 29;
			this.ucMaschineVor.TabStop = false;
			this.ucMaschineVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMaschineVor.TextboxProtected = true;
			// 
			// laRüstzeit
			// 
			this.laRüstzeit.AutoSize = true;
			this.laRüstzeit.Location = new System.Drawing.Point(8, 172);
			this.laRüstzeit.Name = "laRüstzeit";
			this.laRüstzeit.Size = new System.Drawing.Size(51, 15);
			this.laRüstzeit.TabIndex = 28;
			this.laRüstzeit.Text = "Rüstzeit";
			this.laRüstzeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucRüstDiff
			// 
			this.ucRüstDiff.ComboboxProtected = true;
			this.ucRüstDiff.EinheitenListe = null;
			this.ucRüstDiff.Location = new System.Drawing.Point(472, 168);
			this.ucRüstDiff.Name = "ucRüstDiff";
			this.ucRüstDiff.Protected = true;
			this.ucRüstDiff.Size = new System.Drawing.Size(168, 23);
			this.ucRüstDiff.TabIndex = 27;
			this.ucRüstDiff.TabStop = false;
			this.ucRüstDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstDiff.TextboxProtected = true;
			// 
			// ucRüstNach
			// 
			this.ucRüstNach.ComboboxProtected = true;
			this.ucRüstNach.EinheitenListe = null;
			this.ucRüstNach.Location = new System.Drawing.Point(288, 168);
			this.ucRüstNach.Name = "ucRüstNach";
			this.ucRüstNach.Protected = true;
			this.ucRüstNach.Size = new System.Drawing.Size(168, 23);
			this.ucRüstNach.TabIndex = 26;
			this.ucRüstNach.TabStop = false;
			this.ucRüstNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstNach.TextboxProtected = true;
			// 
			// ucRüstVor
			// 
			this.ucRüstVor.ComboboxProtected = true;
			this.ucRüstVor.EinheitenListe = null;
			this.ucRüstVor.Location = new System.Drawing.Point(104, 168);
			this.ucRüstVor.Name = "ucRüstVor";
			this.ucRüstVor.Protected = true;
			this.ucRüstVor.Size = new System.Drawing.Size(168, 23);
			this.ucRüstVor.TabIndex = 25;
			this.ucRüstVor.TabStop = false;
			this.ucRüstVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucRüstVor.TextboxProtected = true;
			// 
			// laDifferenz
			// 
			this.laDifferenz.AutoSize = true;
			this.laDifferenz.Location = new System.Drawing.Point(472, 16);
			this.laDifferenz.Name = "laDifferenz";
			this.laDifferenz.Size = new System.Drawing.Size(55, 15);
			this.laDifferenz.TabIndex = 24;
			this.laDifferenz.Text = "Differenz";
			this.laDifferenz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laNach
			// 
			this.laNach.AutoSize = true;
			this.laNach.Location = new System.Drawing.Point(288, 16);
			this.laNach.Name = "laNach";
			this.laNach.Size = new System.Drawing.Size(85, 15);
			this.laNach.TabIndex = 23;
			this.laNach.Text = "aktuelle Werte";
			this.laNach.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laVor
			// 
			this.laVor.AutoSize = true;
			this.laVor.Location = new System.Drawing.Point(104, 16);
			this.laVor.Name = "laVor";
			this.laVor.Size = new System.Drawing.Size(111, 15);
			this.laVor.TabIndex = 22;
			this.laVor.Text = "Werte vor Korrektur";
			this.laVor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laNacharbeit
			// 
			this.laNacharbeit.AutoSize = true;
			this.laNacharbeit.Location = new System.Drawing.Point(8, 140);
			this.laNacharbeit.Name = "laNacharbeit";
			this.laNacharbeit.Size = new System.Drawing.Size(67, 15);
			this.laNacharbeit.TabIndex = 21;
			this.laNacharbeit.Text = "Nacharbeit";
			this.laNacharbeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMehrmenge
			// 
			this.laMehrmenge.AutoSize = true;
			this.laMehrmenge.Location = new System.Drawing.Point(8, 92);
			this.laMehrmenge.Name = "laMehrmenge";
			this.laMehrmenge.Size = new System.Drawing.Size(81, 15);
			this.laMehrmenge.TabIndex = 20;
			this.laMehrmenge.Text = "(Mehrmenge)";
			this.laMehrmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laIstmenge
			// 
			this.laIstmenge.AutoSize = true;
			this.laIstmenge.Location = new System.Drawing.Point(8, 68);
			this.laIstmenge.Name = "laIstmenge";
			this.laIstmenge.Size = new System.Drawing.Size(67, 15);
			this.laIstmenge.TabIndex = 19;
			this.laIstmenge.Text = "(Istmenge)";
			this.laIstmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laGutmenge
			// 
			this.laGutmenge.AutoSize = true;
			this.laGutmenge.Location = new System.Drawing.Point(8, 44);
			this.laGutmenge.Name = "laGutmenge";
			this.laGutmenge.Size = new System.Drawing.Size(65, 15);
			this.laGutmenge.TabIndex = 18;
			this.laGutmenge.Text = "Gutmenge";
			this.laGutmenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucNachDiff
			// 
			this.ucNachDiff.ComboboxProtected = true;
			this.ucNachDiff.EinheitenListe = null;
			this.ucNachDiff.Location = new System.Drawing.Point(472, 136);
			this.ucNachDiff.Name = "ucNachDiff";
			this.ucNachDiff.Protected = true;
			this.ucNachDiff.Size = new System.Drawing.Size(168, 23);
			this.ucNachDiff.TabIndex = 15;
			this.ucNachDiff.TabStop = false;
			this.ucNachDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNachDiff.TextboxProtected = true;
			// 
			// ucMehrDiff
			// 
			this.ucMehrDiff.ComboboxProtected = true;
			this.ucMehrDiff.EinheitenListe = null;
			this.ucMehrDiff.Location = new System.Drawing.Point(472, 88);
			this.ucMehrDiff.Name = "ucMehrDiff";
			this.ucMehrDiff.Protected = true;
			this.ucMehrDiff.Size = new System.Drawing.Size(168, 23);
			this.ucMehrDiff.TabIndex = 14;
			this.ucMehrDiff.TabStop = false;
			this.ucMehrDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrDiff.TextboxProtected = true;
			// 
			// ucIstDiff
			// 
			this.ucIstDiff.ComboboxProtected = true;
			this.ucIstDiff.EinheitenListe = null;
			this.ucIstDiff.Location = new System.Drawing.Point(472, 64);
			this.ucIstDiff.Name = "ucIstDiff";
			this.ucIstDiff.Protected = true;
			this.ucIstDiff.Size = new System.Drawing.Size(168, 23);
			this.ucIstDiff.TabIndex = 13;
			this.ucIstDiff.TabStop = false;
			this.ucIstDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstDiff.TextboxProtected = true;
			// 
			// ucGutDiff
			// 
			this.ucGutDiff.ComboboxProtected = true;
			this.ucGutDiff.EinheitenListe = null;
			this.ucGutDiff.Location = new System.Drawing.Point(472, 40);
			this.ucGutDiff.Name = "ucGutDiff";
			this.ucGutDiff.Protected = true;
			this.ucGutDiff.Size = new System.Drawing.Size(168, 23);
			this.ucGutDiff.TabIndex = 12;
			this.ucGutDiff.TabStop = false;
			this.ucGutDiff.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutDiff.TextboxProtected = true;
			// 
			// ucNachNach
			// 
			this.ucNachNach.ComboboxProtected = true;
			this.ucNachNach.EinheitenListe = null;
			this.ucNachNach.Location = new System.Drawing.Point(288, 136);
			this.ucNachNach.Name = "ucNachNach";
			this.ucNachNach.Protected = true;
			this.ucNachNach.Size = new System.Drawing.Size(168, 23);
			this.ucNachNach.TabIndex = 9;
			this.ucNachNach.TabStop = false;
			this.ucNachNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNachNach.TextboxProtected = true;
			// 
			// ucMehrNach
			// 
			this.ucMehrNach.ComboboxProtected = true;
			this.ucMehrNach.EinheitenListe = null;
			this.ucMehrNach.Location = new System.Drawing.Point(288, 88);
			this.ucMehrNach.Name = "ucMehrNach";
			this.ucMehrNach.Protected = true;
			this.ucMehrNach.Size = new System.Drawing.Size(168, 23);
			this.ucMehrNach.TabIndex = 8;
			this.ucMehrNach.TabStop = false;
			this.ucMehrNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrNach.TextboxProtected = true;
			// 
			// ucIstNach
			// 
			this.ucIstNach.ComboboxProtected = true;
			this.ucIstNach.EinheitenListe = null;
			this.ucIstNach.Location = new System.Drawing.Point(288, 64);
			this.ucIstNach.Name = "ucIstNach";
			this.ucIstNach.Protected = true;
			this.ucIstNach.Size = new System.Drawing.Size(168, 23);
			this.ucIstNach.TabIndex = 7;
			this.ucIstNach.TabStop = false;
			this.ucIstNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstNach.TextboxProtected = true;
			// 
			// ucGutNach
			// 
			this.ucGutNach.ComboboxProtected = true;
			this.ucGutNach.EinheitenListe = null;
			this.ucGutNach.Location = new System.Drawing.Point(288, 40);
			this.ucGutNach.Name = "ucGutNach";
			this.ucGutNach.Protected = true;
			this.ucGutNach.Size = new System.Drawing.Size(168, 23);
			this.ucGutNach.TabIndex = 6;
			this.ucGutNach.TabStop = false;
			this.ucGutNach.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutNach.TextboxProtected = true;
			// 
			// ucNachVor
			// 
			this.ucNachVor.ComboboxProtected = true;
			this.ucNachVor.EinheitenListe = null;
			this.ucNachVor.Location = new System.Drawing.Point(104, 136);
			this.ucNachVor.Name = "ucNachVor";
			this.ucNachVor.Protected = true;
			this.ucNachVor.Size = new System.Drawing.Size(168, 23);
			this.ucNachVor.TabIndex = 3;
			this.ucNachVor.TabStop = false;
			this.ucNachVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucNachVor.TextboxProtected = true;
			// 
			// ucMehrVor
			// 
			this.ucMehrVor.ComboboxProtected = true;
			this.ucMehrVor.EinheitenListe = null;
			this.ucMehrVor.Location = new System.Drawing.Point(104, 88);
			this.ucMehrVor.Name = "ucMehrVor";
			this.ucMehrVor.Protected = true;
			this.ucMehrVor.Size = new System.Drawing.Size(168, 23);
			this.ucMehrVor.TabIndex = 2;
			this.ucMehrVor.TabStop = false;
			this.ucMehrVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucMehrVor.TextboxProtected = true;
			// 
			// ucIstVor
			// 
			this.ucIstVor.ComboboxProtected = true;
			this.ucIstVor.EinheitenListe = null;
			this.ucIstVor.Location = new System.Drawing.Point(104, 64);
			this.ucIstVor.Name = "ucIstVor";
			this.ucIstVor.Protected = true;
			this.ucIstVor.Size = new System.Drawing.Size(168, 23);
			this.ucIstVor.TabIndex = 1;
			this.ucIstVor.TabStop = false;
			this.ucIstVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucIstVor.TextboxProtected = true;
			// 
			// ucGutVor
			// 
			this.ucGutVor.ComboboxProtected = true;
			this.ucGutVor.EinheitenListe = null;
			this.ucGutVor.Location = new System.Drawing.Point(104, 40);
			this.ucGutVor.Name = "ucGutVor";
			this.ucGutVor.Protected = true;
			this.ucGutVor.Size = new System.Drawing.Size(168, 23);
			this.ucGutVor.TabIndex = 0;
			this.ucGutVor.TabStop = false;
			this.ucGutVor.TbWertForeColor = System.Drawing.SystemColors.ControlText;
			this.ucGutVor.TextboxProtected = true;
			// 
			// BDEKorrekturArbeitsgangDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(647, 287);
			this.Controls.Add(this.gbPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BDEKorrekturArbeitsgangDialog";
			this.Text = "Übersicht Änderungen";
			this.Controls.SetChildIndex(this.gbPanel, 0);
			this.gbPanel.ResumeLayout(false);
			this.gbPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
