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

		/// <summary>Sets the kind of records (table name, kind) and the folder their documents lie in.</summary>
		public void Initialize(string tabelle, int art, string pfad)
		{
			this.tabelle = tabelle;
			this.art = art;
			this.pfad = pfad;
		}

		private string Ordner(int id)
		{
			return System.IO.Path.Combine(pfad ?? "", id.ToString());
		}

		/// <summary>Shows the documents of the record: the files in its folder.</summary>
		public void Activate(int id, string bezeichnung)
		{
			datensatzID = id;
			DataTable dt = new DataTable(tabelle ?? "Dokumente");
			dt.Columns.Add("Datei", typeof(string));
			string ordner = Ordner(id);
			if (System.IO.Directory.Exists(ordner))
				foreach (string datei in System.IO.Directory.GetFiles(ordner))
					dt.Rows.Add(System.IO.Path.GetFileName(datei));
			DocDataTable = dt;
		}

		/// <summary>Removes the documents of the record (its folder).</summary>
		public void KillColumn(int id)
		{
			string ordner = Ordner(id);
			if (System.IO.Directory.Exists(ordner))
				System.IO.Directory.Delete(ordner, true);
			if (id == datensatzID)
				DocDataTable = null;
		}
	}
}
