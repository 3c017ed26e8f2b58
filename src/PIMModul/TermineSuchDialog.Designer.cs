namespace PIMModul
{
    partial class TermineSuchDialog
    {
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoCheckBox cbVerpassteTermine;
        private Benutzerverwaltung.UserPicker ucBenutzerPicker;
        private WindowsControlLibrary.FenvitoListView lvTermine;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chUhrzeit;
        private System.Windows.Forms.ColumnHeader chBetreff;
        private System.Windows.Forms.ColumnHeader chStatus;

        private WindowsControlLibrary.FenvitoTabControl tabControl1;
        private System.Windows.Forms.TabPage tabTermine;
        private System.Windows.Forms.TabPage tabGeburtstage;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader chTeilnehmer;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.FenvitoCheckBox cbLieferantenTermine;
        private WindowsControlLibrary.FenvitoCheckBox cbKundenTermine;
        public WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        private WindowsControlLibrary.FenvitoDatePicker dateBis;
        private WindowsControlLibrary.FenvitoDatePicker dateVon;
        private WindowsControlLibrary.FenvitoLabel label8;
        private WindowsControlLibrary.FenvitoLabel label7;
        public WindowsControlLibrary.FenvitoComboBox cobSuchArt;
        public WindowsControlLibrary.FenvitoTextBox tbSuche;
        private WindowsControlLibrary.FenvitoLabel laSuche;
        private GeburtstageSuchPanel geburtstageSuchPanel1;
    }
}
