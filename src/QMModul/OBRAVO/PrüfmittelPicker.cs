/*
 * Provides a picker control for choosing a Prüfmittel, either through a search dialog or by typing
 * a number that is checked on validation. The chosen object is kept in a field, and its number and
 * title are shown in the two text boxes.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Benutzerverwaltung;
using WindowsControlLibrary;
using static WindowsControlLibrary.Globalization.Translater;




namespace QMModul.OBRAVO {
	public class PrüfmittelPicker : BasePicker {
		
		Prüfmittel prüfmittel;
		
		private System.ComponentModel.IContainer components = null;
		
		#region Konstruktor, Dispose
		public PrüfmittelPicker() : base(true) {
			InitializeComponent();
		}
		#endregion
		
		private void FüllePicker () {
			if (prüfmittel != null) {
				tbNummer.Text = prüfmittel.Nummer;
				tbBezeichnung.Text = prüfmittel.Bezeichnung;
			} else {
				ClearPicker();
			}
		}
		
		private void ClearPicker () {
			tbNummer.Text = "";
			tbBezeichnung.Text = "";
		}
		
		/// <summary>
		/// Returns true only when the dialog closes with OK. A cancelled search keeps the previous
		/// selection.
		/// </summary>
		protected override bool Suchen() {
			using(PrüfmittelFormular prüfmittelF = new PrüfmittelFormular(true)){
				if(prüfmittelF.ShowDialog() == DialogResult.OK){
					prüfmittel = prüfmittelF.AktPrüfmittel;
					tbNummer.Text = prüfmittel.Nummer;
					tbBezeichnung.Text = prüfmittel.Bezeichnung;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Empty text is turned into "0" so that Load always gets a number. An unknown number
		/// clears the selection, and the finally block refreshes the text boxes, emptying them when
		/// nothing is selected.
		/// </summary>
		protected override void PickerValidating() {
			string nr = tbNummer.Text;
			nr = (nr == "" || nr == null) ? "0" : nr;
			try{
				prüfmittel = OBRAVO.Prüfmittel.Load(nr);
			} catch(FenvitoRecordNotFoundException){
				prüfmittel = null;
			} finally {
				FüllePicker();
			}
		}
		
		#region Properties
		/// <summary>
		/// Setting the value also refreshes the text boxes.
		/// </summary>
		public Prüfmittel Prüfmittel {
			get { return prüfmittel; }
			set { prüfmittel = value; FüllePicker(); }
		}
		#endregion
		
		#region Dispose
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region Designer
		private void InitializeComponent(){

			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();

			// 
			// toolTip
			// 
			this.toolTip.SetToolTip(this.buSuchen, Translate("Suchen") + " - F3");
			// 
			// PrüfmittelPicker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "PrüfmittelPicker";
			this.Validating += new CancelEventHandler(PrüfmittelPicker_Validating);

			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);

			PerformLayout();

		}
		#endregion

		private void PrüfmittelPicker_Validating(object sender, CancelEventArgs e)	{
			PickerValidating();
		}
		
	}
}
