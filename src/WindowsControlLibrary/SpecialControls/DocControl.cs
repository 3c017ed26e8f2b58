using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// The list of documents attached to a record: the files in the record's folder, with the buttons
	/// Hinzufügen (a file copied in), Öffnen (with the system's opener) and Löschen.
	/// </summary>
	public class DocControl : UserControl, IProtectableControl
	{
		private readonly ListView lvDokumente = new ListView();
		private readonly FlowLayoutPanel pnlKnöpfe = new FlowLayoutPanel();
		private readonly Button buHinzufügen = new Button();
		private readonly Button buÖffnen = new Button();
		private readonly Button buLöschen = new Button();
		private bool geschützt;
		private bool halbGeschützt;

		public DocControl()
		{
			lvDokumente.Dock = DockStyle.Fill;
			lvDokumente.View = View.List;
			lvDokumente.MultiSelect = false;
			pnlKnöpfe.Dock = DockStyle.Top;
			pnlKnöpfe.Height = 31;
			buHinzufügen.Text = Fenvito.Globalization.Sprachtools.Translate("Hinzufügen");
			buÖffnen.Text = Fenvito.Globalization.Sprachtools.Translate("Öffnen");
			buLöschen.Text = Fenvito.Globalization.Sprachtools.Translate("Löschen");
			foreach (Button b in new Button[] { buHinzufügen, buÖffnen, buLöschen })
			{
				b.Size = new System.Drawing.Size(84, 25);
				pnlKnöpfe.Controls.Add(b);
			}
			buHinzufügen.Click += new EventHandler(buHinzufügen_Click);
			buÖffnen.Click += new EventHandler(buÖffnen_Click);
			buLöschen.Click += new EventHandler(buLöschen_Click);
			Controls.Add(lvDokumente);
			Controls.Add(pnlKnöpfe);
			KnöpfeSetzen();
		}

		/// <summary>The records of the attached documents (null: none).</summary>
		public DataTable DocDataTable { get; set; }

		/// <summary>Documents can be opened but not added or removed.</summary>
		public bool HalfProtected
		{
			get { return halbGeschützt; }
			set { halbGeschützt = value; KnöpfeSetzen(); }
		}

		/// <summary>Write-protected: documents can be opened but not added or removed.</summary>
		public bool Protected
		{
			get { return geschützt; }
			set { geschützt = value; KnöpfeSetzen(); }
		}

		private string tabelle;
		private int art;
		private string pfad;
		private int datensatzID;
		private string nurÖffnenOrdner;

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

		/// <summary>
		/// As Activate(id, text, pfad, art); with schreibgeschützt the documents of this further record
		/// (an order's main article) are listed beside the shown record's, to be opened only.
		/// </summary>
		public void Activate(int id, string text, string pfad, int art, bool schreibgeschützt)
		{
			nurÖffnenOrdner = schreibgeschützt ? Ordner(id, pfad) : null;
			if (schreibgeschützt)
				Anzeigen();
			else
				Activate(id, text, pfad, art);
		}

		/// <summary>The table that files the documents of the records, their kind and their folder.</summary>
		public void Initialize(string tabelle, int art, string pfad)
		{
			this.tabelle = tabelle;
			this.art = art;
			this.pfad = pfad;
		}

		/// <summary>
		/// The folder of a record's documents: in the folder given the record's key, as the duplicate
		/// merges and the costing file them (none given: the temp folder's "Fenvito\Dokumente\", the
		/// control's name and the key). Where the system separates folders with "/", a Windows folder
		/// as the tenant's document folders hold it is taken from the root: C:\Temp\Dok\ is /Temp/Dok/.
		/// </summary>
		private string Ordner(int id)
		{
			return Ordner(id, pfad);
		}

		/// <summary>The folder of a record's documents under the folder given (as Ordner(id)).</summary>
		private string Ordner(int id, string pfad)
		{
			string wurzel = pfad ?? Path.Combine(Path.Combine(Path.Combine(Path.GetTempPath(), "Fenvito"), "Dokumente"), Name);
			if (Path.DirectorySeparatorChar == '/')
				wurzel = Regex.Replace(wurzel, "^[A-Za-z]:", "").Replace('\\', '/');
			return Path.Combine(wurzel, id.ToString());
		}

		/// <summary>Shows the documents of the record with this key (the text is the record's caption).</summary>
		public void Activate(int id, string text)
		{
			datensatzID = id;
			Text = text;
			Anzeigen();
			KnöpfeSetzen();
		}

		/// <summary>Deletes every document of the record with this key.</summary>
		public void KillColumn(int id)
		{
			if (System.IO.Directory.Exists(Ordner(id)))
				System.IO.Directory.Delete(Ordner(id), true);
			Anzeigen();
		}

		/// <summary>Lists the files in the shown record's folder (none while no record with a key is shown) and in the further record's.</summary>
		private void Anzeigen()
		{
			lvDokumente.Items.Clear();
			foreach (string ordner in new string[] { datensatzID == 0 ? null : Ordner(datensatzID), nurÖffnenOrdner })
				if (ordner != null && Directory.Exists(ordner))
					foreach (string datei in Directory.GetFiles(ordner))
						lvDokumente.Items.Add(new ListViewItem(Path.GetFileName(datei)) { Tag = datei });
		}

		/// <summary>
		/// Adding and deleting only for a shown record with a key, while neither protected nor half
		/// protected; opening always.
		/// </summary>
		private void KnöpfeSetzen()
		{
			buHinzufügen.Enabled = buLöschen.Enabled = datensatzID != 0 && !geschützt && !halbGeschützt;
		}

		private void buHinzufügen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
				if (ofd.ShowDialog(this) == DialogResult.OK)
					Hinzufügen(ofd.FileName);
		}

		/// <summary>Copies the chosen file into the shown record's folder (a file of its name there is replaced) and lists it.</summary>
		private void Hinzufügen(string datei)
		{
			Directory.CreateDirectory(Ordner(datensatzID));
			File.Copy(datei, Path.Combine(Ordner(datensatzID), Path.GetFileName(datei)), true);
			Anzeigen();
		}

		private void buÖffnen_Click(object sender, EventArgs e)
		{
			if (lvDokumente.SelectedItems.Count > 0)
				try
				{
					Toolkit.ExecuteLink((string)lvDokumente.SelectedItems[0].Tag);
				}
				catch (System.ComponentModel.Win32Exception ex)
				{
					// no program opens the file (Mono finds no opener for it): the user is told so
					FenvitoEvents.Notification(ex);
				}
		}

		private void buLöschen_Click(object sender, EventArgs e)
		{
			// the further record's documents are opened only
			if (lvDokumente.SelectedItems.Count == 0 || nurÖffnenOrdner != null && ((string)lvDokumente.SelectedItems[0].Tag).StartsWith(nurÖffnenOrdner + Path.DirectorySeparatorChar)) return;
			File.Delete((string)lvDokumente.SelectedItems[0].Tag);
			Anzeigen();
		}
	}
}
