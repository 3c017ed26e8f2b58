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

		/// <summary>The documents' tree of folders is shown beside the list.</summary>
		public bool TreeViewVisible { get; set; }

		/// <summary>The table that files the documents of the records (kind and folder given on Activate).</summary>
		public void Initialize(string tabelle)
		{
			this.tabelle = tabelle;
		}

		/// <summary>Shows the documents of the record with this key, filed in the folder under the kind.</summary>
		public void Activate(int id, string text, string pfad, int art)
		{
			this.pfad = pfad;
			this.art = art;
			Activate(id, text);
		}

		/// <summary>As Activate(id, text, pfad, art); with schreibgeschützt the documents are only shown.</summary>
		public void Activate(int id, string text, string pfad, int art, bool schreibgeschützt)
		{
			Activate(id, text, pfad, art);
			Enabled = !schreibgeschützt;
		}

		/// <summary>The table that files the documents of the records, their kind and their folder.</summary>
		public void Initialize(string tabelle, int art, string pfad)
		{
			this.tabelle = tabelle;
			this.art = art;
			this.pfad = pfad;
		}

		/// <summary>
		/// The folder of a record's documents: the temp folder's "Fenvito\Dokumente\", the
		/// control's name and the record's key.
		/// </summary>
		private string Ordner(int id)
		{
			return System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Fenvito"), "Dokumente"), System.IO.Path.Combine(Name, id.ToString()));
		}

		/// <summary>Shows the documents of the record with this key (the text is the record's caption).</summary>
		public void Activate(int id, string text)
		{
			datensatzID = id;
			Text = text;
		}

		/// <summary>Deletes every document of the record with this key.</summary>
		public void KillColumn(int id)
		{
			if (System.IO.Directory.Exists(Ordner(id)))
				System.IO.Directory.Delete(Ordner(id), true);
		}
	}
}
