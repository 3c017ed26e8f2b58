using System.Data;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>The list of documents attached to a record.</summary>
	public class DocControl : UserControl, IProtectableControl
	{
		/// <summary>The records of the attached documents (null: none).</summary>
		public DataTable DocDataTable { get; set; }

		/// <summary>Documents can be opened but not added or removed.</summary>
		public bool HalfProtected { get; set; }

		public bool Protected { get; set; }

		private string tabelle;
		private int art;
		private string pfad;
		private int datensatzID;

		/// <summary>The table that files the documents of the records, their kind and their folder.</summary>
		public void Initialize(string tabelle, int art, string pfad)
		{
			this.tabelle = tabelle;
			this.art = art;
			this.pfad = pfad;
		}

		/// <summary>Shows the documents of the record (the text names it).</summary>
		public void Activate(int datensatzID, string text)
		{
			this.datensatzID = datensatzID;
			Text = text;
		}

		/// <summary>Hides the record's own column in the list of the record's documents.</summary>
		public void KillColumn(int datensatzID)
		{
		}
	}
}
