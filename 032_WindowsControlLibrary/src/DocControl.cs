using System;
using System.IO;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// The documents filed with a record: one folder per record below the store's folder (the
	/// temp folder's "Fenvito\Dokumente\" plus the control's name). Activate chooses the record,
	/// KillColumn removes all its documents.
	/// </summary>
	public class DocControl : UserControl
	{
		private readonly ListBox lbDokumente = new ListBox();
		private int datensatzID;

		public DocControl()
		{
			lbDokumente.Dock = DockStyle.Fill;
			Controls.Add(lbDokumente);
		}

		private string Ordner(int id)
		{
			return Path.Combine(Path.Combine(Path.Combine(Path.GetTempPath(), "Fenvito"), "Dokumente"), Path.Combine(Name, id.ToString()));
		}

		/// <summary>Shows the documents of the record with this key (the text is the record's caption).</summary>
		public void Activate(int id, string bezeichnung)
		{
			datensatzID = id;
			lbDokumente.Items.Clear();
			if (Directory.Exists(Ordner(id)))
				foreach (string f in Directory.GetFiles(Ordner(id)))
					lbDokumente.Items.Add(Path.GetFileName(f));
		}

		/// <summary>Deletes every document of the record with this key.</summary>
		public void KillColumn(int id)
		{
			if (Directory.Exists(Ordner(id)))
				Directory.Delete(Ordner(id), true);
			if (id == datensatzID)
				lbDokumente.Items.Clear();
		}
	}
}
